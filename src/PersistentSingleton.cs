using UnityEngine;

/// <summary>
/// Like MonoSingleton, but the first instance survives scene loads and a later duplicate destroys
/// itself.
/// </summary>
public class PersistentSingleton<T> : MonoBehaviour where T : Component
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				if (_instance == null)
				{
					var temp = new GameObject(typeof(T).Name);
					_instance = temp.AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	protected virtual void Awake()
	{
		if (_instance == null)
		{
			_instance = this as T;
		}
		if (_instance == this)
		{
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
