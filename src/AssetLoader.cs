using ColorShape;
using ColorShape.UI;
using UnityEngine;

/// <summary>
/// Finds the game's sprites in the SpriteBundles under Resources/Sprites, by the name of what they
/// show, and the trick example viewers under Resources/ExampleViewers.
/// </summary>
public static class AssetLoader
{
    #region Sprites

    public static Sprite GetSprite(Shape shape)
    {
        return GetSprite("Sprites/Shapes", shape.ToString());
    }

    public static Sprite GetShadowSprite(Shape shape)
    {
        return GetSprite("Sprites/ShapeShadows", shape.ToString());
    }

    public static Sprite GetSprite(Loot loot)
    {
        return GetSprite("Sprites/Loots", loot.Type.ToString());
    }

    public static Sprite GetSprite(CircleButton.Icon icon)
    {
        return GetSprite("Sprites/Icons", icon.ToString());
    }

    public static Sprite GetSprite(Counter counter)
    {
        return GetSprite("Sprites/Counters", counter.type.ToString());
    }

    static Sprite GetSprite(string bundlePath, string id)
    {
        return Resources.Load<SpriteBundle>(bundlePath).GetSpriteReference(id).sprite;
    }

    #endregion

    #region Prefabs

    /// <summary>
    /// E.g. ExampleViewers/LoopSwipe for the loop trick with swipe controls.
    /// </summary>
    public static ExampleViewer GetExampleViewerPrefab(Tricks trick, PlayerManager.GameplayType gameplayType)
    {
        return Resources.Load<ExampleViewer>("ExampleViewers/" + trick + gameplayType);
    }

    #endregion
}
