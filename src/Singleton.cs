/*
 * Lazily finds an existing component of type T in the scene, or creates one on a new persistent
 * GameObject, and caches it.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T GetInstance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
				if (!_instance)
				{
					GameObject obj = new GameObject(typeof(T).Name);
					_instance = obj.AddComponent(typeof(T)) as T;
					DontDestroyOnLoad(obj);
				}
			}
			return _instance;
		}
	}
}
