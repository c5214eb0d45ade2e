using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start, as Unity plays it: the Loading scene's Loading loads StartScene, whose App shows the
/// start menu. Prints what the player sees.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Engine.RegisterScene("Loading", Scenes.Loading);
        Engine.RegisterScene("StartScene", Scenes.StartScene);
        Engine.LoadScene("Loading");
        Engine.Run(1f);

        UIBase shown = UnityEngine.Object.FindObjectsOfType<UIBase>().FirstOrDefault(p => p.IsAppear);
        AudioSource music = AudioManager.Instance().GetComponent<AudioSource>();
        StartPanel start = shown as StartPanel;
        Console.WriteLine("Shown panel: " + (shown == null ? "none" : shown.name));
        Console.WriteLine("Music: " + music.clip.name + (music.loop ? ", looping" : "") + (music.isPlaying ? ", playing" : ""));
        Console.WriteLine("Language: " + LanguageMgr.Instance().language);
        Console.WriteLine("Music button: " + (start.MusicBt.GetComponent<Image>().sprite == start.Music[0] ? "on" : "off"));
        Console.WriteLine("Sound button: " + (start.SoundBt.GetComponent<Image>().sprite == start.Sound[0] ? "on" : "off"));
        Console.WriteLine("Stars: " + GameObject.Find("StarPanel").GetComponentInChildren<Text>().text);
    }
}
