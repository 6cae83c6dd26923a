using UnityEngine;
using System.Collections;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// The input layer that decides which screen takes taps, the internet check, and pausing.
	/// </summary>
	public static class GameEngine
	{
		public static string CurrentLayer = "Base";
		static bool isMusicPaused;

		public static bool IsInternetConnection()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		public static void PauseGame(bool pauseMusic)
		{
			Time.timeScale = 0;
			isMusicPaused = pauseMusic;
			if(pauseMusic)
				_SFXController.PauseBGSound(0);
		}

		public static void UnPauseGame()
		{
			Time.timeScale = 1;
			if(isMusicPaused)
				_SFXController.ResumeBGSound();
			isMusicPaused = false;
		}

		/// <summary>
		/// Waits that many real seconds, so it ends while time is stopped.
		/// </summary>
		public static IEnumerator Wait(float seconds)
		{
			float end = Time.realtimeSinceStartup + seconds;
			while(Time.realtimeSinceStartup < end)
				yield return null;
		}
	}
}
