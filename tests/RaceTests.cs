using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// The race jobs and the race rules, played through Play's race scenes with its typed commands.
/// </summary>
public class RaceTests : PlayTest, IDisposable
{
	const float R = 57.3f;
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	static LevelModel Model => LevelModel.Instance;
	static GameObject Go(string name) => Engine.AllObjects.FirstOrDefault(g => g.name == name);
	static GameObject Go(string parent, string name) => Go(parent)?.transform.Find(name)?.gameObject;
	static GameObject Player => GameObject.FindGameObjectWithTag("Player");
	static Truck Truck => Player.GetComponent<Truck>();
	static float Speed => Player.GetComponent<Rigidbody>().velocity.magnitude;
	static string Text(GameObject go) => go.GetComponent<SpriteText>().Text;
	static string Text(string name) => Text(Go(name));
	static bool Shown(GameObject go) => go != null && go.activeInHierarchy;
	static bool Shown(string name) => Shown(Go(name));
	static bool Solid(GameObject wall) => wall.GetComponent<MeshRenderer>().enabled && !wall.GetComponent<Collider>().isTrigger;
	static string Panel => UIPanelManager.instance.CurrentPanel?.name;
	static bool Hit(string end) => Google.analytics.hits.Any(h => h.EndsWith(end));

	public RaceTests()
	{
		Console.SetOut(log);
	}

	void IDisposable.Dispose()
	{
		Console.SetOut(console);
		Dispose();
	}

	// Loads the race as the loading screen does; the mini-games' plates are left out unless asked for.
	// On track 2 the countdown is over after about 5 s.
	void Race(string scene = "Game_t2", LevelModel.TruckTypes truck = LevelModel.TruckTypes.WHEEL_4, bool start = true, bool games = false)
	{
		Model.truckType = truck;
		Model.trackType = scene == "Game_t2" ? LevelModel.TrackTypes.TRACK_2 : LevelModel.TrackTypes.TRACK_1;
		Model.hasStartedApplication = true;
		Engine.LoadLevel(scene);
		Engine.Frame();
		if (!games)
			foreach (GameObject g in Engine.AllObjects.Where(g => g.name.EndsWith("_Activation")))
				Object.Destroy(g);
		if (start)
			Do("wait 5.2");
	}

	// Runs frames until done (true) or the time is up (false).
	static bool Until(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds; t += Engine.FrameTime)
		{
			if (done())
				return true;
			Engine.Frame();
		}
		return done();
	}

	// A point of the round track at that angle, as Play lays it out.
	static Vector3 At(float deg)
	{
		double a = deg * Math.PI / 180;
		return new Vector3(R - R * (float)Math.Cos(a), 0, R * (float)Math.Sin(a));
	}

	// Puts the truck on the track at that angle, facing along it, at that speed.
	static void Place(float deg, float speed = 0)
	{
		Player.transform.position = At(deg);
		Player.transform.rotation = Quaternion.Euler(0, deg, 0);
		Player.GetComponent<Rigidbody>().velocity = Player.transform.forward * speed;
	}

	// Moves the truck along the track, a step a frame (backwards when to < from).
	static void Glide(float from, float to, float step = 3)
	{
		step = Math.Abs(step) * Math.Sign(to - from);
		for (float d = from; step > 0 ? d <= to : d >= to; d += step)
		{
			Place(d);
			Engine.Frame();
		}
	}

	static void Laps(int n, float step)
	{
		for (int i = 0; i < n; i++)
			Glide(i == 0 ? 0 : step, 360, step);
	}

	[Fact]
	public void Countdown_OnTrack1HoldsForTheStartGameAndStartsTheClockAfterGo()
	{
		Race("Game_t1", start: false);
		AudioSource beep = Go("Countdown").GetComponent<AudioSource>();
		Assert.True(Shown("LightsRed") && !Shown("LightsGreen"));
		Do("wait 1.1");
		Assert.Equal("3", Text("Countdown"));
		Assert.Equal("Countdown", beep.lastOneShot.name);
		Do("wait 1");
		Assert.Equal("2", Text("Countdown"));
		// Held at TWO: the start game (SAS 1) plays while the clock stands still.
		Assert.True(Until(() => Panel == "Game1", 5));
		Assert.Equal("", Text("Countdown"));
		Assert.Equal(1, Model.SASCounter);
		Assert.True(Player.GetComponent<Rigidbody>().isKinematic);
		Do("tilt 0 0.75 0", "wait 1", "tilt 0 0 0", "wait 1.5");
		Assert.True(Hit("/TRACK_1/Minigame/1/Success"));
		Assert.Equal("RaceHUD", Panel);
		Assert.False(Model.raceStarted);
		Assert.Equal(0, Model.totalTime);
		Assert.True(Until(() => Text("Countdown") == "GO", 6));
		Assert.True(Shown("LightsGreen") && !Shown("LightsRed"));
		Assert.Equal(0, Model.totalTime);
		Assert.True(Until(() => Model.raceStarted, 1.1f));
		Assert.Null(Go("Countdown"));
		Do("wait 1");
		Assert.Null(Go("StartArea"));
		Assert.Equal(2, Model.SASCounter);
		Assert.InRange(Model.totalTime, 0.9f, 1.1f);
		Assert.False(Player.GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void StartGame_AFailTurnsTheTruckAsideAtTheStart()
	{
		Race("Game_t1", start: false);
		Assert.True(Until(() => Panel == "Game1", 7));
		Do("tilt 0 -0.75 0");
		Assert.True(Until(() => Hit("/TRACK_1/Minigame/1/FailMajor"), 3));
		Do("tilt 0 0 0");
		Assert.True(Until(() => Model.raceStarted, 7));
		Do("wait 0.5");
		Assert.Equal(1, Math.Abs(Truck.steer));
		Assert.NotNull(Go("StartArea"));
		Do("wait 2");
		Assert.Equal(0, Truck.steer);
		Assert.Null(Go("StartArea"));
	}

	[Fact]
	public void Driving_TruckTypeSettingsModelUprightClampCameraAndShadow()
	{
		Race(truck: LevelModel.TruckTypes.WHEEL_3);
		Assert.Equal((18f, 9f, 10f, 36f), (Truck.topSpeed, Truck.topSpeedReduced, Truck.maximumTurn, Truck.minimumTurn));
		Assert.Null(Go("truck4"));
		Assert.NotNull(Go("truck3"));
		Do("touch 1", "tilt 0 -0.25 0", "wait 2");
		Assert.InRange(Speed, 17.5f, 18f);
		Assert.InRange(Player.transform.position.z, 20, 35);
		Assert.InRange(Player.transform.eulerAngles.y, 20, 45);
		Player.transform.rotation = Quaternion.Euler(0, 30, 70);
		Do("wait 0.1");
		Assert.Equal(40, Player.transform.eulerAngles.z, 1);
		Vector3 truck = Player.transform.position, cam = Camera.main.transform.position, shadow = Go("BlobShadow").transform.position;
		Assert.InRange(Vector3.Distance(new Vector3(cam.x, 0, cam.z), new Vector3(truck.x, 0, truck.z)), 9, 11);
		Assert.True(Vector3.Dot(truck - cam, Player.transform.forward) > 8);
		Assert.Equal(5, cam.y, 0);
		Assert.Equal((truck.x, 0.05f, truck.z), (shadow.x, shadow.y, shadow.z));
	}

	[Fact]
	public void Laps_CountAtTheFinishThenVictoryAndTheScoreScreen()
	{
		Race();
		Laps(1, 3);
		Assert.Equal((1, 1), (Model.currentLap, Model.playerPosition));
		Assert.Equal("2/3", Text("Laps"));
		Assert.True(Hit("/TRACK_2/Lap/1"));
		Laps(2, 3);
		Assert.True(Hit("/TRACK_2/Finish"));
		Assert.True(Shown("POPUP_VictorySprite"));
		Assert.Null(Panel);
		Assert.Equal("Lap_One", Go("Waypoints").GetComponent<AudioSource>().lastOneShot.name);
		float total = Model.totalTime;
		Do("wait 1");
		Assert.Equal(total, Model.totalTime);
		Do("wait 2.1");
		Assert.Equal("Application", Application.loadedLevelName);
		Assert.Equal("09 GUI Score", Panel);
		Assert.Equal(StringUtils.ConvertToRaceTime(total), Text(Go("TotalTime", "Value")));
		Assert.Equal(StringUtils.ConvertToRaceTime(Model.bestLapTime), Text(Go("BestLap", "Value")));
	}

	[Fact]
	public void Laps_ArmedOnlyPastTheLastWaypointAndTheBestLapIsTheFastest()
	{
		Race();
		// Back over the finish line before a lap is driven, and over it twice after one: one lap.
		Glide(0, -20, 1);
		Glide(-20, 10, 1);
		Assert.Equal(0, Model.currentLap);
		Glide(10, 370, 2);
		Glide(370, 345, 1);
		Glide(345, 370, 1);
		Assert.Equal(1, Model.currentLap);
		float first = Model.bestLapTime;
		Glide(10, 360, 5);
		float second = Model.bestLapTime;
		Assert.True(second < first);
		Glide(0, 360, 2);
		Assert.True(Model.hasCompletedGame);
		Assert.Equal(second, Model.bestLapTime);
		Assert.Equal(StringUtils.ConvertToRaceTime(second), Text("BestLap"));
	}

	[Fact]
	public void WrongWay_ShownAfterTimeToWrongWayBackwardsOffOnTheWayOnAndNotInABlockedStretch()
	{
		Race();
		// Past a mini-game's start blocker the warning is off: backing up shows nothing.
		Glide(0, 50);
		Glide(50, 40, 0.07f);
		Assert.False(Shown("POPUP_WrongWay"));
		// Out of its end blocker it is on again: 2 s of backing up shows it, not before.
		Glide(40, 100);
		Glide(100, 96.4f, 0.04f);
		Assert.False(Shown("POPUP_WrongWay"));
		Assert.True(Until(() => { Place(Player.transform.eulerAngles.y - 0.04f); return Shown("POPUP_WrongWay"); }, 0.3f));
		Glide(96, 97, 0.5f);
		Assert.False(Shown("POPUP_WrongWay"));
		// Forward on to the last waypoint, the progress of the lap only grows and stays within it.
		WaypointHandler waypoints = Go("Waypoints").GetComponent<WaypointHandler>();
		float progress = 0;
		for (float d = 100; d <= 325; d += 3)
		{
			Place(d);
			Engine.Frame();
			Assert.InRange(waypoints.getTravelledPercent(), progress, 1);
			progress = waypoints.getTravelledPercent();
		}
	}

	[Fact]
	public void Hud_PauseHowToResumeAndExit()
	{
		Race();
		Do("touch 1", "wait 1");
		Assert.Equal(StringUtils.ConvertToRaceTime(Model.totalTime), Text("TotalTime"));
		Assert.NotEqual("00:00:00", Text("TotalTime"));
		Do("tap Pause", "panel Pause");
		Assert.Equal(("Pause", true, 0f), (Panel, Model.isPaused, Time.timeScale));
		float time = Model.totalTime;
		Vector3 at = Player.transform.position;
		Do("wait 1");
		Assert.Equal((time, at), (Model.totalTime, Player.transform.position));
		Do("tap HowToPlay");
		Assert.Equal("HowTo", Panel);
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		Do("tap HowToPlay");
		Assert.Equal("HowTo_WEB", Panel);
		Application.platform = RuntimePlatform.Android;
		Do("tap UnPause", "panel RaceHUD", "wait 0.5");
		Assert.Equal((false, 1f), (Model.isPaused, Time.timeScale));
		Assert.True(Model.totalTime > time + 0.4f);
		Do("tap Exit");
		Assert.True(Hit("/TRACK_2/MenuAbort"));
		Assert.Equal((true, false), (Model.isSavingGhost, Model.hasCompletedGame));
		Assert.Equal("Application", Application.loadedLevelName);
		Assert.Equal("01 GUI Start", Panel);
		// The next race's HUD starts from zero, not from the race left.
		Do("panel 07 GUI Loading");
		Assert.True(Until(() => Application.loadedLevelName == "Game_t2", 1));
		Engine.Frame();
		Assert.Equal(("00:00:00", "00:00:00", "0 EUR", "1/3"), (Text(Go("RaceHUD", "TotalTime")), Text(Go("RaceHUD", "BestLap")), Text(Go("RaceHUD", "CostOfCrash")), Text(Go("RaceHUD", "Laps"))));
		// With the race on and the total time still at its start value, the best lap shows the best lap.
		Model.raceStarted = true;
		Model.bestLapTime = 18.54f;
		Engine.Frame();
		Assert.Equal(StringUtils.ConvertToRaceTime(18.54f), Text(Go("RaceHUD", "BestLap")));
	}

	[Fact]
	public void Zones_BoostWithCameraEffectSlowZoneOilSoundZoneAndCrash()
	{
		Race();
		Do("touch 1", "tilt 0 -0.25 0");
		// The boost at 115 degrees: a push over top speed and the camera's wide view, then back to normal.
		Place(105, 20);
		float fov = 60;
		Assert.True(Until(() => Speed > 24, 1));
		Assert.Equal("Speedup", Go("SpeedBoost").GetComponent<AudioSource>().lastOneShot.name);
		Do("wait 0.5");
		Assert.Equal(90, Camera.main.fieldOfView);
		Assert.True(Until(() => (fov = Math.Max(fov, Camera.main.fieldOfView)) > 85, 2));
		Do("wait 3.5");
		Assert.Equal(60, Camera.main.fieldOfView);
		Assert.Equal(20, Speed, 2);
		// Inside the sound zone (135) the engine fades in, after it out.
		AudioSource engine = Player.GetComponents<AudioSource>().First(a => a.loop);
		Place(128, 20);
		Assert.True(Until(() => engine.isPlaying && engine.volume == SoundLevels.Truck, 1.5f));
		Assert.True(Until(() => !engine.isPlaying && engine.volume == 0, 2.5f));
		// The slow zone (285) holds the truck to its reduced speed until it is out.
		Place(275, 20);
		Assert.True(Until(() => Speed <= 10, 1.5f));
		Assert.True(Until(() => Speed > 15, 3));
		// The oil stain (320) splashes the camera while its animation plays.
		Renderer oil = Go("OilStainCamera").GetComponent<Renderer>();
		Assert.False(oil.enabled);
		Place(312, 20);
		Assert.True(Until(() => oil.enabled, 1));
		Assert.True(Until(() => !oil.enabled, 1.6f));
		// A crash into a crate sounds; the crash source is the truck's first one.
		AudioSource crash = Player.GetComponents<AudioSource>()[0];
		Assert.Null(crash.lastOneShot);
		GameObject crate = new GameObject("Crate");
		crate.transform.position = At(250);
		crate.AddComponent<BoxCollider>().size = new Vector3(4, 3, 4);
		Place(244, 15);
		Assert.True(Until(() => crash.lastOneShot != null, 1));
		Assert.Equal("Crash", crash.lastOneShot.name);
		Assert.InRange(crash.lastOneShotVolume, 0.5f, 1);
	}

	[Fact]
	public void Speedometer_OfTheTruckTypeShownAtTheStartHiddenInItsZone()
	{
		Race(start: false);
		Assert.Null(Go("Speedmeter_WHEEL_3"));
		GameObject meter = Go("Speedmeter_WHEEL_4");
		Do("wait 1");
		Assert.False(meter.GetComponent<Renderer>().enabled);
		Assert.Equal(-5, meter.transform.position.y);
		Do("wait 5.2");
		Assert.True(meter.GetComponent<Renderer>().enabled);
		Assert.Equal(0, meter.transform.position.y, 2);
		Assert.Equal(0, meter.GetComponent<PackedSprite>().Frame);
		Do("touch 1", "tilt 0 -0.25 0", "wait 0.4");
		Assert.Equal((int)Math.Round(Speed / 20 * 25), meter.GetComponent<PackedSprite>().Frame);
		// Through the speedometer zone (160) it slides down, and back up after.
		Place(150, 20);
		Assert.True(Until(() => meter.transform.position.y < -4.9f, 2));
		Assert.True(Until(() => meter.transform.position.y > -0.01f, 2.5f));
		Assert.Equal(25, meter.GetComponent<PackedSprite>().Frame);
	}

	[Fact]
	public void DropContainer_TheCargoAnimationEventDropsTheLoad()
	{
		Race();
		// Seed 1 rolls both the container's use and the drop (4 in 5 each).
		Random.seed = 1;
		Glide(160, 190, 1);
		Assert.True(Go("DropContainer").GetComponent<Animation>().isPlaying);
		Do("wait 1.2");
		GameObject[] items = Engine.AllObjects.Where(g => g.name.StartsWith("Drop") && g.name.EndsWith("(Clone)")).ToArray();
		Assert.Equal(5, items.Length);
		Vector3 holder = Go("DropHolder").transform.position;
		Assert.All(items, i => Assert.InRange(i.transform.position.y - holder.y, -6, 6));
	}

	[Fact]
	public void Checkpoints_PassingTheFirstIsReported()
	{
		Race();
		Glide(0, 85, 2);
		Assert.DoesNotContain("REACHED CHECKPOINT", log.ToString());
		// Each lap reports 1, 2, 3 in order; checkpoint 3 reached before 2 reports nothing.
		Glide(85, 115, 2);
		Glide(290, 320, 2);
		Glide(115, 360, 2);
		Glide(0, 360, 2);
		string[] reached = log.ToString().Split('\n').Where(l => l.StartsWith("REACHED CHECKPOINT")).Select(l => l.Trim()).ToArray();
		Assert.Equal(new[] { "1/3", "2/3", "3/3", "1/3", "2/3", "3/3" }.Select(c => "REACHED CHECKPOINT " + c), reached);
	}

	[Fact]
	public void MiniGames_OnlyTheNextPlateInSasOrderStartsItsGame()
	{
		Race(games: true);
		// The drop-off (SAS 3) and the pick-up's end plate are passed before the pick-up: nothing.
		Glide(70, 95, 1);
		Glide(195, 225, 1);
		Assert.False(Shown("MiniGame4"));
		Assert.Equal(2, Model.SASCounter);
		Assert.True(Player.GetComponent<TruckFall>().IsEnabled);
		Glide(15, 40, 1);
		Assert.True(Shown("MiniGame3"));
		Assert.True(Shown("Cargo_Teddy"));
		Assert.False(Player.GetComponent<TruckFall>().IsEnabled);
		Assert.False(Hit("/Minigame/4"));
	}

	[Fact]
	public void Track_FromTheSceneName_OnTrack2TheCountdownCountsTheStartGameDone()
	{
		Race("Game_t2", start: false);
		Model.trackType = LevelModel.TrackTypes.TRACK_1;
		Vector3 at = Player.transform.position;
		// Throttle and steer wait for the race to start.
		Do("touch 1", "tilt 0 -0.25 0", "wait 3.1");
		Assert.Equal("1", Text("Countdown"));
		Assert.Equal((0f, at), (Speed, Player.transform.position));
		Do("wait 2.1");
		Assert.True(Model.raceStarted);
		Assert.True(Speed > 0);
		Assert.Equal(2, Model.SASCounter);
		Assert.Null(Go("StartArea"));
		Assert.False(Hit("/Minigame/1"));
		Assert.Contains("ghost_2", log.ToString());
	}

	// Plays the truck-fall game: a hard turn (tilt) at speed until it starts, then the balance tilts.
	void TruckFallGame(string turn, params string[] balance)
	{
		Do("touch 1", "tilt 0 " + turn + " 0");
		Assert.True(Until(() => Player.GetComponent<Rigidbody>().isKinematic, 6));
		Assert.True(Model.playingMiniGame);
		Assert.Equal("Tipping!", Text(Go("FEEDBACK", "Header")));
		Assert.True(Until(() => Panel == "Game2", 4));
		Assert.True(Shown("Background4") && !Shown("Background3"));
		Do(balance);
		Assert.True(Until(() => !Player.GetComponent<Rigidbody>().isKinematic, 12));
		Assert.False(Model.playingMiniGame);
	}

	[Fact]
	public void TruckFall_MajorFailAndFailTipTheTruckOverFlipBackSuccessDrivesOn()
	{
		Race();
		Rigidbody body = Player.GetComponent<Rigidbody>();
		TruckFall fall = Player.GetComponent<TruckFall>();
		MeshRenderer paint = Go("truck4", "truck2:Body").GetComponent<MeshRenderer>();
		Material fail = Player.GetComponent<TruckTexturesSwap>().failMaterial_4, own = paint.material;
		// Held tipping (a right turn): a major fail; the truck falls to the left.
		TruckFallGame("-0.5");
		Assert.True(Hit("/TRACK_2/Minigame/2/FailMajor"));
		Assert.Equal(1, Model.timesFallOver);
		Assert.False(Player.GetComponent<ForceUp>().enabled);
		Assert.Equal((RigidbodyConstraints.None, fall.leftSide.localPosition), (body.constraints, body.centerOfMass));
		Assert.Same(fail, paint.material);
		Do("touch 0", "tilt 0 0 0", "tap FlipTruck");
		Assert.True(Player.GetComponent<ForceUp>().enabled);
		Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ, body.constraints);
		Assert.Same(own, paint.material);
		Assert.InRange(Vector3.Distance(Go("Waypoints").GetComponent<WaypointHandler>().getCurrentWaypoint().position, Player.transform.position), 0, 1);
		// Time up out of balance after a left turn: a fail; the truck falls to the right.
		TruckFallGame("0.5", "tilt 0 0 0");
		Assert.True(Hit("/TRACK_2/Minigame/2/FailNormal"));
		Assert.Equal(2, Model.timesFallOver);
		Assert.Equal(fall.rightSide.localPosition, body.centerOfMass);
		Do("touch 0", "tap FlipTruck");
		// Balanced: the truck drives on at the speed it had.
		TruckFallGame("-0.5", "tilt 0 0.75 0", "wait 1", "tilt 0 0 0");
		Assert.True(Hit("/TRACK_2/Minigame/2/Success"));
		Assert.Equal(2, Model.timesFallOver);
		Assert.Equal(20, Speed, 1);
		Assert.True(Player.GetComponent<ForceUp>().enabled);
	}

	[Fact]
	public void MiniGames_PickUpWinsTheCargoDropOffFailCostsTheCrash()
	{
		Race(games: true);
		WaypointHandler waypoints = Go("Waypoints").GetComponent<WaypointHandler>();
		Do("touch 1", "tilt 0 -0.25 0", "wait 2", "tilt 0 0 0");
		// The pick-up plate takes the truck: intro text, its wall up, the cargo there.
		Assert.True(Until(() => Panel == "Game3", 4));
		Assert.True(Hit("/TRACK_2/Minigame/3"));
		Assert.True(Solid(Go("MiniGame3", "WallIn")));
		Do("tilt 0 0.75 0", "wait 1", "tilt 0 0 0");
		Assert.True(Until(() => Hit("/TRACK_2/Minigame/3/Success"), 2));
		Assert.Equal("Loaded!", Text(Go("FEEDBACK", "Header")));
		Assert.True(Solid(Go("MiniGame3", "WallSuccess")) && !Solid(Go("MiniGame3", "WallFail")));
		Assert.True(Until(() => Truck.hasFunnyCargo(), 3));
		Assert.False(waypoints.isWaypointDeactivated);
		// Led out on the success path, on past the end plate, then to the drop-off.
		Do("tilt 0 -0.25 0");
		Assert.True(Until(() => Model.SASCounter == 3, 8));
		Assert.Null(Go("MiniGame3"));
		Place(200, 20);
		Assert.True(Until(() => Model.playingMiniGame, 4));
		Do("tilt 0 0 0");
		Assert.True(Until(() => Hit("/TRACK_2/Minigame/4/FailNormal"), 12));
		Assert.False(Truck.hasFunnyCargo());
		Assert.Equal("Crash!", Text(Go("FEEDBACK", "Header")));
		Assert.True(Solid(Go("MiniGame4", "WallFail")) && !Solid(Go("MiniGame4", "WallSuccess")));
		Assert.True(waypoints.isWaypointDeactivated);
		Assert.Equal(0, Model.costOfCrash);
		Assert.True(Until(() => Model.costOfCrash == 10000, 8));
		Assert.Equal(("10 000 EUR", "Cost of the crash"), (Text(Go("CostOfCrash", "Cost")), Text(Go("CostOfCrash", "Footer"))));
		Do("wait 0.1");
		Assert.Equal("10 000 EUR", Text(Go("RaceHUD", "CostOfCrash")));
		// Led back before the plate: driving into it again ends the game.
		Do("touch 1", "tilt 0 -0.25 0");
		Assert.True(Until(() => Model.SASCounter == 4, 6));
		Assert.False(waypoints.isWaypointDeactivated);
		Assert.Equal(10000, Model.costOfCrash);
	}

	[Fact]
	public void Ghost_RecordedKeptOnlyForABetterTimeReplayedAndFadedInItsZone()
	{
		string file = Path.Combine(dataPath, "ghost_2");
		Race(truck: LevelModel.TruckTypes.WHEEL_3);
		Laps(3, 3);
		Do("wait 3.1");
		Assert.False(File.Exists(Path.Combine(dataPath, "ghost_1")));
		string saved = File.ReadAllText(file);
		int best = PlayerPrefs.GetInt("BestGhostScore_2", 0);
		Assert.Equal(TimeConverter.FloatToTimeInt(Model.totalTime), best);
		Assert.Equal("WHEEL_3", PlayerPrefs.GetString("BestGhostScore_2_TRUCK"));

		// A slower race in the 4-wheel truck: the 3-wheel ghost replays the best run, fading in its zone (340).
		Race();
		Assert.Null(Go("ghost4"));
		Animation fade = Go("ghost3").GetComponent<Animation>();
		Do("wait 0.8");
		Assert.InRange(Vector3.Distance(Go("Ghost").transform.position, At(120)), 0, 6);
		Assert.True(Until(() => fade.IsPlaying("ghost_fade_out"), 1.5f));
		Assert.True(Until(() => fade.IsPlaying("ghost_fade_in"), 0.5f));
		Laps(3, 2);
		Do("wait 3.1");
		Assert.Equal((best, "WHEEL_3", saved), (PlayerPrefs.GetInt("BestGhostScore_2", 0), PlayerPrefs.GetString("BestGhostScore_2_TRUCK"), File.ReadAllText(file)));

		// A faster one is kept.
		Race();
		Laps(3, 4);
		// A new recording on the same recorder takes its keyframes from its own start.
		GhostRecorder recorder = Go("GhostManager").GetComponent<GhostRecorder>();
		recorder.StartRecording();
		Do("wait 0.5");
		recorder.StopRecording();
		Assert.NotEmpty((System.Collections.ArrayList)((System.Collections.ArrayList)MiniJSON.jsonDecode(recorder.SerializedData))[0]);
		Do("wait 3.1");
		Assert.True(PlayerPrefs.GetInt("BestGhostScore_2", 0) < best);
		Assert.Equal("WHEEL_4", PlayerPrefs.GetString("BestGhostScore_2_TRUCK"));
		Assert.NotEqual(saved, File.ReadAllText(file));
	}
}
