/*
 * Drives a fresh game through the shop, roulettes, ready screen and crystal store, and checks the
 * balances and logged server and store calls in the text each step prints. Every test builds its
 * own lobby with Lobby, which can first buy crystal packs the store is told to charge for.
 * Starting balances are 3100 gold, 10 crystals and 10 hearts, and most asserted values are these
 * minus prices or plus prizes. Restart keeps the data folder, so saved looks and pending purchases
 * can be checked on the next start.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// From a clean start: the shop (skins, characters, gauges, saved look), the roulettes, the ready screen,
// gold and heart packs for crystals, crystals from the store (unpaid unless the test itself sets a purchase paid).
public class ShopTests
{
	/// <summary>
	/// Class name that game.Call targets to script the store, per sku, before an item is tapped.
	/// </summary>
	const string Billing = "com.pribenex.findingwind.BillingActivity";

	// a guest in the lobby; paid: crystal packs the store will charge for, bought at once (30 crystals for cash_1, 400 for cash_5)
	static Game Lobby(params string[] paid)
	{
		Game game = new Game();
		game.Do("tap BT_Guest");
		foreach(string sku in paid)
		{
			game.Call(Billing, "SetPaid", sku);
			// sku[^1] takes the last character, so "cash_5" taps Item_5; this only maps
			// single-digit suffixes. SetPaid comes first because the store's answer is fixed when
			// the item is tapped.
			game.Do("tap BT_BuyCash", "tap Item_" + sku[^1], "tap BT_Back");
		}
		return game;
	}

	[Fact]
	public void StoreAnswersUnpaidAndNoCrystalsAreAdded()
	{
		Game game = Lobby();
		// Showing before and after the tap puts the pack's price and value and the unpaid result
		// in one output.
		string bought = game.Do("tap BT_BuyCash", "show", "tap Item_1", "show");
		Assert.Contains("Label_Cost \"$0.99\"", bought);
		Assert.Contains("Label_Value \"30\"", bought);
		Assert.Contains("[server] getGooglePlayRequest nCashItemSN=301", bought);
		Assert.Contains("[store] cash_1: not paid", bought);
		Assert.DoesNotContain("setGooglePlayComplete", bought);
		// The unpaid answer leaves the 10 starting crystals as they were.
		Assert.Contains("CashValue \"10\"", bought);
	}

	[Fact]
	public void PaidPurchaseIsCreditedAndConsumed()
	{
		Game game = Lobby();
		game.Call(Billing, "SetPaid", "cash_1");
		string bought = game.Do("tap BT_BuyCash", "tap Item_1", "show");
		Assert.Contains("[store] cash_1: paid", bought);
		Assert.Contains("[server] setGooglePlayComplete", bought);
		Assert.Contains("[store] cash_1: consumed", bought);
		// 10 starting crystals plus 30 for cash_1 give 40.
		Assert.Contains("CashValue \"40\"", bought);
		// Once the purchase is consumed, nothing with "Inapp" is left in the saved preferences.
		Assert.DoesNotContain("Inapp", File.ReadAllText(Path.Combine(game.Data, "prefs.json")));
	}

	[Fact]
	public void PaidPurchaseLeftUnconsumedIsCreditedAtTheNextLobbyEntry()
	{
		Game game = Lobby();
		string asked = game.Do("tap BT_BuyCash", "tap Item_2");
		// The request the game sends carries a nonce, which the scripted store answer must echo
		// back.
		string nonce = Regex.Match(asked, "\"Nonce\":\"(\\w+)\"").Groups[1].Value;
		// the store charges for the game's request, and the game dies before it hears back
		game.Call(Billing, "SetPaid", "cash_2");
		// Calling BuyItem directly plays the store's reply, with no later step in this game, so
		// billing.json keeps the pending sku.
		game.Call("InappBillingCtrl", "BuyItem", "cash_2", nonce);
		Assert.Contains("cash_2", File.ReadAllText(Path.Combine(game.Data, "billing.json")));
		// The restart reads the same data folder, and the lobby entry finishes the pending
		// purchase: 10 + 70 for cash_2 = 80.
		Game second = game.Restart();
		Assert.Contains("[server] setGooglePlayComplete", second.Output);
		Assert.Contains("[store] cash_2: consumed", second.Output);
		Assert.Contains("CashValue \"80\"", second.Do("show"));
		Assert.DoesNotContain("Inapp", File.ReadAllText(Path.Combine(game.Data, "prefs.json")));
	}

	[Fact]
	public void ShopPreviewsBuysAndEquipsSkinsAndTheLookIsKeptAfterRestart()
	{
		Game game = Lobby();
		string shop = game.Do("tap BT_Shop", "show");
		Assert.Contains("Label_EnergyDec \"2.0%\"", shop);
		Assert.Contains("Head anim Cat_Face_1_1", shop);
		Assert.Contains("Head anim Cat_Face_2_2", game.Do("tap BT_Slot_Face", "tap FaceUI/BT_ShopSlot_2", "show"));
		string bought = game.Do("tap FaceUI/BT_ShopSlot_2/BT_Buy", "tap BT_OK", "show");
		Assert.Contains("[server] setBuySkinItem nItemSN=5 byItemType=2", bought);
		Assert.Contains("Head anim Cat_Face_2_2", bought);
		// 3100 gold minus 2500 for head 5 leaves 600.
		Assert.Contains("GoldValue \"600\"", bought);
		// owned skins of the character add up: head 1 (2%) + head 5 (4%)
		Assert.Contains("Label_EnergyDec \"6.0%\"", bought);
		// Buy on a slot already owned equips it and charges nothing, so the bonus stays 6.0%.
		string equip = game.Do("tap FaceUI/BT_ShopSlot_1/BT_Buy", "show");
		Assert.Contains("Head anim Cat_Face_1_1", equip);
		Assert.Contains("Label_EnergyDec \"6.0%\"", equip);
		game.Do("tap FaceUI/BT_ShopSlot_2/BT_Buy", "tap FaceUI/BT_Back");
		// Leaving the shop sends the chosen look of character 1 to the server.
		Assert.Contains("[server] setSelectCharacter nCharacterSN=1 nHeadSN=5 nBodySN=101", game.Do("tap BT_Back"));
		// The look saved through the server is shown again after a restart.
		Assert.Contains("Head anim Cat_Face_2_2", game.Restart().Do("tap BT_Shop", "show"));
	}

	[Fact]
	public void BuyingACharacterSelectsItAndKeepsTheOtherCharactersLook()
	{
		Game game = Lobby("cash_2");
		// Character 1 gets head 5 first, so the test can check that buying another character
		// leaves that look alone.
		game.Do("tap BT_Shop", "tap BT_Slot_Face", "tap FaceUI/BT_ShopSlot_2/BT_Buy", "tap BT_OK", "tap FaceUI/BT_Back");
		Assert.Contains("Label_Cost \"60\"", game.Do("tap BT_P4", "show"));
		string bought = game.Do("tap BT_OK", "show");
		Assert.Contains("[server] setBuySkinItem nItemSN=4 byItemType=1", bought);
		Assert.Contains("Head anim Rud_Face_1_1", bought);
		// 80 crystals from cash_2 minus the 60 shown as the character's cost leave 20.
		Assert.Contains("CashValue \"20\"", bought);
		// Character 1 still wears face 2.
		Assert.Contains("Head anim Cat_Face_2_1", game.Do("tap BT_P1", "show"));
	}

	[Fact]
	public void NotEnoughMoneyShowsItsMessageAndKeepsTheBalances()
	{
		Game game = Lobby();
		// "ok" closes the money dialog before leaving the shop.
		string skin = game.Do("tap BT_Shop", "tap BT_P2", "tap BT_OK", "ok", "tap BT_Back");
		Assert.Contains("{\"result\":202", skin);
		// The first two upgrades cost 500 and 1000 (3100 down to 1600), and the third one fails.
		string upgrade = game.Do("tap BT_Ready", "tap BT_Buy", "tap BT_Buy", "tap BT_Buy", "ok", "tap BT_Back");
		Assert.Contains("{\"result\":202", upgrade);
		string pack = game.Do("tap BT_BuyToken", "tap Item_2", "ok", "show");
		Assert.Contains("{\"result\":202", pack);
		foreach(string said in new[] { skin, upgrade, pack })
		{
			Assert.Contains("[dialog] Not enough money (ok)", said);
		}
		// Every failed purchase kept its balance, so gold is 1600 after the two upgrades that went
		// through.
		Assert.Contains("GoldValue \"1600\"", pack);
		Assert.Contains("CashValue \"10\"", pack);
		Assert.Contains("TokenValue \"10\"", pack);
	}

	[Fact]
	public void GoldAndCrystalRoulettesSpendAndAddThePrize()
	{
		Game game = Lobby("cash_1");
		string gold = game.Do("tap BT_Shop", "tap BT_GoldRoulette", "yes", "wait 2", "tap BT_Roulette", "wait 5", "show");
		// The server's prize reply names the 1000 gold spent.
		Assert.Contains("[server] setRouletteByGameMoney -> {\"ItemType\":4,\"ItemSN\":2,\"CostType\":2,\"Cost\":1000}", gold);
		Assert.Contains("ItemImg sprite All_Dan_N_2", gold);
		Assert.Contains("Label_Text \"You have acquired Charge\"", gold);
		// 3100 - 1000 + 0 gold in the prize = 2100.
		Assert.Contains("GoldValue \"2100\"", gold);
		// Closing the cage and waiting lets the next roulette open.
		game.Do("tap BT_Close OnCloseCage", "wait 1");
		string cash = game.Do("tap BT_CashRoulette", "yes", "tap BT_Char_1 BT_CharEvent", "tap BT_Acc BT_SkinEvent", "tap BT_Start", "yes", "wait 2", "tap BT_Roulette", "wait 5", "show");
		Assert.Contains("[server] setRouletteByCashMoney nCharacterSN=1 byItemType=3 -> {\"ItemType\":3,\"ItemSN\":", cash);
		Assert.Contains("ItemImg sprite Cat_Acc_", cash);
		// 40 crystals from cash_1 minus 30 for the spin leave 10.
		Assert.Contains("CashValue \"10\"", cash);
	}

	[Fact]
	public void CrystalRoulettePrizeGoesToTheChosenCharacter()
	{
		Game game = Lobby("cash_5");
		// A gold pack and character 2 are bought, so character 2 can be chosen in the crystal
		// roulette.
		game.Do("tap BT_BuyGold", "tap Item_3", "tap BT_Back", "tap BT_Shop", "tap BT_P2", "tap BT_OK");
		Assert.Contains("nCharacterSN=2 byItemType=1", game.Do("tap BT_CashRoulette", "yes", "tap BT_Char_2 BT_CharEvent", "tap BT_Start", "yes"));
		// opened again, character 1 is chosen
		Assert.Contains("nCharacterSN=1 byItemType=3", game.Do("wait 2", "tap BT_Roulette", "wait 5", "tap BT_Close OnCloseCage", "wait 1", "tap BT_CashRoulette", "yes", "tap BT_Acc BT_SkinEvent", "tap BT_Start", "yes"));
	}

	[Fact]
	public void RouletteWithoutTicketOrMoneyOffersTheShop()
	{
		Game game = Lobby();
		// Buying head 5 for 2500 leaves 600 gold, under the 1000 roulette cost, and the crystals
		// stay at 10.
		game.Do("tap BT_Shop", "tap BT_Slot_Face", "tap FaceUI/BT_ShopSlot_2", "tap FaceUI/BT_ShopSlot_2/BT_Buy", "tap BT_OK", "tap FaceUI/BT_Back");
		Assert.Contains("[dialog] Shortage in coins. Would you like to purchase? (yes/no)", game.Do("tap BT_GoldRoulette"));
		Assert.Contains("BuyGoldUI", game.Do("yes", "show"));
		Assert.Contains("[dialog] Shortage in jewels. Would you like to purchase? (yes/no)", game.Do("tap BT_BuyGold", "tap BT_Back", "tap BT_Shop", "tap BT_CashRoulette"));
		Assert.Contains("BuyCashUI", game.Do("yes", "show"));
		// Neither roulette reached the server, because both offers to buy ran first.
		Assert.DoesNotContain("setRoulette", game.Output);
	}

	[Fact]
	public void ReadyScreenUpgradesBuysAndStartsWithAHeart()
	{
		Game game = Lobby();
		Assert.Contains("Label_Cost \"500\"", game.Do("tap BT_Ready", "show"));
		// 3100 - 500 = 2600 after the first upgrade.
		string upgraded = game.Do("tap BT_Buy", "show");
		Assert.Contains("[server] setUpgradeItem nItemSN=1", upgraded);
		Assert.Contains("ItemLabelList_0 \"Lv.1\"", upgraded);
		Assert.Contains("Label_Cost \"1000\"", upgraded);
		string item = game.Do("tap BT_Item_2", "tap BT_Buy", "show");
		Assert.Contains("[server] setBuyItem nItemSN=5 byItemType=3", item);
		Assert.Contains("ItemLabelList_4 \"1\"", item);
		// The item then costs 800, which leaves 1800 gold.
		Assert.Contains("GoldValue \"1800\"", item);
		string start = game.Do("tap BT_Start", "show");
		Assert.Contains("TokenEffect sprite main_heart", start);
		// Starting a run spends one heart: 10 to 9.
		Assert.Contains("TokenValue \"9\"", start);
		// After 1.6 seconds the run's player object is in the scene.
		Assert.Contains("P1(Clone)", game.Do("wait 1.6", "show"));
	}

	[Fact]
	public void UpgradeAtTheTopLevelShowsMaxLevel()
	{
		Game game = Lobby("cash_5");
		// The cash_5 crystals buy gold pack 5 so that five upgrades can be paid for.
		game.Do("tap BT_BuyGold", "tap Item_5", "tap BT_Back", "tap BT_Ready");
		// Each tap raises the level by one, up to 5.
		for(int level = 1; level <= 5; level++)
		{
			Assert.Contains("ItemLabelList_0 \"Lv." + level + "\"", game.Do("tap BT_Buy", "show"));
		}
		string top = game.Do("tap BT_Buy", "show");
		Assert.Contains("[dialog] MaxLevel: This item is at its highest level. (ok)", top);
		Assert.DoesNotContain("Label_Cost", top);
	}

	[Fact]
	public void StartWithoutHeartsShowsItsMessage()
	{
		Game game = Lobby();
		// The first run spends one heart.
		game.Do("tap BT_Ready", "tap BT_Start", "wait 14");
		// Nine restarts spend one heart each, 1 + 9 = 10, which uses up the starting hearts.
		for(int i = 0; i < 9; i++)
		{
			game.Do("tap BT_Pause", "tap BT_Restart", "wait 6");
		}
		Assert.Contains("TokenValue \"0\"", game.Do("tap BT_Pause", "tap BT_MainMenu", "wait 8", "show"));
		string start = game.Do("tap BT_Ready", "tap BT_Start", "wait 2", "show");
		Assert.Contains("{\"result\":406", start);
		Assert.Contains("[dialog] Not enough heart (ok)", start);
		Assert.DoesNotContain("TokenEffect", start);
	}

	[Fact]
	public void GoldAndHeartPacksAreBoughtWithCrystals()
	{
		Game game = Lobby("cash_1");
		// The pack's price and value are shown before it is bought.
		string gold = game.Do("tap BT_BuyGold", "show", "tap Item_1", "show");
		Assert.Contains("Label_Value \"28000\"", gold);
		Assert.Contains("[server] setBuyItem nItemSN=101 byItemType=1", gold);
		// 3100 + 1000 from the gold pack = 4100.
		Assert.Contains("GoldValue \"4100\"", gold);
		string hearts = game.Do("tap BT_Back", "tap BT_BuyToken", "show", "tap Item_1", "show");
		Assert.Contains("Label_Value \"130\"", hearts);
		// 10 + 5 hearts = 15, and the two packs together cost 40 - 20 = 20 crystals.
		Assert.Contains("TokenValue \"15\"", hearts);
		Assert.Contains("CashValue \"20\"", hearts);
	}
}
