/*
 * Colors a gameplay choice button once, on Awake, from its color set: the labels, background and
 * normal and highlighted states take the main color, and the pressed state takes the pressed
 * color.
 */
using UnityEngine;
using UnityEngine.UI;
using ColorShape;

public class GameplayButton : MonoBehaviour
{
    public ColorShape.ColorSet color;
    public Text titleLabel;
    public Text descriptionLabel;
    public ExampleViewer exampleViewer;

    Button              mButton;
    Image               mBackgroundImage;

    private void Awake()
    {
        mButton             = GetComponent<Button>();
        mBackgroundImage    = GetComponent<Image>();

        Color mainColor = color.GetMainColor();

        titleLabel.color        = mainColor;
        descriptionLabel.color  = mainColor;

        exampleViewer.TintColor = color;
        mBackgroundImage.color  = mainColor;

        // A new ColorBlock leaves the fields not set here, such as disabled color and fade
        // duration, at their zero defaults.
        mButton.colors = new ColorBlock()
        {
            colorMultiplier     = 1f,
            normalColor         = mainColor,
            highlightedColor    = mainColor,
            pressedColor        = color.GetPressedColor()
        };
    }
}
