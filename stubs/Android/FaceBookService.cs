// Stand-in for Facebook as com.pribenex.findingwind.FaceBookService reaches it (sign-in, friends, requests, feed), and the pictures at graph.facebook.com.
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace com.pribenex.findingwind
{
	public class FaceBookService
	{
		/// <summary>
		/// Login here shows no Facebook sign-in screen; it just stores this fixed user with a
		/// made-up token.
		/// </summary>
		public static string UserId = "100000000000001", UserName = "Test User";	// the test user Login signs in
		public static bool RefuseLogin;

		// the test user's Facebook friends (id, name); those the game server knows are "friends", the others "invitable friends"
		static readonly string[] FriendList = { "100000000000011", "Mina Park", "100000000000012", "Joon Kim", "100000000000013", "Sara Lee", "100000000000014", "Tom Choi", "100000000000015", "Ana Jung" };
		static int posts;

		static string FilePath => Path.Combine(Host.DataDir, "facebook.json");

		public static void Register()
		{
			Host.RegisterJava("com.pribenex.findingwind.FaceBookService", new FaceBookService());
			Host.RegisterWeb("graph.facebook.com", req =>
			{
				string id = req.Path.Trim('/').Split('/')[0];
				// Any all-digit id gets a blank 50×50 texture named after the id, where Facebook
				// serves the user's profile picture.
				return id.Length > 0 && id.All(char.IsDigit) ? new WebReply { Texture = new Texture2D(50, 50) { name = id } } : new WebReply { Error = "404 Not Found" };
			});
		}

		static string[] Session() => File.Exists(FilePath) ? JsonSerializer.Deserialize<string[]>(File.ReadAllText(FilePath)) : null;	// id, name, token

		static void Send(string method, string arg) => Host.UnitySendMessage("FaceBookManager", method, arg);

		public void InitFB() => Send("CallBackLogin", Session() != null ? "true" : "false");

		public void Login()
		{
			if (RefuseLogin)
			{
				Host.Print("[facebook] sign-in refused");
				Send("CallBackLogin", "false");
				return;
			}
			Directory.CreateDirectory(Host.DataDir);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(new[] { UserId, UserName, "token-" + UserId + "-" + Host.Now.Ticks }));
			Host.Print("[facebook] signed in as " + UserName);
			Send("CallBackLogin", "true");
		}

		public bool LogOut()
		{
			bool had = File.Exists(FilePath);
			File.Delete(FilePath);
			return had;
		}

		public string GetUserID() => Session()?[0];

		public string GetUserName() => Session()?[1];

		public string GetAccessToken() => Session()?[2];

		public void CallGraphAPI(string query)
		{
			string[] me = Session();
			bool invitable = query == "/me/invitable_friends";
			if (me == null || !invitable && query != "/me/friends")
			{
				Send("CallBackfqlQuery", "");
				return;
			}
			JsonArray list = new JsonArray();
			for (int i = 0; i < FriendList.Length; i += 2)
			{
				string id = FriendList[i];
				if (id != me[0] && GameServer.IsPlayer(id) != invitable)
				{
					JsonObject friend = new JsonObject { ["id"] = id, ["name"] = FriendList[i + 1] };
					if (invitable)
					{
						friend["picture"] = new JsonObject { ["data"] = new JsonObject { ["url"] = "https://graph.facebook.com/" + id + "/picture" } };
					}
					list.Add(friend);
				}
			}
			Send("CallBackfqlQuery", list.ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}

		public void CallRequest(int type, string target, string message)
		{
			string[] me = Session();
			Host.Print("[facebook] request to " + target + ": " + GeneralActivity.Line(message) + (me == null ? " (not signed in)" : ""));
			// Request and feed post ids come from one counter starting at 1 rather than from
			// Facebook.
			Send("CallBackRequest", me == null ? "" : "{\"request\":\"" + ++posts + "\",\"to\":\"" + target + "\"}");
		}

		public void CallFeed(string name, string caption, string description, string picture, string link)
		{
			string[] me = Session();
			Host.Print("[facebook] feed: " + name + " | " + GeneralActivity.Line(caption) + " | " + GeneralActivity.Line(description) + (me == null ? " (not signed in)" : ""));
			Send("CallBackFeed", me == null ? "" : me[0] + "_" + ++posts);
		}
	}
}
