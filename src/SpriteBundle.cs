/*
 * Asset holding sprite references that are looked up by id.
 */
using UnityEngine;
using System.Linq;

[CreateAssetMenu(fileName = "SpriteBundle")]
public class SpriteBundle : ScriptableObject
{
    public SpriteReference[] spriteRefs;
    public SpriteReference GetSpriteReference(string id) {
        // First throws InvalidOperationException when no id matches; with duplicate ids, the
        // earliest one wins.
        return spriteRefs.First(rf => rf.id == id);
    }
}
