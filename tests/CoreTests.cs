/*
 * Tests for the shared game services, each run on the state the Game base class provides. Timers
 * are driven by Engine.Run and Time.timeScale. GameManager's score and restart are checked, as are
 * GameSettings written to Game-settings.json under persistentDataPath and read back. LanguageMgr
 * takes its language from those settings, UIManager finds panels under the Canvas, and the pool
 * hands back a recycled FatBall. The settings and language tests follow one order: change a value,
 * save it to that file, then call Restart so a fresh instance loads it.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The shared parts: timers, score, saved settings, language, panel lookup and the pool.</summary>
public class CoreTests : Game
{
    [Fact]
    public void TimersAdvanceByPhysicsStepsAndStopWhilePaused()
    {
        Timer timer = new Timer(1f);
        bool ended = false;
        timer.OnEnd = () => ended = true;
        timer.Start();
        Engine.Run(0.5f);
        // A range rather than exactly 0.5 allows for the run being split into fixed physics steps,
        // which can land the timer one step to either side.
        Assert.InRange(timer.CurTime, 0.48f, 0.52f);

        // With timeScale at zero, three seconds of running must neither fire OnEnd nor move
        // CurTime off its value of about 0.5.
        Time.timeScale = 0;
        Engine.Run(3f);
        Assert.False(ended);
        Assert.InRange(timer.CurTime, 0.48f, 0.52f);

        Time.timeScale = 1;
        // The 0.5 already counted plus 0.6 more passes the timer's 1 second length, so OnEnd must
        // have run.
        Engine.Run(0.6f);
        Assert.True(ended);

        // A cancelled timer is no longer advanced.
        timer.Start();
        timer.Cancel();
        Engine.Run(0.1f);
        // The timer is started and cancelled at once, so a further 0.1 s leaves CurTime at zero.
        Assert.Equal(0f, timer.CurTime);
    }

    [Fact]
    public void ScoreAddsWhatIsAssignedAndANewGameStartsFromZero()
    {
        GameManager gm = GameManager.Instance();
        gm.OnGameStart();
        gm.Score = 4;
        // Assigning Score adds to it rather than replacing it: 4 and then 6 reads back as 10.
        gm.Score = 6;
        Assert.Equal(10, gm.Score);
        gm.Multiple = 8;
        // The restart must set the score to 0, set Multiple from 8 back to 1, and leave the state
        // at GameRunning.
        gm.OnGameReStart();
        Assert.Equal(0, gm.Score);
        Assert.Equal(1, gm.Multiple);
        Assert.Equal(GameManager.GameState.GameRunning, gm.GameStatu);
    }

    [Fact]
    public void SettingsHaveDefaultsAndSurviveASaveAndAFreshLoad()
    {
        GameSettings s = GameSettings.Instance;
        // The defaults are nine entries. The first is selected and unlocked, entries 1 to 5 are
        // locked with a price above zero, and entries 6 to 8 are locked with price zero.
        Assert.Equal(9, s.CatInfoList.Count);
        Assert.True(s.CatInfoList[0].selected && !s.CatInfoList[0].Locked);
        Assert.All(s.CatInfoList.GetRange(1, 5), c => Assert.True(c.Locked && c.price > 0));
        Assert.All(s.CatInfoList.GetRange(6, 3), c => Assert.True(c.Locked && c.price == 0));
        Assert.True(s.PrimaryFlag && s.BossGuide);

        s.Data.StarAmount = 321;
        s.CatInfoList[2].Locked = false;
        s.Language = "Korean";
        s.BossGuide = false;
        s.SaveToJSON(Path.Combine(Application.persistentDataPath, "Game-settings.json"));
        Restart();

        // The new instance differs from the old one, so the values below were read back from the
        // saved file, not kept in memory.
        Assert.NotSame(s, GameSettings.Instance);
        Assert.Equal(321, GameSettings.Instance.Data.StarAmount);
        Assert.False(GameSettings.Instance.CatInfoList[2].Locked);
        Assert.Equal("Korean", GameSettings.Instance.Language);
        Assert.False(GameSettings.Instance.BossGuide);
    }

    [Fact]
    public void LanguageComesFromTheSavedSettingElseEnglish()
    {
        Assert.Equal(SystemLanguage.English, LanguageMgr.Instance().language);
        Assert.Equal("Start!", LanguageMgr.Instance().GetText("Chat10"));
        // An unknown key yields the empty string rather than the key itself.
        Assert.Equal("", LanguageMgr.Instance().GetText("NoSuchKey"));

        GameSettings.Instance.Language = "German";
        GameSettings.Instance.SaveToJSON(Path.Combine(Application.persistentDataPath, "Game-settings.json"));
        Restart();
        Assert.Equal(SystemLanguage.German, LanguageMgr.Instance().language);
        Assert.Equal("Los!", LanguageMgr.Instance().GetText("Chat10"));
        Assert.Contains("@", LanguageMgr.Instance().GetText("Chat01"));
    }

    [Fact]
    public void PanelsAreFoundUnderTheCanvasInactiveOnesIncluded()
    {
        GameObject canvas = Scenes.Add(null, "Canvas");
        GameObject pause = Scenes.Add(canvas, "PausePanel", typeof(PausePanel));
        pause.SetActive(false);
        // GetUI must find the panel even though it is inactive, and it returns null for a panel
        // type that was never added.
        Assert.Same(pause.GetComponent<PausePanel>(), Singleton<UIManager>.Instance.GetUI<PausePanel>());
        Assert.Null(Singleton<UIManager>.Instance.GetUI<OverPanel>());

        PausePanel panel = Singleton<UIManager>.Instance.GetUI<PausePanel>();
        panel.Appear();
        Assert.True(pause.activeSelf && panel.IsAppear);
        panel.DisAppear();
        Assert.False(pause.activeSelf || panel.IsAppear);
    }

    [Fact]
    public void ThePoolReusesARecycledBallAndPlacesItBeforeOnEnable()
    {
        GameManager.Instance().OnGameStart();
        Scenes.Add(null, "ReeVoo");
        GameObject prefab = Engine.NewPrefab("FatBall");
        prefab.AddComponent<FatBall>();
        Scenes.Add(prefab, "sprite", typeof(SpriteRenderer));

        FatBall first = prefab.GetComponent<FatBall>().Spawn(new Vector3(1, 2, 0));
        Engine.Frame();
        // Being about 0.3 from the spawn point after one frame shows the ball was placed there and
        // then moved once.
        Assert.InRange(Vector3.Distance(first.transform.position, new Vector3(1, 2, 0)), 0.29f, 0.31f);

        first.gameObject.Recycle();
        // Recycling an object that is already recycled does no harm; it simply stays inactive.
        first.gameObject.Recycle();
        Assert.False(first.gameObject.activeSelf);

        FatBall second = prefab.GetComponent<FatBall>().Spawn(new Vector3(-3, 0, 0));
        // The recycled instance is reused. Its 0.3 distance from the new point after a frame shows
        // it was moved there before its enable logic ran.
        Assert.Same(first, second);
        Engine.Frame();
        Assert.InRange(Vector3.Distance(second.transform.position, new Vector3(-3, 0, 0)), 0.29f, 0.31f);
        // The only pooled instance is now active, so a further Spawn must create a new one.
        Assert.NotSame(first, prefab.GetComponent<FatBall>().Spawn(Vector3.zero));
    }
}
