/*
 * Drives the game through a `Game` helper that takes text commands (tap, touch, wait, show) and
 * returns what the game printed. It checks the first-time lobby tutorial, the eight-step tutorial
 * run, localized texts, sound switches, interstitial timing and the quit dialog. Shared command
 * scripts bring each test to the same state in the same order. The last test instead starts the
 * example app as its own process and feeds it commands on standard input.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

// The lobby tutorial, the tutorial run and its end; KR/EN texts; sound; ads; the phone's dialogs and quit.
public class TutorialTests
{
	/// <summary>
	/// Ten taps match the first test's path: one popup, eight more, then the one that loads scene 2
	/// during the 15-second wait.
	/// </summary>
	static readonly string[] LobbyTutorial = Enumerable.Repeat("tap BT_TutoPopup", 10).Append("wait 15").ToArray();
	/// <summary>
	/// Closes steps 1 to 7 only, leaving step 8 open.
	/// </summary>
	static readonly string[] SevenSteps = Enumerable.Repeat("tap BT_Tutorial", 7).ToArray();
	// a run to its end: the finger held, flying high out of the notes' way, until the energy runs out
	static readonly string[] RunOut = { "touch 300 700", "wait 120", "release" };

	static bool IsFirstTutorial(Game game)
	{
		// Counts as still first unless the prefs hold exactly "IsFirstTutorial":0 with no spaces,
		// so a missing key also reads as true.
		return !File.ReadAllText(Path.Combine(game.Data, "prefs.json")).Contains("\"IsFirstTutorial\":0");
	}

	[Fact]
	public void NewPlayerGoesThroughTheLobbyTutorialAndTheTutorialRunStepByStep()
	{
		Game game = new Game();
		Assert.Contains("Label_Tuto \"Are you new to finding wind?", game.Do("tap BT_Guest", "show"));
		Assert.Contains("Label_Tuto \"World Ranking :", game.Do("tap BT_TutoPopup", "show"));
		Assert.Contains("Label_Info \"Game starts here!\"", game.Do("tap MainRankUI/BT_Info_2 BT_Info", "show"));
		Assert.DoesNotContain("Label_Info", game.Do("tap BT_InfoPopUp", "show"));
		game.Do(Enumerable.Repeat("tap BT_TutoPopup", 8).ToArray());
		Assert.Contains("Label_Tuto \"You have completed the basic tutorial", game.Do("show"));
		Assert.Contains("[scene] 2 loaded", game.Do("tap BT_TutoPopup", "wait 15"));

		string[] texts = { "Text_1 \"The character will fly", "Text_2 ", "Text_3 ", "Text_4 ", "Text_12 \"It will double", "Text_18 ", "Text_25 \"Double coin\"", "Text_26 \"Thank you" };
		// For each step, exactly one Tutorial_ panel is shown, the distance stays 0 and the flag
		// stays set until the eighth tap clears it.
		for (int step = 1; step <= 8; step++)
		{
			string screen = game.Do("show");
			// The trailing newline keeps "Tutorial_1" from also matching a longer name such as
			// "Tutorial_12".
			Assert.Contains("    Tutorial_" + step + Environment.NewLine, screen);
			Assert.Contains(texts[step - 1], screen);
			Assert.Single(screen.Split(Environment.NewLine), l => l.StartsWith("    Tutorial_"));
			Assert.Contains("m_DistanceLabel \"0\"", screen);	// the run waits while a step is open
			Assert.True(IsFirstTutorial(game));
			game.Do("tap BT_Tutorial");
		}
		Assert.False(IsFirstTutorial(game));
		// The three seconds give the run time to move the distance off 0.
		string run = game.Do("wait 3", "show");
		Assert.DoesNotContain("Tutorial_", run);
		Assert.DoesNotContain("m_DistanceLabel \"0\"", run);
	}

	[Fact]
	public void TutorialRunCannotEndBeforeItsLastStepAfterItARunCanAndTheOptionsReplayIt()
	{
		Game game = new Game();
		game.Do("tap BT_Guest");
		game.Do(LobbyTutorial);
		game.Do(SevenSteps);
		// With step 8 still open, the held run ends without a result and step 8 remains on screen.
		string before = game.Do(RunOut.Append("show").ToArray());
		Assert.DoesNotContain("setGameResult", before);
		Assert.Contains("Tutorial_8", before);
		// Closing step 8 first lets the same held run end and send its result.
		Assert.Contains("[server] setGameResult", game.Do(RunOut.Prepend("tap BT_Tutorial").ToArray()));
		Assert.Contains("GameOverUI", game.Do("show"));

		// The restarted game finds the flag cleared, so the lobby popups are gone and the tutorial
		// is only reached from the options.
		Game second = game.Restart();
		Assert.DoesNotContain("TutoPopup", second.Do("show"));
		Assert.Contains("Tutorial_1", second.Do("tap BT_Option", "tap BT_Tutorial", "wait 15", "show"));
		second.Do(SevenSteps);
		Assert.DoesNotContain("setGameResult", second.Do(RunOut));
		Assert.Contains("[server] setGameResult", second.Do(RunOut.Prepend("tap BT_Tutorial").ToArray()));
	}

	[Fact]
	public void KoreanPhoneShowsTheKoreanTexts()
	{
		Game game = new Game(null, "--lang", "ko");
		Assert.Contains("Label_Tuto \"FIND WINDING 에 처음 오셧군요?", game.Do("tap BT_Guest", "show"));
		game.Do(LobbyTutorial);
		Assert.Contains("Text_1 \"터치를 하면 캐릭터가 위로 날아올라요.\"", game.Do("show"));
	}

	[Fact]
	public void SoundPlaysByIndexOnlyWhenSwitchedOnAndMusicFadesBetweenScenes()
	{
		Game game = new Game();
		Assert.Contains("[sound] music lobby", game.Output);
		Assert.Contains("[sound] fx fx_0", game.Do("tap BT_Guest", "tap BT_TutoPopup"));
		// FX and BGM are both switched off before the popup tap, so that tap must play no effect.
		string off = game.Do("tap BT_Option", "tap BT_FX", "tap BT_BGM", "tap BT_Back", "tap BT_TutoPopup");
		Assert.Contains("[sound] music stop", off);
		Assert.DoesNotContain("[sound] fx", off);
		Assert.Contains("[sound] music lobby", game.Do("tap BT_Option", "tap BT_BGM"));
		string cut = game.Do("tap BT_Tutorial", "wait 15");
		// The cutscene music sits between two stops, and the run music starts only after scene 2
		// loads.
		Assert.Matches(@"music stop\s+\[sound\] music cutscene[\s\S]+music stop\s+\[scene\] 2 loaded\s+\[sound\] music run", cut);
		Assert.DoesNotContain("[sound] fx", game.Do(SevenSteps.Append("tap BT_Tutorial").Append("wait 10").ToArray()));
	}

	[Fact]
	public void InterstitialAfterEveryThirdRunAndInTheLobbyButNeverDuringTheTutorial()
	{
		Game game = new Game();
		Assert.Contains("[ads] interstitial loaded", game.Output);
		// Even 310 seconds in the lobby during the tutorial show no interstitial.
		string tutorial = game.Do("tap BT_Guest", "wait 310") + game.Do(LobbyTutorial) + game.Do(SevenSteps) + game.Do(RunOut);
		Assert.DoesNotContain("[ads] interstitial shown", tutorial);
		game.Do("tap BT_Tutorial");
		game.Do(RunOut);
		Assert.Contains("[ads] interstitial shown", game.Do("tap BT_MainMenu", "wait 5", "ok"));
		// Three ordinary runs after the tutorial; only the third one shows an interstitial.
		string[] runs = { game.Do(RunOut.Prepend("tap BT_Start").Prepend("tap BT_Ready").ToArray()), game.Do(RunOut.Prepend("tap BT_Restart").ToArray()), game.Do(RunOut.Prepend("tap BT_Restart").ToArray()) };
		Assert.All(runs, r => Assert.Contains("[server] setGameResult", r));
		Assert.DoesNotContain("[ads] interstitial shown", runs[0] + runs[1]);
		Assert.Contains("[ads] interstitial shown", runs[2]);
	}

	[Fact]
	public async Task BackKeyInTheLobbyAndYesEndTheGame()
	{
		// A fresh data folder makes the process start as a new player.
		string data = Path.Combine(Path.GetTempPath(), "findingwind-" + Guid.NewGuid().ToString("N"));
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "FindingWind.Example.dll --data " + data) { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true };
		using Process host = Process.Start(start);
		// Reading starts before any input is written, so a full output pipe cannot block the game.
		Task<string> output = host.StandardOutput.ReadToEndAsync();
		host.StandardInput.Write("tap BT_Guest\nback\nyes\n");
		host.StandardInput.Flush();
		// A hung process is killed after 60 seconds so the test fails instead of stalling.
		bool ended = host.WaitForExit(60000);
		if (!ended)
		{
			host.Kill();
		}
		Assert.True(ended);
		string printed = await output;
		Assert.Contains("[dialog] FindingWind: Do you want to quit the game? (yes/no)", printed);
		Assert.Contains("[app] quit", printed);
	}
}
