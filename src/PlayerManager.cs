using UnityEngine;

/// <summary>
/// The player's kept state: coins, record, controls, tutorial and tricks, difficulty, rating
/// prompt, ad-free, trail skins and achievements. Everything goes through PlayerPrefs.
/// </summary>
public class PlayerManager : Singleton<PlayerManager>
{
	#region Constants

	/// <summary>
	/// The last initial step whose row spacing is fixed.
	/// </summary>
	const int maxInitialLevelStep = 3;
	/// <summary>
	/// Points of speed in one level step.
	/// </summary>
	const int pointsByLevelStep = 5;
	/// <summary>
	/// Games played between two rating prompts.
	/// </summary>
	const int gamesBetweenRatingIncentives = 3;
	const int coinsForAchievement = 50;

	#endregion

	#region Events

	public delegate void CoinsEvent(int coins);
	public static event CoinsEvent OnCoinsChanged;

	public delegate void RecordEvent(int record);
	public static event RecordEvent OnRecordChanged;

	public delegate void AdFreeEvent();
	public static event AdFreeEvent OnAdFreeActivated;

	public delegate void TailSkinEvent(TailSkin skin);
	public static event TailSkinEvent OnTailSkinSelected;

	#endregion

	#region Gameplay

	public enum GameplayType { Swipe, Touch }

	public bool HasSelectedGameplay
	{
		get { return PlayerPrefs.HasKey("gameplay"); }
	}

	/// <summary>
	/// Swipe until the player has chosen.
	/// </summary>
	public GameplayType GetSelectedGameplay()
	{
		return (GameplayType)PlayerPrefs.GetInt("gameplay", (int)GameplayType.Swipe);
	}

	public void SelectSwipeGameplay()
	{
		PlayerPrefs.SetInt("gameplay", (int)GameplayType.Swipe);
	}

	public void SelectTapGameplay()
	{
		PlayerPrefs.SetInt("gameplay", (int)GameplayType.Touch);
	}

	#endregion

	#region Tutorial and tricks

	public bool IsTutoDisplayed()
	{
		return PlayerPrefs.GetInt("tuto.displayed", 0) == 1;
	}

	public void TutoDisplayed()
	{
		PlayerPrefs.SetInt("tuto.displayed", 1);
		AchievementManager.UnlockTutorialAchievement();
	}

	public void ResetTutoDisplayed()
	{
		PlayerPrefs.SetInt("tuto.displayed", 0);
	}

	public bool HasDisplayedTrick(Tricks trick)
	{
		return PlayerPrefs.GetInt("trick.displayed." + trick, 0) == 1;
	}

	public void TrickDisplayed(Tricks trick)
	{
		PlayerPrefs.SetInt("trick.displayed." + trick, 1);
	}

	#endregion

	#region Level step

	public int GetInitialLevelStep()
	{
		return PlayerPrefs.GetInt("level.step", 0);
	}

	/// <summary>
	/// A run whose points reach the next step starts the later runs one step further, up to
	/// maxInitialLevelStep.
	/// </summary>
	public void IncreaseInitialLevelStep(int points)
	{
		int step = GetInitialLevelStep();
		if (step < maxInitialLevelStep && points >= pointsByLevelStep * (step + 1))
			PlayerPrefs.SetInt("level.step", step + 1);
	}

	#endregion

	#region Coins and record

	public int Coins
	{
		get { return PlayerPrefs.GetInt("coins", 0); }
	}

	/// <summary>
	/// A negative amount pays.
	/// </summary>
	public void CreditCoins(int amount)
	{
		PlayerPrefs.SetInt("coins", Coins + amount);
		if (OnCoinsChanged != null)
			OnCoinsChanged(Coins);
		if (Coins >= coinsForAchievement)
			AchievementManager.Unlock50CoinsAchievement();
	}

	public int Record
	{
		get { return PlayerPrefs.GetInt("record", 0); }
		set
		{
			PlayerPrefs.SetInt("record", value);
			if (OnRecordChanged != null)
				OnRecordChanged(value);
		}
	}

	public void AddGame()
	{
		PlayerPrefs.SetInt("games", PlayerPrefs.GetInt("games", 0) + 1);
	}

	#endregion

	#region Rating incentive

	public void CountGameForRatingIncentive()
	{
		PlayerPrefs.SetInt("rating.games", PlayerPrefs.GetInt("rating.games", 0) + 1);
	}

	/// <summary>
	/// Due once enough games have been played since the last prompt, until the player has rated or
	/// written to us.
	/// </summary>
	public bool CanDisplayRatingIncentive()
	{
		return PlayerPrefs.GetInt("rating.done", 0) == 0 && PlayerPrefs.GetInt("rating.games", 0) >= gamesBetweenRatingIncentives;
	}

	public void DisplayRatingIncentive()
	{
		PlayerPrefs.SetInt("rating.games", 0);
	}

	public void DelayRatingIncentive()
	{
		PlayerPrefs.SetInt("rating.games", 0);
	}

	public void RateOrContactUs()
	{
		PlayerPrefs.SetInt("rating.done", 1);
	}

	#endregion

	#region Ad free

	public bool IsAdFree
	{
		get { return PlayerPrefs.GetInt("adfree", 0) == 1; }
	}

	public void ActivateAdFree()
	{
		PlayerPrefs.SetInt("adfree", 1);
		if (OnAdFreeActivated != null)
			OnAdFreeActivated();
	}

	#endregion

	#region Tail skins

	/// <summary>
	/// The kept skin, else the provider's default.
	/// </summary>
	public TailSkin SelectedTailSkin
	{
		get
		{
			TailSkin skin = TailSkinProvider.Shared.GetSkin(PlayerPrefs.GetString("tailskin.selected", ""));
			return skin != null ? skin : TailSkinProvider.Shared.GetDefaultSkin();
		}
	}

	public void SelectTailSkin(TailSkin skin)
	{
		PlayerPrefs.SetString("tailskin.selected", skin.identifier);
		if (OnTailSkinSelected != null)
			OnTailSkinSelected(skin);
	}

	/// <summary>
	/// A free skin is always unlocked.
	/// </summary>
	public bool HasUnlockedSkin(TailSkin skin)
	{
		return skin.price == 0 || PlayerPrefs.GetInt("tailskin.unlocked." + skin.identifier, 0) == 1;
	}

	/// <summary>
	/// Pays the price, unlocks and selects the skin; false, and nothing paid, when the coins are
	/// short.
	/// </summary>
	public bool UnlockTailSkin(TailSkin skin)
	{
		if (Coins < skin.price)
			return false;

		CreditCoins(-skin.price);
		PlayerPrefs.SetInt("tailskin.unlocked." + skin.identifier, 1);
		SelectTailSkin(skin);
		AchievementManager.UnlockPurchaseFirstTrail();
		return true;
	}

	#endregion

	#region Achievements

	public bool HaveUnlockAchievement(string achievementId)
	{
		return PlayerPrefs.GetInt("achievement." + achievementId, 0) == 1;
	}

	/// <summary>
	/// Called once the platform has confirmed the unlock.
	/// </summary>
	public void AchievementUnlocked(string achievementId)
	{
		PlayerPrefs.SetInt("achievement." + achievementId, 1);
	}

	#endregion
}
