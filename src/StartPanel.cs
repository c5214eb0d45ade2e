/*
 * Drives the start menu. Button handlers open other panels through UIManager, swap the main and
 * settings views with Animator triggers, switch music and sound volume between 1 and 0, and keep a
 * language dropdown in step with GameSettings. OnStart copies the saved language into the dropdown
 * and picks each audio button sprite from the current volume. Choosing a dropdown entry sets
 * LanguageMgr's language, saves the settings to JSON under persistent data, reloads the language
 * resource and refreshes a fixed set of child texts. Appear calls the TimeCenter and GameManager
 * singletons before starting music.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 开始界面 
/// </summary>
public class StartPanel : UIBase
{
    /// <summary>
    /// Both objects need an Animator with "in" and "out" triggers, which onClickSetting and
    /// onSettingBack fire in opposite directions.
    /// </summary>
    public GameObject MainUI;
    public GameObject SettingUI;

    /// <summary>
    /// Hidden while the settings view is shown and shown again on return from it.
    /// </summary>
    public GameObject Balls;

    public GameObject nList;

    public GameObject DropDownOj;

    //音乐开关
    public Sprite[] Music;
    /// <summary>
    /// Index 0 is shown when the matching volume is exactly 1.0 and index 1 otherwise, so each
    /// array needs at least two sprites.
    /// </summary>
    public Sprite[] Sound;
    public GameObject MusicBt;
    public GameObject SoundBt;

    private static Dictionary<string, int> t = new Dictionary<string, int>();

    public string SavedSettingsPath
    {
        // The path is rebuilt on each read, and onSelectedChoose uses it as the save target.
        get { return Path.Combine(Application.persistentDataPath, "Game-settings.json"); }
    }

    public override void Init(object[] parameters)
    {
        base.Init(parameters);
    }

    public override void OnStart()
    {
        base.OnStart();
        //显示初始化的音量
        InitValue();
        // This is an exact comparison, so a volume such as 0.5 shows the off sprite, and the next
        // click then sets it to 1.
        if (MonoSingleton<AudioManager>.Instance().musicVolume == 1.0f)
            MusicBt.GetComponent<Image>().sprite = Music[0];
        else
            MusicBt.GetComponent<Image>().sprite = Music[1];
        if (MonoSingleton<AudioManager>.Instance().soundVolume == 1.0f)
            SoundBt.GetComponent<Image>().sprite = Sound[0];
        else
            SoundBt.GetComponent<Image>().sprite = Sound[1];
    }

    public override void Appear()
    {
        base.Appear();

        // The returned instances are discarded; these calls are made only so both singletons are
        // reached before music starts.
        MonoSingleton<TimeCenter>.Instance();
        MonoSingleton<GameManager>.Instance();

        MonoSingleton<AudioManager>.Instance().PlayMusic(1, true);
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

    //按下皮肤设置按钮
    public void onClickSkin()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        SkinPanel tmpSkin = Singleton<UIManager>.Instance.GetUI<SkinPanel>();
        tmpSkin.Appear();
    }

    //按下数据按钮
    public void onClickData()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        DataPanel tmpData = Singleton<UIManager>.Instance.GetUI<DataPanel>();
        tmpData.Appear();
    }

    //按下设置按钮
    public void onClickSetting()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        // The main view is animated out and the settings view in; onSettingBack fires the same
        // triggers the other way round.
        MainUI.GetComponent<Animator>().SetTrigger("out");
        SettingUI.GetComponent<Animator>().SetTrigger("in");
        Balls.SetActive(false);
    }

    //设置界面下返回
    public void onSettingBack()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        Balls.SetActive(true);
        SettingUI.GetComponent<Animator>().SetTrigger("out");
        MainUI.GetComponent<Animator>().SetTrigger("in");
    }

    //按下开始按钮
    public void onClickStart()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        ChoosePanel tmpChoose = Singleton<UIManager>.Instance.GetUI<ChoosePanel>();
        tmpChoose.Appear();
    }

    /// <summary>
    /// 按下帮助按钮
    /// </summary>
    public void onGuideClick()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        // LoadScene finishes on the next frame, so the GameStatu set below is already in place
        // when the help scene starts.
        SceneManager.LoadScene("help");
        MonoSingleton<GameManager>.Instance().GameStatu = GameManager.GameState.GameGuide;
    }

    //按下音乐开关按钮
    public void OnMusicClick()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        // This toggles the volume. For example, 1.0 becomes 0.0 and shows Music[1], while any
        // other value becomes 1.0 and shows Music[0].
        if (MonoSingleton<AudioManager>.Instance().musicVolume == 1.0f)
        {
            MonoSingleton<AudioManager>.Instance().ChangeMusicVolume(0.0f);
            MusicBt.GetComponent<Image>().sprite = Music[1];
        }
        else
        {
            MonoSingleton<AudioManager>.Instance().ChangeMusicVolume(1.0f);
            MusicBt.GetComponent<Image>().sprite = Music[0];
        }
    }

    //按下声音开关按钮
    public void OnSoundClick()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        if (MonoSingleton<AudioManager>.Instance().soundVolume == 1.0f)
        {
            MonoSingleton<AudioManager>.Instance().ChangeSoundVolume(0.0f);
            SoundBt.GetComponent<Image>().sprite = Sound[1];
        }
        else
        {
            MonoSingleton<AudioManager>.Instance().ChangeSoundVolume(1.0f);
            SoundBt.GetComponent<Image>().sprite = Sound[0];
        }
    }

    //按下评论按钮
    public void onCommet()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
    }

    public void onSelectedChoose()
    {
        // Dropdown indices 0 to 7 must match the order used in InitValue. Any other index leaves
        // the language unchanged, but it is still saved and reloaded below.
        switch (DropDownOj.GetComponent<Dropdown>().value)
        {
            //选择简中
            case 0:
                MonoSingleton<LanguageMgr>.Instance().language = SystemLanguage.ChineseSimplified;
                break;
            //选择繁体
            case 1:
                MonoSingleton<LanguageMgr>.Instance().language = SystemLanguage.ChineseTraditional;
                break;
            //选择英语
            case 2:
                MonoSingleton<LanguageMgr>.Instance().language = SystemLanguage.English;
                break;
            //选择日语
            case 3:
                MonoSingleton<LanguageMgr>.Instance().language = SystemLanguage.Japanese;
                break;
            //选择西班牙语
            case 4:
                MonoSingleton<LanguageMgr>.Instance().language = SystemLanguage.Spanish;
                break;
            //选择德语
            case 5:
                MonoSingleton<LanguageMgr>.Instance().language = SystemLanguage.German;
                break;
            //选择韩语
            case 6:
                MonoSingleton<LanguageMgr>.Instance().language = SystemLanguage.Korean;
                break;
            //选择泰语
            case 7:
                MonoSingleton<LanguageMgr>.Instance().language = SystemLanguage.Thai;
                break;
        }

        //对语言设置进行保存
        GameSettings.Instance.Language = MonoSingleton<LanguageMgr>.Instance().language.ToString();
        GameSettings.Instance.SaveToJSON(SavedSettingsPath);

        // This must run after the save above, because the path is built from the Language value
        // that was just written.
        MonoSingleton<LanguageMgr>.Instance().loadLanguage("Language/" + GameSettings.Instance.Language);

        FreshText();
    }

    //语言设置界面点击图片
    public void onChangeClick()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
    }

    //初始化设置的语言
    public void InitValue()
    {
        // A saved string that matches no case, including an empty one, leaves the dropdown at its
        // current index.
        switch (GameSettings.Instance.Language)
        {
            case "ChineseSimplified":
                DropDownOj.GetComponent<Dropdown>().value = 0;
                break;
            case "ChineseTraditional":
                DropDownOj.GetComponent<Dropdown>().value = 1;
                break;
            case "English":
                DropDownOj.GetComponent<Dropdown>().value = 2;
                break;
            case "Japanese":
                DropDownOj.GetComponent<Dropdown>().value = 3;
                break;
            case "Spanish":
                DropDownOj.GetComponent<Dropdown>().value = 4;
                break;
            case "German":
                DropDownOj.GetComponent<Dropdown>().value = 5;
                break;
            case "Korean":
                DropDownOj.GetComponent<Dropdown>().value = 6;
                break;
            case "Thai":
                DropDownOj.GetComponent<Dropdown>().value = 7;
                break;
        }
    }

    /// <summary>
    /// 刷新页面文字
    /// </summary>
    private void FreshText()
    {
        // Refreshes four texts found by position: child 6 of this panel, its children 2 to 5, and
        // the first child of each, which must carry a UIText. Reordering that hierarchy changes
        // which objects are reached.
        for (int i = 0; i < 4; ++i)
        {
            transform.GetChild(6).
                GetChild(2 + i).GetChild(0).GetComponent<UIText>().SetText();
        }
    }

    public void onList()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        // Shown here and hidden by onListBack, which plays no sound.
        nList.SetActive(true);
    }

    public void onListBack()
    {
        nList.SetActive(false);
    }
}
