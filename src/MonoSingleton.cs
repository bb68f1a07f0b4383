/*
 * Gives each type one instance: Instance returns the cached T, or else the first T found in the
 * scene, or else adds a new T to a new "TempObj" object.
 */
using UnityEngine;

public class MonoSingleton<T>: MonoBehaviour where T: Component
{
	private static readonly object _lock = new object();

	private static T _instance;

	public static T Instance
	{
		get
		{
			if(_instance == null)
			{
				 
				lock(_lock)
				{
					_instance = FindObjectOfType<T>();
					if(_instance == null) {
						var temp = new GameObject("TempObj");
						_instance = temp.AddComponent<T>();
					}
				}
			}
			return _instance;
		}
	}
}
