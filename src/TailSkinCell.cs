/*
 * One cell of the trail-skin shop list. Setup stores the skin, places a copy of its trail renderer
 * inside the cell and calls Refresh. Refresh picks one of three looks from the skin's state:
 * selected, owned or locked. Clicking the inner button raises OnCellButtonClicked, and gaining
 * selection focus raises OnCellFocused. Both events pass the skin and this cell, so the list can
 * react and later call Refresh again.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ColorShape;

public class TailSkinCell : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    public TextMeshProUGUI       priceLabel;
    public Image                 iconImage;
    public Button                button;

    #region Instance methods

    #region MonoBehaviour
    
    /// <summary>
    /// GetComponentInChildren checks the button's own object first, so mButtonImage is the button's
    /// own Image if it has one. The cell's own Button is disabled, so only the inner button
    /// responds to clicks.
    /// </summary>
    private void Awake()
    {
        overallButton      = GetComponent<Button>();
        mButtonText = button.GetComponentInChildren<Text>();
        mButtonImage= button.GetComponentInChildren<Image>();

        iconImage.color     = ColorShape.ColorSet.Cyan.GetMainColor();
        priceLabel.color    = ColorShape.ColorSet.Orange.GetMainColor();

        overallButton.enabled = false;
    }

    #endregion

    #region Events

    public delegate void CellEvent(TailSkin product, TailSkinCell cell);

    public event CellEvent OnCellButtonClicked;
    public event CellEvent OnCellFocused;

    #endregion

    #region Ui

    public void Setup(TailSkin skin)
    {
        mSkin = skin;
        CreateTailSkinDisplay(skin);
        Refresh();
    }

    /// <summary>
    /// Requires Setup first, since it reads mSkin. Selected hides the price and icon and shows a
    /// cyan button with white text. Owned but unselected shows a white button with cyan text
    /// labeled select. Locked shows the price and icon and stops the trail preview. The price uses
    /// f0, so 250 shows as 250 with no decimals.
    /// </summary>
    public void Refresh()
    {
        priceLabel.text = mSkin.price.ToString("f0") + " <sprite=0>";

        if(mSkin.IsUnlocked() && mSkin.IsSelected())
        {
            mButtonText.color       = Color.white;
            mButtonImage.color      = ColorShape.ColorSet.Cyan.GetMainColor();
            mButtonText.text        = Localizer.Shared.Localize("customization.label.selected");
            priceLabel.enabled      = false;
            iconImage.enabled       = false;

            ToggleTrailActive(true);
        }
        else if(mSkin.IsUnlocked() && !mSkin.IsSelected())
        {
            mButtonText.color       = ColorShape.ColorSet.Cyan.GetBackgroundColor();
            mButtonImage.color      = Color.white;
            mButtonText.text        = Localizer.Shared.Localize("common.button.select");
            priceLabel.enabled      = false;
            iconImage.enabled       = false;

            ToggleTrailActive(true);
        }
        else
        {
            mButtonText.color       = ColorShape.ColorSet.Cyan.GetBackgroundColor();
            mButtonImage.color      = Color.white;
            mButtonText.text        = Localizer.Shared.Localize("common.button.unlock");
            priceLabel.enabled      = true;
            iconImage.enabled       = true;

            ToggleTrailActive(false);
        }

        button.interactable = true;
    }

    #endregion

    #region Click

    public void OnButtonClicked()
    {
        if(OnCellButtonClicked != null)
        {
            OnCellButtonClicked(mSkin, this);
        }
    }

    #endregion

    #region Focus

    public void OnSelect(BaseEventData eventData)
    {
        if(OnCellFocused != null)
        {
            OnCellFocused(mSkin, this);
        }
    }

    public void OnDeselect(BaseEventData eventData)
    {
    }

    #endregion

    #region Utils

    #region Animation

    /// <summary>
    /// Places the clone at half the cell width and 60 units up, resets its scale, and switches
    /// movement off so particles simulate in local space and move with the cell. The old clone is
    /// destroyed only after the new one exists.
    /// </summary>
    void CreateTailSkinDisplay(TailSkin skin)
    {
        if(skin == null)
            return;

        TrailSkinRenderer skinRenderer  = skin.renderer;
        RectTransform     rt            = transform as RectTransform;
        TrailSkinRenderer rendererClone = Instantiate(skinRenderer, transform);

        rendererClone.transform.localPosition   = new Vector3(rt.rect.width / 2f, 60f, 0f);
        rendererClone.transform.localScale      = Vector3.one;
        rendererClone.name  = "Trail";

        rendererClone.ToggleEnableMovement(false);

        if(mTrailSkinRenderer != null && mTrailSkinRenderer.gameObject != null)
        {
            Destroy(mTrailSkinRenderer.gameObject);
        }

        mTrailSkinRenderer = rendererClone;
    }

    /// <summary>
    /// The null check is needed because a null skin creates no trail.
    /// </summary>
    void ToggleTrailActive(bool active)
    {
        if(mTrailSkinRenderer != null)
        {
            mTrailSkinRenderer.ToggleActive(active);
        }
    }

    #endregion

    #endregion

    #endregion

    #region Member

    TailSkin                    mSkin;
    Button                      overallButton;
    Text                        mButtonText;
    Image                       mButtonImage;

    TrailSkinRenderer           mTrailSkinRenderer;

    #endregion

}
