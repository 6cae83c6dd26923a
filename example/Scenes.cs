using UnityEngine;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;

/// <summary>
/// The three scenes, built in code with just the objects, tags, input layers and field values that
/// the scripts look up or are handed. Prefabs are inactive objects; art is left blank.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The position is set after parenting, so x, y and z are relative to the parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The box collider is w by h and 0.5 deep, which gives taps and shots something to hit.
	/// </summary>
	static GameObject Sprite(string name, GameObject parent, float x, float y, float z, float w, float h)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<Renderer>();
		go.AddComponent<BoxCollider>().size = new Vector3(w, h, 0.5f);
		return go;
	}

	static exSpriteFont Label(string name, GameObject parent, float x, float y, string text)
	{
		exSpriteFont label = Obj(name, parent, x, y, -0.1f).AddComponent<exSpriteFont>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The button answers only in the given input layer and names the function to call on click.
	/// </summary>
	static Button MakeButton(GameObject go, string layer, string function)
	{
		Button button = go.AddComponent<Button>();
		button.Layers = new List<string> { layer };
		button.ClickEvents.Add(new ButtonEvent { Function = function });
		return button;
	}

	// A button told apart by its parent's name.
	static GameObject Btn(string name, GameObject parent, float x, float y, string layer, string function)
	{
		GameObject holder = Obj(name, parent, x, y, 0);
		MakeButton(Sprite("Button", holder, 0, 0, 0, 1.4f, 0.7f), layer, function);
		return holder;
	}

	/// <summary>
	/// Inactive, so Host.Find and the tag lookups skip it until a copy is made and shown.
	/// </summary>
	static GameObject Prefab(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static T Tagged<T>(GameObject go, string tag) where T : Component
	{
		go.tag = tag;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Built twice, once for the menu and once in game. Every button shares the "Option" layer and
	/// OptionsClickEvent and differs only by its holder's name.
	/// </summary>
	static GameObject OptionScreen(float x, float y, float z)
	{
		GameObject screen = Obj("OptionScreen", null, x, y, z);
		Btn("Back", screen, -5, -3, "Option", "OptionsClickEvent");
		Btn("RemoveAd", screen, -2, -1, "Option", "OptionsClickEvent");
		Btn("Restore", screen, 2, -1, "Option", "OptionsClickEvent");
		// The image sits inside the Music holder, 0.1 in front of its button.
		Obj("MusicImg", Btn("Music", screen, -2, 1, "Option", "OptionsClickEvent"), 0, 0, -0.1f).AddComponent<Renderer>();
		Obj("SFXImg", Btn("SFX", screen, 2, 1, "Option", "OptionsClickEvent"), 0, 0, -0.1f).AddComponent<Renderer>();
		return Prefab(screen);
	}

	static GameObject HelpScreen(float x, float y, float z)
	{
		GameObject screen = Obj("HelpScreen", null, x, y, z);
		MakeButton(Sprite("Help", screen, 0, 0, 0, 14, 9), "Help", "HelpClickEvent");
		return Prefab(screen);
	}

	public static void Splash()
	{
		Obj("Splash", null, 0, 0, 0).AddComponent<SplashScreen>();

		GameObject manager = Obj("GameManager", null, 0, 0, 0);
		manager.AddComponent<DontDestroyOnLoad>();
		manager.AddComponent<StoreScript>();
		SoundManager sound = manager.AddComponent<SoundManager>();
		string[] clips = { "BottleBreak_1", "BottleBreak_2", "Shot", "GunLoaded", "TinBlast", "TileTap", "MenuMusic" };
		sound.Clips = new AudioClip[clips.Length];
		for(int i = 0; i < clips.Length; i++)
			sound.Clips[i] = new AudioClip { name = clips[i] };

		// Placed at y 1000, away from the game cameras; ShareCamera, 10 behind it, is what Host
		// uses for taps under this root.
		GameObject shareObj = Obj("IxlaVelShare", null, 0, 1000, 0);
		shareObj.AddComponent<DontDestroyOnLoad>();
		Tagged<Camera>(Obj("ShareCamera", shareObj, 0, 0, -10), "Sharecam");
		GameObject window = Obj("ShareWindow", shareObj, 0, -150, 0);
		SocialShare share = shareObj.AddComponent<SocialShare>();
		share.ShareWindow = window;
		// Facebook and Twitter are handed over both as fields and by tag; mail and back are found
		// by tag only.
		share.FBBut = Tagged<BoxCollider>(Obj("facebook", window, -4.5f, 0, 0), "facebook");
		share.TweetBut = Tagged<BoxCollider>(Obj("twitter", window, -1.5f, 0, 0), "twitter");
		Tagged<BoxCollider>(Obj("mail", window, 1.5f, 0, 0), "mail");
		Tagged<BoxCollider>(Obj("back", window, 4.5f, 0, 0), "back");
		share.FBTint = Obj("FBTint", window, -4.5f, 0, -0.1f);
		share.TweetTint = Obj("TweetTint", window, -1.5f, 0, -0.1f);
	}

	public static void Menu()
	{
		// Host's taps outside the share window look for this tag.
		Tagged<Camera>(Obj("GUICamera", null, 0, 0, -10), Tags.GUI_CAM);

		MainMenu menu = Obj("MainMenu", null, 0, 0, 0).AddComponent<MainMenu>();
		// The buttons stack down from y 3 in steps of 1.5: 3, 1.5, 0, -1.5, -3.
		string[] buttons = { "NewGame", "LevelSelection", "HighScore", "Options", "Help" };
		for(int i = 0; i < buttons.Length; i++)
			Btn(buttons[i], null, 0, 3 - 1.5f * i, "Base", "mainMenuClickEvent");

		// Placed at x 15, off to the side of the menu buttons.
		GameObject highScore = Obj("HighScoreScreen", null, 15, 0, 0);
		Btn("Back", highScore, -5, -4, "HighScore", "highScoreClickEvent");
		Btn("Challenge", highScore, 0, -4, "HighScore", "highScoreClickEvent");
		Btn("GameCenter", highScore, 5, -4, "HighScore", "highScoreClickEvent");
		GameObject names = Obj("PlayerName", highScore, -2, 0, 0);
		GameObject scores = Obj("Score", highScore, 2, 0, 0);
		// Five rows, PlayerName_1 to PlayerName_5 and Score_1 to Score_5, at y 2 down to -2, each
		// holding "-" at first.
		for(int i = 1; i <= 5; i++)
		{
			Label("PlayerName_" + i, names, 0, 3 - i, "-");
			Label("Score_" + i, scores, 0, 3 - i, "-");
		}
		menu.HighScoreScreen = Prefab(highScore);
		menu.OptionScreen = OptionScreen(15, 0, 0);
		// At z -1, in front of the options screen, which is also at x 15.
		menu.HelpScreenPref = HelpScreen(15, 0, -1);
	}

	public static void InGame()
	{
		GameObject mainCam = Tagged<Camera>(Obj("MainCamera", null, 0, 0, -10), Tags.DEFAULT_CAM).gameObject;
		mainCam.AddComponent<ShakeCamera>();
		// The GUI camera sits at x 20, y 200. Every HUD object and screen below lies near that
		// point, x 13 to 30 and y 196 to 210, so the main camera at the origin never shows them.
		GameObject guiCam = Tagged<Camera>(Obj("GUICamera", null, 20, 200, -10), Tags.GUI_CAM).gameObject;

		// The gun, with its muzzle and crosshair lined up with the middle path at rest.
		GameObject rightPad = Obj("RightTouchPad", null, 27, 197, 5);
		rightPad.AddComponent<Joystick>();
		GameObject gun = Obj("Gun", null, 0, -1, -5);
		MouseLook look = gun.AddComponent<MouseLook>();
		look.RightTouchPad = rightPad;
		look.enabled = false;
		GameObject player = Obj("Player", gun, 0, -0.5f, 0.5f);
		player.AddComponent<Renderer>();
		Animation anim = player.AddComponent<Animation>();
		string[] clips = { "FingerAnim", "PickMagzine", "MagzineLoad", "TargetAnim", "FireAnim" };
		float[] lengths = { 1, 0.5f, 0.3f, 0.5f, 0.2f };
		for(int i = 0; i < clips.Length; i++)
			anim.AddClip(clips[i], lengths[i]);
		GameObject playerBullets = Obj("PlayerBullets", gun, 0, -0.3f, 0.5f);
		playerBullets.AddComponent<Renderer>();
		GameObject muzzle = Obj("Muzzle", gun, 0, 0, 0.5f);
		GameObject crossHair = Obj("CrossHair", gun, 0, 0, 8);
		crossHair.AddComponent<Renderer>().enabled = false;
		crossHair.AddComponent<CrossHair>().cam = mainCam.transform;

		// HUD, seen by the GUI camera.
		exSpriteFont timer = Label("TimerText", Obj("TimerPanel", null, 20, 204, 5), 0, 0, "15:00");
		GameObject pause = Btn("Pause", null, 26, 204, "HUD", "PauseScreenClickEvent");
		// Hidden but not a prefab, so "tap Pause/Button" finds nothing until the pause button is
		// shown.
		pause.SetActive(false);
		GameObject hudBullets = Obj("HUDBullets", null, 14, 196, 5);
		hudBullets.AddComponent<UILayoutManual>().enabled = false;
		// Ten bullets 0.5 apart, x 14 to 18.5 in world space.
		for(int i = 0; i < 10; i++)
			Obj("Bullet_" + i, hudBullets, 0.5f * i, 0, 0).AddComponent<Renderer>();
		GameObject hudBar = Obj("HUDBar", null, 20, 205, 6);
		hudBar.AddComponent<Renderer>();
		hudBar.transform.localScale = new Vector3(12, 1, 1);
		GameObject leftPad = Obj("LeftTouchPad", null, 13, 197, 5);
		leftPad.AddComponent<Joystick>();
		leftPad.AddComponent<GUITexture>();
		CameraResolutionController resolution = guiCam.AddComponent<CameraResolutionController>();
		resolution.addPosition = new GameObject[] { pause };
		resolution.subPosition = new GameObject[] { hudBullets };
		resolution.setScale = new GameObject[] { hudBar };

		GameObject tapText = Obj("TapText", null, 20, 199, 3);
		Label("Text", tapText, 0, 0, "TAP THE SCREEN");
		// Both sit at the root and are turned into DigitGenerator's prefabs further down; only the
		// tile has a collider.
		GameObject tile = Sprite("TextBG", null, 0, 3.4f, 0, 1.5f, 0.7f);
		GameObject tileText = Obj("Text", null, 0, 0, -0.1f);
		tileText.AddComponent<exSpriteFont>();
		GameObject scorePanel = Obj("ScorePanel", null, 20, 210, 5);
		Label("ScoreText", scorePanel, 0, 0, "SCORE  0");

		// Screens slide in from x 30 to 20; the name and help screens show in place.
		GameObject retry = Obj("RetryScreen", null, 30, 200, 4);
		// Retry, game over and pause screens share the "Base" layer and the button names Restart,
		// Share and MainMenu, so a tap reaches whichever of them was made last and is active.
		Btn("Restart", retry, -4, -2, "Base", "RetryClickEvent");
		Btn("Share", retry, 0, -2, "Base", "RetryClickEvent");
		Btn("MainMenu", retry, 4, -2, "Base", "RetryClickEvent");
		GameObject gameOver = Obj("GameOverScreen", null, 30, 200, 4);
		// The path is GameOverScreen/Score/ScoreText, so "ScoreText" alone can also match
		// ScorePanel/ScoreText.
		Label("ScoreText", Obj("Score", gameOver, 0, 2, 0), 0, 0, "");
		Btn("Restart", gameOver, -4, -2, "Base", "GameOverClickEvent");
		Btn("Share", gameOver, 0, -2, "Base", "GameOverClickEvent");
		Btn("MainMenu", gameOver, 4, -2, "Base", "GameOverClickEvent");
		GameObject pauseScreen = Obj("PauseScreen", null, 30, 200, 4);
		Btn("Resume", pauseScreen, -4, -2, "Base", "PauseScreenClickEvent");
		Btn("Options", pauseScreen, 0, -2, "Base", "PauseScreenClickEvent");
		Btn("MainMenu", pauseScreen, 4, -2, "Base", "PauseScreenClickEvent");
		GameObject nameScreen = Obj("NameScreen", null, 20, 200, 2);
		GameObject nameField = Btn("NameField", nameScreen, 0, 1, "EnterName", "ENameClickEvent");
		Label("NameText", nameField, 0, 0, "PLAYER");
		Btn("OK", nameScreen, 0, -2, "EnterName", "ENameClickEvent");

		// The targets' paths.
		GameObject middle = Obj("Level1InitPoint", null, 8, -1, 5);
		GameObject leftStart = Obj("LeftObjPoss", null, -9, 1, 6);
		GameObject leftEnd = Obj("LeftObjTargetPoss", null, 9, -3, 6);
		GameObject rightStart = Obj("RightObjPoss", null, 9, 1, 6);
		GameObject rightEnd = Obj("RightObjTargetPoss", null, -9, -3, 6);
		GameObject curve = Obj("CurvePoints", null, 0, 0, 0);
		// The points zigzag: (-6, -1), (-3, 0), (0, -1), (3, 0), (6, -1), (9, 0).
		float[] curveX = { -6, -3, 0, 3, 6, 9 };
		Transform[] curvePoints = new Transform[curveX.Length];
		for(int i = 0; i < curveX.Length; i++)
			curvePoints[i] = Obj("Point_" + i, curve, curveX[i], i % 2 == 0 ? -1 : 0, 6).transform;
		// At z 10, behind every target, with a 40 by 20 collider.
		Sprite("BG", null, 0, 0, 10, 40, 20);
		GameObject bulletMarks = Obj("BulletMarks", null, 0, 0, 0);

		// The target prefabs.
		GameObject bottle = Obj("Bottle", null, 0, 0, 5);
		bottle.AddComponent<TargetManager>();
		Sprite("Bottle", bottle, 0, 0, 0, 0.6f, 1).tag = "Bottle";
		Obj("Base", bottle, 0, -0.6f, 0).AddComponent<Renderer>();
		GameObject tin = Obj("Tin", null, 0, 0, 5);
		tin.AddComponent<TargetManager>();
		Sprite("Tin", tin, 0, 0, 0, 0.8f, 0.8f).tag = "Bottle";
		Obj("Base", tin, 0, -0.5f, 0).AddComponent<Renderer>();
		// The rope hangs from StartPoint at y 1.5. Links run from y 1.2 down to 0 in steps of 0.4
		// and are listed top first, with the bottle below at -0.6.
		GameObject rope = Obj("RopeBottle", null, -3, 2, 4);
		rope.AddComponent<TargetManager>();
		rope.AddComponent<LineRenderer>();
		RopeCreater ropeCreater = rope.AddComponent<RopeCreater>();
		ropeCreater.linkNodes = new List<GameObject>();
		Obj("StartPoint", rope, 0, 1.5f, 0);
		for(int i = 0; i < 4; i++)
		{
			GameObject link = Sprite("Link_" + i, rope, 0, 1.2f - 0.4f * i, 0, 0.2f, 0.35f);
			link.tag = "RopeLink";
			ropeCreater.linkNodes.Add(link);
		}
		Sprite("BottlePrefab", rope, 0, -0.6f, 0, 0.6f, 1).tag = "RopeBottle";
		GameObject curveBottle = Sprite("CurveBottle", null, 0, 0, 6, 0.6f, 1);
		curveBottle.tag = "RotateBottle";
		// Both curve targets share the one array of points.
		curveBottle.AddComponent<TargetManager>().targetPoss_3 = curvePoints;
		GameObject curveTin = Sprite("CurveTin", null, 0, 0, 6, 0.8f, 0.8f);
		curveTin.tag = "RotateBottle";
		curveTin.AddComponent<TargetManager>().targetPoss_3 = curvePoints;

		GameObject holder = Obj("ScriptHolder", null, 0, 0, 0);
		MainClass main = holder.AddComponent<MainClass>();
		GunAssembler assembler = holder.AddComponent<GunAssembler>();
		DigitGenerator digits = holder.AddComponent<DigitGenerator>();
		InGameUI ui = holder.AddComponent<InGameUI>();
		holder.AddComponent<LineRenderer>();
		FirstLayer first = holder.AddComponent<FirstLayer>();
		SecondLayer second = holder.AddComponent<SecondLayer>();
		ThirdLayer third = holder.AddComponent<ThirdLayer>();
		BulletFire fire = holder.AddComponent<BulletFire>();
		holder.AddComponent<LayerManager>().enabled = false;
		// Only MainClass, GunAssembler, DigitGenerator and InGameUI start enabled.
		first.enabled = second.enabled = third.enabled = fire.enabled = false;

		// Prefab is called here, after the object was built above, so the whole tap text is
		// inactive before the scene runs.
		main.tapPrefab = Prefab(tapText);
		main.TargetObj = crossHair;
		main.GunObj = gun;
		main.pauseButton = pause;
		main.timerText = timer;
		main.HUDBullets = hudBullets;
		main.playerbullets = playerBullets;
		assembler.animObj = anim;
		assembler.playerObj = player;
		// At x 16 and 24, on either side of the GUI camera at x 20.
		digits.LeftTextParent = Obj("LeftTextParent", null, 16, 200, 5);
		digits.RightTextParent = Obj("RightTextParent", null, 24, 200, 5);
		digits.TextBGPrefab = Prefab(tile);
		digits.textPrefab = Prefab(tileText);
		digits.GUICameraObj = guiCam;
		digits.HUD_Bullets = hudBullets.transform;
		ui.RetryScreenPrefab = Prefab(retry);
		ui.GameOverPrefab = Prefab(gameOver);
		ui.PausePrefab = Prefab(pauseScreen);
		// A second option screen, separate from the menu's, placed where the in-game screens slide
		// in.
		ui.OptionPrefab = OptionScreen(30, 200, 4);
		ui.ENamePrefab = Prefab(nameScreen);
		// At z 2, the same depth as the name screen.
		ui.HelpScreenPref = HelpScreen(20, 200, 2);
		first.bottlePrefab = Prefab(bottle);
		first.TinPrefab = Prefab(tin);
		first.Level1InitPoint = middle.transform;
		first.LeftObjPoss = leftStart.transform;
		first.LeftObjTargetPoss = leftEnd.transform;
		first.RightObjPoss = rightStart.transform;
		first.RightObjTargetPoss = rightEnd.transform;
		second.bottlePrefab = Prefab(rope);
		third.bottlePrefab = Prefab(curveBottle);
		third.TinPrefab = Prefab(curveTin);

		GameObject bullet = Obj("Bullet", null, 0, 0, 0);
		bullet.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
		// No gravity, so the bullet keeps a straight line.
		bullet.AddComponent<Rigidbody>().useGravity = false;
		bullet.AddComponent<TrailRenderer>();
		bullet.AddComponent<BulletCollision>().ScriptHolderObj = holder;
		GameObject mark = Obj("BulletMark", null, 0, 0, 0);
		mark.AddComponent<Renderer>();
		GameObject blast = Obj("RedTinBlast", null, 0, 0, 0);
		blast.AddComponent<Rigidbody>();
		blast.AddComponent<Renderer>();
		blast.AddComponent<TinBlastAnimation>();
		fire.bulletPrefab = Prefab(bullet);
		fire.bulletMarkPref = Prefab(mark);
		fire.BulletObj = muzzle;
		fire.targetObj = crossHair;
		fire.main = mainCam.camera;
		fire.LeftTouchPad = leftPad;
		fire.rightTouchPad = rightPad;
		fire.BulletMarks = bulletMarks;
		fire.scoreObjPrefab = Prefab(scorePanel);
		fire.HUD_Bullets = hudBullets.transform;
		fire.playerObj = player;
		fire.BlueBottleAnim = Prefab(Obj("BlueBottleAnim", null, 0, 0, 0));
		fire.GreenBottleAnim = Prefab(Obj("GreenBottleAnim", null, 0, 0, 0));
		fire.RedTinBlastRound = Prefab(Obj("RedTinBlastRound", null, 0, 0, 0));
		fire.RedTinBlast = Prefab(blast);
	}
}
