// Stand-in for the Unity engine (UnityEngine): AudioSource and AudioClip; what plays is printed as one line when Host.PrintSound is set.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		[field: System.NonSerialized] public bool isPlaying { get; private set; }

		bool Audible { get { return enabled && m_GameObject.m_ActiveH && m_GameObject.Live; } }

		public void Play()
		{
			if (clip != null && Audible)
			{
				isPlaying = true;
				Say("music " + clip.name);
			}
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null && Audible)
			{
				Say("fx " + clip.name);
			}
		}

		public void Stop()
		{
			if (isPlaying)
			{
				isPlaying = false;
				Say("music stop");
			}
		}

		static void Say(string what)
		{
			if (Host.PrintSound)
			{
				Host.Print("[sound] " + what);
			}
		}
	}
}
