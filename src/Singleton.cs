/*
 * Creates one shared instance of T on first access to Instance. Destroy drops it, so the next
 * access builds a fresh one through T's constructor.
 */
using System;

public abstract class Singleton<T> where T : class, new()
{

	private static T _Instance;

	public static T Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = Activator.CreateInstance<T>();
			}
			return _Instance;
		}
	}

	public static void Destroy()
	{
		_Instance = null;
	}

}
