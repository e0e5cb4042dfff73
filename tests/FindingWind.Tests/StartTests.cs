/*
 * Checks a fresh start: the title screen and guest login, the order of the load calls, the lobby's
 * starting values, a server in maintenance, and a second start that logs in again by itself.
 */
using System.IO;
using Xunit;

// From a clean start: server check, patch, login buttons, guest login, the load sequence, the lobby.
public class StartTests
{
	[Fact]
	public void GuestReachesTheLobby()
	{
		Game game = new Game();
		Assert.Contains("[title] Login....", game.Output);
		string lobby = game.Do("tap BT_Guest", "show");
		// Each IndexOf starts from the last match, so the calls must appear in this order, not
		// just somewhere in the output.
		int at = 0;
		foreach(string call in new[] { "Login szUserID=android-0001", "getCharacterInfo", "getHeadInfo", "getBodyInfo", "getAccessaryInfo", "getRiderInfo", "getItemInfo", "getItemUpgradeInfo", "getUserItemList", "getUserGameInfo", "getTotalRankList" })
		{
			at = lobby.IndexOf("[server] " + call, at);
			Assert.True(at >= 0, call);
		}
		// The loading popup closes only after the last load call.
		Assert.True(lobby.IndexOf("[loading] off", at) > at);
		Assert.Contains("GoldValue \"3100\"", lobby);
		Assert.Contains("CashValue \"10\"", lobby);
		Assert.Contains("TokenValue \"10\"", lobby);
		Assert.Contains("LevelValue \"1\"", lobby);
		Assert.Contains("Label_MyName \"Guest1006\"", lobby);
		Assert.Contains("RankItem(Clone)", lobby);
		// The guest flag saved here lets the next start log in by itself.
		Assert.Contains("\"IsGuest\":1", File.ReadAllText(Path.Combine(game.Data, "prefs.json")));
	}

	[Fact]
	public void ServerInMaintenanceShowsItsMessageAndStops()
	{
		// Status 2 is passed as a start argument and should stop the start before patching.
		Game game = new Game(null, "--server-status", "2");
		Assert.Contains("[dialog] Server checks: The server is under maintenance.", game.Output);
		Assert.DoesNotContain("[patch]", game.Output);
		Assert.DoesNotContain("BT_Guest", game.Do("ok", "show"));
	}

	[Fact]
	public void SecondStartLogsInAsTheSameGuestByItself()
	{
		Game first = new Game();
		first.Do("tap BT_Guest");
		Game second = first.Restart();
		Assert.Contains("[server] Login szUserID=android-0001", second.Output);
		// Same user serial as the first start, so no new guest was created.
		Assert.Contains("\"UserSN\":1006", second.Output);
		Assert.Contains("GoldValue \"3100\"", second.Do("show"));
	}
}
