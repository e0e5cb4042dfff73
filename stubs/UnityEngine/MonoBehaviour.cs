// Stand-in for the Unity engine (UnityEngine): MonoBehaviour (life cycle, coroutines, Invoke) and messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal readonly Hooks hooks;
		[NonSerialized] internal bool awoken, on, started;

		public MonoBehaviour()
		{
			hooks = Hooks.For(GetType());
		}

		internal override void Activate()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Run(this, hooks.Awake, "Awake");
			}
			if (!on && enabled && !dead && m_GameObject.m_ActiveH && m_GameObject.Live)
			{
				on = true;
				Engine.Run(this, hooks.OnEnable, "OnEnable");
			}
		}

		internal override void Deactivate(bool gone)
		{
			if (on)
			{
				on = false;
				Engine.Run(this, hooks.OnDisable, "OnDisable");
			}
			if (gone)
			{
				StopAllCoroutines();
			}
		}

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			// An inactive or not-live GameObject gives null silently here, while Unity also logs
			// an error that the coroutine couldn't be started.
			if (!m_GameObject.m_ActiveH || !m_GameObject.Live)
			{
				return null;
			}
			IEnumerator routine = Messages.Call(this, methodName, value, value != null) as IEnumerator;
			return routine == null ? null : Coroutine.Start(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.routines)
			{
				if (c.owner == this && c.name == methodName)
				{
					c.done = true;
				}
			}
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.routines)
			{
				if (c.owner == this && c.routine == routine)
				{
					c.done = true;
				}
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.routines)
			{
				if (c.owner == this)
				{
					c.done = true;
				}
			}
		}

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, at = Time.now + time }); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		object wait;
		int readyFrame;
		double until;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.m_GameObject.m_ActiveH || !owner.m_GameObject.Live || owner.dead)
			{
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			Engine.routines.Add(c);
			c.Advance();
			return c;
		}

		internal bool Ready
		{
			get
			{
				if (readyFrame > Time.frameCount)
				{
					return false;
				}
				if (wait is WaitForSeconds)
				{
					return Time.now + 1e-9 >= until;
				}
				if (wait is WWW)
				{
					return ((WWW)wait).isDone;
				}
				if (wait is AsyncOperation)
				{
					return ((AsyncOperation)wait).isDone;
				}
				if (wait is Coroutine)
				{
					return ((Coroutine)wait).done;
				}
				return true;
			}
		}

		internal void Advance()
		{
			try
			{
				if (!routine.MoveNext())
				{
					done = true;
					return;
				}
			}
			catch (Exception e)
			{
				done = true;
				Engine.Fail(owner, name ?? routine.GetType().Name, e);
				return;
			}
			wait = routine.Current;
			readyFrame = Time.frameCount + 1;
			if (wait is WaitForSeconds)
			{
				until = Time.now + ((WaitForSeconds)wait).seconds;
			}
			else if (wait is IEnumerator)
			{
				wait = Start(owner, (IEnumerator)wait, null);
			}
		}
	}

	// the life-cycle methods of a MonoBehaviour type, looked up once per type
	internal sealed class Hooks
	{
		static readonly Dictionary<Type, Hooks> cache = new Dictionary<Type, Hooks>();
		internal Action<MonoBehaviour> Awake, Start, Update, LateUpdate, FixedUpdate, OnEnable, OnDisable, OnDestroy, OnGUI;

		internal static Hooks For(Type t)
		{
			Hooks h;
			if (!cache.TryGetValue(t, out h))
			{
				h = new Hooks
				{
					Awake = Make(t, "Awake"), Start = Make(t, "Start"), Update = Make(t, "Update"), LateUpdate = Make(t, "LateUpdate"),
					FixedUpdate = Make(t, "FixedUpdate"), OnEnable = Make(t, "OnEnable"), OnDisable = Make(t, "OnDisable"),
					OnDestroy = Make(t, "OnDestroy"), OnGUI = Make(t, "OnGUI")
				};
				cache[t] = h;
			}
			return h;
		}

		static Action<MonoBehaviour> Make(Type t, string name)
		{
			Messages.Target m = Messages.Find(t, name, null, false);
			// Only parameterless void methods become hooks, so a Start that returns IEnumerator is
			// never run by this stub, whereas Unity runs such a Start as a coroutine.
			if (m == null || m.param != null || m.method.ReturnType != typeof(void))
			{
				return null;
			}
			return (Action<MonoBehaviour>)typeof(Hooks).GetMethod("Wrap", BindingFlags.NonPublic | BindingFlags.Static)
				.MakeGenericMethod(m.method.DeclaringType).Invoke(null, new object[] { m.method });
		}

		static Action<MonoBehaviour> Wrap<T>(MethodInfo mi) where T : MonoBehaviour
		{
			Action<T> d = (Action<T>)Delegate.CreateDelegate(typeof(Action<T>), mi);
			return m => d((T)m);
		}
	}

	// SendMessage and friends: a public or private method by name (0 or 1 parameter), the most derived first
	internal static class Messages
	{
		internal sealed class Target
		{
			internal MethodInfo method;
			internal Type param;
		}

		static readonly Dictionary<(Type, string), Target[]> cache = new Dictionary<(Type, string), Target[]>();

		internal static Target Find(Type type, string name, object value, bool hasValue)
		{
			Target[] found;
			if (!cache.TryGetValue((type, name), out found))
			{
				List<Target> list = new List<Target>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && list.Count == 0; t = t.BaseType)
				{
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						ParameterInfo[] ps = mi.GetParameters();
						if (mi.Name == name && ps.Length <= 1 && !mi.IsGenericMethodDefinition)
						{
							list.Add(new Target { method = mi, param = ps.Length == 0 ? null : ps[0].ParameterType });
						}
					}
				}
				found = list.ToArray();
				cache[(type, name)] = found;
			}
			Target zero = null, one = null;
			foreach (Target m in found)
			{
				if (m.param == null)
				{
					zero = zero ?? m;
				}
				else if (one == null && (value == null ? !m.param.IsValueType || !hasValue : m.param.IsInstanceOfType(value)))
				{
					one = m;
				}
			}
			return hasValue ? one ?? zero : zero ?? one;
		}

		internal static bool Send(MonoBehaviour m, string name, object value, bool hasValue)
		{
			Target t = Find(m.GetType(), name, value, hasValue);
			if (t == null)
			{
				return false;
			}
			Invoke(m, t, value, hasValue);
			return true;
		}

		internal static object Call(MonoBehaviour m, string name, object value, bool hasValue)
		{
			Target t = Find(m.GetType(), name, value, hasValue);
			return t == null ? null : Invoke(m, t, value, hasValue);
		}

		static object Invoke(MonoBehaviour m, Target t, object value, bool hasValue)
		{
			try
			{
				return t.method.Invoke(m, t.param == null ? null : new object[] { hasValue ? value : null });
			}
			catch (TargetInvocationException e)
			{
				Engine.Fail(m, t.method.Name, e.InnerException);
				return null;
			}
		}
	}
}
