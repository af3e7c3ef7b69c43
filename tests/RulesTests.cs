/*
 * Checks the rules beneath the race: race-time and cost texts, the email check, the balance
 * mini-game's outcomes, score posting and its cache on errors, the high-score, contact and score
 * screens, and localization. Each test builds only the objects it needs with Engine.Build, or
 * none, and drives them by running frames or seconds of game time. The network tests point
 * DataStorage at a score server, at a listener that takes the connection and never answers, or at
 * a free port. PlayBalance, ContactScreen and ScoreScreen each build one game or screen from the
 * shared Text helper and hand it back for the test to drive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths the jobs rest on.
/// </summary>
public class RulesTests : GameTest
{
	static string Url(int port) => "http://127.0.0.1:" + port + "/";

	/// <summary>
	/// A named object with a SpriteText under the parent, or at the root when parent is null, so
	/// screens can be wired to texts by name.
	/// </summary>
	static SpriteText Text(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent != null ? parent.transform : null;
		return go.AddComponent<SpriteText>();
	}

	// Runs frames until the request has answered (at most `seconds` of game time).
	static void RunUntil(Func<bool> done, float seconds)
	{
		// The check comes before each frame, so a request already done runs no frame; when time
		// runs out it returns quietly and leaves the assertion to the caller.
		for (float t = 0; t < seconds && !done(); t += Engine.FrameTime)
			Engine.Frame();
	}

	[Fact]
	public void RaceTimeAndCostTexts()
	{
		// 125.5 s gives minutes 02, seconds 05 and hundredths 50; 59.999 stays at 99 hundredths
		// instead of rounding up to a minute; 6000.25 s is 100 minutes, so the minute field widens
		// past two digits.
		Assert.Equal("02:05:50", StringUtils.ConvertToRaceTime(125.5f));
		Assert.Equal("00:00:00", StringUtils.ConvertToRaceTime(0f));
		Assert.Equal("00:59:99", StringUtils.ConvertToRaceTime(59.999f));
		Assert.Equal("100:00:25", StringUtils.ConvertToRaceTime(6000.25f));
		// Digits are grouped by three with spaces before " EUR"; below 1000 there is no group
		// space, and zero gives "0 EUR".
		Assert.Equal("1 234 567 EUR", StringUtils.ConvertToDamageCost(1234567));
		Assert.Equal("20 000 EUR", StringUtils.ConvertToDamageCost(20000));
		Assert.Equal("999 EUR", StringUtils.ConvertToDamageCost(999));
		Assert.Equal("0 EUR", StringUtils.ConvertToDamageCost(0));
	}

	[Fact]
	public void EmailCheck_AcceptsOnlyOneAtAndADottedDomain()
	{
		Assert.True("anna@example.com".IsValidEmail());
		Assert.True("first.last+tag@mail.example.co.uk".IsValidEmail());
		// Null and empty must give false, not throw, so IsValidEmail is an extension that takes a
		// null receiver; each case passes itself as the message so a failure names it.
		foreach (string bad in new[] { null, "", "anna", "@example.com", "anna@", "anna@example", "anna@@example.com", "a@b@example.com" })
			Assert.False(bad.IsValidEmail(), bad);
	}

	// Mini-game 3's balance game from its intro (HUD info, control and UI on one object as the scenes
	// join them): tilt steps, then the outro. Gives the result page logged and the time left shown.
	(string result, string timeLeft) PlayBalance(float startAngle, float timeForSuccess, params (float tilt, float seconds)[] steps)
	{
		Engine.Reset();
		Application.persistentDataPath = dataPath;
		GameObject game = null;
		SpriteText time = null;
		UIPanelManager manager = null;
		Engine.Build(() =>
		{
			new GameObject("Localization").AddComponent<Localization>();
			GameObject feedback = new GameObject("FEEDBACK");
			Text(feedback, "Header");
			Text(feedback, "Body");
			manager = new GameObject("HUD").AddComponent<UIPanelManager>();
			// Only panels 0 and 3 exist: 3 is the game's page while it plays, 0 the one it returns
			// to, as the CurrentPanel asserts below show.
			foreach (int i in new[] { 0, 3 })
				Text(manager.gameObject, "Panel" + i).gameObject.AddComponent<UIPanel>().index = i;
			time = Text(null, "TimeLeft");
			game = new GameObject("MiniGame3");
			MiniGameHUDInfo info = game.AddComponent<MiniGameHUDInfo>();
			info.gameIndex = 3;
			// No delays and 0.1 s shows keep the intro and outro short, so the 0.5 s run after
			// AnimateInCamera reaches the game's panel.
			info.ShowDelayStart = info.ShowDelayEnd = 0;
			info.ShowTimeStart = info.ShowTimeEnd = 0.1f;
			BalanceGameControl control = game.AddComponent<BalanceGameControl>();
			control.minigameHUD = info;
			control.angle = startAngle;
			// Three seconds of play, so the 3.5 s steps in the test below reach the time-up rule.
			control.timeHowLongToPlay = 3;
			control.timeForSuccess = timeForSuccess;
			BalanceGameUI ui = game.AddComponent<BalanceGameUI>();
			ui.gameIndex = 3;
			ui.manager = manager;
			ui.rotationDeviceRoot = new GameObject("Device").transform;
			ui.timeLeftText = time;
		});
		Engine.Frame();
		game.SendMessage("AnimateInCamera");
		Engine.RunSeconds(0.5f);
		Assert.Equal(3, manager.CurrentPanel.index);
		foreach (var step in steps)
		{
			// Each step holds that tilt on the accelerometer's y axis for that many seconds of
			// game time.
			Input.SetAcceleration(new Vector3(0, step.tilt, 0));
			Engine.RunSeconds(step.seconds);
		}
		// Whatever the outcome, the game must be over by the end of the steps and back on panel 0.
		Assert.Equal(0, manager.CurrentPanel.index);
		game.SendMessage("OnOutroEffectsStart");
		// The result is the last path segment of the last page hit, so a page ending in "/Success"
		// gives "Success"; time.Text is what the timer showed when play stopped.
		string page = Google.analytics.hits.Last(h => h.StartsWith("page "));
		return (page.Substring(page.LastIndexOf('/') + 1), time.Text);
	}

	[Fact]
	public void BalanceGame_SuccessFailMajorFailAndTheTimeoutRule()
	{
		// Into the window (15 -> 3 degrees) and held there for timeForSuccess: a win before the time is up.
		var win = PlayBalance(15, 1, (0.5f, 1.2f), (0, 1.5f));
		Assert.Equal("Success", win.result);
		Assert.NotEqual("00:00", win.timeLeft);

		// Tipped into the red zone (20..45) for timeForFail: a major fail before the time is up.
		var major = PlayBalance(15, 1, (-0.5f, 2.5f));
		Assert.Equal("FailMajor", major.result);
		Assert.NotEqual("00:00", major.timeLeft);

		// Time up outside the window: a plain fail; time up inside it counts as a win.
		Assert.Equal(("FailNormal", "00:00"), PlayBalance(15, 1, (0, 3.5f)));
		Assert.Equal(("Success", "00:00"), PlayBalance(0, 10, (0, 3.5f)));
	}

	[Fact]
	public void DataStorage_PostsToTheScoreServerAndGivesItsAnswer()
	{
		DataStorage.Instance.serverRoot = ScoreServer();
		List<UserData> answer = null;
		DataStorage.Instance.Request(new EnterHighscore(83456, 27000, 1, 20000, 77, "Tester", "tester@example.com", "EN", "Android", true),
			rows => answer = rows, (e, r) => Assert.Fail("error " + e));
		RunUntil(() => answer != null, 5);

		UserData mine = answer.Single(u => u.Name == "Tester");
		Assert.True(mine.Rank >= 1);
		// The time is in milliseconds: 83456 is 1 min 23.456 s, and the hundredths are cut, not
		// rounded, to 45.
		Assert.Equal("01:23:45", mine.RaceTime);
		// A successful post leaves the score cache empty.
		Assert.Equal("", PlayerPrefs.GetString(DataStorage.CacheKey, ""));
	}

	[Fact]
	public void DataStorage_TimeoutAndErrorAnswersKeepCachedScores()
	{
		List<(ErrorId id, object request)> errors = new List<(ErrorId, object)>();
		void Send(IGetRequest<List<UserData>> request) =>
			DataStorage.Instance.Request(request, rows => Assert.Fail("answered"), (e, r) => errors.Add((e, r)));
		List<UserData> Cached() => UserData.ParseList(PlayerPrefs.GetString(DataStorage.CacheKey, ""));

		// A server that takes the connection and never answers: Timeout after `timeout` seconds.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		var accepted = silent.AcceptTcpClientAsync();
		try
		{
			DataStorage.Instance.serverRoot = Url(((IPEndPoint)silent.LocalEndpoint).Port);
			// timeout is in seconds: no error by 0.4 s, one shortly after 0.5 s.
			DataStorage.Instance.timeout = 0.5f;
			EnterHighscore first = new EnterHighscore(90000, 30000, 0, 0, 1, "Anna", "anna@example.com", "EN", "Android", true);
			Send(first);
			Engine.RunSeconds(0.4f);
			Assert.Empty(errors);
			RunUntil(() => errors.Count > 0, 1);
			// The error callback hands back the very request that failed.
			Assert.Equal((ErrorId.Timeout, (object)first), errors.Single());
		}
		finally
		{
			silent.Stop();
			// The accepted client is disposed only if the accept finished; Stop ends the listener
			// either way.
			if (accepted.IsCompletedSuccessfully) accepted.Result.Dispose();
		}
		// The timed-out entry, sent with its last argument true, is kept with rank 0 and its own
		// name and time.
		UserData kept = Cached().Single();
		Assert.Equal(("Anna", 90000, 0), (kept.Name, kept.Time, kept.Rank));

		// A closed port: UnknownError; only a request with CacheOnFail adds to the kept list.
		DataStorage.Instance.serverRoot = Url(FreePort());
		DataStorage.Instance.timeout = 10;
		Send(new EnterHighscore(99000, 32000, 0, 0, 1, "Cy", "cy@example.com", "EN", "Android", false));
		RunUntil(() => errors.Count > 1, 5);
		Send(new EnterHighscore(95000, 31000, 0, 0, 1, "Bo", "bo@example.com", "EN", "Android", true));
		RunUntil(() => errors.Count > 2, 5);
		Assert.Equal(new[] { ErrorId.Timeout, ErrorId.UnknownError, ErrorId.UnknownError }, errors.Select(e => e.id));
		// Cy, sent with the last argument false, is dropped; the kept list keeps failures in
		// order, Anna then Bo.
		Assert.Equal(new[] { "Anna", "Bo" }, Cached().Select(u => u.Name));
	}

	[Fact]
	public void HighscoreRows_TenFilledInOrderLongNamesCut()
	{
		DataStorage.Instance.serverRoot = Url(FreePort());
		GUIHighscoreScreen screen = null;
		Engine.Build(() =>
		{
			new GameObject("Localization").AddComponent<Localization>();
			GameObject panel = new GameObject("05 GUI Highscore");
			screen = panel.AddComponent<GUIHighscoreScreen>();
			screen.scores = new GameObject("Scores");
			screen.scores.transform.parent = panel.transform;
			// Ten rows, each a ScoreMeter with name, value and a background line; scoreList holds
			// them in screen order.
			screen.scoreList = new Transform[10];
			for (int i = 0; i < 10; i++)
			{
				ScoreMeter row = Text(screen.scores, "Row" + i).gameObject.AddComponent<ScoreMeter>();
				row.myName = Text(row.gameObject, "Name");
				row.myValue = Text(row.gameObject, "Value");
				row.myBackground = new GameObject("Line").AddComponent<PackedSprite>();
				row.myBackground.transform.parent = row.transform;
				screen.scoreList[i] = row.transform;
			}
			screen.loadingIcon = Text(panel, "Loading").gameObject;
			screen.textTrack = Text(panel, "Headline");
			screen.btnTrack1 = new GameObject("BtnTrack1").AddComponent<UIStateToggleBtn>();
			screen.btnTrack2 = new GameObject("BtnTrack2").AddComponent<UIStateToggleBtn>();
		});
		Engine.RunSeconds(0.5f);

		string longName = "Maximilian Alexander von Langername-Beispiel";
		List<UserData> rows = new List<UserData>();
		for (int i = 0; i < 7; i++)
			rows.Add(new UserData(8 + i, i == 1 ? longName : "P" + i, 83456 + i * 1000));
		screen.ShowScore(rows);
		Engine.RunSeconds(0.5f);

		ScoreMeter Row(int i) => screen.scoreList[i].GetComponent<ScoreMeter>();
		Assert.Equal("08 P0", Row(0).myName.Text);
		Assert.Equal("01:23:45", Row(0).myValue.Text);
		// A name text is the two-digit rank and the name; past 33 characters it is cut to 33 and
		// "..." added, so "09 " leaves 30 characters of the name.
		Assert.Equal(("09 " + longName).Substring(0, 33) + "...", Row(1).myName.Text);
		Assert.Equal("10 P2", Row(2).myName.Text);
		Assert.Equal("01:29:45", Row(6).myValue.Text);
		// Rows past the answer's count are cleared to empty texts.
		for (int i = 7; i < 10; i++)
			Assert.Equal(("", ""), (Row(i).myName.Text, Row(i).myValue.Text));
		// Background alpha alternates 0 and 1 on the filled rows, starting at 0, and stays 0 on
		// the empty ones.
		Assert.Equal(new float[] { 0, 1, 0, 1, 0, 1, 0, 0, 0, 0 }, Enumerable.Range(0, 10).Select(i => Row(i).myBackground.Color.a));
	}

	/// <summary>
	/// Builds the contact panel with its six texts and runs one frame, which fills them from the
	/// dealer picked by LevelModel's language.
	/// </summary>
	GUIContactScreen ContactScreen()
	{
		GUIContactScreen screen = null;
		Engine.Build(() =>
		{
			GameObject panel = new GameObject("03 GUI Contact");
			screen = panel.AddComponent<GUIContactScreen>();
			screen.selectedDropdownText = Text(panel, "Market");
			screen.headerText = Text(panel, "Dealer");
			screen.callText = Text(panel, "Phone");
			screen.wwwText = Text(panel, "Web");
			screen.mailText = Text(panel, "Email");
			screen.snailMailText = Text(panel, "Address");
		});
		Engine.Frame();
		return screen;
	}

	[Fact]
	public void Contact_DealerByLanguageAndTheDialNumber()
	{
		LevelModel.Instance.language = "DE";
		GUIContactScreen german = ContactScreen();
		Assert.Equal("Germany", german.selectedDropdownText.Text);
		Assert.Equal("Beispiel Trucks GmbH", german.headerText.Text);
		Assert.Equal("+49 (0) 30 1234 5678", german.callText.Text);
		// Picking the dealer also sets LevelModel's mailTo to that dealer's email.
		Assert.Equal("de@example.com", LevelModel.Instance.mailTo);

		german.ButtonCall();
		// The dial number keeps only digits, puts 00 before the country code and drops the "(0)",
		// so "+49 (0) 30 1234 5678" becomes "tel:00493012345678".
		Assert.Equal("tel:00493012345678", Application.openedURLs.Last());

		// A language with no market: the first dealer; a screen shown again keeps its dealer.
		LevelModel.Instance.language = "XX";
		Assert.Equal("Denmark", ContactScreen().selectedDropdownText.Text);
		// Showing the screen again does not pick again by language, though it is now XX.
		german.gameObject.SetActive(false);
		german.gameObject.SetActive(true);
		Assert.Equal("Germany", german.selectedDropdownText.Text);

		// The contact file written without whitespace between its elements gives the same dealers.
		string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Contact");
		// The regex removes whitespace only between tags; text inside elements stays. ParseFile
		// takes the resource name without ".xml".
		File.WriteAllText(Path.Combine(dir, "compact.xml"), System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(Path.Combine(dir, "contact.xml")), @">\s+<", "><"));
		ContactParser parser = new ContactParser();
		parser.ParseFile("contact");
		string[] dealers = parser.ContactInfoList.Select(c => c.Market + " " + c.Email).ToArray();
		parser.ParseFile("compact");
		// The copy is deleted before the asserts, so a failing assert leaves no extra file in
		// Resources.
		File.Delete(Path.Combine(dir, "compact.xml"));
		Assert.Equal(10, dealers.Length);
		Assert.Equal(dealers, parser.ContactInfoList.Select(c => c.Market + " " + c.Email));
	}

	/// <summary>
	/// Builds the score panel with three rows and both buttons, runs a frame, and returns the share
	/// button; the GUIScore comes out through score.
	/// </summary>
	GameObject ScoreScreen(out GUIScore score)
	{
		GUIScore s = null;
		GameObject share = null;
		Engine.Build(() =>
		{
			new GameObject("Localization").AddComponent<Localization>();
			GameObject panel = new GameObject("09 GUI Score");
			s = panel.AddComponent<GUIScore>();
			s.parametersList = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				ScoreMeter row = Text(panel, "Row" + i).gameObject.AddComponent<ScoreMeter>();
				row.myName = Text(row.gameObject, "Name");
				row.myValue = Text(row.gameObject, "Value");
				s.parametersList[i] = row.transform;
			}
			s.submitHighscoreButton = Text(panel, "BtnHighscore").gameObject;
			share = s.submitFacebookButton = Text(panel, "BtnFacebook").gameObject;
		});
		Engine.Frame();
		score = s;
		return share;
	}

	[Fact]
	public void ScoreScreen_SharesTheRaceOnceAVisit()
	{
		// In the post text these become "02:05:50" and a raw "20000 EUR", without the group space
		// of the cost text.
		LevelModel.Instance.totalTime = 125.5f;
		LevelModel.Instance.costOfCrash = 20000;
		GameObject share = ScoreScreen(out GUIScore score);
		Assert.True(share.activeInHierarchy);

		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// The post goes to the console, so output is captured here and the console restored in
		// finally even if SubmitFacebook throws.
		Console.SetOut(output);
		try { score.SubmitFacebook(); }
		finally { Console.SetOut(console); }

		Assert.Single(output.ToString().Split('\n'), l => l.StartsWith("Facebook post: I drove track 1 in 02:05:50 with 20000 EUR of damage!"));
		Assert.False(share.activeInHierarchy);
		Assert.Single(Google.analytics.hits, "page Android/EN/GUI/Score/Facebook");
	}

	[Fact]
	public void ScoreScreen_LocalBuildHasNoShareButton()
	{
		LevelModel.Instance.isLocalVersion = true;
		GameObject share = ScoreScreen(out GUIScore score);
		// The == goes through UnityEngine.Object's operator, which also counts a destroyed object
		// as null, unlike Assert.Null.
		Assert.True(share == null);
	}

	[Fact]
	public void Localization_LoadsEveryPhraseOfTheStoredLanguage()
	{
		// The language is stored before the Localization object exists, so its start loads DE.
		Localization.SetDefaultLanguage("DE");
		Engine.Build(() => new GameObject("Localization").AddComponent<Localization>());
		int loads = 0;
		Localization.Instance.OnLocalized += () => loads++;

		XElement[] phrases = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Locale", "DE.xml")).Root.Elements("phrase").ToArray();
		// DE.xml holds 59 phrases, and each key must give back its text as written.
		Assert.Equal(59, phrases.Length);
		foreach (XElement p in phrases)
			Assert.Equal(p.Value, Localization.Instance.GetLocalizedPhrase((string)p.Attribute("key")));
		// The language loaded once, and LevelModel's language follows the stored one.
		Assert.Equal(1, loads);
		Assert.Equal("DE", LevelModel.Instance.language);
	}

	[Fact]
	public void Localization_FallsBackToTheKey()
	{
		GUIText label = null;
		Engine.Build(() =>
		{
			new GameObject("Localization").AddComponent<Localization>();
			label = new GameObject("Label").AddComponent<GUIText>();
			label.gameObject.AddComponent<GuiTextLocalizer>().phraseKey = "HIGHSCORE_LOADING";
		});
		// One frame lets GuiTextLocalizer set the label from its phraseKey.
		Engine.Frame();
		// A plain GUI text is localized from the start.
		Assert.Equal("Loading high scores...", label.text);
		Assert.Equal("Loading high scores...", Localization.Instance.GetLocalizedPhrase("HIGHSCORE_LOADING"));
		// An unknown key comes back as the key itself.
		Assert.Equal("NO_SUCH_PHRASE", Localization.Instance.GetLocalizedPhrase("NO_SUCH_PHRASE"));

		// A language with no file leaves every phrase to that fallback, known keys too.
		Localization.Instance.LoadLanguage("XX");
		Assert.Equal("HIGHSCORE_LOADING", Localization.Instance.GetLocalizedPhrase("HIGHSCORE_LOADING"));
	}
}
