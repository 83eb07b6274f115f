/*
 * Store product button that displays a coin amount and a purchase label, both write-only.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProductButton : MonoBehaviour
{
    public Text              purchaseText;
    public TextMeshProUGUI   amountLabel;

    #region Instance methods

    #region MonoBehaviour
    
    void Awake()
    {
        mButton         = GetComponent<Button>();

        // Only the pressed state has its own trigger; the normal, highlighted and disabled states
        // all play Idle.
        mButton.animationTriggers = new AnimationTriggers()
        {
            normalTrigger       = "Idle",
            pressedTrigger      = "Pressed",
            disabledTrigger     = "Idle",
            highlightedTrigger  = "Idle"
        };
    }

    #endregion

    #region Coins

    public int CoinsAmount
    {
        // N0 adds group separators and drops decimals using the localizer's culture, so 12500
        // shows as 12,500 in an English culture, followed by the coin sprite tag.
        set { amountLabel.text = value.ToString("N0", Localizer.Shared.CurrentCultureInfo) + " <sprite=0>"; }
    }

    #endregion

    #region Purchase

    public string PurchaseLabel
    {
        set { purchaseText.text = value; }
    }

    #endregion

    #endregion


    #region Members

    Button  mButton;

    #endregion
}
