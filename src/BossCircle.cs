/*
 * Ends a boss run when a hazard enters this trigger. The first matching contact sets isOver,
 * cancels the spawner timers through BuilderManager.onCancel, plays the die and end animations,
 * adds the scene time to the saved play time, saves settings and slows the game to quarter speed.
 * OverPanel then runs after the delay: it hides the boss, restores normal speed and shows the
 * result panel with the star count. Ball tags differ from hazard tags only in that the ball is
 * also told to explode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class BossCircle : MonoBehaviour
{
    public GameObject Sp;
    public GameObject boss;
    public bool isOver;
    /// <summary>
    /// Settings file under the platform's persistent data folder; this is where the run's play time
    /// is saved.
    /// </summary>
    public string SavedSettingsPath
    {
        get
        {
            return Path.Combine(Application.persistentDataPath, "Game-settings.json");
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // isOver makes only the first qualifying contact end the run; later triggers fall through.
        if (!isOver)
        {
            if (collision.tag == "blackball" || collision.tag == "timestop")
            {
                // Only ball contacts call Bomb, so for these two tags the colliding object must
                // carry a BossModeBall component.
                collision.GetComponent<BossModeBall>().Bomb(0.5f);
                // Stops every spawner timer and records the game timer into
                // BuilderManager.GameTime before that timer is reset.
                GameObject.Find("BuilderList").GetComponent<BuilderManager>().onCancel();
                isOver = true;
                GetComponent<Animator>().SetTrigger("die");
                GameObject.Find("emoji").GetComponent<Animator>().SetBool("idle",true);
                GameObject.Find("emoji").GetComponent<Animator>().SetBool("left", false);
                GameObject.Find("emoji").GetComponent<Animator>().SetBool("right", false);
                GameObject.Find("emoji").GetComponent<Animator>().SetTrigger("end");
                // Whole seconds since the scene loaded are added, so 187.6 s adds 187.
                GameSettings.Instance.Data.ClassicGameTime += (int)Time.timeSinceLevelLoad;
                GameSettings.Instance.SaveToJSON(SavedSettingsPath);
                MonoSingleton<AudioManager>.Instance().StopMusic();
                MonoSingleton<AudioManager>.Instance().PlaySound(24, null);
                // Invoke counts scaled time, so at 0.25 the 0.5 s delay lasts about 2 real
                // seconds.
                Time.timeScale = 0.25f;
                Invoke("OverPanel", 0.5f);
            }
            // Hazard contacts end the run the same way, but the other object is not exploded.
            if (collision.tag == "Laser" || collision.tag == "bounc" || collision.tag == "arm" || collision.tag == "elec")
            {
                GameObject.Find("BuilderList").GetComponent<BuilderManager>().onCancel();
                isOver = true;
                GetComponent<Animator>().SetTrigger("die");
                GameObject.Find("emoji").GetComponent<Animator>().SetBool("idle", true);
                GameObject.Find("emoji").GetComponent<Animator>().SetBool("left", false);
                GameObject.Find("emoji").GetComponent<Animator>().SetBool("right", false);
                GameObject.Find("emoji").GetComponent<Animator>().SetTrigger("end");
                GameSettings.Instance.Data.ClassicGameTime += (int)Time.timeSinceLevelLoad;
                GameSettings.Instance.SaveToJSON(SavedSettingsPath);
                MonoSingleton<AudioManager>.Instance().StopMusic();
                MonoSingleton<AudioManager>.Instance().PlaySound(24, null);
                Time.timeScale = 0.25f;
                Invoke("OverPanel", 0.5f);
            }
        }     
        
    }
    private void OverPanel()
    {
        // The ReeVoo children 3 to 6, which BossChahua and the final stage switch on, are turned
        // off along with the boss, but only while the boss is still active.
        if (boss.gameObject.activeInHierarchy)
        {
            GameObject go = GameObject.Find("ReeVoo");
            for (int i = 0; i < 4; i++)
            {
                go.transform.GetChild(3 + i).gameObject.SetActive(false);
            }
            boss.SetActive(false); 
        }
       
        // Normal speed is restored before the panel appears.
        Time.timeScale = 1;
        BossOverPanel UI = Singleton<UIManager>.Instance.GetUI<BossOverPanel>();
        UI.Appear();
        Sp.SetActive(true);
      // The text under Sp's child 1 shows the saved star total.
      Sp.transform.GetChild(1).GetComponentInChildren<Text>().text = GameSettings.Instance.Data.StarAmount.ToString();
    }
}
