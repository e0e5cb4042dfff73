// Stand-in for the Unity engine (UnityEngine): WWW, WWWForm, Caching and AssetBundle, answered by the handler registered for the URL's host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWW
	{
		internal static readonly List<WWW> inFlight = new List<WWW>();
		readonly WebRequest request;
		readonly WebReply reply;
		int left;
		bool done;

		public WWW(string url) : this(url, null, -1) { }
		public WWW(string url, WWWForm form) : this(url, form, -1) { }

		WWW(string url, WWWForm form, int version)
		{
			request = new WebRequest { Url = url, Host = "", Path = "", Form = form == null ? null : new Dictionary<string, string>(form.fields), Version = version };
			Uri uri;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				request.Host = uri.Host;
				request.Path = uri.AbsolutePath;
			}
			Func<WebRequest, WebReply> serve;
			// No network request is made; the registered handler answers at construction, and the
			// reply only shows after two Tick calls.
			reply = Host.webs.TryGetValue(request.Host, out serve) ? serve(request) : new WebReply { Error = "Couldn't resolve host '" + request.Host + "'" };
			left = 2;
			inFlight.Add(this);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, null, version); }

		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1 : 1 - left / 2f; } }
		public string text { get { return done ? reply.Text ?? "" : ""; } }
		public string error { get { return done ? reply.Error : null; } }
		public Texture2D texture { get { return done && reply.Texture != null ? reply.Texture : new Texture2D(8, 8); } }
		public AssetBundle assetBundle { get { return done ? reply.Bundle : null; } }

		internal static void Tick()
		{
			foreach (WWW w in inFlight.ToArray())
			{
				if (--w.left <= 0)
				{
					inFlight.Remove(w);
					w.Finish();
				}
			}
		}

		void Finish()
		{
			done = true;
			if (request.Version >= 0 && reply.Error == null)
			{
				Caching.cached.Add(request.Url + "#" + request.Version);
			}
			Host.Answered(request, reply);
		}
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddField(string fieldName, int i) { fields[fieldName] = i.ToString(); }
	}

	public static class Caching
	{
		internal static readonly HashSet<string> cached = new HashSet<string>();

		public static bool ready { get { return true; } }
		public static bool IsVersionCached(string url, int version) { return cached.Contains(url + "#" + version); }
	}

	public class AssetBundle : Object
	{
		readonly Func<string, Object> load;
		bool unloaded;

		public AssetBundle(string name, Func<string, Object> load)
		{
			m_name = name;
			this.load = load;
		}

		public Object Load(string name) { return unloaded ? null : load(name); }
		/// <summary>
		/// The argument is ignored in this stub; in Unity, true also destroys objects already
		/// loaded from the bundle.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { unloaded = true; }
	}
}
