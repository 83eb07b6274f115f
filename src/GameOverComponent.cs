using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using System.Collections;
using System.IO;
using BayatGames.Windy;
using ColorShape.UI;
using ColorShape;

public class GameOverComponent : MonoBehaviour
{
	public Counter coinsCounter;
	public ScoreViewer scoreViewer;
	public AudioClip clickFx;
	public Canvas canvas;
	public LoaderOverlay loaderPrefab;
	public Scenery scenery;
	public GameObject shareImagePrefab;
    public Text priceNoAdText;
    public Canvas popupCanvas;
	public RatingPopupComponent ratingPopupPrefab;
	public FiveStarsPopupComponent fiveStarsPopupPrefab;
	public ContactPopupComponent contactPopupPrefab;
    public EventSystem eventSystem;

	public Button replayButton;
    public CircleButton noAdsButton;
    public CircleButton shareButton;
    public CircleButton gameReplayButton;

    public CurvedText shareLabel;
    public CurvedText gameReplayLabel;

    private GameScore mScore;
	private LoaderOverlay mLoader;
	private GameObject mShareImage;
	private RatingPopupComponent mRatingPopup;
	private FiveStarsPopupComponent mFiveStarsPopup;
	private ContactPopupComponent mContactPopup;

	private void Awake()
	{
		GameScore? score = Bridge<GameScore>.ReceivedFrom(Transition.GameToGameOver);
        mScore = (GameScore)score;

		PlayerManager.Instance.AddGame();
	}

	private void Start()
	{
		scenery.Color = SceneryColorSet.GameOver.GetPrimaryColor();
		scoreViewer.DisplayScore(mScore);
		RefreshGUI();
		AdsManager.Instance.ShowBanner();

		if (PlayerManager.Instance.CanDisplayRatingIncentive())
			DisplayRatingPopup();
	}

	private void Update()
	{
		BackTouchAndroid();
		HandleAppleTVMenuButton();
		HandleAppleTVPlayButton();
	}

	private void OnEnable()
	{
		PlayerManager.OnCoinsChanged += OnPlayerCoinsChanged;
		PlayerManager.OnAdFreeActivated += OnPlayerAdFreeActivated;
		StoreManager.Shared.OnProductPurchaseSucceed += OnProductPurchaseCompleted;
		StoreManager.Shared.OnProductPurchaseFailed += OnProductPurchaseFailed;
        StoreManager.Shared.OnStoreInitializeDone += OnStoreInitializeDone;
	}

	private void OnDisable()
	{
        StoreManager.Shared.OnProductPurchaseFailed -= OnProductPurchaseFailed;
        StoreManager.Shared.OnProductPurchaseSucceed -= OnProductPurchaseCompleted;
        StoreManager.Shared.OnStoreInitializeDone -= OnStoreInitializeDone;
		PlayerManager.OnAdFreeActivated -= OnPlayerAdFreeActivated;
        PlayerManager.OnCoinsChanged -= OnPlayerCoinsChanged;
		CreditCoinsIfNotAlreadyDone();
	}

	public void OnHomeButtonClicked()
	{
        SceneManager.LoadSceneAsync("Home", LoadSceneMode.Single);
		SoundManager.Instance.Play(clickFx);
	}

	public void OnCoinsCounterClicked()
	{
        NavigationInfo navigationInfo = new NavigationInfo("Home");
        Bridge<NavigationInfo>.TransferTo(Transition.Current, navigationInfo);
        SceneManager.LoadSceneAsync ("Store", LoadSceneMode.Single);
		SoundManager.Instance.Play(clickFx);
	}

	public void OnReplayButtonClicked()
	{
		SceneManager.LoadSceneAsync ("Game", LoadSceneMode.Single);
		SoundManager.Instance.Play(clickFx);
	}

	public void OnLeaderboardButtonClicked()
	{
		SoundManager.Instance.Play(clickFx);
		bool res = SocialManager.ShowLeaderboards ();
		if (res == false) {
			#if UNITY_WEBGL
				EveryplayManager.AckShaking();
			#endif
		}
	}

	public void OnNoAdsButtonClicked()
	{
		SoundManager.Instance.Play(clickFx);
        bool isStoreInitialized = StoreManager.Shared.Purchase("io.teltavio.colorshape.products.noads");
		if (isStoreInitialized) 
        {
			ToggleLoadingOverlay(true);
		}
        else 
        {
            #if UNITY_WEBGL
                EveryplayManager.AckShaking();
            #endif
        }
	}

	public void OnShareButtonClicked()
	{
		SoundManager.Instance.Play(clickFx);

		string title = string.Format(Localizer.Shared.Localize("share.gameover.title"), "ColorShape");
		string message = string.Format (Localizer.Shared.Localize("share.gameover.message"), mScore.Points, "ColorShape", "https://colorshape.example");

		StartCoroutine(DisplayScreenshot(title, message, "screenshot.png"));

		AnalyticsColorShape.SendEventShare(mScore.IsNewRecord, mScore.Points);
	}

	IEnumerator DisplayScreenshot(string title, string message, string imageName)
	{
		yield return new WaitForEndOfFrame ();
		mShareImage = Instantiate(shareImagePrefab, Vector3.zero, Quaternion.identity);
		mShareImage.GetComponent<ShareImageComponent>().Score = mScore.Points;
        canvas.enabled = false;
		yield return MakeScreenShot(title, message, imageName);
	}

	IEnumerator MakeScreenShot(string title, string message, string imageName)
	{
		yield return new WaitForEndOfFrame ();

		SpriteRenderer shareImageSprite = mShareImage.GetComponent<SpriteRenderer>();

		Vector3 shareImagePos = Camera.main.WorldToScreenPoint(mShareImage.transform.position);
		Vector2 shareImageSize = shareImageSprite.sprite.rect.size;
		Vector2 shareImageLocalSize = shareImageSize / shareImageSprite.sprite.pixelsPerUnit;

		float pixelUnitValue = Screen.height / 2f / Camera.main.orthographicSize;

		int width = (int) (shareImageLocalSize.x * pixelUnitValue);
		int height = (int) (shareImageLocalSize.y * pixelUnitValue);

		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		Rect sel = mShareImage.GetComponent<SpriteRenderer>().sprite.textureRect;
		sel.width = width;
		sel.height = height;
		sel.x = shareImagePos.x - (width/2);
		sel.y = shareImagePos.y - (height/2);
		tex.ReadPixels(sel, 0, 0);
		tex.Apply();
		byte[] bytes = tex.EncodeToPNG();
		Destroy(tex);	
		File.WriteAllBytes(Application.persistentDataPath + "/"+ imageName, bytes);

        yield return Share(title, message, imageName);
	}

	IEnumerator Share(string title, string message, string imageName)
	{
		yield return new WaitForSeconds(1);
		Destroy(mShareImage);
		canvas.enabled = true;
		// Share text and image
		GetComponent<GeneralSharing>().OnShareTextWithImage(title, message, imageName); 
        yield return null;
	}

	public void OnAchievementsButtonClicked()
	{
		SoundManager.Instance.Play(clickFx);
        Social.ShowAchievementsUI();
    }

	private void OnPlayerCoinsChanged(int amount)
	{
		coinsCounter.Count = amount;
	}

    private void OnProductPurchaseCompleted(Product product)
    {
		ToggleLoadingOverlay(false);
    }

    private void OnProductPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
		ToggleLoadingOverlay (false);
		if (reason == PurchaseFailureReason.UserCancelled)
			return;
    }

    private void OnStoreInitializeDone()
    {
		priceNoAdText.text = StoreManager.Shared.GetLocalizedPrice("io.teltavio.colorshape.products.noads").ToUpper();
    }

	private void OnPlayerAdFreeActivated() {
        AdsManager.Instance.ClearAllAds();
    }
	private void RefreshGUI()
	{
		coinsCounter.Count = PlayerManager.Instance.Coins;

        priceNoAdText.text = StoreManager.Shared.GetLocalizedPrice("io.teltavio.colorshape.products.noads").ToUpper();
    }

	private void CreditCoinsIfNotAlreadyDone()
	{
		if (scoreViewer.CreditCoinsIsDone)
			return;

        PlayerManager.Instance.CreditCoins(mScore.EarnedCoins);
        scoreViewer.CreditCoinsIsDone = true;
	}

	private void DisplayRatingPopup()
	{
        mRatingPopup = Instantiate(ratingPopupPrefab, Vector3.zero, Quaternion.identity, popupCanvas.transform);
        mRatingPopup.transform.localPosition = Vector2.zero;
        mRatingPopup.OnLaterClick += OnClickLaterPopup;
		mRatingPopup.OnStar5Click += DisplayIncentiveStoreRating ;
		mRatingPopup.OnStarUnder5Click += DisplayContactPopup ;
		PlayerManager.Instance.DisplayRatingIncentive();
		AdsManager.Instance.HideBanner ();
	}

	private void DismissRatingPopup()
	{
		if (mRatingPopup == null || mRatingPopup.gameObject == null) return;
		Destroy (mRatingPopup.gameObject);
	}

	private void DisplayContactPopup(int countStars) {
		DismissRatingPopup ();
		mContactPopup = Instantiate(contactPopupPrefab, Vector3.zero, Quaternion.identity, popupCanvas.transform);
		mContactPopup.countStars = countStars;
		mContactPopup.transform.localPosition = Vector2.zero;
		mContactPopup.OnLaterClick += OnClickLaterPopup;
		mContactPopup.OnContactClick += SendMail;
	}

	private void DismissContactPopup()
	{
		if (mContactPopup == null || mContactPopup.gameObject == null) return;
		Destroy (mContactPopup.gameObject);
	}

	private void DisplayIncentiveStoreRating()
	{
		DismissRatingPopup ();
		mFiveStarsPopup = Instantiate(fiveStarsPopupPrefab, Vector3.zero, Quaternion.identity, popupCanvas.transform);
		mFiveStarsPopup.transform.localPosition = Vector2.zero;
		mFiveStarsPopup.OnLaterClick += OnClickLaterPopup;
		mFiveStarsPopup.OnRateOnStoreClick += GoToStore;
	}

	private void DismissIncentiveStoreRating()
	{
		if (mFiveStarsPopup == null || mFiveStarsPopup.gameObject == null) return;
		Destroy(mFiveStarsPopup.gameObject);
	}

	private void OnClickLaterPopup() {
		DismissRatingPopup ();
		DismissIncentiveStoreRating ();
		DismissContactPopup();
		PlayerManager.Instance.DelayRatingIncentive();
		AdsManager.Instance.ShowBanner ();
	}

	private void GoToStore()
	{
		DismissIncentiveStoreRating ();
        AppManager.Instance.OpenRatingPage();
        PlayerManager.Instance.RateOrContactUs();
		AdsManager.Instance.ShowBanner ();
	}

	private void SendMail() {
		DismissContactPopup ();
        AppManager.Instance.SendUsEmail();
		PlayerManager.Instance.RateOrContactUs ();
		AdsManager.Instance.ShowBanner ();
	}

	private void BackTouchAndroid()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnHomeButtonClicked();
		}
	}

	private void HandleAppleTVMenuButton() {
	}

	private void HandleAppleTVPlayButton() {
	}

	private void ToggleLoadingOverlay(bool display)
	{
		if (display) {
			if (mLoader == null) {
				mLoader = Instantiate (loaderPrefab);
				mLoader.transform.SetParent (canvas.transform, false);
			}
			mLoader.gameObject.SetActive (true);
		} else if (mLoader != null) {
			mLoader.gameObject.SetActive (false);
		}
	}
}
