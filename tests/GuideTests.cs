/*
 * Drives the help scene's guide by stepping frames and calling its button handler. At each step it
 * checks the chat text, the button caption, the game state and the pooled balls. It then checks
 * that the last step loads the Main scene and starts the game timer, and that a hazard reaching
 * the circle mid-guide only plays animations.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The guide in the help scene.</summary>
public class GuideTests : Game
{
    private static void RunUntil(Func<bool> done, float limit = 30f)
    {
        // Each pass is one frame counted as 0.02 s, so the default limit of 30 allows up to 1500
        // frames. The assert after the loop fails the test if the condition never became true.
        for (float t = 0; t < limit && !done(); t += 0.02f) Engine.Frame();
        Assert.True(done());
    }

    [Fact]
    public void TheGuideWalksFiveStepsThenStartsAClassicGame()
    {
        Engine.RegisterScene("help", HelpScene.Build);
        // Main must be registered as well, because the guide's last button press loads it.
        Engine.RegisterScene("Main", MainScene.Build);
        GameSettings.Instance.Language = "German";
        Engine.LoadScene("help");
        GuidePanel guide = GameObject.Find("GuidePanel").GetComponent<GuidePanel>();
        Text chat = guide.ChatText.GetComponentInChildren<Text>();
        Text caption = guide.Bt.GetComponentInChildren<Text>();
        GameManager gm = GameManager.Instance();
        // The expected lines are Chat01 to Chat05, each '@' turned into a line break as the guide
        // shows them.
        string[] lines = Enumerable.Range(1, 5).Select(i => LanguageMgr.Instance().GetText("Chat0" + i).Replace('@', '\n')).ToArray();
        string[] captions = { "Verstanden", "Weiter", "Weiter", "Weiter", "Los!" };

        for (int step = 0; step < 5; step++)
        {
            // Each step's checks wait until the button is active.
            RunUntil(() => guide.Bt.activeSelf);
            Assert.Equal(lines[step], chat.text);
            Assert.Equal(captions[step], caption.text);
            Assert.Equal(GameManager.GameState.GameGuide, gm.GameStatu);
            if (step == 0)
            {
                Assert.True(guide.Circle.activeSelf && guide.ReeVoo.activeSelf && guide.emoji.activeSelf);
                Assert.Empty(gm.BallList);
            }
            else
            {
                // This step's timers spawn pooled balls at the tutorial speeds.
                RunUntil(() => gm.BallList.Count > 0);
                // Black balls must move at 0.0077 and every other kind at 0.0087.
                Assert.All(gm.BallList, b => Assert.Equal(b.GetComponent<BlackBall>() != null ? 0.0077f : 0.0087f, b.GetComponent<Ball>().speed));
            }
            guide.onButtonClick();
            // Pressing the button on steps 1 to 3 clears the balls. The press on step 4 ends the
            // guide instead.
            if (step > 0 && step < 4)
            {
                Assert.Empty(gm.BallList);
            }
        }
        Assert.Equal(GameManager.GameState.GameRunning, gm.GameStatu);
        // One more frame lets the scene load from the last press complete, so Main has replaced
        // the guide.
        Engine.Frame();
        Assert.NotNull(GameObject.Find("GamePanel"));
        Assert.Null(GameObject.Find("GuidePanel"));
        Assert.True(gm.timer.IsStart && !gm.timer.IsPause);
    }

    [Fact]
    public void AHazardOnTheCircleDuringTheGuidePlaysTheAnimationsAndEndsNothing()
    {
        Engine.RegisterScene("help", HelpScene.Build);
        Engine.LoadScene("help");
        GuidePanel guide = GameObject.Find("GuidePanel").GetComponent<GuidePanel>();
        RunUntil(() => guide.Bt.activeSelf);
        guide.onButtonClick();
        RunUntil(() => GameManager.Instance().BallList.Count > 0);

        GameObject ball = GameManager.Instance().BallList[0];
        // Calls the circle's trigger handler directly with the first spawned ball's collider.
        guide.Circle.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
        Assert.True(guide.Circle.GetComponent<Animator>().GetBool("die"));
        Assert.True(guide.emoji.GetComponent<Animator>().GetBool("end"));
        Assert.Equal(GameManager.GameState.GameGuide, GameManager.Instance().GameStatu);
        Assert.False(ball.activeSelf);
    }
}
