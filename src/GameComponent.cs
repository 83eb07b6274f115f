/*
 * Runs one round of play in the game scene. It listens to GameEventManager for start, pause,
 * resume, game over, gate passed and loot collected, and keeps the gate count, the collected loot,
 * the coin and diamond counters and the elapsed play time. Each passed gate updates the score
 * text, its font size and the rank color set, which is broadcast through OnColorSetChanged and
 * applied to the camera, the score text and the path materials. Pausing freezes Time.timeScale and
 * shows a reused pause popup. On game over the score goes through Bridge to the Tricks or GameOver
 * scene, whichever is loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BayatGames.Windy;
using ColorShape.UI;
using ColorShape;

public class GameComponent : MonoBehaviour
{
	public LineRenderer[] paths;
	public Canvas popupCanvas;
	public TextMeshProUGUI scoreText;
	public Counter coinsCounter;
	public Counter diamondsCounter;
	public Button pauseButton;
	public PausePopupComponent pausePopupPrefab;

	public AudioClip clickFx;
	public AudioClip gatePassedFX1;
	public AudioClip gatePassedFX2;
	public AudioClip coinCollectedFx;
	public AudioClip diamondCollectedFx;

	private int mPassedGates;
	private List<Loot> mCollectedLoots;
	private PausePopupComponent mPausePopup;
	private RankColorSet mCurrentColorSet;
	private int mCountCoins, mCountDiamond;

	private double mStartTimestamp;
	private double mGameTime;

	public delegate void ColorEvent(RankColorSet colorSet);
	public static event ColorEvent OnColorSetChanged;

	/// <summary>
	/// Widens the layout on wide screens and creates the loot list, so the list exists before any
	/// event handler runs. OnGameStart replaces the list for each round.
	/// </summary>
	private void Awake()
	{
		mCollectedLoots = new List<Loot>();

		Colors.ResetRankColor();

		// Visible world width is derived from the orthographic height. With orthographicSize 5 the
		// height is 10: a 1920x1080 screen gives 10*1920/1080 ≈ 17.8, so paths 0 and 2 move out to
		// x=-3 and x=3, while 1080x1920 gives ≈ 5.6 and leaves them alone. Requires at least three
		// paths.
		float height = Camera.main.orthographicSize * 2;
		float width = height * Screen.width / Screen.height;
		if (width >= 12f) {

			paths [0].gameObject.transform.position = new Vector3 (-3f, paths [0].gameObject.transform.position.y);
			paths [0].SetPositions (new Vector3[] {
				new Vector3 (-3f, 5f),
				new Vector3 (-3f, -5f),
			});
			paths [2].gameObject.transform.position = new Vector3 (3f, paths [2].gameObject.transform.position.y);
			paths [2].SetPositions (new Vector3[] {
				new Vector3 (3f, 5f),
				new Vector3 (3f, -5f),
			});
		}

	}

	private void Start()
	{
		AdsManager.Instance.HideBanner();
		AdsManager.Instance.RequestInterstitial();
		AdsManager.Instance.RequestRewardBasedVideo();
		// Raised from Start, after OnEnable has subscribed, so this component's own OnGameStart
		// handler resets the round.
		GameEventManager.TriggerGameStart();
	}

	private void Update()
	{
		BackTouchAndroid();
		HandleAppleTVMenuButton();
	}

	private void OnEnable()
	{
		GameEventManager.OnGameStart += OnGameStart;
		GameEventManager.OnGamePause += OnGamePause;
		GameEventManager.OnGameResume += OnGameResume;
		GameEventManager.OnGameOver += OnGameOver;
		GameEventManager.OnGatePassed += OnGatePassed;
		GameEventManager.OnLootCollected += OnLootCollected;
	}

	private void OnDisable()
	{
		GameEventManager.OnGameStart -= OnGameStart;
		GameEventManager.OnGamePause -= OnGamePause;
		GameEventManager.OnGameResume -= OnGameResume;
		GameEventManager.OnGameOver -= OnGameOver;
		GameEventManager.OnGatePassed -= OnGatePassed;
		GameEventManager.OnLootCollected -= OnLootCollected;

		// Hiding the popup also unsubscribes its button handlers from this component.
		HidePausePopup();
	}

	public void OnPauseButtonClicked()
	{
		// Time is frozen before the pause event is raised. OnGamePause then locks the pause button
		// and shows the popup.
		TogglePauseMode(true);
		GameEventManager.TriggerGamePause();

		SoundManager.Instance.Play(clickFx);
	}

	private void OnGameStart()
	{
		mPassedGates = 0;
		mCollectedLoots = new List<Loot>();
		RefreshUI();

		EveryplayManager.StartRecording();

		// Play time is summed in running segments. For example, start at 100 s and pause at 130 s
		// adds 30 to mGameTime. Resuming at 150 s restarts the segment, and game over at 170 s
		// brings the total to 50.
		mStartTimestamp = Utils.GetUnixTimestamp();
		mGameTime = 0.0;
	}

	private void OnGamePause()
	{
		EveryplayManager.PauseRecording();
		pauseButton.interactable = false;
		DisplayPausePopup();
		mGameTime += Utils.GetUnixTimestamp() - mStartTimestamp;
	}

	private void OnGameResume()
	{
		pauseButton.interactable = true;
		HidePausePopup();
		EveryplayManager.ResumeRecording();
		mStartTimestamp = Utils.GetUnixTimestamp();
	}

	private void OnGameOver()
	{
		EveryplayManager.StopRecording();

		PlayerManager.Instance.CountGameForRatingIncentive();
		// The interstitial is shown only when the rating incentive is not due after this game has
		// been counted.
		if (!PlayerManager.Instance.CanDisplayRatingIncentive()) {
			AdsManager.Instance.ShowInterstitiel ();
		}

		GameScore score = GameScoreComputer.Compute(mPassedGates, mCollectedLoots, PlayerManager.Instance);
        // The score is handed over before any scene load, so the next scene can read it on
        // arrival. This happens whether Tricks or GameOver is loaded.
        Bridge<GameScore>.TransferTo(Transition.GameToGameOver, score);
		EveryplayManager.SetMetadata ("score", score.Points);
		EveryplayManager.SetMetadata ("coins", score.CountCoinLoots);
		EveryplayManager.SetMetadata ("diamonds", score.CountDiamondLoots);
		EveryplayManager.SetMetadata("new_record", score.IsNewRecord);
		EveryplayManager.SetMetadata ("best_record", score.BestRecord);

		PlayerManager.Instance.IncreaseInitialLevelStep(score.Points);

		// A non-null result sends the player to the Tricks scene with the trick info instead of to
		// GameOver.
		TrickInfo? trickInfo = GetDisplayableTrick(score);
        if (trickInfo != null)
        {
			Bridge<TrickInfo>.TransferTo(Transition.GameToTrick, (TrickInfo)trickInfo);
			SceneManager.LoadSceneAsync("Tricks");
		}
        else
        {
			SceneManager.LoadSceneAsync("GameOver");
		}

		mGameTime += Utils.GetUnixTimestamp() - mStartTimestamp;
		AnalyticsColorShape.SendEventGameOver (score.Points, score.EarnedCoins, mGameTime);
	}

	private void OnGatePassed(GateComponent gateComponent)
	{
		mPassedGates++;
		// The text is set before AdaptScoreFontSize, which sizes the font by text length.
		// RefreshUI then checks whether the new count crosses into a new rank color.
		scoreText.text = mPassedGates.ToString();
		AdaptScoreFontSize();
		RefreshUI();

		// Every tenth gate (10, 20, 30…) plays the second sound; every other gate plays the first.
		if (mPassedGates % 10 == 0)
			SoundManager.Instance.Play(gatePassedFX2, 0.5f);
		else
			SoundManager.Instance.Play(gatePassedFX1, 0.5f);

		AchievementManager.UnlockPointsAchievements(mPassedGates);
	}

	private void OnLootCollected(Loot loot)
	{
		// Every loot is kept for GameScoreComputer. Only coins and diamonds also move an on-screen
		// counter.
		mCollectedLoots.Add(loot);
		if (loot.Type == Loot.LootType.Coin)
		{
			mCountCoins = mCountCoins + 1;
			coinsCounter.Count = mCountCoins;
			SoundManager.Instance.Play(coinCollectedFx);
		}
		else if (loot.Type == Loot.LootType.Diamond)
		{
			mCountDiamond++;
			diamondsCounter.Count = mCountDiamond;

			SoundManager.Instance.Play(diamondCollectedFx);
			AchievementManager.UnlockFirstDiamondAchievement();
		}
    }

    /// <summary>
    /// Offers the Loop trick only while it has not been shown yet and the round scored at least 10
    /// points. Touch gameplay gets Green with the tap text; any other gameplay gets Pink with the
    /// swipe text. Otherwise returns null.
    /// </summary>
    private static TrickInfo? GetDisplayableTrick(GameScore score)
    {
		if (!PlayerManager.Instance.HasDisplayedTrick(Tricks.Loop) && score.Points >= 10)
        {
			ColorSet colorSet;
			string description;
			if (PlayerManager.Instance.GetSelectedGameplay() == PlayerManager.GameplayType.Touch)
			{
				colorSet = ColorSet.Green;
				description = Localizer.Shared.Localize("tricks.loop.tap.description");
			}
			else
			{
				colorSet = ColorSet.Pink;
				description = Localizer.Shared.Localize("tricks.loop.swipe.description");
			}
			return new TrickInfo(Tricks.Loop, colorSet, description);
		}
		return null;
    }

	private void TogglePauseMode(bool enabled)
	{
		// Time.timeScale is global and persists across scene loads. Each popup action restores it
		// to 1 before leaving or resuming.
		Time.timeScale = enabled ? 0.0f : 1f;
	}

	private void DisplayPausePopup()
	{
		// The popup is created once and reused. An already visible popup returns early, so its
		// events are never subscribed twice. HidePausePopup removes the same four handlers.
		if (mPausePopup == null)
        {
			mPausePopup = Instantiate(pausePopupPrefab, Vector3.zero, Quaternion.identity, popupCanvas.transform);
			mPausePopup.transform.localPosition = Vector2.zero;
        }
		else if (mPausePopup.gameObject.activeInHierarchy)
        {
			return;
        }

		mPausePopup.OnExitButtonClick += OnExitButtonClick;
		mPausePopup.OnResumeButtonClick += OnResumeButtonClicked;
		mPausePopup.OnTutorialButtonClick += OnTutorialButtonClicked;
		mPausePopup.OnGameplayButtonClick += OnGameplayButtonClick;

		mPausePopup.gameObject.SetActive(true);
	}

	private void HidePausePopup()
	{
		if (mPausePopup == null || !mPausePopup.gameObject.activeInHierarchy)
        {
			return;
        }

		mPausePopup.OnExitButtonClick -= OnExitButtonClick;
		mPausePopup.OnResumeButtonClick -= OnResumeButtonClicked;
		mPausePopup.OnTutorialButtonClick -= OnTutorialButtonClicked;
		mPausePopup.OnGameplayButtonClick -= OnGameplayButtonClick;

		mPausePopup.gameObject.SetActive(false);
	}

	private void OnExitButtonClick()
	{
		EveryplayManager.StopRecording();
		TogglePauseMode(false);
		SceneManager.LoadSceneAsync("Home");
		SoundManager.Instance.Play(clickFx);
	}

	private void OnResumeButtonClicked()
	{

		TogglePauseMode(false);
		GameEventManager.TriggerGameResume();

		SoundManager.Instance.Play(clickFx);
	}

	private void OnTutorialButtonClicked()
	{
		EveryplayManager.StopRecording();
		TogglePauseMode(false);
		PlayerManager.Instance.ResetTutoDisplayed();
		SceneManager.LoadScene("Game");
		SoundManager.Instance.Play(clickFx);
	}

	private void OnGameplayButtonClick()
	{
		EveryplayManager.StopRecording();
		TogglePauseMode(false);

		SceneManager.LoadSceneAsync("Gameplay");
		SoundManager.Instance.Play(clickFx);
	}

	private int GetLootsCount(Loot.LootType type)
	{
		return mCollectedLoots.FindAll(loot => loot.Type == type).Count;
	}

	private void RefreshUI()
	{
		RankColorSet rankColor = Colors.GetRankColor(mPassedGates);
		// Work is done only when the rank changes, so listeners and materials update once per rank
		// rather than on every gate.
		if (rankColor != mCurrentColorSet)
		{
			mCurrentColorSet = rankColor;
			if (OnColorSetChanged != null)
				OnColorSetChanged(mCurrentColorSet);

			Camera.main.backgroundColor = mCurrentColorSet.GetBackgroundColor();
			scoreText.color = mCurrentColorSet.GetSecondaryColor();
			// The camera and score text are already recolored when paths is null.
			if (paths == null) return;
			for (int i = 0; i < paths.Length; i++)
			{
				paths[i].material.color = mCurrentColorSet.GetPrimaryColor();

			}
		}
	}

	private void BackTouchAndroid()
	{
		// Escape pauses only while the pause button is interactable, so a press during pause does
		// not raise the pause event again.
		if (Input.GetKeyDown(KeyCode.Escape) && pauseButton.interactable)
		{
			OnPauseButtonClicked();
		}
	}

	private void HandleAppleTVMenuButton()
	{
	}

	private void AdaptScoreFontSize()
	{
		// The font shrinks as the score gains digits: "99" gets 200, "100" gets 150, "12345" gets
		// 90, and nine or more characters get 50.
		switch(scoreText.text.Length) {
			case 0: case 1: case 2:
				scoreText.fontSize = 200;
				break;
			case 3:
				scoreText.fontSize = 150;
				break;
			case 4:
				scoreText.fontSize = 120;
				break;
			case 5:
				scoreText.fontSize = 90;
				break;
			case 6:
				scoreText.fontSize = 75;
				break;
			case 7:
				scoreText.fontSize = 65;
				break;
			case 8:
				scoreText.fontSize = 55;
				break;
			default:
				scoreText.fontSize = 50;
				break;
		}
	}
}
