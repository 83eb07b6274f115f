/*
 * Shows a symbol on the required SpriteRenderer: the tint comes from the symbol's color set and
 * the sprite from AssetLoader by shape. Symbol is write-only, and Size reports the sprite's
 * world-space bounds.
 */
using UnityEngine;
using ColorShape;

[RequireComponent(typeof(SpriteRenderer))]
public class SymbolRenderer : MonoBehaviour
{
    #region Instance methods

    #region MonoBehaviour
    
    private void Awake()
    {
        mSpriteRenderer = GetComponent<SpriteRenderer>();
    }

    #endregion

    #region render

    public Symbol Symbol
    {
        set { RefreshDisplay(value); }
    }

    #endregion

    #region private

    /// <summary>
    /// A null symbol clears the sprite and resets the tint to white.
    /// </summary>
    void RefreshDisplay(Symbol symbol)
    {
        if(symbol == null)
        {
            mSpriteRenderer.color   = Color.white;
            mSpriteRenderer.sprite  = null;
        }
        else
        {
            mSpriteRenderer.color   = symbol.Color.GetMainColor();
            mSpriteRenderer.sprite  = AssetLoader.GetSprite(symbol.Shape);
        }
    }

    #endregion

    public Vector3 Size
    {
        get { return mSpriteRenderer.bounds.size; }
    }

    #endregion

    #region Members

    SpriteRenderer  mSpriteRenderer;

    #endregion
}
