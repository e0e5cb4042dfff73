// Stand-in for the Unity engine (UnityEngine): GameObject (components, active state through the hierarchy, finding, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true, m_ActiveH = true, asset, keep;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			m_name = name;
			Engine.objects.Add(this);
			Attach(new Transform());
		}

		internal bool Live { get { return !dead && !asset; } }
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		/// <summary>
		/// Any string is stored here, whereas Unity throws when the tag is not defined in its tag
		/// list.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy { get { return m_ActiveH; } }
		public bool CompareTag(string tag) { return m_Tag == tag; }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf != value)
			{
				m_ActiveSelf = value;
				Transform p = m_Transform.m_Parent;
				Refresh(p == null || p.gameObject.m_ActiveH);
			}
		}

		// as Unity: the whole subtree is marked first, then its components are enabled or disabled top-down
		internal void Refresh(bool parentActive)
		{
			List<GameObject> changed = new List<GameObject>();
			Mark(parentActive, changed);
			foreach (GameObject g in changed)
			{
				bool now = g.m_ActiveH;
				foreach (Component c in g.Live ? g.components.ToArray() : new Component[0])
				{
					if (c.pending || c.dead || g.m_ActiveH != now)
					{
						continue;
					}
					if (now)
					{
						c.Activate();
					}
					else
					{
						c.Deactivate(true);
					}
				}
			}
		}

		void Mark(bool parentActive, List<GameObject> changed)
		{
			bool now = m_ActiveSelf && parentActive;
			if (now == m_ActiveH)
			{
				return;
			}
			m_ActiveH = now;
			changed.Add(this);
			foreach (Transform t in m_Transform.children)
			{
				t.gameObject.Mark(now, changed);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Attach((Component)Activator.CreateInstance(type, true)); }

		internal Component Attach(Component c)
		{
			c.m_GameObject = this;
			components.Add(c);
			if (c is Transform)
			{
				m_Transform = (Transform)c;
			}
			Engine.Register(c);
			if (Engine.building > 0)
			{
				c.pending = true;
				Engine.pending.Add(c);
			}
			else if (m_ActiveH && Live)
			{
				c.Activate();
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
			{
				if (c is T)
				{
					list.Add((T)(object)c);
				}
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			if (!m_ActiveH)
			{
				return default(T);
			}
			T found = GetComponent<T>();
			if (found != null)
			{
				return found;
			}
			foreach (Transform t in m_Transform.children)
			{
				found = t.gameObject.GetComponentInChildren<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !m_ActiveH)
			{
				return;
			}
			foreach (Component c in components)
			{
				if (c is T)
				{
					list.Add((T)(object)c);
				}
			}
			foreach (Transform t in m_Transform.children)
			{
				t.gameObject.Collect(list, includeInactive);
			}
		}

		/// <summary>
		/// Both overloads ignore the options argument, so a missing receiver never logs an error.
		/// The options-only overloads send no value at all, and the others send the value, even
		/// when it is null.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Send(methodName, value, true); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Broadcast(methodName, null, false); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Broadcast(methodName, value, true); }

		internal void Send(string method, object value, bool hasValue)
		{
			if (!m_ActiveH || !Live)
			{
				return;
			}
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && !m.dead)
				{
					Messages.Send(m, method, value, hasValue);
				}
			}
		}

		void Broadcast(string method, object value, bool hasValue)
		{
			Send(method, value, hasValue);
			foreach (Transform t in m_Transform.children.ToArray())
			{
				t.gameObject.Broadcast(method, value, hasValue);
			}
		}

		/// <summary>
		/// The name must match exactly, and the first active match in creation order is returned.
		/// Unity also accepts a path with '/' and walks the hierarchy, which this stub does not.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects)
			{
				if (g.m_ActiveH && g.Live && g.m_name == name)
				{
					return g;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject g in Engine.objects)
			{
				if (g.m_ActiveH && g.Live && g.m_Tag == tag)
				{
					return g;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject g in Engine.objects)
			{
				if (g.m_ActiveH && g.Live && g.m_Tag == tag)
				{
					list.Add(g);
				}
			}
			return list.ToArray();
		}
	}
}
