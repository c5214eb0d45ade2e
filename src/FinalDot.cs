/*
 * Runs the final phase as a timed sequence. OnEnable starts a timer on time[0]. Each later end
 * fires animator trigger 1 and waits the next entry, then comes one 5 s wait. After that wait, an
 * object with isjudge ends the fight: the music stops, the body hides, the four arms and hands and
 * both Final objects get ending triggers, stars and records are granted, and settings are saved.
 */
using UnityEngine;
using System.IO;

public class FinalDot : MonoBehaviour
{
    public GameObject elec;
    public GameObject[] Hand;
    public GameObject[] Arm;
    public GameObject[] Final;
    public GameObject body;
    public float[] time;
    private int index;
    private Timer timer;
    public bool isjudge;
   
    public string SavedSettingsPath
    {
        get
        {

            return Path.Combine(Application.persistentDataPath, "Game-settings.json");

        }
    }

    // Each activation restarts the sequence, since OnDisable drops the timer.
    public void OnEnable()
    {
       index = 0;
       // time needs at least one entry.
       timer = new Timer(time[index]);
       timer.OnEnd = onTimerEnd;
       timer.Start();
    }
    private void onTimerEnd()
    {
        // With time = {a, b, c}, trigger 1 fires after a and again after b, with waits of b and
        // then c. After c, index 3 equals the length and a 5 s wait follows. The next end reaches
        // the judge branch; without isjudge it does nothing and the timer is not re-armed.
        index++;
        if (index < time.Length)
        {
            GetComponent<Animator>().SetTrigger("1");
            timer.Reset(time[index]);
            timer.Start();
           
        }
        else if (index == time.Length)
        {
            timer.Reset(5f);
            timer.Start();
        }
        else if(isjudge)
        {
            MonoSingleton<AudioManager>.Instance().StopMusic();
            body.SetActive(false);
            // Arm and Hand need at least four entries.
            for (int i = 0; i < 4;i++)
            {
                Arm[i].GetComponent<Animator>().SetTrigger("4");
                Hand[i].GetComponent<Animator>().SetTrigger("7");
            }
            Final[0].GetComponent<Animator>().SetTrigger("1");
            Final[1].GetComponent<Animator>().SetTrigger("1");
            // A win awards 1000 stars.
            GameSettings.Instance.Data.StarAmount += 1000;
            GameSettings.Instance.Data.BossLevel5 = 100;
            if (GameSettings.Instance.CatInfoList[8].Locked)
            {
                GameSettings.Instance.CatInfoList[8].Locked = false;
            }
            if (!GameSettings.Instance.Achivedata.three)
            {
                GameSettings.Instance.Achivedata.three = true;
            }
            GameSettings.Instance.Data.ClassicGameTime += (int)Time.timeSinceLevelLoad;
            GameSettings.Instance.SaveToJSON(SavedSettingsPath);
        }
    }
    /// <summary>
    /// Animation event that shows elec.
    /// </summary>
    private void onEnd()
    {
        elec.SetActive(true);
    }
   public void OnDisable()
    {
        timer.Cancel();
        timer = null;
    }
}
