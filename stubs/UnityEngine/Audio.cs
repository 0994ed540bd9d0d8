// Stand-in for Unity: audio components that play nothing.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioListener : Behaviour
	{
	}

	/// <summary>Keeps its settings; "playing" lasts until Stop, since no sound is made.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		public bool loop { get; set; }

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}

namespace UnityEngine.Audio
{
	/// <summary>Present so that the namespace exists for the files that import it.</summary>
	public sealed class AudioMixer : Object
	{
	}
}
