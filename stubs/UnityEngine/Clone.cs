// Stand-in for the Unity engine (UnityEngine): Instantiate's deep clone with references inside the clone pointed at the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// Fields copied: for classes of this (Stubs) assembly every instance field that is not static, readonly,
	// [NonSerialized] or a delegate; for other (game) classes what Unity serializes: public or [SerializeField]
	// fields of a serializable type. Objects inside the clone are remapped, arrays, List<T> and [Serializable]
	// classes are copied, other references are shared.
	internal static class Cloner
	{
		sealed class Plan
		{
			internal FieldInfo field;
			internal bool game;
		}

		static readonly Dictionary<Type, Plan[]> plans = new Dictionary<Type, Plan[]>();
		static readonly Assembly stubs = typeof(Object).Assembly;

		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject g = original as GameObject ?? (original as Component)?.gameObject;
			if (g == null)
			{
				Object o = original.Copy();
				o.m_name = original.m_name + "(Clone)";
				return o;
			}
			Object result = null;
			Engine.Build(() =>
			{
				Dictionary<Object, Object> map = new Dictionary<Object, Object>();
				GameObject root = CopyTree(g, null, map);
				root.m_name = g.m_name + "(Clone)";
				if (place)
				{
					root.m_Transform.position = position;
					root.m_Transform.rotation = rotation;
				}
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component)
					{
						CopyFields(pair.Key, pair.Value, map, 0);
					}
				}
				root.Refresh(true);
				result = map[original];
			});
			return result;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.m_name);
			g.tag = src.tag;
			g.m_ActiveSelf = src.m_ActiveSelf;
			g.m_ActiveH = false;
			map[src] = g;
			map[src.m_Transform] = g.m_Transform;
			foreach (Component c in src.components)
			{
				if (!(c is Transform))
				{
					map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				}
			}
			if (parent != null)
			{
				g.m_Transform.m_Parent = parent;
				parent.children.Add(g.m_Transform);
			}
			foreach (Transform t in src.m_Transform.children)
			{
				CopyTree(t.m_GameObject, g.m_Transform, map);
			}
			return g;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (Plan p in PlanFor(src.GetType()))
			{
				p.field.SetValue(dst, Copy(p.field.GetValue(src), p.field.FieldType, map, p.game, depth));
			}
		}

		static object Copy(object v, Type type, Dictionary<Object, Object> map, bool game, int depth)
		{
			if (v == null)
			{
				return game ? Fresh(type, depth) : null;
			}
			Object o = v as Object;
			if (o != null)
			{
				Object to;
				return map.TryGetValue(o, out to) ? to : o;
			}
			Type vt = v.GetType();
			if (vt.IsValueType || v is string || depth > 7)
			{
				return v;
			}
			if (vt.IsArray)
			{
				Array a = (Array)v;
				Type e = vt.GetElementType();
				Array r = Array.CreateInstance(e, a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					r.SetValue(Copy(a.GetValue(i), e, map, game, depth + 1), i);
				}
				return r;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList r = (IList)Activator.CreateInstance(vt);
				foreach (object x in (IList)v)
				{
					r.Add(Copy(x, vt.GetGenericArguments()[0], map, game, depth + 1));
				}
				return r;
			}
			if (Plain(vt))
			{
				object r = Activator.CreateInstance(vt, true);
				CopyFields(v, r, map, depth + 1);
				return r;
			}
			return v;
		}

		// Unity never leaves a serialized array, list or [Serializable] class null
		static object Fresh(Type t, int depth)
		{
			if (t.IsArray)
			{
				return Array.CreateInstance(t.GetElementType(), 0);
			}
			if ((t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || (Plain(t) && depth < 7 && t.GetConstructor(Type.EmptyTypes) != null))
			{
				return Activator.CreateInstance(t);
			}
			return null;
		}

		static bool Plain(Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static bool Serialized(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && (t.Assembly == stubs || t.IsDefined(typeof(SerializableAttribute), false))) || Plain(t))
			{
				return true;
			}
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serialized(t.GetElementType());
			}
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
		}

		static Plan[] PlanFor(Type type)
		{
			Plan[] plan;
			if (!plans.TryGetValue(type, out plan))
			{
				List<Plan> list = new List<Plan>();
				for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
				{
					bool game = t.Assembly != stubs;
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
						{
							continue;
						}
						if (!game || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serialized(f.FieldType)))
						{
							list.Add(new Plan { field = f, game = game });
						}
					}
				}
				plan = list.ToArray();
				plans[type] = plan;
			}
			return plan;
		}
	}
}
