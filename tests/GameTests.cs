/*
 * Plays whole games through Play sessions: first-run help, tile matching that loads the gun, the
 * countdown and retry, moving targets, points and bullets per target, game over and name entry,
 * sharing, pause, aiming, HUD layout, ropes, bullets, spawning and camera shake. Each test opens
 * its own Play in a using block; ToTiles and ToShooting bring it to the tile board or to shooting,
 * and Do runs commands such as wait, tap, press and release and returns text that the asserts
 * search for scene loads, sounds and ads. DigitGenerator.MatchCounter counts bullets, ten once all
 * pairs match.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;
using Xunit;

/// <summary>
/// Loading the gun, the targets, shooting and the game's screens.
/// </summary>
public class GameTests
{
	/// <summary>
	/// The game's logic components sit on the object named ScriptHolder; this fetches one of them
	/// by type.
	/// </summary>
	static T Holder<T>() where T : Component
	{
		return GameObject.Find("ScriptHolder").GetComponent<T>();
	}

	/// <summary>
	/// Reads the label of the exSpriteFont on the object that Host.Find gives for a path such as
	/// ScorePanel/ScoreText.
	/// </summary>
	static string Text(string path)
	{
		return Host.Find(path).GetComponent<exSpriteFont>().text;
	}

	// A copy of a layer's prefab, its scored part named as the layer names it, set on the gun's
	// line at rest in front of the paths.
	static GameObject Target(GameObject prefab, string part, string type, float x, float y, float z)
	{
		// When part is null the copy itself takes the type name, as for the third layer's prefabs;
		// otherwise its child named part is renamed, and FindChild finds only a direct child of
		// that name.
		GameObject target = (GameObject)Object.Instantiate(prefab);
		(part == null ? target : target.transform.FindChild(part).gameObject).name = type;
		target.transform.position = new Vector3(x, y, z);
		return target;
	}

	static GameObject Bottle(string type, float x, float z)
	{
		// A first-layer bottle at height -1; x and z let a test put it beside the line or behind
		// another target.
		return Target(Holder<FirstLayer>().bottlePrefab, "Bottle", type, x, -1, z);
	}

	static GameObject Tin(string type)
	{
		// A first-layer tin at (0, -1, 3.5), the same spot where Bottle(type, 0, 3.5f) stands.
		return Target(Holder<FirstLayer>().TinPrefab, "Tin", type, 0, -1, 3.5f);
	}

	static GameObject Curved(string type)
	{
		// Only RedTin takes the third layer's tin prefab; every other type gets its bottle prefab,
		// and in both cases the whole copy is renamed.
		return Target(type == "RedTin" ? Holder<ThirdLayer>().TinPrefab : Holder<ThirdLayer>().bottlePrefab, null, type, 0, -1, 3.5f);
	}

	static string Shoot(Play play)
	{
		// One shot is a press followed by a release; the result is the text those two commands
		// returned.
		return play.Do("press", "release");
	}

	[Fact]
	public void FirstGameShowsHelpAndLaterGamesSkipIt()
	{
		using(Play play = new Play())
		{
			// The first game opens the help layer instead of showing TapText.
			play.Do("wait 0.2", "tap NewGame", "wait 0.1");
			Assert.NotNull(Host.Find("HelpScreen/Help"));
			Assert.Null(Host.Find("TapText"));
			Assert.Equal("Help", GameEngine.CurrentLayer);
			// Two taps close the help; the HelpScreen key it leaves in PlayerPrefs is what makes
			// the later reload skip it.
			play.Do("tap HelpScreen/Help", "tap HelpScreen/Help", "wait 0.3");
			Assert.Null(Host.Find("HelpScreen"));
			Assert.True(PlayerPrefs.HasKey("HelpScreen"));
			Assert.NotNull(Host.Find("TapText"));
			Assert.Equal("HUD", GameEngine.CurrentLayer);
			// Loading InGame directly with the key set goes straight to TapText, with no help
			// screen.
			Application.LoadLevel("InGame");
			play.Do("wait 0.1");
			Assert.Null(Host.Find("HelpScreen"));
			Assert.NotNull(Host.Find("TapText"));
		}
	}

	[Fact]
	public void MatchingLoadsTheGun()
	{
		using(Play play = new Play())
		{
			play.ToTiles();
			// The countdown starts at 15 seconds.
			Assert.StartsWith("15:", Text("TimerText"));
			var left = new System.Collections.Generic.List<string>();
			var right = new System.Collections.Generic.List<string>();
			for(int i = 0; i < 10; i++)
			{
				// Each tile's first child is named after the character it shows; both columns must
				// hold the same ten distinct characters.
				left.Add(Host.Find("LeftTextParent/L" + i).transform.GetChild(0).name);
				right.Add(Host.Find("RightTextParent/R" + i).transform.GetChild(0).name);
			}
			left.Sort();
			right.Sort();
			Assert.Equal(left, right);
			Assert.Equal(10, new System.Collections.Generic.HashSet<string>(left).Count);
			// The lists are sorted as strings, so 10 comes right after 1; the board must be one of
			// these four sets.
			Assert.Contains(string.Join(",", left), new[] { "1,10,2,3,4,5,6,7,8,9", "A,B,C,D,E,F,G,H,I,J", "1,2,3,4,5,A,B,C,D,E", "1,3,4,7,8,B,E,F,H,J" });

			// Match pairs the left tile with its twin in the right column and returns the right
			// tile's name.
			string twin = play.Match(0);
			// The second tile of a pair turns green; the first keeps the colour of a selected tile.
			Assert.Equal(new Color(3, 222, 44, 255) / 255, Host.Find(twin).transform.GetChild(0).GetComponent<exSpriteFont>().topColor);
			Assert.Equal(new Color(255, 206, 57, 255) / 255, Host.Find("L0").transform.GetChild(0).GetComponent<exSpriteFont>().topColor);
			// Both tiles of a pair take the blank background, and the first bullet slot shows a
			// loaded bullet.
			Assert.Equal("TextNumberBGBlank", Play.Texture("L0"));
			Assert.Equal("TextNumberBGBlank", Play.Texture(twin));
			Assert.Equal("EBullet", Play.Texture("Bullet_0"));
			// A match also plays the magazine loading animation.
			Assert.Equal("MagzineLoad", Holder<GunAssembler>().animObj.clip);

			// Picks a right tile that is neither L0's twin nor L1's partner, so tapping it and
			// then L1 is a mismatch.
			string wrong = null;
			foreach(Transform tile in Host.Find("RightTextParent").transform)
			{
				if(tile.name != twin && tile.GetChild(0).name != Host.Find("L1").transform.GetChild(0).name)
					wrong = tile.name;
			}
			play.Do("tap " + wrong, "tap L1");
			// A wrong pair keeps the normal background and white text, and the count stays at the
			// one earlier match.
			Assert.Equal("TextNumberBG", Play.Texture("L1"));
			Assert.Equal("TextNumberBG", Play.Texture(wrong));
			Assert.Equal(new Color(1, 1, 1, 1), Host.Find("L1").transform.GetChild(0).GetComponent<exSpriteFont>().topColor);
			Assert.Equal(1, DigitGenerator.MatchCounter);

			// Matching the other nine and waiting 1.5 s turns shooting on with all ten bullets.
			for(int i = 1; i < 10; i++)
				play.Match(i);
			play.Do("wait 1.5");
			Assert.True(Holder<BulletFire>().enabled);
			Assert.Equal(10, DigitGenerator.MatchCounter);
		}
	}

	[Fact]
	public void CountdownWithAMatchStartsShooting()
	{
		using(Play play = new Play())
		{
			play.ToTiles();
			play.Match(3);
			// Shooting starts only once the 15 s countdown runs out: at 14 s BulletFire is still
			// off, at 16 s it is on, and one match is enough to skip the retry screen.
			play.Do("wait 14");
			Assert.False(Holder<BulletFire>().enabled);
			play.Do("wait 2");
			Assert.True(Holder<BulletFire>().enabled);
			Assert.Null(Host.Find("RetryScreen"));
		}
	}

	[Fact]
	public void RetryScreenAfterACountdownWithNoMatch()
	{
		using(Play play = new Play())
		{
			play.ToTiles();
			// With no match the countdown ends in the retry screen, moved to x = 20, and the gun
			// stays off.
			play.Do("wait 15.5");
			Assert.Equal(20, Host.Find("RetryScreen").transform.position.x);
			Assert.False(Holder<BulletFire>().enabled);
			// Restart reloads InGame; after TapText starts a new countdown that also runs out,
			// MainMenu loads Menu.
			Assert.Contains("scene InGame loaded", play.Do("tap Restart"));
			play.Do("wait 0.1", "tap TapText", "wait 15.5");
			Assert.Contains("scene Menu loaded", play.Do("tap RetryScreen/MainMenu"));
		}
	}

	[Fact]
	public void TargetsComeAlongEveryPathAndGo()
	{
		using(Play play = new Play())
		{
			// Seeds UnityEngine.Random before the game starts making its choices, so this run
			// repeats.
			Random.seed = 7;
			play.ToTiles();
			for(int i = 0; i < 10; i++)
				play.Match(i);
			// Matching all ten starts shooting after 1.5 s, and the banner ad comes with it.
			Assert.Contains("ad: banner", play.Do("wait 1.5"));
			// The middle path's first target is a Bottle or a Tin; it moves in a straight line
			// toward smaller x.
			GameObject middle = Host.Find("Bottle") ?? Host.Find("Tin");
			Assert.Equal(TargetManager.RotationType.Linear, middle.GetComponent<TargetManager>().rotationType);
			float x = middle.transform.position.x;
			GameObject rope = Host.Find("Bottle_0");
			Assert.NotNull(Host.Find("Bottle_3"));
			play.Do("wait 2");
			Assert.True(middle.transform.position.x < x);
			// After 2 s the rope Bottle_0's start point sits at local y -1.5.
			Assert.Equal(-1.5f, rope.transform.FindChild("StartPoint").localPosition.y, 3);
			play.Do("wait 6");
			// The middle target is destroyed within 8 s of shooting, and the rope within 20 s.
			Assert.True(middle == null);
			play.Do("wait 12");
			Assert.True(rope == null);
			// The first target of each other path, from when it shows until it is removed, and the
			// side paths' ammo tins (the middle path sends none).
			GameObject diagonal = null, curved = null;
			var ammoTins = new System.Collections.Generic.HashSet<float>();
			// Waits in 0.5 s steps, at most 600 of them (300 s), until a diagonal and a curved
			// target have both been found and both destroyed and two ammo-tin x values are
			// recorded; ReferenceEquals tells "never found" apart from "found and since
			// destroyed", which Unity's overloaded == and bool test treat alike.
			for(int i = 0; i < 600 && (ReferenceEquals(diagonal, null) || ReferenceEquals(curved, null) || diagonal || curved || ammoTins.Count < 2); i++)
			{
				play.Do("wait 0.5");
				foreach(GameObject go in Engine.objects.ToArray())
				{
					TargetManager target = go.GetComponent<TargetManager>();
					if(target == null || !go.activeInHierarchy)
						continue;
					// A diagonal target is taken as one standing at z = 6 whose target position is
					// also at z = 6.
					if(ReferenceEquals(diagonal, null) && go.transform.position.z == 6 && target.targetPos.z == 6)
						diagonal = go;
					if(ReferenceEquals(curved, null) && target.rotationType == TargetManager.RotationType.CurveRotation)
						curved = go;
					// Ammo tins are keyed by their target x, so the set counts the paths that sent
					// one; the middle path sends none, hence two.
					if(go.transform.FindChild("AmmoTin") != null)
						ammoTins.Add(target.targetPos.x);
				}
			}
			Assert.False(ReferenceEquals(diagonal, null) || ReferenceEquals(curved, null));
			Assert.Equal(2, ammoTins.Count);
			// Both first targets must be gone by the end.
			Assert.True(diagonal == null && curved == null);
		}
	
	}

	// Removes the targets that the paths have sent, so that only a test's own stand on the line.
	static void Clear(Play play)
	{
		// The ToArray copy keeps the loop apart from changes to Engine.objects, inactive objects
		// are left alone, and the 0.04 s wait lets the destroys take effect before the next step.
		foreach(GameObject go in Engine.objects.ToArray())
		{
			if(go.GetComponent<TargetManager>() != null && go.activeInHierarchy)
				Object.Destroy(go);
		}
		play.Do("wait 0.04");
	}

	// Points and bullets that one shot at the target gains.
	static int[] ShotAt(Play play, params GameObject[] targets)
	{
		// Returns {points gained, bullet change} for one shot; a miss gives {0, -1}, the shot's
		// own cost.
		int score = BulletFire.GameScore, bullets = DigitGenerator.MatchCounter;
		Shoot(play);
		return new[] { BulletFire.GameScore - score, DigitGenerator.MatchCounter - bullets };
	}

	[Fact]
	public void EachTargetScoresItsPointsAndBullets()
	{
		using(Play play = new Play())
		{
			play.ToShooting();
			Clear(play);
			// A miss costs one bullet and scores nothing.
			Assert.Equal(new[] { 0, -1 }, ShotAt(play));
			Assert.Equal(new[] { 0, -1 }, ShotAt(play));
			Assert.Equal(new[] { 1, -1 }, ShotAt(play, Bottle("GreenBottle", 0, 3.5f)));
			Assert.Equal(new[] { 2, 0 }, ShotAt(play, Bottle("BlueBottle", 0, 3.5f)));
			Assert.Equal(new[] { 3, 1 }, ShotAt(play, Tin("RedTin")));
			Assert.Equal(new[] { 5, 1 }, ShotAt(play, Curved("RedTin")));
			Assert.Equal(new[] { 2, 0 }, ShotAt(play, Target(Holder<SecondLayer>().bottlePrefab, "BottlePrefab", "BlueBottle", 0, -0.4f, 3.5f)));
			// Points add up as 1 + 2 + 3 + 5 + 2 = 13; bullets went from 10 through -1, -1, -1, 0,
			// +1, +1, 0 to 9, so the tenth slot, Bullet_9, is empty.
			Assert.Equal("SCORE  13", Text("ScorePanel/ScoreText"));
			Assert.Equal("EmptyBullet", Play.Texture("Bullet_9"));
			// Ammo is capped at 10.
			Assert.Equal(new[] { 4, 1 }, ShotAt(play, Tin("AmmoTin")));
			Assert.Equal("EBullet", Play.Texture("Bullet_9"));
		}
	}

	[Fact]
	public void TwoTargetsInOneLineScoreFivePointsAndTwoBullets()
	{
		using(Play play = new Play())
		{
			play.ToShooting();
			Clear(play);
			// The miss takes ammo from 10 to 9, below the cap, so the next shot's +1 (two gained
			// minus one spent) shows in full instead of being cut back to 10.
			ShotAt(play);
			GameObject behind = Bottle("GreenBottle", 0, 4.5f);
			// A curved green bottle in front (z 3.5) and a first-layer one behind (z 4.5) on the
			// same line both break for 5 points, and the one behind loses its GreenBottle child.
			Assert.Equal(new[] { 5, 1 }, ShotAt(play, Curved("GreenBottle")));
			Assert.True(behind.transform.FindChild("GreenBottle") == null);
		}
	}

	[Fact]
	public void RedTinBlastClearsBottlesWithinFourAndShakesTheCamera()
	{
		using(Play play = new Play())
		{
			play.ToShooting();
			Clear(play);
			// The tin stands at (0, 3.5) in x and z: near at (2, 5) is √(4 + 2.25) = 2.5 away,
			// inside four, while far at (5, 5) is √(25 + 2.25) ≈ 5.2 away.
			GameObject near = Bottle("GreenBottle", 2, 5), far = Bottle("GreenBottle", 5, 5);
			Transform cam = GameObject.FindWithTag(Tags.DEFAULT_CAM).transform;
			Vector3 rest = cam.position;
			ShotAt(play, Tin("RedTin"));
			Assert.True(near == null);
			Assert.False(far == null);
			play.Do("wait 0.1");
			// The camera is off its rest position 0.1 s after the blast and exactly back on it 2 s
			// later.
			Assert.NotEqual(rest, cam.position);
			play.Do("wait 2");
			Assert.Equal(rest, cam.position);
		}
	}

	[Fact]
	public void TinPiecesSpinFlyAndGoOnceUnseen()
	{
		using(Play play = new Play())
		{
			play.ToShooting();
			Clear(play);
			ShotAt(play, Tin("AmmoTin"));
			// Shooting an AmmoTin leaves a piece named RedTinBlast that carries the AmmoTin
			// texture.
			GameObject piece = Host.Find("RedTinBlast");
			Assert.Equal("AmmoTin", piece.renderer.material.mainTexture.name);
			Vector3 position = piece.transform.position;
			Quaternion rotation = piece.transform.rotation;
			play.Do("wait 0.2");
			Assert.NotEqual(position, piece.transform.position);
			Assert.NotEqual(rotation, piece.transform.rotation);
			play.Do("wait 3");
			// The piece is gone 3.2 s after the shot.
			Assert.True(piece == null);
		}
	}

	[Fact]
	public void LastBulletEndsTheGameAndANewTopScoreAsksForAName()
	{
		using(Play play = new Play())
		{
			play.ToShooting();
			Clear(play);
			// One green bottle hit gives score 1 and leaves 9 bullets; the nine shots that follow
			// spend them all.
			ShotAt(play, Bottle("GreenBottle", 0, 3.5f));
			string said = "";
			for(int i = 0; i < 9; i++)
				said += play.Do("press", "release");
			// Each shot leaves a mark, 9 of them here, and the last bullet slot empties; 0.6 s
			// later the game-over screen moves to x = 20, the banner goes and an interstitial
			// shows.
			Assert.Equal(9, Host.Find("BulletMarks").transform.childCount);
			Assert.Equal("EmptyBullet", Play.Texture("Bullet_0"));
			said += play.Do("wait 0.6");
			Assert.Contains("ad: banner removed", said);
			Assert.Contains("ad: interstitial", said);
			Assert.Equal("SCORE  1", Text("GameOverScreen/Score/ScoreText"));
			Assert.Equal(20, Host.Find("GameOverScreen").transform.position.x);
			// After game over a press fires no shot.
			Assert.DoesNotContain("sound: Shot", play.Do("press", "release"));

			Assert.Equal("EnterName", GameEngine.CurrentLayer);
			// OK with an empty name only asks for one.
			Assert.Contains("Please Enter Your Name.", play.Do("tap NameField", "tap OK"));
			play.Do("tap NameField", "type abcdefghijkl");
			// Typed text is cut to ten characters and shown in upper case, while the stored name
			// keeps its lower case.
			Assert.Equal("ABCDEFGHIJ", Text("NameText"));
			play.Do("tap OK");
			Assert.Null(Host.Find("NameScreen"));
			// displayHighScore gives names at [0] and scores at [1], one line each.
			Assert.Equal("abcdefghij\n", HighScoreManager.displayHighScore("DualPistol")[0]);
			Assert.Equal("1\n", HighScoreManager.displayHighScore("DualPistol")[1]);

			// A second game: restart, a countdown with no match, back to the menu, then one match
			// so shooting starts with a single bullet that misses.
			play.Do("tap GameOverScreen/Restart", "wait 0.1", "tap TapText", "wait 15.5");
			play.Do("tap RetryScreen/MainMenu");
			play.ToTiles();
			play.Match(0);
			play.Do("wait 15.5");
			Clear(play);
			play.Do("press", "release", "wait 0.6");
			// No name screen this time, yet the high-score list gains a second line with the same
			// name.
			Assert.Null(Host.Find("NameScreen"));
			Assert.Equal("abcdefghij\nabcdefghij\n", HighScoreManager.displayHighScore("DualPistol")[0]);
		}
	}

	[Fact]
	public void ShareSlidesUpPausesAndPosts()
	{
		using(Play play = new Play())
		{
			play.ToShooting();
			Clear(play);
			// Ten misses spend every bullet and end the game with score 0.
			for(int i = 0; i < 10; i++)
				play.Do("press", "release");
			play.Do("wait 0.6", "tap OK", "tap GameOverScreen/Share", "wait 1");
			Assert.Equal(0, Host.Find("ShareWindow").transform.localPosition.y);
			Assert.Equal(0, Time.timeScale);
			// Facebook posts at once, twitter signs in on its first tap and posts on its second,
			// mail composes, and with the network off facebook reports no connection.
			string posted = play.Do("tap facebook", "wait 0.04");
			Assert.Contains("facebook: ", posted);
			Assert.Contains("| Message successfully posted", posted);
			Assert.Contains("twitter: signed in", play.Do("tap twitter"));
			string tweeted = play.Do("tap twitter", "wait 0.04");
			Assert.Contains("twitter: Let’s see who is better at shooting bottles! Beat my score 0", tweeted);
			Assert.Contains("Message successfully posted", tweeted);
			Assert.Contains("mail: Beat my High score", play.Do("tap mail"));
			Assert.Contains("| Internet connection not available", play.Do("net off", "tap facebook", "net on"));
			// While the share window is up Restart loads nothing; after back the window slides to
			// -150, time resumes and Restart works.
			Assert.DoesNotContain("scene", play.Do("tap GameOverScreen/Restart"));
			play.Do("tap back", "wait 0.5");
			Assert.Equal(-150, Host.Find("ShareWindow").transform.localPosition.y);
			Assert.Equal(1, Time.timeScale);
			Assert.Contains("scene InGame loaded", play.Do("tap GameOverScreen/Restart"));
		}
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestoresIt()
	{
		using(Play play = new Play())
		{
			play.ToShooting();
			// Pausing removes the banner, shows an interstitial, stops time, moves the pause
			// screen to x = 20 and takes away the left touch pad.
			string paused = play.Do("tap Pause", "wait 0.3");
			Assert.Contains("ad: banner removed", paused);
			Assert.Contains("ad: interstitial", paused);
			Assert.Equal(0, Time.timeScale);
			Assert.Equal(20, Host.Find("PauseScreen").transform.position.x);
			Assert.Null(GameObject.Find("LeftTouchPad"));
			Assert.Contains("ad: banner", play.Do("tap Resume", "wait 0.3"));
			Assert.Equal(1, Time.timeScale);
			Assert.NotNull(GameObject.Find("LeftTouchPad"));
			Assert.Null(Host.Find("PauseScreen"));
			play.Do("tap Pause", "wait 0.3");
			// Going to the menu from pause leaves timeScale at 1.
			Assert.Contains("scene Menu loaded", play.Do("tap PauseScreen/MainMenu"));
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void GunTurnsWithinItsLimitsAndTheCrossHairFacesTheCamera()
	{
		using(Play play = new Play())
		{
			play.ToShooting();
			Transform gun = GameObject.Find("Gun").transform;
			// After a drag the gun's local yaw must stay within 10–180 and its pitch within
			// 0–20.01 degrees, and the cross-hair's forward must be Vector3.back.
			play.Do("drag 4 6 1");
			Vector3 angles = gun.localEulerAngles;
			Assert.InRange(angles.y, 10, 180);
			Assert.InRange(angles.x, 0, 20.01f);
			Assert.True(Vector3.Distance(Vector3.back, Host.Find("CrossHair").transform.forward) < 0.01f);
		}
		// With --platform android aiming comes from the right touch pad instead, and yaw must stay
		// within 10–90.
		using(Play play = new Play("--platform", "android"))
		{
			play.ToShooting();
			Transform gun = GameObject.Find("Gun").transform;
			play.Do("pad right 0.5 0", "wait 0.2", "pad right up");
			Assert.InRange(gun.localEulerAngles.y, 10, 90);
		}
	}

	[Fact]
	public void LeftTouchPadFiresOncePerTouch()
	{
		using(Play play = new Play("--platform", "android"))
		{
			play.ToShooting();
			// A press shoots once and the pad shows its hover texture; holding it shoots no more
			// until it is released and pressed again, so two shots leave 8 of 10 bullets.
			Assert.Contains("sound: Shot", play.Do("pad left 0 0", "wait 0.04"));
			Assert.Equal("ShootBtnHover", GameObject.Find("LeftTouchPad").guiTexture.texture.name);
			Assert.DoesNotContain("sound: Shot", play.Do("wait 0.1"));
			Assert.Contains("sound: Shot", play.Do("pad left up", "wait 0.04", "pad left 0 0", "wait 0.04"));
			Assert.Equal(8, DigitGenerator.MatchCounter);
		}
	}

	[Fact]
	public void WideScreenShiftsAndRescalesTheHud()
	{
		using(Play play = new Play("--screen", "1280x720"))
		{
			play.ToTiles();
			// At 1280x720 (aspect 1.78) the shift is 1.19 + 1.5 × 1.19² ≈ 3.31: Pause moves right
			// from 26 to about 29.31, HUDBullets left from 14 to about 10.69, and HUDBar narrows
			// from 12 to 12 − 1.78 × 4.2 ≈ 4.52.
			float shift = 1.19f + 1.5f * 1.19f * 1.19f;
			Assert.Equal(26 + shift, Host.Find("Pause").transform.position.x, 3);
			Assert.Equal(14 - shift, Host.Find("HUDBullets").transform.position.x, 3);
			Assert.Equal(12 - 1.78f * 4.2f, Host.Find("HUDBar").transform.localScale.x, 3);
		}
		using(Play play = new Play())
		{
			play.ToTiles();
			Assert.Equal(26, Host.Find("Pause").transform.position.x);
			Assert.Equal(12, Host.Find("HUDBar").transform.localScale.x);
		}
	}

	[Fact]
	public void RopeIsDrawnThroughItsLinksAndAShotLinkCutsIt()
	{
		using(Play play = new Play())
		{
			play.ToShooting();
			LineRenderer row = Host.Find("Bottle_0").GetComponent<LineRenderer>();
			// Bottle_0's LineRenderer holds one point per link, 4 here, with point 2 at Link_2's
			// position.
			Assert.Equal(4, row.positions.Length);
			Assert.Equal(Host.Find("Bottle_0/Link_2").transform.position, row.positions[2]);
			Clear(play);
			GameObject rope = Target(Holder<SecondLayer>().bottlePrefab, "BottlePrefab", "GreenBottle", 0, -1.8f, 3.5f);
			play.Do("wait 0.04");
			// Hitting a rope at height -1.8 breaks no bottle and costs a bullet; the rope splits
			// into the shot piece with one link and a new object named rope with two, whose line
			// is redrawn through 2 points.
			Assert.Equal(new[] { 0, -1 }, ShotAt(play, rope));
			play.Do("wait 0.04");
			Assert.Single(rope.GetComponent<RopeCreater>().linkNodes);
			Assert.Equal(2, GameObject.Find("rope").GetComponent<RopeCreater>().linkNodes.Count);
			Assert.Equal(2, GameObject.Find("rope").GetComponent<LineRenderer>().positions.Length);
			play.Do("wait 1");
			// The cut rope is gone a second later.
			Assert.True(rope == null);
		}
	}

	[Fact]
	public void BulletBreaksWhatItHitsAndGoes()
	{
		using(Play play = new Play())
		{
			play.ToShooting();
			Clear(play);
			GameObject prefab = Holder<BulletFire>().bulletPrefab;
			GameObject target = Bottle("GreenBottle", 0, 3.5f);
			GameObject bullet = (GameObject)Object.Instantiate(prefab);
			// Starting 1.5 in front of the bottle at 15 a second, the bullet covers the gap in 1.5
			// / 15 = 0.1 s; it is then removed, the bottle's GreenBottle child breaks, and the
			// flying piece named Bullet has its trail off and is gone within 3.5 s.
			bullet.transform.position = new Vector3(0, -1, 2);
			bullet.GetComponent<BulletCollision>().targetDir = Vector3.forward;
			bullet.rigidbody.velocity = new Vector3(0, 0, 15);
			play.Do("wait 0.1");
			Assert.True(bullet == null);
			Assert.True(target.transform.FindChild("GreenBottle") == null);
			GameObject flying = Host.Find("Bullet");
			Assert.False(flying.GetComponent<TrailRenderer>().enabled);
			play.Do("wait 3.5");
			Assert.True(flying == null);

			// Without targetDir set, a bullet sent into a rope cuts it, and the links of the two
			// pieces add up to 3.
			GameObject rope = Target(Holder<SecondLayer>().bottlePrefab, "BottlePrefab", "GreenBottle", 0, -1.8f, 3.5f);
			bullet = (GameObject)Object.Instantiate(prefab);
			bullet.transform.position = new Vector3(0, -1, 2);
			bullet.rigidbody.velocity = new Vector3(0, 0, 15);
			play.Do("wait 0.2");
			Assert.True(bullet == null);
			Assert.Equal(3, rope.GetComponent<RopeCreater>().linkNodes.Count + GameObject.Find("rope").GetComponent<RopeCreater>().linkNodes.Count);
			play.Do("wait 0.6");
			Assert.True(rope == null);

			GameObject blast = Bottle("GreenBottle", 0, 3.5f);
			// Tagged BlastBottle, a bottle hit by a bullet placed right on it is removed together
			// with the bullet within 0.04 s.
			blast.transform.FindChild("GreenBottle").tag = "BlastBottle";
			bullet = (GameObject)Object.Instantiate(prefab);
			bullet.transform.position = new Vector3(0, -1, 3.5f);
			play.Do("wait 0.04");
			Assert.True(blast == null && bullet == null);

			bullet = (GameObject)Object.Instantiate(prefab);
			// A trigger bullet far from every target is still removed within 0.04 s.
			bullet.GetComponent<BoxCollider>().isTrigger = true;
			bullet.transform.position = new Vector3(10, -1, 10);
			play.Do("wait 0.04");
			Assert.True(bullet == null);
		}
	}

	[Fact]
	public void SpawnerSendsABottleEveryTwoSecondsInItsMode()
	{
		using(Play play = new Play())
		{
			play.ToShooting();
			// A new CreateTarget with the third layer's bottle prefab sends curved bottles by
			// default, one more within each 2.1 s.
			GameObject spawnerObj = new GameObject("Spawner");
			CreateTarget spawner = spawnerObj.AddComponent<CreateTarget>();
			spawner.bottlePrefab = Holder<ThirdLayer>().bottlePrefab;
			spawner.Level1InitPoint = Holder<FirstLayer>().Level1InitPoint;
			play.Do("wait 0.1");
			Assert.Equal(TargetManager.RotationType.CurveRotation, Host.Find("CurveBottle").GetComponent<TargetManager>().rotationType);
			int count = Engine.objects.FindAll(go => go.name == "CurveBottle(Clone)").Count;
			play.Do("wait 2.1");
			Assert.Equal(count + 1, Engine.objects.FindAll(go => go.name == "CurveBottle(Clone)").Count);
			// Mode First turns new bottles linear; after 4 s of Second and 4 s of Idle, the clone
			// count is back at or below what it was before Second.
			spawner.currTargetLevel = CreateTarget.TargetLevels.First;
			play.Do("wait 2.1");
			GameObject linear = Host.Find("CurveBottle");
			Assert.Equal(TargetManager.RotationType.Linear, linear.GetComponent<TargetManager>().rotationType);
			count = Engine.objects.FindAll(go => go.name == "CurveBottle(Clone)").Count;
			spawner.currTargetLevel = CreateTarget.TargetLevels.Second;
			play.Do("wait 4");
			spawner.currTargetLevel = CreateTarget.TargetLevels.Idle;
			play.Do("wait 4");
			Assert.True(Engine.objects.FindAll(go => go.name == "CurveBottle(Clone)").Count <= count);
		}
	}

	[Fact]
	public void CameraShakeJittersThenRestores()
	{
		using(Play play = new Play())
		{
			play.ToTiles();
			// The GUI camera: the main one's ShakeCamera would put it back whatever CameraShake does.
			GameObject cam = GameObject.FindWithTag(Tags.GUI_CAM);
			CameraShake shake = cam.AddComponent<CameraShake>();
			Vector3 rest = cam.transform.localPosition;
			shake.shakeCamera(0.5f, 0.3f);
			play.Do("wait 0.1");
			Assert.NotEqual(rest, cam.transform.localPosition);
			// A second shake started while one runs still ends with the camera back at rest and
			// isShakeCamera false within 0.6 s.
			shake.shakeCamera(0.5f, 0.3f);
			play.Do("wait 0.6");
			Assert.Equal(rest, cam.transform.localPosition);
			Assert.False(shake.isShakeCamera);
		}
	}

	[Fact]
	public void GunFirePlaysTheFireAnimation()
	{
		using(Play play = new Play())
		{
			play.ToShooting();
			// Firing switches the gun's animation clip to FireAnim and plays it.
			Holder<GunAssembler>().playerBulletFire();
			Assert.Equal("FireAnim", Holder<GunAssembler>().animObj.clip);
			Assert.True(Holder<GunAssembler>().animObj.isPlaying);
		}
	}
}
