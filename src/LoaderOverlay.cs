/*
 * Loading overlay that spins its icon at spinSpeed degrees per second, scaled by deltaTime so the
 * speed doesn't depend on frame rate, and shows a write-only message.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoaderOverlay : MonoBehaviour
{
    public Text     label;
    public Image    icon;
    public float    spinSpeed;

    #region Instance methods

    #region MonoBehaviour

    void Update()
    {
        icon.transform.Rotate(Vector3.back, spinSpeed * Time.deltaTime);
    }

    #endregion

    #region Message

    public string Message
    {
        set { label.text = value; }
    }

    #endregion

    #endregion
}
