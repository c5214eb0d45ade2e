/*
 * Game-over screen. Appear resets the five tally counters, awards stars by score, and saves
 * settings to Game-settings.json under the persistent data path; OnAppear writes the score and
 * high score into objects found by name. Event starts TextSroll, which counts each tally up to its
 * GameManager total. The buttons return to StartScene, restart Main, or spend 20 stars to unlock
 * Item0 or Item1, which GamePanel reads at the start of the next run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// 游戏结束面板UI
/// </summary>
public class OverPanel : UIBase
{
    GameObject ScoreText;
    GameObject HighistScoreText;

    /// <summary>
    /// Keeps TextSroll's loop running; it is set by Event and cleared once every tally has passed
    /// its total.
    /// </summary>
    bool SrollText;
    /// <summary>
    /// Display counters for the tallies; each starts at 0 and climbs past its GameManager total by
    /// one.
    /// </summary>
    public int ColorBall;
    public int Defence;
    public int ColorExChange;
    public int DoubleTime;
    public int FireUpDestory;
   
    #region init
    public GameObject Stars;
    public GameObject emoji;
    public Sprite[]emojisprite;
    public  string SavedSettingsPath
    {
        get
        {
            return Path.Combine(Application.persistentDataPath, "Game-settings.json");
        }
    }
    public override void Init(params object[] parameters)
    {
        base.Init(parameters);
    }
    public override void OnStart()
    {
        base.OnStart();
        // Unscaled time keeps the panel animating independently of Time.timeScale.
        GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        SrollText = false;
         ColorBall= 0;
        Defence =0;
        ColorExChange= 0;
        DoubleTime=0;
        FireUpDestory=0;
       
    }
    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    #endregion
    #region Method
    //炸弹与分数与时间统计
    IEnumerator TextSroll()
    {
        // Indices 10–14 depend on the order of Text components in this panel's hierarchy.
        Text[] t = transform.GetComponentsInChildren<Text>();
        while (SrollText)
        {
            // The <= check shows the final value before moving past it. For a total of 3, the text
            // reads 0, 1, 2, 3 and the counter ends at 4. Each step waits at least 0.01 s, so in
            // practice it advances at most once per frame.
            if (ColorBall <= MonoSingleton<GameManager>.Instance().ColorBall)
            {
                t[10].text = ColorBall.ToString();
                ColorBall++;
            }
            if (Defence <= MonoSingleton<GameManager>.Instance().Defence)
            {
                t[11].text = Defence.ToString();
                Defence++;
            }
            if (ColorExChange <= MonoSingleton<GameManager>.Instance().ColorExChange)
            {
                t[12].text = ColorExChange.ToString();
                ColorExChange++;
            }
            if (DoubleTime <= MonoSingleton<GameManager>.Instance().DoubleTime)
            {
                t[13].text = DoubleTime.ToString()+"s";
                DoubleTime++;
            }
            if (FireUpDestory <= MonoSingleton<GameManager>.Instance().FireUpDestory)
            {
                t[14].text = FireUpDestory.ToString();
                FireUpDestory++;
            }
            // The loop ends only when all five counters have passed their totals, so the longest
            // tally sets the duration.
            if (ColorBall > MonoSingleton<GameManager>.Instance().ColorBall &&
                Defence > MonoSingleton<GameManager>.Instance().Defence &&
                ColorExChange > MonoSingleton<GameManager>.Instance().ColorExChange &&
                DoubleTime > MonoSingleton<GameManager>.Instance().DoubleTime &&
                FireUpDestory > MonoSingleton<GameManager>.Instance().FireUpDestory)
            {
                SrollText = false;
            }
            yield return new WaitForSeconds(0.01f);
        }
        yield return 0;
    }
    //界面显示改变参数
    public override void Appear()
    {       
        base.Appear();
        // Resetting here makes a reshown panel count from 0 again.
        SrollText = false;
        ColorBall = 0;
        Defence = 0;
        ColorExChange = 0;
        DoubleTime = 0;
        FireUpDestory = 0;
        StarsAppear();

    }
    public override void DisAppear()
    {
        base.DisAppear();
    }
    //分数统计
    public override void OnAppear()
    {
        base.OnAppear();
        ScoreText=GameObject.Find("Scored");
        HighistScoreText=GameObject.Find("HighScore");
        ScoreText.GetComponent<Text>().text = MonoSingleton<GameManager>.Instance().Score.ToString();
        HighistScoreText.GetComponent<Text>().text = MonoSingleton<GameManager>.Instance().Highscore.ToString();
    }
    public override void OnDisAppear()
    {
        base.OnDisAppear();
    }
    //获取星星
    private void StarsAppear()
    {
        // Stars start at 5 and the thresholds add up. A score of 120 earns 5 + 15 + 20 = 40 stars
        // and lights star 0, while 1500 or more earns 200 and lights all five. The emoji is set by
        // the highest threshold met; below 50 it is left unchanged.
        int stars=5;
        if (MonoSingleton<GameManager>.Instance().Score >= 50)
        {
            emoji.GetComponent<Image>().sprite = emojisprite[0];
            stars += 15;
        }
        if (MonoSingleton<GameManager>.Instance().Score >= 100)
        {
            Stars.transform.GetChild(0).gameObject.SetActive(true);
            emoji.GetComponent<Image>().sprite = emojisprite[0];
            stars += 20;
        }
        if (MonoSingleton<GameManager>.Instance().Score >= 300)
        {
            Stars.transform.GetChild(1).gameObject.SetActive(true);
            emoji.GetComponent<Image>().sprite = emojisprite[1];
            stars += 20;
        }
        if (MonoSingleton<GameManager>.Instance().Score >= 500)
        {
            Stars.transform.GetChild(2).gameObject.SetActive(true);
            emoji.GetComponent<Image>().sprite = emojisprite[2];
            stars += 40;
        }
        if (MonoSingleton<GameManager>.Instance().Score >= 1000)
        {
            Stars.transform.GetChild(3).gameObject.SetActive(true);
            emoji.GetComponent<Image>().sprite = emojisprite[3];
            stars += 40;
        }
        if (MonoSingleton<GameManager>.Instance().Score >= 1500)
        {
            Stars.transform.GetChild(4).gameObject.SetActive(true);
            emoji.GetComponent<Image>().sprite = emojisprite[4];
            stars += 60;
        }
        // The award goes into both star totals, and settings are saved right away.
        GameSettings.Instance.Data.StarAmount += stars;
        GameSettings.Instance.Data.ClassicStars += stars;
        GameObject.Find("StarPanel").GetComponentInChildren<Text>().text = GameSettings.Instance.Data.StarAmount.ToString();
        // The "+" label is found by child path 2/6 and breaks if the hierarchy changes.
        transform.GetChild(2).GetChild(6).GetComponentInChildren<Text>().text = "+" + stars;
        GameSettings.Instance.SaveToJSON(SavedSettingsPath);
    }
    //开启计分器
    private void Event()
    {
        // Sets the flag before starting the coroutine; otherwise TextSroll's loop would exit
        // immediately.
        SrollText = true;
        StartCoroutine(TextSroll());
    }
    #endregion
    #region Button_Click
    //返回任务界面
    public void OnHomeClick()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        MonoSingleton<GameManager>.Instance().OnGameIdle();
        Singleton<UIManager>.Instance.Clear();
        SceneManager.LoadScene("StartScene");
    }
    //重置场景
    public void onReStartClick()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        MonoSingleton<AudioManager>.Instance().PlayMusic(1, true);
        Singleton<UIManager>.Instance.Clear();
        // LoadScene completes on a later frame, so OnGameReStart runs before the Main scene is
        // loaded.
        SceneManager.LoadScene("Main");
        MonoSingleton<GameManager>.Instance().OnGameReStart();
    }
    //商店
    public void onItem0Click()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        // Costs 20 stars. On success it swaps child 1 for child 2 under item slot 8 and saves;
        // otherwise it shows child 10 of the same parent.
        if (GameSettings.Instance.Data.StarAmount >= 20)
        {
            GameSettings.Instance.Data.StarAmount -= 20;
            GameSettings.Instance.Data.Item0 = true;
            transform.GetChild(1).GetChild(8).GetChild(1).gameObject.SetActive(false);
            transform.GetChild(1).GetChild(8).GetChild(2).gameObject.SetActive(true);
            GameObject.Find("StarPanel").GetComponentInChildren<Text>().text = GameSettings.Instance.Data.StarAmount.ToString();
            GameSettings.Instance.SaveToJSON(SavedSettingsPath);
        }
        else
        {
            transform.GetChild(1).GetChild(10).gameObject.SetActive(true);
        }
    }
    public void onItem1Click()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        // Same purchase flow as onItem0Click, for Item1 and slot 9.
        if (GameSettings.Instance.Data.StarAmount >= 20)
        {
            GameSettings.Instance.Data.StarAmount -= 20;
            GameSettings.Instance.Data.Item1 = true;
            transform.GetChild(1).GetChild(9).GetChild(1).gameObject.SetActive(false);
            transform.GetChild(1).GetChild(9).GetChild(2).gameObject.SetActive(true);
            GameObject.Find("StarPanel").GetComponentInChildren<Text>().text = GameSettings.Instance.Data.StarAmount.ToString();
            GameSettings.Instance.SaveToJSON(SavedSettingsPath);
        }
        else
        {
            transform.GetChild(1).GetChild(10).gameObject.SetActive(true);
        }
    }
    #endregion

}
