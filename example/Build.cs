// The start: helpers that build objects as the Unity editor held them; reflection fills the references the inspector held.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class B
{
	public const float Px = 2f / 720;	// NGUI UIRoot scale: one pixel of the 720-high screen in world units
	static readonly Assembly Game = typeof(GameCtrl).Assembly;

	// a prefab: its hierarchy becomes an asset (no life cycle, not found)
	public static GameObject Asset(GameObject g)
	{
		FillAll(g);
		return Host.Asset(g);
	}

	public static GameObject Go(string name, Component parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
		{
			g.transform.parent = parent.transform;
		}
		g.transform.localPosition = new Vector3(x, y, 0);
		g.transform.localScale = Vector3.one;
		if (tag != null)
		{
			g.tag = tag;
		}
		g.SetActive(active);
		return g;
	}

	public static GameObject Go(string name, GameObject parent, float x = 0, float y = 0, string tag = null, bool active = true)
	{
		return Go(name, parent == null ? null : parent.transform, x, y, tag, active);
	}

	public static T Add<T>(GameObject g) where T : Component
	{
		return (T)Add(g, typeof(T));
	}

	public static Component Add(GameObject g, Type t)
	{
		Component c = g.GetComponent(t) ?? g.AddComponent(t);
		tk2dAnimatedSprite s = c as tk2dAnimatedSprite;
		if (s != null && s.anim == null)
		{
			s.anim = g.AddComponent<tk2dSpriteAnimation>();
			if (g.name == "Dandelion")
			{
				for (int grade = 1; grade <= 4; grade++)
				{
					for (int id = 1; id <= (grade < 4 ? 3 : 1); id++)
					{
						Clips(s, "Dan_" + grade + "_" + id + "_Idle", "Dan_" + grade + "_" + id + "_Up");
					}
				}
			}
		}
		return c;
	}

	public static T Make<T>(string name, Component parent = null, float x = 0, float y = 0, string tag = null, bool active = true) where T : Component
	{
		return Add<T>(Go(name, parent, x, y, tag, active));
	}

	public static T Make<T>(string name, GameObject parent, float x = 0, float y = 0, string tag = null, bool active = true) where T : Component
	{
		return Add<T>(Go(name, parent, x, y, tag, active));
	}

	public static void Set(Component c, string field, object value)
	{
		c.GetType().GetField(field).SetValue(c, value);
	}

	// an effect prefab that plays for half a second, then is removed (or only hidden, to be used again)
	public static GameObject Effect(string name, bool remove)
	{
		GameObject g = Go(name);
		Add<EffectRemove>(g).IsRemove = remove;
		Anim(g, "Effect", 0.5f, true, 0.5f, "Remove");
		return Asset(g);
	}

	// buttons: children named after what the controller's BT_Event switches on
	public static void Buttons(Component parent, string names)
	{
		foreach (string n in names.Split(' '))
		{
			Go(n, parent);
		}
	}

	public static UILabel Label(string name, Component parent, string text = "")
	{
		UILabel l = Make<UILabel>(name, parent);
		l.text = text;
		return l;
	}

	// placeholder tk2d clips (two blank frames, looping) added to the sprite's library
	public static void Clips(tk2dAnimatedSprite s, params string[] names)
	{
		s.anim.clips = s.anim.clips.Concat(names.Select(n => new tk2dSpriteAnimationClip { name = n, fps = 8, frames = new tk2dSpriteAnimationFrame[2] })).ToArray();
	}

	// an Animation clip lasting `length` that fires the given events (time, method) on its object; the first clip added
	// is the one played (when the object becomes active if auto)
	public static Animation Anim(GameObject g, string clip, float length, bool auto, params object[] events)
	{
		Animation a = Add<Animation>(g);
		AnimationClip c = new AnimationClip();
		c.name = clip;
		c.length = length;
		for (int i = 0; i < events.Length; i += 2)
		{
			c.AddEvent(new AnimationEvent { time = Convert.ToSingle(events[i]), functionName = (string)events[i + 1] });
		}
		a.AddClip(c, clip);
		if (a.clip == null)
		{
			a.clip = c;
			a.playAutomatically = auto;
		}
		return a;
	}

	// every game behaviour under the roots gets what Unity would have serialized: empty strings, arrays and lists,
	// [Serializable] objects, and for a null reference a new child named after the field (with its component)
	public static void FillAll(params GameObject[] roots)
	{
		foreach (GameObject r in roots)
		{
			foreach (MonoBehaviour m in r.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (m.GetType().Assembly == Game)
				{
					Fill(m, () => m.transform, 0);
				}
			}
		}
	}

	public static void Fill(object o, Component at)
	{
		Fill(o, () => at.transform, 0);
	}

	static void Fill(object o, Func<Transform> at, int depth)
	{
		if (depth > 6)
		{
			return;
		}
		foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			object v = f.GetValue(o);
			if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(t))
			{
				continue;
			}
			if (t.IsArray)
			{
				Array a = (Array)v ?? Array.CreateInstance(t.GetElementType(), 0);
				f.SetValue(o, a);
				for (int i = 0; i < a.Length; i++)
				{
					if (a.GetValue(i) == null)
					{
						a.SetValue(New(t.GetElementType(), f.Name + "_" + i, at, depth), i);
					}
				}
			}
			else if (v == null)
			{
				f.SetValue(o, New(t, f.Name, at, depth));
			}
		}
	}

	static object New(Type t, string name, Func<Transform> at, int depth)
	{
		if (t == typeof(string))
		{
			return "";
		}
		if (t == typeof(GameObject))
		{
			return Go(name, at());
		}
		if (t == typeof(Transform))
		{
			return Go(name, at()).transform;
		}
		if (typeof(Component).IsAssignableFrom(t))
		{
			Component c = Add(Go(name, at()), t);
			if (t.Assembly == Game)
			{
				Fill(c, () => c.transform, depth + 1);
			}
			return c;
		}
		if (t == typeof(Texture2D) || t == typeof(Texture))
		{
			return new Texture2D(4, 4) { name = name };
		}
		if (typeof(UnityEngine.Object).IsAssignableFrom(t))
		{
			UnityEngine.Object u = (UnityEngine.Object)Activator.CreateInstance(t, true);
			u.name = name;
			return u;
		}
		if (typeof(IList).IsAssignableFrom(t) || t.IsClass && t.IsSerializable && t.Assembly != typeof(object).Assembly)
		{
			object v = Activator.CreateInstance(t, true);
			Transform holder = null;
			Fill(v, () => holder = holder ?? Go(name, at()).transform, depth + 1);
			return v;
		}
		return null;
	}
}
