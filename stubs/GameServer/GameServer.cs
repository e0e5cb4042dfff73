// Stand-in for the FindingWind game server (the PHP scripts NetCtrl posts to): accounts, stamina, state in DataDir/server.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;
using Form = System.Collections.Generic.Dictionary<string, string>;

public static partial class GameServer
{
	public static int Status = 1;				// 1 open, 2 maintenance, 3 emergency
	const int MaxStamina = 10, StaminaCoolTime = 480, DayRewardGold = 100, HeartCoolTime = 3600;

	class Player
	{
		public int SN, Type, Gold, Cash, Stamina, GoldTickets, CashTickets, Level = 1, Exp, MaxScore, MaxDistance, WeekScore, WeekDistance, Char = 1;
		public string ID, Name, Nation, Comment = "", Auth, DayReward;
		public bool Bot;
		public DateTime StaminaTime;
		public List<int> Chars = new(), Heads = new(), Bodies = new(), Accs = new(), Riders = new(), Rewarded = new();
		public Dictionary<int, int> Items = new(), Levels = new();
		public Dictionary<int, int[]> Sets = new();		// character -> head, body, acc, rider
		public List<string> Friends = new();
		public Dictionary<string, DateTime> Sent = new(), Asked = new();
		public int[] Stats = new int[6], WorldReward, FriendReward;
	}

	class Post
	{
		public int SN, To, Type, Kind, Count;	// Type 1 present, 3 heart request; Kind 1 gold, 2 crystals, 3 heart
		public string From, FromName;
	}

	class State
	{
		public int NextUser = 1001, NextPost = 1, Rolls;
		public DateTime Week;
		public List<Player> Players = new();
		public List<Post> Posts = new();
		public Dictionary<string, int[]> Nonces = new();	// nonce -> user, item
		public List<string> UsedPurchases = new();
	}

	static State state;
	static readonly JsonSerializerOptions Wire = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	static readonly JsonSerializerOptions Disk = new() { IncludeFields = true, WriteIndented = true };
	static string FilePath => Path.Combine(Host.DataDir, "server.json");

	static readonly Dictionary<string, Func<Player, Form, JsonObject>> Handlers = new()
	{
		["Game/getServerStatus"] = (p, f) => Obj("ServerStatus", Status, "ServerMessage", Status == 1 ? "" : Status == 2 ? "The server is under maintenance." : "Emergency maintenance, please try again later."),
		["User/getLoginConfirm"] = Login,
		["User/setUserWithDrawal"] = WithDrawal,
		["User/setUserNationUpdate"] = (p, f) => Obj("NationType", p.Nation = Str(f, "szNationType")),
		["User/setUserCommentUpdate"] = (p, f) => Obj("Comment", p.Comment = Str(f, "szComment")),
		["User/getStaminaCoolTime"] = (p, f) => Obj("StaminaCoolTime", Math.Max(0, CoolLeft(p))),
		["User/setStaminaUpdate"] = StaminaUpdate,
		["Game/setGameStart"] = GameStart,
		["Game/getUserGameInfo"] = UserGameInfo,
		["Game/setGameResult"] = GameResult,
		["Game/setSelectCharacter"] = SelectCharacter,
		["Item/getCharacterInfo"] = (p, f) => Obj("list", Arr(Enumerable.Range(1, 5).Select(c => Block(Obj("CharacterSN", c), CharPrice[c - 1], c == 1 ? "SHOP_TUTORIAL_1" : "SHOP_BUY_P" + c, new double[] { 10, 3, 10, 15, 25, 3, 3, 1, 1, 100, 5 * c, 0 })))),
		["Item/getHeadInfo2"] = (p, f) => SkinInfo(0),
		["Item/getBodyInfo2"] = (p, f) => SkinInfo(1),
		["Item/getAccessaryInfo2"] = (p, f) => SkinInfo(2),
		["Item/getRiderInfo"] = (p, f) => Obj("list", Arr(Enumerable.Range(1, 10).Select(i => Block(Obj("RiderSN", i, "Grade", Grade(i)), SkinPrice(3, i), KindText[3], SkinAttr(3, i))))),
		["Item/getItemInfo"] = ItemInfo,
		["Item/getItemUpgradeInfo"] = (p, f) => Obj("list", Arr(Enumerable.Range(1, 3).Select(sn => UpgradeRow(p, sn, Obj("ItemSN", sn, "CurrentUpgradeItemLevel", Lv(p, sn)))))),
		["Item/getUserItemList"] = UserItemList,
		["Item/setBuyItem"] = BuyItem,
		["Item/setUpgradeItem"] = UpgradeItem,
		["Item/setSpendItem"] = SpendItem,
		["Item/setBuySkinItem"] = BuySkinItem,
		["Friend/getFriendList"] = (p, f) => Obj("list", Arr(Friends(p).Select(q => q.ID))),
		["Friend/setFriendAdd"] = FriendAdd,
		["Friend/getFriendListToPresent"] = (p, f) => Obj("list", Arr(Friends(p).Select(q => Obj("FriendUserID", q.ID, "FriendNickName", q.Name, "FriendGiftConfirm", 0, "FriendPresentCoolTime", Left(p.Sent, q.ID), "FriendRequestCoolTime", Left(p.Asked, q.ID))))),
		["Post/getPostList"] = (p, f) => Obj("list", Arr(state.Posts.Where(x => x.To == p.SN).Select(x => Obj("PostListSN", x.SN, "FriendUserID", x.From, "FriendNickName", x.FromName, "PostType", x.Type, "ItemType", x.Kind)))),
		["Post/setPresentSend"] = PresentSend,
		["Post/setPresentRequest"] = PresentRequest,
		["Post/setPresentReceive"] = PresentReceive,
		["Post/setPresentReceiveAll"] = PresentReceiveAll,
		["Rank/getWeekRankList"] = (p, f) => RankList(p, f, Circle(p)),
		["Rank/getTotalRankList"] = (p, f) => RankList(p, f, state.Players),
		["Roulette/setRouletteByGameMoney"] = (p, f) => Roulette(p, false, 0, 0),
		["Roulette/setRouletteByCashMoney"] = (p, f) => Roulette(p, true, Int(f, "nCharacterSN"), Int(f, "byItemType")),
		["Achievement/getUserAMList"] = AMList,
		["Achievement/setAMRewardRequest"] = AMReward,
		["Billing/getGooglePlayRequest"] = GooglePlayRequest,
		["Billing/setGooglePlayComplete"] = GooglePlayComplete,
	};

	public static void Register()
	{
		Host.RegisterWeb("gameserver.example", Serve);
	}

	static WebReply Serve(WebRequest req)
	{
		int at = req.Path.IndexOf("FindingWind/");
		string key = at < 0 ? "" : req.Path.Substring(at + 12).Replace(".php", "");
		if (!Handlers.TryGetValue(key, out var handler))
		{
			return new WebReply { Error = "404 Not Found" };
		}
		Form f = req.Form ?? new Form();
		state = Load();
		Roll();
		Player p = null;
		if (key != "Game/getServerStatus" && key != "User/getLoginConfirm")
		{
			p = state.Players.Find(x => x.SN == Int(f, "nUserSN"));
			if (p == null || p.Auth != Str(f, "szUserAuthCode"))
			{
				return new WebReply { Text = Err(101, "Invalid user or auth code").ToJsonString(Wire) };
			}
		}
		JsonObject reply = handler(p, f);
		Directory.CreateDirectory(Host.DataDir);
		File.WriteAllText(FilePath, JsonSerializer.Serialize(state, Disk));
		return new WebReply { Text = reply.ToJsonString(Wire) };
	}

	static State Load()
	{
		if (File.Exists(FilePath))
		{
			return JsonSerializer.Deserialize<State>(File.ReadAllText(FilePath), Disk);
		}
		State s = new State { Week = WeekStart(Host.Now) };
		string[] seed = { "100000000000011|Mina Park|KR|Catch me if you can!|2|48200|2400|61500|12", "100000000000012|Joon Kim|KR|Fever time!|3|35700|1900|40200|9",
			"100000000000013|Sara Lee|US|hello|1|21300|1200|27800|6", "100000000000021|Leo Han|JP|No missiles please|4|52900|2700|70100|15", "3f9c2a71e0b84d56|Wanderer|unknown||5|12800|700|15400|4" };
		foreach (string line in seed)
		{
			string[] v = line.Split('|');
			Player b = NewPlayer(s, v[0], v[1], v[0].All(char.IsDigit) ? 1 : 0, v[2]);
			int c = int.Parse(v[4]);
			Give(b, c);
			b.Char = c;
			b.Sets[c] = new[] { Def(c) + 3, Def(c, 1), Def(c), 5 };
			b.Heads.Add(Def(c) + 3);
			b.Accs.Add(Def(c));
			b.Riders.Add(5);
			b.Bot = true;
			b.Comment = v[3];
			(b.WeekScore, b.WeekDistance, b.MaxScore, b.Level) = (int.Parse(v[5]), int.Parse(v[6]), int.Parse(v[7]), int.Parse(v[8]));
			b.MaxDistance = b.WeekDistance + 500;
		}
		return s;
	}

	internal static bool IsPlayer(string id) => Load().Players.Exists(p => p.ID == id);

	static Player NewPlayer(State s, string id, string name, int type, string nation)
	{
		Player p = new Player { SN = s.NextUser++, ID = id, Name = name, Type = type, Nation = nation, Gold = 3000, Cash = 10, Stamina = MaxStamina };
		Give(p, 1);
		p.Riders.Add(1);
		s.Players.Add(p);
		return p;
	}

	static void Give(Player p, int c)
	{
		p.Chars.Add(c);
		p.Heads.Add(Def(c));
		p.Bodies.Add(Def(c, 1));
		p.Sets[c] = new[] { Def(c), Def(c, 1), 0, 1 };
	}

	static System.Random Rng() => new System.Random(Host.Seed * 7919 + state.Rolls++);

	static JsonObject Login(Player p, Form f)
	{
		string id = Str(f, "szUserID");
		if (id == "")
		{
			return Err(102, "szUserID is empty");
		}
		int type = Int(f, "byUserType");
		p = state.Players.Find(x => x.ID == id) ?? NewPlayer(state, id, "", type, Str(f, "szNationType"));
		p.Name = type == 1 ? Str(f, "szNickName") : p.Name == "" ? "Guest" + p.SN : p.Name;
		p.Auth = Rng().Next(100000, 1000000).ToString();
		return Obj("UserSN", p.SN, "UserAuthCode", p.Auth, "NickName", p.Name, "NationType", p.Nation, "Comment", p.Comment);
	}

	static JsonObject WithDrawal(Player p, Form f)
	{
		state.Players.Remove(p);
		state.Posts.RemoveAll(x => x.To == p.SN || x.From == p.ID);
		state.Players.ForEach(x => x.Friends.Remove(p.ID));
		return new JsonObject();
	}

	static void Refill(Player p)
	{
		int n = p.Stamina >= MaxStamina ? 0 : Math.Min((int)((Host.Now - p.StaminaTime).TotalSeconds / StaminaCoolTime), MaxStamina - p.Stamina);
		p.Stamina += n;
		p.StaminaTime = p.StaminaTime.AddSeconds(n * StaminaCoolTime);
	}

	static int CoolLeft(Player p) => p.Stamina >= MaxStamina ? 0 : (int)Math.Ceiling((p.StaminaTime.AddSeconds(StaminaCoolTime) - Host.Now).TotalSeconds);

	static JsonObject StaminaUpdate(Player p, Form f)
	{
		if (p.Stamina >= MaxStamina)
		{
			return Err(405, "Stamina is full");
		}
		Refill(p);
		return Obj("Stamina", p.Stamina, "StaminaCoolTime", CoolLeft(p));
	}

	static JsonObject GameStart(Player p, Form f)
	{
		Refill(p);
		if (p.Stamina <= 0)
		{
			return Err(406, "Not enough stamina");
		}
		if (p.Stamina-- >= MaxStamina)
		{
			p.StaminaTime = Host.Now;
		}
		return Obj("Stamina", p.Stamina, "StaminaCoolTime", CoolLeft(p));
	}

	static JsonObject UserGameInfo(Player p, Form f)
	{
		Refill(p);
		int[] set = p.Sets[p.Char], none = { 0, 0, 0 }, world = p.WorldReward ?? none, friend = p.FriendReward ?? none;
		p.WorldReward = p.FriendReward = null;
		int day = 0;
		if (p.DayReward != Host.Now.ToString("yyyy-MM-dd"))
		{
			p.DayReward = Host.Now.ToString("yyyy-MM-dd");
			p.Gold += day = DayRewardGold;
		}
		return Obj("CharacterSN", p.Char, "HeadSN", set[0], "BodySN", set[1], "AccessarySN", set[2], "RiderSN", set[3],
			"GameMoney", p.Gold, "CashMoney", p.Cash, "Stamina", p.Stamina, "PostListCount", state.Posts.Count(x => x.To == p.SN),
			"WeekScore", p.WeekScore, "WeekDistance", p.WeekDistance, "MaxScore", p.MaxScore, "MaxDistance", p.MaxDistance,
			"Level", p.Level, "LevelPerCurExp", p.Exp, "LevelPerTotalExp", ExpNeed(p.Level),
			"RouletteGameMoneyTicket", p.GoldTickets, "RouletteCashMoneyTicket", p.CashTickets,
			"RankRewardInfo", Obj("WorldRank", Obj("Rank", world[0], "RewardItemType", world[1], "RewardItemValue", world[2]), "FriendRank", Obj("Rank", friend[0], "RewardItemType", friend[1], "RewardItemValue", friend[2])),
			"DayRewardInfo", Obj("RewardItemType", 1, "RewardItemValue", day));
	}

	static JsonObject SelectCharacter(Player p, Form f)
	{
		int c = Int(f, "nCharacterSN");
		if (!p.Chars.Contains(c))
		{
			return Err(205, "Character not owned");
		}
		int[] set = p.Sets[c];
		string[] keys = { "nHeadSN", "nBodySN", "nAccessarySN", "nRiderSN" };
		for (int k = 0; k < 4; k++)
		{
			int sn = Int(f, keys[k]);
			if (Owned(p, k).Contains(sn) && (k == 3 || CharOf(sn) == c) || k == 2 && sn == 0)
			{
				set[k] = sn;
			}
		}
		p.Char = c;
		return new JsonObject();
	}

	static int Int(Form f, string key) => f.TryGetValue(key, out string v) && int.TryParse(v, out int n) ? n : 0;

	static string Str(Form f, string key) => f.TryGetValue(key, out string v) && v != null ? v : "";

	static JsonObject Err(int code, string message) => Obj("result", code, "message", message);

	static JsonObject Obj(params object[] kv)
	{
		JsonObject o = new JsonObject();
		for (int i = 0; i < kv.Length; i += 2)
		{
			o[(string)kv[i]] = Node(kv[i + 1]);
		}
		return o;
	}

	static JsonArray Arr<T>(IEnumerable<T> items) => new JsonArray(items.Select(x => Node(x)).ToArray());

	static JsonNode Node(object v) => v switch
	{
		JsonNode n => n,
		int i => JsonValue.Create(i),
		double d => JsonValue.Create(Math.Round(d, 2)),
		string s => JsonValue.Create(s),
		_ => null,
	};
}
