using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// One kept component holding the game's clips, with a source for the music and one for the
	/// effects.
	/// </summary>
	public abstract class _SFXController : MonoBehaviour
	{
		public AudioClip[] Clips;
		public static bool IsGameSound = true;
		public static bool IsSFXSound = true;

		static _SFXController instance;
		AudioSource bgSource;
		AudioSource sfxSource;

		protected virtual void Awake()
		{
			instance = this;
			IsGameSound = true;
			IsSFXSound = true;
			bgSource = gameObject.AddComponent<AudioSource>();
			bgSource.loop = true;
			sfxSource = gameObject.AddComponent<AudioSource>();
		}

		/// <summary>
		/// Loops clip i as music; with music off the clip is only kept for ResumeBGSound.
		/// </summary>
		public static void PlayBGSound(int i)
		{
			instance.bgSource.clip = instance.Clips[i];
			if(IsGameSound)
				instance.bgSource.Play();
		}

		public static void PauseBGSound(int i)
		{
			instance.bgSource.Pause();
		}

		public static void ResumeBGSound()
		{
			if(instance.bgSource.clip != null && !instance.bgSource.isPlaying)
				instance.bgSource.Play();
		}

		public static void changeBGSoundVolume(float volume)
		{
			instance.bgSource.volume = volume;
		}

		public static void PlaySound(int i)
		{
			instance.sfxSource.PlayOneShot(instance.Clips[i]);
		}

		public static void Mute(bool isMute)
		{
			instance.sfxSource.mute = isMute;
		}
	}
}
