// Stand-in for the Unity engine (UnityEngine): simulated time, input, screen, application, scenes, random numbers, debug output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27 }
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
		French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish,
		Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Time
	{
		internal static double now;
		static float dt = 1f / 60;
		static float scale = 1;

		public static float deltaTime { get { return dt; } }
		public static float time { get { return (float)now; } }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void Advance()
		{
			frameCount++;
			// Every frame lasts exactly 1/60 second times timeScale, whatever the real elapsed
			// time. For example, a timeScale of 0.5 gives a deltaTime of 1/120.
			dt = scale / 60;
			now += scale / 60.0;
			// Real time is derived from the frame count alone: frame 120 reads 2 seconds, even
			// while timeScale is 0, unlike Unity's wall clock.
			realtimeSinceStartup = frameCount / 60f;
		}
	}

	public static class Input
	{
		internal static HashSet<KeyCode> queued = new HashSet<KeyCode>();
		static HashSet<KeyCode> up = new HashSet<KeyCode>();
		static bool held, wasHeld;
		static Vector3 mouse;

		internal static void Sample()
		{
			wasHeld = held;
			held = Host.MouseHeld;
			mouse = Host.MousePosition;
			HashSet<KeyCode> swap = up;
			up = queued;
			queued = swap;
			queued.Clear();
		}

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 is simulated, so any other button always reads as not held, not pressed
		/// and not released.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
	}

	public static class Screen
	{
		public static int width { get { return Host.ScreenWidth; } }
		public static int height { get { return Host.ScreenHeight; } }
		public static ScreenOrientation orientation { get; set; }
		public static int sleepTimeout { get; set; }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Host.DeviceId; } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return Host.Language; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; }
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index) { Engine.loadIndex = index; }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			Engine.asyncIndex = index;
			Engine.asyncLoad = new AsyncOperation();
			return Engine.asyncLoad;
		}

		public static void Quit()
		{
			Host.QuitRequested = true;
			Host.Print("[app] quit");
			Host.Out.Flush();
		}
	}

	public static class Random
	{
		static System.Random rng;
		static int seeded;

		static System.Random R
		{
			get
			{
				if (rng == null || seeded != Host.Seed)
				{
					seeded = Host.Seed;
					rng = new System.Random(seeded);
				}
				return rng;
			}
		}

		/// <summary>
		/// NextDouble never returns 1, while Unity's Random.value and float Range can return their
		/// upper bound.
		/// </summary>
		public static float value { get { return (float)R.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : R.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)R.NextDouble() * (max - min); }
	}

	// the game's debug output is not shown (a release build)
	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { }
	}

	public static class GUI
	{
		public static Color color { get; set; }
		public static void Label(Rect position, string text) { }
	}
}
