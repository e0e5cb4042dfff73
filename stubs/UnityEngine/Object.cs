// Stand-in for the Unity engine (UnityEngine): Object (identity, destroyed-equals-null, Instantiate, Destroy) and the attributes.
using System;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		[NonSerialized] internal int id = ++lastId;
		[NonSerialized] internal bool dead;
		[NonSerialized] internal string m_name = "";

		public string name
		{
			get
			{
				Component c = this as Component;
				return c != null ? c.gameObject.m_name : m_name;
			}
			set
			{
				Component c = this as Component;
				if (c != null)
				{
					c.gameObject.m_name = value;
				}
				else
				{
					m_name = value;
				}
			}
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.dead, bn = (object)b == null || b.dead;
			return an || bn ? an && bn : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		internal Object Copy()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++lastId;
			return o;
		}

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, true, position, rotation); }

		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				Engine.doomed.Add(obj);
			}
		}

		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			// Any GameObject or component is marked kept here, with no check that it is a root
			// object, unlike Unity, which only keeps root GameObjects and warns otherwise.
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g != null)
			{
				g.keep = true;
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject g in Engine.objects)
			{
				if (g.Live && g.m_ActiveH)
				{
					if (type.IsInstanceOfType(g))
					{
						return g;
					}
					foreach (Component c in g.components)
					{
						if (type.IsInstanceOfType(c))
						{
							return c;
						}
					}
				}
			}
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
