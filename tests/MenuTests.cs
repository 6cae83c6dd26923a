/*
 * Drives the example host through the splash, menu and its screens with scripted waits, taps and
 * network switches, then checks printed lines, scene objects, textures and saved preferences. Each
 * test opens a Play, which starts on a fresh prefs file and captures console output. Do returns
 * only what was printed since its previous call, so each assertion sees the effect of just the
 * commands given. Tests that change static state (the record cap, owned products) restore it in
 * finally blocks, since all tests share one process.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;
using Xunit;

/// <summary>
/// The splash, the menu and its screens, the purchases and the leaderboard.
/// </summary>
public class MenuTests
{
	static void SaveScores()
	{
		// The scores are saved out of order so the tests can check sorting: the board should read
		// bob 75, ann 40, cy 12.
		HighScoreManager.saveHighScore(40, "ann", "DualPistol");
		HighScoreManager.saveHighScore(75, "bob", "DualPistol");
		HighScoreManager.saveHighScore(12, "cy", "DualPistol");
	}

	[Fact]
	public void SplashForwardsToTheMenuAndKeepsItsObjects()
	{
		using(Play play = new Play())
		{
			// Both objects are captured before the splash forwards, so the Assert.Same checks
			// later prove they survive scene loads and are not recreated.
			GameObject manager = GameObject.Find("GameManager"), share = GameObject.Find("IxlaVelShare");
			Assert.Contains("scene Menu loaded", play.Do("wait 0.04"));
			// With fresh prefs the game shows its two-page help first, so two taps on it come
			// before TapText starts play.
			play.Do("wait 0.2", "tap NewGame", "wait 0.2", "tap HelpScreen/Help", "tap HelpScreen/Help", "wait 0.5", "tap TapText", "tap Pause", "wait 0.5");
			Assert.Contains("scene Menu loaded", play.Do("tap PauseScreen/MainMenu"));
			Assert.Same(manager, GameObject.Find("GameManager"));
			Assert.Same(share, GameObject.Find("IxlaVelShare"));
			// Returning to Menu must not bring the splash back.
			Assert.Null(GameObject.Find("Splash"));
		}
	}

	[Fact]
	public void MenuPlaysMusicAndShowsAnInterstitialUnlessAdFree()
	{
		using(Play play = new Play())
		{
			string opened = play.Do("wait 0.1");
			Assert.Contains("sound: MenuMusic (loop)", opened);
			Assert.Contains("ad: interstitial", opened);
		}
		using(Play play = new Play())
		{
			// The purchase flag is set before the wait in which Menu loads, so the menu sees it
			// when choosing whether to show the ad.
			PlayerPrefs.SetString("RemoveAdds", "Purchased");
			Assert.DoesNotContain("ad: interstitial", play.Do("wait 0.1"));
		}
	}

	[Fact]
	public void NewGameLoadsTheGame()
	{
		using(Play play = new Play())
		{
			Assert.Contains("scene InGame loaded", play.Do("wait 0.2", "tap NewGame"));
		}
	}

	[Fact]
	public void HighScoreScreenShowsTheBoardAndGoesBack()
	{
		using(Play play = new Play())
		{
			SaveScores();
			play.Do("wait 0.2", "tap HighScore", "wait 0.3");
			Assert.Equal(Vector3.zero, Host.Find("HighScoreScreen").transform.position);
			// Five rows are always shown; names come out in upper case, and rows without a record
			// show dashes.
			string[] names = { "BOB", "ANN", "CY", "-", "-" }, scores = { "75", "40", "12", "-", "-" };
			for(int i = 0; i < 5; i++)
			{
				Assert.Equal(names[i], Host.Find("PlayerName_" + (i + 1)).GetComponent<exSpriteFont>().text);
				Assert.Equal(scores[i], Host.Find("Score_" + (i + 1)).GetComponent<exSpriteFont>().text);
			}
			play.Do("tap Back", "wait 0.3");
			Assert.Null(Host.Find("HighScoreScreen"));
			// NewGame still responds after Back, so the menu's input has been restored.
			Assert.Contains("scene InGame loaded", play.Do("tap NewGame"));
		}
	}

	[Fact]
	public void ChallengeMailsTheTopScoreOrAlerts()
	{
		using(Play play = new Play())
		{
			play.Do("wait 0.2", "tap HighScore", "wait 0.3");
			// With no scores saved there is nothing to challenge with; after SaveScores the mail
			// carries the top score, 75.
			Assert.Contains("alert: Sorry...!!! | Leaderboard not available", play.Do("tap Challenge"));
			SaveScores();
			Assert.Contains("mail: Beat my High score |  Let’s see who is better at shooting bottles! Beat my score 75 ", play.Do("tap Challenge"));
			// With the network off, the connection alert wins even though scores exist.
			Assert.Contains("alert: Sorry | Please check your Internet Connection", play.Do("net off", "tap Challenge"));
		}
	}

	[Fact]
	public void OptionsSwitchMusicAndSound()
	{
		using(Play play = new Play())
		{
			play.Do("wait 0.2", "tap Options", "wait 0.3");
			Assert.Equal("MusicON", Play.Texture("MusicImg"));
			Assert.Equal("SoundON", Play.Texture("SFXImg"));
			play.Do("tap Music", "tap SFX");
			Assert.Equal("MusicOFF", Play.Texture("MusicImg"));
			Assert.Equal("SoundOFF", Play.Texture("SFXImg"));
			// Turning music off stops the first AudioSource on the persistent GameManager.
			Assert.False(GameObject.Find("GameManager").GetComponents<AudioSource>()[0].isPlaying);
			SoundManager.PlaySound(2);
			Assert.Contains("sound: MenuMusic", play.Do("tap Music"));
			// Leaving and reopening Options shows the switches keep their state.
			play.Do("tap OptionScreen/Back", "wait 0.3", "tap Options", "wait 0.3");
			Assert.Equal("MusicON", Play.Texture("MusicImg"));
			Assert.Equal("SoundOFF", Play.Texture("SFXImg"));
			play.Do("tap SFX");
			SoundManager.PlaySound(2);
			// Do with no commands just collects what PlaySound(2) printed now that sound effects
			// are on again.
			Assert.Contains("sound: Shot", play.Do());
		}
	}

	[Fact]
	public void OptionsScreenTakesTheMenuOffInputWhileItSlidesIn()
	{
		using(Play play = new Play())
		{
			// The HighScore tap lands while Options slides in and is ignored; the current layer
			// stays Option.
			play.Do("wait 0.2", "tap Options", "tap HighScore", "wait 0.5");
			Assert.Null(Host.Find("HighScoreScreen"));
			Assert.Equal("Option", GameEngine.CurrentLayer);
			play.Do("tap OptionScreen/Back", "wait 0.3");
			Assert.Null(Host.Find("OptionScreen"));
		}
	}

	[Fact]
	public void RemoveAdsPurchaseIsRefusedOrAlreadyOwned()
	{
		using(Play play = new Play())
		{
			play.Do("wait 0.2", "tap Options", "wait 0.3");
			// In the host the store refuses the purchase, so the flag stays false.
			string bought = play.Do("tap RemoveAd");
			Assert.Contains("progress: RemoveAd | Processing......", bought);
			Assert.Contains("alert: Purchase Failed", bought);
			Assert.False(MainMenu.isRemoveAddsPurchased);
			Assert.Contains("alert: Sorry | Please check your Internet Connection", play.Do("net off", "tap RemoveAd"));
		}
		using(Play play = new Play())
		{
			PlayerPrefs.SetString("RemoveAdds", "Purchased");
			play.Do("wait 0.2", "tap Options", "wait 0.3");
			Assert.Contains("alert: Alert...!!! | Already Purchased.", play.Do("tap RemoveAd"));
		}
	}

	[Fact]
	public void RestoreBringsBackAnOwnedProduct()
	{
		using(Play play = new Play())
		{
			play.Do("wait 0.2", "tap Options", "wait 0.3");
			Assert.Contains("alert: Sorry | Please check your Internet Connection", play.Do("net off", "tap Restore", "net on"));
			// The owned list is static, so it is cleared in finally to keep the product out of
			// later tests.
			GoogleIAB.ownedProducts.Add("sd.removeads");
			try
			{
				Assert.Contains("alert: Restore Sucessful", play.Do("tap Restore"));
			}
			finally
			{
				GoogleIAB.ownedProducts.Clear();
			}
			Assert.True(MainMenu.isRemoveAddsPurchased);
			// After the list is cleared a second restore finds nothing.
			Assert.Contains("alert: Alert...!!! | Nothing to Restore!.", play.Do("tap Restore"));
			// Reloading the menu shows the restored purchase was recorded and suppresses the ad.
			Application.LoadLevel("Menu");
			Assert.DoesNotContain("ad: interstitial", play.Do("wait 0.1"));
		}
	}

	[Fact]
	public void HelpShowsTwoPagesThenSlidesAway()
	{
		using(Play play = new Play())
		{
			play.Do("wait 0.2", "tap Help", "wait 0.3");
			Assert.Equal(new Vector3(0, 0, -1), Host.Find("HelpScreen").transform.position);
			Assert.Null(Play.Texture("HelpScreen/Help"));
			play.Do("tap HelpScreen/Help");
			Assert.Equal("Help_2", Play.Texture("HelpScreen/Help"));
			play.Do("tap HelpScreen/Help", "wait 0.3");
			Assert.Null(Host.Find("HelpScreen"));
			Assert.Contains("scene InGame loaded", play.Do("tap NewGame"));
		}
	}

	[Fact]
	public void LeaderboardKeepsTheBestScoresInOrder()
	{
		using(Play play = new Play())
		{
			// With a cap of three, saving dee 50 pushes out cy 12; the cap goes back to five
			// because other tests expect five rows.
			HighScoreManager.setMaxNoOfRecords(3);
			try
			{
				SaveScores();
				HighScoreManager.saveHighScore(50, "dee", "DualPistol");
				string[] board = HighScoreManager.displayHighScore("DualPistol");
				Assert.Equal("bob\ndee\nann\n", board[0]);
				Assert.Equal("75\n50\n40\n", board[1]);
				HighScoreManager.resetHighScore("DualPistol");
				Assert.False(PlayerPrefs.HasKey("TotalPlayerDualPistol"));
			}
			finally
			{
				HighScoreManager.setMaxNoOfRecords(5);
			}
		}
	}

	[Fact]
	public void LeaderboardRefusesEmptyAndUnknownNames()
	{
		using(Play play = new Play())
		{
			// An empty leaderboard name is rejected with a printed message, and no TotalPlayer key
			// is written.
			HighScoreManager.saveHighScore(10, "ann", "");
			Assert.Null(HighScoreManager.displayHighScore(""));
			Assert.Null(HighScoreManager.displayHighScore("Unknown"));
			HighScoreManager.resetHighScore("Unknown");
			string said = play.Do();
			Assert.Contains("Enter LeaderBoard Name.", said);
			Assert.Contains("leaderboard not found", said);
			Assert.False(PlayerPrefs.HasKey("TotalPlayer"));
		}
	}
}
