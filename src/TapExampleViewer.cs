/*
 * Tap example viewer that paints its hand and tap-halo images with the main color of the inherited
 * tint color set.
 */
using UnityEngine;
using UnityEngine.UI;
using ColorShape;

public class TapExampleViewer : ExampleViewer
{
    public Image         handImage;
    public Image         tapHaloImage;

    #region Instance methods

    #region Animation

    protected override void RefreshTintColor()
    {
        handImage.color     = TintColor.GetMainColor();
        tapHaloImage.color  = TintColor.GetMainColor();
    }

    #endregion

    #endregion
}
