/*
 * Runs the home menu: Start prepares the app, colors the scenery, gives the preview hero a default
 * symbol, refreshes the labels and shows a banner ad. Button handlers play a click sound, then
 * load a scene by name, open social screens, toggle mute or start the no-ads purchase. Sound,
 * player and store events subscribed in OnEnable mostly end in RefreshGUI. Purchase results hide
 * the loading overlay that was shown when a purchase started.
 */
using 	System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;

using ColorShape;
using ColorShape.UI;

public class HomeComponent : MonoBehaviour {
	public Counter coinsCounter;

	public Text recordText;
	public Text priceNoAdText;

	public CustomableHero hero;

	public Button customizeButton;

	public CircleButton noAdsButton;

	public CircleButton soundButton;

	public Scenery scenery;

	public EventSystem eventSystem;

	public Button playButton;

	public Canvas canvas;
	public LoaderOverlay loaderPrefab;

	public AudioClip clickFx;


	LoaderOverlay mLoader;

	// Use this for initialization
	void Start() {
		Singleton<AppManager>.Instance.Warmup();

		scenery.Color = SceneryColorSetExtensions.GetPrimaryColor(SceneryColorSet.Home);

		// This must come before RefreshGUI, which reads hero.Symbol.Color for the customize
		// button.
		hero.Symbol = new Symbol();

		RefreshGUI();

		Singleton<AdsManager>.Instance.ShowBanner();
	}

	// Update is called once per frame
	void Update () {
		BackTouchAndroid();
		HandleAppleTVPlayButton();
	}

	void OnEnable() {
		SoundManager.OnMuteChanged += OnSoundMuteChanged;
		PlayerManager.OnCoinsChanged += OnPlayerCoinsChanged;
		PlayerManager.OnRecordChanged += OnPlayerRecordChanged;
		PlayerManager.OnAdFreeActivated += OnPlayerAdFreeActivated;
		PlayerManager.OnTailSkinSelected += OnPlayerTailSkinSelected;
		StoreManager.Shared.OnProductPurchaseSucceed += OnProductPurchaseCompleted;
		StoreManager.Shared.OnProductPurchaseFailed += OnProductPurchaseFailed;
		// Each handler is removed in OnDisable, so store and player events raised after this
		// screen goes away don't reach this component.
		StoreManager.Shared.OnStoreInitializeDone += OnStoreInitializeDone;
	}

	void OnDisable() {
		StoreManager.Shared.OnProductPurchaseFailed -= OnProductPurchaseFailed;
		StoreManager.Shared.OnProductPurchaseSucceed -= OnProductPurchaseCompleted;
		StoreManager.Shared.OnStoreInitializeDone -= OnStoreInitializeDone;
		PlayerManager.OnTailSkinSelected -= OnPlayerTailSkinSelected;
		PlayerManager.OnAdFreeActivated -= OnPlayerAdFreeActivated;
		PlayerManager.OnRecordChanged -= OnPlayerRecordChanged;
		PlayerManager.OnCoinsChanged -= OnPlayerCoinsChanged;
		SoundManager.OnMuteChanged -= OnSoundMuteChanged;
	}

	public void OnCoinsCounterClicked() {
		// The navigation info is handed to Bridge before the load starts, since Single mode
		// unloads this scene.
		NavigationInfo navigationInfo = new NavigationInfo("Home");
		Bridge<NavigationInfo>.TransferTo(Transition.Current, navigationInfo);

		SceneManager.LoadSceneAsync("Store", LoadSceneMode.Single);
		Singleton<SoundManager>.Instance.Play(clickFx);
	}

	public void OnPlayButtonClicked() {
		// Players who never chose a gameplay get swipe gameplay before the game scene loads.
		if (!Singleton<PlayerManager>.Instance.HasSelectedGameplay) {
			Singleton<PlayerManager>.Instance.SelectSwipeGameplay();
		}

		SceneManager.LoadSceneAsync("Game", LoadSceneMode.Single);
		Singleton<SoundManager>.Instance.Play(clickFx);
	}

	public void OnCustomizeButtonClicked() {
		SceneManager.LoadSceneAsync("Customization", LoadSceneMode.Single);
		Singleton<SoundManager>.Instance.Play(clickFx);
	}

	public void OnAchievementsButtonClicked() {
		Social.ShowAchievementsUI();
		Singleton<SoundManager>.Instance.Play(clickFx);
	}

	public void OnLeaderboardButtonClicked() {
		Singleton<SoundManager>.Instance.Play(clickFx);

		bool didShow = SocialManager.ShowLeaderboards();

		if (!didShow)
		{
		
		}
	}

	public void OnSoundButtonClicked() {
		Singleton<SoundManager>.Instance.Play(clickFx);
		Singleton<SoundManager>.Instance.ToggleMute();
	}

	public void OnNoAdsButtonClicked() {
		Singleton<SoundManager>.Instance.Play(clickFx);
		// Purchase reports whether it began; the overlay appears only then, and the success or
		// failure handler hides it again.
		bool didStartPurchase = StoreManager.Shared.Purchase("io.teltavio.colorshape.products.noads");
		if (didStartPurchase) {
			ToggleLoadingOverlay(true);
		} else {
		}
	}

	void OnSoundMuteChanged() {
		RefreshGUI();
	}

	void OnPlayerCoinsChanged(int amount) {
		RefreshGUI();
	}

	void OnPlayerRecordChanged(int record) {
		RefreshGUI();
	}

	void OnPlayerAdFreeActivated() {
		Singleton<AdsManager>.Instance.ClearAllAds();
	}

	void OnPlayerTailSkinSelected(TailSkin skin) {
		hero.Skin = skin;
	}

	void OnProductPurchaseCompleted(Product product) {
		ToggleLoadingOverlay(false);
	}

	void OnStoreInitializeDone() {
		// RefreshGUI also writes this label, but the price is written again once the store has
		// initialized.
		priceNoAdText.text = StoreManager.Shared.GetLocalizedPrice("io.teltavio.colorshape.products.noads").ToUpper();
	}

	void OnProductPurchaseFailed(Product product, PurchaseFailureReason reason) {
		ToggleLoadingOverlay(false);
		if (reason == PurchaseFailureReason.UserCancelled) {
			return;
		}
	}

	void RefreshGUI() {
		// Reapplies the skin and colors the customize button from the hero's symbol: main color
		// for normal and highlighted, pressed color for pressed.
		hero.Skin = Singleton<PlayerManager>.Instance.SelectedTailSkin;
		ColorBlock colors = customizeButton.colors;
		colors.normalColor = hero.Symbol.Color.GetMainColor();
		colors.highlightedColor = hero.Symbol.Color.GetMainColor();
		colors.pressedColor = hero.Symbol.Color.GetPressedColor();
		customizeButton.colors = colors;

		coinsCounter.Count = Singleton<PlayerManager>.Instance.Coins;
		recordText.text = Singleton<PlayerManager>.Instance.Record.ToString();
		soundButton.icon = Singleton<SoundManager>.Instance.isMute ? CircleButton.Icon.SoundOff : CircleButton.Icon.SoundOn;
		priceNoAdText.text = StoreManager.Shared.GetLocalizedPrice("io.teltavio.colorshape.products.noads").ToUpper();
	}

	#region [TV]

	void BackTouchAndroid() {
		// On Android the back button arrives as KeyCode.Escape, so pressing it quits the app from
		// this screen.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	void HandleAppleTVPlayButton() {
	}

	#endregion

	#region [LOADERS]

	/// <summary>
	/// The overlay is created once from loaderPrefab under the canvas, with worldPositionStays
	/// false so it keeps its prefab layout, and is then only shown or hidden. Hiding it before it
	/// exists does nothing.
	/// </summary>
	void ToggleLoadingOverlay(bool display) {
		if (display) {
			if (mLoader == null) {
				mLoader = GameObject.Instantiate(loaderPrefab);
				mLoader.transform.SetParent(canvas.transform, false);
			}
			mLoader.gameObject.SetActive(true);
		} else {
			if (mLoader != null) {
				mLoader.gameObject.SetActive(false);
			}
		}
	}

	#endregion
}
