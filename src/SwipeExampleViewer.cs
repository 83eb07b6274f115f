/*
 * Swipe example viewer that paints its hand and swipe-halo images with the main color of the
 * inherited tint color set.
 */
using UnityEngine;
using UnityEngine.UI;
using ColorShape;

public class SwipeExampleViewer : ExampleViewer
{
    public Image         handImage;
    public Image         swipeHaloImage;

    #region Instance methods

    #region Animation

    protected override void RefreshTintColor()
    {
        handImage.color         = TintColor.GetMainColor();
        swipeHaloImage.color    = TintColor.GetMainColor();
    }

    #endregion

    #endregion
}
