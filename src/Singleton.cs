using System;

public abstract class Singleton<T> where T : class, new()
{

	private static T _Instance;

	public static T Instance
	{
		get
		{
			if (Singleton<T>._Instance == null)
			{
				// Created lazily. After Destroy, the next access builds a fresh object with
				// constructor defaults.
				Singleton<T>._Instance = Activator.CreateInstance<T>();
			}
			return Singleton<T>._Instance;
		}
	}

	public static void Destroy()
	{
		Singleton<T>._Instance = (T)((object)null);
	}

}
