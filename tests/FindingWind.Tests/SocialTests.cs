/*
 * Runs a fresh game through the social screens: the gift box, heart requests and sends with their
 * countdowns, invites, the player's own info, another player's info and achievements. Most tests
 * start with Facebook, which logs in the test user whose seeded friends each ask for a heart. The
 * asserts read the shown labels and the logged facebook, server, mail, sms and kakao calls.
 * Seconds turns a countdown label into seconds so that two readings can be compared.
 */
using System.Text.RegularExpressions;
using Xunit;

// From a clean start: gift box, friends' hearts, invites, my state, another player's state, achievements.
public class SocialTests
{
	/// <summary>
	/// UI paths to the first row of the gift list and the first row of the request list.
	/// </summary>
	const string First = "Panel/Grid/GiftItem(Clone)/Item/", FirstFriend = "RequestUI/Panel/Grid/RequestItem(Clone)/Item/";

	// the Facebook test user in the lobby, with the seeded friends Mina, Joon and Sara (each asks for a heart)
	static Game Facebook()
	{
		Game game = new Game();
		game.Do("tap BT_FaceBook");
		return game;
	}

	// a counter label's seconds ("1h0m0s", "59m57s")
	static int Seconds(string screen, string label)
	{
		// The hours part is optional: "1h0m0s" matches with hours 1, and "59m57s" matches without
		// them.
		Match m = Regex.Match(screen, label + " \"(?:(\\d+)h)?(\\d+)m(\\d+)s\"");
		Assert.True(m.Success, label);
		// "59m57s" gives 0 + 59 * 60 + 57 = 3597.
		return (m.Groups[1].Success ? int.Parse(m.Groups[1].Value) * 3600 : 0) + int.Parse(m.Groups[2].Value) * 60 + int.Parse(m.Groups[3].Value);
	}

	[Fact]
	public void GiftBoxAnswersAHeartRequestAndAsksAGuestToLogInWithFacebook()
	{
		Game game = new Game();
		game.Do("tap BT_Guest");
		// A guest gets asked to log in before the box opens.
		Assert.Contains("[dialog] FindingWind: Would you like to log in to your facebook? (yes/no)", game.Do("tap BT_FaceBook"));
		// Answering yes logs in, and the next tap on the same button opens the gift box.
		game.Do("yes", "tap BT_FaceBook");
		string box = game.Do("tap BT_FaceBook", "show");
		Assert.Contains("[server] getPostList", box);
		Assert.Contains("UserName \"Mina Park\"", box);
		Assert.Contains("LabelMsg \"Your friend is requesting a heart from you.\"", box);
		string sent = game.Do("tap GiftUI/" + First + "BT_Accept", "show");
		Assert.Contains("[server] setPresentSend szFriendUserID=100000000000011 -> {\"FriendUserID\"", sent);
		// The answered request is removed, and the next friend moves to the first row.
		Assert.DoesNotContain("Mina Park", sent);
		Assert.Contains("UserName \"Joon Kim\"", sent);
		game.ServerDown();
		// a failed request reaches its callback as an error reply: the loading popup closes and the error shows
		string down = game.Do("tap BT_Tap_GiftBox");
		// The loading popup must close, or it would stay over the error dialog.
		Assert.Contains("[loading] off", down);
		Assert.Contains("[dialog] ErrorCode : 0: Couldn't connect to host (ok)", down);
	}

	[Fact]
	public void AcceptingOneGiftTakesOnlyItAndAcceptAllTakesTheRest()
	{
		Game game = Facebook();
		// After the request flow, the box holds two heart gifts.
		game.Do("tap BT_FaceBook", "tap BT_Tap_Request", "tap " + FirstFriend + "BT_Request", "tap BT_Request");
		string box = game.Do("tap BT_Tap_GiftBox", "show");
		Assert.Equal(2, Regex.Matches(box, "Your friend sent you a heart\\.").Count);
		string one = game.Do("tap BT_Accept", "show");
		Assert.Contains("[server] setPresentReceive", one);
		// One accepted heart: 10 to 11.
		Assert.Contains("TokenValue \"11\"", one);
		Assert.Single(Regex.Matches(one, "Your friend sent you a heart\\."));
		string all = game.Do("tap BT_AllAccept", "show");
		Assert.Contains("[server] setPresentReceiveAll", all);
		// Accept all takes the last one: 11 to 12.
		Assert.Contains("TokenValue \"12\"", all);
		Assert.DoesNotContain("Your friend sent you a heart.", all);
		// Only the hearts are taken, and the three friends' heart requests are still listed.
		Assert.Equal(3, Regex.Matches(all, "is requesting a heart").Count);
	}

	[Fact]
	public void AHeartRequestGoesThroughFacebookThenTheServerAndStartsTheRowsCounter()
	{
		Game game = Facebook();
		string list = game.Do("tap BT_FaceBook", "tap BT_Tap_Request", "show");
		Assert.Contains("[server] getFriendListToPresent", list);
		Assert.Contains("UserName \"Sara Lee\"", list);
		string asked = game.Do("tap " + FirstFriend + "BT_Request", "show");
		int fb = asked.IndexOf("[facebook] request to 100000000000011: Your friend is requesting a heart from you.");
		// The Facebook request must come before the server call for the same friend.
		Assert.True(fb >= 0 && fb < asked.IndexOf("[server] setPresentRequest szFriendUserID=100000000000011"));
		Assert.Contains("RequestImg sprite FB_UI_Friend_Request_2", asked);
		// A one-hour countdown may already have lost a few seconds by the time it is shown.
		Assert.InRange(Seconds(asked, "RequestTime"), 3595, 3600);
	}

	[Fact]
	public void ASendStillCoolingDownDoesNothingAndTheCountersRunInSeconds()
	{
		Game game = Facebook();
		// Accepting Mina's request sends her a heart, which starts the send cooldown tapped next.
		game.Do("tap BT_FaceBook", "tap GiftUI/" + First + "BT_Accept", "tap BT_Tap_Request", "tap " + FirstFriend + "BT_Request");
		string before = game.Do("tap " + FirstFriend + "BT_Send", "show");
		Assert.DoesNotContain("[facebook]", before);
		Assert.Contains("SendImg sprite FB_UI_Friend_Send_2", before);
		string after = game.Do("wait 10", "show");
		// Both countdowns drop by exactly the 10 seconds waited.
		Assert.Equal(10, Seconds(before, "SendTime") - Seconds(after, "SendTime"));
		Assert.Equal(10, Seconds(before, "RequestTime") - Seconds(after, "RequestTime"));
	}

	[Fact]
	public void InvitesReachMailSmsKakaoAndTheInvitableFacebookFriends()
	{
		Game game = Facebook();
		string sent = game.Do("tap BT_FaceBook", "tap BT_Tap_Invite", "tap BT_Invite_Email", "tap BT_Invite_SMS", "tap BT_Invite_Kakao", "tap BT_Invite_FaceBook");
		// The mail and sms invites have no recipient, so "to" is followed by nothing.
		Assert.Contains("[mail] to : Let's travel to the world of FindingWind with me. | Let's travel to the world of FindingWind with me.", sent);
		Assert.Contains("[sms] to : Let's travel to the world of FindingWind with me.  IOS : ", sent);
		Assert.Contains("[kakao] link: 같이게임해요 | FindingWind | market://details?id=com.pribenex.findingwind", sent);
		// Only friends 14 and 15 get the Facebook invite.
		Assert.Contains("[facebook] request to 100000000000014,100000000000015: Let's travel to the world of FindingWind with me.", sent);
	}

	[Fact]
	public void MyStateSavesCountryAndCommentTheRankListShowsTheCommentAndAnEmptyOneClearsIt()
	{
		Game game = Facebook();
		string mine = game.Do("tap BT_MyInfo", "show");
		foreach (string label in new[] { "Label_Level \"Lv 1\"", "Label_Name \"Test User\"", "Label_WeekScore \"0\"", "Label_BestDistance \"0\"" })
		{
			Assert.Contains(label, mine);
		}
		string country = game.Do("tap BT_ChangeContry", "tap Contry_KR", "show");
		Assert.Contains("[server] setUserNationUpdate szNationType=KR -> {\"NationType\":\"KR\"}", country);
		Assert.Contains("ContryImg sprite flag_KR", country);
		// Tapping the title area ends typing and sends the comment.
		string comment = game.Do("tap BT_ChangeMsg", "type Hello wind", "tap BGBlockAlpha_Title", "show");
		Assert.Contains("[server] setUserCommentUpdate szComment=Hello wind", comment);
		Assert.Contains("[server] getWeekRankList", comment);
		// The new comment shows on the week rank list.
		Assert.Contains("LabelMsg \"Hello wind\"", comment);
		// "type" with no text enters an empty comment.
		string cleared = game.Do("tap BT_MyInfo", "tap BT_ChangeMsg", "type", "tap BGBlockAlpha_Title", "show");
		Assert.Contains("[server] setUserCommentUpdate szComment= -> {\"Comment\":\"\"}", cleared);
		Assert.DoesNotContain("Hello wind", cleared);
	}

	[Fact]
	public void ARankRowShowsThatPlayersState()
	{
		Game game = new Game();
		// The rank list shown after a guest login has another player first, whose info is checked.
		string user = game.Do("tap BT_Guest", "tap RankGrid/RankItem(Clone)/Item", "show");
		foreach (string label in new[] { "Label_Level \"Lv 15\"", "Label_Name \"Leo Han\"", "Label_WeekScore \"52900\"", "Label_BestDistance \"3200m\"", "ContryImg sprite flag_JP" })
		{
			Assert.Contains(label, user);
		}
	}

	[Fact]
	public void AchievementsListByTabAndACompletedOneGivesItsReward()
	{
		Game game = Facebook();
		string list = game.Do("tap BT_Achievements", "show");
		Assert.Contains("Label_Title \"Fly 1000 m\"", list);
		Assert.Contains("Label_Msg \"Fly 1000 m in a run. (0/1000)\"", list);
		Assert.Contains("Label_TotalScore \"0\"", list);
		// A run has not been flown, so there is no reward button.
		Assert.DoesNotContain("BT_Get", list);
		// Answering a heart request counts for the send-a-heart achievement.
		game.Do("tap BT_Back", "tap BT_FaceBook", "tap GiftUI/" + First + "BT_Accept", "tap BT_Back", "tap BT_Achievements");
		string hearts = game.Do("tap BT_Menu_6", "show");
		Assert.Contains("Label_Msg \"Send a heart to a friend. (1/1)\"", hearts);
		Assert.Contains("ItemImg sprite Cat_Body_U_6", hearts);
		string claimed = game.Do("tap BT_Get", "show");
		// Claiming sends that achievement's own serial.
		Assert.Contains("[server] setAMRewardRequest nUser_AM_SN=11", claimed);
		Assert.Contains("GoldValue \"3600\"", claimed);
		// A claimed reward can't be claimed again.
		Assert.DoesNotContain("BT_Get", claimed);
	}
}
