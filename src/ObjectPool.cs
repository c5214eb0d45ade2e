using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses recycled instances of a prefab instead of making new ones.
/// </summary>
public static class ObjectPool
{
    // Inactive instances ready for reuse, per prefab.
    private static Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>();
    // The prefab of each spawned instance.
    private static Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>();

    /// <summary>
    /// The instance is placed before it is activated, since OnEnable reads the position.
    /// </summary>
    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
    {
        List<GameObject> list;
        if (!pooled.TryGetValue(prefab.gameObject, out list))
        {
            list = new List<GameObject>();
            pooled[prefab.gameObject] = list;
        }
        // Instances destroyed by a scene change are dropped.
        list.RemoveAll(o => o == null);
        if (list.Count > 0)
        {
            GameObject obj = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            obj.transform.position = position;
            obj.SetActive(true);
            return obj.GetComponent<T>();
        }
        T instance = Object.Instantiate(prefab, position, prefab.transform.rotation);
        spawned[instance.gameObject] = prefab.gameObject;
        return instance;
    }

    /// <summary>
    /// Deactivates a spawned instance and keeps it for reuse; an object that was not spawned is
    /// destroyed.
    /// </summary>
    public static void Recycle(this GameObject obj)
    {
        GameObject prefab;
        if (!spawned.TryGetValue(obj, out prefab))
        {
            Object.Destroy(obj);
            return;
        }
        List<GameObject> list = pooled[prefab];
        if (!list.Contains(obj))
        {
            obj.SetActive(false);
            list.Add(obj);
        }
    }

    public static void Recycle<T>(this T component) where T : Component
    {
        component.gameObject.Recycle();
    }
}
