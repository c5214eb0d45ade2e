using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the texts of the current language, read from "Language/" + its name, one key=value a line.
/// </summary>
public class LanguageMgr : MonoSingleton<LanguageMgr>
{
    public SystemLanguage language;
    private Dictionary<string, string> texts = new Dictionary<string, string>();

    void Awake()
    {
        // The saved language, else English.
        if (!Enum.TryParse(GameSettings.Instance.Language, out language))
        {
            language = SystemLanguage.English;
        }
        loadLanguage("Language/" + language);
    }

    public void loadLanguage(string path)
    {
        texts.Clear();
        TextAsset asset = Resources.Load<TextAsset>(path);
        if (asset == null)
        {
            return;
        }
        foreach (string line in asset.text.Split('\n'))
        {
            int i = line.IndexOf('=');
            if (i > 0)
            {
                texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).TrimEnd('\r');
            }
        }
    }

    /// <summary>
    /// The text for key, or "" for an unknown key.
    /// </summary>
    public string GetText(string key)
    {
        string text;
        return texts.TryGetValue(key, out text) ? text : string.Empty;
    }
}
