/*
 * Shows the result of a boss run. Appear reads the boss level and elapsed time from the
 * BuilderManager on BuilderList. It turns the time into a percentage of that level's reference
 * length: 95, 125 or 130 seconds. When the previous record is beaten, the record is replaced by
 * the Scroll value rather than the raw percentage, so it matches the number the counter stops on.
 * Event starts TextSroll, which runs while SrollText is true and reveals the record at the end.
 * onRestart charges 100 stars to replay, and onBack returns to the start scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BossOverPanel : UIBase
{
    /// <summary>
    /// Percentage of the level's reference duration, computed in Appear and read by both Scroll and
    /// TextSroll.
    /// </summary>
    private float progress;

    /// <summary>
    /// Loop flag for TextSroll: reset in Start and Appear, set by Event, and cleared once the
    /// counter passes progress.
    /// </summary>
    private bool SrollText = false;
    public GameObject High;
    public GameObject Progesss;
    /// <summary>
    /// Stored record for the current level, shown as text when the animation ends.
    /// </summary>
    float best;
    public string SavedSettingsPath
    {
        get
        {
            return Path.Combine(Application.persistentDataPath, "Game-settings.json");
        }
    }
    public void Start()
    {
        // Unscaled time keeps the panel animating even when Time.timeScale is 0.
        GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        SrollText = false;
    }
    public override void Appear()
    {
        SrollText = false;

        BuilderManager builder = GameObject.Find("BuilderList").GetComponent<BuilderManager>();
        int level = builder.BossLevel;
        float time = builder.GameTime;
        // Level index n maps to record BossLevel(n+1). Example: level 1 with time 62.5 gives 62.5
        // / 125 * 100 = 50. If the stored record is 40, Scroll stores the first 0.4 step above 50,
        // about 50.4.
        switch (level)
        {
            case 0:
                {
                    Progesss.transform.GetChild(0).gameObject.SetActive(true);
                    progress = time / 95;
                    progress = progress * 100;
                    if (progress > GameSettings.Instance.Data.BossLevel1)
                    {
                        GameSettings.Instance.Data.BossLevel1 = Scroll();
                        GameSettings.Instance.SaveToJSON(SavedSettingsPath);
                    }
                    best = GameSettings.Instance.Data.BossLevel1;
                }
                break;
            case 1:
                {
                    Progesss.transform.GetChild(1).gameObject.SetActive(true);
                    progress = time / 125;
                    progress = progress * 100;
                    if (progress > GameSettings.Instance.Data.BossLevel2)
                    {
                        GameSettings.Instance.Data.BossLevel2 = Scroll();
                        GameSettings.Instance.SaveToJSON(SavedSettingsPath);
                    }
                    best = GameSettings.Instance.Data.BossLevel2;
                }
                break;
            case 2:
                {
                    Progesss.transform.GetChild(2).gameObject.SetActive(true);
                    progress = time / 130;
                    progress = progress * 100;
                    if (progress > GameSettings.Instance.Data.BossLevel3)
                    {
                        GameSettings.Instance.Data.BossLevel3 = Scroll();
                        GameSettings.Instance.SaveToJSON(SavedSettingsPath);
                    }
                    best = GameSettings.Instance.Data.BossLevel3;
                }
                break;
            // Level 3 uses the same 130-second reference as level 2.
            case 3:
                {
                    Progesss.transform.GetChild(3).gameObject.SetActive(true);
                    progress = time / 130;
                    progress = progress * 100;
                    if (progress > GameSettings.Instance.Data.BossLevel4)
                    {
                        GameSettings.Instance.Data.BossLevel4 = Scroll();
                        GameSettings.Instance.SaveToJSON(SavedSettingsPath);
                    }
                    best = GameSettings.Instance.Data.BossLevel4;
                }
                break;
            case 4:
                {
                    Progesss.transform.GetChild(4).gameObject.SetActive(true);
                    // Only level 4 caps progress, at 99 once time reaches 130. The other levels
                    // give more than 100 for times past their reference.
                    if (time >= 130)
                    {
                        progress = 99;
                    }
                    else
                    {
                        progress = time / 130;
                        progress = progress * 100;
                    }
                    
                    if (progress > GameSettings.Instance.Data.BossLevel5)
                    {
                        GameSettings.Instance.Data.BossLevel5 = Scroll();
                        GameSettings.Instance.SaveToJSON(SavedSettingsPath);
                    }
                    best = GameSettings.Instance.Data.BossLevel5;
                }
                break;
        }

        base.Appear();
        
    }

    /// <summary>
    /// Counts up in 0.4 steps to the first value above progress, as the text animation does; for
    /// example, progress = 1.0 gives 1.2.
    /// </summary>
    private float Scroll()
    {
        float tmp = 0;
        // A negative progress returns 0 without looping.
        while(tmp <= progress)
        {
            tmp += 0.4f;
        }
        return tmp;

    }
    /// <summary>
    /// Fills the bar and the number by 0.4 every 0.01 s until past progress, then shows
    /// the best record.
    /// </summary>
    IEnumerator TextSroll()
    {
        
        // Child 5 holds the counter text and child 6 the bar image, whose fillAmount is the
        // counter divided by 100.
        Text t = transform.GetChild(5).GetComponent<Text>();
        float tmp = 0;
        while (SrollText)
        {
            if (tmp <= progress)
            {
                tmp += 0.4f;
                transform.GetChild(6).GetComponent<Image>().fillAmount = tmp / 100;
                t.text = tmp.ToString("F1");
            }
            else
            {
                SrollText = false;
                High.SetActive(true);

                High.transform.GetChild(1).GetComponent<Text>().text = best.ToString("F1") + "%";
            }

            // WaitForSeconds uses scaled time and lasts at least one frame, so the counter's speed
            // depends on frame rate and it halts while Time.timeScale is 0.
            yield return new WaitForSeconds(0.01f);
        }
        yield return 0;
    }

    void Event()
    {
        SrollText = true;
        StartCoroutine(TextSroll());

    }

    public override void DisAppear()
    {
        base.DisAppear();
    }

    public override void OnAppear()
    {
        base.OnAppear();
    }
    public override void OnDisAppear()
    {
        // Hiding the record means the next showing reveals it only after the counter finishes
        // again.
        High.SetActive(false);
        base.OnDisAppear();
    }

    /// <summary>
    /// The boss music is started before the star check, so it plays even when the shortage popup on
    /// child 7 is shown.
    /// </summary>
    public void onRestart()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        MonoSingleton<AudioManager>.Instance().PlayMusic((int)Music.bossBgm);

        if (GameSettings.Instance.Data.StarAmount >= 100)
        {
            GameSettings.Instance.Data.StarAmount -= 100;
            GameSettings.Instance.SaveToJSON(SavedSettingsPath);
            Singleton<UIManager>.Instance.Clear();
            Singleton<LevelManager>.Instance.BossLevelReset();
            SceneManager.LoadScene("BossMode");
        }
        else
        {
            transform.GetChild(7).gameObject.SetActive(true);
        }
        
    }

    public void onBack()
    {
        // The boss state in LevelManager is reset before leaving, as onRestart also does before
        // reloading BossMode.
        Singleton<LevelManager>.Instance.BossLevelReset();
        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        MonoSingleton<GameManager>.Instance().OnGameIdle();
        Singleton<UIManager>.Instance.Clear();
        SceneManager.LoadScene("StartScene");
    }



}
