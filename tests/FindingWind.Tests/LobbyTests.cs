/*
 * Each test drives the game one typed command at a time through Game and checks the printed lines:
 * server requests with their arguments and replies, dialogs, sounds, and the `show` dump of
 * labels, buttons and sprites. A Game made with no data folder gets a fresh one. Restart, or a new
 * Game on the same folder, is the next start on the same phone, which is how the tests reach kept
 * logins, rewards of a past week and saved options. Some tests edit prefs.json or server.json in
 * that folder before or between starts to reach a state quickly.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

// In the lobby: Facebook login and friends, ranks, rewards, hearts, options, log out and withdraw.
public class LobbyTests
{
	const string Wed = "2027-01-06";	// a Wednesday: the week ends in 5 days

	/// <summary>
	/// Reads the saved preferences as plain text; the tests only check whether a key name such as
	/// IsGuest still appears in it.
	/// </summary>
	static string Prefs(Game g)
	{
		return File.ReadAllText(Path.Combine(g.Data, "prefs.json"));
	}

	/// <summary>
	/// The Facebook login sends the friends to the server as one string of IDs, each followed by a
	/// bar. The Restart on the same folder logs in before any command is typed: its Output so far
	/// holds only what that start printed, and it already has the Login line and a kept rank of 4.
	/// </summary>
	[Fact]
	public void FacebookLoginAddsThePlayingFriendsAndAKeptSessionLogsInByItself()
	{
		Game game = new Game(null, "--date", Wed);
		string lobby = game.Do("tap BT_FaceBook", "show");
		Assert.Contains("[server] Login szUserID=100000000000001 szNickName=Test User", lobby);
		Assert.Contains("[server] getFriendList", lobby);
		Assert.Contains("[server] setFriendAdd szFriendUserID=100000000000011|100000000000012|100000000000013|", lobby);
		Assert.Contains("[server] getWeekRankList", lobby);
		Assert.Contains("Label_MyName \"Test User\"", lobby);
		Assert.Contains("LabelMsg \"Catch me if you can!\"", lobby);
		Game second = game.Restart("--date", Wed);
		Assert.Contains("[server] Login szUserID=100000000000001", second.Output);
		Assert.Contains("Label_MyRank \"4\"", second.Do("show"));
	}

	/// <summary>
	/// --fb-refuse makes the sign-in fail, so no Login request reaches the server and both login
	/// buttons are on screen again.
	/// </summary>
	[Fact]
	public void RefusedSignInShowsTheTwoLoginButtonsAgain()
	{
		Game game = new Game(null, "--fb-refuse", "yes");
		string shown = game.Do("tap BT_FaceBook", "show");
		Assert.Contains("[facebook] sign-in refused", shown);
		Assert.DoesNotContain("[server] Login", shown);
		Assert.Contains("BT_FaceBook [button]", shown);
		Assert.Contains("BT_Guest [button]", shown);
	}

	/// <summary>
	/// --rank-count 3 asks for blocks of three rows. nBlock=0 asks for the block that holds the
	/// player, which on the world tab is ranks 4 to 6 with the player sixth. Of two drags by 600,
	/// the first only moves the list and prints no server line; the second asks for block 1, ranks
	/// 1 to 3. Two drags by -600 ask for block 2. With the clock set by Wed alone, the count to the
	/// week's end reads 4d 23h 59m.
	/// </summary>
	[Fact]
	public void RankTabsSwitchTheListsAndDraggingPastTheEndLoadsTheNextBlock()
	{
		Game game = new Game(null, "--date", Wed, "--rank-count", "3");
		string friends = game.Do("tap BT_FaceBook", "show");
		Assert.Contains("getWeekRankList nBlock=0 nRankListCount=3 -> {\"MyRank\":4,\"CurrentBlock\":2", friends);
		Assert.Contains("BT_RankFriend [button] sprite MainTitle_Rank_f1", friends);
		Assert.Contains("Label_RankTime \"Ends In\\n4d 23h 59m", friends);
		string world = game.Do("tap BT_RankWorld", "show");
		Assert.Contains("getTotalRankList nBlock=0", world);
		Assert.Contains("BT_RankWorld [button] sprite MainTitle_rank_w1", world);
		Assert.Contains("Label_MyRank \"6\"", world);
		Assert.Equal(new[] { "4", "5", "6" }, Rows(world, "RankNumber"));
		Assert.DoesNotContain("[server]", game.Do("drag RankPanel 600"));
		string first = game.Do("drag RankPanel 600", "show");
		Assert.Contains("getTotalRankList nBlock=1", first);
		Assert.Equal(new[] { "1", "2", "3" }, Rows(first, "RankNumber"));
		Assert.Equal(new[] { "52900", "48200", "35700" }, Rows(first, "LabelScore"));
		Assert.Contains("getTotalRankList nBlock=2", game.Do("drag RankPanel -600", "drag RankPanel -600"));
		Assert.Contains("getWeekRankList nBlock=0", game.Do("tap BT_RankFriend"));
	}

	/// <summary>
	/// Takes the quoted text of each shown line that starts with the label, a space and a quote, in
	/// screen order: `  RankNumber "4"` is trimmed, matches, and Split('"')[1] gives 4.
	/// </summary>
	static string[] Rows(string shown, string label)
	{
		return shown.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(label + " \"")).Select(l => l.Split('"')[1]).ToArray();
	}

	/// <summary>
	/// On the friend tab a guest is asked to log in with Facebook. No leaves the scene as it is,
	/// while yes reloads scene 0 with the login buttons and removes IsGuest from the saved
	/// preferences. A later tap on Guest logs in again under the phone's device ID.
	/// </summary>
	[Fact]
	public void AGuestOnTheFriendTabIsAskedToLogInWithFacebookAndYesLogsOut()
	{
		Game game = new Game();
		game.Do("tap BT_Guest");
		Assert.Contains("[dialog] FindingWind: Would you like to log in to your facebook? (yes/no)", game.Do("tap BT_RankFriend"));
		Assert.DoesNotContain("[scene]", game.Do("no"));
		game.Do("tap BT_RankFriend");
		string login = game.Do("yes", "show");
		Assert.Contains("[scene] 0 loaded", login);
		Assert.Contains("BT_Guest [button]", login);
		Assert.DoesNotContain("IsGuest", Prefs(game));
		// the same phone logs in as its guest again
		Assert.Contains("[server] Login szUserID=android-0001", game.Do("tap BT_Guest"));
		Assert.Contains("\"UserSN\":1006", game.Output);
	}

	/// <summary>
	/// Starting the first Game is enough to make its data folder in the server's first week. In the
	/// second week the guest taps through the tutorial popups and the tutorial, then holds a touch
	/// until setGameResult records a score. The start one week later must print the world rank
	/// request before the daily reward dialog, and each ok brings the next dialog: the world
	/// ranking reward, then nothing.
	/// </summary>
	[Fact]
	public void DayRewardAndLastWeeksRankRewardShowAfterTheRankList()
	{
		string data = new Game(null, "--date", "2027-01-04").Data;	// the server's first week
		Game week2 = new Game(data, "--date", "2027-01-11");
		week2.Do("tap BT_Guest");
		for(int i = 0; i < 10; i++)
		{
			week2.Do("tap BT_TutoPopup");
		}
		week2.Do("wait 12");
		for(int i = 0; i < 8; i++)
		{
			week2.Do("tap BT_Tutorial");
		}
		Assert.Contains("[server] setGameResult", week2.Do("touch 300 700", "wait 120"));
		// next week: alone with a score last week, the guest was first in the world
		Game week3 = week2.Restart("--date", "2027-01-18");
		string shown = week3.Output;
		// IndexOf finds the first occurrence of each text in the start's output; the assert holds
		// when the rank list request is printed before the daily reward dialog.
		Assert.True(shown.IndexOf("[server] getTotalRankList") < shown.IndexOf("[dialog] Daily reward  Coin x 100 (ok)"));
		Assert.Contains("[dialog] This week world ranking reward   Rank : 1  Crystal ticket x 1 (ok)", week3.Do("ok"));
		Assert.DoesNotContain("[dialog]", week3.Do("ok", "show"));
	}

	/// <summary>
	/// The prefs.json written here sets IsNewUser and IsFirstTutorial to 0 before the first start.
	/// Between starts the test gives the last entry of Players in server.json a week score of
	/// 60000. The restart one week later must then show the daily, world and friend reward dialogs,
	/// one per ok, and nothing after a further ok and a tab change.
	/// </summary>
	[Fact]
	public void DayWorldAndFriendRewardsShowOneAfterAnother()
	{
		string data = Path.Combine(Path.GetTempPath(), "findingwind-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		File.WriteAllText(Path.Combine(data, "prefs.json"), "{\"ints\":{\"IsNewUser\":0,\"IsFirstTutorial\":0}}");
		Game game = new Game(data);
		game.Do("tap BT_FaceBook");
		// the week's best score, in the world and among the friends
		JsonNode server = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "server.json")));
		server["Players"].AsArray().Last()["WeekScore"] = 60000;
		File.WriteAllText(Path.Combine(data, "server.json"), server.ToJsonString());
		Game next = game.Restart("--date", "2027-01-11");
		Assert.Contains("[dialog] Daily reward", next.Output);
		Assert.Contains("[dialog] This week world ranking reward", next.Do("ok"));
		Assert.Contains("[dialog] This week friend's ranking reward   Rank : 1  Gold ticket x 1 (ok)", next.Do("ok"));
		Assert.DoesNotContain("[dialog]", next.Do("ok", "tap BT_RankWorld"));
	}

	/// <summary>
	/// The timer starts at 07:59 right after BT_Start spends a heart. Wait 15, the menu taps and
	/// wait 3 bring it to 07:40 with 9 hearts still. The next 470 s pass the rest of the 8 minutes,
	/// so setStaminaUpdate reports 10 and the label shows MAX. Another 600 s at ten send no update.
	/// </summary>
	[Fact]
	public void AHeartSpentCountsDownAndComesBackUntilTenThenMax()
	{
		Game game = new Game(null, "--date", Wed);
		game.Do("tap BT_Guest", "tap BT_Ready");
		string spent = game.Do("tap BT_Start", "show");
		Assert.Contains("TokenValue \"9\"", spent);
		Assert.Contains("TokenTime \"07:59\"", spent);
		string back = game.Do("wait 15", "tap BT_Pause", "tap BT_MainMenu", "wait 3", "show");
		Assert.Contains("TokenValue \"9\"", back);
		Assert.Contains("TokenTime \"07:40\"", back);
		string full = game.Do("wait 470", "show");
		Assert.Contains("[server] setStaminaUpdate -> {\"Stamina\":10", full);
		Assert.Contains("TokenValue \"10\"", full);
		Assert.Contains("TokenTime \"MAX\"", full);
		Assert.DoesNotContain("setStaminaUpdate", game.Do("wait 600"));
	}

	/// <summary>
	/// Both options start on, and a guest's options have no log-out button. Turning music off
	/// prints the stop, and turning effects off leaves no _On sprite. The restart keeps both off:
	/// no music at start and no effect sound on a tap, until turning music on plays the lobby music
	/// again.
	/// </summary>
	[Fact]
	public void OptionsSwitchMusicAndEffectsAndKeepThemOnTheNextStart()
	{
		Game game = new Game();
		game.Do("tap BT_Guest");
		string options = game.Do("tap BT_Option", "show");
		Assert.Contains("BGM_On sprite option_check", options);
		Assert.Contains("FX_On sprite option_check", options);
		Assert.DoesNotContain("BT_LogOut", options);
		Assert.Contains("[sound] music stop", game.Do("tap BT_BGM"));
		string off = game.Do("tap BT_FX", "show");
		Assert.DoesNotContain("_On sprite", off);
		Game second = game.Restart();
		Assert.DoesNotContain("[sound] music", second.Output);
		Assert.DoesNotContain("_On sprite", second.Do("tap BT_Option", "show"));
		Assert.DoesNotContain("[sound] fx", second.Do("tap BT_TutoPopup"));
		Assert.Contains("[sound] music lobby", second.Do("tap BT_BGM"));
	}

	/// <summary>
	/// Log out and withdraw both ask first, and no leaves things as they were. Log out goes back to
	/// the login buttons, drops IsGuest from the preferences and deletes facebook.json from the
	/// data folder. Withdraw sends setUserWithDrawal for the account and returns to the login
	/// buttons too.
	/// </summary>
	[Fact]
	public void LogOutAndWithdrawAskFirstAndThenLeaveForTheLoginButtons()
	{
		Game game = new Game();
		game.Do("tap BT_FaceBook", "tap BT_Option");
		Assert.Contains("[dialog] FindingWind: Would you like to log out from your facebook? (yes/no)", game.Do("tap BT_LogOut"));
		Assert.Contains("BT_LogOut [button]", game.Do("no", "show"));
		string login = game.Do("tap BT_LogOut", "yes", "show");
		Assert.Contains("BT_FaceBook [button]", login);
		Assert.DoesNotContain("IsGuest", Prefs(game));
		Assert.False(File.Exists(Path.Combine(game.Data, "facebook.json")));
		game.Do("tap BT_FaceBook", "tap BT_Option", "tap BT_GameOut");
		Assert.DoesNotContain("setUserWithDrawal", game.Do("no"));
		string gone = game.Do("tap BT_GameOut", "yes", "show");
		Assert.Contains("[server] setUserWithDrawal szUserID=100000000000001 -> {}", gone);
		Assert.Contains("BT_Guest [button]", gone);
		// the account is gone from the server: signing in again makes a new one
		Assert.Contains("\"UserSN\":1007", game.Do("tap BT_FaceBook"));
	}

	/// <summary>
	/// The guest logs out from the friend tab and taps Guest again; the restart's Output must show
	/// a Login before any command is typed.
	/// </summary>
	[Fact]
	public void AGuestLoggedInAgainAfterALogOutLogsInByItselfOnTheNextStart()
	{
		Game game = new Game();
		game.Do("tap BT_Guest", "tap BT_RankFriend", "yes", "tap BT_Guest");
		Assert.Contains("[server] Login szUserID=android-0001", game.Restart().Output);
	}

	[Fact]
	public void AServerErrorReplyIsShownWithItsCode()
	{
		// Both Games use one data folder. The restarted Game is not kept because its start alone
		// logs the guest in, and the first Game's next request, from the world tab, must come back
		// as error 101 in an ok dialog.
		Game phone = new Game();
		phone.Do("tap BT_Guest");
		phone.Restart();	// the same guest logs in elsewhere: the first phone's auth code is stale
		Assert.Contains("[dialog] ErrorCode : 101: Invalid user or auth code (ok)", phone.Do("tap BT_RankWorld"));
	}
}
