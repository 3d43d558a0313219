// Stand-in for the Unity engine's audio types (AudioSource, AudioClip, AudioRolloffMode): plain working code, not Unity's; no sound is made.
namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic = 0,
		Linear = 1
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		float _volume = 1f;
		bool playing;
		float playStartTime;

		public AudioClip clip;
		public bool loop;
		public bool bypassEffects;
		public bool playOnAwake = true;
		public int priority = 128;
		public float pitch = 1f;
		public float dopplerLevel = 1f;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public float spatialBlend;
		public float spread;
		public float panStereo;

		public float volume
		{
			get { return _volume; }
			set { _volume = Mathf.Clamp01(value); }
		}

		public bool isPlaying
		{
			// Ends after the clip length in scaled game time and ignores pitch; Unity audio
			// ignores Time.timeScale, and pitch changes how long a clip plays.
			get { return playing && clip != null && (loop || Time.time - playStartTime < clip.length); }
		}

		public void Play()
		{
			playing = true;
			playStartTime = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
