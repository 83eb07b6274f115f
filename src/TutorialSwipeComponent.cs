/*
 * Swipe tutorial panel: DisplayLeft and DisplayRight each show one demo viewer and hide the other,
 * and count how often their side was shown to pick the prompt text. Start tints both viewers green
 * when they carry an ExampleViewer.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialSwipeComponent : MonoBehaviour {
	public GameObject swipeLeftViewer;
	public GameObject swipeRightViewer;
	public Text swipeText;
	
	private int mCountLeftDisplayed;
	private int mCountRightDisplayed;
	
	void Start() {
        ExampleViewer leftViewer = swipeLeftViewer.GetComponent<ExampleViewer>();
        if (leftViewer != null) {
			leftViewer.TintColor = ColorShape.ColorSet.Green;
		}
        
        ExampleViewer rightViewer = swipeRightViewer.GetComponent<ExampleViewer>();
        if (rightViewer != null) {
			rightViewer.TintColor = ColorShape.ColorSet.Green;
		}
	}
	
	public void DisplayLeft() {
		mCountLeftDisplayed++;
		// Text changes only on the first and second call; from the third on the previous text
		// stays. DisplayRight follows the same rule with its own counter.
		if (mCountLeftDisplayed == 1) {
			swipeText.text = Localizer.Shared.Localize("tuto.label.swipeleft");
		} else if (mCountLeftDisplayed == 2) {
			swipeText.text = Localizer.Shared.Localize("tuto.label.swipeleftagain");
		}
		
		swipeLeftViewer.SetActive(true);
		swipeRightViewer.SetActive(false);
	}
	
	public void DisplayRight() {
		mCountRightDisplayed++;
		if (mCountRightDisplayed == 1) {
			swipeText.text = Localizer.Shared.Localize("tuto.label.swiperight");
		} else if (mCountRightDisplayed == 2) {
			swipeText.text = Localizer.Shared.Localize("tuto.label.swiperightagain");
		}
		
		swipeLeftViewer.SetActive(false);
		swipeRightViewer.SetActive(true);
	}
}
