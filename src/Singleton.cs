using UnityEngine;

/// <summary>
/// The one instance of a manager: the one in the scene, else a new object named after the type,
/// kept across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T mInstance;

	public static T Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType<T>();
				if (mInstance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					mInstance = go.AddComponent<T>();
					DontDestroyOnLoad(go);
				}
			}
			return mInstance;
		}
	}
}
