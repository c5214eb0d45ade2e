/*
 * Shows the star total and a purchase popup (Pay), and hands ad and purchase requests to the
 * current Android activity. It credits stars when a purchase-success callback arrives. The ad
 * button stays disabled until the Unix second in GameSettings.Instance.AdTime. Until then, a
 * once-a-second CountDown coroutine shows the remaining mm:ss and calls onPayShow again at zero.
 * Closing the popup or disabling the object stops that coroutine. Star changes go to the same
 * settings file SkinPanel uses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System;
using System.IO;

public class StarPanel : MonoBehaviour {

	public string SavedSettingsPath
	{
		get { return Path.Combine(Application.persistentDataPath, "Game-settings.json"); }
	}

    public GameObject Pay;
	/// <summary>
	/// Seconds left until AdTime, shared between onPayShow and CountDown.
	/// </summary>
	private int totaltime;

	// Use this for initialization
	void Start () {
        GetComponentInChildren<Text>().text = GameSettings.Instance.Data.StarAmount.ToString();
	}

    /// <summary>
    /// If the current Unix second has reached AdTime, clears the timer text and enables the ad
    /// button. Otherwise it disables the button and shows the remainder; for example, 125 seconds
    /// left gives 02:05.
    /// </summary>
    public void onPayShow()
    {
        long now = GetStamp();
        if(now >= GameSettings.Instance.AdTime)
        {
            transform.GetChild(0).GetChild(0).GetChild(2).GetComponent<Text>().text = string.Empty;
            transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Button>().interactable = true;
        }
        else
        {
            transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Button>().interactable = false;
            totaltime = (int)(GameSettings.Instance.AdTime - now);
            transform.GetChild(0).GetChild(0).GetChild(2).GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}", totaltime / 60, totaltime % 60);
            StartCoroutine(CountDown());
        }
    }

    public void onAddStarClick()
    {
        AudioManager.Instance().PlaySound(29);
        // Unscaled time lets the popup animate even when Time.timeScale is zero.
        transform.GetChild(0).GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        onPayShow();
        Pay.SetActive(true);
        // Reaches the activity through UnityPlayer.currentActivity, which exists only in an
        // Android build.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("ShowScene", "jalbevik_1");
    }

    public void onMaskClick()
    {
        Pay.SetActive(false);
        StopAllCoroutines();
    }

    public void onAddsClick()
    {
        AudioManager.Instance().PlaySound((int)Audio.btn);
        AudioManager.Instance().StopMusic();
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("ShowAd", "jalbevik_1");
    }

    /// <summary>
    /// Each buy button passes its product id and a second string to the activity's onPay. Stars are
    /// credited later in BuyProcuctSucessCallBack, not here.
    /// </summary>
    public void onBuy06Click()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("onPay", "JalbeVik2018.01", "600");
    }

    public void onBuy12Click()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("onPay", "JalbeVik2018.02", "1200");
    }
    public void onBuy20Click()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("onPay", "JalbeVik2018.03", "3000");
    }
    public void onBuy60Click()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("onPay", "JalbeVik2018.04", "6000");
    }
    /// <summary>
    /// Ticks once per second until totaltime reaches zero, then re-runs onPayShow, which enables
    /// the ad button once AdTime has passed.
    /// </summary>
    IEnumerator CountDown()
    {
        while (totaltime > 0)
        {
            yield return new WaitForSeconds(1);
            totaltime -= 1;
            transform.GetChild(0).GetChild(0).GetChild(2).GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}", totaltime / 60, totaltime % 60);
        }
        transform.GetChild(0).GetChild(0).GetChild(2).GetComponent<Text>().text = string.Empty;
        onPayShow();
    }

    /// <summary>
    /// Time since the Unix epoch in UTC: seconds by default, or milliseconds when bflag is false.
    /// Convert.ToInt64 rounds the fraction to the nearest whole number.
    /// </summary>
    public static long GetStamp(bool bflag = true)
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long ret;
        if (bflag)
            ret = Convert.ToInt64(ts.TotalSeconds);
        else
            ret = Convert.ToInt64(ts.TotalMilliseconds);
        return ret;
    }

    /// <summary>
    /// Credits stars for the product id in str and writes the amount on child 3 of the warning. An
    /// unknown id adds nothing and leaves the old text, but the warning is still shown and settings
    /// are still saved.
    /// </summary>
    public void BuyProcuctSucessCallBack(string str)
    {
        Transform Canvas = GameObject.Find("Canvas").transform;
        GameObject warning = GameObject.Find("StarPanel").transform.GetChild(0).GetChild(5).gameObject;
        switch (str)
        {
            case "JalbeVik2018.01":
                warning.transform.GetChild(3).GetComponent<Text>().text = "800";
                GameSettings.Instance.Data.StarAmount += 800;
                break;

            case "JalbeVik2018.02":
                warning.transform.GetChild(3).GetComponent<Text>().text = "1800";
                GameSettings.Instance.Data.StarAmount += 1800;
                break;

            case "JalbeVik2018.03":
                warning.transform.GetChild(3).GetComponent<Text>().text = "4500";
                GameSettings.Instance.Data.StarAmount += 4500;
                break;

            case "JalbeVik2018.04":
                warning.transform.GetChild(3).GetComponent<Text>().text = "9200";
                GameSettings.Instance.Data.StarAmount += 9200;
                break;
        }
        warning.SetActive(true);
        GameSettings.Instance.SaveToJSON(SavedSettingsPath);
        GameObject.Find("StarPanel").transform.GetChild(1).GetComponentInChildren<Text>().text = GameSettings.Instance.Data.StarAmount.ToString();
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

}
