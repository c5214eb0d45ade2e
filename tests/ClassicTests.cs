/*
 * Tests the classic game through the ClassicGame helpers StartGame, Scene, Gm, Play, Emitter,
 * Angle and RunUntil. ClassicTests turns the ring by pressing screen halves, by dragging and with
 * the right controller. ClassicFlowTests covers builders and pooled balls, the level timer, and
 * pause, restart and return home. Input goes in as hand-made PointerEventData passed straight to
 * the pointer handlers, and time advances with Engine.Run or Play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The classic game.</summary>
public class ClassicTests : ClassicGame
{
    [Fact]
    public void PressingAHalfTurnsTheRingFasterUntilTiredAndItCoastsAfterRelease()
    {
        StartGame(firstGame: true);
        Transform ring = Scene.ReeVoo.transform;
        Animator cat = Scene.Panel.Role[0].GetComponentInChildren<Animator>();
        // x = 1000 falls in the right half. The angle is negated because a clockwise turn lowers
        // it, which keeps first and turned positive.
        Scene.Touch.OnPointerDown(new PointerEventData { position = new Vector2(1000, 300), pointerId = 1 });
        Assert.True(cat.GetBool("right"));
        Engine.Frame();
        float first = -Angle(ring);
        Engine.Run(0.4f);
        float turned = -Angle(ring);
        Assert.True(turned > 20 * first, "the turn accelerates clockwise");
        Assert.True(Scene.Touch.LeftBar.fillAmount > 0.5f);
        // Past a full turn at top speed the hold tires and the ring slows to a stop.
        Engine.Run(10f);
        float stopped = Angle(ring);
        Engine.Run(0.2f);
        Assert.Equal(stopped, Angle(ring), 3);

        Scene.Touch.OnPointerUp(new PointerEventData { position = new Vector2(1000, 300), pointerId = 1 });
        Assert.True(cat.GetBool("idle"));
        // x = 100 falls in the left half, pressed with a separate pointer id.
        Scene.Touch.OnPointerDown(new PointerEventData { position = new Vector2(100, 300), pointerId = 2 });
        Engine.Run(0.2f);
        Assert.True(Angle(ring) > stopped, "the left half turns it back");
        Scene.Touch.OnPointerUp(new PointerEventData { position = new Vector2(100, 300), pointerId = 2 });
        float released = Angle(ring);
        Engine.Run(0.5f);
        float coasted = Angle(ring);
        Engine.Run(0.5f);
        // coasted differs from released but stays the same over the next 0.5 s, so the coasting
        // ends within half a second.
        Assert.True(coasted != released && coasted == Angle(ring), "it coasts briefly after release");

        GameController drag = Scene.Touch.GetComponent<GameController>();
        drag.OnBeginDrag(new PointerEventData { position = new Vector2(500, 400) });
        drag.OnDrag(new PointerEventData { position = new Vector2(505, 300) });
        // A drag from (500, 400) to (505, 300) turns the ring by exactly −2.5 from where it
        // coasted to.
        Assert.Equal(coasted - 2.5f, Angle(ring), 3);
        drag.OnEndDrag(new PointerEventData());

        RightController right = GameObject.Find("RightTouch").GetComponent<RightController>();
        // Each click flips the ReeVoo animator between its close and open bools.
        right.onClick();
        Assert.True(Scene.ReeVoo.GetComponent<Animator>().GetBool("close"));
        right.onClick();
        Assert.True(Scene.ReeVoo.GetComponent<Animator>().GetBool("open"));
    }
}

public class ClassicFlowTests : ClassicGame
{
    private Builder EmitterOf(GameObject ball)
    {
        Ball b = ball.GetComponent<Ball>();
        // BuilderInfo holds the two values that Emitter takes to find the builder that spawned the
        // ball.
        return Emitter(b.BuilderInfo[0], b.BuilderInfo[1]);
    }

    [Fact]
    public void BuildersSpawnPooledBallsOnFreeEmittersAndFreeThemWhenTheBallsGo()
    {
        StartGame();
        RunUntil(() => Gm.BallList.Count >= 3, 2f);
        GameObject yellow = Gm.BallList.First(b => b.GetComponent<YellowBall>() != null);
        Builder emitter = EmitterOf(yellow);
        // A busy emitter has Statu 1. Bomb takes the ball out of BallList, frees the emitter and
        // resets its counter.
        Assert.Equal(1, emitter.Statu);
        Assert.True(Vector3.Distance(emitter.transform.position, yellow.transform.position) < 0.5f);
        Assert.Equal(Singleton<LevelManager>.Instance.BallSpeed, yellow.GetComponent<Ball>().speed);

        yellow.GetComponent<Ball>().Bomb(0.5f);
        Assert.DoesNotContain(yellow, Gm.BallList);
        Assert.Equal((int)Builder.State.Free, emitter.Statu);
        Assert.Equal(0, emitter.counter);

        // A level above 1 counts yellow spawns towards a shield ball, then the special timers start.
        RunUntil(() => Gm.BallList.Any(b => b.GetComponent<ShieldBall>() != null), 20f);
        RunUntil(() => Gm.BallList.Any(b => b.GetComponent<BlackSpeedBall>() != null), 13f);
        Assert.All(Gm.BallList, b => Assert.True(b.activeInHierarchy));
        // The recycled yellow ball is reused rather than a new one made.
        Assert.Contains(yellow, Gm.BallList);
    }

    [Fact]
    public void TheLevelTimerRaisesTheLevelWithBannersAndStopsAtEleven()
    {
        // The level rises by one every 20 s from 20.1 s, and the banner's number is the level
        // minus one (level 3 shows "LEVEL 2" at 60.1 s). At 240.1 s the level stays at 11 and the
        // timer has stopped.
        StartGame(firstGame: true);
        Text banner = Scene.Panel.Level.GetComponent<Text>();
        Play(2.1f);
        Assert.Equal("Warm up", banner.text);
        Play(18f);
        Assert.Equal("Are you Ready? ", banner.text);
        Assert.Equal(1, Singleton<LevelManager>.Instance.Level);
        Assert.True(Scene.Panel.Skin[1].activeSelf && !Scene.Panel.Skin[0].activeSelf);
        Play(20f);
        Assert.Equal("ReeVoo! ", banner.text);
        Play(20f);
        Assert.Equal("LEVEL 2", banner.text);
        // The music pitch is 1.03 at "LEVEL 2", checked to four decimals.
        Assert.Equal(1.03f, AudioManager.Instance().GetComponent<AudioSource>().pitch, 4);
        Play(20f);
        Assert.Equal(4, Singleton<LevelManager>.Instance.Level);
        Assert.Equal(3.6f, Scene.Triangles[0].Speed);
        Play(20f * 8);
        Assert.Equal(11, Singleton<LevelManager>.Instance.Level);
        Assert.Equal("LEVEL 10", banner.text);
        Assert.False(Gm.timer.IsStart);
    }

    [Fact]
    public void PauseStopsTheGameUntilContinueAndHomeOrRestartLeaveIt()
    {
        // Item0 is set before the game starts and is expected to be false after leaving the game.
        GameSettings.Instance.Data.Item0 = true;
        StartGame();
        Engine.Run(1f);
        float level = Gm.timer.CurTime;
        Scene.Panel.OnPauseClick();
        PausePanel pause = Singleton<UIManager>.Instance.GetUI<PausePanel>();
        Assert.True(pause.IsAppear);
        Assert.Equal(GameManager.GameState.GamePause, Gm.GameStatu);
        Engine.Run(2f);
        // The level timer does not move while paused.
        Assert.Equal(level, Gm.timer.CurTime);

        pause.OnStartClick();
        Assert.False(pause.IsAppear);
        Engine.Run(1f);
        Assert.True(Gm.timer.CurTime > level);

        Gm.Score = 30;
        Scene.Panel.OnPauseClick();
        // Restart builds a new MainScene with the score at 0, the game running and timeScale at 1.
        pause.onReStartClick();
        Engine.Frame();
        Assert.NotSame(Scene, MainScene.Current);
        Assert.Equal(0, Gm.Score);
        Assert.Equal(GameManager.GameState.GameRunning, Gm.GameStatu);
        Assert.Equal(1f, Time.timeScale);

        // The old game's boss countdown ends with its panel; the new game is armed after its own 30 s.
        Play(29.9f);
        Assert.False(Gm.BossModle);
        Play(0.2f);
        Assert.True(Gm.BossModle);
        MainScene.Current.Panel.OnPauseClick();
        // Returning home leaves the game idle with the start panel and timeScale 1.
        Singleton<UIManager>.Instance.GetUI<PausePanel>().OnRetrunClick();
        Engine.Run(0.1f);
        Assert.Equal(GameManager.GameState.GameIdle, Gm.GameStatu);
        Assert.True(Singleton<UIManager>.Instance.GetUI<StartPanel>() != null);
        Assert.False(Saved().Data.Item0);
        Assert.Equal(1f, Time.timeScale);
    }
}
