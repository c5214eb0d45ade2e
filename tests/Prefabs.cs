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

    /// <summary>A collider with a tag, as what a ball touches.</summary>
    public static Collider2D Collider(string name, string tag, GameObject parent = null)
    {
        GameObject go = Scenes.Add(parent, name, typeof(Collider2D));
        go.tag = tag;
        return go.GetComponent<Collider2D>();
    }
}
