using UnityEngine;

/// <summary>
/// Base of the managers: instance is the scene's object of type T, or a new object made with it.
/// A manager destroyed with its scene is found or made again on the next access.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				if (_instance == null)
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _instance;
		}
	}

	public virtual void Init ()
	{
	}
}
