// Stand-in for the FindingWind game server: game results and levels, weekly ranks, friends, hearts and posts, achievements.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;
using Form = System.Collections.Generic.Dictionary<string, string>;

public static partial class GameServer
{
	// Achievements i = 0..11 (AM_Index and User_AM_SN i+1), two per type t = i/2 on stat t:
	// 0 best distance, 1 games played, 2 best score, 3 crashes, 4 items picked up, 5 friends a heart was sent to.
	static readonly int[] AMGoal = { 1000, 5000, 1, 10, 10000, 50000, 10, 100, 10, 100, 1, 3 };

	static int AMScore(int i) => 10 * (i % 2 + 1);

	// 0 gold, 1 crystals, 2 gold-roulette tickets, 3 crystal-roulette tickets, 5 a consumable (index 2: a booster), 7 a body skin (SkinSN 110: the cat's grade-4 body)
	static int AMRewardType(int i) => new[] { 0, 1, 0, 2, 0, 3, 0, 1, 0, 5, 0, 7 }[i];

	static int AMRewardValue(int i) => new[] { 500, 10, 500, 1, 500, 1, 500, 10, 500, 2, 500, 110 }[i];

	static int Stat(Player p, int t) => t == 0 ? p.MaxDistance : t == 2 ? p.MaxScore : t == 5 ? p.Sent.Count : p.Stats[t];

	static bool[] AMDone(Player p) => Enumerable.Range(0, 12).Select(i => Stat(p, i / 2) >= AMGoal[i]).ToArray();

	static DateTime WeekStart(DateTime t) => t.Date.AddDays(-(((int)t.DayOfWeek + 6) % 7));

	static int ExpNeed(int level) => 100 + 50 * (level - 1);

	static int Left(Dictionary<string, DateTime> at, string id) => at.TryGetValue(id, out DateTime t) ? Math.Max(0, (int)Math.Ceiling((t.AddSeconds(HeartCoolTime) - Host.Now).TotalSeconds)) : 0;

	static IEnumerable<Player> Friends(Player p) => state.Players.Where(q => p.Friends.Contains(q.ID));

	static IEnumerable<Player> Circle(Player p) => state.Players.Where(q => q == p || p.Friends.Contains(q.ID));

	static List<Player> Ranked(IEnumerable<Player> ps) => ps.OrderByDescending(q => q.WeekScore).ThenByDescending(q => q.WeekDistance).ThenBy(q => q.SN).ToList();

	// A new week: the top three of the world and each friend circle's first get roulette tickets (reward type 4 crystal, 3 gold ticket), week scores restart.
	static void Roll()
	{
		DateTime week = WeekStart(Host.Now);
		if (week == state.Week)
		{
			return;
		}
		List<Player> world = Ranked(state.Players.Where(q => q.WeekScore > 0));
		for (int i = 0; i < Math.Min(3, world.Count); i++)
		{
			world[i].WorldReward = new[] { i + 1, 4, 1 };
			world[i].CashTickets++;
		}
		foreach (Player p in state.Players)
		{
			List<Player> circle = Ranked(Circle(p).Where(q => q.WeekScore > 0));
			if (circle.Count > 1 && circle[0] == p)
			{
				p.FriendReward = new[] { 1, 3, 1 };
				p.GoldTickets++;
			}
		}
		state.Players.ForEach(p => p.WeekScore = p.WeekDistance = 0);
		state.Week = week;
	}

	static JsonObject GameResult(Player p, Form f)
	{
		int score = Int(f, "nScore"), dist = Int(f, "nDistance"), prev = Ranked(Circle(p)).IndexOf(p) + 1, up = 0, cash = 0, gold = 0;
		bool[] before = AMDone(p);
		try
		{
			JsonElement d = JsonDocument.Parse(Str(f, "szAMData")).RootElement.GetProperty("szAMData");
			p.Stats[3] += d.GetProperty("obj_crash").EnumerateObject().Sum(x => (int)x.Value.GetDouble());
			p.Stats[4] += d.GetProperty("item_get").EnumerateObject().Where(x => x.Name != "item_7").Sum(x => (int)x.Value.GetDouble());
		}
		catch (Exception)
		{
		}
		p.Stats[1]++;
		p.Gold += Int(f, "nGameMoney");
		p.MaxScore = Math.Max(p.MaxScore, score);
		p.MaxDistance = Math.Max(p.MaxDistance, dist);
		if (score > p.WeekScore)
		{
			(p.WeekScore, p.WeekDistance) = (score, dist);
		}
		for (p.Exp += Int(f, "nExp"); p.Exp >= ExpNeed(p.Level); up = ++p.Level)
		{
			p.Exp -= ExpNeed(p.Level);
			cash += 2;
			gold += 100 * (p.Level + 1);
		}
		p.Cash += cash;
		p.Gold += gold;
		List<Player> after = Ranked(Circle(p));
		int now = after.IndexOf(p) + 1;
		Player passed = now < prev ? after[now] : null;
		p.Auth = Rng().Next(100000, 1000000).ToString();
		bool[] done = AMDone(p);
		return Obj("UserAuthCode", p.Auth, "IsUpdate", passed != null ? 1 : 0, "PrevRank", prev, "UpdateRank", now,
			"LevelInfo", Obj("UpdateLevel", up, "RewardCashMoney", cash, "RewardGameMoney", gold),
			"RankFriendInfo", passed == null ? null : Obj("FriendUserID", passed.ID, "FriendUserType", passed.Type),
			"AMCompletedList", Arr(Enumerable.Range(0, 12).Where(i => done[i] && !before[i])
				.Select(i => Obj("User_AM_SN", i + 1, "AM_Index", i + 1, "AM_Type", i / 2, "AM_Reward_Type", AMRewardType(i), "AM_Reward_Index", AMRewardValue(i)))));
	}

	static JsonObject RankList(Player p, Form f, IEnumerable<Player> group)
	{
		List<Player> list = Ranked(group);
		int count = Math.Max(1, Int(f, "nRankListCount")), my = list.IndexOf(p) + 1, total = Math.Max(1, (list.Count + count - 1) / count), block = Int(f, "nBlock");
		block = Math.Clamp(block > 0 ? block : (my - 1) / count + 1, 1, total);
		return Obj("MyRank", my, "CurrentBlock", block, "TotalBlock", total, "NextInitTime", (int)(state.Week.AddDays(7) - Host.Now).TotalSeconds,
			"list", Arr(list.Skip((block - 1) * count).Take(count).Select((q, i) => Obj("UserSN", q.SN, "UserID", q.ID, "NickName", q.Name, "CharacterSN", q.Char,
				"HeadSN", q.Sets[q.Char][0], "BodySN", q.Sets[q.Char][1], "RiderSN", q.Sets[q.Char][3], "AccessarySN", q.Sets[q.Char][2], "Rank", (block - 1) * count + i + 1,
				"WeekScore", q.WeekScore, "WeekDistance", q.WeekDistance, "MaxScore", q.MaxScore, "MaxDistance", q.MaxDistance, "NationType", q.Nation, "Comment", q.Comment, "Level", q.Level))));
	}

	// Friendships are mutual; a seeded player asks its new friend for a heart.
	static JsonObject FriendAdd(Player p, Form f)
	{
		foreach (string id in Str(f, "szFriendUserID").Split('|'))
		{
			Player q = state.Players.Find(x => x.ID == id && x != p);
			if (q != null && !p.Friends.Contains(id))
			{
				p.Friends.Add(id);
				q.Friends.Add(p.ID);
				if (q.Bot)
				{
					AddPost(p, q, 3);
				}
			}
		}
		return new JsonObject();
	}

	static void AddPost(Player to, Player from, int type) => state.Posts.Add(new Post { SN = state.NextPost++, To = to.SN, From = from.ID, FromName = from.Name, Type = type, Kind = 3, Count = 1 });

	static void Heart(Player from, Player to)
	{
		from.Sent[to.ID] = Host.Now;
		state.Posts.RemoveAll(x => x.To == from.SN && x.From == to.ID && x.Type == 3);
		AddPost(to, from, 1);
	}

	static JsonObject PresentSend(Player p, Form f)
	{
		string id = Str(f, "szFriendUserID");
		Player q = Friends(p).FirstOrDefault(x => x.ID == id);
		if (q == null || Left(p.Sent, id) > 0)
		{
			return q == null ? Err(302, "Unknown friend") : Err(301, "A heart was sent to this friend a short while ago");
		}
		Heart(p, q);
		return Obj("FriendUserID", id, "PresentCoolTime", HeartCoolTime);
	}

	// A seeded player answers a request with a heart when it may send one.
	static JsonObject PresentRequest(Player p, Form f)
	{
		string id = Str(f, "szFriendUserID");
		Player q = Friends(p).FirstOrDefault(x => x.ID == id);
		if (q == null || Left(p.Asked, id) > 0)
		{
			return q == null ? Err(302, "Unknown friend") : Err(301, "You asked this friend a short while ago");
		}
		p.Asked[id] = Host.Now;
		if (q.Bot && Left(q.Sent, p.ID) == 0)
		{
			Heart(q, p);
		}
		else
		{
			AddPost(q, p, 3);
		}
		return Obj("FriendUserID", id, "RequestCoolTime", HeartCoolTime);
	}

	static int Take(Player p, Post x)
	{
		state.Posts.Remove(x);
		return x.Kind == 1 ? p.Gold += x.Count : x.Kind == 2 ? p.Cash += x.Count : p.Stamina += x.Count;
	}

	static JsonObject PresentReceive(Player p, Form f)
	{
		Post x = state.Posts.Find(y => y.SN == Int(f, "nPostListSN") && y.To == p.SN && y.Type == 1);
		return x == null ? Err(303, "No such present") : Obj("PostType", x.Kind, "ItemCount", Take(p, x));
	}

	static JsonObject PresentReceiveAll(Player p, Form f)
	{
		state.Posts.Where(y => y.To == p.SN && y.Type == 1).ToList().ForEach(y => Take(p, y));
		return Obj("GameMoney", p.Gold, "CashMoney", p.Cash, "Stamina", p.Stamina);
	}

	static JsonObject AMList(Player p, Form f)
	{
		bool[] done = AMDone(p);
		JsonObject o = Obj("type_list", Arr(Enumerable.Range(0, 6).Select(t => Obj("AM_Type", t, "AM_TotalScore", AMScore(0) + AMScore(1),
			"AM_RewardScore", new[] { 2 * t, 2 * t + 1 }.Where(i => p.Rewarded.Contains(i + 1)).Sum(AMScore), "AM_Complete_Rate", (done[2 * t] ? 50 : 0) + (done[2 * t + 1] ? 50 : 0)))));
		for (int t = 0; t < 6; t++)
		{
			o["list_" + t] = Arr(new[] { 2 * t, 2 * t + 1 }.Select(i => Obj("User_AM_SN", i + 1, "AM_Index", i + 1, "AM_Completed", done[i] ? 1 : 0, "AM_IsReward", p.Rewarded.Contains(i + 1) ? 1 : 0,
				"AM_Current_Value", Math.Min(Stat(p, t), AMGoal[i]), "AM_Complete_Value", AMGoal[i], "AM_Reward_Score", AMScore(i), "AM_Reward_Type", AMRewardType(i), "AM_Reward_Index", AMRewardValue(i))));
		}
		return o;
	}

	static JsonObject AMReward(Player p, Form f)
	{
		int i = Int(f, "nUser_AM_SN") - 1;
		if (i < 0 || i >= 12 || !AMDone(p)[i] || p.Rewarded.Contains(i + 1))
		{
			return i >= 0 && i < 12 && p.Rewarded.Contains(i + 1) ? Err(402, "The reward was already received") : Err(401, "Achievement not completed");
		}
		p.Rewarded.Add(i + 1);
		int v = AMRewardValue(i), type = AMRewardType(i);
		switch (type)
		{
		case 0: p.Gold += v; break;
		case 1: p.Cash += v; break;
		case 2: p.GoldTickets += v; break;
		case 3: p.CashTickets += v; break;
		case 5: p.Items[4] = p.Items.GetValueOrDefault(4) + 1; break;	// reward index 2: a booster (item 4)
		case 7: if (!p.Bodies.Contains(v)) p.Bodies.Add(v); break;
		}
		return Obj("AM_Reward_Score", AMScore(i), "AM_Reward_Type", type, "AM_Reward_Index", v);
	}
}
