using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the scene's panels under "Canvas", inactive ones included, and keeps them per type until
/// Clear, which runs before every scene load.
/// </summary>
public class UIManager : Singleton<UIManager>
{
    private Dictionary<Type, UIBase> panels = new Dictionary<Type, UIBase>();

    public T GetUI<T>() where T : UIBase
    {
        UIBase panel;
        if (!panels.TryGetValue(typeof(T), out panel) || panel == null)
        {
            GameObject canvas = GameObject.Find("Canvas");
            // Null when the scene has no such panel.
            panel = canvas == null ? null : canvas.GetComponentInChildren<T>(true);
            panels[typeof(T)] = panel;
        }
        return (T)panel;
    }

    public void Clear()
    {
        panels.Clear();
    }
}
