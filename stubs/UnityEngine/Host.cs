// Stand-in for the Unity engine (UnityEngine): the host API through which the host program and the other stand-ins drive the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		public static System.IO.TextWriter Out = Console.Out;
		public static string DataDir = ".data";
		public static SystemLanguage Language = SystemLanguage.English;
		public static string DeviceId = "android-0001";
		public static int Seed = 1;
		public static int ScreenWidth = 1280, ScreenHeight = 720;
		public static bool PrintSound = true;
		public static bool MouseHeld;
		public static Vector3 MousePosition;
		public static event Action<WebRequest, WebReply> WebAnswered;
		public static event Action<int> SceneLoaded;

		public static DateTime Start = DateTime.Now;	// the phone's clock at the start (the servers' stand-ins read it too)
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly Dictionary<string, Func<Object>> makers = new Dictionary<string, Func<Object>>();
		internal static readonly Dictionary<string, Object> made = new Dictionary<string, Object>();
		internal static readonly Dictionary<string, Func<WebRequest, WebReply>> webs = new Dictionary<string, Func<WebRequest, WebReply>>();
		internal static readonly Dictionary<string, object> javas = new Dictionary<string, object>();

		public static void Print(string line) { Out.WriteLine(line); }
		public static DateTime Now { get { return Start.AddSeconds(Time.realtimeSinceStartup); } }
		public static bool QuitRequested { get; internal set; }
		public static int Pending { get { return WWW.inFlight.Count + Engine.messages.Count + (Engine.loadIndex >= 0 || Engine.asyncLoad != null ? 1 : 0); } }

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }
		public static void RegisterResource(string path, Func<Object> make) { makers[path] = make; }
		public static void RegisterWeb(string host, Func<WebRequest, WebReply> serve) { webs[host] = serve; }
		public static void RegisterJava(string className, object handler) { javas[className] = handler; }
		public static void UnitySendMessage(string objectName, string method, string arg) { Engine.messages.Enqueue(new[] { objectName, method, arg }); }

		public static void LoadFirstScene() { Engine.LoadScene(0, true); }
		public static void Step() { Engine.Frame(); }
		public static void KeyUp(KeyCode key) { Input.queued.Add(key); }
		// the live scene objects without a parent, in creation order (the host's `show` walks them)
		public static GameObject[] Roots { get { return Engine.objects.FindAll(g => g.Live && g.m_Transform.m_Parent == null).ToArray(); } }

		public static GameObject Asset(GameObject root)
		{
			root.asset = true;
			foreach (Component c in root.components)
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null)
				{
					m.on = false;
					m.StopAllCoroutines();
				}
			}
			foreach (Transform t in root.m_Transform.children)
			{
				Asset(t.m_GameObject);
			}
			return root;
		}

		internal static void Answered(WebRequest request, WebReply reply)
		{
			if (WebAnswered != null)
			{
				WebAnswered(request, reply);
			}
		}

		internal static void Loaded(int index)
		{
			if (SceneLoaded != null)
			{
				SceneLoaded(index);
			}
		}
	}

	public class WebRequest
	{
		public string Url, Host, Path;
		public Dictionary<string, string> Form;
		public int Version = -1;
	}

	public class WebReply
	{
		public string Text = "";
		public string Error;
		public Texture2D Texture;
		public AssetBundle Bundle;
	}
}
