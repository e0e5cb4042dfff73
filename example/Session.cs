// The start: one run of the game on the stand-ins: settings, scenes, frames, the player's typed commands and what is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using com.pribenex.findingwind;
using UnityEngine;

/// <summary>
/// Drives the game from text commands. The constructor applies options, loads scene 0 and settles.
/// Each command changes Host's input state, then Settle runs frames until the game is quiet or
/// shows a new dialog.
/// </summary>
public class Session
{
	/// <summary>
	/// Frames per second of game time. For example, "wait 2" runs 120 frames, and Settle's limits
	/// are counted in these frames.
	/// </summary>
	const int Fps = 60;
	/// <summary>
	/// Parses and prints numbers in the invariant culture, so "1.5" reads the same under any system
	/// locale.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	readonly TextWriter output;
	/// <summary>
	/// Holds the last loading message seen, so the message is printed only when it changes.
	/// </summary>
	string title;

	public Session(TextWriter output, string[] args)
	{
		this.output = output;
		Host.Out = output;
		// Options are read in pairs. A final option without a value is ignored, and an unknown
		// option throws before anything is loaded.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			string v = args[i + 1];
			switch (args[i])
			{
			case "--data": Host.DataDir = v; break;
			// Any value other than ko selects English.
			case "--lang": Host.Language = v == "ko" ? SystemLanguage.Korean : SystemLanguage.English; break;
			case "--device": Host.DeviceId = v; break;
			case "--seed": Host.Seed = int.Parse(v); break;
			case "--server-status": GameServer.Status = int.Parse(v); break;
			case "--fb-refuse": FaceBookService.RefuseLogin = v == "yes"; break;
			case "--date": Host.Start = DateTime.Parse(v, Inv); break;
			case "--rank-count": Scene0.RankListCount = int.Parse(v); break;
			default: throw new ArgumentException("unknown option " + args[i]);
			}
		}
		// Handlers are hooked before the first scene loads, so the start-up web replies and the
		// load message are already printed.
		StandIns.RegisterAll();
		Host.WebAnswered += Answered;
		Host.SceneLoaded += n => Host.Print("[scene] " + n + " loaded");
		Scene0.Register();
		Scene1.Register();
		Host.LoadFirstScene();
		// Start-up output appears before the first command is read.
		Settle();
	}

	public void Run(TextReader input)
	{
		string line;
		while (!Host.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped without being echoed.
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			output.WriteLine("> " + line);
			if (line == "quit")
			{
				break;
			}
			Execute(line);
		}
	}

	public void Execute(string line)
	{
		try
		{
			// RemoveEmptyEntries keeps doubled spaces from making empty words.
			Command(line, line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			// Only missing arguments (as in "touch 5") or unparsable numbers show the usage text.
			// Any other exception ends the run.
			Host.Print(Usage);
		}
	}

	const string Usage = "[?] commands: tap X [handler], touch X Y, release, swipe X1 Y1 X2 Y2, back, wait N, yes, no, ok, type TEXT, drag PANEL DX [DY], show, quit";

	void Command(string line, string[] w)
	{
		Func<int, float> F = i => float.Parse(w[i], Inv);
		switch (w[0])
		{
		case "tap":
			Tap(w[1], w.Length > 2 ? w[2] : null);
			break;
		case "touch":
			// The press stays held across later commands until "release".
			Host.MousePosition = new Vector3(F(1), F(2), 0);
			Host.MouseHeld = true;
			break;
		case "release":
			Host.MouseHeld = false;
			break;
		case "swipe":
			Host.MousePosition = new Vector3(F(1), F(2), 0);
			Host.MouseHeld = true;
			// The position moves after each frame. The six frames see the start point and 1/6 to
			// 5/6 of the way; the end point is first seen with the button already up, in Settle's
			// frames.
			for (int i = 1; i <= 6; i++)
			{
				Frame();
				Host.MousePosition = Vector3.Lerp(new Vector3(F(1), F(2), 0), new Vector3(F(3), F(4), 0), i / 6f);
			}
			Host.MouseHeld = false;
			break;
		case "back":
			Host.KeyUp(KeyCode.Escape);
			break;
		case "wait":
			// Fractions are truncated: "wait 0.5" runs 30 frames. It returns early without Settle.
			for (int i = (int)(F(1) * Fps); i > 0 && !Host.QuitRequested; i--)
			{
				Frame();
			}
			return;
		case "yes":
		case "no":
		case "ok":
			// A false answer is reported two ways: as no dialog open, or as a dialog that does not
			// take this answer.
			if (!GeneralActivity.Answer(w[0]))
			{
				Host.Print("[dialog] " + (GeneralActivity.Dialog == null ? "none open" : "answer does not fit"));
			}
			break;
		case "type":
			// The text after "type " is sent. A bare "type" sends an empty string, because
			// Substring starts at the line's length.
			if (!GeneralActivity.DialogTakesText || !GeneralActivity.Answer(line.Substring(Math.Min(5, line.Length))))
			{
				Host.Print("[dialog] no text box open");
			}
			break;
		case "drag":
			UIDraggablePanel p = Find(w[1]) == null ? null : Find(w[1]).GetComponent<UIDraggablePanel>();
			if (p == null)
			{
				Host.Print("[drag] no panel " + w[1]);
				return;
			}
			// DY defaults to 0. The panel's own scale decides which axes actually move.
			p.Drag(new Vector3(F(2), w.Length > 3 ? F(3) : 0, 0));
			break;
		case "show":
			Show();
			return;
		default:
			Host.Print(Usage);
			return;
		}
		// Show and wait return above and skip this. All other commands let the game settle.
		Settle();
	}

	// frames until a new native dialog waits for an answer, or nothing has been pending for a second (at most 30 s)
	void Settle()
	{
		// Compared by reference below, so a new dialog with the same text as the old one still
		// ends the settle.
		string dialog = GeneralActivity.Dialog;
		// Stops after 60 frames in a row with nothing pending, or after 1800 frames. Any pending
		// frame resets the idle count.
		for (int f = 0, idle = 0; f < 30 * Fps && idle < Fps && !Host.QuitRequested; f++)
		{
			Frame();
			if (GeneralActivity.Dialog != null && (object)GeneralActivity.Dialog != dialog)
			{
				return;
			}
			idle = Host.Pending == 0 ? idle + 1 : 0;
		}
	}

	void Frame()
	{
		Host.Step();
		// Loading messages are read only in scene 0.
		TitleUICtrl t = Application.loadedLevel == 0 ? TitleUICtrl.GetInstance() : null;
		string text = t == null || t.Label_LodingMsg == null ? null : t.Label_LodingMsg.text;
		// Texts ending in "%/100%)" are not printed, but they are still stored as the last title.
		if (!string.IsNullOrEmpty(text) && text != title && !text.EndsWith("%/100%)"))
		{
			Host.Print("[title] " + text);
		}
		title = text;
	}

	void Answered(WebRequest q, WebReply r)
	{
		// Patch replies print the file name and any error.
		if (q.Host == PatchServer.HostName)
		{
			Host.Print("[patch] " + Path.GetFileNameWithoutExtension(q.Path) + (r.Error != null ? " error " + r.Error : ""));
		}
		if (q.Host != "gameserver.example")
		{
			return;
		}
		// NetCtrl's private address table is reverse-looked-up to name the request by its key.
		// Without a match, the URL's file name is used.
		FieldInfo urls = typeof(NetCtrl).GetField("ServerAddressList", BindingFlags.NonPublic | BindingFlags.Instance);
		Dictionary<string, string> table = NetCtrl.Instance == null ? null : (Dictionary<string, string>)urls.GetValue(NetCtrl.Instance);
		string key = table == null ? null : table.FirstOrDefault(e => e.Value == q.Url).Key;
		// nUserSN and szUserAuthCode are left out of the printed form fields.
		string form = q.Form == null ? "" : string.Concat(q.Form.Where(e => e.Key != "nUserSN" && e.Key != "szUserAuthCode").Select(e => " " + e.Key + "=" + e.Value));
		string reply = r.Error ?? r.Text;
		// Long replies are cut to 240 characters and followed by "...".
		Host.Print("[server] " + (key ?? Path.GetFileNameWithoutExtension(q.Path)) + form + " -> " + (reply.Length > 240 ? reply.Substring(0, 240) + "..." : reply));
	}

	// the button by name among active objects (the last one found, i.e. the topmost), or a path A/B/C made under A;
	// its handler goes to the nearest object upwards that declares it: the one named, else one named like the button,
	// else BT_Event, else ButtonMessage
	void Tap(string path, string handler)
	{
		// When a UICamera exists with both mouse and touch input off, the tap is refused.
		UICamera ui = (UICamera)UnityEngine.Object.FindObjectOfType(typeof(UICamera));
		if (ui != null && !ui.useMouse && !ui.useTouch)
		{
			Host.Print("[tap] the UI takes no taps now");
			return;
		}
		string[] parts = path.Split('/');
		GameObject b = Find(parts[0]);
		if (b == null)
		{
			Host.Print("[tap] nothing active named " + parts[0]);
			return;
		}
		for (int i = 1; i < parts.Length; i++)
		{
			Transform c = b.transform.Find(parts[i]);
			// A path part missing from the hierarchy is created as a new child, so the handler
			// still receives an object of that name.
			b = c != null ? c.gameObject : B.Go(parts[i], b);
		}
		foreach (string h in handler != null ? new[] { handler } : new[] { b.name, "BT_Event", "ButtonMessage" })
		{
			for (Transform t = b.transform; t != null; t = t.parent)
			{
				if (t.GetComponents<MonoBehaviour>().Any(m => Declares(m.GetType(), h)))
				{
					// SendMessage calls the handler on every component of that object that has it,
					// passing the button.
					t.gameObject.SendMessage(h, b);
					return;
				}
			}
		}
		// The message names BT_Event even when the button's own name and ButtonMessage were also
		// tried.
		Host.Print("[tap] no " + (handler ?? "BT_Event") + " above " + path);
	}

	static bool Declares(Type t, string method)
	{
		// Stops at MonoBehaviour, so only methods declared in game classes and their game base
		// classes count.
		for (; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
		{
			if (t.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null)
			{
				return true;
			}
		}
		return false;
	}

	static GameObject Find(string name)
	{
		GameObject found = null;
		foreach (GameObject r in Host.Roots)
		{
			Walk(r.transform, 0, (t, d) =>
			{
				if (t.name == name)
				{
					// Each later match overwrites found, so the last object in walk order wins.
					found = t.gameObject;
				}
				return true;
			});
		}
		return found;
	}

	// depth-first over active objects; visit returns whether to go into the children
	static void Walk(Transform t, int depth, Func<Transform, int, bool> visit)
	{
		// An inactive object is not visited, and neither are its children.
		if (t.gameObject.activeInHierarchy && visit(t, depth))
		{
			foreach (Transform c in t)
			{
				Walk(c, depth + 1, visit);
			}
		}
	}

	// the active screen: objects carrying text, sprites, sliders, textures, animations or named as buttons, indented
	void Show()
	{
		foreach (GameObject r in Host.Roots)
		{
			foreach (string l in Lines(r.transform, 0))
			{
				output.WriteLine(l);
			}
		}
		if (GeneralActivity.Dialog != null)
		{
			output.WriteLine(GeneralActivity.Dialog);
		}
	}

	static string Tint(Color c)
	{
		string s = string.Format(Inv, " color {0:0.0},{1:0.0},{2:0.0},{3:0.0}", c.r, c.g, c.b, c.a);
		// Opaque white prints nothing, which keeps ordinary widgets to their name.
		return s == " color 1.0,1.0,1.0,1.0" ? "" : s;
	}

	static List<string> Lines(Transform t, int depth)
	{
		List<string> lines = new List<string>();
		if (!t.gameObject.activeInHierarchy)
		{
			return lines;
		}
		// Children are collected first. The object's own line is inserted at the front below, so a
		// parent is printed above its children.
		foreach (Transform c in t)
		{
			lines.AddRange(Lines(c, depth + 1));
		}
		string what = "";
		foreach (Component c in t.GetComponents<Component>())
		{
			UILabel l = c as UILabel;
			UISprite s = c as UISprite;
			UISlider sl = c as UISlider;
			UITexture tx = c as UITexture;
			tk2dAnimatedSprite a = c as tk2dAnimatedSprite;
			tk2dBaseSprite k = c as tk2dBaseSprite;
			CameraFade f = c as CameraFade;
			what += l != null && l.text.Length > 0 ? " \"" + l.text.Replace("\n", "\\n") + "\""
				: s != null ? (s.spriteName.Length > 0 ? " sprite " + s.spriteName : "") + Tint(s.color)
				: sl != null ? " slider " + sl.sliderValue.ToString("0.00", Inv)
				: tx != null && tx.mainTexture != null ? " texture " + tx.mainTexture.name
				: a != null && a.anim != null && a.clipId >= 0 && a.clipId < a.anim.clips.Length ? " anim " + a.anim.clips[a.clipId].name + Tint(a.color)
				: k != null ? Tint(k.color)
				: f != null ? " overlay" + Tint(f.overlay) : "";
		}
		// where the player, the patterns, the camera and (on the screen) the background layers are
		bool bg = t.GetComponent<BGAnimationCtrl>() != null;
		if (t.GetComponent<PlayerCtrl>() != null || t.GetComponent<RandomPlayerCtrl>() != null || t.GetComponent<PatternCtrl>() != null || t.CompareTag("MainCamera") || bg)
		{
			// Background layers report their local position; the player, patterns and camera
			// report world position.
			Vector3 p = bg ? t.localPosition : t.position;
			what += string.Format(Inv, " at {0:0.0},{1:0.0}", p.x, p.y) + (t.localScale.x != 1 ? " scale " + t.localScale.x.ToString("0.0", Inv) : "");
		}
		if (t.name.StartsWith("BT_") || t.name.StartsWith("Item_"))
		{
			what = " [button]" + what;
		}
		// An object is listed only if it shows something or has a listed descendant. It is
		// indented 2 spaces per level.
		if (what.Length > 0 || lines.Count > 0)
		{
			lines.Insert(0, new string(' ', 2 * depth) + t.name + what);
		}
		return lines;
	}
}
