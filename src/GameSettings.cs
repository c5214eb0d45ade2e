/*
 * Keeps the player's saved progress, purchases, cat list and options as one object that
 * JsonUtility turns into JSON; the nested classes are marked Serializable, so they are written as
 * nested objects. Instance builds the object on first access, from Game-settings.json under
 * persistentDataPath when that file exists or from the field defaults otherwise, and returns that
 * same object afterwards. Changes stay in memory until SaveToJSON is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The saved game settings, loaded on first use from Game-settings.json under persistentDataPath,
/// else the defaults.
/// </summary>
[Serializable]
public class GameSettings
{
    [Serializable]
    public class DataInfo
    {
        public int StarAmount;
        public int HightScore;
        public int ClassicGameTime;
        public int Stars4Amount;
        public int Stars5Amount;
        public int ChallengeAmount;
        public int BossStars;
        public int ClassicStars;
        public bool Item0;
        public bool Item1;
        public float BossLevel1;
        public float BossLevel2;
        public float BossLevel3;
        public float BossLevel4;
        public float BossLevel5;
    }

    [Serializable]
    public class AchiveInfo
    {
        public bool one;
        public bool two;
        public bool three;
        public bool four;
    }

    [Serializable]
    public class CatInfo
    {
        public string Name;
        public int price;
        public bool Locked;
        public bool selected;
    }

    public DataInfo Data = new DataInfo();
    public AchiveInfo Achivedata = new AchiveInfo();
    // Cat 0 is free; cats 1 to 5 are bought with stars; bosses unlock cats 6 to 8.
    public List<CatInfo> CatInfoList = new List<CatInfo>
    {
        new CatInfo { Name = "Momo", price = 0, Locked = false, selected = true },
        new CatInfo { Name = "Kiki", price = 300, Locked = true },
        new CatInfo { Name = "Lulu", price = 500, Locked = true },
        new CatInfo { Name = "Nana", price = 800, Locked = true },
        new CatInfo { Name = "Coco", price = 1000, Locked = true },
        new CatInfo { Name = "Bibi", price = 1500, Locked = true },
        new CatInfo { Name = "Toto", price = 0, Locked = true },
        new CatInfo { Name = "Gigi", price = 0, Locked = true },
        new CatInfo { Name = "Zaza", price = 0, Locked = true },
    };
    /// <summary>
    /// An index into CatInfoList; the default 0 agrees with the default list, where only the first
    /// cat is unlocked and selected.
    /// </summary>
    public int SelectedId;
    public string Language = string.Empty;
    public bool PrimaryFlag = true;
    public int BossUnLocked;
    public long FreeTime;
    public long AdTime;
    public bool isDark;
    public bool BossGuide = true;

    private static GameSettings instance;

    public static GameSettings Instance
    {
        get
        {
            if (instance == null)
            {
                string path = Path.Combine(Application.persistentDataPath, "Game-settings.json");
                // If reading or parsing throws, the exception leaves the getter with instance
                // still null, so the next access tries the file again.
                instance = File.Exists(path) ? JsonUtility.FromJson<GameSettings>(File.ReadAllText(path)) : new GameSettings();
            }
            return instance;
        }
    }

    public void SaveToJSON(string path)
    {
        // The whole object replaces whatever the file held. Instance only ever reads the
        // persistentDataPath file, so a save to any other path is never loaded back.
        File.WriteAllText(path, JsonUtility.ToJson(this));
    }
}
