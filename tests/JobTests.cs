using System.IO;
using System.Linq;
using ColorShape;
using ColorShape.UI;
using UnityEngine;
using UnityEngine.UI.Extensions;
using Xunit;

/// <summary>
/// One test a job of the game, each from the start as a player goes.
/// </summary>
public class JobTests : GameTest
{
	static readonly string tutorialAchievement = "ACHIEVEMENT_ID_TUTORIAL";

	/// <summary>
	/// The tutorial is marked as shown first, so the Play click opens an ordinary run rather than
	/// the one with swipe hints.
	/// </summary>
	void StartLaterRun()
	{
		Player.TutoDisplayed();
		Scenes.Start();
		Do("click OnPlayButtonClicked");
	}

	[Fact]
	public void HomeShowsCoinsRecordPriceAndAHeroWithTheChosenTrail()
	{
		Scenes.Start();
		Player.CreditCoins(120);
		Player.Record = 15;
		Player.SelectTailSkin(TailSkinProvider.Shared.GetSkin("comet"));
		// Coins, record and trail are set after the scene has started, so the short wait lets the
		// screen take them up before it is read.
		Do("wait 0.1");

		string screen = Show();
		Assert.Contains("Coins: 120", screen);
		Assert.Contains("Record: 15", screen);
		Assert.Contains("NoAdsPrice: PURCHASE", screen);
		CustomableHero hero = Find<CustomableHero>();
		Color heroColor = hero.box.colorSet.GetMainColor();
		Assert.Equal(heroColor, hero.GetComponent<SpriteRenderer>().color);
		Assert.NotNull(hero.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(heroColor, Find<HomeComponent>().customizeButton.colors.normalColor);
		Assert.Contains("Hero: " + hero.Symbol.Color + " " + hero.Symbol.Shape + ", trail Comet", screen);
		Assert.True(hero.GetComponentInChildren<TrailSkinRenderer>().IsActive);
		// Single also checks that exactly one leaderboard button is on screen.
		CircleButton leaderboard = Host.Roots.SelectMany(r => r.GetComponentsInChildren<CircleButton>()).Single(b => b.icon == CircleButton.Icon.Leaderboard);
		Assert.Equal(AssetLoader.GetSprite(CircleButton.Icon.Leaderboard), leaderboard.iconImage.sprite);
		Counter coins = Find<HomeComponent>().coinsCounter;
		Assert.Equal(AssetLoader.GetSprite(coins), coins.GetComponent<UnityEngine.UI.Image>().sprite);
	}

	[Fact]
	public void SoundButtonMutesAndTheMuteIsKept()
	{
		Scenes.Start();
		Do("click OnSoundButtonClicked");
		Assert.True(SoundManager.Instance.isMute);
		Do("wait 0.1");
		CircleButton soundButton = Find<HomeComponent>().soundButton;
		Assert.Equal(CircleButton.Icon.SoundOff, soundButton.icon);
		Assert.Equal(AssetLoader.GetSprite(CircleButton.Icon.SoundOff), soundButton.iconImage.sprite);

		Do("click OnCustomizeButtonClicked", "click OnBackButtonClicked");
		Assert.Equal(CircleButton.Icon.SoundOff, Find<HomeComponent>().soundButton.icon);
		Do("click OnSoundButtonClicked", "click OnPlayButtonClicked");
		// Five clicks give only two click sounds, so clicks made while muted make no sound.
		Assert.Equal(new[] { "[Sound] click", "[Sound] click" }, Lines("[Sound]"));
	}

	[Fact]
	public void PlayChoosesSwipeControlsWhenNoneIsChosenAndOpensTheGame()
	{
		Scenes.Start();
		Assert.False(Player.HasSelectedGameplay);

		Do("click OnPlayButtonClicked");

		Assert.Equal("Game", Host.ActiveScene);
		Assert.True(Player.HasSelectedGameplay);
		Assert.Equal(PlayerManager.GameplayType.Swipe, Player.GetSelectedGameplay());
	}

	[Fact]
	public void ChosenTapControlsAreKeptAndMoveTheHeroByTaps()
	{
		Scenes.Start();
		Do("click OnPlayButtonClicked", "click OnPauseButtonClicked", "click OnGameplayButtonClicked");
		Assert.Equal("Gameplay", Host.ActiveScene);

		Do("click OnTapGameplayButtonClicked");
		Assert.Equal("Game", Host.ActiveScene);
		Assert.Equal(PlayerManager.GameplayType.Touch, Player.GetSelectedGameplay());
		Do("left", "wait 0.3");
		// Under tap controls the "left" swipe must leave the hero in lane 0.
		Assert.Equal(0, Find<HeroComponent>().Hero.PathPosition);

		// Leaving the Gameplay scene with "back" returns to the game and keeps the tap controls.
		Do("click OnPauseButtonClicked", "click OnGameplayButtonClicked", "back");
		Assert.Equal("Game", Host.ActiveScene);
		Assert.Equal(PlayerManager.GameplayType.Touch, Player.GetSelectedGameplay());
	}

	[Fact]
	public void MatchingGatesScoreAndSpeedUpAndAWrongGateEndsTheRunWithTheScore()
	{
		// The loop trick is marked as shown, or dying after 10 points would open the Tricks scene
		// instead of GameOver.
		Player.TrickDisplayed(Tricks.Loop);
		StartLaterRun();
		Symbol firstSymbol = Find<HeroComponent>().Hero.Symbol;
		Assert.Equal(RankColorSet.Purple.GetBackgroundColor(), Camera.main.backgroundColor);
		Assert.Equal(RankColorSet.Purple.GetPrimaryColor(), Find<GameComponent>().paths[0].material.color);
		Do("left", "left");
		Assert.Equal(2, Find<HeroComponent>().Hero.PathPosition);
		Do("right");
		Assert.Equal(0, Find<HeroComponent>().Hero.PathPosition);

		// Rows fall at 3.2 plus 0.015 per point, so at 10 points the velocity is -(3.2 + 0.15) =
		// -3.35. The rank colour moves from purple to pink at the same score.
		Play(() => Score == 10);
		Assert.Equal(10, Score);
		Assert.Equal(200f, Find<GameComponent>().scoreText.fontSize);
		Assert.NotSame(firstSymbol, Find<HeroComponent>().Hero.Symbol);
		Assert.Equal(-(3.2f + 10 * 0.015f), Find<RowComponent>().GetComponent<Rigidbody2D>().velocity.y, 4);
		Assert.Equal(RankColorSet.Pink.GetBackgroundColor(), Camera.main.backgroundColor);

		Die();
		Assert.Equal("GameOver", Host.ActiveScene);
		Assert.Contains("Points: " + LastScore, Show());
	}

	[Fact]
	public void LootIsCountedWithItsSoundAndTheFirstDiamondIsAnAchievement()
	{
		StartLaterRun();
		GameComponent game = Find<GameComponent>();

		// Each coin picked up plays one coin sound, so the coin counter must equal the number of
		// those sounds.
		Play(() => game.diamondsCounter.countText.text == "1");
		Assert.Equal("1", game.diamondsCounter.countText.text);
		Assert.Single(Lines("[Sound] diamond"));
		Assert.Equal(Lines("[Sound] coin").Length.ToString(), game.coinsCounter.countText.text);
		Assert.True(Player.HaveUnlockAchievement("ACHIEVEMENT_ID_FIRST_DIAMOND"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AHoleOrABarrierInTheHerosLaneKillsIt(bool hole)
	{
		StartLaterRun();
		HeroComponent hero = Find<HeroComponent>();
		Row before = new Row(0f);
		// The first row holds the other kind of element, in the next lane along (lane 2 wraps to
		// 0). The counts below then show that the second Display replaced it rather than adding to
		// it.
		before.AddLevelElement(hole ? (LevelElement)new Barrier((hero.Hero.PathPosition + 1) % 3) : new Hole((hero.Hero.PathPosition + 1) % 3));
		Row row = new Row(0f);
		row.AddLevelElement(hole ? (LevelElement)new Hole(hero.Hero.PathPosition) : new Barrier(hero.Hero.PathPosition));

		// This takes the last root that has a RowComponent; roots without one give null and are
		// skipped.
		RowComponent rowComponent = Host.Roots.Select(r => r.GetComponent<RowComponent>()).Last(r => r != null);
		rowComponent.Display(before, hero.transform.position);
		rowComponent.Display(row, hero.transform.position);
		Do("wait 0.02");
		Assert.Equal(hole ? 1 : 0, rowComponent.GetComponentsInChildren<HoleComponent>().Length);
		Assert.Equal(hole ? 0 : 1, rowComponent.GetComponentsInChildren<ElectricBarrierComponent>().Length);
		Do("wait 1");

		Assert.True(hero.Hero.IsDead);
		Assert.Equal("GameOver", Host.ActiveScene);
	}

	[Fact]
	public void TheFirstRunTeachesSwipesAndHintsThenIsRecorded()
	{
		Scenes.Start();
		Do("click OnPlayButtonClicked", "right");
		Assert.Contains("SwipeHint: Swipe left", Show());
		Assert.Equal(1, Find<HeroComponent>().Hero.PathPosition);

		// Alternate swipes with pauses walk the hero through the tutorial hints. After that the
		// rows stop until the "Match the colour" hint is acted on.
		Do("left", "wait 1", "left", "wait 1", "right", "wait 1", "right", "wait 3");
		Assert.DoesNotContain("SwipeHint", Show());
		float stoppedAt = Find<RowComponent>().transform.position.y;
		Do("wait 1");
		Assert.Equal(stoppedAt, Find<RowComponent>().transform.position.y);
		Assert.Contains("Hint: Match the colour", Show());

		// The tutorial counts as done at 5 points, which also unlocks its achievement.
		Play(() => Score == 5);
		Assert.Equal(5, Score);
		Assert.True(Player.IsTutoDisplayed());
		Assert.True(Player.HaveUnlockAchievement(tutorialAchievement));

		Die();
		Do("click OnReplayButtonClicked");
		Assert.DoesNotContain("SwipeHint", Show());
		// The replay is not the tutorial, so the rows fall from the start.
		Assert.True(Find<RowComponent>().GetComponent<Rigidbody2D>().velocity.y < 0f);
	}

	[Fact]
	public void PauseStopsTimeAndItsPopupResumesExitsAndReplaysTheTutorial()
	{
		StartLaterRun();
		// "back" in a run opens the pause popup. The popup covers the pause button and stops time,
		// so the rows stay where they are.
		Do("back");
		Assert.Equal(0f, Time.timeScale);
		Assert.StartsWith("Nothing to click", Answer("click OnPauseButtonClicked"));
		Assert.Contains("Title: Pause", Show());
		float y = Find<RowComponent>().transform.position.y;
		Do("wait 1");
		Assert.Equal(y, Find<RowComponent>().transform.position.y);

		Do("click OnResumeButtonClicked");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("Pause", Show());

		// Replaying the tutorial from the pause popup also restores time and clears the tutorial
		// flag.
		Do("click OnPauseButtonClicked", "click OnTutorialButtonClicked");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Player.IsTutoDisplayed());
		Assert.Contains("SwipeHint: Swipe left", Show());

		Do("click OnPauseButtonClicked", "click OnExitButtonClicked");
		Assert.Equal("Home", Host.ActiveScene);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void GameOverShowsPointsRecordAndLootCoinsThenCreditsThemOnce()
	{
		Player.TrickDisplayed(Tricks.Loop);
		StartLaterRun();
		GameComponent game = Find<GameComponent>();
		Play(() => game.diamondsCounter.countText.text == "1");
		int coins = int.Parse(game.coinsCounter.countText.text);
		Die();

		string screen = Show();
		Assert.Contains("Points: " + LastScore, screen);
		Assert.Contains("RecordTitle: New record", screen);
		// A diamond is worth 10 coins and a coin loot 1, so the coins credited are the counted
		// coins + 10.
		Assert.Contains("DiamondsDetails: 1 x <sprite=0>= 10", screen);
		Assert.Contains("CoinsDetails: " + coins + " x <sprite=0>= " + coins, screen);
		// The total is credited after the count-up, and leaving the screen must not credit it a
		// second time.
		Do("wait 1");
		Assert.Contains("CoinsValue: " + (coins + 10), Show());
		Assert.Equal(coins + 10, Player.Coins);

		Do("click OnHomeButtonClicked");
		Assert.Equal(coins + 10, Player.Coins);
		Assert.Contains("Record: " + LastScore, Show());
	}

	[Fact]
	public void GameOverButtonsReplayShareAndOpenTheStoreAndThePlatform()
	{
		StartLaterRun();
		Die();

		string screenshot = Path.Combine(Application.persistentDataPath, "screenshot.png");
		// The old screenshot is deleted first, so its existence afterwards proves the share wrote
		// it.
		File.Delete(screenshot);
		Do("click OnShareButtonClicked", "wait 2");
		Assert.True(File.Exists(screenshot));
		// The run ends at once, so the shared score is 0.
		Assert.Contains("[Share] Play ColorShape | I scored 0 points", Printed.ToString());
		Do("click OnLeaderboardButtonClicked", "click OnAchievementsButtonClicked");
		Assert.Contains("[Social] shows the leaderboards", Printed.ToString());
		Assert.Contains("[Social] shows the achievements", Printed.ToString());

		Do("click OnNoAdsButtonClicked");
		Assert.Contains("Message: Loading", Show());
		Do("wait 1");
		Assert.DoesNotContain("Message: Loading", Show());

		Do("click OnCoinsCounterClicked");
		Assert.Equal("Store", Host.ActiveScene);
		Do("click OnBackButtonClicked");
		Assert.Equal("Home", Host.ActiveScene);
		Do("click OnPlayButtonClicked");
		Die();
		Do("click OnReplayButtonClicked");
		Assert.Equal("Game", Host.ActiveScene);
	}

	[Fact]
	public void TheRatingPromptComesEveryFewGamesUntilThePlayerRatesOrWrites()
	{
		// The prompt first comes on the third game over. After "Later" it skips the next one, and
		// it must not return after a rating.
		StartLaterRun();
		Die();
		Do("click OnReplayButtonClicked");
		Die();
		Assert.DoesNotContain("Do you like the game?", Show());
		Do("click OnReplayButtonClicked");
		Die();
		Assert.Contains("Title: Do you like the game?", Show());

		Do("click OnClickLater");
		Do("click OnReplayButtonClicked");
		Die();
		Assert.DoesNotContain("Do you like the game?", Show());
		Do("click OnReplayButtonClicked");
		Die();
		Do("click OnReplayButtonClicked");
		Die();
		Do("click OnClickStar5", "wait 1");
		Assert.Contains("Title: Thank you! Rate us on the store?", Show());
		Do("click OnClickRateOnStore");
		Assert.Contains("[Application] opens market://details?id=com.example.colorshape", Printed.ToString());
		Assert.Contains("[Analytics] rate stars=5", Printed.ToString());

		// Three more game overs after rating 5 stars bring no prompt.
		for (int game = 0; game < 3; game++)
		{
			Do("click OnReplayButtonClicked");
			Die();
		}
		Assert.DoesNotContain("Do you like the game?", Show());
	}

	[Fact]
	public void FewerStarsLeadToTheContactPopupAndAnEmail()
	{
		StartLaterRun();
		// The third game over brings the prompt; fewer than 5 stars lead to the contact popup and
		// stop later prompts.
		for (int game = 0; game < 2; game++)
		{
			Die();
			Do("click OnReplayButtonClicked");
		}
		Die();

		Do("click OnClickStar3", "wait 1");
		Assert.Contains("Title: Tell us what we can do better?", Show());
		Do("click OnClickContact");
		Assert.Contains("[Application] opens mailto:", Printed.ToString());
		Assert.False(Player.CanDisplayRatingIncentive());
	}

	[Theory]
	[InlineData(false, "Trick: Swipe left from the left lane", ColorSet.Pink)]
	[InlineData(true, "Trick: Tap left from the left lane", ColorSet.Green)]
	public void TheFirstRunOfTenPointsShowsTheLoopTrickOfTheChosenControlsOnce(bool tap, string trick, ColorSet colour)
	{
		StartLaterRun();
		if (tap)
			Do("click OnPauseButtonClicked", "click OnGameplayButtonClicked", "click OnTapGameplayButtonClicked");
		Play(() => Score == 10);
		Die();

		Assert.Equal("Tricks", Host.ActiveScene);
		Assert.Contains(trick, Show());
		// The cast gives the conditional a common type; each view exposes its tint colour.
		Assert.Equal(colour, (tap ? (ExampleViewer)Find<TapExampleViewer>() : Find<SwipeExampleViewer>()).TintColor);
		Assert.True(Player.HasDisplayedTrick(Tricks.Loop));

		Do("click OnContinueButtonClicked");
		Assert.Equal("GameOver", Host.ActiveScene);
		Assert.Contains("Points: " + LastScore, Show());
	}

	[Fact]
	public void TheStoreListsFourPacksAndAnswersAPurchaseUnpaid()
	{
		Scenes.Start();
		Do("click OnCoinsCounterClicked");

		string screen = Show();
		Assert.Contains("Pack1Coins: 500 <sprite=0>", screen);
		Assert.Contains("Pack2Coins: 1,500 <sprite=0>", screen);
		Assert.Contains("Pack3Coins: 7,500 <sprite=0>", screen);
		Assert.Contains("Pack4Coins: 20,000 <sprite=0>", screen);
		Assert.Contains("Pack4Price: Purchase", screen);

		Do("click OnProductPack4Clicked");
		Assert.Contains("Message: Loading", Show());
		Do("wait 1");
		Assert.DoesNotContain("Message: Loading", Show());
		// The purchase in this run is never paid, so no coins are credited.
		Assert.Equal(0, Player.Coins);

		// "Nothing to click" means no restore button is shown, matching the rule that only Apple
		// platforms restore.
		Assert.StartsWith("Nothing to click", Answer("click OnRestoreButtonClicked"));
		Do("click OnBackButtonClicked");
		Assert.Equal("Home", Host.ActiveScene);
	}

	[Fact]
	public void ASkinIsSelectedOrBoughtWithCoinsAndShortCoinsOpenTheStore()
	{
		Scenes.Start();
		Player.CreditCoins(100);
		Do("click OnCustomizeButtonClicked");
		// With 100 coins the first trail is selected and the next two can be unlocked.
		Assert.Equal(new[] { "Selected", "Unlock", "Unlock" }, SkinButtons());

		// The comet trail costs the full 100 coins, leaving 0.
		Do("click OnButtonClicked 2");
		Assert.Equal(0, Player.Coins);
		Assert.Equal("comet", Player.SelectedTailSkin.identifier);
		Assert.True(Player.HaveUnlockAchievement("ACHIEVEMENT_ID_FIRST_TRAIL"));
		Assert.Contains("[Analytics] purchasedTailSkin identifier=comet", Printed.ToString());
		Assert.Contains("Coins: 0", Show());

		Do("click OnButtonClicked 1");
		Assert.Equal("default", Player.SelectedTailSkin.identifier);
		Assert.Equal(new[] { "Selected", "Select", "Unlock" }, SkinButtons());
		// Selecting the third cell scrolls by one list width per cell: index 2 gives -2 × width.
		Find<TailSkinList>().GetComponentsInChildren<TailSkinCell>()[2].OnSelect(null);
		Assert.Equal(-2 * ((RectTransform)Find<TailSkinList>().transform).rect.width, Find<TailSkinList>().GetComponent<UnityEngine.UI.ScrollRect>().content.anchoredPosition.x);

		// The third trail costs more than the 0 coins left, so the store opens instead.
		Do("click OnButtonClicked 3");
		Assert.Equal("Store", Host.ActiveScene);
		Do("click OnBackButtonClicked");
		Assert.Equal("Customization", Host.ActiveScene);
	}

	static string[] SkinButtons()
	{
		return Find<TailSkinList>().GetComponentsInChildren<TailSkinCell>().Select(c => c.button.GetComponentInChildren<UnityEngine.UI.Text>().text).ToArray();
	}

	[Fact]
	public void ARewardedVideoCreditsFiftyCoinsAndItsBadgeFollowsTheLoads()
	{
		StartLaterRun();
		Die();
		Do("wait 1");
		Assert.Contains("FreeCoins: Free / +50 <sprite=0>", Show());

		// The reward is 50 coins. The badge hides until the next video loads, about a second
		// later.
		Do("click OnRewardedVideoButtonClicked");
		Assert.Equal(50, Player.Coins);
		Assert.DoesNotContain("FreeCoins", Show());
		Do("wait 1.1");
		Assert.Contains("FreeCoins: Free / +50 <sprite=0>", Show());
	}

	[Fact]
	public void BannerAndInterstitialShowWhereTheyBelongAndNotOnceAdFree()
	{
		Player.TutoDisplayed();
		Scenes.Start();
		Do("wait 1");
		Assert.Equal("[Ads] banner shown", Lines("[Ads]").Last());
		Do("click OnCoinsCounterClicked");
		Assert.Equal("[Ads] banner hidden", Lines("[Ads]").Last());
		Do("click OnBackButtonClicked", "click OnPlayButtonClicked");
		Assert.Equal("[Ads] banner hidden", Lines("[Ads]").Last());
		Die();
		Assert.Single(Lines("[Ads] interstitial shown"));
		Assert.Equal("[Ads] banner shown", Lines("[Ads]").Last());

		Do("click OnReplayButtonClicked");
		Die();
		Do("click OnReplayButtonClicked", "click OnPauseButtonClicked", "click OnGameplayButtonClicked");
		Assert.Equal("[Ads] banner hidden", Lines("[Ads]").Last());
		Do("click OnSwipeGameplayButtonClicked");
		Die();
		Assert.Contains("Title: Do you like the game?", Show());
		Assert.Equal(2, Lines("[Ads] interstitial shown").Length);

		Do("click OnClickLater");
		Assert.Equal("[Ads] banner shown", Lines("[Ads]").Last());
		Player.ActivateAdFree();
		Assert.Equal("[Ads] banner hidden", Lines("[Ads]").Last());
		// The log is cleared so that the last check only sees what came after ad-free was switched
		// on.
		Printed.GetStringBuilder().Clear();
		Do("click OnReplayButtonClicked");
		Die();
		Do("wait 1");
		Assert.DoesNotContain("[Ads]", Printed.ToString());
	}

	[Fact]
	public void AnAchievementIsSentUntilThePlatformConfirmsItThenNeverAgain()
	{
		StartLaterRun();
		// After Reset the player is not signed in, so reaching 5 points must not yet record the
		// achievement.
		Social.Reset();
		Play(() => Score == 5);
		Assert.False(Player.HaveUnlockAchievement("ACHIEVEMENT_ID_5_POINTS"));

		// Once signed in, the next score sends the achievement once at 100% and records it.
		Social.localUser.Authenticate(signedIn => { });
		Play(() => Score == 7);
		Assert.True(Player.HaveUnlockAchievement("ACHIEVEMENT_ID_5_POINTS"));
		Assert.Equal(new[] { "[Social] achievement ACHIEVEMENT_ID_5_POINTS at 100%" }, Lines("[Social] achievement"));
	}

	[Fact]
	public void TheRunIsRecordedAndItsEndSentToAnalytics()
	{
		StartLaterRun();
		Do("click OnPauseButtonClicked", "click OnResumeButtonClicked");
		Play(() => Score == 1);
		Die();

		// Pause and resume during the run show in the recording, and the metadata is written after
		// it stops.
		Assert.Equal(new[] { "[Everyplay] recording started", "[Everyplay] recording paused", "[Everyplay] recording resumed", "[Everyplay] recording stopped",
			"[Everyplay] metadata score = 1", "[Everyplay] metadata coins = 0", "[Everyplay] metadata diamonds = 0", "[Everyplay] metadata new_record = True", "[Everyplay] metadata best_record = 1" },
			Lines("[Everyplay]"));
		Assert.Contains("[Analytics] gameOver points=1, coins=0, gameTime=", Printed.ToString());
		Do("click OnShareButtonClicked");
		Assert.Contains("[Analytics] share isNewRecord=True, points=1", Printed.ToString());
	}

	[Fact]
	public void AGoodRunRaisesTheStepTheNextRunStartsAt()
	{
		Player.TrickDisplayed(Tricks.Loop);
		StartLaterRun();
		// Step 0 starts at 3.2. After a 5-point run the step is 1, and the next run starts at
		// -(3.2 + 5 × 0.015) = -3.275.
		Assert.Equal(-3.2f, Find<RowComponent>().GetComponent<Rigidbody2D>().velocity.y, 4);
		Play(() => Score == 5);
		Die();
		Assert.Equal(1, Player.GetInitialLevelStep());

		Do("click OnReplayButtonClicked");
		Assert.Equal(-(3.2f + 5 * 0.015f), Find<RowComponent>().GetComponent<Rigidbody2D>().velocity.y, 4);
	}

	[Fact]
	public void ALinkClickedInATextPicIsLogged()
	{
		GameObject text = new GameObject("Text", typeof(TextPic), typeof(testHref));
		text.GetComponent<TextPic>().onHrefClick.Invoke("store");
		Assert.Contains("Click on the store", Printed.ToString());
	}

	[Fact]
	public void TheElectricArcJittersBetweenItsEnds()
	{
		StartLaterRun();
		// The prefab is placed 2 units up, away from the rows, and only its arc renderer is
		// checked.
		ElectricArcRenderer arc = Object.Instantiate(Find<RowComponent>().electricBarrierPrefab, new Vector3(0f, 2f, 0f), Quaternion.identity).GetComponentInChildren<ElectricArcRenderer>();
		LineRenderer line = arc.GetComponent<LineRenderer>();
		Do("wait 0.2");
		float x = line.GetPosition(2).x;
		Do("wait 0.2");

		// Six points run from origin to destination. Inner points jitter sideways within ±0.1 and
		// change between frames.
		Assert.Equal(6, line.positionCount);
		Assert.Equal(arc.origin.localPosition, line.GetPosition(0));
		Assert.Equal(arc.destination.localPosition, line.GetPosition(5));
		Assert.InRange(line.GetPosition(2).x, -0.1f, 0.1f);
		Assert.InRange(line.GetPosition(2).y, arc.destination.localPosition.y, arc.origin.localPosition.y);
		Assert.NotEqual(x, line.GetPosition(2).x);
	}

	[Fact]
	public void TheLoaderSpinsClockwise()
	{
		Scenes.Start();
		Do("click OnCoinsCounterClicked", "click OnProductPack4Clicked");
		LoaderOverlay loader = Find<LoaderOverlay>();
		float angle = loader.icon.transform.localEulerAngles.z;
		Do("wait 0.5");
		// Clockwise means the z angle falls by spinSpeed per second, here spinSpeed × 0.5 after
		// half a second.
		Assert.Equal(angle - loader.spinSpeed * 0.5f, loader.icon.transform.localEulerAngles.z, 1);
	}

	[Fact]
	public void TheShareImageTakesTheRankColourOfItsScoreAndItsTexts()
	{
		Player.TrickDisplayed(Tricks.Loop);
		StartLaterRun();
		Play(() => Score == 10);
		Die();
		Do("click OnShareButtonClicked", "wait 0.1");
		ShareImageComponent share = Find<ShareImageComponent>();

		Assert.Equal(LastScore.ToString(), share.scoreText.text);
		Assert.Equal(RankColorSet.Pink.GetPrimaryColor(), share.GetComponent<SpriteRenderer>().color);
		Assert.Equal("My score", share.myScoreText.text);
		Assert.Equal("Download it now", share.downloadText.text);
		Assert.NotNull(share.badgeAndroid.sprite);
	}

	[Fact]
	public void TheSpeedEmitterSitsAboveTheScreenAcrossItsWidth()
	{
		StartLaterRun();
		SpeedRenderer speed = Find<SpeedRenderer>();
		Assert.Equal(6f, speed.transform.position.y);
		// The radius spans the width: 5 × 1080 / 1920 = 2.8125.
		Assert.Equal(5f * 1080f / 1920f, speed.GetComponent<ParticleSystem>().shape.radius, 4);
	}
}
