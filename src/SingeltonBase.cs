using UnityEngine;

public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour, new()
{
	static T instance;

	/// <summary>
	/// The one live T, created on first use and kept across scenes.
	/// </summary>
	public static T Instance {
		get {
			if (instance == null) {
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				instance = go.AddComponent<T>();
			}
			return instance;
		}
	}
}
