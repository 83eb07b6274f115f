/*
 * Trick screen: Awake reads the TrickInfo handed over by the game-to-trick transition, records
 * that trick as shown and builds the view from it. The description takes the trick's main color,
 * and an example viewer chosen by trick and selected gameplay is instantiated under the canvas,
 * tinted and stretched across its width. Continue loads the GameOver scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ColorShape;

public class TricksComponent : MonoBehaviour {
    public Canvas canvas;
	public Text descriptionLabel;
    public AudioClip clickFx;
    public UnityEngine.EventSystems.EventSystem eventSystem;
    public Button continueButton;
    
    private TrickInfo mTrickInfo;
	private ExampleViewer mExampleViewer;
	
	void Awake() {
		// Read navigation data
		TrickInfo? informations = Bridge<TrickInfo>.ReceivedFrom(Transition.GameToTrick);
		// Value throws if the bridge delivered nothing, so this scene expects to be entered
		// through that transition.
		mTrickInfo = informations.Value;
		
		// Mark as displayed
		Singleton<PlayerManager>.Instance.TrickDisplayed(mTrickInfo.Trick);
		
		RefreshGUI();
	}
	
	void Start () {}
	
	void Update() {
        HandleAppleTVMenuButton();
    }
	
	//////////////
	// Events
	public void OnContinueButtonClicked() {
		SceneManager.LoadSceneAsync("GameOver", LoadSceneMode.Single);
		
		Singleton<SoundManager>.Instance.Play(clickFx);
    }
	///////////////
	
	private void RefreshGUI() {
		descriptionLabel.text = mTrickInfo.Description;
		descriptionLabel.color = mTrickInfo.Color.GetMainColor();
		
		PlayerManager.GameplayType gameplayType = Singleton<PlayerManager>.Instance.GetSelectedGameplay();
		ExampleViewer exampleViewerPrefab = AssetLoader.GetExampleViewerPrefab(mTrickInfo.Trick, gameplayType);
		
		mExampleViewer = Instantiate<ExampleViewer>(exampleViewerPrefab);
		if (mExampleViewer != null) {
			// Setting TintColor runs the viewer's RefreshTintColor before it is parented.
			mExampleViewer.TintColor = mTrickInfo.Color;
			mExampleViewer.transform.SetParent(canvas.transform, false);
			
			RectTransform rectTransform = mExampleViewer.GetComponent<RectTransform>();
			rectTransform.anchoredPosition = Vector2.zero;
			// Zeroing both x offsets puts the left and right edges on their anchors while keeping
			// the vertical offsets.
			rectTransform.offsetMin = new Vector2(0.0f, rectTransform.offsetMin.y);
			rectTransform.offsetMax = new Vector2(0.0f, rectTransform.offsetMax.y);
		}
	}
	
	// Handle input for Apple TV (menu) to go back
    private void HandleAppleTVMenuButton() {}
}
