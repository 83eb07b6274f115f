// Stand-in for the UnityMainThreadDispatcher package: work queued from any thread starts as a
// coroutine in the dispatcher's next Update.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
	static UnityMainThreadDispatcher mInstance;
	readonly Queue<IEnumerator> mQueue = new Queue<IEnumerator>();

	/// <summary>
	/// The dispatcher, made and kept across scenes on first use.
	/// </summary>
	public static UnityMainThreadDispatcher Instance()
	{
		if (!mInstance)
		{
			GameObject go = new GameObject("UnityMainThreadDispatcher");
			mInstance = go.AddComponent<UnityMainThreadDispatcher>();
			DontDestroyOnLoad(go);
		}
		return mInstance;
	}

	public void Enqueue(IEnumerator action)
	{
		lock (mQueue)
			mQueue.Enqueue(action);
	}

	void Update()
	{
		lock (mQueue)
		{
			while (mQueue.Count > 0)
				StartCoroutine(mQueue.Dequeue());
		}
	}
}
