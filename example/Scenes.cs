/*
 * Builds each scene's objects by code. Add makes a GameObject under a parent, attaches components
 * by type through reflection and returns it. Set writes serialized fields, private ones too, and
 * Sprites makes named sprite arrays. Loading makes one root object. StartScene makes the App root,
 * then a Canvas, and fills the Canvas's five panels one after another. Every child is appended, so
 * the order of the calls fixes each child's index, which the scripts that look children up by
 * position rely on. Most panels and pop-ups are switched off as soon as they are made.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes Unity would load, as the objects, names, child order and serialized fields that the
/// scripts look up. Scenes are not written; this is the host's stand-in for them.
/// </summary>
public static class Scenes
{
    /// <summary>A GameObject under parent (or at the root) with the given components.</summary>
    public static GameObject Add(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // Passing false keeps the new object's local position, rotation and scale rather than
            // recomputing them to hold its world placement; with a null parent the object stays a
            // root.
            go.transform.SetParent(parent.transform, false);
        }
        foreach (Type t in components)
        {
            // GetMethod by name alone needs exactly one public AddComponent on GameObject;
            // MakeGenericMethod turns it into AddComponent<t>, as t is known only at run time, and
            // components go on in argument order.
            typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(go, null);
        }
        return go;
    }

    /// <summary>Sets a serialized field, private ones too, as the scene file does.</summary>
    public static void Set(object target, string field, object value)
    {
        // The lookup finds fields declared on the target's own type and public or protected ones
        // it inherits, but not a base class's private fields; a name it does not find gives null,
        // and the SetValue call then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = new Sprite { name = name + i };
        }
        return sprites;
    }

    public static void Loading()
    {
        Add(null, "Loading", typeof(Loading));
    }

    public static void StartScene()
    {
        // App is a root of its own, outside the Canvas; the panels become the Canvas's children 0
        // to 4 in the order called below, with StarPanel last.
        Add(null, "App", typeof(App));
        GameObject canvas = Add(null, "Canvas");
        StartPanel(canvas);
        SkinPanel(canvas);
        DataPanel(canvas);
        ChoosePanel(canvas);
        StarPanel(canvas);
    }

    private static void StartPanel(GameObject canvas)
    {
        GameObject go = Add(canvas, "StartPanel", typeof(StartPanel));
        // The panel is switched off before its children are added. When this runs as a scene build
        // in Engine, objects that are inactive are not woken afterwards, so this panel's scripts
        // get Awake only once it is turned on.
        go.SetActive(false);
        StartPanel panel = go.GetComponent<StartPanel>();
        // MainUI, Title, Balls, List, Comment and Help take children 0 to 5, ahead of SettingUI,
        // so adding, removing or moving one shifts SettingUI's index.
        panel.MainUI = Add(go, "MainUI", typeof(Animator));
        Add(go, "Title", typeof(Text));
        panel.Balls = Add(go, "Balls");
        panel.nList = Add(go, "List");
        panel.nList.SetActive(false);
        Add(go, "Comment", typeof(Button));
        Add(go, "Help", typeof(Button));
        // Child 6: the settings view; its children 2 to 5 hold the texts refreshed on a language change.
        panel.SettingUI = Add(go, "SettingUI", typeof(Animator));
        panel.MusicBt = Add(panel.SettingUI, "MusicBt", typeof(Image), typeof(Button));
        panel.SoundBt = Add(panel.SettingUI, "SoundBt", typeof(Image), typeof(Button));
        // After MusicBt and SoundBt, the four labels are SettingUI's children 2 to 5; each label
        // carries an Image and a child named Text holding both the Text and the UIText.
        for (int i = 0; i < 4; i++)
        {
            GameObject label = Add(Add(panel.SettingUI, "Label" + i, typeof(Image)), "Text", typeof(Text), typeof(UIText));
            // The parentheses add first, so i = 0 gives Chat06 and i = 3 gives Chat09; without
            // them the keys would read Chat060 and so on.
            Set(label.GetComponent<UIText>(), "key", "Chat0" + (6 + i));
            // A Latin font on the label; the UIText holds the Simplified Chinese font and size.
            label.GetComponent<Text>().font = new Font { name = "Arial" };
            label.GetComponent<UIText>().font = new Font { name = "Chinese" };
            label.GetComponent<UIText>().size = 30;
        }
        panel.DropDownOj = Add(panel.SettingUI, "Dropdown", typeof(Dropdown));
        // Starts on English, the first launch's language, in InitValue's order.
        panel.DropDownOj.GetComponent<Dropdown>().value = 2;
        panel.Music = Sprites("music", 2);
        panel.Sound = Sprites("sound", 2);
    }

    private static void SkinPanel(GameObject canvas)
    {
        GameObject go = Add(canvas, "SkinPanel", typeof(SkinPanel), typeof(Animator));
        go.SetActive(false);
        SkinPanel panel = go.GetComponent<SkinPanel>();
        panel.Cats = Add(go, "Cats");
        Add(go, "DarkBt", typeof(Image), typeof(Button));
        panel.Status = Add(go, "Status");
        // Nine cat buttons and nine selected marks share indices, so Cat3 and Selected3 are both
        // child 3 of their parents; the count matches the nine entries of
        // GameSettings.CatInfoList.
        for (int i = 0; i < 9; i++)
        {
            Add(panel.Cats, "Cat" + i, typeof(Image), typeof(Button));
            Add(panel.Status, "Selected" + i, typeof(Image));
        }
        panel.Choose = Add(go, "Choose", typeof(Image));
        panel.Choose.SetActive(false);
        // Cats, DarkBt, Status and Choose take children 0 to 3, so Deco4 to Deco9 sit at indices
        // equal to their numbers, and DarkMask follows at 10.
        for (int i = 4; i < 10; i++)
        {
            Add(go, "Deco" + i);
        }
        Add(go, "DarkMask").SetActive(false);
        // The cat page: name, frame, price, unlock, select, header, selected mark, two unlock
        // effects, the too-few-stars notice and the boss lock.
        GameObject choose = panel.Choose;
        // In call order these are Choose's children 0 to 10, from Name at 0 to Lock at 10; Price
        // keeps its amount in a child Text, and Unlock has a child named Star.
        Add(choose, "Name", typeof(Text));
        Add(choose, "Frame", typeof(Image));
        Add(Add(choose, "Price", typeof(Image)), "Text", typeof(Text));
        Add(Add(choose, "Unlock", typeof(Image), typeof(Button)), "Star");
        Add(choose, "Select", typeof(Image), typeof(Button));
        Add(choose, "Header", typeof(Image));
        Add(choose, "SelectedMark").SetActive(false);
        Add(choose, "Effect0", typeof(Animator)).SetActive(false);
        Add(choose, "Effect1", typeof(Animator)).SetActive(false);
        Add(choose, "Notice").SetActive(false);
        Add(choose, "Lock", typeof(Image));
        panel.CatSprites = Sprites("cat", 16);
        panel.CatHeaders = Sprites("header", 10);
        panel.LightBt = Sprites("light", 2);
        panel.LockImage = Sprites("lock", 3);
    }

    private static void DataPanel(GameObject canvas)
    {
        GameObject go = Add(canvas, "DataPanel", typeof(DataPanel), typeof(Animator));
        go.SetActive(false);
        Add(go, "Mask");
        GameObject board = Add(go, "Board");
        Add(board, "Title", typeof(Text));
        Add(board, "TimeLabel", typeof(Text));
        Add(board, "Time", typeof(Text));
        // Four achievements: locked mark, reached mark, details.
        GameObject achievements = Add(board, "Achievements");
        // Integer division and remainder build the names: i = 7 gives Achievement2_1. Only the _0
        // object of each group, the locked mark, starts switched on.
        for (int i = 0; i < 12; i++)
        {
            Add(achievements, "Achievement" + i / 3 + "_" + i % 3).SetActive(i % 3 == 0);
        }
        // Each row adds its label and then its value. After Title, TimeLabel, Time and
        // Achievements at 0 to 3, the board holds HighScoreLabel at 4 up to ClassicStars at 15.
        string[] rows = { "HighScore", "Stars4", "Challenges", "Stars5", "BossStars", "ClassicStars" };
        foreach (string row in rows)
        {
            Add(board, row + "Label", typeof(Text));
            Add(board, row, typeof(Text));
        }
    }

    private static void ChoosePanel(GameObject canvas)
    {
        GameObject go = Add(canvas, "ChoosePanel", typeof(ChoosePanel));
        go.SetActive(false);
        GameObject items = Add(go, "Items");
        for (int i = 0; i < 2; i++)
        {
            GameObject item = Add(items, "Item" + i, typeof(Image));
            Add(item, "Icon");
            Add(item, "Buy", typeof(Button));
            Add(item, "Owned");
        }
        Add(items, "Classic", typeof(Button));
        Add(items, "Boss", typeof(Button));
        Add(Add(items, "HighScore"), "Text", typeof(Text));
        GameObject free = Add(Add(go, "Free"), "FreeBt", typeof(Button));
        Add(free, "Icon");
        Add(free, "Countdown", typeof(Text));
        GameObject marks = Add(go, "BossMarks");
        for (int i = 0; i < 5; i++)
        {
            Add(marks, "Mark" + i).SetActive(false);
        }
        Add(go, "ItemNotice").SetActive(false);
        Add(go, "BossNotice").SetActive(false);
    }

    /// <summary>The star count (child 1) and the add-stars dialog (child 0), in every scene.</summary>
    public static void StarPanel(GameObject canvas)
    {
        GameObject go = Add(canvas, "StarPanel", typeof(StarPanel));
        GameObject pay = Add(go, "Pay", typeof(Animator));
        go.GetComponent<StarPanel>().Pay = pay;
        pay.SetActive(false);
        GameObject box = Add(pay, "Box");
        Add(box, "Title", typeof(Text));
        Add(box, "AdBt", typeof(Image), typeof(Button));
        Add(box, "Countdown", typeof(Text));
        // Box is Pay's child 0, so Buy1 to Buy4 land at 1 to 4, and Bought lands at 5.
        for (int i = 1; i < 5; i++)
        {
            Add(pay, "Buy" + i, typeof(Button));
        }
        GameObject warning = Add(pay, "Bought");
        warning.SetActive(false);
        for (int i = 0; i < 4; i++)
        {
            Add(warning, "Line" + i, typeof(Text));
        }
        Add(Add(go, "Stars", typeof(Animator)), "Count", typeof(Text));
    }
}
