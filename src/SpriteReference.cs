using System;
using UnityEngine;

/// <summary>
/// A sprite of a SpriteBundle, found by its id.
/// </summary>
[Serializable]
public class SpriteReference
{
    public string id;
    public Sprite sprite;
}
