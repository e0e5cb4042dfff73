// Stand-in for the Unity engine (UnityEngine): the engine's core: scene registries, deferred life cycle, the frame, destruction, scene loads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Engine
	{
		internal sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string name;
			internal double at;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> monos = new List<MonoBehaviour>();
		internal static readonly List<Animation> anims = new List<Animation>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Component> pending = new List<Component>();
		internal static readonly Queue<string[]> messages = new Queue<string[]>();
		static readonly HashSet<string> errors = new HashSet<string>();
		static readonly List<Collider> live = new List<Collider>();
		static HashSet<long> touching = new HashSet<long>(), touchingNext = new HashSet<long>();
		internal static int building, loadIndex = -1, asyncIndex;
		internal static AsyncOperation asyncLoad;

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour)
			{
				monos.Add((MonoBehaviour)c);
			}
			else if (c is Animation)
			{
				anims.Add((Animation)c);
			}
			else if (c is Collider)
			{
				colliders.Add((Collider)c);
			}
		}

		// runs code that creates objects (a scene builder, a resource maker, Instantiate): Awake and OnEnable wait until it is done
		internal static void Build(Action make)
		{
			building++;
			try
			{
				make();
			}
			finally
			{
				building--;
			}
			if (building == 0)
			{
				Component[] list = pending.ToArray();
				pending.Clear();
				foreach (Component c in list)
				{
					c.pending = false;
				}
				foreach (Component c in list)
				{
					if (!c.dead && c.m_GameObject.m_ActiveH && c.m_GameObject.Live)
					{
						c.Activate();
					}
				}
			}
		}

		internal static void Run(MonoBehaviour m, Action<MonoBehaviour> hook, string name)
		{
			if (hook != null)
			{
				try
				{
					hook(m);
				}
				catch (Exception e)
				{
					Fail(m, name, e);
				}
			}
		}

		// an exception in game code: Unity logs it and goes on; printed once per place and message
		internal static void Fail(object target, string method, Exception e)
		{
			string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			string line = "[error] " + target.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message + " " + at;
			if (errors.Add(line))
			{
				Host.Print(line);
			}
		}

		internal static void Kill(Object o)
		{
			if (o == null)
			{
				return;
			}
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null)
			{
				Transform p = g.m_Transform.m_Parent;
				if (p != null)
				{
					p.children.Remove(g.m_Transform);
				}
				KillTree(g);
			}
			else if (c != null && !(c is Transform))
			{
				KillComponent(c);
				c.m_GameObject.components.Remove(c);
			}
			else if (c == null)
			{
				o.dead = true;
			}
		}

		static void KillTree(GameObject g)
		{
			foreach (Transform t in g.m_Transform.children.ToArray())
			{
				KillTree(t.m_GameObject);
			}
			foreach (Component c in g.components.ToArray())
			{
				KillComponent(c);
			}
			g.dead = true;
		}

		static void KillComponent(Component c)
		{
			if (c.m_GameObject.Live)
			{
				c.Deactivate(true);
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.awoken)
				{
					Run(m, m.hooks.OnDestroy, "OnDestroy");
				}
			}
			c.dead = true;
		}

		internal static void Frame()
		{
			Time.Advance();
			Input.Sample();
			int n = messages.Count;
			for (int i = 0; i < n; i++)
			{
				string[] msg = messages.Dequeue();
				GameObject g = GameObject.Find(msg[0]);
				if (g != null)
				{
					g.Send(msg[1], msg[2], true);
				}
			}
			WWW.Tick();
			if (asyncLoad != null && loadIndex < 0)
			{
				// Progress rises by a fixed 0.3 each frame, so it goes 0.3, 0.6 and then 0.9 on
				// the third frame, when the load is queued for the end of that frame. Unity's
				// progress instead follows the real loading work.
				asyncLoad.progress = Math.Min(0.9f, asyncLoad.progress + 0.3f);
				if (asyncLoad.progress >= 0.9f)
				{
					loadIndex = asyncIndex;
				}
			}
			for (int i = 0; i < monos.Count; i++)
			{
				MonoBehaviour m = monos[i];
				if (m.on && !m.started)
				{
					m.started = true;
					Run(m, m.hooks.Start, "Start");
				}
			}
			// Triggers are checked here before FixedUpdate, while Unity raises trigger messages
			// after its physics step, which follows FixedUpdate. This stub also needs no Rigidbody
			// or trigger flag, only sends OnTriggerEnter, and never sends Stay or Exit.
			Triggers();
			n = monos.Count;
			if (Time.timeScale > 0)
			{
				// With a fixed 1/60 step, FixedUpdate runs exactly once per frame while time is
				// not paused. Unity runs it zero or more times per frame, depending on its fixed
				// timestep.
				Pass(n, h => h.FixedUpdate, "FixedUpdate");
			}
			Pass(n, h => h.Update, "Update");
			foreach (Invocation inv in invokes.FindAll(i => i.at <= Time.now + 1e-9))
			{
				invokes.Remove(inv);
				if (!inv.owner.dead)
				{
					Messages.Send(inv.owner, inv.name, null, false);
				}
			}
			for (int i = 0; i < routines.Count; i++)
			{
				Coroutine c = routines[i];
				if (!c.done && c.Ready)
				{
					c.Advance();
				}
			}
			routines.RemoveAll(c => c.done);
			for (int i = 0; i < anims.Count; i++)
			{
				anims[i].Tick();
			}
			Pass(n, h => h.LateUpdate, "LateUpdate");
			// OnGUI is called once per frame here, whereas Unity calls it at least once per GUI
			// event, for example once for layout and once for repaint.
			Pass(n, h => h.OnGUI, "OnGUI");
			EndOfFrame();
		}

		static void Pass(int n, Func<Hooks, Action<MonoBehaviour>> which, string name)
		{
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour m = monos[i];
				if (m.on && m.started)
				{
					Action<MonoBehaviour> hook = which(m.hooks);
					if (hook != null)
					{
						Run(m, hook, name);
					}
				}
			}
		}

		static void EndOfFrame()
		{
			Reap();
			Compact();
			if (loadIndex >= 0)
			{
				LoadScene(loadIndex);
			}
		}

		static void Reap()
		{
			while (doomed.Count > 0)
			{
				Object[] list = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in list)
				{
					Kill(o);
				}
			}
		}

		static void Compact()
		{
			objects.RemoveAll(g => !g.Live);
			monos.RemoveAll(c => c.dead || !c.m_GameObject.Live);
			anims.RemoveAll(c => c.dead || !c.m_GameObject.Live);
			colliders.RemoveAll(c => c.dead || !c.m_GameObject.Live);
			routines.RemoveAll(c => c.done || c.owner.dead);
			invokes.RemoveAll(i => i.owner.dead);
		}

		// as in Unity, the first scene gets no OnLevelWasLoaded
		internal static void LoadScene(int index, bool first = false)
		{
			loadIndex = -1;
			foreach (GameObject g in objects.ToArray())
			{
				if (g.Live && !g.keep && g.m_Transform.m_Parent == null)
				{
					Kill(g);
				}
			}
			Compact();
			Application.loadedLevel = index;
			Action build;
			if (Host.scenes.TryGetValue(index, out build))
			{
				Build(build);
				Reap();
				Compact();
			}
			else
			{
				Host.Print("[engine] no scene registered for level " + index);
			}
			if (!first)
			{
				SendAll("OnLevelWasLoaded", index);
			}
			if (asyncLoad != null)
			{
				asyncLoad.progress = 1;
				asyncLoad.isDone = true;
				asyncLoad = null;
			}
			Host.Loaded(index);
		}

		internal static void SendAll(string method, object value)
		{
			int n = monos.Count;
			for (int i = 0; i < n; i++)
			{
				if (monos[i].on)
				{
					Messages.Send(monos[i], method, value, true);
				}
			}
		}

		// OnTriggerEnter on both objects when two active colliders (2D boxes) begin to overlap; sweep along x
		static void Triggers()
		{
			live.Clear();
			foreach (Collider c in colliders)
			{
				if (!c.dead && c.enabled && c.m_GameObject.m_ActiveH && c.m_GameObject.Live)
				{
					c.box = c.Box();
					live.Add(c);
				}
			}
			live.Sort((p, q) => p.box.x.CompareTo(q.box.x));
			List<Collider> enters = new List<Collider>();
			touchingNext.Clear();
			for (int i = 0; i < live.Count; i++)
			{
				Rect a = live[i].box;
				for (int j = i + 1; j < live.Count && live[j].box.x < a.x + a.width; j++)
				{
					Rect b = live[j].box;
					if (a.y < b.y + b.height && b.y < a.y + a.height && !Related(live[i], live[j]))
					{
						long key = ((long)Math.Min(live[i].id, live[j].id) << 32) | (uint)Math.Max(live[i].id, live[j].id);
						touchingNext.Add(key);
						if (!touching.Contains(key))
						{
							enters.Add(live[i]);
							enters.Add(live[j]);
						}
					}
				}
			}
			HashSet<long> swap = touching;
			touching = touchingNext;
			touchingNext = swap;
			for (int i = 0; i < enters.Count; i += 2)
			{
				enters[i].m_GameObject.Send("OnTriggerEnter", enters[i + 1], true);
				enters[i + 1].m_GameObject.Send("OnTriggerEnter", enters[i], true);
			}
		}

		// colliders of one hierarchy line (an object and its parent) do not trigger each other, as in one rigidbody
		static bool Related(Collider a, Collider b)
		{
			for (Transform t = a.transform; (object)t != null; t = t.m_Parent)
			{
				if ((object)t == b.transform)
				{
					return true;
				}
			}
			for (Transform t = b.transform; (object)t != null; t = t.m_Parent)
			{
				if ((object)t == a.transform)
				{
					return true;
				}
			}
			return false;
		}
	}
}
