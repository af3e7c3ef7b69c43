/*
 * Drives the menu scenes through PlayTest.Do's typed commands and the engine's frame stepping, one
 * [Fact] per menu job. Each test checks the panel shown, texts, LevelModel state, analytics hits,
 * opened URLs and dialogs. A test starts from what the PlayTest constructor leaves: Splash loaded
 * and five frames run. OpenMenus instead sets LevelModel first and reloads "Application", so the
 * screens open on that state. The high-score and name-entry tests point
 * DataStorage.Instance.serverRoot at three kinds of server: the score server GameTest.ScoreServer
 * starts once per process, a port with no listener, or a listener that never answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu jobs, one test each, played through examples/Play's "Application" scene.
/// </summary>
public class MenuTests : PlayTest
{
	/// <summary>
	/// Name of the object of the panel UIPanelManager shows now, or null when it shows none.
	/// </summary>
	static string Shown => UIPanelManager.instance.CurrentPanel?.gameObject.name;

	/// <summary>
	/// The analytics hits; the GameTest constructor clears them, so each test sees only its own.
	/// </summary>
	static List<string> Hits => Google.analytics.hits;

	// The live object `name` under `parent`, shown or not.
	static GameObject Find(string parent, string name) =>
		Engine.AllObjects.First(g => g.name == name && g.transform.parent != null && g.transform.parent.name == parent);

	/// <summary>
	/// The SpriteText of the first live object `name` whose parent is named `parent`; First throws
	/// when none matches, so a missing object fails the test there.
	/// </summary>
	static string Text(string parent, string name) => Find(parent, name).GetComponent<SpriteText>().Text;

	/// <summary>
	/// The lowest alpha over g and all its child renderers, so an object counts as faded in only
	/// when every part is; Min throws on an object with no renderers.
	/// </summary>
	static float Alpha(GameObject g) => g.GetComponentsInChildren<Renderer>().Min(r => r.material.color.a);

	/// <summary>
	/// A URL on a port found free a moment before, so requests to it are refused at once rather
	/// than left hanging.
	/// </summary>
	static string ClosedServer() => "http://127.0.0.1:" + FreePort() + "/";

	/// <summary>
	/// The phrase with that key in Resources/Locale/&lt;language&gt;.xml beside the test assembly;
	/// Single throws when the key is missing or repeated.
	/// </summary>
	static string Phrase(string language, string key) =>
		XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Locale", language + ".xml")).Root.Elements("phrase").Single(p => (string)p.Attribute("key") == key).Value;

	// The run's state as an earlier visit left it, then the menus opened again.
	static void OpenMenus(Action<LevelModel> state)
	{
		// The state goes into the LevelModel singleton before the scene loads, so the scene's
		// scripts see it when they start; one Frame then brings up the first panel.
		state(LevelModel.Instance);
		Engine.LoadLevel("Application");
		Engine.Frame();
	}

	static void Until(Func<bool> done, float seconds = 5)
	{
		// Steps whole frames until done holds or `seconds` of simulated time pass; it never fails
		// by itself, so the assertion after it is what reports a timeout.
		for (float t = 0; t < seconds && !done(); t += Engine.FrameTime)
			Engine.Frame();
	}

	static string Output(Action action)
	{
		// The console is restored in finally even when the action throws, so later output is not
		// swallowed.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>
	/// The first live GUIHighscoreScreen; the cast gives null when there is none.
	/// </summary>
	static GUIHighscoreScreen HighScores => (GUIHighscoreScreen)UnityEngine.Object.FindObjectOfType(typeof(GUIHighscoreScreen));

	// The high-score rows as shown: "rank name time", "" when empty.
	static string[] Rows => HighScores.scoreList.Select(r => r.GetComponent<ScoreMeter>()).Select(m => (m.myName.Text + " " + m.myValue.Text).Trim()).ToArray();

	// Until the high-score screen has shown the server's answer (its loading text faded out) and the rows faded in.
	static void Answered(GameObject loading)
	{
		// A fixed 0.3 s, then frames until the loading text's lowest alpha is 0 (at most 5 s),
		// then 0.5 s more, after which the tests expect the rows at alpha 1.
		Engine.RunSeconds(0.3f);
		Until(() => Alpha(loading) == 0);
		Engine.RunSeconds(0.5f);
	}

	/// <summary>
	/// Posts a score straight to the server's highscores route as a urlencoded form, outside the
	/// game; ms is milliseconds, so 3000 shows in the rows as 00:03:00.
	/// </summary>
	static void Post(int level, string name, string email, int ms)
	{
		using HttpClient client = new HttpClient();
		FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string>
		{
			{ "level", level.ToString() }, { "name", name }, { "email", email }, { "time", ms.ToString() }
		});
		// Result blocks until the reply, and EnsureSuccessStatusCode throws on a non-2xx status.
		client.PostAsync(ScoreServer() + "highscores", form).Result.EnsureSuccessStatusCode();
	}

	[Fact]
	public void StartUp_SplashOpensLanguageOnFirstLaunchAndStartOnceChosen()
	{
		// With hasStartedApplication still false, Splash leads to the Application scene on the
		// language panel; with it set, the menus open on Start.
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.Equal("Application", Application.loadedLevelName);
		Assert.Equal("00 GUI Language", Shown);

		OpenMenus(m => m.hasStartedApplication = true);
		Assert.Equal("01 GUI Start", Shown);
	}

	[Fact]
	public void ChooseLanguage_EachOfTheTenLoadsItsPhrasesIntoTheTexts()
	{
		// The legal text was localized once; every choice reloads the phrases and refreshes it.
		Do("tap SelectEngland", "panel 10 GUI Legal", "panel 00 GUI Language");
		// The two arrays pair by index, country with language code; reordering one breaks the
		// pairing.
		string[] countries = { "Denmark", "England", "France", "Germany", "Italy", "Netherlands", "Norway", "Portugal", "Spain", "Sweden" };
		string[] codes = { "DK", "EN", "FR", "DE", "IT", "NL", "NO", "PT", "ES", "SE" };
		for (int i = 0; i < 10; i++)
		{
			Do("tap Select" + countries[i]);
			Assert.Equal(codes[i], LevelModel.Instance.language);
			Assert.Equal(Phrase(codes[i], "LEGAL_TEXT"), Text("10 GUI Legal", "Text"));
			// Each choice's page view, under Android/Language/ with the new code, is the latest
			// hit.
			Assert.Equal("page Android/Language/" + codes[i], Hits.Last());
		}
		Assert.True(LevelModel.Instance.hasStartedApplication);
		// The loop ends with SE, so the legal panel keeps that language's text when shown again.
		Do("panel 10 GUI Legal");
		Assert.Equal("Fiktivt spel. Tryck för att fortsätta.", Text("10 GUI Legal", "Text"));
	}

	[Fact]
	public void Legal_GoesOnByATouchAfterTwoSecondsOrByItsTimer()
	{
		// A touch 1 s into the legal panel does not go on; one at 2.2 s does.
		Do("tap SelectEngland", "panel 10 GUI Legal", "touch 1", "wait 1", "touch 0");
		Assert.Equal("10 GUI Legal", Shown);
		Do("wait 1.2", "touch 1", "touch 0");
		Assert.Equal("01 GUI Start", Shown);

		OpenMenus(m => { });
		// Untouched, the panel is still up at 7.8 s and gone at 8.2 s, so its timer fires between
		// the two.
		Do("panel 10 GUI Legal", "wait 7.8");
		Assert.Equal("10 GUI Legal", Shown);
		Do("wait 0.4");
		Assert.Equal("01 GUI Start", Shown);
	}

	[Fact]
	public void StartScreen_ClearsTheRaceFlagsAndEnablesItsButtons()
	{
		OpenMenus(m => m.hasCompletedGame = true);
		// Opening after a completed game sets fromScore; showing Start clears it and
		// hasCompletedGame.
		Assert.True(LevelModel.Instance.fromScore);
		Do("panel 01 GUI Start");
		// Only buttons named MENU_… count; they are disabled as Start shows and enabled within 0.2
		// s.
		UIButton[] menu = Find("GUI", "01 GUI Start").GetComponentsInChildren<UIButton>().Where(b => b.name.StartsWith("MENU_")).ToArray();
		Assert.All(menu, b => Assert.False(b.controlIsEnabled));
		Assert.False(LevelModel.Instance.hasCompletedGame);
		Assert.False(LevelModel.Instance.fromScore);

		Do("wait 0.2");
		Assert.All(menu, b => Assert.True(b.controlIsEnabled));
		Assert.Equal(new[] { "Start", "High scores", "Features", "Contact" }, menu.Select(b => b.GetComponent<SpriteText>().Text));
	}

	[Fact]
	public void ChooseTruck_SetsTheTruckType()
	{
		OpenMenus(m => m.hasStartedApplication = true);
		Do("panel 02 GUI Trucks", "tap SelectTruck2");
		// The names do not follow the numbers: SelectTruck2 gives WHEEL_3 and SelectTruck1 gives
		// WHEEL_4.
		Assert.Equal(LevelModel.TruckTypes.WHEEL_3, LevelModel.Instance.truckType);
		Assert.Equal("page Android/EN/GUI/SelectTruck/WHEEL_3", Hits.Last());
		Do("tap SelectTruck1");
		Assert.Equal(LevelModel.TruckTypes.WHEEL_4, LevelModel.Instance.truckType);
	}

	[Fact]
	public void ChooseTrack_SetsTheTrackAndOpensThePlatformsHowTo()
	{
		OpenMenus(m => m.hasStartedApplication = true);
		Do("tap SelectTrackBasic");
		Assert.Equal((LevelModel.TrackTypes.TRACK_2, "06 GUI HowTo"), (LevelModel.Instance.trackType, Shown));
		Assert.Contains("page Android/EN/GUI/SelectTrack/TRACK_2/Select", Hits);
		Assert.Equal("The truck drives itself. Tilt to keep your balance.", Text("06 GUI HowTo", "Text"));

		// On the web player a track choice opens the HowTo_WEB variant; SelectTrackAdvanced gives
		// TRACK_1. The platform stays set for the rest of the test.
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		Do("panel 01 GUI Start", "tap SelectTrackAdvanced");
		Assert.Equal((LevelModel.TrackTypes.TRACK_1, "06 GUI HowTo_WEB"), (LevelModel.Instance.trackType, Shown));
	}

	[Fact]
	public void Loading_LoadsTheRaceOfTheChosenTrack()
	{
		OpenMenus(m => m.hasStartedApplication = true);
		Do("tap SelectTrackBasic", "panel 02 GUI Trucks", "tap SelectTruck2", "panel 07 GUI Loading");
		Assert.Equal("Loading...", Text("07 GUI Loading", "Text"));
		// Within 0.2 s the loading panel has loaded the race: TRACK_2 from SelectTrackBasic gives
		// Game_t2, SelectTrackAdvanced gives Game_t1.
		Do("wait 0.2");
		Assert.Equal("Game_t2", Application.loadedLevelName);

		OpenMenus(m => { });
		Do("tap SelectTrackAdvanced", "panel 07 GUI Loading", "wait 0.2");
		Assert.Equal("Game_t1", Application.loadedLevelName);
	}

	[Fact]
	public void Contact_PickADealerFromTheListThenMailWebAndCall()
	{
		Do("tap SelectGermany", "panel 03 GUI Contact");
		// Choosing Germany first shows its dealer, so the list opens at Germany.
		Assert.Equal(("Germany", "Beispiel Trucks GmbH"), (Text("03 GUI Contact", "Market"), Text("03 GUI Contact", "Dealer")));

		Do("tap ToggleSelection");
		UIScrollList list = UIScrollList.Open;
		Assert.Equal(10, list.Items.Count);
		// With 10 items the scroll position runs from 0 to 1 in 9 steps; Germany is item 3
		// counting from 0 (Denmark, England, France, Germany), so 3/9 ≈ 0.333, compared to 3
		// decimals. "pick 8" picks Spain by the same count.
		Assert.Equal(3f / 9, list.ScrollPosition, 3);
		Do("pick 8");
		Assert.Null(UIScrollList.Open);
		Assert.Equal(new[] { "Spain", "Camiones Ejemplo S.L.", "+34 (0) 91 123 45 67", "http://www.example.com/es", "es@example.com", "Calle Ejemplo 1, 28001 Madrid" },
			new[] { "Market", "Dealer", "Phone", "Web", "Email", "Address" }.Select(n => Text("03 GUI Contact", n)));
		Assert.Equal("es@example.com", LevelModel.Instance.mailTo);

		// The mail button's action shows only as console output; web and call go to
		// Application.openedURLs, the phone number with + turned into 00 and the "(0)" and spaces
		// dropped.
		Assert.Contains("Email: to es@example.com", Output(() => Do("tap ButtonMail")));
		Do("tap ButtonWWW", "tap ButtonCall");
		Assert.Equal(new[] { "http://www.example.com/es", "tel:0034911234567" }, Application.openedURLs);
		// The page views carry the chosen language DE, not the picked dealer's market.
		Assert.Equal(new[] { "email", "link", "call" }.Select(a => "page Android/DE/GUI/Contact/" + a), Hits.Where(h => h.Contains("/Contact/")));
	}

	[Fact]
	public void MailForm_SendsToTheDealerOnlyWithANameAndAValidAddress()
	{
		Do("panel 03 GUI Contact", "type mailerName Anna", "type mail anna@example", "wait 0.1");
		UIButton send = Find("MailForm", "BtnSend").GetComponent<UIButton>();
		// With a name and "anna@example" Send stays disabled; after a full address and a message
		// it is enabled.
		Assert.False(send.controlIsEnabled);

		Do("type mail anna@example.com", "type message Two trucks, please.", "wait 0.1");
		Assert.True(send.controlIsEnabled);
		Do("tap SubmitMail");
		string body = "Name: Anna\nMail: anna@example.com\n\nTwo trucks, please.";
		// No language was chosen, so the mail goes to the EN market's dealer; subject and body are
		// expected escaped as Uri.EscapeDataString does it, newlines included.
		Assert.Equal("mailto:uk@example.com?subject=" + Uri.EscapeDataString("Please send information about selrozo trucks") + "&body=" + Uri.EscapeDataString(body),
			Application.openedURLs.Single());
	}

	[Fact]
	public void Features_ListBackAtTheTopAndTheVideoLink()
	{
		UIScrollList list = Find("04 GUI Features", "List").GetComponent<UIScrollList>();
		// Scrolled to 0.6 before the panel shows; showing it brings the list back to 0 with touch
		// scrolling on.
		list.ScrollListTo(0.6f);
		Do("panel 04 GUI Features", "wait 0.1");
		Assert.True(list.touchScroll);
		Assert.Equal(0f, list.ScrollPosition);
		Assert.Equal("Features", Text("04 GUI Features", "Title"));

		Do("tap WatchVideo");
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		Do("tap WatchVideo");
		// The first tap opens the video URL directly; on the web player the same tap opens it
		// through a window.open script.
		Assert.Equal(new[] { "http://www.example.com/truckrace/video", "window.open('http://www.example.com/truckrace/video','Features')" }, Application.openedURLs);
		Assert.Contains("page Android/EN/Features/Video", Hits);
	}

	[Fact]
	public void HighScores_TopTenPerTrackTimeoutYourPositionAndBack()
	{
		// Fifteen scores on track 2, HSnn with nn seconds (nn × 1000 ms), so the top ten are HS01
		// to HS10 in order.
		for (int i = 1; i <= 15; i++)
			Post(2, "HS" + i.ToString("00"), "hs" + i + "@example.com", i * 1000);
		DataStorage.Instance.serverRoot = ScoreServer();

		// From the start screen: the top 10 of track 2 while it loads, then track 1's, then back.
		OpenMenus(m => m.hasStartedApplication = true);
		Do("panel 05 GUI Highscore");
		GameObject loading = Find("05 GUI Highscore", "Loading");
		Assert.Equal("Loading high scores...", loading.GetComponent<SpriteText>().Text);
		Answered(loading);
		Assert.Equal("Top 10 - Track 2", Text("05 GUI Highscore", "Headline"));
		// Rank, name and time as mm:ss:cc: HS03 with 3000 ms shows as "03 HS03 00:03:00".
		Assert.Equal(Enumerable.Range(1, 10).Select(i => $"{i:00} HS{i:00} 00:{i:00}:00"), Rows);
		Assert.Equal(("Active", "Normal"), (HighScores.btnTrack1.StateName, HighScores.btnTrack2.StateName));
		Assert.Equal((0f, 1f), (Alpha(loading), Alpha(HighScores.scoreList[9].gameObject)));

		Do("tap Track1");
		Answered(loading);
		Assert.Equal("Top 10 - Track 1", Text("05 GUI Highscore", "Headline"));
		// The posts went to level 2 only, so no HS row appears on track 1.
		Assert.DoesNotContain(Rows, r => r.Contains(" HS"));
		Do("tap NavigateAway");
		Assert.Equal("01 GUI Start", Shown);

		// A server that never answers: the timeout text.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		// Started but never accepting, the listener leaves requests unanswered until DataStorage's
		// 0.5 s timeout: still loading at 0.3 s, the failure text by 0.8 s.
		silent.Start();
		try
		{
			DataStorage.Instance.serverRoot = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
			DataStorage.Instance.timeout = 0.5f;
			Do("panel 05 GUI Highscore", "wait 0.3");
			Assert.Equal("Loading high scores...", loading.GetComponent<SpriteText>().Text);
			Do("wait 0.5");
			Assert.Equal("High scores could not be loaded.", loading.GetComponent<SpriteText>().Text);
		}
		finally
		{
			// finally restores the score server and the 10 s timeout even when an assertion fails,
			// since the rest of the test needs them.
			silent.Stop();
			DataStorage.Instance.serverRoot = ScoreServer();
			DataStorage.Instance.timeout = 10;
		}

		// After a race: the rows around the player on the raced track, and back to the score screen.
		OpenMenus(m => { m.hasCompletedGame = true; m.trackType = LevelModel.TrackTypes.TRACK_2; m.playerEmail = "hs12@example.com"; });
		// With TRACK_2 and hs12's email the screen shows the rows around rank 12 instead of the
		// top; back then leads to the score panel, as the game was completed.
		Do("panel 05 GUI Highscore");
		Until(() => Rows.Contains("12 HS12 00:12:00"));
		Assert.Equal("Top 10 - Track 2", Text("05 GUI Highscore", "Headline"));
		Assert.Contains("12 HS12 00:12:00", Rows);
		Assert.DoesNotContain("01 HS01 00:01:00", Rows);
		Do("tap NavigateAway");
		Assert.Equal("09 GUI Score", Shown);
	}

	[Fact]
	public void EnterName_ValidatesPostsShowsThePlayersRowOrTheFailedAlert()
	{
		OpenMenus(m => { m.hasCompletedGame = true; m.totalTime = 61.5f; m.bestLapTime = 20.25f; });
		// "menu.tester@example" fails validation, so Submit neither shows progress nor marks the
		// score posted.
		Do("panel 08 GUI EnterName", "type txtName Menu Tester", "type txtEmail menu.tester@example", "wait 0.1", "tap Submit");
		Assert.Null(EtceteraAndroid.shownProgress);
		Assert.False(LevelModel.Instance.postedScore);

		// Posting to a closed port: the alert, the button back; OK returns to the score screen, which
		// no longer offers to post.
		DataStorage.Instance.serverRoot = ClosedServer();
		// The closed port makes the post fail: the progress text shows and BtnSubmit is hidden
		// while sending, then the alert comes and the button returns.
		Do("type txtEmail menu.tester@example.com", "wait 0.1", "tap Submit");
		GameObject submit = Find("08 GUI EnterName", "BtnSubmit");
		Assert.Equal("Sending score...", EtceteraAndroid.shownProgress);
		Assert.False(submit.activeSelf);
		Until(() => EtceteraAndroid.shownAlert != null);
		Assert.Equal(new[] { "Connection failed", "Your score could not be sent. Try again later.", "OK" }, EtceteraAndroid.shownAlert);
		Assert.True(submit.activeSelf);
		Do("alert OK", "wait 0.1");
		Assert.Equal("09 GUI Score", Shown);
		// After the failed attempt the score panel no longer has a BtnHighscore at all.
		Assert.DoesNotContain(Engine.AllObjects, g => g.name == "BtnHighscore");

		// Posting again (the form kept the player) to the server: the player's row.
		DataStorage.Instance.serverRoot = ScoreServer();
		Do("panel 08 GUI EnterName", "wait 0.1", "tap Submit");
		Until(() => Shown == "05 GUI Highscore");
		// 61.5 s shows as 01:01:50: minutes, seconds and hundredths.
		Until(() => Rows.Any(r => r.EndsWith(" Menu Tester 01:01:50")));
		Assert.Null(EtceteraAndroid.shownProgress);
		Assert.Contains(Rows, r => r.EndsWith(" Menu Tester 01:01:50"));
		// A successful post keeps the player's name and email in PlayerPrefs.
		Assert.Equal(("Menu Tester", "menu.tester@example.com"), (PlayerPrefs.GetString("Username"), PlayerPrefs.GetString("Useremail")));
		Assert.Contains("event Android/EN/GUI/EnterName/HighScorePublish / HighScore / EN / Android", Hits);
	}

	[Fact]
	public void ScoreScreen_AfterARaceShowsCrashCostBestLapAndTotalTime()
	{
		OpenMenus(m => { m.hasCompletedGame = true; m.costOfCrash = 20000; m.bestLapTime = 20.25f; m.totalTime = 61.5f; });
		Assert.Equal("09 GUI Score", Shown);
		Do("wait 0.5");
		string[] rows = { "CrashCost", "BestLap", "TotalTime" };
		// Each row is found by parent name, its child Value: 20000 shows with a space between
		// thousands, 20.25 s as 00:20:25, 61.5 s as 01:01:50.
		Assert.Equal(new[] { "20 000 EUR", "00:20:25", "01:01:50" }, rows.Select(r => Text(r, "Value")));
		// By 0.5 s every row has faded fully in.
		Assert.All(rows, r => Assert.Equal(1f, Alpha(Find("09 GUI Score", r))));
		Assert.True(Find("09 GUI Score", "BtnFacebook").activeInHierarchy);
		Assert.True(LevelModel.Instance.fromScore);
	}

	[Fact]
	public void ScreenSaver_GoesBackToTheLastScreen()
	{
		OpenMenus(m => m.hasStartedApplication = true);
		// A touch keeps the saver away; a minute idle brings it in over the screen shown.
		Do("panel 04 GUI Features", "wait 50", "touch 1", "touch 0", "wait 50");
		// The touch at 50 s restarts the idle time, so 50 s later Features is still shown; 11 s
		// more makes 61 s idle and the saver comes in.
		Assert.Equal("04 GUI Features", Shown);
		Do("wait 11");
		Assert.Equal("11 GUI ScreenSaver", Shown);
		// Going back after a minute on the saver returns to the panel it covered, not to Start.
		Do("wait 61", "tap BackToLastScreen");
		Assert.Equal("04 GUI Features", Shown);
	}

	[Fact]
	public void Analytics_APageViewInTheChosenLanguageForEachPanelShown()
	{
		// Before any choice, only the language page has been logged, in EN.
		Assert.Equal("page Android/EN/GUI/Language", Hits.Single());
		// The high-score panel shown in the loop sends its request to a port with no listener, so
		// it fails at once.
		DataStorage.Instance.serverRoot = ClosedServer();
		Do("tap SelectGermany");
		string[] pages = { "Start", "Trucks", "Contact", "Features", "Highscore", "HowTo", "HowTo_WEB", "Loading", "EnterName", "Score", "Legal", "ScreenSaver", "Language" };
		// Enumerating a Transform walks a copy of its children in the order they were added; the
		// expected pages follow that order, with Language moved last.
		foreach (Transform panel in Engine.AllObjects.First(g => g.name == "GUI").transform)
			if (panel.name != "00 GUI Language")
				Do("panel " + panel.name);
		Do("panel 00 GUI Language");
		// Only DE page views under GUI are compared; other hits are left out.
		Assert.Equal(pages.Select(p => "page Android/DE/GUI/" + p), Hits.Where(h => h.StartsWith("page Android/DE/GUI/")));
	}
}
