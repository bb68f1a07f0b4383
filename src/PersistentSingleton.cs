using UnityEngine;

/// <summary>
/// MonoSingleton whose first instance survives scene loads; a later duplicate destroys itself.
/// </summary>
public class PersistentSingleton<T> : MonoSingleton<T> where T : Component
{
	protected virtual void Awake()
	{
		if (Instance == this)
		{
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
