// Stand-in for iTween (Bob Berkebile, Pixelplacement): MoveTo and AudioTo run as a component on the target, eased over "time", then send "oncomplete" by name to "oncompletetarget".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad }
	Hashtable args;
	AudioSource source;
	bool audio, running;
	float elapsed, clock;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void Init(GameObject target)
	{
		// iTween's Init only warms the library up with an empty tween
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	public static void AudioTo(GameObject target, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.audio = true;
	}

	float Arg(string key, float value)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value;
	}

	void Start()
	{
		foreach (iTween t in GetComponents<iTween>())
			if (t != this && t.running && t.audio == audio)
			{
				t.running = false;
				Destroy(t);
			}
		source = GetComponent<AudioSource>();
		from = audio ? new Vector3(source.volume, 0f, 0f) : args["islocal"] is bool l && l ? transform.localPosition : transform.position;
		to = audio ? new Vector3(Arg("volume", from.x), 0f, 0f) : new Vector3(Arg("x", from.x), Arg("y", from.y), Arg("z", from.z));
		clock = Time.realtimeSinceStartup;
		running = true;
	}

	void Update()
	{
		if (!running)
			return;
		elapsed += args["ignoretimescale"] is bool r && r ? Time.realtimeSinceStartup - clock : Time.deltaTime;
		clock = Time.realtimeSinceStartup;
		float time = Arg("time", 1f), t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		object ease = args["easetype"];
		// Only easeInQuad and easeOutQuad are shaped here, and every other value is linear, unlike
		// iTween, whose default ease is easeOutExpo.
		float e = ease is EaseType.easeInQuad ? t * t : ease is EaseType.easeOutQuad ? t * (2f - t) : t;
		Vector3 v = from + (to - from) * e;
		if (audio)
			source.volume = v.x;
		else if (args["islocal"] is bool l && l)
			transform.localPosition = v;
		else
			transform.position = v;
		if (t < 1f)
			return;
		running = false;
		Destroy(this);
		if (args["oncomplete"] is string m)
			((GameObject)args["oncompletetarget"] ?? gameObject).SendMessage(m, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}
