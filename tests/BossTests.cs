/*
 * Drives boss mode end to end through the engine's frame stepping. Enter writes the star count,
 * unlocked level and guide flag into GameSettings, registers the BossMode and StartScene builders,
 * loads BossMode and takes the new BossScene.Current; Play builds on it to start one chosen level.
 * The tests then call handlers and animation events directly (Event, SendMessage, onX), advance
 * time with Engine.Frame, Engine.Run or RunUntil, and read results from scene objects,
 * GameSettings and Saved(). Spawned pool objects are found by their "(Clone)" names and built
 * objects through BossScene fields and fixed child indices.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Boss mode.</summary>
public class BossTests : Game
{
    private BossScene Scene;

    private void Enter(int stars, int unlocked = 0, bool guide = true)
    {
        // The settings are written before LoadScene so the scene is built with them. StartScene is
        // registered too because leaving boss mode loads it.
        GameSettings.Instance.Data.StarAmount = stars;
        GameSettings.Instance.BossUnLocked = unlocked;
        GameSettings.Instance.BossGuide = guide;
        Engine.RegisterScene("BossMode", BossScene.Build);
        Engine.RegisterScene("StartScene", Scenes.StartScene);
        SceneManager.LoadScene("BossMode");
        Engine.Frame();
        Engine.Frame();
        // Current is read only after loading, since BossScene.Build is what sets it.
        Scene = BossScene.Current;
        if (guide)
        {
            // The intro's animation event shows the level choice.
            Scene.Intro.GetComponent<BossStart>().Event();
        }
        Engine.Frame();
    }

    /// <summary>Starts a level without the boss guide.</summary>
    private void Play(int level)
    {
        // Play uses 100 stars, all four levels unlocked and no guide. level 0 to 4 picks onLocked0
        // to onLocked4; any other value throws IndexOutOfRangeException.
        Enter(100, 4, false);
        new System.Action[] { Scene.Choose.onLocked0, Scene.Choose.onLocked1, Scene.Choose.onLocked2, Scene.Choose.onLocked3, Scene.Choose.onLocked4 }[level]();
        Scene.Choose.onStartClick();
        Engine.Frame();
    }

    [Fact]
    public void ChoosingALevelCostsItsStarsAndTheGuideComesOnce()
    {
        // With 25 stars and levels up to 2 unlocked, Level2's Open button (child 8) shows,
        // Level3's (child 9) does not, and Unlocked2 (child 3) shows.
        Enter(25, 2);
        BossChoosePanel choose = Scene.Choose;
        Assert.True(choose.gameObject.activeSelf && !Scene.Intro.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(choose.transform.GetChild(8).GetChild(0).gameObject.activeSelf);
        Assert.False(choose.transform.GetChild(9).GetChild(0).gameObject.activeSelf);
        Assert.True(choose.transform.GetChild(3).gameObject.activeSelf);

        choose.onLocked2();
        Assert.Equal(2, Scene.Manager.BossLevel);
        choose.onStartClick();
        // Level 2 costs more than 25 stars, so starting it only shows Notice (child 13) and spends
        // nothing.
        Assert.True(choose.transform.GetChild(13).gameObject.activeSelf);
        Assert.Equal(25, GameSettings.Instance.Data.StarAmount);

        choose.onLocked1();
        choose.onStartClick();
        // Level 1 leaves 25 − 20 = 5 stars. The first challenge is counted, the guide flag is
        // saved off and the guide is shown. No StarPanel is active, since Find sees only active
        // objects.
        Assert.Equal(5, Saved().Data.StarAmount);
        Assert.Equal(1, Saved().Data.ChallengeAmount);
        Assert.False(Saved().BossGuide);
        Assert.True(choose.Guide.activeSelf && !choose.Bt.activeSelf);
        Assert.False(GameObject.Find("StarPanel") != null);
        Engine.Run(9f);
        // The guide's button appears within 9 s, and pressing it shows the shield, the boss panel
        // and BG[1] and starts the game timer.
        Assert.True(choose.Bt.activeSelf);
        choose.onShowbtclick();
        Assert.True(choose.Ban.activeSelf && choose.Panel.activeSelf && Scene.Manager.BG[1].activeSelf);
        Assert.True(GameManager.Instance().GameTimer.IsStart);
        Engine.Frame();

        // The next time there is no guide, and going back leaves boss mode.
        Restart();
        // With 0 stars the default level still starts and shows BG[0], so level 0 costs nothing.
        Enter(0, 2, false);
        Assert.True(Scene.Choose.gameObject.activeSelf && !Scene.Intro.activeSelf);
        Scene.Choose.onStartClick();
        Assert.True(Scene.Ban.gameObject.activeSelf && Scene.Manager.BG[0].activeSelf);
        Assert.False(Scene.Choose.Guide.activeSelf);
        Engine.Frame();
        Restart();
        Enter(0, 0, false);
        // Going back restores timeScale from 0 to 1 and returns to the start panel with the game
        // idle.
        Scene.Choose.onBack();
        Engine.Run(0.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Singleton<UIManager>.Instance.GetUI<StartPanel>().IsAppear);
        Assert.Equal(GameManager.GameState.GameIdle, GameManager.Instance().GameStatu);
    }

    private static int Count(string name)
    {
        // Instantiated copies are named with a "(Clone)" suffix, so this counts the live copies of
        // one named prefab.
        return Object.FindObjectsOfType<BossModeBall>().Count(b => b.name == name + "(Clone)");
    }

    private static GameObject Boss()
    {
        return GameObject.Find("Boss(Clone)");
    }

    [Fact]
    public void StagesSendWavesThenTheBossAttacksTheShield()
    {
        // One Ball0 exists at 2.1 s. There is no Ball1 at 14.9 s but some by 18.9 s. By 97.9 s
        // level 0 is cleared, BossLevel is 1 and the background has switched.
        Play(0);
        Engine.Run(2.1f);
        Assert.Equal(1, Count("Ball0"));
        Engine.Run(12.8f);
        Assert.Equal(0, Count("Ball1"));
        Engine.Run(4f);
        Assert.True(Count("Ball1") > 0);
        // Four substages later the stage is cleared and the next one begins.
        Engine.Run(79f);
        Assert.Equal(1, Scene.Manager.BossLevel);
        Assert.True(Scene.Manager.BG[1].activeSelf && !Scene.Manager.BG[0].activeSelf);
        // The stage's reward.
        Assert.Equal(300, Saved().Data.BossStars);
        Assert.Equal(100f, Saved().Data.BossLevel1);
        Assert.False(Saved().CatInfoList[6].Locked);
        Engine.Run(18f);
        Animator boss = Boss().GetComponent<Animator>();
        Assert.True(boss.GetBool("wind") || boss.GetBool("wind0"));

        // The boss's animation events: winds turn the shield.
        Boss().SendMessage("CreatWind");
        // The first wind spawns at (5.5, 2.5). The second is found by x < 0 and retagged "wind",
        // so the shield handles it as a wind whichever prefab it came from.
        BossModeBall wind = Object.FindObjectsOfType<BossModeBall>().First(b => b.tag == "wind" || b.tag == "wind1");
        Assert.Equal(new Vector3(5.5f, 2.5f, 0), wind.transform.position);
        Boss().SendMessage("CreatWind0");
        BossModeBall left = Object.FindObjectsOfType<BossModeBall>().First(b => b.transform.position.x < 0 && (b.tag == "wind" || b.tag == "wind1"));
        left.tag = "wind";
        // The trigger handler is called directly, not through physics. The wind stops, the shield
        // turns left and moves on the next frame, and the wind is destroyed within 0.8 s.
        Scene.Defences[0].SendMessage("OnTriggerEnter2D", left.GetComponent<Collider2D>());
        Assert.Equal(0f, left.speed);
        Assert.Equal(Ban.Statu.left, Scene.Ban.Banstatu);
        Vector3 from = Scene.Ban.transform.position;
        Engine.Frame();
        Assert.NotEqual(from, Scene.Ban.transform.position);
        Engine.Run(0.8f);
        Assert.True(left == null);
        wind.tag = "wind1";
        // A wind1 hit stops the controller taking input for less than 4.6 s.
        Scene.Defences[1].SendMessage("OnTriggerEnter2D", wind.GetComponent<Collider2D>());
        Assert.False(Scene.Ban.Controller.GetComponent<CanvasGroup>().blocksRaycasts);
        Engine.Run(4.6f);
        Assert.True(Scene.Ban.Controller.GetComponent<CanvasGroup>().blocksRaycasts);

        // Bullets with forces, lasers stopped by the shield, and the bounce ball.
        Boss().SendMessage("BulletLeft");
        Engine.Run(2.1f);
        Rigidbody2D[] bullets = Object.FindObjectsOfType<BossBullet>().Select(b => b.GetComponent<Rigidbody2D>()).ToArray();
        Assert.Equal(2, bullets.Length);
        // totalForce sums the forces added since the last physics step, so exact vectors are
        // compared. Contains keeps the check independent of find order.
        Assert.Contains(bullets, b => b.totalForce == new Vector2(500, 100));
        Assert.Contains(bullets, b => b.totalForce == new Vector2(500, 200));
        Boss().SendMessage("LaserRight");
        BossLaser laser = Object.FindObjectOfType<BossLaser>();
        Engine.Run(0.1f);
        // The laser moves left. Once it hits a piece it stays put with its spark on, and it is
        // destroyed within 0.8 s.
        Assert.True(laser.transform.position.x < 5.23f);
        laser.SendMessage("OnTriggerEnter2D", Scene.Defences[0].GetComponent<Collider2D>());
        Vector3 stopped = laser.transform.position;
        Engine.Frame();
        Assert.Equal(stopped, laser.transform.position);
        Assert.True(laser.effect.activeSelf);
        Engine.Run(0.8f);
        Assert.True(laser == null);
        Boss().SendMessage("CreatBounc");
        BouncinessBall bounce = Object.FindObjectOfType<BouncinessBall>();
        Engine.Frame();
        Vector2 pull = bounce.GetComponent<Rigidbody2D>().totalForce;
        Assert.True(pull.x < 0);
        // Two frames in one physics step pull once.
        Engine.Run(0.02f, 0.01f);
        Assert.Equal(2 * pull.x, bounce.GetComponent<Rigidbody2D>().totalForce.x, 3);
        BossModeBall ball = Object.FindObjectsOfType<NormalBall>().First(b => b.tag == "blackball");
        bounce.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
        // A bounce ball hitting a normal ball deactivates that ball.
        Assert.False(ball.gameObject.activeSelf);

        // Pause from the boss panel.
        BossPanel panel = Scene.Choose.Panel.GetComponent<BossPanel>();
        panel.onPause();
        Assert.Equal(0f, Time.timeScale);
        // The pause menu is child 1 of Pause, which is child 2 of the boss panel.
        Assert.True(panel.transform.GetChild(2).GetChild(1).gameObject.activeSelf);
        panel.onContinue();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheFinalStageArmsBodyAndGunAttack()
    {
        Play(4);
        Assert.True(Scene.Final.activeSelf);
        // Part6 was built inactive, so level 4 is what turns it on.
        Assert.True(GameObject.Find("ReeVoo").transform.GetChild(6).gameObject.activeSelf);
        BossArm arm = Scene.Arms[0];
        // Arm 0's Time is 3, so its area shows by 3.1 s.
        Engine.Run(3.1f);
        Assert.True(arm.Area.activeSelf);
        // The arm's area reaches a target, the IK animation's event sends the hand, the shield sends it back.
        Scene.Targets[1].SendMessage("OnTriggerEnter2D", arm.Area.GetComponent<Collider2D>());
        Assert.Equal(BossArm.ArmState.attack, arm.Statu);
        arm.IK.GetComponentInChildren<ArmIK>().Event();
        Vector3 start = arm.IK.transform.position;
        Engine.Run(0.5f);
        Assert.True(Vector3.Distance(arm.IK.transform.position, Scene.Targets[1].transform.position) < Vector3.Distance(start, Scene.Targets[1].transform.position));
        Scene.Defences[0].SendMessage("OnTriggerEnter2D", arm.Hand.GetComponent<Collider2D>());
        Assert.True(arm.Hand.transform.GetChild(7).gameObject.activeSelf);
        RunUntil(() => arm.Statu == BossArm.ArmState.idle && !arm.isBack);
        // After the shield hit the arm returns to idle with its IK exactly at its corner, (−4, 3).
        Assert.Equal(start, arm.IK.transform.position);

        // The gun fires on its timer and its animation event spawns the bullet.
        RunUntil(() => Scene.Gun.GetComponent<Animator>().GetBool("1"));
        // Body.Counter counts gun attacks waiting for their Bullet event, and the event spawns the
        // shot and brings the counter back to 0.
        Assert.Equal(1, Scene.Body.Counter);
        Scene.Gun.SendMessage("Bullet");
        Assert.Equal(0, Scene.Body.Counter);
        // One shot straight along the body, or two a unit either side of it.
        float[] aims = Object.FindObjectsOfType<GunBullet>().Select(b => b.towards.x).OrderBy(x => x).ToArray();
        Assert.Equal(aims.Length == 1 ? new[] { 0f } : new[] { -1f, 1f }, aims);

        // The body moves to a side on its timer, once no gun is firing.
        RunUntil(() =>
        {
            // Pending shots are fired each step so the counter reaches zero and the body is free
            // to move.
            if (Scene.Body.Counter > 0) Scene.Gun.SendMessage("Bullet");
            return Scene.Body.GetComponent<Animator>().GetBool("1");
        });
        Scene.Body.onChange();
        Assert.False(Scene.Body.ishorizontal);
        // Abs is used because the body may go to either side, at x = ±3.92.
        Assert.Equal(3.92f, Mathf.Abs(Scene.Body.transform.position.x), 3);

        // The deceptive target picks arms to feint with.
        RunUntil(() => Scene.Arms.Any(a => a.Statu == BossArm.ArmState.deceptive), 12f);

        // A laser reused from the pool starts afresh, at full speed with its spark hidden.
        Scene.Gun.SendMessage("LaserCreate");
        BossLaser laser = Object.FindObjectOfType<BossLaser>();
        Engine.Frame();
        laser.SendMessage("OnTriggerEnter2D", Scene.Defences[0].GetComponent<Collider2D>());
        Scene.Gun.SendMessage("LaserDestroy");
        Scene.Gun.SendMessage("LaserCreate");
        Assert.Same(laser, Object.FindObjectOfType<BossLaser>());
        Vector3 from = laser.transform.position;
        Engine.Frame();
        // The reused laser is the same instance, with its spark hidden, and it moves 0.175 in one
        // frame.
        Assert.Equal(0.175f, Vector3.Distance(from, laser.transform.position), 3);
        Assert.False(laser.effect.activeSelf);

        // Switched off and on again, the gun and the arms arm new timers.
        Scene.Final.SetActive(false);
        Scene.Final.SetActive(true);
        int attacks = Scene.Body.Counter;
        RunUntil(() => Scene.Body.Counter > attacks, 7f);
        Scene.Final.SetActive(false);
    }

    [Fact]
    public void AHitOnTheCircleEndsTheRunWithItsProgressAndABestRecord()
    {
        Play(1);
        Engine.Run(10f);
        BossModeBall ball = Object.FindObjectOfType<NormalBall>();
        // After 10 s a direct hit on the circle ends the run: isOver, timeScale 0.25, the die
        // animation, and a saved time of 10. A second hit changes nothing.
        Scene.Circle.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
        Assert.True(Scene.Circle.isOver);
        Assert.Equal(0.25f, Time.timeScale);
        Assert.True(Scene.Circle.GetComponent<Animator>().GetBool("die"));
        Assert.Equal(10, Saved().Data.ClassicGameTime);
        float time = Scene.Manager.GameTime;
        Assert.InRange(time, 9.9f, 10.1f);
        Scene.Circle.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
        Assert.Equal(10, Saved().Data.ClassicGameTime);

        // After 2.1 s the speed is back to 1 and the over panel shows the Progress marker for
        // level 1 (child 1).
        Engine.Run(2.1f);
        Assert.Equal(1f, Time.timeScale);
        BossOverPanel over = Singleton<UIManager>.Instance.GetUI<BossOverPanel>();
        Assert.True(over.IsAppear && over.Progesss.transform.GetChild(1).gameObject.activeSelf);
        float best = Saved().Data.BossLevel2;
        // The best is time / 125 × 100, so 10 s gives 8.0 %, with 0.4 of slack. The star panel
        // shows 100 − 20 = 80 after starting level 1.
        Assert.InRange(best, time / 125 * 100, time / 125 * 100 + 0.4f);
        Assert.Equal("80", Scene.Circle.Sp.transform.GetChild(1).GetComponentInChildren<Text>().text);
        over.SendMessage("Event");
        Engine.Run(1f);
        Assert.True(over.High.activeSelf);
        // The High value is formatted with one decimal and a percent sign, for example "8.0%".
        Assert.Equal(best.ToString("F1") + "%", over.High.transform.GetChild(1).GetComponent<Text>().text);

        // A retry costs 100 stars.
        over.onRestart();
        // With 80 stars a retry only shows Notice (child 7). With 100 it reloads to a new
        // BossScene and spends all 100.
        Assert.True(over.transform.GetChild(7).gameObject.activeSelf);
        GameSettings.Instance.Data.StarAmount = 100;
        over.onRestart();
        Engine.Frame();
        Assert.NotSame(Scene, BossScene.Current);
        Assert.Equal(0, Saved().Data.StarAmount);
        BossScene.Current.Choose.onBack();
        Engine.Run(0.1f);
        Assert.True(Singleton<UIManager>.Instance.GetUI<StartPanel>().IsAppear);
    }

    [Fact]
    public void StageRewardsUnlockAndTheFinalWinLeadsToTheHappyEnding()
    {
        Play(4);
        // After Play(4) the test fakes a cleared level 3 with 2 unlocked. Showing the bonus raises
        // BossUnLocked to 3, unlocks cat 7 and shows "800". The 850 is those 800 added to the
        // stars left after starting.
        GameSettings.Instance.BossUnLocked = 2;
        Scene.Manager.BossLevel = 3;
        Scene.Manager.Bosstip.SetActive(true);
        Assert.Equal(850, Saved().Data.StarAmount);
        Assert.Equal(3, Saved().BossUnLocked);
        Assert.False(Saved().CatInfoList[7].Locked);
        Assert.Equal("800", Scene.Manager.Bosstip.GetComponentInChildren<Text>().text);
        // The bonus event hides the tip and sets the stage tip's "3" bool.
        Scene.Manager.Bosstip.GetComponent<BossBonus>().Event();
        Assert.False(Scene.Manager.Bosstip.activeSelf);
        Assert.True(GameObject.Find("StageTip").GetComponent<Animator>().GetBool("3"));

        // The final's animation event shows the dot; its timer plays out the win.
        Scene.Final.transform.Find("Final0").SendMessage("onEnd");
        Engine.Run(13.2f);
        Assert.Equal(1850, Saved().Data.StarAmount);
        Assert.False(Saved().CatInfoList[8].Locked);
        Assert.True(Saved().Achivedata.three);
        Assert.Equal(100f, Saved().Data.BossLevel5);
        Assert.False(Scene.Body.gameObject.activeSelf);
        Assert.All(Scene.Arms, a => Assert.True(a.Hand.GetComponent<Animator>().GetBool("7")));

        // Only arm 0's hand is the judge, so only its on07End shows End.
        Scene.Arms[1].Hand.SendMessage("on07End");
        GameObject end = Scene.Final.transform.Find("End").gameObject;
        Assert.False(end.activeSelf);
        Scene.Arms[0].Hand.SendMessage("on07End");
        Assert.True(end.activeSelf);
        end.GetComponent<BossEnd>().onclick();
        HappyEnding happy = Singleton<UIManager>.Instance.GetUI<HappyEnding>();
        Assert.True(happy.IsAppear);
        happy.onPlayMusic();
        Assert.Equal("HappyEnding", AudioManager.Instance().GetComponent<AudioSource>().clip.name);
        happy.onBoxClick();
        happy.onClick();
        Assert.True(happy.GetComponent<Animator>().GetBool("2"));
        happy.onEnd();
        Engine.Run(0.1f);
        Assert.True(Singleton<UIManager>.Instance.GetUI<StartPanel>().IsAppear);
    }

    /// <summary>
    /// Each Frame call counts 0.02 toward the limit, so 20 allows up to 1000 frames. done is
    /// asserted once more at the end, so a timeout fails the test.
    /// </summary>
    private void RunUntil(System.Func<bool> done, float limit = 20f)
    {
        for (float t = 0; t < limit && !done(); t += 0.02f) Engine.Frame();
        Assert.True(done());
    }
}
