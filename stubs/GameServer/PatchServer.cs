// Stand-in for the FindingWind patch server: the patch list and the asset bundles it names, each holding blank textures.
using System;
using System.Linq;
using UnityEngine;

public static class PatchServer
{
	public static string HostName = "patch.example";	// patch list at http://<HostName>/FindingWind/patchlist.txt

	// bundle name, then the textures it holds
	static readonly string[][] Bundles =
	{
		new[] { "MainUI", "UI_Main", "UI_Loading" }, new[] { "ContryUI", "UI_Contry" }, new[] { "Dandelion", "Rider" },
		new[] { "Char_1", "UI_Char_1", "UI_CutScene_Cat" }, new[] { "Char_2", "UI_Char_2", "UI_CutScene_Ele" }, new[] { "Char_3", "UI_Char_3", "UI_CutScene_Bear" },
		new[] { "Char_4", "UI_Char_4", "UI_CutScene_Rud" }, new[] { "Char_5", "UI_Char_5", "UI_CutScene_Rab" }, new[] { "ArchieveUI", "UI_Achievement" },
		new[] { "GameUI", "UI_Ingame" }, new[] { "Object", "ObjectImg" }, new[] { "BG", "BG_1", "BG_2", "BG_3", "BG_4" },
	};

	public static void Register()
	{
		Host.RegisterWeb(HostName, Serve);
	}

	static WebReply Serve(WebRequest req)
	{
		string file = req.Path.Substring(req.Path.LastIndexOf('/') + 1);
		if (file == "patchlist.txt")
		{
			return new WebReply { Text = string.Join("\n", Bundles.Select(b => b[0] + "\t1\thttp://" + HostName + "/FindingWind/" + b[0] + ".unity3d")) };
		}
		string[] bundle = Bundles.FirstOrDefault(b => b[0] + ".unity3d" == file);
		if (bundle == null)
		{
			return new WebReply { Error = "404 Not Found" };
		}
		return new WebReply { Bundle = new AssetBundle(bundle[0], name => Array.IndexOf(bundle, name) > 0 ? new Texture2D(4, 4) { name = name } : null) };
	}
}
