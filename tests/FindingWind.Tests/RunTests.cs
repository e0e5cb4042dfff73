/*
 * Each test plays a run of the game's first level through typed commands and checks what the
 * screen and sounds show: energy, hits and their costs, items, notes and fever, pause, revive, the
 * result, and its effect on level, rank and hearts. Start writes preferences for a player with the
 * new-user and first-tutorial flags cleared, logs in, buys the asked items on the ready screen and
 * taps start. Run then waits until scene 1 has loaded. Steps turns the time after that into a list
 * of screen dumps, one per step, which the small helpers search by text, regular expression or
 * order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

// A run on example/Scene1.cs's level for a player who finished the tutorial. Bottom lane (no touch): clouds,
// blocks, missiles, energy, a helmet; top lane (touch held): the eight notes, then a box for each bonus item (a second
// double coin, helmet and small soon after the first).
public class RunTests
{
	// after tapping BT_Start, having bought the ready screen's items (BT_Item_n: 1 booster, 2 shield, 3 bomb, 4 revive; -n: BT_Upgrade_n)
	static Game Start(string login, params int[] items)
	{
		// Writes the preferences before the first start with IsNewUser and IsFirstTutorial at 0;
		// the taps that follow lead to the ready screen.
		string data = Path.Combine(Path.GetTempPath(), "findingwind-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		File.WriteAllText(Path.Combine(data, "prefs.json"), "{\"ints\":{\"IsNewUser\":0,\"IsFirstTutorial\":0}}");
		Game game = new Game(data);
		game.Do("tap " + login, "ok", "tap BT_Ready");
		foreach (int i in items)
		{
			// Each item is tapped and then bought, in the order given: Start("BT_Guest", -2, -2)
			// taps BT_Upgrade_2 and BT_Buy twice, and Start("BT_Guest", 3) buys BT_Item_3, the
			// bomb.
			game.Do(i < 0 ? "tap BT_Upgrade_" + -i : "tap BT_Item_" + i, "tap BT_Buy");
		}
		game.Do("tap BT_Start");
		return game;
	}

	// as scene 1 has just loaded
	static Game Run(string login = "BT_Guest", params int[] items)
	{
		Game game = Start(login, items);
		// The cut scene and loading take a varying time, so after 9 s the game is polled in steps
		// of 0.1 s. The test goes on at most about 0.1 s after the load, which keeps each test's
		// later timings close from one run to the next.
		game.Do("wait 9");
		while (!game.Output.Contains("[scene] 1 loaded"))
		{
			game.Do("wait 0.1");
		}
		return game;
	}

	// what each step printed: wait, then show
	static List<string> Steps(Game game, double seconds, double step = 0.5)
	{
		// The loop runs while t < seconds, so it makes about seconds / step steps. Steps(g, 30)
		// gives 60 dumps half a second apart, and in Steps(g, 12, 1) the dump at index i is
		// printed i + 1 seconds after the call.
		List<string> steps = new List<string>();
		for (double t = 0; t < seconds; t += step)
		{
			steps.Add(game.Do("wait " + step.ToString(CultureInfo.InvariantCulture), "show"));
		}
		return steps;
	}

	static float Num(string s, string pattern)
	{
		// Takes group 1 of the first match. When the pattern is absent the group is empty and
		// float.Parse throws, so the test fails there. For example, "EnegyBar slider 0.85" with
		// Energy's pattern gives 0.85.
		return float.Parse(Regex.Match(s, pattern).Groups[1].Value, CultureInfo.InvariantCulture);
	}

	static float Energy(string s) { return Num(s, @"EnegyBar slider ([\d.]+)"); }

	static void Has(string s, params string[] parts)
	{
		foreach (string p in parts)
		{
			Assert.Contains(p, s);
		}
	}

	static void InOrder(string s, params string[] parts)
	{
		int at = 0;
		foreach (string p in parts)
		{
			// Each part is searched from where the previous one was found, so the parts must
			// appear in the order given; the failure message names the first part not found.
			Assert.True((at = s.IndexOf(p, at)) >= 0, p);
		}
	}

	// the steps in which the screen first showed the text
	static List<string> Shown(List<string> steps, string text)
	{
		// Skips the steps before the first one with the text and stops at the first later step
		// without it, so a later showing is not counted. With the text in steps 3 to 11 and again
		// in 20, it returns the nine steps 3 to 11, which at half a second a step is 4.5 s.
		return steps.SkipWhile(s => !s.Contains(text)).TakeWhile(s => s.Contains(text)).ToList();
	}

	/// <summary>
	/// In one-second steps over 12 s, the cut scene music, its three images and the loading cactus
	/// must come before the scene load and the run music, in that order. A touch and release 2 s
	/// into the cut scene skips it: scene 1 loads and the second image never shows.
	/// </summary>
	[Fact]
	public void CutSceneOrATapThenLoadingThenScene1()
	{
		InOrder(string.Concat(Steps(Start("BT_Guest"), 12, 1)), "[sound] music cutscene", "CutScene_P1_1", "CutScene_P1_2", "CutScene_P1_3", "CactusImg sprite Loading_cactus", "[scene] 1 loaded", "[sound] music run");
		string skipped = Start("BT_Guest").Do("wait 2", "show", "touch 600 300", "release", "wait 3", "show");
		InOrder(skipped, "CutScene_P1_1", "[scene] 1 loaded");
		Assert.DoesNotContain("CutScene_P1_2", skipped);
	}

	/// <summary>
	/// Items 1, 2 and 3 are bought. At the load the cat is idle, energy is full and the bomb button
	/// shows. After 2 s the booster is spent as item 4 and the shield is not yet spent; 5 s later
	/// the shield is spent as item 5. In these tests, ready-screen item n is spent as nItemSN n + 3
	/// (bomb 6, revive 7).
	/// </summary>
	[Fact]
	public void SetUpUsesBoosterThenShield()
	{
		Game game = Run("BT_Guest", 1, 2, 3);
		string start = game.Do("show");
		Has(start, "Body anim Cat_Idle_1", "Head anim Cat_Face_1_1", "Dandelion anim Dan_1_1_Idle", "EnegyBar slider 1.00", "BT_Bomp [button]");
		Assert.DoesNotContain("ReviveIcon", start);
		string booster = game.Do("wait 2", "show");
		Has(booster, "[server] setSpendItem nItemSN=4 -> {\"ItemSN\":4,\"ItemRemainCount\":0}", "BoosterActor_1 anim Cat_Booster");
		Assert.DoesNotContain("nItemSN=5", booster);
		Has(game.Do("wait 5", "show"), "[server] setSpendItem nItemSN=5 -> {\"ItemSN\":5,\"ItemRemainCount\":0}", "Icon_Shield sprite");
	}

	/// <summary>
	/// Holding a touch for 2 s brings a shown line ending in ,3.5 and the rising animation; a
	/// release and 1 s bring ,-3.5 and the idle animation. A swipe across the screen uses the bomb:
	/// item 6 is spent and its button goes.
	/// </summary>
	[Fact]
	public void HoldRisesReleaseFallsSwipeBombs()
	{
		Game game = Run("BT_Guest", 3);
		Has(game.Do("touch 300 400", "wait 2", "show"), ",3.5\n", "Body anim Cat_Up_1");
		Has(game.Do("release", "wait 1", "show"), ",-3.5\n", "Body anim Cat_Idle_1");
		string bomb = game.Do("swipe 100 300 600 300", "show");
		Assert.Contains("[server] setSpendItem nItemSN=6", bomb);
		Assert.DoesNotContain("BT_Bomp", bomb);
	}

	/// <summary>
	/// Over 30 s of half-second steps, energy drains more than 0.01 in the first step and falls
	/// more than 0.09 at the first hit (fx_12). It rises in at least one step, shows red with fx_3
	/// in some step, and reads 0.00 with fx_13 when the game-over screen appears, after which no
	/// player is shown.
	/// </summary>
	[Fact]
	public void EnergyDrainsFallsRisesBlinksAndEnds()
	{
		List<string> steps = Steps(Run(), 30);
		Assert.True(Energy(steps[0]) - Energy(steps[1]) > 0.01f);
		int hit = steps.FindIndex(s => s.Contains("fx_12"));
		Assert.True(Energy(steps[hit - 1]) - Energy(steps[hit]) > 0.09f);
		Assert.Contains(steps.Skip(1), s => Energy(s) > Energy(steps[steps.IndexOf(s) - 1]));
		Assert.Contains(steps, s => s.Contains("[sound] fx fx_3") && s.Contains("EnegySprite sprite ingame_energy color 1.0,0.0,0.0"));
		string end = steps.First(s => s.Contains("GameOverUI"));
		Has(end, "[sound] fx fx_13", "EnegyBar slider 0.00");
		Assert.DoesNotContain("Player at", end);
	}

	/// <summary>
	/// From the first hit after 2.8 s, twelve 0.02 s steps (about a quarter second) must show the
	/// cloud sound fx_40, a red camera overlay, the cat at half alpha and the camera at height 0.1.
	/// A second later the half alpha is gone. The next 9 s must show a missile's lock, lock-on and
	/// move animations with their sounds, in that order.
	/// </summary>
	[Fact]
	public void HitsShakeFlashAndBlink()
	{
		Game game = Run();
		game.Do("wait 2.8");
		string hit = string.Concat(Steps(game, 1.2, 0.02).SkipWhile(s => !s.Contains("fx_12")).Take(12));
		Has(hit, "[sound] fx fx_40", "CameraFade overlay color 1.0,0.0,0.0", "Body anim Cat_Idle_1 color 1.0,1.0,1.0,0.5");
		Assert.Matches(@"Main Camera at [\d.]+,0\.1", hit);
		Assert.DoesNotContain("color 1.0,1.0,1.0,0.5", game.Do("wait 1", "show"));
		InOrder(string.Concat(Steps(game, 9)), "Missile anim Lock", "[sound] fx fx_66", "Missile anim LockOn", "Missile anim Move1", "[sound] fx fx_72");
	}

	/// <summary>
	/// Each hit (fx_12) in 13 s of 0.1 s steps is named by the other sound in its step: fx_72 for a
	/// missile, fx_40 for a cloud, otherwise a block. It gets /2 when the helmet icon showed the
	/// step before, and its cost is the energy drop over that step. The dictionary keeps the last
	/// hit of each name, and all five names must appear. Costs are rounded to a multiple of 0.025:
	/// a drop of 0.148 is 5.92 units of 0.025, which rounds to 6 and prints 0.150.
	/// </summary>
	[Fact]
	public void HitCostsPerObstacleHalfUnderHelmet()
	{
		List<string> steps = Steps(Run(), 13, 0.1);
		Dictionary<string, float> costs = new Dictionary<string, float>();
		for (int i = 1; i < steps.Count; i++)
		{
			if (steps[i].Contains("fx_12"))
			{
				costs[(steps[i].Contains("fx_72") ? "missile" : steps[i].Contains("fx_40") ? "cloud" : "block") + (steps[i - 1].Contains("Icon_Helmet") ? "/2" : "")] = Energy(steps[i - 1]) - Energy(steps[i]);
			}
		}
		Assert.Equal("block 0.150, block/2 0.075, cloud 0.100, cloud/2 0.050, missile 0.250", string.Join(", ", costs.OrderBy(c => c.Key).Select(c => c.Key + " " + (Math.Round(c.Value / 0.025f) * 0.025).ToString("0.000", CultureInfo.InvariantCulture))));
	}

	/// <summary>
	/// With the shield bought, the first two hits that sound fx_40 or fx_41 cost no energy. The
	/// shield icon still shows at the first of them and is gone at the second, and the third hit
	/// costs energy.
	/// </summary>
	[Fact]
	public void ShieldTakesTwoHits()
	{
		List<string> hits = Steps(Run("BT_Guest", 2), 8).Where(s => s.Contains("fx_40") || s.Contains("fx_41")).ToList();
		Assert.DoesNotContain("fx_12", hits[0] + hits[1]);
		Assert.Contains("Icon_Shield", hits[0]);
		Assert.DoesNotContain("Icon_Shield", hits[1]);
		Assert.Contains("fx_12", hits[2]);
	}

	/// <summary>
	/// The regex takes each line starting with Start or Pattern_n, with an optional _n after it,
	/// together with its x position, so Pattern_1_2 counts as Pattern_1. Distinct keeps the first
	/// sight of each name and position, and the five entries are 25.1 apart. Distance must grow 9
	/// to 10 m between the first two dumps and 14 to 15 m between the last two, and the
	/// background's x falls between the first two steps.
	/// </summary>
	[Fact]
	public void PatternsSpeedDistanceBackground()
	{
		List<string> steps = Steps(Run(), 19, 1);
		List<string> patterns = Regex.Matches(string.Concat(steps), @"\n(Start|Pattern_\d)_?\d? at ([\d.]+),").Select(m => m.Groups[1].Value + " " + m.Groups[2].Value).Distinct().ToList();
		Assert.Equal(new[] { "Start 11.0", "Pattern_0 36.1", "Pattern_0 61.2", "Pattern_0 86.3", "Pattern_1 111.4" }, patterns);
		Func<int, float> metres = i => Num(steps[i], "m_DistanceLabel \"(\\d+)\"");
		Assert.InRange(metres(1) - metres(0), 9, 10);
		Assert.InRange(metres(18) - metres(17), 14, 15);
		Assert.True(Num(steps[0], @"BackBG_\d\(Clone\) at (-?[\d.]+)") > Num(steps[1], @"BackBG_\d\(Clone\) at (-?[\d.]+)"));
	}

	/// <summary>
	/// Touching at the load moves the cat to the top lane for the 45 s. An item shown for Shown
	/// count × 0.5 seconds must last from its value minus 0.5 up to the value, so for the double
	/// coin 9 or 8 steps (4.5 s or 4 s) pass. Coins rise by exactly 6 from the step before the
	/// double coin showed to its fourth step, and by at least 3 while the magnet shows. The shield
	/// icon must come with fx_57.
	/// </summary>
	[Fact]
	public void BonusItemsActForTheirTime()
	{
		Game game = Run();
		game.Do("touch 300 600");
		List<string> steps = Steps(game, 45);
		// a second double coin, helmet or small box taken while the first acts: its time counts from the second (3 s, 5 s)
		foreach (var item in new Dictionary<string, double> { { "Icon_CoinDouble", 4.5 }, { "Icon_Magnet", 3 }, { "Icon_Helmet", 4 }, { "scale 0.6", 6.5 }, { "Cat_Booster", 3 } })
		{
			double shown = Shown(steps, item.Key).Count * 0.5;
			Assert.True(shown >= item.Value - 0.5 && shown <= item.Value, item.Key + " " + shown);
		}
		Assert.Contains(steps, s => s.Contains("Icon_Shield") && s.Contains("[sound] fx fx_57"));
		Func<string, float> coins = s => Num(s, "m_CoinLabel \"(\\d+)\"");
		List<string> doubled = Shown(steps, "Icon_CoinDouble"), magnet = Shown(steps, "Icon_Magnet");
		Assert.Equal(6, coins(doubled[3]) - coins(steps[steps.IndexOf(doubled[0]) - 1]));
		Assert.True(coins(magnet.Last()) - coins(magnet[0]) >= 3);
		// slow time, in the first pattern of the second group, until the booster there
		List<float> metres = steps.SkipWhile(s => !s.Contains("Pattern_1_")).TakeWhile(s => !s.Contains("Cat_Booster")).Select(s => Num(s, "m_DistanceLabel \"(\\d+)\"")).ToList();
		List<float> rate = metres.Skip(1).Select((m, i) => m - metres[i]).ToList();
		Assert.True(rate.Last() < rate.Max() - 1.5f, string.Join(",", rate));
	}

	/// <summary>
	/// While the touch is held the notes light up: the nonzero counts of lit notes, up to the first
	/// step with all 8 lit and in order of first sight, must be exactly 1 to 8. The first step with
	/// the fever music also has fx_54 and the fever image. Some Character_n sprite must be
	/// ingame_random_n with the same digit, because \1 repeats it.
	/// </summary>
	[Fact]
	public void NotesStartFeverAndARandomCharacter()
	{
		Game game = Run();
		game.Do("touch 300 600");
		List<string> steps = Steps(game, 16);
		List<int> lit = steps.Select(s => Regex.Matches(s, @"Note_\d sprite").Count).ToList();
		Assert.Equal(Enumerable.Range(1, 8), lit.Take(lit.IndexOf(8) + 1).Where(n => n > 0).Distinct());
		Has(steps.First(s => s.Contains("[sound] music fever")), "[sound] fx fx_54", "FeverImg sprite ingame_fever");
		Assert.Matches(@"Character_(\d) sprite ingame_random_\1", string.Concat(steps));
		// the character falls while the touch is held: its own controls, and the gauge stands still
		List<string> random = steps.Where(s => s.Contains("RandomPlayer_")).ToList();
		Assert.Matches(@"RandomPlayer_\d\(Clone\) at [\d.]+,-3\.4", random.Last());
		Assert.Single(random.Select(Energy).Distinct());
		// The step right after the last one showing the random character must bring back the run
		// music and the player, and must show no note.
		string back = steps[steps.IndexOf(random.Last()) + 1];
		Has(back, "[sound] music run", "Player at");
		Assert.DoesNotContain("Note_", back);
	}

	/// <summary>
	/// When paused 2 s in, the screen from the energy bar on is the same 5 s later, and 0.5 s after
	/// resuming the player has moved. The bomb button spends item 6 with fx_41, and no hit (fx_12)
	/// happens in that step or in the 3 s after it. The back key brings the quit dialog over the
	/// pause screen; no followed by resume shows the pause button again.
	/// </summary>
	[Fact]
	public void PauseResumeBombAndBackKey()
	{
		Game game = Run("BT_Guest", 3);
		string paused = game.Do("wait 2", "tap BT_Pause", "show"), still = game.Do("wait 5", "show");
		Assert.Contains("BT_Resume [button]", paused);
		Assert.Equal(paused.Substring(paused.IndexOf("EnegyBar")), still.Substring(still.IndexOf("EnegyBar")));
		Assert.NotEqual(Num(still, @"Player at ([\d.]+)"), Num(game.Do("tap BT_Resume", "wait 0.5", "show"), @"Player at ([\d.]+)"));
		string bomb = game.Do("tap BT_Bomp", "show");
		Has(bomb, "[server] setSpendItem nItemSN=6 -> {\"ItemSN\":6,\"ItemRemainCount\":0}", "[sound] fx fx_41");
		Assert.DoesNotContain("fx_12", bomb + string.Concat(Steps(game, 3)));
		Has(game.Do("back", "show"), "[dialog] FindingWind: Do you want to quit the game? (yes/no)", "BT_Resume [button]");
		Assert.Contains("BT_Pause", game.Do("no", "tap BT_Resume", "show"));
	}

	/// <summary>
	/// The revive icon shows at the load. In 60 one-second steps, the first step that spends item 7
	/// plays fx_46, refills energy above 0.95 and hides the icon. The game-over screen comes after
	/// it, and no item is spent from then on.
	/// </summary>
	[Fact]
	public void ReviveOnceThenDie()
	{
		Game game = Run("BT_Guest", 4);
		Assert.Contains("ReviveIcon sprite ingame_revive", game.Do("show"));
		List<string> steps = Steps(game, 60, 1);
		string revived = steps.First(s => s.Contains("setSpendItem nItemSN=7"));
		Assert.Contains("[sound] fx fx_46", revived);
		Assert.True(Energy(revived) > 0.95f);
		Assert.DoesNotContain("ReviveIcon", revived);
		string end = string.Concat(steps.Skip(steps.IndexOf(revived) + 1));
		Assert.Contains("GameOverUI", end);
		Assert.DoesNotContain("setSpendItem", end);
	}

	/// <summary>
	/// The groups are score, distance, exp, gold and the JSON after szAMData=, whose item_get
	/// counts items 1 to 7. Worked example: distance 500, 4 of item_7, gold 30 and 3 items from 1
	/// to 6 give 500 + 12 + 30 + 6 = 548. Exp is the score divided by ten and rounded up, (548 + 9)
	/// / 10 = 55. The last game-over screen must show these values, level 1 and the new record
	/// sprite.
	/// </summary>
	[Fact]
	public void ResultScoreFormulaAndBestRecord()
	{
		string over = string.Concat(Steps(Run(), 30, 1));
		Match m = Regex.Match(over, @"setGameResult .*nScore=(\d+) nDistance=(\d+) nExp=(\d+) nGameMoney=(\d+) szAMData=(\S+) ->");
		Func<int, int> n = i => int.Parse(m.Groups[i].Value);
		JsonNode got = JsonNode.Parse(m.Groups[5].Value)["szAMData"]["item_get"];
		// distance + 3 a note + 1 a coin (score-up item) + 2 an item event, under 1000 m
		Assert.Equal(n(2) + 3 * (int)got["item_7"] + n(4) + 2 * Enumerable.Range(1, 6).Sum(i => (int)got["item_" + i]), n(1));
		Assert.Equal((n(1) + 9) / 10, n(3));
		Has(over.Substring(over.LastIndexOf("GameOverUI")), "Label_Score \"" + n(1), "Label_Distance \"" + n(2) + " M", "Label_Gold \"" + n(4), "Label_Level \"1", "Label_Exp \"" + n(3) + "%", "BestRecord sprite gameover_newrecord");
		Has(over, "[sound] fx fx_4", "[sound] fx fx_86");
	}

	/// <summary>
	/// The Facebook player buys the booster, and setting one friend's week score in server.json to
	/// 100 lets the run pass that friend. After 40 s the result reply raises the rank from 4 to 3
	/// and the level to 2 with its rewards, and the level-up window shows without the rank window.
	/// After BT_Back, the rank window shows rank 3 with that friend's picture and then gives way to
	/// the achievement window within 8 s. Back in the lobby, the score, rank, level, cash 12 and
	/// gold of 2300 plus the run's gold show the result.
	/// </summary>
	[Fact]
	public void LevelRankAchievementWindowsThenLobby()
	{
		Game game = Run("BT_FaceBook", 1);
		string path = Path.Combine(game.Data, "server.json");
		JsonNode server = JsonNode.Parse(File.ReadAllText(path));
		server["Players"].AsArray().First(p => (string)p["ID"] == "100000000000013")["WeekScore"] = 100;	// a friend to pass
		File.WriteAllText(path, server.ToJsonString());
		string result = string.Concat(Steps(game, 40, 1));
		Has(result, "\"IsUpdate\":1,\"PrevRank\":4,\"UpdateRank\":3,\"LevelInfo\":{\"UpdateLevel\":2,\"RewardCashMoney\":2,\"RewardGameMoney\":200}", "LevelUpUI", "Label_Level \"2\"");
		Assert.DoesNotContain("ChangeRankUI", result);
		game.Do("tap BT_Back");
		List<string> steps = Steps(game, 8, 1);
		string rank = steps.First(s => s.Contains("ChangeRankUI"));
		Has(rank, "Label_MyRank \"3\"", "YouUserImg texture 100000000000013");
		Assert.DoesNotContain("ComplateAchievementUI", rank + steps[0]);
		Assert.DoesNotContain("ChangeRankUI", steps.Last());
		Assert.Contains("ComplateAchievementUI", steps.Last());
		Has(game.Do("tap BT_Back", "tap BT_MainMenu", "wait 8", "show"), "[scene] 0 loaded", "LabelScore \"" + Num(result, "Label_Score \"(\\d+)"), "Label_MyRank \"3\"", "LevelValue \"2\"", "CashValue \"12\"", "GoldValue \"" + (2300 + Num(result, "Label_Gold \"(\\d+)")));
	}

	[Fact]
	public void MaxEnergyUpgradedOnTheReadyScreenCountsInTheRun()
	{
		// Worked example: a cloud's 10 points are 0.100 of the bar at a maximum of 100, but 10 /
		// 120 = 0.083 at 120, which lies inside the asserted 0.075 to 0.095.
		List<string> steps = Steps(Run("BT_Guest", -2, -2), 4, 0.1);
		int hit = steps.FindIndex(s => s.Contains("fx_12"));
		// max energy upgraded twice: a cloud costs 10 of 120, not of 100
		Assert.InRange(Energy(steps[hit - 1]) - Energy(steps[hit]), 0.075f, 0.095f);
	}

	[Fact]
	public void ARestartedRunCountsOnFromTheLastResult()
	{
		Game game = Run("BT_FaceBook", 1);
		Assert.Contains("LevelUpUI", game.Do("wait 40", "show"));	// 1017 m, 123 exp: level 2
		string next = game.Do("tap BT_Back", "wait 3", "tap BT_Back", "tap BT_Restart", "wait 40", "show");
		// 256 m; 123 - 100 + 27 of the 100 that level 1 needed
		Has(next, "Label_Level \"2", "Label_Exp \"50%");
		Assert.DoesNotContain("BestRecord", next);
	}

	/// <summary>
	/// After about 30 s the first run has ended. The restart then reports 8 hearts, and each
	/// pause-and-restart spends one more, 7 down to 0, which is eight restarts. The next restart
	/// finds none: the empty-token dialog shows and no scene loads.
	/// </summary>
	[Fact]
	public void RestartSpendsHeartsUntilEmptyToken()
	{
		Game game = Run();
		Steps(game, 30, 5);
		Has(game.Do("tap BT_Back", "tap BT_Restart", "wait 4"), "[server] setGameStart -> {\"Stamina\":8", "[scene] 1 loaded");
		for (int i = 7; i >= 0; i--)
		{
			Assert.Contains("\"Stamina\":" + i, game.Do("tap BT_Pause", "tap BT_Restart", "wait 4"));
		}
		string empty = game.Do("tap BT_Pause", "tap BT_Restart", "wait 4");
		Assert.Contains("[dialog] Empty Token: Not enough stamina (ok)", empty);
		Assert.DoesNotContain("[scene]", empty);
	}
}
