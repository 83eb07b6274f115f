// The start does Unity's part: it builds the scenes and prefabs that Unity would load, with blank
// placeholder art, the buttons wired to their handlers, the animation events the scripts rely on
// and the hero before the level.
using System;
using System.Linq;
using ColorShape;
using ColorShape.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Scenes keeps static state that Register, BuildPrefabs and the scene builders share. The prefabs
/// that BuildPrefabs makes once are kept in the m-fields and handed to a scene builder each time
/// that scene is built. Start must run Register before any scene loads, because the builders read
/// those fields and look up the assets that Register adds.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Lane x positions from left to right. BuildGame makes one path per entry and places the hero
	/// on index 1, the middle lane at x 0, so the lanes sit 1.8 units apart on either side of it.
	/// </summary>
	static readonly float[] laneX = { -1.8f, 0f, 1.8f };
	/// <summary>
	/// Names of the trail prefabs. The index sets each trail's particle hue in Register: i / 3
	/// gives Default hue 0 (red), Comet 1/3 (green) and Rainbow 2/3 (blue). Commands.Trail tells
	/// the hero's trail apart by that start colour alone, so every name here needs a colour no
	/// other name has.
	/// </summary>
	internal static readonly string[] trails = { "Default", "Comet", "Rainbow" };
	/// <summary>
	/// The y of the hero and of every path line in Game. It is 6 units above the Level object,
	/// since -3 - (-9) = 6.
	/// </summary>
	const float heroY = -3f;

	/// <summary>
	/// Set once by BuildPrefabs and never rebuilt, so every scene built later holds these same
	/// objects.
	/// </summary>
	static LoaderOverlay mLoader;
	static GameObject mRow, mHint, mSwipeHint, mShareImage, mCell;
	static PausePopupComponent mPausePopup;
	static RatingPopupComponent mRatingPopup;
	static FiveStarsPopupComponent mFiveStarsPopup;
	static ContactPopupComponent mContactPopup;
	static AudioClip mClick;
	/// <summary>
	/// MakeScene overwrites this on every scene build, so it holds the event system of the scene
	/// built last. BuildStore reads it right after its own MakeScene call, which is why the Store
	/// gets its own event system and not one from an earlier scene.
	/// </summary>
	static EventSystem mEventSystem;

	/// <summary>
	/// Registers the scenes and assets, opens Home and runs it to its first frame.
	/// </summary>
	public static void Start()
	{
		// Registration comes before LoadScene because the Home builder and the assets that its
		// scripts look up must already be registered.
		Register();
		SceneManager.LoadScene("Home");
		// Two frames let Home start and play its first animations before the first command reads
		// it, the same wait Commands.Execute adds after a camera change.
		Host.Frame();
		Host.Frame();
	}

	static void Register()
	{
		// One click clip, made here and reused as clickFx by every scene and by the Customization
		// skin list.
		mClick = Clip("click");
		// Each bundle holds one blank sprite per enum name, with the name as its id, so a lookup
		// by any value of that enum finds a sprite. Shapes and ShapeShadows are built from the
		// same names but are separate bundles.
		Host.RegisterAsset("Sprites/Shapes", Bundle(Enum.GetNames(typeof(Shape))));
		Host.RegisterAsset("Sprites/ShapeShadows", Bundle(Enum.GetNames(typeof(Shape))));
		Host.RegisterAsset("Sprites/Loots", Bundle(Enum.GetNames(typeof(Loot.LootType))));
		Host.RegisterAsset("Sprites/Icons", Bundle(Enum.GetNames(typeof(CircleButton.Icon))));
		Host.RegisterAsset("Sprites/Counters", Bundle(Enum.GetNames(typeof(Counter.Type))));
		Host.RegisterAsset("Share/ov_appstore_badge_en", Blank("ov_appstore_badge_en"));
		Host.RegisterAsset("Share/ov_playstore_badge_en", Blank("ov_playstore_badge_en"));
		// Each trail prefab gets a different particle start colour, which is how Commands.Trail
		// identifies it later.
		for (int i = 0; i < trails.Length; i++)
		{
			GameObject trail = Host.Prefab(trails[i], typeof(TrailSkinRenderer));
			// MainModule is a struct, but its setters write through to the particle system, so
			// setting startColor on this copy changes the prefab itself.
			ParticleSystem.MainModule particles = trail.GetComponent<ParticleSystem>().main;
			particles.startColor = Color.HSVToRGB(i / 3f, 1f, 1f);
			Host.RegisterAsset("Trails/" + trails[i], trail);
		}
		// Viewer with no parent builds a standalone prefab through Host.Prefab, registered under
		// its resource path.
		Host.RegisterAsset("ExampleViewers/LoopSwipe", Viewer("LoopSwipe", null, typeof(SwipeExampleViewer)));
		Host.RegisterAsset("ExampleViewers/LoopTouch", Viewer("LoopTouch", null, typeof(TapExampleViewer)));
		// Prefabs are built here, before any scene can load, because BuildHome, BuildGame and the
		// other builders read the fields that BuildPrefabs fills.
		BuildPrefabs();

		// Each name maps to the builder that runs when that scene loads. These names must match
		// the ones passed to SceneManager.LoadScene, "Home" in Start included.
		Host.RegisterScene("Home", BuildHome);
		Host.RegisterScene("Gameplay", BuildGameplay);
		Host.RegisterScene("Game", BuildGame);
		Host.RegisterScene("GameOver", BuildGameOver);
		Host.RegisterScene("Tricks", BuildTricks);
		Host.RegisterScene("Store", BuildStore);
		Host.RegisterScene("Customization", BuildCustomization);
	}

	#region Helpers

	/// <summary>
	/// A new object under the parent (none: the top of the scene) with these components.
	/// </summary>
	static GameObject Make(string name, Transform parent, params Type[] components)
	{
		// The RectTransform, if listed, is passed to the constructor so the object has it from
		// creation. Every other component is added afterwards, in the order listed.
		GameObject go = new GameObject(name, components.Where(t => t == typeof(RectTransform)).ToArray());
		// With worldPositionStays false, the local position, rotation and scale stay as they are
		// and are not changed to keep the world pose. A null parent leaves the object at the top
		// of the active scene.
		go.transform.SetParent(parent, false);
		foreach (Type type in components.Where(t => t != typeof(RectTransform)))
			go.AddComponent(type);
		return go;
	}

	/// <summary>
	/// Shorthand for an object with a single listed component, returning that component.
	/// </summary>
	static T Make<T>(string name, Transform parent) where T : Component
	{
		return Make(name, parent, typeof(T)).GetComponent<T>();
	}

	static Sprite Blank(string name, int width = 100, int height = 100)
	{
		// The rect covers the whole texture, the pivot is the bottom-left corner, and 100 pixels
		// per unit makes the default 100×100 sprite one world unit wide.
		return Sprite.Create(new Texture2D(width, height) { name = name }, new Rect(0, 0, width, height), Vector2.zero, 100f);
	}

	static SpriteBundle Bundle(string[] ids)
	{
		// A ScriptableObject has to be made with CreateInstance, not with new.
		SpriteBundle bundle = ScriptableObject.CreateInstance<SpriteBundle>();
		bundle.spriteRefs = ids.Select(id => new SpriteReference { id = id, sprite = Blank(id) }).ToArray();
		return bundle;
	}

	static AudioClip Clip(string name)
	{
		// One sample, one channel, 44100 Hz, not streamed: the smallest clip, so audio fields are
		// never null.
		return AudioClip.Create(name, 1, 1, 44100, false);
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		Text label = Make<Text>(name, parent);
		label.text = text;
		return label;
	}

	static Counter MakeCounter(string name, Transform parent, Counter.Type type)
	{
		// The count is shown by a child TextMeshProUGUI named like the counter, and it starts at
		// "0" until the scene's scripts update it.
		Counter counter = Make(name, parent, typeof(Image), typeof(HorizontalLayoutGroup), typeof(Counter)).GetComponent<Counter>();
		counter.type = type;
		counter.countText = Make<TextMeshProUGUI>(name, counter.transform);
		counter.countText.text = "0";
		return counter;
	}

	/// <summary>
	/// Wires the button's click to the handler, as the scene file does.
	/// </summary>
	static Button Wire(Button button, UnityAction handler)
	{
		// Returns the same button, so a call can be written straight into a field assignment, as
		// MakeButton and MakeGameplayButton do.
		button.onClick.AddListener(handler);
		return button;
	}

	static Button MakeButton(string name, Transform parent, UnityAction handler)
	{
		return Wire(Make(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>(), handler);
	}

	static CircleButton MakeCircleButton(string name, Transform parent, CircleButton.Icon icon, UnityAction handler)
	{
		// The icon is drawn by a child Image named Icon, apart from the Image the button itself
		// carries.
		CircleButton button = Make(name, parent, typeof(Button), typeof(Image), typeof(CircleButton)).GetComponent<CircleButton>();
		button.icon = icon;
		button.iconImage = Make<Image>("Icon", button.transform);
		Wire(button.GetComponent<Button>(), handler);
		return button;
	}

	static StaticScenery MakeScenery()
	{
		// The renderers array holds a single SpriteRenderer added to the scenery object itself.
		StaticScenery scenery = Make<StaticScenery>("Scenery", null);
		scenery.renderers = new[] { scenery.gameObject.AddComponent<SpriteRenderer>() };
		return scenery;
	}

	/// <summary>
	/// The camera, the event system and a canvas, which every scene has.
	/// </summary>
	static Canvas MakeScene()
	{
		// Each scene makes its own camera tagged MainCamera, so Camera.main changes on every scene
		// load. Commands.Execute relies on that change to spot a new scene and run its two extra
		// frames.
		GameObject camera = Make("Main Camera", null, typeof(Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -10f);
		mEventSystem = Make<EventSystem>("EventSystem", null);
		// The canvas is returned so that each builder can parent its UI to it.
		return Make<Canvas>("Canvas", null);
	}

	/// <summary>
	/// A hand and its halo that show a control; a prefab when there is no parent.
	/// </summary>
	static ExampleViewer Viewer(string name, Transform parent, Type type)
	{
		// With no parent the viewer is a prefab, as Register uses it. With a parent it becomes a
		// child object in the scene being built.
		GameObject go = parent == null ? Host.Prefab(name, typeof(RectTransform), type) : Make(name, parent, typeof(RectTransform), type);
		Image hand = Make<Image>("Hand", go.transform);
		Image halo = Make<Image>("Halo", go.transform);
		// Only the two viewer types are handled: any object without a SwipeExampleViewer takes the
		// tap branch and has its tap fields set.
		SwipeExampleViewer swipe = go.GetComponent<SwipeExampleViewer>();
		TapExampleViewer tap = go.GetComponent<TapExampleViewer>();
		if (swipe != null)
		{
			swipe.handImage = hand;
			swipe.swipeHaloImage = halo;
		}
		else
		{
			tap.handImage = hand;
			tap.tapHaloImage = halo;
		}
		// Returned as ExampleViewer, the type that GameplayButton.exampleViewer holds and the type
		// the swipe hint's viewers are read through.
		return go.GetComponent<ExampleViewer>();
	}

	static T Popup<T>(string name, string title) where T : Component
	{
		// A popup is a prefab with the popup component and a child Text named Title. BuildPrefabs
		// then adds its buttons.
		GameObject popup = Host.Prefab(name, typeof(RectTransform), typeof(T));
		Label("Title", popup.transform, title);
		return popup.GetComponent<T>();
	}

	static SpriteRenderer Nozzle(string name, Transform parent, float y)
	{
		// A 100×50 sprite at a vertical offset. Hole and Barrier each get one nozzle at +0.75 and
		// one at -0.75.
		SpriteRenderer nozzle = Make<SpriteRenderer>(name, parent);
		nozzle.sprite = Blank(name, 100, 50);
		nozzle.transform.localPosition = new Vector3(0f, y);
		return nozzle;
	}

	static PolygonCollider2D[] ShapeColliders(GameObject go)
	{
		// One disabled PolygonCollider2D per Shape value, in Enum.GetValues order, so an array
		// index matches the shape at that position in the enum. The gate and the hero both get
		// arrays of this length, and none of them collides until it is enabled.
		return Enum.GetValues(typeof(Shape)).Cast<Shape>().Select(shape =>
		{
			PolygonCollider2D collider = go.AddComponent<PolygonCollider2D>();
			collider.enabled = false;
			return collider;
		}).ToArray();
	}

	#endregion

	#region Prefabs

	static void BuildPrefabs()
	{
		mLoader = Host.Prefab("Loader", typeof(RectTransform), typeof(LoaderOverlay)).GetComponent<LoaderOverlay>();
		mLoader.label = Label("Message", mLoader.transform, "Loading");
		mLoader.icon = Make<Image>("Spinner", mLoader.transform);
		mLoader.spinSpeed = 360f;

		// The gate carries a symbol renderer and a shadow renderer as children, and one collider
		// per shape on itself.
		GameObject gate = Host.Prefab("Gate", typeof(Animator), typeof(GateComponent));
		GateComponent gateComponent = gate.GetComponent<GateComponent>();
		gateComponent.symbolRenderer = Make<SymbolRenderer>("Symbol", gate.transform);
		gateComponent.shadowRenderer = Make<SpriteRenderer>("Shadow", gate.transform);
		gateComponent.colliders = ShapeColliders(gate);

		GameObject loot = Host.Prefab("Loot", typeof(Animator), typeof(BoxCollider2D), typeof(LootComponent));
		loot.GetComponent<LootComponent>().iconRenderer = Make<SpriteRenderer>("Icon", loot.transform);

		GameObject hole = Host.Prefab("Hole", typeof(BoxCollider2D), typeof(HoleComponent));
		HoleComponent holeComponent = hole.GetComponent<HoleComponent>();
		holeComponent.upNozzle = Nozzle("UpNozzle", hole.transform, 0.75f).gameObject;
		holeComponent.downNozzle = Nozzle("DownNozzle", hole.transform, -0.75f).gameObject;
		holeComponent.mask = Make<SpriteRenderer>("Mask", hole.transform).gameObject;

		GameObject barrier = Host.Prefab("Barrier", typeof(BoxCollider2D), typeof(ElectricBarrierComponent));
		ElectricBarrierComponent barrierComponent = barrier.GetComponent<ElectricBarrierComponent>();
		barrierComponent.upNozzle = Nozzle("UpNozzle", barrier.transform, 0.75f).gameObject;
		barrierComponent.downNozzle = Nozzle("DownNozzle", barrier.transform, -0.75f).gameObject;
		ElectricArcRenderer arc = Make<ElectricArcRenderer>("Arc", barrier.transform);
		// The arc's origin and destination are empty child transforms under the arc object.
		arc.origin = Make("Origin", arc.transform).transform;
		arc.destination = Make("Destination", arc.transform).transform;
		arc.numberOfMovingPoints = 4;
		arc.minXAmplitude = -0.1f;
		arc.maxXAmplitude = 0.1f;
		arc.updatesPerSecond = 10f;
		barrierComponent.arcRenderer = arc;

		// Only Row is kept in a field. The gate, loot, hole and barrier prefabs are reached
		// through it. The collider is 6 wide, so it spans x from -3 to 3 and covers the outer
		// lanes at ±1.8 with 1.2 to spare.
		mRow = Host.Prefab("Row", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(RowComponent));
		mRow.GetComponent<BoxCollider2D>().size = new Vector2(6f, 0.2f);
		RowComponent row = mRow.GetComponent<RowComponent>();
		row.gatePrefab = gate;
		row.lootPrefab = loot;
		row.holePrefab = hole;
		row.electricBarrierPrefab = barrier;

		// The hint prefab registers DestroyGameObject as the event of its DisplayOutro animation.
		mHint = Host.Prefab("Hint", typeof(Animator), typeof(Rigidbody2D), typeof(TutorialFeedback));
		mHint.GetComponent<Animator>().AddEvent("DisplayOutro", "DestroyGameObject");
		// The hint text is a world-space TextMeshPro, not on a canvas. Commands.Show lists it only
		// while its y lies within the camera's orthographic size.
		mHint.GetComponent<TutorialFeedback>().label = Make<TextMeshPro>("Hint", mHint.transform);

		mSwipeHint = Host.Prefab("SwipeHint", typeof(RectTransform), typeof(TutorialSwipeComponent));
		TutorialSwipeComponent swipe = mSwipeHint.GetComponent<TutorialSwipeComponent>();
		// A parent is given here, so both swipe viewers are children of the hint, not prefabs of
		// their own.
		swipe.swipeLeftViewer = Viewer("SwipeLeft", mSwipeHint.transform, typeof(SwipeExampleViewer)).gameObject;
		swipe.swipeRightViewer = Viewer("SwipeRight", mSwipeHint.transform, typeof(SwipeExampleViewer)).gameObject;
		swipe.swipeText = Label("SwipeHint", mSwipeHint.transform);

		// Each popup button is wired to its handler. Only Exit and Controls are also kept in
		// fields on the popup.
		mPausePopup = Popup<PausePopupComponent>("PausePopup", "Pause");
		MakeButton("Resume", mPausePopup.transform, mPausePopup.OnResumeButtonClicked);
		mPausePopup.exitButton = MakeButton("Exit", mPausePopup.transform, mPausePopup.OnExitButtonClicked);
		MakeButton("Tutorial", mPausePopup.transform, mPausePopup.OnTutorialButtonClicked);
		mPausePopup.controlsButton = MakeButton("Controls", mPausePopup.transform, mPausePopup.OnGameplayButtonClicked);

		mRatingPopup = Popup<RatingPopupComponent>("RatingPopup", "Do you like the game?");
		// The five star Images come from the star buttons' own Images. Only the first button is
		// kept as a Button as well.
		mRatingPopup.star1Button = MakeButton("Star1", mRatingPopup.transform, mRatingPopup.OnClickStar1);
		mRatingPopup.star1 = mRatingPopup.star1Button.image;
		mRatingPopup.star2 = MakeButton("Star2", mRatingPopup.transform, mRatingPopup.OnClickStar2).image;
		mRatingPopup.star3 = MakeButton("Star3", mRatingPopup.transform, mRatingPopup.OnClickStar3).image;
		mRatingPopup.star4 = MakeButton("Star4", mRatingPopup.transform, mRatingPopup.OnClickStar4).image;
		mRatingPopup.star5 = MakeButton("Star5", mRatingPopup.transform, mRatingPopup.OnClickStar5).image;
		MakeButton("Later", mRatingPopup.transform, mRatingPopup.OnClickLater);
		mFiveStarsPopup = Popup<FiveStarsPopupComponent>("FiveStarsPopup", "Thank you! Rate us on the store?");
		MakeButton("RateOnStore", mFiveStarsPopup.transform, mFiveStarsPopup.OnClickRateOnStore);
		MakeButton("Later", mFiveStarsPopup.transform, mFiveStarsPopup.OnClickLater);
		mContactPopup = Popup<ContactPopupComponent>("ContactPopup", "Tell us what we can do better?");
		MakeButton("Contact", mContactPopup.transform, mContactPopup.OnClickContact);
		MakeButton("Later", mContactPopup.transform, mContactPopup.OnClickLater);

		// A blank 512×512 sprite with both store badges and three text labels as children.
		mShareImage = Host.Prefab("ShareImage", typeof(SpriteRenderer), typeof(ShareImageComponent));
		mShareImage.GetComponent<SpriteRenderer>().sprite = Blank("ShareImage", 512, 512);
		ShareImageComponent share = mShareImage.GetComponent<ShareImageComponent>();
		share.badgeIOS = Make<SpriteRenderer>("BadgeIOS", mShareImage.transform);
		share.badgeAndroid = Make<SpriteRenderer>("BadgeAndroid", mShareImage.transform);
		share.scoreText = Make<TextMeshPro>("ShareScore", mShareImage.transform);
		share.myScoreText = Make<TextMeshPro>("ShareMyScore", mShareImage.transform);
		share.downloadText = Make<TextMeshPro>("ShareDownload", mShareImage.transform);

		// The cell root has its own Button, and a child Button named Button carries the click
		// handler, with a Skin label under it.
		mCell = Host.Prefab("Cell", typeof(RectTransform), typeof(Button), typeof(TailSkinCell));
		TailSkinCell cell = mCell.GetComponent<TailSkinCell>();
		cell.priceLabel = Make<TextMeshProUGUI>("Price", mCell.transform);
		cell.iconImage = Make<Image>("Coin", mCell.transform);
		cell.button = MakeButton("Button", mCell.transform, cell.OnButtonClicked);
		Label("Skin", cell.button.transform);
	}

	#endregion

	#region Scenes

	static void BuildHome()
	{
		Canvas canvas = MakeScene();
		HomeComponent home = Make<HomeComponent>("Home", null);
		home.coinsCounter = MakeCounter("Coins", canvas.transform, Counter.Type.Coins);
		// A Button is added to the coins counter so that tapping the counter calls the home
		// handler.
		Wire(home.coinsCounter.gameObject.AddComponent<Button>(), home.OnCoinsCounterClicked);
		home.recordText = Label("Record", canvas.transform);
		home.priceNoAdText = Label("NoAdsPrice", canvas.transform);
		// Only CustomableHero is listed, yet HeroRenderer and SymbolRenderer are read from the
		// object right after and used directly, so creating it must also bring them.
		home.hero = Make<CustomableHero>("Hero", canvas.transform);
		home.hero.GetComponent<HeroRenderer>().symbolRenderer = home.hero.GetComponent<SymbolRenderer>();
		// The trail is displayed so that Commands.Show can find a TrailSkinRenderer under the hero
		// and name the trail.
		home.hero.GetComponent<HeroRenderer>().displayTrail = true;
		home.hero.box = Make<HighlightBox>("Box", home.hero.transform);
		home.hero.box.cornerRenderers = new[] { Make<SpriteRenderer>("Corner", home.hero.box.transform) };
		home.customizeButton = MakeButton("Customize", canvas.transform, home.OnCustomizeButtonClicked);
		home.playButton = MakeButton("Play", canvas.transform, home.OnPlayButtonClicked);
		home.soundButton = MakeCircleButton("Sound", canvas.transform, CircleButton.Icon.SoundOn, home.OnSoundButtonClicked);
		home.noAdsButton = MakeCircleButton("NoAds", canvas.transform, CircleButton.Icon.NoAds, home.OnNoAdsButtonClicked);
		// The Leaderboard and Achievements buttons are wired but kept in no field.
		MakeCircleButton("Leaderboard", canvas.transform, CircleButton.Icon.Leaderboard, home.OnLeaderboardButtonClicked);
		MakeCircleButton("Achievements", canvas.transform, CircleButton.Icon.Achievements, home.OnAchievementsButtonClicked);
		// The scenery is created at the top of the scene, not under the canvas.
		home.scenery = MakeScenery();
		home.canvas = canvas;
		home.loaderPrefab = mLoader;
		home.clickFx = mClick;
	}

	static void BuildGameplay()
	{
		// The Gameplay builder's UI does not use the canvas: both gameplay buttons are made at the
		// top of the scene.
		MakeScene();
		GameplayComponent gameplay = Make<GameplayComponent>("Gameplay", null);
		gameplay.clickFx = mClick;
		// Each button gets a title, a description and a viewer made under the gameplay object.
		// Only the tap button is kept in a field.
		gameplay.tapButton = MakeGameplayButton("Tap", ColorSet.Green, "Tap a side of the screen to move that way", Viewer("TapExample", gameplay.transform, typeof(TapExampleViewer)), gameplay.OnTapGameplayButtonClicked);
		MakeGameplayButton("Swipe", ColorSet.Pink, "Swipe left or right to move that way", Viewer("SwipeExample", gameplay.transform, typeof(SwipeExampleViewer)), gameplay.OnSwipeGameplayButtonClicked);
	}

	static Button MakeGameplayButton(string title, ColorSet color, string description, ExampleViewer viewer, UnityAction handler)
	{
		GameplayButton button = Make(title + "Button", null, typeof(Image), typeof(Button), typeof(GameplayButton)).GetComponent<GameplayButton>();
		button.color = color;
		button.titleLabel = Label(title + "Title", button.transform, title);
		button.descriptionLabel = Label(title + "Description", button.transform, description);
		button.exampleViewer = viewer;
		return Wire(button.GetComponent<Button>(), handler);
	}

	static void BuildGame()
	{
		Canvas canvas = MakeScene();
		// One LineRenderer per lane at the lane's x and the hero's y. Path0 is the left lane,
		// Path1 the middle and Path2 the right.
		LineRenderer[] paths = laneX.Select((x, i) =>
		{
			LineRenderer path = Make<LineRenderer>("Path" + i, null);
			path.transform.position = new Vector3(x, heroY);
			return path;
		}).ToArray();

		GameObject hero = Make("Hero", null, typeof(Animator), typeof(ParticleSystem), typeof(HeroComponent));
		hero.tag = "Player";
		hero.transform.position = new Vector3(laneX[1], heroY);
		hero.GetComponent<SpriteRenderer>().sprite = Blank("Hero");
		// Animation events: the Change Symbol clip calls DisplaySymbol and the Die clip calls
		// HasDied.
		hero.GetComponent<Animator>().AddEvent("Change Symbol", "DisplaySymbol");
		hero.GetComponent<Animator>().AddEvent("Die", "HasDied");
		// The SpriteRenderer, HeroRenderer and SymbolRenderer read here are not in the list given
		// to Make, so they come with the listed components.
		hero.GetComponent<HeroRenderer>().symbolRenderer = hero.GetComponent<SymbolRenderer>();
		hero.GetComponent<HeroRenderer>().displayTrail = true;
		HeroComponent heroComponent = hero.GetComponent<HeroComponent>();
		heroComponent.colliders = ShapeColliders(hero);
		// Both move sounds share one clip. The two gate-passed sounds below do the same.
		heroComponent.moveFX1 = heroComponent.moveFX2 = Clip("move");
		heroComponent.dieFX = Clip("die");

		LevelComponent level = Make("Level", null, typeof(BoxCollider2D), typeof(LevelComponent)).GetComponent<LevelComponent>();
		// The level sits at y -9, 6 units below the hero. Its 20-wide collider reaches well past
		// the rows, which are 6 wide.
		level.transform.position = new Vector3(0f, -9f);
		level.GetComponent<BoxCollider2D>().size = new Vector2(20f, 1f);
		level.paths = paths.Select(p => p.gameObject).ToArray();
		level.hero = hero;
		level.rowPrefab = mRow;
		level.tutorialPrefab = mHint;
		level.canvas = canvas;
		level.tutoSwipePrefab = mSwipeHint;

		GameComponent game = Make<GameComponent>("Game", null);
		game.paths = paths;
		// Popups get their own canvas, apart from the HUD canvas that holds the score and
		// counters.
		game.popupCanvas = Make<Canvas>("PopupCanvas", null);
		game.scoreText = Make<TextMeshProUGUI>("Score", canvas.transform);
		game.scoreText.text = "0";
		game.coinsCounter = MakeCounter("Coins", canvas.transform, Counter.Type.Coins);
		game.diamondsCounter = MakeCounter("Diamonds", canvas.transform, Counter.Type.Diamond);
		game.pauseButton = MakeButton("Pause", canvas.transform, game.OnPauseButtonClicked);
		game.pausePopupPrefab = mPausePopup;
		game.clickFx = mClick;
		game.gatePassedFX1 = game.gatePassedFX2 = Clip("gate");
		game.coinCollectedFx = Clip("coin");
		game.diamondCollectedFx = Clip("diamond");

		// The speed effect object is created at the top of the scene and kept in no field.
		Make("Speed", null, typeof(ParticleSystem), typeof(SpeedRenderer));
	}

	static void BuildGameOver()
	{
		Canvas canvas = MakeScene();
		GameOverComponent gameOver = Make("GameOver", null, typeof(GeneralSharing), typeof(GameOverComponent)).GetComponent<GameOverComponent>();
		gameOver.coinsCounter = MakeCounter("Coins", canvas.transform, Counter.Type.Coins);
		// As on Home, a Button is added to the coins counter and wired to this scene's handler.
		Wire(gameOver.coinsCounter.gameObject.AddComponent<Button>(), gameOver.OnCoinsCounterClicked);
		gameOver.replayButton = MakeButton("Replay", canvas.transform, gameOver.OnReplayButtonClicked);
		MakeButton("Home", canvas.transform, gameOver.OnHomeButtonClicked);
		gameOver.shareButton = MakeCircleButton("Share", canvas.transform, CircleButton.Icon.Share, gameOver.OnShareButtonClicked);
		gameOver.noAdsButton = MakeCircleButton("NoAds", canvas.transform, CircleButton.Icon.NoAds, gameOver.OnNoAdsButtonClicked);
		MakeCircleButton("Leaderboard", canvas.transform, CircleButton.Icon.Leaderboard, gameOver.OnLeaderboardButtonClicked);
		MakeCircleButton("Achievements", canvas.transform, CircleButton.Icon.Achievements, gameOver.OnAchievementsButtonClicked);

		ScoreViewer score = Make("Score", canvas.transform, typeof(Animator), typeof(ScoreViewer)).GetComponent<ScoreViewer>();
		// ScoreDisplaying calls one method. ScoreDetails calls three methods in the order listed:
		// diamonds, coins, then the general counter.
		score.GetComponent<Animator>().AddEvent("ScoreDisplaying", "OnScoreDisplayingStarted");
		score.GetComponent<Animator>().AddEvent("ScoreDetails", "AddDiamondsToCoins", "AddCoinsToCoins", "UpdateGeneralCoinsCounter");
		score.pointsText = Label("Points", score.transform);
		score.coinsTitleText = Label("CoinsTitle", score.transform, "Coins");
		score.coinsValueText = Label("CoinsValue", score.transform);
		score.recordTitleText = Label("RecordTitle", score.transform);
		score.recordValueText = Label("RecordValue", score.transform);
		score.diamondsDetailsText = Make<TextMeshProUGUI>("DiamondsDetails", score.transform);
		score.coinsDetailsText = Make<TextMeshProUGUI>("CoinsDetails", score.transform);
		score.newRecordFX = Clip("record");
		gameOver.scoreViewer = score;

		gameOver.clickFx = mClick;
		gameOver.canvas = canvas;
		gameOver.loaderPrefab = mLoader;
		gameOver.scenery = MakeScenery();
		gameOver.shareImagePrefab = mShareImage;
		gameOver.priceNoAdText = Label("NoAdsPrice", canvas.transform);
		gameOver.popupCanvas = Make<Canvas>("PopupCanvas", null);
		gameOver.ratingPopupPrefab = mRatingPopup;
		gameOver.fiveStarsPopupPrefab = mFiveStarsPopup;
		gameOver.contactPopupPrefab = mContactPopup;

		// The rewarded video button carries its own Button, wired to its own handler, with a
		// reward text and a badge image as children.
		RewardedVideoButton video = Make("FreeCoins", canvas.transform, typeof(Image), typeof(Button), typeof(RewardedVideoButton)).GetComponent<RewardedVideoButton>();
		Wire(video.GetComponent<Button>(), video.OnRewardedVideoButtonClicked);
		video.clickFx = mClick;
		video.rewardText = Make<TextMeshProUGUI>("FreeCoins", video.transform);
		video.rewardImage = Make("Badge", video.transform, typeof(Image));
	}

	static void BuildTricks()
	{
		Canvas canvas = MakeScene();
		TricksComponent tricks = Make<TricksComponent>("Tricks", null);
		tricks.canvas = canvas;
		tricks.descriptionLabel = Label("Trick", canvas.transform);
		tricks.continueButton = MakeButton("Continue", canvas.transform, tricks.OnContinueButtonClicked);
		tricks.clickFx = mClick;
	}

	static void BuildStore()
	{
		Canvas canvas = MakeScene();
		StoreComponent store = Make<StoreComponent>("Store", null);
		store.backButton = MakeButton("Back", canvas.transform, store.OnBackButtonClicked);
		store.restoreButton = MakeButton("Restore", canvas.transform, store.OnRestoreButtonClicked);
		// Four pack buttons, built from i = 1 to 4. packs[k] becomes pack(k+1)Button and is wired
		// to the matching OnProductPack handler.
		ProductButton[] packs = Enumerable.Range(1, 4).Select(i =>
		{
			ProductButton pack = Make("Pack" + i, canvas.transform, typeof(Button), typeof(ProductButton)).GetComponent<ProductButton>();
			pack.amountLabel = Make<TextMeshProUGUI>("Pack" + i + "Coins", pack.transform);
			pack.purchaseText = Label("Pack" + i + "Price", pack.transform);
			return pack;
		}).ToArray();
		store.pack1Button = packs[0];
		store.pack2Button = packs[1];
		store.pack3Button = packs[2];
		store.pack4Button = packs[3];
		Wire(packs[0].GetComponent<Button>(), store.OnProductPack1Clicked);
		Wire(packs[1].GetComponent<Button>(), store.OnProductPack2Clicked);
		Wire(packs[2].GetComponent<Button>(), store.OnProductPack3Clicked);
		Wire(packs[3].GetComponent<Button>(), store.OnProductPack4Clicked);
		store.coinsCounter = MakeCounter("Coins", canvas.transform, Counter.Type.Coins);
		store.canvas = canvas;
		store.backSprite = Blank("Back");
		store.homeSprite = Blank("Home");
		store.loaderPrefab = mLoader;
		store.clickFx = mClick;
		store.scenery = MakeScenery();
		// This is the event system MakeScene has just created for the Store.
		store.eventSystem = mEventSystem;
	}

	static void BuildCustomization()
	{
		Canvas canvas = MakeScene();
		CustomizationComponent customization = Make<CustomizationComponent>("Customization", null);
		// ScrollRect and ObjectPool are read from this object without being listed, so they come
		// with the listed components.
		TailSkinList list = Make("Skins", canvas.transform, typeof(RectTransform), typeof(HorizontalScrollSnap), typeof(TailSkinList)).GetComponent<TailSkinList>();
		list.GetComponent<ScrollRect>().content = (RectTransform)Make("Content", list.transform, typeof(RectTransform)).transform;
		// The pool is given the Cell prefab built in BuildPrefabs.
		list.GetComponent<ObjectPool>().prefab = mCell;
		list.clickFx = mClick;
		customization.tailSkinList = list;
		customization.coinsCounter = MakeCounter("Coins", canvas.transform, Counter.Type.Coins);
		customization.scenery = MakeScenery();
		customization.clickFx = mClick;
		MakeButton("Back", canvas.transform, customization.OnBackButtonClicked);
	}

	#endregion
}
