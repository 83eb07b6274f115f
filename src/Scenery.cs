/*
 * Abstract scenery that takes a write-only color; StaticScenery applies it to every listed sprite
 * renderer, so an empty array changes nothing.
 */
using UnityEngine;

public abstract class Scenery : MonoBehaviour
{
    #region render

    public abstract Color Color
    {
        set;
    }

    #endregion
}

public class StaticScenery : Scenery
{
    public SpriteRenderer[] renderers;

    #region Instance methods

    #region render

    public override Color Color
    {
        set
        {
            foreach(SpriteRenderer r in renderers)
            {
                r.color = value;
            }
        }
    }

    #endregion

    #endregion
}
