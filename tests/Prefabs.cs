using System;
using UnityEngine;

/// <summary>The prefabs the scenes' serialized fields point at: balls, score popups and effects.</summary>
public static class Prefabs
{
    public static GameObject Make(string name, string tag, params Type[] components)
    {
        GameObject prefab = Engine.NewPrefab(name);
        prefab.tag = tag;
        foreach (Type t in components)
        {
            typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(prefab, null);
        }
        return prefab;
    }

    /// <summary>A ball of type T with its collider, score popup and burst effect.</summary>
    public static T Ball<T>(string tag = "ball") where T : Ball
    {
        GameObject prefab = Make(typeof(T).Name, tag, typeof(T), typeof(Collider2D), typeof(Animator));
        T ball = prefab.GetComponent<T>();
        ball.Score = Make("Score", "Untagged", typeof(Score), typeof(Animator));
        ball.effects = Make("Burst", "Untagged");
        Scenes.Add(prefab, "Sprite", typeof(SpriteRenderer));
        return ball;
    }

    /// <summary>A scene object that starts switched off.</summary>
    public static GameObject Hidden(GameObject parent, string name, params Type[] components)
    {
        GameObject go = Scenes.Add(parent, name, components);
        go.SetActive(false);
        return go;
    }
}
