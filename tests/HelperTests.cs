/*
 * Tests small components on their own. CameraScale is tried against two screen shapes, and the
 * background, score, claw, testF and Attract movers are run over two frames. Animation-event
 * targets are called directly, ending in the boss scene, where the events go in the order its
 * arrival, final and arm would raise them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The small helpers and animation-event targets.</summary>
public class HelperTests : Game
{
    [Fact]
    public void TheViewWidensOnlyOnScreensTallerThanSixteenByNine()
    {
        Camera wide = Scenes.Add(null, "Wide", typeof(Camera), typeof(CameraScale)).GetComponent<Camera>();
        Engine.Frame();
        // At the default 1280x720, a 16:9 screen, the field of view stays at 60.
        Assert.Equal(60f, wide.fieldOfView);
        Screen.SetResolution(1280, 1024, true);
        try
        {
            Camera tall = Scenes.Add(null, "Tall", typeof(Camera), typeof(CameraScale)).GetComponent<Camera>();
            Engine.Frame();
            // At 1280x1024 the field of view grows by the height ratio, 60 * 1024 / 720 ≈ 85.333,
            // compared to three places.
            Assert.Equal(60f * 1024 / 720, tall.fieldOfView, 3);
        }
        finally
        {
            // Restores the default size even if the assert throws, so later tests still see 16:9.
            Screen.SetResolution(1280, 720, true);
        }
    }

    [Fact]
    public void MoversDriftScrollAndPull()
    {
        BgController bg = Scenes.Add(null, "BG", typeof(BgController)).GetComponent<BgController>();
        bg.Bg_1 = Scenes.Add(bg.gameObject, "Tile1");
        bg.Bg_2 = Scenes.Add(bg.gameObject, "Tile2");
        bg.Bg_3 = Scenes.Add(bg.gameObject, "Tile3");
        bg.Bg_1.transform.localPosition = new Vector3(-20.25f, 0, 0);
        bg.Bg_2.transform.localPosition = new Vector3(0, 0, 0);
        GameObject score = Scenes.Add(null, "Score", typeof(Score));
        score.transform.position = new Vector3(1, 0, 0);
        GameObject claw = Scenes.Add(null, "Claw", typeof(Claw));
        claw.transform.position = new Vector3(0, 2, 0);
        Rigidbody2D body = Scenes.Add(null, "Pulled", typeof(Rigidbody2D), typeof(testF)).GetComponent<Rigidbody2D>();
        body.transform.position = new Vector3(3, 4, 0);
        Engine.Frame();
        // After one frame the first tile sits at -20.32 and the second at -0.1.
        Assert.Equal(-20.32f, bg.Bg_1.transform.localPosition.x, 3);
        Assert.Equal(-0.1f, bg.Bg_2.transform.localPosition.x, 3);
        Engine.Frame();
        // After the second frame the first tile has jumped to 21.53, at the far end.
        Assert.Equal(21.53f, bg.Bg_1.transform.localPosition.x, 3);
        Assert.Equal(1.03f, score.transform.position.x, 3);
        // The claw falls by 0.08 per frame from y = 2, giving 1.84 after two frames.
        Assert.Equal(2 - 2 * 0.08f, claw.transform.position.y, 3);
        // The body at (3, 4) takes its offset negated, times 5000, once per frame for two frames:
        // (-30000, -40000).
        Assert.Equal(new Vector2(-3 * 5000 * 2, -4 * 5000 * 2), body.totalForce);

        GameManager.Instance();
        Scenes.Add(null, "ReeVoo");
        GameObject magnet = Scenes.Add(null, "Attract", typeof(Attract));
        magnet.transform.position = new Vector3(2, 2, 0);
        RedBall ball = Prefabs.Ball<RedBall>().Spawn(new Vector3(3, 3, 0));
        // Attract aims the ball at the magnet's own position and sets its speed to 0.02.
        magnet.SendMessage("OnTriggerStay2D", ball.GetComponent<Collider2D>());
        Assert.Equal(magnet.transform.position, ball.towards);
        Assert.Equal(0.02f, ball.speed);
    }

    [Fact]
    public void AnimationEventsDoWhatTheirTargetsSay()
    {
        GameObject button = Scenes.Add(null, "Button", typeof(Button));
        button.GetComponent<Button>().interactable = false;
        Scenes.Add(button, "Cd", typeof(Cd)).GetComponent<Cd>().Event();
        Assert.True(button.GetComponent<Button>().interactable);
        GameObject once = Scenes.Add(null, "Once", typeof(DestroySelf), typeof(Warnning), typeof(Item));
        once.GetComponent<DestroySelf>().Event();
        // DestroySelf only deactivates the object, so it can be reactivated before each following
        // check.
        Assert.False(once.activeSelf);
        once.SetActive(true);
        once.GetComponent<Warnning>().Cancel();
        Assert.False(once.activeSelf);
        once.SetActive(true);
        once.GetComponent<Item>().Cancel();
        Assert.False(once.activeSelf);
        GameObject flash = Scenes.Add(null, "Flash");
        Scenes.Add(flash, "Firework", typeof(ArmFirework)).SendMessage("Envet");
        // The event on the Firework child deactivates its parent, Flash.
        Assert.False(flash.activeSelf);

        // The boss's own: its arrival, the intro skipped once seen, the final's dots and the arm's hand.
        Engine.RegisterScene("BossMode", BossScene.Build);
        // With BossGuide off, the intro is skipped: after a frame Intro is hidden and Choose is
        // shown.
        GameSettings.Instance.BossGuide = false;
        Engine.LoadScene("BossMode");
        Engine.Frame();
        BossScene scene = BossScene.Current;
        Assert.False(scene.Intro.activeSelf);
        Assert.True(scene.Choose.gameObject.activeSelf);
        // timeScale is set to 1 before the stage tip's event is raised.
        Time.timeScale = 1;
        GameObject.Find("StageTip").GetComponent<BossChahua>().Event();
        Assert.True(scene.Final.activeSelf && GameObject.Find("ReeVoo").transform.GetChild(3).gameObject.activeSelf);
        Engine.Frame();
        scene.Final.transform.Find("Final0").SendMessage("onEnd");
        Assert.True(scene.Dot.gameObject.activeSelf);
        Engine.Frame();

        BossArm arm = scene.Arms[2];
        arm.onArmdeceptive();
        arm.IK.GetComponentInChildren<ArmIK>().ondeceptiveEnd();
        // ondeceptiveEnd on the arm's ArmIK child brings the arm back to idle.
        Assert.Equal(BossArm.ArmState.idle, arm.Statu);
        arm.Hand.SendMessage("on04End");
        Assert.True(arm.GetComponent<Animator>().GetBool("2"));
        arm.Hand.SendMessage("on05End");
        SperateBalll split = Object.FindObjectOfType<SperateBalll>();
        // on05End spawns a SperateBalll with St at 1, placed at the arm's BulletPos.
        Assert.Equal(1f, split.St);
        Assert.Equal(arm.BulletPos.transform.position, split.transform.position);
        arm.Hand.SendMessage("on06End");
        // on06End shows Final0 again.
        Assert.True(scene.Final.transform.Find("Final0").gameObject.activeSelf);
    }
}
