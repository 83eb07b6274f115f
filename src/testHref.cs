/*
 * Logs the name of any link clicked in the TextPic component on the same object.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

public class testHref : MonoBehaviour
{
    public TextPic textPic;

    void Awake()
    {
        textPic = GetComponent<TextPic>();
    }

    void OnEnable()
    {
        // Subscribing here and removing the listener in OnDisable keeps listeners from stacking
        // across enable cycles. Awake has already set textPic by this point.
        textPic.onHrefClick.AddListener(OnHrefClick);

    }

    void OnDisable()
    {
        textPic.onHrefClick.RemoveListener(OnHrefClick);

    }

    private void OnHrefClick(string hrefName)
    {
        Debug.Log("Click on the " + hrefName);
    }
}
