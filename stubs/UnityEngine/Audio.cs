// Stands in for the engine's audio: sources that hold what is set on them and whether they play,
// clips with a length, and the listener's pause and volume. Nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		float startTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		// Plays until stopped, or until a clip that does not loop has run its length.
		public bool isPlaying
		{
			get
			{
				if (!playing || !isActiveAndEnabled) return false;
				return clip == null || loop || Time.unscaledTime - startTime < clip.length;
			}
		}

		public void Play()
		{
			if (!isActiveAndEnabled) return;
			playing = true;
			startTime = Time.unscaledTime;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public static class AudioListener
	{
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1f;

		internal static void Reset()
		{
			pause = false;
			volume = 1f;
		}
	}
}
