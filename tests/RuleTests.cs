/*
 * xUnit tests that pin down the game's rules by driving its real classes: row generation, spacing,
 * shape pools, rank colours, symbol matching, the level plan, scoring, coins, skins, swipes and
 * the store. Each class derives from GameTest and works through the unqualified Player and Host
 * members and the shared singletons. State such as the record, coins or the initial step is set
 * inside each test before it is read. Host.Frame advances the store between calls, and
 * Host.SetTouches feeds touches to the gesture detector.
 */
using System.Collections.Generic;
using System.Linq;
using ColorShape;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The rules the jobs rest on: rows, shapes, colours, symbols and the level plan.
/// </summary>
public class LevelRuleTests : GameTest
{
	/// <summary>
	/// Returns the sorted lanes of gates whose symbol matches the row's hero symbol, or an empty
	/// array when none does.
	/// </summary>
	static int[] PassableLanes(GatesRow row)
	{
		return row.LevelElements.OfType<Gate>().Where(g => g.Symbol.Match(row.HeroSymbol)).Select(g => g.PathPosition).OrderBy(p => p).ToArray();
	}

	[Fact]
	public void EveryGatesRowFillsTheThreeLanesWithAGateTheHeroCanPass()
	{
		// Tests that expect ordinary rows call this first; the tutorial-row test below does not.
		Player.TutoDisplayed();
		// Six steps by forty numbers (2, 5, …, 119) gives 240 generated rows.
		for (int step = 0; step <= 5; step++)
		{
			for (int number = 2; number < 120; number += 3)
			{
				GatesRow row = new GatesRow(step, number, false, 1);
				// Equality with {0, 1, 2} after sorting means exactly three gates, one per lane.
				Assert.Equal(new[] { 0, 1, 2 }, row.LevelElements.OfType<Gate>().Select(g => g.PathPosition).OrderBy(p => p));
				Assert.NotEmpty(PassableLanes(row));
			}
		}
	}

	[Fact]
	public void TheTutorialRowsHaveOnePassableLaneWhereTheHintsPoint()
	{
		// The last argument equals the row number, so rows 1 to 5 are built; each must have one
		// passable lane, following 0, 1, 2, 1, 0.
		int[][] lanes = Enumerable.Range(1, 5).Select(number => PassableLanes(new GatesRow(4, number, false, number))).ToArray();

		Assert.Equal(new[] { new[] { 0 }, new[] { 1 }, new[] { 2 }, new[] { 1 }, new[] { 0 } }, lanes);
		Assert.Equal(3f, new GatesRow(4, 1, false, 1).Distance);
	}

	[Theory]
	[InlineData(3, 9, 7.5f, 7.5f)]
	[InlineData(4, 3, 7.5f, 7.5f)]
	[InlineData(4, 4, 7f, 7.5f)]
	[InlineData(5, 3, 6.5f, 7f)]
	[InlineData(5, 4, 6f, 6.5f)]
	[InlineData(6, 1, 5.5f, 6f)]
	[InlineData(6, 4, 5f, 5.5f)]
	[InlineData(6, 5, 4.5f, 5f)]
	[InlineData(7, 2, 4f, 4.5f)]
	[InlineData(7, 3, 3.5f, 4f)]
	[InlineData(12, 1, 2.5f, 4f)]
	public void RowSpacingNarrowsWithTheStep(int step, int numberInStep, float min, float max)
	{
		// Later rows in a step and later steps give narrower spacing: step 4 row 3 stays at 7.5,
		// while step 6 row 5 falls to 4.5 to 5.
		Assert.InRange(Row.GetDistance(step, 10, numberInStep), min, max);
	}

	[Fact]
	public void AGatesRowAfterALootRowTakesHalfTheSpacing()
	{
		Player.TutoDisplayed();
		// With the third argument true the expected 3.75 is half of 7.5, the widest spacing in the
		// table above.
		Assert.Equal(3.75f, new GatesRow(2, 8, true, 3).Distance);
	}

	[Fact]
	public void ShapePoolsGrowEveryFiveRowsUpToEveryShape()
	{
		// Negative and mid-interval rows are included: -4 and 9 both get the base four shapes, and
		// 99 still gets fifteen until 100 adds the sixteenth.
		int[] rows = { -4, 9, 10, 15, 20, 25, 27, 30, 35, 40, 45, 50, 99, 100 };
		List<Shape>[] pools = rows.Select(Shapes.PlayableShapes).ToArray();

		Assert.Equal(new[] { 4, 4, 6, 8, 9, 10, 10, 11, 12, 13, 14, 15, 15, 16 }, pools.Select(p => p.Count));
		Assert.Equal(new[] { Shape.Circle, Shape.Trigon, Shape.Tetragon, Shape.Hexagon }, pools[0]);
		// xUnit's Subset checks that the second set lies within the first, so each pool keeps
		// every shape of the one before it.
		for (int i = 1; i < pools.Length; i++)
			Assert.Subset(new HashSet<Shape>(pools[i]), new HashSet<Shape>(pools[i - 1]));
	}

	[Fact]
	public void TheRankColourMovesEveryTenPointsAndWrapsAfterNine()
	{
		Assert.Equal(RankColorSet.Purple, Colors.GetRankColor(0));
		Assert.Equal(RankColorSet.Purple, Colors.GetRankColor(9));
		Assert.Equal(RankColorSet.Pink, Colors.GetRankColor(10));
		// 85 points is band 8 and gives orange, and 90 (band 9) wraps back to purple; negative
		// points also give purple.
		Assert.Equal(RankColorSet.Orange, Colors.GetRankColor(85));
		Assert.Equal(RankColorSet.Purple, Colors.GetRankColor(90));
		Assert.Equal(RankColorSet.Pink, Colors.GetRankColor(100));
		Assert.Equal(RankColorSet.Purple, Colors.GetRankColor(-5));
	}

	[Fact]
	public void AGateIsPassedOnShapeOrColourAndAnyOtherKillsTheHero()
	{
		// A match needs a shared shape or a shared colour; sharing neither fails.
		Symbol redCircle = new Symbol(Shape.Circle, ColorSet.Red);
		Assert.True(redCircle.Match(new Symbol(Shape.Circle, ColorSet.Blue)));
		Assert.True(redCircle.Match(new Symbol(Shape.Heart, ColorSet.Red)));
		Assert.False(redCircle.Match(new Symbol(Shape.Heart, ColorSet.Blue)));

		Hero hero = new Hero();
		// A hero with no symbol set fails the gate without dying; only a failed check after the
		// symbol is set marks it dead.
		Assert.False(hero.CanPassGate(new Gate(redCircle, 0)));
		Assert.False(hero.IsDead);
		hero.Symbol = redCircle;
		Assert.True(hero.CanPassGate(new Gate(new Symbol(Shape.Circle, ColorSet.Green), 0)));
		Assert.False(hero.IsDead);
		Assert.False(hero.CanPassGate(new Gate(new Symbol(Shape.Cross, ColorSet.Green), 0)));
		Assert.True(hero.IsDead);
	}

	[Fact]
	public void LootRowsComeOnlyAfterTheFifthGatesRowWithOneLootEach()
	{
		Player.TutoDisplayed();
		Level level = new Level(false);
		List<Row> rows = Enumerable.Range(0, 80).Select(i => level.GetRow()).ToList();

		// The first six rows are all gates rows, so no loot appears before the fifth gates row has
		// passed.
		Assert.All(rows.Take(6), row => Assert.IsType<GatesRow>(row));
		List<Row> lootRows = rows.Where(row => !(row is GatesRow)).ToList();
		Assert.NotEmpty(lootRows);
		// Each non-gates row holds exactly one non-null element, and it is a Loot.
		Assert.All(lootRows, row => Assert.Single(row.LevelElements.Where(e => e != null), e => e is Loot));
		Assert.All(lootRows, row => Assert.IsType<GatesRow>(rows[rows.IndexOf(row) + 1]));
	}

	[Fact]
	public void TheTutorialStartsAtStepZeroWhateverTheInitialStep()
	{
		Player.IncreaseInitialLevelStep(10);
		// Even after the initial step is raised, a tutorial level starts at speed 3.2, checked to
		// four decimals.
		Assert.Equal(3.2f, new Level(true).Speed, 4);
	}
}

/// <summary>
/// The player's kept state and the score of a run.
/// </summary>
public class PlayerRuleTests : GameTest
{
	[Fact]
	public void AScoreCountsLootCoinsAndBeatsTheRecordOnlyAbove()
	{
		Player.Record = 10;
		List<Loot> loots = new List<Loot> { new Loot(Loot.LootType.Coin, 0), new Loot(Loot.LootType.Diamond, 1), new Loot(Loot.LootType.Coin, 2) };

		GameScore score = GameScoreComputer.Compute(10, loots, Player);
		// Two coin loots earn 1 each and one diamond earns 10, so 2 + 10 = 12 coins.
		Assert.Equal(new[] { 2, 1, 2, 10, 12 }, new[] { score.CountCoinLoots, score.CountDiamondLoots, score.EarnedCoinsForCoinLoots, score.EarnedCoinsForDiamondLoots, score.EarnedCoins });
		// A score equal to the record of 10 is not a new record.
		Assert.False(score.IsNewRecord);
		Assert.Equal(10, score.BestRecord);

		score = GameScoreComputer.Compute(11, new List<Loot>(), Player);
		Assert.True(score.IsNewRecord);
		Assert.Equal(11, score.BestRecord);
		// Beating the record also writes it back to the player.
		Assert.Equal(11, Player.Record);
	}

	[Fact]
	public void CreditedCoinsAreAnnouncedAndFiftyIsAnAchievement()
	{
		Social.localUser.Authenticate(success => { });
		int announced = -1;
		// The listener keeps the latest value; 30 and then 50 show the event carries the running
		// total, not the amount credited.
		PlayerManager.CoinsEvent listener = coins => announced = coins;
		PlayerManager.OnCoinsChanged += listener;
		Player.CreditCoins(30);
		Assert.Equal(30, announced);
		Assert.False(Player.HaveUnlockAchievement("ACHIEVEMENT_ID_50_COINS"));
		Player.CreditCoins(20);
		// Removed so the static event holds no listener after the test.
		PlayerManager.OnCoinsChanged -= listener;

		Assert.Equal(50, announced);
		Assert.True(Player.HaveUnlockAchievement("ACHIEVEMENT_ID_50_COINS"));
	}

	[Fact]
	public void ASkinIsNotBoughtWithTooFewCoins()
	{
		Scenes.Start();
		TailSkin comet = TailSkinProvider.Shared.GetSkin("comet");
		Player.CreditCoins(99);

		// 99 coins are not enough: the call fails, leaves the coins unchanged and keeps the skin
		// locked.
		Assert.False(Player.UnlockTailSkin(comet));
		Assert.Equal(99, Player.Coins);
		Assert.False(comet.IsUnlocked());
	}

	[Fact]
	public void TheInitialStepRisesOneStepARunAndStopsAtThree()
	{
		// Each call feeds one run's points and reads the step: 4 and 9 add nothing, 5 and 10 add
		// one step each, and 30 or 100 reach the cap of 3.
		int[] steps = new[] { 4, 5, 9, 10, 30, 100, 100 }.Select(points =>
		{
			Player.IncreaseInitialLevelStep(points);
			return Player.GetInitialLevelStep();
		}).ToArray();

		Assert.Equal(new[] { 0, 1, 1, 2, 3, 3, 3 }, steps);
	}
}

/// <summary>
/// Swipes read from the touches, and the store.
/// </summary>
public class InputAndStoreRuleTests : GameTest
{
	/// <summary>
	/// Feeds one touch at height 900 for the given finger, runs detection and reports Left, Right
	/// or None.
	/// </summary>
	static SwipeDirection Detect(TouchPhase phase, float x, int finger = 0)
	{
		Host.SetTouches(new Touch { fingerId = finger, phase = phase, position = new Vector2(x, 900f) });
		GestureDetector.sharedInstance.DetectSwipeUsingTouchInputOptimize();
		return GestureDetector.sharedInstance.IsSwiping(SwipeDirection.Left) ? SwipeDirection.Left
			: GestureDetector.sharedInstance.IsSwiping(SwipeDirection.Right) ? SwipeDirection.Right : SwipeDirection.None;
	}

	[Fact]
	public void AFingerMovedFarEnoughSidewaysIsOneSwipeWhileItIsDown()
	{
		Assert.Equal(SwipeDirection.None, Detect(TouchPhase.Began, 600f));
		// An 80-pixel move is not enough; 120 pixels to the left counts as a swipe.
		Assert.Equal(SwipeDirection.None, Detect(TouchPhase.Moved, 520f));
		Assert.Equal(SwipeDirection.Left, Detect(TouchPhase.Moved, 480f));
		// Further movement of the same finger gives no second swipe while it is still down.
		Assert.Equal(SwipeDirection.None, Detect(TouchPhase.Moved, 100f));
		Assert.Equal(SwipeDirection.None, Detect(TouchPhase.Ended, 100f));

		Assert.Equal(SwipeDirection.None, Detect(TouchPhase.Began, 100f, 1));
		// A 200-pixel shift to the right counts even in the Stationary phase.
		Assert.Equal(SwipeDirection.Right, Detect(TouchPhase.Stationary, 300f, 1));
		Assert.Equal(SwipeDirection.None, Detect(TouchPhase.Ended, 300f, 1));

		Assert.Equal(SwipeDirection.None, Detect(TouchPhase.Began, 100f, 2));
		// A 50-pixel move that ends is not a swipe.
		Assert.Equal(SwipeDirection.None, Detect(TouchPhase.Ended, 150f, 2));
	}

	[Fact]
	public void APurchaseStartsOnlyOnceTheStoreIsReadyAndForAKnownProduct()
	{
		// Before the first frame the store is not ready, so even a known product is refused.
		Assert.False(StoreManager.Shared.Purchase("io.teltavio.colorshape.products.coins.pack.1"));
		Host.Frame();
		Assert.False(StoreManager.Shared.Purchase("no.such.product"));
	}

	[Fact]
	public void APaidPurchaseWhoseReceiptCannotBeCheckedCreditsNothing()
	{
		bool answered = false;
		StoreManager.Shared.OnProductPurchaseSucceed += product => answered = true;
		Host.Frame();
		// The paid answer carries a receipt with an empty payload, which the store cannot check;
		// the purchase still reports back within 60 frames.
		UnityPurchasing.AnswerPaid("{\"Store\":\"GooglePlay\",\"Payload\":\"{}\"}");

		StoreManager.Shared.Purchase("io.teltavio.colorshape.products.coins.pack.4");
		for (int frame = 0; frame < 60; frame++)
			Host.Frame();

		Assert.True(answered);
		Assert.Equal(0, Player.Coins);
		Assert.False(Player.IsAdFree);
	}

	[Fact]
	public void TransactionsAreRestoredOnlyOnApplePlatforms()
	{
		Host.Frame();
		bool? restored = null;
		StoreManager.Shared.RestoreTransactions(succeed => restored = succeed);
		// False rather than null shows the callback ran at once, reporting failure.
		Assert.False(restored);
	}
}
