// The engine's part (not the game's code): the "Gameplay" scene, built in code as the Unity scene would
// hold it, and the prefabs and art that the scripts load by name. Values are plain placeholders.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the engine side of the game in code. Register pairs asset names and the Gameplay scene
/// with PlayerLoop. Build and BuildCanvas then hand every script its references by direct field
/// assignment, so no script has to look its objects up.
/// </summary>
public static class GameplayScene
{
	/// <summary>
	/// Lane count. Build places lane i at x = i * 5, so the eight lanes sit at x = 0, 5, … 35. The
	/// PathsManager array has exactly this length.
	/// </summary>
	public const int Lanes = 8;
	/// <summary>
	/// One price per character. The array's length sizes GameData.characterData, the character
	/// select frames and the character textures, so adding an entry adds all three in step. Index 0
	/// is priced 0.
	/// </summary>
	public static readonly int[] CharacterPrices = { 0, 100, 200, 400, 600, 800, 1000, 1500 };

	public static void Register()
	{
		// Each name is paired with a lambda that builds the object, so nothing is constructed at
		// registration. The int is the obstacle type (Obstacle 1, Gap 0, MovingObstacle 2), and
		// only MovingObstacle is flagged as moving.
		PlayerLoop.RegisterAsset("Obstacle", () => ObstaclePrefab("Obstacle", 1, false));
		PlayerLoop.RegisterAsset("Gap", () => ObstaclePrefab("Gap", 0, false));
		PlayerLoop.RegisterAsset("MovingObstacle", () => ObstaclePrefab("MovingObstacle", 2, true));
		// The power prefabs differ only in powerType: 3 for Dash and 2 for Shield.
		PlayerLoop.RegisterAsset("Dash", () => PowerPrefab("Dash", 3));
		PlayerLoop.RegisterAsset("Shield", () => PowerPrefab("Shield", 2));
		// The star prefab carries the FruitsBonus script and an empty SpriteRenderer.
		PlayerLoop.RegisterAsset("StarPrefab", () =>
		{
			GameObject star = Obj("Star");
			star.AddComponent<FruitsBonus>();
			star.AddComponent<SpriteRenderer>();
			return star;
		});
		// The loop runs from 1 to Length inclusive. With eight prices it registers
		// "herotex/character-_1" through "herotex/character-_8", one for each characterData entry.
		for (int i = 1; i <= CharacterPrices.Length; i++)
		{
			// path is declared inside the loop body, so each lambda captures its own string. A
			// variable shared across iterations would give every texture the last name.
			string path = "herotex/character-_" + i;
			PlayerLoop.RegisterAsset(path, () => new Texture { name = path });
		}
		// The scene is registered after every asset it may load by name.
		PlayerLoop.RegisterScene("Gameplay", Build);
	}

	/// <summary>
	/// Builds an obstacle with three sprite children. Only Sprite1 starts active; Sprite2 and
	/// Sprite3 are created inactive.
	/// </summary>
	static GameObject ObstaclePrefab(string name, int type, bool moving)
	{
		GameObject go = Obj(name);
		ObstacleScript obstacle = go.AddComponent<ObstacleScript>();
		obstacle.type = type;
		obstacle.isMovingObstacle = moving;
		obstacle.sprite1 = Obj("Sprite1", go.transform);
		obstacle.sprite2 = Obj("Sprite2", go.transform, false);
		obstacle.sprite3 = Obj("Sprite3", go.transform, false);
		return go;
	}

	static GameObject PowerPrefab(string name, int type)
	{
		GameObject go = Obj(name);
		go.AddComponent<PowerType>().powerType = type;
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	/// <summary>
	/// Creates the object with the given component types, then parents it with worldPositionStays
	/// false so its local values stay relative to the parent. Deactivation happens only after
	/// parenting.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, bool active = true, params Type[] types)
	{
		var go = new GameObject(name, types);
		if (parent != null)
			go.transform.SetParent(parent, false);
		if (!active)
			go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Passing RectTransform to the constructor makes the object a UI element. That is why callers
	/// can cast its transform to RectTransform.
	/// </summary>
	static GameObject Ui(string name, Transform parent, bool active = true)
	{
		return Obj(name, parent, active, typeof(RectTransform));
	}

	static Text Label(Transform parent, string name, string text = "")
	{
		Text label = Ui(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Wires the click by target and method name, passing argument when one is given (for example
	/// false for SetActive). The string must therefore name a method on target.
	/// </summary>
	static Button Btn(Transform parent, string name, Object target, string method, object argument = null)
	{
		Button button = Ui(name, parent).AddComponent<Button>();
		button.onClick.AddPersistentListener(target, method, argument);
		return button;
	}

	/// <summary>
	/// AudioClip.Create with 44100 samples, one channel and 44100 Hz gives a one-second mono clip.
	/// Only music sources loop.
	/// </summary>
	static AudioSource Sound(Transform parent, string name, bool music = false)
	{
		AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
		source.clip = AudioClip.Create(name, 44100, 1, 44100, false);
		source.loop = music;
		return source;
	}

	static Material Mat(string name, Color color)
	{
		return new Material { name = name, color = color };
	}

	/// <summary>
	/// A linear curve from (0,0) to (1,1), built fresh for every tween made here.
	/// </summary>
	static AnimationCurve Ease()
	{
		return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	}

	/// <summary>
	/// The tween waits 0.1 s after being played and then runs for 0.25 s; it does not play on
	/// start. Both events are created here because callers add listeners to onReverseFinish right
	/// away, which needs a non-null event.
	/// </summary>
	static UITweenPosition Slide(GameObject go, Vector3 from, Vector3 to)
	{
		UITweenPosition tween = go.AddComponent<UITweenPosition>();
		tween.fromPosition = from;
		tween.toPosition = to;
		tween.curve = Ease();
		tween.startDelay = 0.1f;
		tween.duration = 0.25f;
		tween.playOnStart = false;
		tween.onFinished = new UnityEvent();
		tween.onReverseFinish = new UnityEvent();
		return tween;
	}

	/// <summary>
	/// Scales from 1 up to the given factor over 0.25 s. For example, 1.2 ends at 120 percent of
	/// the starting size.
	/// </summary>
	static UITweenScale Grow(GameObject go, float to, bool playOnStart)
	{
		UITweenScale tween = go.AddComponent<UITweenScale>();
		tween.fromScale = Vector3.one;
		tween.toScale = Vector3.one * to;
		tween.curve = Ease();
		tween.duration = 0.25f;
		tween.playOnStart = playOnStart;
		return tween;
	}

	/// <summary>
	/// Builds the world first, then the UI through BuildCanvas, then GameManager. Each script's
	/// references are assigned as its objects are created.
	/// </summary>
	static void Build()
	{
		// World: camera, lanes, player, spawners and the game's singletons.
		GameObject cameraObject = Obj("Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		cameraMoveX cameraMove = cameraObject.AddComponent<cameraMoveX>();
		// The camera script is given (2, 10, -10) as its initial position, plus two bubble
		// objects. Only the big bubble gets a shmMovement, with distance 1.
		cameraMove.initialPositionCameara = new Vector3(2f, 10f, -10f);
		cameraMove.bubble = Obj("Bubble");
		cameraMove.bigBubble = Obj("BigBubble");
		cameraMove.bigBubble.AddComponent<shmMovement>().distance = 1f;

		GameData gameData = Obj("GameData").AddComponent<GameData>();
		// Two pairs of background and bar colours.
		gameData.colorData = new[]
		{
			new GameData.GameColorInfo { bgColor = new Color(0.2f, 0.6f, 0.9f), barColor = new Color(1f, 0.8f, 0.2f) },
			new GameData.GameColorInfo { bgColor = new Color(0.9f, 0.5f, 0.3f), barColor = new Color(0.3f, 0.9f, 0.5f) }
		};
		gameData.barMtl = Mat("Bar", Color.white);
		gameData.spikesMtl = Mat("Spikes", Color.white);
		gameData.mountFrontMtl = Mat("MountainFront", Color.white);
		gameData.mountMiddleMtl = Mat("MountainMiddle", Color.white);
		gameData.mountBackMtl = Mat("MountainBack", Color.white);
		gameData.obstacleMtl = Mat("Obstacle", Color.white);
		// Entry i is named Char(i + 1) and priced CharacterPrices[i]. For example, index 2 becomes
		// Char3 at 200.
		gameData.characterData = new GameData.GameCharacter[CharacterPrices.Length];
		for (int i = 0; i < CharacterPrices.Length; i++)
			gameData.characterData[i] = new GameData.GameCharacter { name = "Char" + (i + 1), moneyToPurchase = CharacterPrices[i] };
		gameData.ninjaMtl = Mat("Ninja", Color.white);
		gameData.ninjaMtlHit = Mat("NinjaHit", Color.white);

		GameObject effects = Obj("GamePrefabs");
		effects.AddComponent<GamePrefabs>().explosionParticle = Obj("Explosion", effects.transform).AddComponent<ParticleSystem>();
		Obj("ScoreManager").AddComponent<ScoreVelrinorManager>();
		backgroundColorChange colorChange = Obj("BackgroundColor").AddComponent<backgroundColorChange>();
		// Four background colours for the colour changer.
		colorChange.bgColors = new[] { new Color(1f, 0.8f, 0.2f), new Color(0.3f, 0.9f, 0.5f), new Color(0.9f, 0.3f, 0.4f), new Color(0.5f, 0.5f, 1f) };
		// The same Material object is handed to backgroundColorChange here and to each lane's
		// renderer below. All of them therefore refer to one instance.
		colorChange.barMtl = gameData.barMtl;

		GameObject background = Obj("Background", null, true);
		// The background sits at (0, -5, 20), with two quad children for the parallax script.
		background.transform.localPosition = new Vector3(0f, -5f, 20f);
		backgroundParalexEffect parallax = background.AddComponent<backgroundParalexEffect>();
		parallax.rend = background.AddComponent<Renderer>();
		parallax.rend.sharedMaterial = Mat("Background", Color.white);
		parallax.quad1 = Obj("Quad1", background.transform);
		parallax.quad2 = Obj("Quad2", background.transform);

		PathsManager pathsManager = Obj("Paths").AddComponent<PathsManager>();
		pathsManager.allTimeBest = new Sprite { name = "All time best" };
		pathsManager.sessionBest = new Sprite { name = "Session best" };
		pathsManager.todayBest = new Sprite { name = "Today's best" };
		pathsManager.sessionAvg = new Sprite { name = "Session average" };
		pathsManager.dayAvg = new Sprite { name = "Today's average" };
		pathsManager.allTimeAvg = new Sprite { name = "All time average" };
		// Sized by Lanes and filled in order by the loop, so paths[i] is the lane at x = i * 5.
		pathsManager.paths = new PathsMoveX[Lanes];
		for (int i = 0; i < Lanes; i++)
		{
			GameObject lane = Obj("Lane" + i);
			lane.transform.position = new Vector3(i * 5f, 0f, 0f);
			PathsMoveX path = lane.AddComponent<PathsMoveX>();
			// Even lanes get forwardDirection true and odd lanes false: lanes 0, 2, 4 and 6
			// against 1, 3, 5 and 7.
			path.forwardDirection = i % 2 == 0;
			// Each lane's billboard starts inactive.
			path.billBoard = Obj("Billboard", lane.transform, false).AddComponent<SpriteRenderer>();
			path.pthrenderer = Obj("Path", lane.transform);
			path.rend = path.pthrenderer.AddComponent<Renderer>();
			path.rend.sharedMaterial = gameData.barMtl;
			pathsManager.paths[i] = path;
		}

		GameObject player = Obj("Player");
		// The player starts at x 2.5, midway between lane 0 at x 0 and lane 1 at x 5.
		player.transform.position = new Vector3(2.5f, 0.75f, 0f);
		PlayerMoveX playerMove = player.AddComponent<PlayerMoveX>();
		playerMove.cameraour = cameraMove;
		// The hit and shock-death particles, the hit animation object, the dash aura and the
		// shield bubble start inactive. The trails and the normal penguin start active.
		playerMove.hitParticle = Obj("HitParticle", player.transform, false).AddComponent<ParticleSystem>();
		playerMove.normaltrail = Obj("NormalTrail", player.transform).AddComponent<ParticleSystem>();
		playerMove.taptrail = Obj("TapTrail", player.transform).AddComponent<ParticleSystem>();
		playerMove.shockDeath = Obj("ShockDeath", player.transform, false).AddComponent<ParticleSystem>();
		playerMove.normalAnimObject = Obj("Penguin", player.transform);
		playerMove.hitAnimObject = Obj("PenguinHit", player.transform, false);
		playerMove.dashRend = Obj("DashAura", player.transform, false);
		playerMove.shieldRend = Obj("ShieldBubble", player.transform, false);
		PenguinAnimation penguin = playerMove.normalAnimObject.AddComponent<PenguinAnimation>();
		// The Animation is fetched, not added, so it must already be on the penguin object once
		// PenguinAnimation is added; otherwise animation is null for the AddClip loop.
		Animation animation = penguin.GetComponent<Animation>();
		// Each of the four clips is registered under its own name.
		foreach (string clip in new[] { "Idle", "Jump", "fall_anim", "dash" })
			animation.AddClip(new AnimationClip { name = clip }, clip);
		penguin.dashTransform = Obj("Dash", penguin.transform, false).transform;
		penguin.dashMaterial = Mat("Dash", Color.white);
		penguin.dashTextures = new[] { new Texture { name = "dash1" }, new Texture { name = "dash2" } };

		FruitsManager stars = Obj("Stars").AddComponent<FruitsManager>();
		// The value ranges are 60 to 300 for stars and 300 to 900 for powers.
		stars.minValue = 60;
		stars.maxValue = 300;
		PowerManager powers = Obj("Powers").AddComponent<PowerManager>();
		powers.minValue = 300;
		powers.maxValue = 900;

		AudioManager audio = Obj("AudioManager").AddComponent<AudioManager>();
		// Each sound is a child of the AudioManager with its own one-second clip. Only the
		// gameplay and menu music loop.
		audio.gameplayMusic = Sound(audio.transform, "GameplayMusic", true);
		audio.mainMenuMusic = Sound(audio.transform, "MenuMusic", true);
		audio.buttonClickSound = Sound(audio.transform, "ButtonClick");
		audio.gameOverTimeUpSound = Sound(audio.transform, "GameOverTimeUp");
		audio.cashAdditionSound = Sound(audio.transform, "CashAddition");
		audio.jumpSound = Sound(audio.transform, "Jump");
		audio.coinCollectSound = Sound(audio.transform, "CoinCollect");
		audio.dashSound = Sound(audio.transform, "Dash");
		audio.highScoreSound = Sound(audio.transform, "HighScore");
		audio.gameOverHitSound = Sound(audio.transform, "GameOverHit");
		audio.shieldCollectedSound = Sound(audio.transform, "ShieldCollected");
		audio.shieldDroppedSound = Sound(audio.transform, "ShieldDropped");
		audio.ElectricHitSound = Sound(audio.transform, "ElectricHit");

		Obj("VelrinorBoard").AddComponent<VelrinorBoard>();
		Obj("FacebookBanner").AddComponent<facebookBannerads>();
		Obj("FacebookInterstitial").AddComponent<facebookIntertesads>();

		// The player is passed in so the HUD's score TextMesh can be parented under it.
		BuildCanvas(playerMove);
		// GameManager starts last, so a restart presses Play after the player and lanes are ready.
		Obj("GameManager").AddComponent<GameManager>();
	}

	static void BuildCanvas(PlayerMoveX player)
	{
		// The canvas root has no parent. Host.Canvas finds it by this name and that null parent,
		// and Host.Show lists its direct children as screens.
		Transform canvas = Ui("Canvas", null).transform;
		canvas.position = new Vector3(360f, 640f, 0f);
		// ScreenHandler lives outside the canvas and receives one field for each screen as it is
		// built.
		GameObject handlerObject = Obj("ScreenHandler");
		ScreenHandler handler = handlerObject.AddComponent<ScreenHandler>();

		// Main menu
		MenuScreenScript menu = Ui("MainMenu", canvas).AddComponent<MenuScreenScript>();
		// Apart from the loading screen at the end, the main menu is the only screen created
		// active.
		handler.mainMenuScreen = menu;
		// The title label also carries a rotation tween.
		Label(menu.transform, "Title", "AVOID").gameObject.AddComponent<UITweenRotation>();
		menu.moneyText = Label(menu.transform, "Money");
		menu.starsText = Label(menu.transform, "Coins");
		menu.googlePlusButtonPosition = Ui("GooglePlus", menu.transform).AddComponent<Image>();
		menu.googlePlusButtonPosition.rectTransform.localPosition = new Vector3(300f, 560f, 0f);
		Btn(menu.transform, "Play", menu, "BtnPlayGame");
		Btn(menu.transform, "Characters", menu, "BtnCharacterSelectScreen");
		Btn(menu.transform, "Store", menu, "BtnStoreScreen");
		Btn(menu.transform, "Leaderboard", menu, "BtnLeaderboardScreen");
		// Two listeners run in the order they were added: first the handler opens the
		// achievements, then the menu's back handler runs.
		Btn(menu.transform, "Achievements", handler, "enableAchievementUI").onClick.AddPersistentListener(menu, "OnBackButtonPressed");
		Btn(menu.transform, "Stats", menu, "BtnStatsScreen");
		Btn(menu.transform, "Settings", menu, "BtnSettingScreen");
		Btn(menu.transform, "StageSelect", menu, "BtnStageSelectScreen");
		Btn(menu.transform, "Share", menu, "BtnSocialShare");
		Btn(menu.transform, "ResetSettings", menu, "BtnResetSettings");

		// HUD
		HudScreen hud = Ui("HUD", canvas, false).AddComponent<HudScreen>();
		handler.gameplayScreen = hud.gameObject;
		hud.scoreLabel = Label(hud.transform, "Score", "0");
		hud.gameStarsLabel = Label(hud.transform, "Coins", "0");
		hud.resumeTimeLabel = Label(hud.transform, "ResumeCountdown");
		// The countdown and the best-score effect are created active and then hidden, so they
		// exist but do not show.
		hud.resumeTimeLabel.gameObject.SetActive(false);
		hud.controlRivet = Label(hud.transform, "BestScoreEffect", "New best!").gameObject;
		hud.controlRivet.SetActive(false);
		hud.counterColors = new[] { new Color(0.3f, 1f, 0.3f), new Color(1f, 0.9f, 0.2f), new Color(1f, 0.3f, 0.3f) };
		// The score TextMesh follows the player and is not under the canvas, so Host.Show never
		// lists it.
		hud.scoreTextMesh = Obj("ScoreMesh", player.transform).AddComponent<TextMesh>();
		Btn(hud.transform, "Pause", hud, "ButtonPauseGame");

		// Level select
		LevelSelectionScript levels = Ui("LevelSelect", canvas, false).AddComponent<LevelSelectionScript>();
		handler.levelSelectionScreen = levels;
		levels.areaBoardHolder = Ui("Missions", levels.transform).transform;
		// Builds three mission boards. Each has three filled-star objects that start hidden.
		for (int i = 1; i <= 3; i++)
		{
			GameObject board = Ui("Mission" + i, levels.areaBoardHolder);
			Label(board.transform, "MissionName" + i, "Mission " + i);
			LevelUIStarController starsShown = Ui("Stars" + i, board.transform).AddComponent<LevelUIStarController>();
			starsShown.filledStars = new[] { Ui("Star1", starsShown.transform, false), Ui("Star2", starsShown.transform, false), Ui("Star3", starsShown.transform, false) };
		}
		levels.leftBtn = Btn(levels.transform, "Left", levels, "LeftBtn");
		// The left arrow starts hidden; the right arrow stays shown.
		levels.leftBtn.gameObject.SetActive(false);
		levels.rightBtn = Btn(levels.transform, "Right", levels, "RightBtn");
		Btn(levels.transform, "PlayMission", levels, "BtnPlayGame");
		Btn(levels.transform, "Store", levels, "BtnStoreScreen");
		Btn(levels.transform, "Back", levels, "OnBackButtonPressed");

		// Character select
		CharacterSelectScreen characters = Ui("Characters", canvas, false).AddComponent<CharacterSelectScreen>();
		handler.characterScreen = characters;
		characters.totalMoneyLabel = Label(characters.transform, "Money");
		characters.itemHolderRect = (RectTransform)Ui("Items", characters.transform).transform;
		characters.characters = new CharacterFrame[CharacterPrices.Length];
		// Frame i sits at x = 125 * i, so the eighth frame is at 875, and its label reads "Price :
		// 1500".
		for (int i = 0; i < CharacterPrices.Length; i++)
		{
			CharacterFrame frame = Ui("Character" + (i + 1), characters.itemHolderRect).AddComponent<CharacterFrame>();
			frame.transform.localPosition = new Vector3(125f * i, 0f, 0f);
			frame.priceLabel = Label(frame.transform, "Price" + (i + 1), "Price : " + CharacterPrices[i]);
			frame.characterImage = (RectTransform)Ui("Image" + (i + 1), frame.transform).transform;
			// The image is set to grow to 1.2 when played, not on start.
			Grow(frame.characterImage.gameObject, 1.2f, false);
			characters.characters[i] = frame;
		}
		characters.leftButton = Btn(characters.transform, "Left", characters, "BtnLeftPressed").gameObject;
		characters.rightButton = Btn(characters.transform, "Right", characters, "BtnRightPressed").gameObject;
		Button select = Btn(characters.transform, "Select", characters, "BtnSelectCharacter");
		// The select button carries the buy label and the coin icon as children.
		characters.buyBtnLabel = Label(select.transform, "SelectLabel");
		characters.coinGO = Ui("CoinIcon", select.transform);
		Btn(characters.transform, "Back", characters, "OnBackButtonPressed");
		// The popup is a child of the character screen, so it can only show while that screen is
		// active.
		PopupScreen popup = Ui("Popup", characters.transform, false).AddComponent<PopupScreen>();
		characters.popupScreen = popup;
		popup.message = Label(popup.transform, "Message");
		popup.positiveBtn = (RectTransform)Btn(popup.transform, "Yes", characters, "BtnStorePopup").transform;
		// "No" calls SetActive(false) on the popup's own object.
		popup.negativeBtn = (RectTransform)Btn(popup.transform, "No", popup.gameObject, "SetActive", false).transform;

		// Settings
		SettingsScreen settings = Ui("Settings", canvas, false).AddComponent<SettingsScreen>();
		handler.settingsScreen = settings;
		// Settings slides from y -1280 to 0. When a reverse play finishes, OnBackButtonPressed
		// runs.
		settings.frame = Slide(settings.gameObject, new Vector3(0f, -1280f, 0f), new Vector3(0f, 0f, 0f));
		settings.frame.onReverseFinish.AddPersistentListener(settings, "OnBackButtonPressed");
		settings.googlePlusButtonPosition = Ui("GooglePlus", settings.transform).AddComponent<Image>();
		// Knob returns the knob child's RectTransform, not the button.
		settings.musicBtn = Knob(settings.transform, "Music", settings, "ToggleMusicButton");
		settings.AccBtn = Knob(settings.transform, "Tilt", settings, "ToggleAccelerometerButton");
		settings.invertControlBtn = Knob(settings.transform, "Invert", settings, "ToggleInvertSettingButton");
		settings.qualityBtn = Knob(settings.transform, "Quality", settings, "ToggleQualitySettingButton");
		Btn(settings.transform, "Rate", settings, "BtnRateGame");
		Btn(settings.transform, "Facebook", settings, "BtnFacebook");
		Btn(settings.transform, "Twitter", settings, "BtnTwitter");
		Btn(settings.transform, "MoreGames", settings, "BtnMoreGames");
		Btn(settings.transform, "Share", settings, "BtnShareGame");
		Btn(settings.transform, "Back", settings, "BtnDisableSettingsScreen");

		// Leaderboard of the main menu
		LeaderboardScreen leaderboard = Ui("Leaderboard", canvas, false).AddComponent<LeaderboardScreen>();
		handler.leaderboardScreen = leaderboard;
		// MAIN_MENU_SCREEN is set on this instance. The game over screen's MainMenu button also
		// targets this same leaderboard.
		leaderboard.MAIN_MENU_SCREEN = true;
		leaderboard.rankText = Label(leaderboard.transform, "Rank");
		leaderboard.cashEarnedText = Label(leaderboard.transform, "Money");
		// The global list gets five entries, Entry1 to Entry5. The friends list gets one,
		// EntryFriend1, inside a container that starts inactive, and its tab indicator starts
		// inactive too.
		leaderboard.globalEntries = Entries(Ui("Global", leaderboard.transform).transform, "", 5);
		leaderboard.socialEntries = Entries(Ui("Friends", leaderboard.transform, false).transform, "Friend", 1);
		leaderboard.globalBtnIndicator = Ui("GlobalTab", leaderboard.transform);
		leaderboard.socialBtnIndicator = Ui("FriendsTab", leaderboard.transform, false);
		Btn(leaderboard.transform, "Global", leaderboard, "BtnGlobalClicked");
		Btn(leaderboard.transform, "Friends", leaderboard, "ButtonSocialClicked");
		Btn(leaderboard.transform, "Up", leaderboard, "UpArrow");
		Btn(leaderboard.transform, "Down", leaderboard, "DownArrow");
		Btn(leaderboard.transform, "Board", leaderboard, "ToggleChasePursuitLeaderboard");
		Btn(leaderboard.transform, "EditName", leaderboard, "BtnEditNameLeaderboard");
		Btn(leaderboard.transform, "Share", leaderboard, "BtnShareGame");
		Btn(leaderboard.transform, "More", leaderboard, "OnMoreButtonPressed");
		Btn(leaderboard.transform, "Restart", leaderboard, "ButtonRestart");
		Btn(leaderboard.transform, "MainMenu", leaderboard, "ButtonMainMenu");
		Btn(leaderboard.transform, "Back", leaderboard, "OnBackButtonPressed");
		// The edit screen starts inactive inside the leaderboard. Its input fields, named Name and
		// Email, are the names Host's type command matches.
		LBEditScreen edit = Ui("EditName", leaderboard.transform, false).AddComponent<LBEditScreen>();
		leaderboard.editScreen = edit;
		edit.nameInput = Ui("Name", edit.transform).AddComponent<InputField>();
		edit.emailInput = Ui("Email", edit.transform).AddComponent<InputField>();
		Btn(edit.transform, "Save", edit, "ButtonLogin");
		Btn(edit.transform, "Cancel", edit, "ButtonCancel");

		// Stats
		StatsScreenScripts stats = Ui("Stats", canvas, false).AddComponent<StatsScreenScripts>();
		handler.statsScreen = stats;
		stats.totalGamesPlayed = Label(stats.transform, "GamesPlayed");
		stats.totalCoinsCollected = Label(stats.transform, "CoinsCollected");
		stats.totalShieldsCollected = Label(stats.transform, "BestCoinsInAGame");
		stats.totalDashCollected = Label(stats.transform, "AchievementsDone");
		stats.characterUnlocked = Label(stats.transform, "CharactersUnlocked");
		stats.allTimeAvgScore = Label(stats.transform, "AllTimeAverage");
		stats.todayAvgScore = Label(stats.transform, "TodayAverage");
		stats.sessionAvgScore = Label(stats.transform, "SessionAverage");
		stats.todaybestScore = Label(stats.transform, "TodayBest");
		stats.sessionbestScore = Label(stats.transform, "SessionBest");
		// Back plays the slide in reverse. When the reverse play finishes, the stats screen is
		// hidden and then the menu is shown, in that order.
		stats.frame = Slide(stats.gameObject, new Vector3(0f, -1280f, 0f), new Vector3(0f, 0f, 0f));
		stats.frame.onReverseFinish.AddPersistentListener(stats.gameObject, "SetActive", false);
		stats.frame.onReverseFinish.AddPersistentListener(menu.gameObject, "SetActive", true);
		Btn(stats.transform, "Back", stats.frame, "PlayReverse");

		// Achievements of the main menu (signed out of the sign-in service)
		handler.achievementForWindowsAndEditor = Achievements(canvas, "MenuAchievements", true).gameObject;

		// Game over
		GameoverScreen gameOver = Ui("GameOver", canvas, false).AddComponent<GameoverScreen>();
		handler.gameOverScreen = gameOver;
		gameOver.missionTypeLabel = Label(gameOver.transform, "Title");
		gameOver.currentScoreLabel = Label(gameOver.transform, "Score");
		// The scale animation is set to play on start but is disabled, so it waits until it is
		// enabled.
		gameOver.scoreScaleAnim = Grow(gameOver.currentScoreLabel.gameObject, 1.3f, true);
		gameOver.scoreScaleAnim.enabled = false;
		gameOver.bestScoreLabel = Label(gameOver.transform, "Best");
		gameOver.cashEarnedLabel = Label(gameOver.transform, "VideoCash");
		gameOver.totalStarsLabel = Label(gameOver.transform, "Money");
		gameOver.userMessageLabel = Label(gameOver.transform, "RankMessage");
		// The handler and the game over screen share one label object.
		handler.userMessageLabel = gameOver.userMessageLabel;
		gameOver.bestScoreAlert = Label(gameOver.transform, "NewRecord", "New record!").gameObject;
		gameOver.bestScoreAlert.SetActive(false);
		Btn(gameOver.transform, "WatchVideo", gameOver, "BtnWatchVideoAds");
		Btn(gameOver.transform, "Restart", gameOver, "ButtonRestart");
		// The game over screen's MainMenu button calls the leaderboard's ButtonMainMenu.
		Btn(gameOver.transform, "MainMenu", leaderboard, "ButtonMainMenu");
		Btn(gameOver.transform, "Store", gameOver, "BtnStoreScreen");
		Btn(gameOver.transform, "Share", gameOver, "BtnShareGame");
		// Both panels slide in from y -600 and deactivate themselves when a reverse play finishes.
		// NoVideoOk starts that reverse.
		gameOver.freeGiftPopup = Slide(Ui("FreeGift", gameOver.transform, false), new Vector3(0f, -600f, 0f), new Vector3(0f, 0f, 0f));
		gameOver.freeGiftPopup.onReverseFinish.AddPersistentListener(gameOver.freeGiftPopup.gameObject, "SetActive", false);
		gameOver.noVideoAdsPanel = Slide(Ui("NoVideo", gameOver.transform, false), new Vector3(0f, -600f, 0f), new Vector3(0f, 0f, 0f));
		gameOver.noVideoAdsPanel.onReverseFinish.AddPersistentListener(gameOver.noVideoAdsPanel.gameObject, "SetActive", false);
		Label(gameOver.noVideoAdsPanel.transform, "NoVideoMessage", "No video available now. Try again later.");
		Btn(gameOver.noVideoAdsPanel.transform, "NoVideoOk", gameOver.noVideoAdsPanel, "PlayReverse");

		// Achievements won in a run, over the game over screen
		handler.achievementScreen = Achievements(canvas, "RunAchievements", false);

		// Store
		StoreScreenScript store = Ui("Store", canvas, false).AddComponent<StoreScreenScript>();
		handler.storeScreen = store;
		store.moneyLabel = Label(store.transform, "Money");
		// The two arrays are paired by index and the loop is bounded by items, so they must stay
		// the same length. Each buy button passes its product string to BtnBuyItem.
		string[] items = { IAPDemo.item1, IAPDemo.item2, IAPDemo.item3, IAPDemo.item4 };
		string[] itemNames = { "CoinPack1", "CoinPack2", "CoinPack3", "RemoveAds" };
		for (int i = 0; i < items.Length; i++)
			Btn(store.transform, itemNames[i], store, "BtnBuyItem", items[i]).gameObject.AddComponent<StoreButtonProperty>();
		Btn(store.transform, "Restore", store, "BtnRestorePurchases");
		Btn(store.transform, "FreeCoins", store, "BtnFreeCoins");
		Btn(store.transform, "Back", store, "OnBackButtonPressed");
		// The store's no-video popup has no tween; its OK button only deactivates it.
		store.noVideoAdsPopUp = Ui("NoVideo", store.transform, false);
		Label(store.noVideoAdsPopUp.transform, "NoVideoMessage", "No video available now. Try again later.");
		Btn(store.noVideoAdsPopUp.transform, "NoVideoOk", store.noVideoAdsPopUp, "SetActive", false);

		// Pause
		PauseScreen pause = Ui("Pause", canvas, false).AddComponent<PauseScreen>();
		handler.pauseScreen = pause;
		pause.missionText = Label(pause.transform, "Title");
		pause.musicBtn = Knob(pause.transform, "Music", pause, "ToggleMusicButton");
		Btn(pause.transform, "Resume", pause, "BtnResumeGame");
		Btn(pause.transform, "Restart", pause, "BtnRestartGame");
		Btn(pause.transform, "MainMenu", pause, "BtnMainMenu");

		// Prompts after a game, the quit dialog and the loading screen, drawn over the rest
		ShareScreen share = Ui("SharePrompt", canvas, false).AddComponent<ShareScreen>();
		handler.shareGameScreen = share;
		Label(share.transform, "Message", "Share Avoid!! with your friends?");
		Btn(share.transform, "Share", share, "BtnShareGame");
		Btn(share.transform, "Close", share, "OnBackButtonPressed");

		GameObject rate = Ui("RatePrompt", canvas, false);
		handler.reviewGameScreen = rate;
		RateGameHotfoot rating = rate.AddComponent<RateGameHotfoot>();
		Label(rate.transform, "Message", "Enjoying Avoid!!? Rate it!");
		// RateNow and Never call the rating script and then hide the prompt. Later only hides it.
		Btn(rate.transform, "RateNow", rating, "RateNow").onClick.AddPersistentListener(rate, "SetActive", false);
		Btn(rate.transform, "Later", rate, "SetActive", false);
		Btn(rate.transform, "Never", rating, "RateNever").onClick.AddPersistentListener(rate, "SetActive", false);

		GameQuitScreen quit = Ui("QuitDialog", canvas, false).AddComponent<GameQuitScreen>();
		handler.quitGameScreen = quit;
		Label(quit.transform, "Message", "Quit the game?");
		Btn(quit.transform, "Yes", quit, "BtnQuitGame");
		Btn(quit.transform, "No", quit, "OnBackbuttonPressed");

		// The loading screen is created active and is the last child of the canvas.
		handler.loadingScreen = Ui("Loading", canvas);
		Label(handler.loadingScreen.transform, "Message", "Loading...");
	}

	/// <summary>
	/// Builds a button plus a child named name + "Knob". Host.Show reports that child as on when
	/// its anchoredPosition.x is greater than 0.
	/// </summary>
	static RectTransform Knob(Transform parent, string name, Object target, string method)
	{
		Button button = Btn(parent, name, target, method);
		return (RectTransform)Ui(name + "Knob", button.transform).transform;
	}

	/// <summary>
	/// Names come from the prefix and a 1-based index. For example, prefix "Friend" with i 0 gives
	/// EntryFriend1, RankFriend1 and ScoreFriend1. The rank arrows start hidden.
	/// </summary>
	static LBEntryStub[] Entries(Transform list, string prefix, int count)
	{
		var entries = new LBEntryStub[count];
		for (int i = 0; i < count; i++)
		{
			string n = prefix + (i + 1);
			LBEntryStub entry = Ui("Entry" + n, list).AddComponent<LBEntryStub>();
			entry.playerRank = Label(entry.transform, "Rank" + n);
			entry.playerName = Label(entry.transform, "Name" + n);
			entry.playerScore = Label(entry.transform, "Score" + n);
			entry.upArrowRank = Label(Ui("UpArrow" + n, entry.transform, false).transform, "RankUp" + n);
			entry.downArrowRank = Label(Ui("DownArrow" + n, entry.transform, false).transform, "RankDown" + n);
			entries[i] = entry;
		}
		return entries;
	}

	static AchievementScreen Achievements(Transform canvas, string name, bool mainMenu)
	{
		// The screen is built inactive, with locked, to-claim and claimed colours.
		AchievementScreen screen = Ui(name, canvas, false).AddComponent<AchievementScreen>();
		screen.MAIN_MENU = mainMenu;
		screen.moneyLabel = Label(screen.transform, "Money");
		screen.lockedColor = new Color(0.5f, 0.5f, 0.5f);
		screen.toClaimColor = new Color(1f, 0.85f, 0.3f);
		screen.claimedColor = new Color(0.4f, 0.9f, 0.4f);
		// A single row is built inactive under List and stored as skeleton. Being inactive, it is
		// skipped by Host's lookups.
		GameObject row = Ui("Row", Ui("List", screen.transform).transform, false);
		screen.skeleton = row;
		AchievementStub stub = row.AddComponent<AchievementStub>();
		stub.bg = row.AddComponent<Image>();
		stub.headerText = Label(row.transform, "Name");
		stub.descriptionText = Label(row.transform, "Description");
		stub.moneyText = Label(row.transform, "Reward");
		stub.lockGO = Label(row.transform, "Locked", "Locked").gameObject;
		stub.tickGO = Label(row.transform, "Claimed", "Claimed").gameObject;
		// The Claim button passes the row's transform. Both achievement screens have a Claim
		// button with the same name, which is why Host.Show prefixes repeated button names with a
		// path.
		stub.claimGO = Btn(row.transform, "Claim", screen, "ClaimAchievements", row.transform).gameObject;
		// The main menu variant gets a Back button. The run variant gets a Skip button with its
		// own label.
		if (mainMenu)
			Btn(screen.transform, "Back", screen, "OnBackButtonPressed");
		else
			screen.skipLabel = Label(Btn(screen.transform, "Skip", screen, "BtnSkipAchievementScreen").transform, "SkipLabel", "Skip");
		return screen;
	}
}
