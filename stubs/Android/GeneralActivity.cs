// Stand-in for the phone side of com.pribenex.findingwind.GeneralActivity: native dialogs, loading popup, web/mail/SMS, push id, quit.
using System.Collections.Generic;
using UnityEngine;

namespace com.pribenex.findingwind
{
	public class GeneralActivity
	{
		class Box
		{
			public string Text;
			public bool Multi, Input;
			public string[] Yes, No;	// object, method, argument sent back
		}

		static readonly List<Box> open = new();
		static bool loading;

		public static string Dialog => open.Count > 0 ? open[^1].Text : null;	// the top open dialog as printed, null when none
		public static bool DialogTakesText => open.Count > 0 && open[^1].Input;

		public static void Register()
		{
			open.Clear();
			loading = false;
			Host.RegisterJava("com.pribenex.findingwind.GeneralActivity", new GeneralActivity());
		}

		// yes/no for two buttons, ok (or yes) for one, any text for an input box; false when nothing is open or the answer does not fit
		public static bool Answer(string reply)
		{
			if (open.Count == 0 || reply == null)
			{
				return false;
			}
			Box box = open[^1];
			string r = reply.Trim().ToLowerInvariant();
			string[] to = box.Input || r == "yes" || r == "ok" && !box.Multi ? box.Yes : r == "no" && box.Multi ? box.No : null;
			if (to == null)
			{
				return false;
			}
			open.RemoveAt(open.Count - 1);
			if (!string.IsNullOrEmpty(to[0]))
			{
				Host.UnitySendMessage(to[0], to[1], box.Input ? reply : to[2]);
			}
			return true;
		}

		internal static string Line(string s) => s?.Replace("\r", "").Replace('\n', ' ');

		static void Open(string title, string message, string answers, Box box)
		{
			box.Text = "[dialog] " + (string.IsNullOrEmpty(title) ? "" : title + ": ") + Line(message) + " (" + answers + ")";
			// No native dialog appears; boxes only print and stack until Answer closes the newest
			// one.
			open.Add(box);
			Host.Print(box.Text);
		}

		public void MessageBox(string title, string message, bool multi, string object1, string method1, string arg1, string object2, string method2, string arg2)
		{
			Open(title, message, multi ? "yes/no" : "ok", new Box { Multi = multi, Yes = new[] { object1, method1, arg1 }, No = new[] { object2, method2, arg2 } });
		}

		public void InputMessageBox(string title, string message, string obj, string method)
		{
			Open(title, message, "text", new Box { Input = true, Yes = new[] { obj, method } });
		}

		public void QuitMessage()
		{
			Open("FindingWind", "Do you want to quit the game?", "yes/no", new Box { Multi = true, Yes = new[] { "GameManager", "Quit", "" }, No = new[] { "" } });
		}

		public void ShowLodingMessage(string message)
		{
			loading = true;
			Host.Print("[loading] " + Line(message));
		}

		public void HideLodingMessage()
		{
			if (loading)
			{
				Host.Print("[loading] off");
			}
			loading = false;
		}

		public void ShowWeb(string url) => Host.Print("[web] " + url);

		public void SendEmail(string email, string subject, string message) => Host.Print("[mail] to " + email + ": " + Line(subject) + " | " + Line(message));

		public void SendSMS(string number, string message) => Host.Print("[sms] to " + number + ": " + Line(message));

		public bool aviliableSMS() => true;

		/// <summary>
		/// Built from the device id, where a real GCM registration id is issued by Google's
		/// service.
		/// </summary>
		public string GetGCMID() => "gcm-" + Host.DeviceId;
	}
}
