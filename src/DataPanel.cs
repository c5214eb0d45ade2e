/*
 * Statistics and achievement screen. Each OnAppear first runs CheckAchivement, which marks
 * achievements whose conditions now hold and saves them. onShowAchivement then swaps each earned
 * badge's locked image for its unlocked one, and onShow fills the statistic labels. Because the
 * check runs first, a newly met goal is displayed on the same opening. The onAchive handlers open
 * a detail child and fire an animator trigger; onBack closes the panel and hides all four details.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class DataPanel : UIBase {



    public string SavedSettingsPath
    {
        get
        {
            return Path.Combine(Application.persistentDataPath, "Game-settings.json");
        }
    }

    void Start () {
		
	}
    public override void Appear()
    {
        base.Appear();
        
    }

    public override void DisAppear()
    {
        
        base.DisAppear();
    }
    public override void OnAppear()
    {
        
        CheckAchivement();
        onShowAchivement();
        onShow();
        base.OnAppear();
    }

    public override void OnDisAppear()
    {
        base.OnDisAppear();
    }

    public void CheckAchivement()
    {
        if(!GameSettings.Instance.Achivedata.one)
        {
            // Requires 10800 seconds of classic play, that is three hours.
            if (GameSettings.Instance.Data.ClassicGameTime >= 3 * 60 * 60)
            {
                GameSettings.Instance.Achivedata.one = true;
                GameSettings.Instance.SaveToJSON(SavedSettingsPath);
            }
        }
        if(!GameSettings.Instance.Achivedata.two)
        {
            if (GameSettings.Instance.Data.HightScore >= 1500)
            {
                GameSettings.Instance.Achivedata.two = true;
                GameSettings.Instance.SaveToJSON(SavedSettingsPath);
            }
        }
        if(!GameSettings.Instance.Achivedata.four)
        {
            // Counts cats whose Locked flag is false. The achievement needs the count to equal
            // exactly 9.
            int unLockedNum = 0;
            foreach(GameSettings.CatInfo i in GameSettings.Instance.CatInfoList)
            {
                if (!i.Locked)
                {
                    unLockedNum++;
                }
            }
            if (unLockedNum == 9)
            {
                GameSettings.Instance.Achivedata.four = true;
                GameSettings.Instance.SaveToJSON(SavedSettingsPath);
            }
            
        }
    }

    public void onShowAchivement()
    {
        if(GameSettings.Instance.Achivedata.one)
        {
            transform.GetChild(1).GetChild(3).GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).GetChild(3).GetChild(1).gameObject.SetActive(true);
        }
        if (GameSettings.Instance.Achivedata.two)
        {
            transform.GetChild(1).GetChild(3).GetChild(3).gameObject.SetActive(false);
            transform.GetChild(1).GetChild(3).GetChild(4).gameObject.SetActive(true);
        }
        if (GameSettings.Instance.Achivedata.three)
        {
            transform.GetChild(1).GetChild(3).GetChild(6).gameObject.SetActive(false);
            transform.GetChild(1).GetChild(3).GetChild(7).gameObject.SetActive(true);
        }
        if (GameSettings.Instance.Achivedata.four)
        {
            transform.GetChild(1).GetChild(3).GetChild(9).gameObject.SetActive(false);
            transform.GetChild(1).GetChild(3).GetChild(10).gameObject.SetActive(true);
        }
    }
    public void onShow()
    {
        // GetComponentsInChildren returns labels in hierarchy order, so the indices below depend
        // on that order. Reordering the children changes which label gets which value.
        Text[] text = transform.GetChild(1).GetComponentsInChildren<Text>();
        // Examples: 3725 seconds gives "1h2m5s", 125 gives "2m5s", 45 gives "45s". Hours come from
        // TotalHours, so 90000 seconds gives "25h0m0s".
        TimeSpan ts = new TimeSpan(0, 0, GameSettings.Instance.Data.ClassicGameTime);
        int hours = (int)ts.TotalHours;
        string time = string.Empty;
        if (hours > 0)
        {
            time = hours.ToString() + "h" + ts.Minutes.ToString() + "m" + ts.Seconds + "s";
        }
        if (hours == 0 && ts.Minutes > 0)
        {
            time = ts.Minutes.ToString() + "m" + ts.Seconds + "s";
        }
        if (hours == 0 && ts.Minutes == 0)
        {
            time = ts.Seconds + "s";
        }

        text[2].text = time;
        text[4].text = GameSettings.Instance.Data.HightScore.ToString();
        text[6].text = GameSettings.Instance.Data.Stars4Amount.ToString();
        text[8].text = GameSettings.Instance.Data.ChallengeAmount.ToString();
        text[10].text = GameSettings.Instance.Data.Stars5Amount.ToString();
        text[12].text = GameSettings.Instance.Data.BossStars.ToString();
        text[14].text = GameSettings.Instance.Data.ClassicStars.ToString();
  
    }
    
    public void onScoreRanking()
    {
        // The leaderboard opens only when the Social local user is already authenticated;
        // otherwise nothing happens.
        if(Social.localUser.authenticated)
        Social.ShowLeaderboardUI();
    }

    
    /// <summary>
    /// Achievement n opens detail child 3n - 1 of the badge group (2, 5, 8, 11) and fires animator
    /// trigger "n".
    /// </summary>
    public void onAchive01Cick()
    {
        transform.GetChild(1).GetChild(3).GetChild(2).gameObject.SetActive(true);
        GetComponent<Animator>().SetTrigger("1");
    }
    public void onAchive02Cick()
    {
        transform.GetChild(1).GetChild(3).GetChild(5).gameObject.SetActive(true);
        GetComponent<Animator>().SetTrigger("2");
    }
    public void onAchive03Cick()
    {
        transform.GetChild(1).GetChild(3).GetChild(8).gameObject.SetActive(true);
        GetComponent<Animator>().SetTrigger("3");
   
    }
    public void onAchive04Cick()
    {
        transform.GetChild(1).GetChild(3).GetChild(11).gameObject.SetActive(true);
        GetComponent<Animator>().SetTrigger("4");
      
    }

    
    public void onBack()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        DisAppear();
        // Closes the detail views opened by the onAchive handlers so the next opening starts with
        // them hidden.
        transform.GetChild(1).GetChild(3).GetChild(2).gameObject.SetActive(false);
        transform.GetChild(1).GetChild(3).GetChild(5).gameObject.SetActive(false);
        transform.GetChild(1).GetChild(3).GetChild(8).gameObject.SetActive(false);
        transform.GetChild(1).GetChild(3).GetChild(11).gameObject.SetActive(false);

    }
}
