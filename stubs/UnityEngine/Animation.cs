// Stand-in for the Unity engine (UnityEngine): legacy Animation playing named clips for their length and firing their events.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public float length { get; set; }
		public float frameRate { get; set; } = 60;
		public WrapMode wrapMode { get; set; }

		public void AddEvent(AnimationEvent e)
		{
			int i = events.FindLastIndex(x => x.time <= e.time);
			events.Insert(i + 1, e);
		}
	}

	public class Animation : Behaviour
	{
		List<string> names = new List<string>();
		List<AnimationClip> clips = new List<AnimationClip>();
		[System.NonSerialized] AnimationClip playing;
		[System.NonSerialized] WrapMode mode;
		[System.NonSerialized] float t;
		[System.NonSerialized] int next;

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool isPlaying { get { return playing != null; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			names.Add(newName);
			clips.Add(clip);
		}

		public bool Play() { return clip != null && Start(clip); }

		public bool Play(string animation)
		{
			int i = names.IndexOf(animation);
			if (i >= 0)
			{
				return Start(clips[i]);
			}
			return clip != null && clip.name == animation && Start(clip);
		}

		public void Stop() { playing = null; }

		bool Start(AnimationClip c)
		{
			if (!m_GameObject.m_ActiveH || !m_GameObject.Live)
			{
				return false;
			}
			playing = c;
			mode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode;
			t = 0;
			next = 0;
			return true;
		}

		internal override void Activate()
		{
			if (enabled && playAutomatically && clip != null && playing == null)
			{
				Start(clip);
			}
		}

		internal override void Deactivate(bool gone) { playing = null; }

		/// <summary>
		/// Only the clock and the animation events move here. No curve of the clip is sampled, so
		/// nothing that Unity would animate is changed.
		/// </summary>
		internal void Tick()
		{
			AnimationClip c = playing;
			if (c == null || dead || !enabled || !m_GameObject.m_ActiveH || !m_GameObject.Live)
			{
				return;
			}
			t += Time.deltaTime;
			while (true)
			{
				while (next < c.events.Count && c.events[next].time <= t)
				{
					AnimationEvent e = c.events[next++];
					m_GameObject.Send(e.functionName, null, false);
					if (playing != c)
					{
						return;
					}
				}
				if (t < c.length)
				{
					return;
				}
				// Only Loop wraps around. PingPong ends here like Once, stopping at the clip's
				// length, whereas Unity plays a PingPong clip back and forth without end.
				if (mode == WrapMode.Loop && c.length > 0)
				{
					t -= c.length;
					next = 0;
				}
				else
				{
					if (mode != WrapMode.ClampForever)
					{
						playing = null;
					}
					return;
				}
			}
		}
	}
}
