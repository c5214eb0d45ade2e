/*
 * Builds the help scene for the guide tests and wires every piece into GuidePanel's fields. Under
 * the Canvas go the chat box with its text and the hidden button with its caption. The circle,
 * emoji, ReeVoo with its eight-part body, and three ball builders sit outside the Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The help scene: the guide panel, the ring, and three tutorial builders.</summary>
public static class HelpScene
{
    public static void Build()
    {
        GameObject canvas = Scenes.Add(null, "Canvas");
        GameObject go = Scenes.Add(canvas, "GuidePanel", typeof(GuidePanel));
        GuidePanel guide = go.GetComponent<GuidePanel>();
        guide.ChatText = Scenes.Add(go, "ChatText", typeof(Image));
        Scenes.Add(guide.ChatText, "Text", typeof(Text));
        guide.Bt = Scenes.Add(go, "Bt", typeof(Button));
        Scenes.Add(guide.Bt, "Text", typeof(Text));
        // The button starts hidden, and the guide tests wait for it to become active at every
        // step.
        guide.Bt.SetActive(false);
        guide.Talk = Scenes.Add(go, "Talk", typeof(Animator));

        guide.Circle = Scenes.Add(null, "Circle", typeof(CircleController), typeof(Animator), typeof(Collider2D));
        guide.Circle.tag = "circle";
        guide.emoji = Scenes.Add(null, "emoji", typeof(Animator));
        guide.ReeVoo = Scenes.Add(null, "ReeVoo", typeof(Animation), typeof(Animator));
        GameObject body = Scenes.Add(guide.ReeVoo, "Body");
        for (int i = 0; i < 8; i++)
        {
            // Eight parts are made, and only the first four have their renderer enabled.
            Scenes.Add(body, "Part" + i, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = i < 4;
        }
        // Circle, emoji and ReeVoo start inactive, and the guide test expects all three active by
        // the end of its first step.
        guide.Circle.SetActive(false);
        guide.emoji.SetActive(false);
        guide.ReeVoo.SetActive(false);

        // Red, yellow and black, as the guide's RedBall, YellowBall and BlackBall ask for them.
        Ball[] balls = { Prefabs.Ball<RedBall>(), Prefabs.Ball<YellowBall>(), Prefabs.Ball<BlackBall>() };
        GameObject list = Scenes.Add(null, "Builders");
        guide.BuilderList = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            guide.BuilderList[i] = Scenes.Add(list, "Builder" + i, typeof(Builder));
            // The builders sit at x = 4, 0 and -4, all at y = 3, and each holds the same
            // three-ball array.
            guide.BuilderList[i].transform.position = new Vector3(4 - 4 * i, 3, 0);
            guide.BuilderList[i].GetComponent<Builder>().ball = balls;
        }
    }
}
