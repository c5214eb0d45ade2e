/*
 * Keeps one game's state and drives its life cycle. Awake reads the first-game flag and the saved
 * high score, and sets up a 20 s level timer that restarts itself from its OnEnd callback.
 * OnGameStart zeroes every counter and starts that timer. OnGamePause and OnGameResume switch
 * Time.timeScale. OnGameOver pauses the timer, records the high score and star tier, saves the
 * settings and then shows the OverPanel.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// State of the current game: its phase, score and counters, the balls in play and the timers.
/// </summary>
public class GameManager : MonoSingleton<GameManager>
{
    public enum GameState
    {
        GameIdle,
        GameRunning,
        GamePause,
        GameOver,
        GameGuide
    }

    public GameState GameStatu;
    private int score;
    /// <summary>
    /// Callers assign the points of one hit, so the setter adds them.
    /// </summary>
    public int Score
    {
        get { return score; }
        // Reads return the running total: with score at 40, assigning Score = 10 leaves 50.
        set { score += value; }
    }
    public int Highscore;
    public int Combo;
    public int BossCombo;
    public int Multiple = 1;
    public int ColorBall;
    public int Defence;
    public int ColorExChange;
    public int FireUpDestory;
    public int FirstGame;
    public float DoubleTime;
    public bool AttackModle;
    public bool BossModle;
    public List<GameObject> BallList = new List<GameObject>();
    public List<Bullet> BulletList = new List<Bullet>();
    //经典模式的关卡计时器
    public Timer timer;
    //Boss模式的游戏时钟
    public Timer GameTimer;

    public string SavedSettingsPath
    {
        get { return Path.Combine(Application.persistentDataPath, "Game-settings.json"); }
    }

    void Awake()
    {
        // Only the first game ever goes to the guide.
        if (PlayerPrefs.HasKey("FirstGame"))
        {
            FirstGame = PlayerPrefs.GetInt("FirstGame");
        }
        Highscore = GameSettings.Instance.Data.HightScore;
        // The level timer, restarted from OnLevelTimerEnd after each 20 s.
        timer = new Timer(20f);
        timer.OnEnd = OnLevelTimerEnd;
        GameTimer = new Timer(10000f);
    }

    /// <summary>
    /// Every 20 s the level rises, up to level 11 where the tables end.
    /// </summary>
    private void OnLevelTimerEnd()
    {
        GameObject.Find("GamePanel").GetComponent<GamePanel>().LevelUp();
        Singleton<LevelManager>.Instance.LevelUp();
        // This check runs after LevelUp, so when the level reaches 11 the timer is not started
        // again.
        if (Singleton<LevelManager>.Instance.Level < 11)
        {
            timer.Start();
        }
    }

    public void OnGameStart()
    {
        GameStatu = GameState.GameRunning;
        // Reset through the field, since assigning 0 through Score would add nothing.
        score = 0;
        Combo = 0;
        BossCombo = 0;
        Multiple = 1;
        ColorBall = 0;
        Defence = 0;
        ColorExChange = 0;
        FireUpDestory = 0;
        DoubleTime = 0;
        AttackModle = false;
        BossModle = false;
        BallList.Clear();
        BulletList.Clear();
        Singleton<LevelManager>.Instance.LevelReset();
        // Reset before Start, so a new game gets a full 20 s level.
        timer.Reset(20f);
        timer.Start();
    }

    public void OnGameReStart()
    {
        OnGameStart();
    }

    public void OnGameGuide()
    {
        GameStatu = GameState.GameGuide;
        FirstGame = 1;
        PlayerPrefs.SetInt("FirstGame", FirstGame);
    }

    public void OnGamePause()
    {
        GameStatu = GameState.GamePause;
        // TimeCenter advances timers in FixedUpdate, so they also stop while timeScale is 0.
        Time.timeScale = 0;
    }

    public void OnGameResume()
    {
        GameStatu = GameState.GameRunning;
        Time.timeScale = 1;
    }

    public void OnGameIdle()
    {
        GameStatu = GameState.GameIdle;
        timer.Pause();
    }

    public void OnGameOver()
    {
        GameStatu = GameState.GameOver;
        timer.Pause();
        // Strictly greater, so a tie keeps the old record.
        if (score > Highscore)
        {
            Highscore = score;
            GameSettings.Instance.Data.HightScore = score;
        }
        // The same tiers as the OverPanel's stars.
        if (score >= 1500)
        {
            GameSettings.Instance.Data.Stars5Amount++;
        }
        else if (score >= 1000)
        {
            GameSettings.Instance.Data.Stars4Amount++;
        }
        // Bought items last one game.
        GameSettings.Instance.Data.Item0 = false;
        GameSettings.Instance.Data.Item1 = false;
        GameSettings.Instance.PrimaryFlag = false;
        // Saved after every change above, so the new values reach the file.
        GameSettings.Instance.SaveToJSON(SavedSettingsPath);
        Singleton<UIManager>.Instance.GetUI<OverPanel>().Appear();
    }
}
