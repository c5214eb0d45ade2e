/*
 * Lazily finds or creates the single scene component of type T and caches it in a static field.
 * The cache is cleared when that component is destroyed, so the next call searches again.
 */
using System;
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{

	protected static T instance;

	public static T Instance()
	{
		if (instance == null)
		{
			instance = UnityEngine.Object.FindObjectOfType<T>();
			// When more than one T exists, the first one found is returned as is and is not marked
			// to survive scene loads.
			if (UnityEngine.Object.FindObjectsOfType<T>().Length > 1)
			{
				return instance;
			}
			if (instance == null)
			{
				string name = typeof(T).Name;
				// Reuses a GameObject named after the type if one exists, and keeps it across
				// scene loads once the component is added.
				GameObject gameObject = GameObject.Find(name);
				if (gameObject == null)
				{
					gameObject = new GameObject(name);
				}
				instance = gameObject.AddComponent<T>();
				UnityEngine.Object.DontDestroyOnLoad(gameObject);
			}
			else
			{
				Debug.Log("Already exist: " + instance.name);
			}
		}
		return instance;
	}

	protected virtual void OnDestroy()
	{
		instance = null;
	}

}
