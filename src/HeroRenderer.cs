/*
 * Renders the player hero. Symbol changes pass straight to the attached SymbolRenderer. Assigning
 * a skin replaces the trail particle object with a fresh copy of that skin's renderer. Each frame,
 * Update starts or stops the trail to match displayTrail.
 */
using UnityEngine;

[RequireComponent(typeof(SymbolRenderer))]
public class HeroRenderer : MonoBehaviour
{
    public bool             displayTrail;
    public SymbolRenderer   symbolRenderer;

    #region Instance methods

    #region MonoBehaviour

    /// <summary>
    /// Reads the trail renderer every frame, so a non-null skin must be assigned before the first
    /// Update.
    /// </summary>
    private void Update()
    {
        if(displayTrail != mTrailSkinRenderer.IsActive)
        {
            mTrailSkinRenderer.ToggleActive(displayTrail);
        }
    }

    #endregion

    #region render

    public Symbol Symbol
    {
        set { symbolRenderer.Symbol = value; }
    }

    public TailSkin Skin
    {
        set { RefreshTailSkinDisplay(value); }
    }

    public Vector3 SymbolSize
    {
        get { return symbolRenderer.Size; }
    }

    #endregion

    #region private

    /// <summary>
    /// A null skin keeps the current trail. The new clone is created before the old one is
    /// destroyed, and it sits 0.2 units below the hero.
    /// </summary>
    void RefreshTailSkinDisplay(TailSkin skin)
    {
        if(skin == null)
            return;

        TrailSkinRenderer skinRenderer  = skin.renderer;
        TrailSkinRenderer rendererClone = Instantiate(skinRenderer, transform);

        rendererClone.transform.localPosition   = new Vector3(0f, -0.2f, 0f);
        rendererClone.name                      = "Trail";

        if(mTrailSkinRenderer != null && mTrailSkinRenderer.gameObject != null)
        {
            Destroy(mTrailSkinRenderer.gameObject);
        }

        mTrailSkinRenderer = rendererClone;
    }

    #endregion

    /// <summary>
    /// Clears displayTrail as well; otherwise the next Update would restart the trail.
    /// </summary>
    public void StopTrail()
    {
        displayTrail = false;
        mTrailSkinRenderer.ToggleActive(false);
    }

    #endregion

    #region Members

    TrailSkinRenderer   mTrailSkinRenderer;

    #endregion
}
