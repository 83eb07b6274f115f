using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using ColorShape;

public class StoreComponent : MonoBehaviour {
	public Button backButton;
	public Button restoreButton;
	public ProductButton pack1Button;
	public ProductButton pack2Button;
	public ProductButton pack3Button;
	public ProductButton pack4Button;
	public ColorShape.UI.Counter coinsCounter;
	
	public Canvas canvas;
	public Sprite backSprite;
	public Sprite homeSprite;
	public LoaderOverlay loaderPrefab;
	public AudioClip clickFx;
	public Scenery scenery;
	public EventSystem eventSystem;
	
	private string mBackSceneName;
	private LoaderOverlay mLoader;
	
	// Use this for initialization
	void Awake () {	
		// Read navigation data
		NavigationInfo? informations = Bridge<NavigationInfo>.ReceivedFrom(Transition.Current);
		mBackSceneName = informations.Value.SenderScene;
		
		scenery.Color = ColorShape.SceneryColorSet.Store.GetPrimaryColor();
		
        if (mBackSceneName == "Home") {
			backButton.image.sprite = homeSprite;
		} else {
			backButton.image.sprite = backSprite;
		}
		
		SetupPackButtons();
		RefreshGUI();
	}
	
	private void Start() {
		Singleton<AdsManager>.Instance.HideBanner();
	}
	
	private void Update() {
        BackTouchAndroid();
        HandleAppleTVMenuButton();
    }
	
	private void OnEnable() {
		StoreManager.Shared.OnProductPurchaseSucceed += OnProductPurchaseCompleted;
		StoreManager.Shared.OnProductPurchaseFailed += OnProductPurchaseFailed;
		
		PlayerManager.OnCoinsChanged += OnPlayerCoinsChanged;
	}
	
	private void OnDisable() {
		PlayerManager.OnCoinsChanged -= OnPlayerCoinsChanged;
		StoreManager.Shared.OnProductPurchaseFailed -= OnProductPurchaseFailed;
		StoreManager.Shared.OnProductPurchaseSucceed -= OnProductPurchaseCompleted;
	}
	
	//////////////
	// Events
	public void OnBackButtonClicked() {
		Singleton<SoundManager>.Instance.Play(clickFx);
		
		SceneManager.LoadSceneAsync(mBackSceneName, LoadSceneMode.Single);
	}
	
	public void OnProductPack1Clicked() {
		Singleton<SoundManager>.Instance.Play(clickFx);
		PurchaseProduct("io.teltavio.colorshape.products.coins.pack.1");
	}
	
	public void OnProductPack2Clicked() {
		Singleton<SoundManager>.Instance.Play(clickFx);
		PurchaseProduct("io.teltavio.colorshape.products.coins.pack.2");
	}
	
	public void OnProductPack3Clicked() {
		Singleton<SoundManager>.Instance.Play(clickFx);
		PurchaseProduct("io.teltavio.colorshape.products.coins.pack.3");
	}
	
	public void OnProductPack4Clicked() {
		Singleton<SoundManager>.Instance.Play(clickFx);
		PurchaseProduct("io.teltavio.colorshape.products.coins.pack.4");
	}
	
	public void OnRestoreButtonClicked() {
		Singleton<SoundManager>.Instance.Play(clickFx);
		ToggleLoadingOverlay(true);
		StoreManager.Shared.RestoreTransactions(OnProductsRestored);
	}
	///////////////
	
	// Store observers
	private void OnProductPurchaseCompleted(UnityEngine.Purchasing.Product product)
    {
		ToggleLoadingOverlay(false);
    }

	private void OnProductPurchaseFailed(UnityEngine.Purchasing.Product product, UnityEngine.Purchasing.PurchaseFailureReason reason)
    {
		ToggleLoadingOverlay(false);
		
		// If user cancelled the purchase, nothing to say
		if (reason == UnityEngine.Purchasing.PurchaseFailureReason.UserCancelled) {
			return;
		}
	}
	
	void OnProductsRestored(bool succeed) {
		ToggleLoadingOverlay(false);
	}
	
	// Observers
	private void OnPlayerCoinsChanged(int amount) {
		RefreshGUI();
	}
	
	private void RefreshGUI() {
		coinsCounter.Count = Singleton<PlayerManager>.Instance.Coins;
		
		restoreButton.gameObject.SetActive(false);
	}
	
	private void SetupPackButtons() {
		pack1Button.CoinsAmount = StoreManager.CoinsAmountForProduct("io.teltavio.colorshape.products.coins.pack.1");
		pack2Button.CoinsAmount = StoreManager.CoinsAmountForProduct("io.teltavio.colorshape.products.coins.pack.2");
		pack3Button.CoinsAmount = StoreManager.CoinsAmountForProduct("io.teltavio.colorshape.products.coins.pack.3");
		pack4Button.CoinsAmount = StoreManager.CoinsAmountForProduct("io.teltavio.colorshape.products.coins.pack.4");
		
		pack1Button.PurchaseLabel = StoreManager.Shared.GetLocalizedPrice("io.teltavio.colorshape.products.coins.pack.1");
		pack2Button.PurchaseLabel = StoreManager.Shared.GetLocalizedPrice("io.teltavio.colorshape.products.coins.pack.2");
		pack3Button.PurchaseLabel = StoreManager.Shared.GetLocalizedPrice("io.teltavio.colorshape.products.coins.pack.3");
		pack4Button.PurchaseLabel = StoreManager.Shared.GetLocalizedPrice("io.teltavio.colorshape.products.coins.pack.4");
	}
	
	// Handle input for Android to go back
    private void BackTouchAndroid()
    {
#if UNITY_ANDROID
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			SceneManager.LoadSceneAsync("Home", LoadSceneMode.Single);
        }
#endif
    }
	
	// Handle input for Apple TV (menu) to go back
    private void HandleAppleTVMenuButton()
    {
    }
	
	private void ToggleLoadingOverlay(bool display) {
		eventSystem.sendNavigationEvents = !display;
		if (display) {
			if (mLoader == null) {
				mLoader = Instantiate<LoaderOverlay>(loaderPrefab);
				mLoader.transform.SetParent(canvas.transform, false);
			}
			mLoader.gameObject.SetActive(true);
		} else {
			if (mLoader != null) {
				mLoader.gameObject.SetActive(false);
			}
		}
	}
	
	private void PurchaseProduct(string productId) {
		bool purchaseProduct = StoreManager.Shared.Purchase(productId);
		
		if (purchaseProduct) {
			ToggleLoadingOverlay(true);
		}
	}
}
