using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out instances of a prefab, reusing the released ones first. Released instances wait
/// inactive under the pool.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    public GameObject prefab;

    #region Pool

    public GameObject Get(bool worldPositionStays)
    {
        GameObject instance = mReleased.Count > 0 ? mReleased.Pop() : Instantiate(prefab);
        instance.transform.SetParent(transform, worldPositionStays);
        instance.SetActive(true);
        return instance;
    }

    public void Release(GameObject instance, bool worldPositionStays)
    {
        instance.SetActive(false);
        instance.transform.SetParent(transform, worldPositionStays);
        mReleased.Push(instance);
    }

    #endregion

    #region Members

    Stack<GameObject> mReleased = new Stack<GameObject>();

    #endregion
}
