/*
 * Keeps every corner sprite tinted with the color set's main color, checking each frame in play
 * mode and, because of ExecuteInEditMode, in the editor too.
 */
using UnityEngine;

namespace ColorShape.UI
{
    [ExecuteInEditMode]
    public class HighlightBox : MonoBehaviour
    {
        public ColorSet             colorSet;
        public SpriteRenderer[]     cornerRenderers;

        #region Instance methods

        #region MonoBehaviour

        void Update()
        {
            Color c = colorSet.GetMainColor();

            foreach(SpriteRenderer renderer in cornerRenderers)
            {
                // Writing only on change avoids reassigning an unchanged color every frame.
                if(renderer.color != c)
                {
                    renderer.color = c;
                }
            }
        }

        #endregion

        #endregion
    }
}
