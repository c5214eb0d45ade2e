/*
 * Covers the start scene's launch, the music and sound toggles and the language choice, and checks
 * that each is kept across a restart. Tests write settings, call Restart and Launch, then read the
 * AudioManager, the LanguageMgr, the start panel's button sprites and dropdown, and the texts of
 * its UIText labels. Saved changes are also read back through Saved(), so each one is checked both
 * on screen and in the stored data.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The launch, the sound settings and the language.</summary>
public class StartSceneTests : Game
{
    private static string[] ShownTexts(StartPanel start)
    {
        // Collects the texts of every UIText under SettingUI in hierarchy order, so index 1 is the
        // same label in every language.
        return start.SettingUI.GetComponentsInChildren<UIText>().Select(t => t.GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void LaunchShowsTheStartMenuWithMusicLanguageAndSavedSoundButtons()
    {
        // Both values are written before Restart, so the next Launch reads them as saved choices.
        PlayerPrefs.SetFloat("MusicVolume", 0f);
        GameSettings.Instance.Language = "Japanese";
        GameSettings.Instance.SaveToJSON(Path.Combine(Application.persistentDataPath, "Game-settings.json"));
        Restart();

        StartPanel start = Launch();

        Assert.True(start.IsAppear && start.gameObject.activeInHierarchy);
        AudioSource music = AudioManager.Instance().GetComponent<AudioSource>();
        Assert.Equal("start", music.clip.name);
        Assert.True(music.loop && music.isPlaying);
        // Music plays at the saved volume of 0, and the music button shows Music[1].
        Assert.Equal(0f, music.volume);
        Assert.Equal(SystemLanguage.Japanese, LanguageMgr.Instance().language);
        Assert.Equal("次へ", ShownTexts(start)[1]);
        Assert.Same(start.Music[1], start.MusicBt.GetComponent<Image>().sprite);
        Assert.Same(start.Sound[0], start.SoundBt.GetComponent<Image>().sprite);
        // Dropdown value 3 matches Japanese. English is 2, Simplified Chinese is 0 and Spanish is
        // 4 in the tests below.
        Assert.Equal(3, start.DropDownOj.GetComponent<Dropdown>().value);
    }

    [Fact]
    public void SoundSettingsToggleAndAreKeptForTheNextLaunch()
    {
        StartPanel start = Launch();
        start.onClickSetting();
        // Opening settings slides the main UI out and the settings in, and Balls stays hidden
        // until onSettingBack.
        Assert.True(start.MainUI.GetComponent<Animator>().GetBool("out") && start.SettingUI.GetComponent<Animator>().GetBool("in"));
        Assert.False(start.Balls.activeSelf);
        start.onList();
        Assert.True(start.nList.activeSelf);
        start.onListBack();
        Assert.False(start.nList.activeSelf);

        // One click each turns music and sound off, and both buttons switch to sprite index 1.
        start.OnMusicClick();
        start.OnSoundClick();
        Assert.Equal(0f, AudioManager.Instance().musicVolume);
        Assert.Same(start.Music[1], start.MusicBt.GetComponent<Image>().sprite);
        Assert.Same(start.Sound[1], start.SoundBt.GetComponent<Image>().sprite);
        start.onSettingBack();
        Assert.True(start.Balls.activeSelf && start.MainUI.GetComponent<Animator>().GetBool("in"));

        // After Restart, sound stays off and both buttons still show index 1, so the choice was
        // kept. Clicking music again gives volume 1 and sprite 0.
        Restart();
        start = Launch();
        Assert.Equal(0f, AudioManager.Instance().soundVolume);
        Assert.Same(start.Music[1], start.MusicBt.GetComponent<Image>().sprite);
        Assert.Same(start.Sound[1], start.SoundBt.GetComponent<Image>().sprite);

        start.OnMusicClick();
        Assert.Equal(1f, AudioManager.Instance().musicVolume);
        Assert.Same(start.Music[0], start.MusicBt.GetComponent<Image>().sprite);
    }

    [Fact]
    public void AChosenLanguageIsSavedShownAndRestoredOnTheNextLaunch()
    {
        StartPanel start = Launch();
        Assert.Equal("Next", ShownTexts(start)[1]);
        Assert.Equal(2, start.DropDownOj.GetComponent<Dropdown>().value);

        // Simplified Chinese takes the UIText's font and size; another language gets the label's font back.
        Text label = start.SettingUI.GetComponentInChildren<UIText>().GetComponent<Text>();
        Font latin = label.font;
        // Value 0 is Simplified Chinese: the label takes the font named "Chinese" at size 30.
        start.DropDownOj.GetComponent<Dropdown>().value = 0;
        start.onSelectedChoose();
        Assert.Equal("Chinese", label.font.name);
        Assert.Equal(30, label.fontSize);

        // Value 4, Spanish, restores the label's earlier font but keeps size 30.
        start.DropDownOj.GetComponent<Dropdown>().value = 4;
        start.onSelectedChoose();
        Assert.Same(latin, label.font);
        Assert.Equal(30, label.fontSize);

        Assert.Equal(SystemLanguage.Spanish, LanguageMgr.Instance().language);
        Assert.Equal("Spanish", Saved().Language);
        // All four UIText labels now show Spanish, and the choice is saved as "Spanish".
        Assert.Equal(new[] { "Entendido", "Siguiente", "Siguiente", "Siguiente" }, ShownTexts(start));

        // Restart and Launch bring back dropdown value 4 and the Spanish text.
        Restart();
        start = Launch();
        Assert.Equal(4, start.DropDownOj.GetComponent<Dropdown>().value);
        Assert.Equal("Siguiente", ShownTexts(start)[1]);
    }
}
