// Stand-in for the engine's (UnityEngine's) Animation and audio: clips with a length that play for
// that long, and audio sources that print a line when a clip starts, unless muted.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		Dictionary<string, float> lengths = new Dictionary<string, float>();
		public string clip;
		float endTime;

		public void AddClip(string name, float length) { lengths[name] = length; }

		public void Play(string animation)
		{
			if (!lengths.ContainsKey(animation)) return;
			clip = animation;
			endTime = Time.time + lengths[animation];
		}
		public void CrossFade(string animation) { Play(animation); }
		public bool isPlaying { get { return clip != null && Time.time < endTime; } }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Started(clip);
		}
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { Started(oneShot); }

		void Started(AudioClip started)
		{
			if (!mute && started != null) Debug.Log("sound: " + started.name + (loop ? " (loop)" : "") + " volume " + volume);
		}
	}
}
