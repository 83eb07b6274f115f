/*
 * Asset describing a trail skin, plus extension methods that ask the PlayerManager singleton
 * whether the skin is selected or unlocked.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewTailSkin")]
public class TailSkin : ScriptableObject
{
    public string identifier;
    public string displayName;
    public int price;
    public int displayOrder;
    public TrailSkinRenderer renderer;
}

public static class TailSkinExtensions
{
    public static bool IsSelected(this TailSkin skin)
    {
        // Compares this asset with the currently selected skin using Unity object equality.
        return Singleton<PlayerManager>.Instance.SelectedTailSkin == skin;
    }

    public static bool IsUnlocked(this TailSkin skin)
    {
        return Singleton<PlayerManager>.Instance.HasUnlockedSkin(skin);
    }
}
