/*
 * Grants the reward for beating a boss when this panel is enabled. It reads BossLevel from the
 * BuilderManager on the BuilderList object and shows and counts a star reward for that level. It
 * marks the level's score as 100, advances BossUnLocked when this is the next boss in order, and
 * unlocks some cat entries. The stars are then added and the settings saved to JSON. Event later
 * triggers the matching Bosstip animation and hides the panel.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;


    public class BossBonus : MonoBehaviour
    {
    public GameObject Bosstip;
    public string SavedSettingsPath
    {
        get
        {
            // Settings file under Unity's per-application persistent data folder.
            return Path.Combine(Application.persistentDataPath, "Game-settings.json");
        }
    }
    public void OnEnable()
    {
        // Stays 0 for a BossLevel outside 1 to 5; then nothing is granted, but the sound still
        // plays and the settings are still saved.
        int stars = 0;
        switch (GameObject.Find("BuilderList").GetComponent<BuilderManager>().BossLevel)
        {
            case 1:
                GetComponentInChildren<Text>().text = "300";
                stars = 300;
                GameSettings.Instance.Data.BossLevel1 = 100;
                // Raised only when it equals the level before this one, so replaying a boss does
                // not unlock twice: beating boss 2 moves BossUnLocked from 1 to 2, never from 0.
                if (GameSettings.Instance.BossUnLocked == 0)
                {
                    GameSettings.Instance.BossUnLocked += 1;
                }
                // Beating boss 1 unlocks CatInfoList[6]; boss 3 unlocks CatInfoList[7].
                if ( GameSettings.Instance.CatInfoList[6].Locked)
                {
                    GameSettings.Instance.CatInfoList[6].Locked = false;
                }

                break;
            case 2:
                GetComponentInChildren<Text>().text = "500";
                stars = 500;
                GameSettings.Instance.Data.BossLevel2 = 100;
                if (GameSettings.Instance.BossUnLocked == 1)
                {
                    GameSettings.Instance.BossUnLocked += 1;
                }
                break;
            case 3:
                GetComponentInChildren<Text>().text = "800";
                stars = 800;
                GameSettings.Instance.Data.BossLevel3 = 100;
                if (GameSettings.Instance.BossUnLocked == 2)
                {
                    GameSettings.Instance.BossUnLocked += 1;
                }
                if (GameSettings.Instance.CatInfoList[7].Locked)
                {
                    GameSettings.Instance.CatInfoList[7].Locked = false;
                }
                break;
            case 4:
                GetComponentInChildren<Text>().text = "800";
                stars = 800;
                if (GameSettings.Instance.BossUnLocked == 3)
                {
                    GameSettings.Instance.BossUnLocked += 1;
                }
                GameSettings.Instance.Data.BossLevel4 = 100;
                break;
            // Level 5 gives 1000 stars but advances no unlock counter.
            case 5:
                GetComponentInChildren<Text>().text = "1000";
                stars = 1000;
                GameSettings.Instance.Data.BossLevel5 = 100;
                break;
        }
        MonoSingleton<AudioManager>.Instance().PlaySound((int)GameGlobalVariable.SoundEffect.BossBonus);
        // Added on every enable, so showing the panel again adds the reward again.
        GameSettings.Instance.Data.StarAmount += stars;
        GameSettings.Instance.Data.BossStars += stars;
        GameSettings.Instance.SaveToJSON(SavedSettingsPath);
    }

    public void Event()
    {
        // Levels 1 to 4 trigger the Bosstip animation with the same number; level 5 and others
        // trigger nothing.
        switch (GameObject.Find("BuilderList").GetComponent<BuilderManager>().BossLevel)
        {
            case 1:
                Bosstip.GetComponent<Animator>().SetTrigger("1");
                break;
            case 2:
                Bosstip.GetComponent<Animator>().SetTrigger("2");
                break;
            case 3:
                Bosstip.GetComponent<Animator>().SetTrigger("3");
                break;
            case 4:
                Bosstip.GetComponent<Animator>().SetTrigger("4");
                break;
        }
        // The panel is hidden whichever level was matched.
        gameObject.SetActive(false);
    }
   
}
