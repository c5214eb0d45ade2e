/*
 * Runs the boss-selection screen. Start freezes game time and selects the first boss. onShow
 * reveals one more selectable slot for each boss unlocked in GameSettings. Each onLockedN handler
 * moves a marker over its slot, records a star cost and writes the boss index into
 * BuilderManager.BossLevel. onStartClick checks that cost against the saved stars and deducts it.
 * It then either plays a timed guide or starts level setup through BuilderManager.ChooseLevel, and
 * saves settings either way.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BossChoosePanel : MonoBehaviour
{
    /// <summary>
    /// Object carrying the BuilderManager whose BossLevel receives the selection and whose
    /// ChooseLevel starts the run.
    /// </summary>
    public GameObject BuildMrg;
    public GameObject Ban;
    public GameObject Panel;

    public GameObject Guide;
    public GameObject Bt;
    public GameObject BG;
    /// <summary>
    /// Indexed by GameSettings.Instance.SelectedId in onShow, so that id must lie within the
    /// array's bounds.
    /// </summary>
    public GameObject[] Role;


    /// <summary>
    /// Copied from GameSettings.BossUnLocked each time onShow runs.
    /// </summary>
    int unLockedAmount;
    int SelecetID = 0;
    /// <summary>
    /// Star cost of the current selection: 0, 20, 30, 40 or 50, set by the onLocked handlers and
    /// deducted in onStartClick.
    /// </summary>
    int stars;

    /// <summary>
    /// Settings file under Application.persistentDataPath that SaveToJSON writes to after each
    /// spend.
    /// </summary>
    public string SavedSettingsPath
    {
        get
        {
            return Path.Combine(Application.persistentDataPath, "Game-settings.json");
        }
    }

    /// <summary>
    /// Before pausing, the animator on child 12 is switched to unscaled time so the marker keeps
    /// animating while Time.timeScale is 0.
    /// </summary>
    private void Start()
    {

        //暂停
        gameObject.transform.GetChild(12).GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        // The game stays paused until onStartClick or onBack sets the time scale back to 1.
        Time.timeScale = 0;
        onShow();
        // This is the same default as onLocked0: the marker sits 60 units above child 11, the cost
        // is 0 and BossLevel is 0.
        Vector3 pos = transform.GetChild(11).localPosition;
        pos.y += 60;
        transform.GetChild(12).localPosition = pos;
        stars = 0;
        BuildMrg.GetComponent<BuilderManager>().BossLevel = 0;
    }


    /// <summary>
    /// The checks are cumulative. With BossUnLocked = 2, the first two pass, so slots 7 and 8 show
    /// child 0 and hide children 1 and 2, and panel children 2 and 3 are enabled. A value of 0 or
    /// less leaves only the default slot.
    /// </summary>
    public void onShow()
    {
        unLockedAmount = GameSettings.Instance.BossUnLocked;

        if (unLockedAmount > 0)
        {
            transform.GetChild(7).GetChild(1).gameObject.SetActive(false);
            transform.GetChild(7).GetChild(2).gameObject.SetActive(false);
            transform.GetChild(7).GetChild(0).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
        }

        if (unLockedAmount > 1)
        {
            transform.GetChild(8).GetChild(1).gameObject.SetActive(false);
            transform.GetChild(8).GetChild(2).gameObject.SetActive(false);
            transform.GetChild(8).GetChild(0).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(true);
        }

        if (unLockedAmount > 2)
        {
            transform.GetChild(9).GetChild(1).gameObject.SetActive(false);
            transform.GetChild(9).GetChild(2).gameObject.SetActive(false);
            transform.GetChild(9).GetChild(0).gameObject.SetActive(true);
            transform.GetChild(4).gameObject.SetActive(true);
        }

        if (unLockedAmount > 3)
        {
            transform.GetChild(10).GetChild(1).gameObject.SetActive(false);
            transform.GetChild(10).GetChild(2).gameObject.SetActive(false);
            transform.GetChild(10).GetChild(0).gameObject.SetActive(true);
            transform.GetChild(5).gameObject.SetActive(true);
        }
        Role[GameSettings.Instance.SelectedId].SetActive(true);

    }
    /// <summary>
    /// Each onLocked handler repeats this pattern for its own slot. For example, onLocked2 puts the
    /// marker 60 units above the first child of slot 8, sets the cost to 30 and sets BossLevel to
    /// 2.
    /// </summary>
    public void onLocked0()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        Vector3 pos = transform.GetChild(11).localPosition;
        pos.y += 60;
        transform.GetChild(12).localPosition = pos;
        stars = 0;
        BuildMrg.GetComponent<BuilderManager>().BossLevel = 0;
    }
    public void onLocked1()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        Vector3 pos = transform.GetChild(7).GetChild(0).localPosition;
        pos.y += 60;
        transform.GetChild(12).localPosition = pos;
        stars = 20;
        BuildMrg.GetComponent<BuilderManager>().BossLevel = 1;
    }

    public void onLocked2()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        Vector3 pos = transform.GetChild(8).GetChild(0).localPosition;
        pos.y += 60;
        transform.GetChild(12).localPosition = pos;
        stars = 30;
        BuildMrg.GetComponent<BuilderManager>().BossLevel = 2;
    }
    public void onLocked3()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        Vector3 pos = transform.GetChild(9).GetChild(0).localPosition;
        pos.y += 60;
        transform.GetChild(12).localPosition = pos;
        stars = 40;
        BuildMrg.GetComponent<BuilderManager>().BossLevel = 3;
    }
    public void onLocked4()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        Vector3 pos = transform.GetChild(10).GetChild(0).localPosition;
        pos.y += 60;
        transform.GetChild(12).localPosition = pos;
        stars = 50;
        BuildMrg.GetComponent<BuilderManager>().BossLevel = 4;
    }
    /// <summary>
    /// Time resumes before the star check, so it is running in both branches. Example: with 25
    /// stars and a cost of 30, child 13 is shown and nothing is spent. With 50 stars and the same
    /// cost, 20 remain.
    /// </summary>
    public void onStartClick()
    {
        Time.timeScale = 1;

        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        if (GameSettings.Instance.Data.StarAmount < stars)
        {
            transform.GetChild(13).gameObject.SetActive(true);
        }
        else
        {
            GameSettings.Instance.Data.StarAmount -= stars;
            this.gameObject.SetActive(false);
            // GameObject.Find only finds active objects, so an object named StarPanel must be
            // active at this point.
            GameObject.Find("StarPanel").SetActive(false);
            // Clearing BossGuide sends later starts down the direct branch.
            if (GameSettings.Instance.BossGuide)
            {
                BG.SetActive(true);
                Guide.SetActive(true);
                // Invoke follows scaled time, which is 1 here, so Bt appears after 9 seconds.
                // onShowbtclick then finishes the setup.
                Invoke("ShowStartbt", 9);
                GameSettings.Instance.BossGuide = false;
            }
            else
            {
                Ban.SetActive(true);
                BuildMrg.GetComponent<BuilderManager>().ChooseLevel();
                Panel.SetActive(true);
            }
            // The challenge counter rises and settings are saved in both branches, after the stars
            // are deducted.
            GameSettings.Instance.Data.ChallengeAmount += 1;
            GameSettings.Instance.SaveToJSON(SavedSettingsPath);
        }
    }

    /// <summary>
    /// This is the guide's continue button. It closes the guide and then does the same setup as the
    /// direct branch of onStartClick.
    /// </summary>
    public void onShowbtclick()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        BG.SetActive(false);
        Guide.SetActive(false);
        Bt.SetActive(false);
        Ban.SetActive(true);
        BuildMrg.GetComponent<BuilderManager>().ChooseLevel();
        Panel.SetActive(true);
    }

    private void ShowStartbt()
    {
        Bt.SetActive(true);
    }

    /// <summary>
    /// Restores time before loading StartScene so the next scene does not start paused.
    /// </summary>
    public void onBack()
    {
        Time.timeScale = 1;
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        MonoSingleton<GameManager>.Instance().OnGameIdle();
        Singleton<UIManager>.Instance.Clear();
        SceneManager.LoadScene("StartScene");
    }
}
