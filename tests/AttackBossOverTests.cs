/*
 * Plays whole rounds of the game's scripts on the stub engine. Each test starts a game through the
 * ClassicGame helpers, spawns balls and touches them against the circle, triangles, defences or
 * items, moves simulated time on with Engine.Run, Play or RunUntil, then checks panels, buttons,
 * sound clips, scores and saved data. Settings are written to GameSettings before StartGame,
 * because the assertions that follow rely on the game starting with them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Attack and laser, the boss phase, game over.</summary>
public class AttackBossOverTests : ClassicGame
{
    /// <summary>
    /// Touches one spawned ball onto each of the four triangles, with the first Spawn argument
    /// going 0, 1, 0, 1. The boss test below runs this before its combo loop so that all defences
    /// are up.
    /// </summary>
    private void FillAllDefences()
    {
        for (int i = 0; i < 4; i++)
        {
            Touch(Spawn(i % 2, i, 2), Scene.Triangles[i].gameObject);
        }
    }

    [Fact]
    public void AFullBarStartsATwentySecondAttackWithBulletsThenRestoresTheRing()
    {
        StartGame(firstGame: true);
        GamePanel panel = Scene.Panel;
        int fills = 0;
        // Capped at 30 touches so that a bar which never fills ends the loop instead of hanging.
        // The spawn arguments cycle through fills % 2, % 4 and % 7, and the bar must be full after
        // 22 to 24 of them.
        while (!panel.Fire_Ready.activeSelf && fills < 30)
        {
            Touch(Spawn(fills % 2, fills % 4, fills % 7), Scene.Circle.gameObject);
            fills++;
        }
        Assert.InRange(fills, 22, 24);
        Assert.False(panel.BG.transform.parent.gameObject.activeSelf);

        panel.OnFireReadyClick();
        Assert.True(Gm.AttackModle && Gm.timer.IsPause);
        Assert.Empty(Gm.BallList);
        Assert.True(Singleton<UIManager>.Instance.GetUI<AttackPanel>().IsAppear);
        Assert.All(panel.MainBody.Take(4), t => Assert.True(t.activeSelf));
        Assert.All(panel.MainBody.Skip(4), t => Assert.False(t.activeSelf));
        Assert.Equal("fireup", AudioManager.Instance().GetComponent<AudioSource>().clip.name);

        panel.OnFireClick();
        Assert.Equal(4, Gm.BulletList.Count);
        Assert.False(panel.Fire.GetComponent<Button>().interactable);
        // A second click while the button is not interactable adds no bullets, and after 0.32 s
        // the button can fire again.
        panel.OnFireClick();
        Assert.Equal(4, Gm.BulletList.Count);
        Engine.Run(0.32f);
        Assert.True(panel.Fire.GetComponent<Button>().interactable);

        // The attack's own spawns come every 2.5 s; bullets burst black balls and count them.
        RunUntil(() => Gm.BallList.Any(b => b.GetComponent<BlackBall>() != null), 8f);
        GameObject black = Gm.BallList.First(b => b.GetComponent<BlackBall>() != null);
        Bullet bullet = Gm.BulletList[0];
        int score = Gm.Score;
        Touch(bullet.gameObject, black);
        Assert.Equal(1, Gm.FireUpDestory);
        Assert.Equal(score + 2, Gm.Score);
        Assert.False(bullet.gameObject.activeSelf);
        Assert.DoesNotContain(bullet, Gm.BulletList);
        // The next spawn hands back the very Bullet that was just spent, so a used bullet is
        // reused.
        Bullet reused = panel.bullet.Spawn(new Vector3(1, 1, 0));
        Assert.Same(bullet, reused);

        // Twenty more seconds outlast the attack however long RunUntil took. After that the ring
        // bar restarts at 0.04, not at zero, and every defence is active again.
        Play(20f);
        Assert.False(Gm.AttackModle || Gm.timer.IsPause);
        Assert.Empty(Gm.BulletList);
        Assert.All(panel.MainBody.Take(4), t => Assert.False(t.activeSelf));
        Assert.All(panel.MainBody.Skip(4), t => Assert.True(t.activeSelf));
        Assert.All(Scene.Defences, d => Assert.True(d.isActive));
        Assert.True(panel.BG.transform.parent.gameObject.activeSelf);
        Assert.Equal(0.04f, panel.BG.fillAmount);
        Assert.Equal("start", AudioManager.Instance().GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void TheLaserItemGivesThreeShots()
    {
        GameSettings.Instance.Data.Item0 = true;
        StartGame(firstGame: true);
        GameObject laser = Scene.Panel.LaserBt;
        Assert.Equal("x3", laser.GetComponentInChildren<Text>().text);
        Scene.Panel.OnLaserBtClick();
        Assert.True(Scene.Panel.Item[0].activeSelf && Scene.Panel.Item[1].activeSelf);
        Assert.Equal("x2", laser.GetComponentInChildren<Text>().text);
        Assert.False(laser.GetComponent<Button>().interactable);
        GameObject black = Spawn(5);
        Touch(black, Scene.Panel.Item[0]);
        // A Spawn(5) ball burnt by the laser scores 2, the same as a bullet bursting a black ball
        // in the attack test.
        Assert.Equal(2, Gm.Score);
        // The cooldown's animation event and the laser's own end event.
        laser.GetComponentInChildren<Cd>().Event();
        Scene.Panel.Item[0].GetComponent<Item>().Cancel();
        // Only once both events have run is the laser button usable again and item 0 hidden.
        Assert.True(laser.GetComponent<Button>().interactable);
        Assert.False(Scene.Panel.Item[0].activeSelf);
    }

    [Fact]
    public void WithAllDefencesUpAndCombosTheArmedBossPhaseSendsEyesForTwentySeconds()
    {
        StartGame();
        FillAllDefences();
        // Thirty-five touches go onto the four defences in turn, and each one counts toward the
        // combo.
        for (int i = 0; i < 35; i++)
        {
            Touch(Spawn(5, i % 4, 1 + i % 5), Scene.Defences[i % 4].gameObject);
        }
        Assert.Equal(35, Gm.Combo);
        RunUntil(() => Scene.Panel.BG_Partical_Boss.activeSelf, 40f);
        Assert.True(Scene.Panel.DarkTip.GetComponent<Animation>().isPlaying);
        Assert.False(Scene.Panel.LaserBt.GetComponent<Image>().enabled);
        Assert.True(Scene.Panel.Skin[5].activeSelf);
        Assert.Equal("boss", AudioManager.Instance().GetComponent<AudioSource>().clip.name);
        // Emptied so that whatever the list holds after 16 s was spawned during the boss phase,
        // and all of it must be child balls.
        Gm.BallList.Clear();
        Play(16f);
        Assert.NotEmpty(Gm.BallList);
        Assert.All(Gm.BallList, b => Assert.NotNull(b.GetComponent<ChildBall>()));
        // 16 s plus 4.1 s passes the twenty-second phase. That brings back exactly one ordinary
        // skin, the laser image and the start music.
        Play(4.1f);
        Assert.False(Scene.Panel.BG_Partical_Boss.activeSelf);
        Assert.True(!Scene.Panel.Skin[5].activeSelf && Scene.Panel.Skin.Count(k => k.activeSelf) == 1);
        Assert.True(Scene.Panel.LaserBt.GetComponent<Image>().enabled);
        Assert.Equal("start", AudioManager.Instance().GetComponent<AudioSource>().clip.name);
        RunUntil(() => Gm.BallList.Any(b => b.GetComponent<ChildBall>() == null), 5f);
        Assert.True(Scene.Panel.BossTimer.IsStart);
    }

    [Fact]
    public void GameOverAwardsStarsByScoreKeepsTheHighScoreAndOffersHomeAndRestart()
    {
        GameSettings.Instance.Data.StarAmount = 10;
        StartGame(firstGame: true);
        // Starting at 599, these two balls reaching the circle leave the game over at a score of
        // 600.
        Gm.Score = 599;
        Touch(Spawn(1), Scene.Circle.gameObject);
        Engine.Run(1f);
        Touch(Spawn(5), Scene.Circle.gameObject);

        Assert.Equal(GameManager.GameState.GameOver, Gm.GameStatu);
        OverPanel over = Singleton<UIManager>.Instance.GetUI<OverPanel>();
        Assert.True(over.IsAppear);
        Assert.Equal("600", GameObject.Find("Scored").GetComponent<Text>().text);
        Assert.Equal("600", GameObject.Find("HighScore").GetComponent<Text>().text);
        Assert.Equal(600, Saved().Data.HightScore);
        // The 10 stars held before plus 100 earned give 110, and at 600 points three of the five
        // star marks are lit.
        Assert.Equal(110, Saved().Data.StarAmount);
        Assert.Equal(100, Saved().Data.ClassicStars);
        Assert.Equal(1, Saved().Data.ClassicGameTime);
        Assert.False(Saved().PrimaryFlag);
        Assert.Equal("+100", over.transform.GetChild(2).GetChild(6).GetComponentInChildren<Text>().text);
        Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(0, 5).Select(i => over.Stars.transform.GetChild(i).gameObject.activeSelf));
        Assert.Same(over.emojisprite[2], over.emoji.GetComponent<Image>().sprite);
        Assert.Equal("110", GameObject.Find("StarPanel").GetComponentInChildren<Text>().text);
        Assert.True(Scene.Circle.GetComponent<Animator>().GetBool("die"));

        // The stats count up from the over animation's event; spawning has stopped.
        int balls = Gm.BallList.Count;
        // A frame passes before the event is sent by hand. The following second lets the count-up
        // finish, after which text index 10 of the panel reads 1.
        Engine.Frame();
        over.SendMessage("Event");
        Engine.Run(1f);
        Text[] stats = over.GetComponentsInChildren<Text>();
        Assert.Equal("1", stats[10].text);
        Assert.Equal(balls, Gm.BallList.Count);

        // Buying item 1 costs 20 stars, so 110 falls to 90.
        over.onItem1Click();
        Assert.True(Saved().Data.Item1);
        Assert.Equal(90, Saved().Data.StarAmount);

        // A new game with a lower score keeps the high score.
        over.onReStartClick();
        Engine.Run(0.1f);
        // After the restart the test reads MainScene.Current again rather than keeping the
        // reference from the first game.
        Scene = MainScene.Current;
        Assert.True(Scene.Panel.MainShield.activeSelf);
        Gm.Score = 40;
        Touch(Spawn(5), Scene.Circle.gameObject);
        Touch(Spawn(5), Scene.Circle.gameObject);
        Assert.Equal("600", GameObject.Find("HighScore").GetComponent<Text>().text);
        Assert.Equal("40", GameObject.Find("Scored").GetComponent<Text>().text);
        // The score of 40 adds 5 stars, taking 90 to 95, while the high score stays 600.
        Assert.Equal(95, Saved().Data.StarAmount);

        Singleton<UIManager>.Instance.GetUI<OverPanel>().OnHomeClick();
        Engine.Run(0.1f);
        Assert.Equal(GameManager.GameState.GameIdle, Gm.GameStatu);
        Assert.True(Singleton<UIManager>.Instance.GetUI<StartPanel>().IsAppear);
    }
}
