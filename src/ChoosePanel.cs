/*
 * Main mode-selection panel. Appear calls onShow, which shows saved GameSettings: owned items,
 * high score, unlocked boss markers, and a free-reward button whose cooldown is compared with the
 * current Unix time in seconds. While the cooldown runs, CountDown ticks a mm:ss label every
 * second and re-enables the button at zero. Items cost 20 stars and boss mode 100; each spend is
 * saved to JSON, and a shortage shows a popup instead. Appear and onFreeButtonClick also call
 * methods on the current Android activity through AndroidJavaClass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChoosePanel : UIBase
{
    /// <summary>
    /// Seconds left in the free-reward cooldown, set in onShow and decremented by CountDown.
    /// </summary>
    int totaltime;


    public string SavedSettingsPath
    {
        get
        {
            return Path.Combine(Application.persistentDataPath, "Game-settings.json");
        }
    }
    void Start()
    {
    }


    public override void Appear()
    {

        base.Appear();
        onShow();

        // This calls ShowScene on the current activity via Unity's player class, so it needs an
        // Android runtime whose activity defines that method.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("ShowScene", "reevoo_2");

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
        base.OnDisAppear();
    }

    public void onBack()
    {
        DisAppear();

    }

    public void onShow()
    {
        // Both branches set both children, so reopening the panel always reflects the current
        // ownership flag.
        if (GameSettings.Instance.Data.Item0)
        {
            transform.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
            transform.GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(true);

        }
        else
        {
            transform.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
            transform.GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(false);
        }
        if (GameSettings.Instance.Data.Item1)
        {
            transform.GetChild(0).GetChild(1).GetChild(1).gameObject.SetActive(false);
            transform.GetChild(0).GetChild(1).GetChild(2).gameObject.SetActive(true);
           
        }
        else
        {
            transform.GetChild(0).GetChild(1).GetChild(1).gameObject.SetActive(true);
            transform.GetChild(0).GetChild(1).GetChild(2).gameObject.SetActive(false);
        }
        transform.GetChild(0).GetChild(4).GetChild(0).GetComponent<Text>().text = GameSettings.Instance.Data.HightScore.ToString();

        if(GameSettings.Instance.BossUnLocked > 0)
        {
            transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
        }
        // FreeTime is compared in whole seconds since the Unix epoch, the unit GetStamp(true)
        // returns.
        long stamp = GetStamp(true);
        if (stamp >= GameSettings.Instance.FreeTime)
        {
            transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<Text>().text = string.Empty;
            transform.GetChild(1).GetChild(0).GetComponent<Button>().interactable = true;

        }

        else
        {
            transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).GetChild(0).GetComponent<Button>().interactable = false;
            // Example: FreeTime minus stamp = 125 gives the label "02:05".
            totaltime = (int)(GameSettings.Instance.FreeTime - stamp);
            transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}", totaltime / 60, totaltime % 60);
            // OnDisable stops this coroutine when the panel is deactivated, and the next onShow
            // starts it again from a fresh remaining time.
            StartCoroutine(CountDown());
            
        }

        // Counts down from the unlock count. With BossUnLocked = 3, children 3, 2 and 1 of child 2
        // are enabled. With 0 the loop does not run.
        for(int i = GameSettings.Instance.BossUnLocked; i > 0; --i)
        {
            transform.GetChild(2).GetChild(i).gameObject.SetActive(true);
        }

        
    }


    /// <summary>
    /// If totaltime is already 0 or less, the loop is skipped and the button is re-enabled at once.
    /// Each wait uses scaled time.
    /// </summary>
    IEnumerator CountDown()
    {
        
        while(totaltime > 0)
        {
            yield return new WaitForSeconds(1f);
            totaltime--;
            transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}", totaltime / 60, totaltime % 60);
        }
        transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<Text>().text = string.Empty;
        transform.GetChild(1).GetChild(0).GetComponent<Button>().interactable = true;

    }
    public void onMaskClick()
    {
        DisAppear();
    }

    /// <summary>
    /// LoadScene completes on a later frame, so the GameManager call after it still runs in this
    /// frame. FirstGame == 0 leads to the help scene and the guide state; any other value leads to
    /// Main.
    /// </summary>
    public void onClassicStart()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        Singleton<UIManager>.Instance.Clear();
        if(MonoSingleton<GameManager>.Instance().FirstGame == 0)
        {
            SceneManager.LoadScene("help");
            MonoSingleton<GameManager>.Instance().OnGameGuide();
        }
        else
        {
            SceneManager.LoadScene("Main");
            MonoSingleton<GameManager>.Instance().OnGameStart();
        }
        

    }

    /// <summary>
    /// Example: 35 stars become 15, Item0 is set, the slot swaps images and the StarPanel label
    /// shows 15. With 15 stars, popup child 3 is shown instead.
    /// </summary>
    public void onItem0Click()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        
        if(GameSettings.Instance.Data.StarAmount >= 20)
        {
            GameSettings.Instance.Data.StarAmount -= 20;
            GameSettings.Instance.Data.Item0 = true;
            transform.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
            transform.GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(true);
            GameObject.Find("StarPanel").GetComponentInChildren<Text>().text = GameSettings.Instance.Data.StarAmount.ToString();
            GameSettings.Instance.SaveToJSON(SavedSettingsPath);
        }
        else
        {
            transform.GetChild(3).gameObject.SetActive(true);
        }
    }

    public void onItem1Click()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        if (GameSettings.Instance.Data.StarAmount >= 20)
        {
            GameSettings.Instance.Data.StarAmount -= 20;
            GameSettings.Instance.Data.Item1 = true;
            transform.GetChild(0).GetChild(1).GetChild(1).gameObject.SetActive(false);
            transform.GetChild(0).GetChild(1).GetChild(2).gameObject.SetActive(true);
            GameObject.Find("StarPanel").GetComponentInChildren<Text>().text = GameSettings.Instance.Data.StarAmount.ToString();
            GameSettings.Instance.SaveToJSON(SavedSettingsPath);
        }
        else
        {
            transform.GetChild(3).gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Same cost and scene sequence as BossOverPanel.onRestart. A shortage here shows child 4.
    /// </summary>
    public void onBossStart()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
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
            transform.GetChild(4).gameObject.SetActive(true);
        }
    }


    public void onFreeButtonClick()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        // Music is stopped before the activity's ShowAd method is called; nothing in this method
        // restarts it.
        MonoSingleton<AudioManager>.Instance().StopMusic();

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("ShowAd", "reevoo_2");

    }

    /// <summary>
    /// Returns time since 1970-01-01 UTC, in seconds when bflag is true and milliseconds otherwise.
    /// Convert.ToInt64 rounds to the nearest value rather than truncating, so 1.6 seconds gives 2.
    /// </summary>
    public static long GetStamp(bool bflag = true)
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long stamp;
        if (bflag)
        {
            stamp = Convert.ToInt64(ts.TotalSeconds);
        }
        else
        {
            stamp = Convert.ToInt64(ts.TotalMilliseconds);
        }
        return stamp;
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

}
