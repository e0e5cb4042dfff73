// Stand-in for the FindingWind game server: the catalogue (characters, skins, dandelions, items, packs), buying, upgrades, roulettes, Google Play checks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Form = System.Collections.Generic.Dictionary<string, string>;

public static partial class GameServer
{
	// Skins: per character and kind (0 head, 1 body, 2 accessory) SkinSN (c-1)*10+i (bodies 100 more), i 1..10: grades 1-3 with subs 1-3, then grade 4 (sub 6).
	// Dandelions (kind 3): RiderSN 1..10 with the same grades.
	static readonly string[] AttrNames = { "EnergyAdd", "EnergyDesc", "CloudCrash", "BlockCrash", "MissileCrash", "AddMagnetTime", "AddDoubleCoinTime", "AddShieldCnt", "AddExp", "EnergyMax", "CharOption", "CrashAll" };
	static readonly string[] KindKey = { "head", "body", "accessary" }, KindSN = { "HeadSN", "BodySN", "AccessarySN" };
	static readonly string[] KindText = { "SHOP_ABILITY_3_ENERGY_DEC", "SHOP_ABILITY_5_ENERGY_CRASH", "SHOP_ABILITY_7_ENERGY_EXP", "SHOP_ABILITY_4_ENERGY_ADD" };
	static readonly int[][] CharPrice = { new[] { 0, 0 }, new[] { 1, 5000 }, new[] { 1, 12000 }, new[] { 2, 60 }, new[] { 2, 120 } };	// BuyType (1 gold, 2 crystals), cost
	static readonly int[] ItemCost = { 0, 0, 0, 0, 1000, 800, 1200, 1500 };	// consumables 4 booster, 5 shield, 6 bomb, 7 revive (gold)
	const int MaxItemLevel = 5, GoldRouletteCost = 1000, CashRouletteCost = 30;
	// Packs: SN type*100+n; gold (1) and token (2) packs cost crystals, crystal packs (3) are real-money SKUs cash_n.
	static readonly int[] PackPrice = { 10, 30, 50, 100, 200 }, PackWon = { 1100, 2200, 3300, 6600, 11000 };
	internal static readonly double[] PackUsd = { 0.99, 1.99, 2.99, 5.99, 9.99 };
	static readonly int[][] PackCount = { null, new[] { 1000, 3300, 6000, 13000, 28000 }, new[] { 5, 16, 28, 60, 130 }, new[] { 30, 70, 110, 230, 400 } };

	static int Grade(int i) => i <= 3 ? 1 : i <= 6 ? 2 : i <= 9 ? 3 : 4;

	static int CharOf(int sn) => (sn % 100 - 1) / 10 + 1;

	static int Def(int c, int kind = 0) => (kind == 1 ? 100 : 0) + (c - 1) * 10 + 1;

	static List<int> Owned(Player p, int kind) => new[] { p.Heads, p.Bodies, p.Accs, p.Riders }[kind];

	static int[] SkinPrice(int kind, int i)
	{
		int g = Grade(i), s = i == 10 ? 0 : (i - 1) % 3 + 1;
		if (g == 4 || g == 1 && s == 1 && kind != 2)
		{
			return new[] { 0, 0 };
		}
		return g == 3 ? new[] { 2, 15 + 5 * s } : new[] { 1, g == 1 ? 200 + 300 * s : 1500 + 500 * s };
	}

	// the cat's accessory option is an experience rate (the client shows it times 100), the others percents
	static double[] SkinAttr(int kind, int i, int c = 0)
	{
		double[] a = new double[12];
		a[new[] { 1, 11, 10, 0 }[kind]] = (kind == 2 ? (c == 1 ? 0.01 : 1) : kind == 3 ? 3 : 2) * Grade(i);
		return a;
	}

	static JsonObject Block(JsonObject o, int[] price, string text, double[] a)
	{
		o["BuyType"] = price[0];
		o["Cost"] = price[1];
		o["TextID"] = text;
		for (int k = 0; k < a.Length; k++)
		{
			o[AttrNames[k]] = k == 7 ? JsonValue.Create((int)a[k]) : JsonValue.Create(a[k]);
		}
		return o;
	}

	static JsonObject SkinInfo(int kind) => Obj("list", Arr(Enumerable.Range(1, 5).Select(c => Obj("CharacterSN", c, "grade", Arr(Enumerable.Range(1, 4).Select(g => Obj("Grade", g,
		KindKey[kind] + "_list", Arr(Enumerable.Range(1, 10).Where(i => Grade(i) == g).Select(i => Block(Obj(KindSN[kind], Def(c, kind) - 1 + i), SkinPrice(kind, i), KindText[kind], SkinAttr(kind, i, c)))))))))));

	static int Lv(Player p, int sn) => p.Levels.GetValueOrDefault(sn);

	static int UpgradeCost(int level) => level >= MaxItemLevel ? -1 : 500 << level;

	static double ItemValue(int sn, int level) => sn == 1 ? level : sn == 2 ? 10 * level : sn == 3 ? 1 + 0.2 * level : 0;

	static JsonObject UpgradeRow(Player p, int sn, JsonObject o)
	{
		int lv = Lv(p, sn);
		o["NextUpgradeCost"] = UpgradeCost(lv);
		o["CurrentItemAttributeValue"] = Node(ItemValue(sn, lv));
		o["NextItemAttributeValue"] = Node(ItemValue(sn, Math.Min(lv + 1, MaxItemLevel)));
		return o;
	}

	static JsonObject ItemInfo(Player p, Form f) => Obj(
		"list", Arr(Enumerable.Range(1, 7).Select(sn => Obj("ItemSN", sn, "Cost", sn <= 3 ? UpgradeCost(0) : ItemCost[sn], "ItemAttributeType", sn, "ItemAttributeValue", ItemValue(sn, 0)))),
		"roulette_info", Arr(new[] { Obj("RouletteByGameMoney", GoldRouletteCost, "RouletteByCashMoney", CashRouletteCost) }),
		"inapp_list", Arr(Enumerable.Range(1, 3).SelectMany(t => Enumerable.Range(0, 5).Select(n => Obj("ItemSN", t * 100 + n + 1, "ItemType", t, "ItemBuyType", t == 3 ? 3 : 2,
			"ItemPrice_KR", t == 3 ? PackWon[n] : PackPrice[n], "ItemPrice_US", t == 3 ? PackUsd[n] : 0.0, "ItemBuyCount", PackCount[t][n])))));

	static JsonObject UserItemList(Player p, Form f) => Obj(
		"character_list", Arr(p.Chars.OrderBy(c => c).Select(c => Obj("CharacterSN", c, "head_list", Arr(p.Heads.Where(s => CharOf(s) == c)),
			"body_list", Arr(p.Bodies.Where(s => CharOf(s) == c)), "accessary_list", Arr(p.Accs.Where(s => CharOf(s) == c))))),
		"rider_list", Arr(p.Riders),
		"default_item_list", Arr(p.Items.Where(x => x.Value > 0).Select(x => Obj("ItemSN", x.Key, "ItemCount", x.Value, "ItemLevel", 0))),
		"character_set_list", Arr(Enumerable.Range(1, 5).Select(c =>
		{
			int[] s = p.Sets.GetValueOrDefault(c) ?? new[] { Def(c), Def(c, 1), 0, 1 };
			return Obj("CharacterSN", c, "HeadSN", s[0], "BodySN", s[1], "AccessarySN", s[2], "RiderSN", s[3]);
		})));

	static bool Pay(Player p, bool gold, int cost)
	{
		if ((gold ? p.Gold : p.Cash) < cost)
		{
			return false;
		}
		if (gold)
		{
			p.Gold -= cost;
		}
		else
		{
			p.Cash -= cost;
		}
		return true;
	}

	static JsonObject Bought(int sn, int type, int buyType, int price, int count) => Obj("ItemSN", sn, "ItemType", type, "ItemBuyType", buyType, "ItemBuyPrice", price, "ItemBuyCount", count);

	static JsonObject BuyItem(Player p, Form f)
	{
		int sn = Int(f, "nItemSN"), type = Int(f, "byItemType"), n = sn % 100 - 1;
		if (type == 3 && sn >= 4 && sn <= 7)
		{
			if (!Pay(p, true, ItemCost[sn]))
			{
				return Err(202, "Not enough gold");
			}
			p.Items[sn] = p.Items.GetValueOrDefault(sn) + 1;
			return Bought(sn, 3, 1, ItemCost[sn], 1);
		}
		if (type < 1 || type > 2 || sn / 100 != type || n < 0 || n > 4)
		{
			return Err(201, "Unknown item");
		}
		if (!Pay(p, false, PackPrice[n]))
		{
			return Err(202, "Not enough crystals");
		}
		if (type == 1)
		{
			p.Gold += PackCount[1][n];
		}
		else
		{
			p.Stamina += PackCount[2][n];
		}
		return Bought(sn, type, 2, PackPrice[n], PackCount[type][n]);
	}

	static JsonObject UpgradeItem(Player p, Form f)
	{
		int sn = Int(f, "nItemSN"), lv = Lv(p, sn), cost = UpgradeCost(lv);
		if (sn < 1 || sn > 3)
		{
			return Err(201, "Unknown item");
		}
		if (cost < 0)
		{
			return Err(203, "This item is at its highest level.");
		}
		if (!Pay(p, true, cost))
		{
			return Err(202, "Not enough gold");
		}
		p.Levels[sn] = lv + 1;
		JsonObject o = UpgradeRow(p, sn, Obj("ItemSN", sn, "ItemLevel", lv + 1));
		o["UpgradeCostType"] = 1;
		o["UpgradeCost"] = cost;
		return o;
	}

	static JsonObject SpendItem(Player p, Form f)
	{
		int sn = Int(f, "nItemSN");
		if (p.Items.GetValueOrDefault(sn) <= 0)
		{
			return Err(201, "Item not owned");
		}
		return Obj("ItemSN", sn, "ItemRemainCount", --p.Items[sn]);
	}

	static JsonObject BuySkinItem(Player p, Form f)
	{
		int sn = Int(f, "nItemSN"), type = Int(f, "byItemType"), kind = type - 2;
		if (type == 1)
		{
			if (sn < 1 || sn > 5 || p.Chars.Contains(sn) || CharPrice[sn - 1][0] == 0)
			{
				return Err(204, "This character cannot be bought");
			}
			int[] cp = CharPrice[sn - 1];
			if (!Pay(p, cp[0] == 1, cp[1]))
			{
				return Err(202, "Not enough money");
			}
			Give(p, sn);
			JsonObject o = Bought(sn, 1, cp[0], cp[1], 1);
			o["CharacterInfo"] = Obj("CharacterSN", sn, "HeadSN", Def(sn), "BodySN", Def(sn, 1));
			return o;
		}
		if (type < 2 || type > 5 || sn < Def(1, kind) || sn >= Def(1, kind) + (kind == 3 ? 10 : 50))
		{
			return Err(201, "Unknown item");
		}
		int[] price = SkinPrice(kind, kind == 3 ? sn : (sn - 1) % 10 + 1);
		if (Owned(p, kind).Contains(sn) || price[0] == 0)
		{
			return Err(204, "This item cannot be bought");
		}
		if (kind < 3 && !p.Chars.Contains(CharOf(sn)))
		{
			return Err(205, "Character not owned");
		}
		if (!Pay(p, price[0] == 1, price[1]))
		{
			return Err(202, "Not enough money");
		}
		Owned(p, kind).Add(sn);
		return Bought(sn, type, price[0], price[1], 1);
	}

	// Prizes: ItemType 1 head, 2 body, 3 accessory, 4 dandelion (ItemSN = SkinSN), 5 item (+1), 6 crystals, 7 gold (ItemSN = amount).
	static JsonObject Roulette(Player p, bool cash, int c, int skin)
	{
		c = c == 0 ? p.Char : c;
		if (cash && (skin < 1 || skin > 4))
		{
			return Err(201, "Unknown item");
		}
		if (cash && !p.Chars.Contains(c))
		{
			return Err(205, "Character not owned");
		}
		bool ticket = (cash ? p.CashTickets : p.GoldTickets) > 0;
		int cost = ticket ? 1 : cash ? CashRouletteCost : GoldRouletteCost;
		if (ticket)
		{
			_ = cash ? p.CashTickets-- : p.GoldTickets--;
		}
		else if (!Pay(p, !cash, cost))
		{
			return Err(202, cash ? "Not enough crystals" : "Not enough gold");
		}
		System.Random r = Rng();
		int roll = r.Next(10), type = cash ? skin : roll < 4 ? 7 : roll < 5 ? 6 : roll < 8 ? 5 : 1 + r.Next(4), sn = 0;
		if (type >= 1 && type <= 4)
		{
			int kind = type - 1;
			List<int> free = (kind == 3 ? Enumerable.Range(1, 10) : (cash ? new List<int> { c } : p.Chars).SelectMany(x => Enumerable.Range(Def(x, kind), 10)))
				.Where(s => (Grade(kind == 3 ? s : (s - 1) % 10 + 1) > 1) == cash && !Owned(p, kind).Contains(s)).ToList();
			if (free.Count > 0)
			{
				Owned(p, kind).Add(sn = free[r.Next(free.Count)]);
			}
			else
			{
				type = cash ? 6 : 7;
			}
		}
		if (type == 5)
		{
			sn = 4 + r.Next(4);
			p.Items[sn] = p.Items.GetValueOrDefault(sn) + 1;
		}
		else if (type == 6)
		{
			p.Cash += sn = cash ? CashRouletteCost / 2 : 5;
		}
		else if (type == 7)
		{
			p.Gold += sn = roll == 0 ? 1000 : 300;
		}
		return Obj("ItemType", type, "ItemSN", sn, "CostType", ticket ? 1 : 2, "Cost", cost);
	}

	static JsonObject GooglePlayRequest(Player p, Form f)
	{
		int sn = Int(f, "nCashItemSN");
		if (sn < 301 || sn > 305)
		{
			return Err(201, "Unknown item");
		}
		string nonce = Rng().Next().ToString("x8") + state.Rolls.ToString("x4");
		state.Nonces[nonce] = new[] { p.SN, sn };
		return Obj("Nonce", nonce);
	}

	static JsonObject GooglePlayComplete(Player p, Form f)
	{
		int sn = Int(f, "nCashItemSN");
		string nonce = Str(f, "szNonce"), product = null, payload = null, token = null;
		try
		{
			JsonElement d = JsonDocument.Parse(Str(f, "szPurchaseData")).RootElement;
			(product, payload, token) = (d.GetProperty("productId").GetString(), d.GetProperty("developerPayload").GetString(), d.GetProperty("purchaseToken").GetString());
		}
		catch (Exception)
		{
		}
		if (token != null && state.UsedPurchases.Contains(token))
		{
			return Err(104, "This purchase was already used");
		}
		if (token == null || product != "cash_" + (sn - 300) || payload != nonce || !state.Nonces.TryGetValue(nonce, out int[] n) || n[0] != p.SN || n[1] != sn)
		{
			return Err(105, "Invalid purchase");
		}
		state.Nonces.Remove(nonce);
		state.UsedPurchases.Add(token);
		p.Cash += PackCount[3][sn - 301];
		return Obj("CashMoney", p.Cash);
	}
}
