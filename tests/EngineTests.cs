/*
 * Checks engine rules through Play sessions: taps reach only the current layer's buttons, a
 * destroyed observer gets no message, a wait ends while time is stopped, and muted music stays
 * silent.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;
using Xunit;

/// <summary>
/// The rules of the studio engine that the game rests on.
/// </summary>
public class EngineTests
{
	[Fact]
	public void ButtonOutsideTheCurrentLayerPostsNothing()
	{
		using(Play play = new Play())
		{
			play.Do("wait 0.2", "tap HighScore", "wait 0.5");
			Assert.Equal("HighScore", GameEngine.CurrentLayer);
			// NewGame lies outside the HighScore layer, so tapping it loads nothing until Back
			// returns to the menu layer.
			Assert.DoesNotContain("scene InGame loaded", play.Do("tap NewGame", "wait 0.1"));
			play.Do("tap Back", "wait 0.5");
			Assert.Contains("scene InGame loaded", play.Do("tap NewGame"));
		}
	}

	[Fact]
	public void DestroyedObserverGetsNothing()
	{
		using(Play play = new Play())
		{
			play.ToShooting();
			// The menu's options handler would switch the music back on.
			play.Do("tap Pause", "wait 0.5", "tap PauseScreen/Options", "wait 0.5", "tap Music");
			Assert.False(SoundManager.IsGameSound);
		}
	}

	[Fact]
	public void WaitEndsWhileTimeIsStopped()
	{
		using(Play play = new Play())
		{
			play.Do("wait 0.2");
			GameObject.Find("IxlaVelShare").GetComponent<SocialShare>().Share("message");
			play.Do("wait 1.5");
			Assert.Equal(0, Time.timeScale);
			play.Do("tap back", "wait 0.2");
			// Back brings timeScale back between 0.2 and 0.4 s later while it is still 0, so that
			// wait runs on unscaled time.
			Assert.Equal(0, Time.timeScale);
			play.Do("wait 0.2");
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void MusicOffKeepsPlayBGSoundSilent()
	{
		using(Play play = new Play())
		{
			play.Do("wait 0.2", "tap Options", "wait 0.5", "tap Music");
			Assert.DoesNotContain("sound:", play.Do("tap OptionScreen/Back", "wait 0.5", "tap NewGame", "wait 0.5"));
			SoundManager.PlayBGSound(6);
			Assert.Equal("", play.Do("wait 0.1"));
		}
	}
}
