// The start: builds the race scenes "Game_t1" / "Game_t2" in code (a round track; blank art).
using UnityEngine;

public static partial class Scenes
{
	// The track is a circle of radius R, driven clockwise from the start at the origin (facing +z):
	// at top speed a steady steer of 0.5 (tilt y -0.25) follows it.
	const float R = 57.3f;

	/// <summary>
	/// Shared state set by Race and read by Balance and PlateGame: Race must set hudManager,
	/// mainCamera, timeLeft and player before its first Balance call, which it does.
	/// </summary>
	static UIPanelManager hudManager;
	static Camera mainCamera;
	static GameObject player;
	/// <summary>
	/// Indexed by mini-game number 1..4 and filled by Race; slot 0 stays null.
	/// </summary>
	static readonly SpriteText[] timeLeft = new SpriteText[5];

	/// <summary>
	/// A point on a circle of radius r centred at (R, 0, 0); with r = R, 0° is the origin, 90° is
	/// (57.3, 0, 57.3) and 180° is (114.6, 0, 0). A smaller r lies inside the track, a larger one
	/// outside.
	/// </summary>
	static Vector3 At(float deg, float r = R)
	{
		double a = deg * System.Math.PI / 180;
		return new Vector3(R - r * (float)System.Math.Cos(a), 0, r * (float)System.Math.Sin(a));
	}

	// Placed on the track at that angle, facing along it.
	static GameObject Put(GameObject go, float deg, float r = R)
	{
		go.transform.position = At(deg, r);
		// The direction of travel at angle a is (sin a, cos a), which is exactly a yaw of a
		// degrees: 0° faces +z, 90° faces +x.
		go.transform.rotation = Quaternion.Euler(0, deg, 0);
		return go;
	}

	/// <summary>
	/// Trigger boxes mark zones the truck drives through; non-trigger boxes are solid bodies.
	/// </summary>
	static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger)
	{
		BoxCollider b = Add<BoxCollider>(go);
		b.size = new Vector3(x, y, z);
		b.isTrigger = trigger;
		return b;
	}

	// A trigger zone across the track.
	static GameObject Zone(string name, float deg, GameObject parent = null)
	{
		// Because Put turns local z along the track, the zone is 20 wide across the track, 6 high
		// and 8 long along it.
		GameObject go = Put(Obj(name, parent), deg);
		Box(go, 20, 6, 8, true);
		return go;
	}

	/// <summary>
	/// Arguments come in (angle, radius) pairs named name0, name1 and so on; integer division drops
	/// an unpaired last value. Nodes(g, "Reach", 54, R, 58, R) gives Reach0 at 54° and Reach1 at
	/// 58°.
	/// </summary>
	static Transform[] Nodes(GameObject parent, string name, params float[] degAndRadius)
	{
		Transform[] t = new Transform[degAndRadius.Length / 2];
		for (int i = 0; i < t.Length; i++)
			t[i] = Put(Obj(name + i, parent), degAndRadius[2 * i], degAndRadius[2 * i + 1]).transform;
		return t;
	}

	/// <summary>
	/// Finds a public field by name, for components added by type name whose class isn't referenced
	/// here; the value's runtime type has to match the field's, and an unknown name leaves GetField
	/// returning null, so the call throws.
	/// </summary>
	static void Set(Component c, string field, object value) => c.GetType().GetField(field).SetValue(c, value);

	/// <summary>
	/// The two trucks differ only in top speed, reduced speed and high-speed turn; acceleration,
	/// reverse, braking and low-speed turn are shared.
	/// </summary>
	static TruckSetup.TruckSetupC Setup(float speed, float reduced, int turn) => new TruckSetup.TruckSetupC
	{
		maxSpeed = speed, maxSpeedReduced = reduced, accelerationMultiplyer = 30, accelerationMultiplyerReverse = 10,
		breakMultiplyer = 40, maxTurnHighspeed = turn, maxTurnLowspeed = 10
	};

	// The balance game of mini-game `index` on `go`: info texts, control, UI (panel `index`), camera.
	static void Balance(GameObject go, int index, Transform device, float angle = 15)
	{
		// The info texts wait 0.5 s and then show for 2 s at both the start and the end of the
		// game.
		MiniGameHUDInfo info = Add<MiniGameHUDInfo>(go);
		info.gameIndex = index;
		info.ShowDelayStart = info.ShowDelayEnd = 0.5f;
		info.ShowTimeStart = info.ShowTimeEnd = 2;
		BalanceGameControl control = Add<BalanceGameControl>(go);
		control.minigameHUD = info;
		control.angle = angle;
		control.timeHowLongToPlay = 6;
		// The UI shows panel `index` of hudManager and turns `device` to show the balance.
		BalanceGameUI ui = Add<BalanceGameUI>(go);
		ui.gameIndex = index;
		ui.manager = hudManager;
		ui.rotationDeviceRoot = device;
		ui.timeLeftText = timeLeft[index];
		// The follower is given a camera name, and an object with exactly that name is made here,
		// kept 8 above and 10 behind the player.
		MiniGameCameraFollower cam = Add<MiniGameCameraFollower>(go);
		cam.gameCamera = mainCamera;
		cam.minigameCameraName = "MinigameCamera" + index;
		PositionConstraint pc = Add<PositionConstraint>(Obj(cam.minigameCameraName));
		pc.targetRoot = player.transform;
		pc.offset = new Vector3(0, 8, -10);
	}

	static void Race()
	{
		GameObject prefabs = Obj("Prefabs");
		// Templates hang under a parent at y = -100, below the track.
		prefabs.transform.position = new Vector3(0, -100, 0);
		GameObject explosion = Obj("Explosion", prefabs), win = Obj("WinEffect", prefabs);
		GameObject cargoPrefab = Obj("FunnyCargo:Cargo_Box", prefabs, typeof(MeshRenderer));
		GameObject dropBox = Obj("DropBox", prefabs), dropBarrel = Obj("DropBarrel", prefabs);

		foreach (string n in new[] { "POPUP_VictorySprite", "POPUP_WrongWay" })
			Add<SpriteText>(Obj(n, null, typeof(Sprite))).Text = n == "POPUP_WrongWay" ? "WRONG WAY" : "VICTORY";
		GameObject feedback = Obj("FEEDBACK");
		foreach (string n in new[] { "Header", "Body" })
			Obj(n, feedback, typeof(SpriteText), typeof(MeshRenderer), typeof(RendererStateHandler));
		GameObject costUi = Obj("CostOfCrash");
		MiniGameCostOfCrashUI cost = Add<MiniGameCostOfCrashUI>(costUi);
		cost.showTime = 3;
		cost.costText = Text(costUi, "Cost", "");
		cost.footerText = Text(costUi, "Footer", "");
		cost.costText.gameObject.AddComponent<MeshRenderer>();
		cost.footerText.gameObject.AddComponent<MeshRenderer>();
		// The countdown display needs its SpriteText on the same object, because CountdownHUD2
		// fetches it from there.
		GameObject countdownHud = Obj("Countdown", null, typeof(SpriteText), typeof(CountdownHUD2));

		GameObject camGo = Obj("Main Camera");
		camGo.tag = "MainCamera";
		camGo.transform.position = new Vector3(0, 5, -10);
		mainCamera = Add<Camera>(camGo);
		CameraFollow follow = Add<CameraFollow>(camGo);
		// The oil splash overlay is a child of the camera, so it moves with the view.
		GameObject oil = Obj("OilStainCamera", camGo, typeof(MeshRenderer));
		Anim(oil, Clip("oil_splash", 1.5f));
		Add<OilStainCamera>(oil);

		// The HUD: race panel (index 0), one panel a mini-game, pause and how-to.
		GameObject hudGo = Obj("HUD");
		HUD hud = Add<HUD>(hudGo);
		PausHUD pause = Add<PausHUD>(hudGo);
		// HUD, PausHUD and the panel manager share one object, and the pause script is handed the
		// same manager as the mini-games.
		hudManager = pause.panelManager = Add<UIPanelManager>(hudGo);
		// Panel indices: 0 race, 1–4 the mini-games, 10 pause, 11 touch how-to, 12 keyboard
		// how-to; the race panel is the manager's initial panel.
		GameObject racePanel = Panel(hudGo, "RaceHUD", 0);
		hudManager.initialPanel = racePanel.GetComponent<UIPanel>();
		hud.totalTime = Text(racePanel, "TotalTime", "");
		hud.bestLapTime = Text(racePanel, "BestLap", "");
		hud.costOfCrash = Text(racePanel, "CostOfCrash", "");
		hud.numOfLaps = Text(racePanel, "Laps", "");
		GameObject[] games = new GameObject[5];
		// games[i] is panel i and holds timeLeft[i]; games[0] and timeLeft[0] stay unused.
		for (int i = 1; i <= 4; i++)
			timeLeft[i] = Text(games[i] = Panel(hudGo, "Game" + i, i), "TimeLeft", "");
		Text(Panel(hudGo, "Pause", 10), "Text", "PAUSE");
		Text(Panel(hudGo, "HowTo", 11), "Text", "Touch the screen to drive, tilt to steer.");
		Text(Panel(hudGo, "HowTo_WEB", 12), "Text", "Arrow keys: drive and steer.");

		// The player's truck, with the truck-fall balance game (mini-game 2).
		player = Obj("Player");
		player.tag = "Player";
		Rigidbody rb = Add<Rigidbody>(player);
		// Only yaw is free, so physics cannot tip the truck over.
		rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		Box(player, 2.5f, 3, 6, false);
		GameObject model = Obj("Truck", player);
		// These fork clips are shared by both truck models and, through forkClips, by the plate
		// games.
		AnimationClip intro = Clip("fork_up", 1), success = Clip("fork_success", 1), fail = Clip("fork_fail", 1), totalFail = Clip("fork_total_fail", 1.5f);
		Animation[] forks = new Animation[2];
		GameObject[] models = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			models[i] = Obj(i == 0 ? "truck3" : "truck4", model);
			Add<MeshRenderer>(Obj("truck2:Body", models[i])).material = new Material();
			Add<MeshRenderer>(Obj("new_truck_driver_mesh", models[i])).material = new Material();
			// Anim makes the first clip, fork_up, each fork's default; idle comes last.
			forks[i] = Anim(Obj("Fork", models[i]), intro, success, fail, totalFail, Clip("idle", 1));
		}
		Truck truck = Add<Truck>(player);
		truck.truckGO = model.transform;
		TruckSetup setup = Add<TruckSetup>(player);
		// Values in Setup order: truck4 has top speed 20, reduced speed 10 and high-speed turn 40.
		setup.truck3 = Setup(18, 9, 36);
		setup.truck4 = Setup(20, 10, 40);
		TruckInit init = Add<TruckInit>(player);
		init.truck3 = models[0];
		init.truck4 = models[1];
		init.hideList = new GameObject[0];
		Add<ForceUp>(player);
		Add<TruckDriveToWaypoint>(player).targetBody = player;
		Add<SoundController>(player);
		Add<CrashController>(player);
		TruckTexturesSwap swap = Add<TruckTexturesSwap>(player);
		swap.failMaterial_3 = swap.failMaterial_4 = new Material();
		swap.ignoreNames = new[] { "Fork" };
		// The side markers sit 1.5 to the left and right of the truck's centre.
		TruckFall fall = Add<TruckFall>(player);
		fall.truck = truck;
		fall.rightSide = Obj("RightSide", player).transform;
		fall.rightSide.localPosition = new Vector3(1.5f, 0, 0);
		fall.leftSide = Obj("LeftSide", player).transform;
		fall.leftSide.localPosition = new Vector3(-1.5f, 0, 0);
		fall.timeUntilFlipEnable = 3;
		fall.turnSpeedThreshold = 0.7f;
		fall.truckSpeedThreshold = 12;
		fall.steerTimeUntilFlip = 1.5f;
		// Balance adds mini-game 2 to the player, turning the player itself; its BalanceGameUI is
		// then fetched to fill the 3- and 4-wheel parts inside panel Game2.
		Balance(player, 2, player.transform);
		BalanceGameUI fallUi = player.GetComponent<BalanceGameUI>();
		fallUi.background_3wheel = Obj("Background3", games[2]);
		fallUi.background_4wheel = Obj("Background4", games[2]);
		fallUi.rotationDevice_3wheel = Obj("Device3", games[2]);
		fallUi.rotationDevice_4wheel = Obj("Device4", games[2]);
		fallUi.descriptionText_3wheel = Text(games[2], "Description3", "Lean the other way!").gameObject;
		fallUi.descriptionText_4wheel = Text(games[2], "Description4", "Lean the other way!").gameObject;
		follow.target = player.transform;
		Add<BlobShadowConstraint>(Obj("BlobShadow")).offset = new Vector3(0, 0.05f, 0);

		// The track: waypoints wp0..wp11 round the circle, the finish line at the start.
		GameObject wps = Obj("Waypoints");
		WaypointHandler wh = Add<WaypointHandler>(wps);
		wh.connectedToPlayer = true;
		wh.target = player.transform;
		wh.registerDistance = 14;
		wh.timeToWrongWay = 2;
		wh.enemyHandlers = new WaypointHandler[0];
		Add<Finishline>(wps).truck = truck;
		Add<GUIWrongWay>(wps);
		// Waypoints sit at 15 + 30·i degrees, from 15° to 345°; for example wp3 is at 105°.
		for (int i = 0; i < 12; i++)
			Add<GizmoWaypoint>(Put(Obj("wp" + i, wps), 15 + 30 * i));
		GameObject finish = Put(Obj("FinishLine"), 0);
		// The finish box is only 4 deep along the track, against 8 for a zone.
		Box(finish, 20, 6, 4, true);
		Add<FinishlineTrigger>(finish).waypointHandler = wps.transform;
		Add<ResetTruck>(player).myWaypoints = wh;

		// The start area: countdown and the start mini-game (1), removed when it is over.
		GameObject area = Obj("StartArea");
		// Neither the area nor the player is moved, so both stay at the origin, where the track
		// starts.
		GameObject startGame = Obj("StartGame", area);
		Box(startGame, 10, 6, 12, true);
		Countdown countdown = Add<Countdown>(startGame);
		countdown.CountdownGameObject = countdownHud.transform;
		countdown.timeDelayBeforeStart = 1;
		countdown.lightsGreen = Obj("LightsGreen", area, typeof(MeshRenderer));
		countdown.lightsRed = Obj("LightsRed", area, typeof(MeshRenderer));
		MiniGameTriggerStartGame sg = Add<MiniGameTriggerStartGame>(startGame);
		sg.SASIndex = 1;
		sg.timeUntilStart = 0.5f;
		sg.timeGameStart = 1;
		sg.timeWrongSteer = 2;
		Balance(startGame, 1, Obj("Lever", area).transform);

		// The pick-up (SAS 2, game 3) and the drop-off (SAS 3, game 4).
		AnimationClip[] forkClips = { intro, success, fail, totalFail };
		// Each plate game spans deg − 20 to deg + 40: 30°–90° for the pick-up and 210°–270° for
		// the drop-off, clear of each other and of every zone and checkpoint below.
		PlateGame(2, 3, 50, false, wh, cost, forks, forkClips, explosion, win, cargoPrefab);
		PlateGame(3, 4, 230, true, wh, cost, forks, forkClips, explosion, win, cargoPrefab);

		// The zones.
		// (internal classes of the game: added by name, their fields set as a scene would)
		Set(Zone("SpeedBoost", 115).AddComponent("SpeedBoost"), "SpeedImpulse", 6f);
		Add<SoundToggler>(Zone("SoundZone", 135));
		Add<SpeedmeterTrigger>(Zone("SpeedmeterZone", 160));
		Add<SpeedReduction>(Zone("SpeedReduction", 285));
		Zone("OilStain", 320).AddComponent("OilStain");
		Add<GhostFadeTrigger>(Zone("GhostFade", 340));
		Add<CheckpointHandler>(Obj("CheckpointHandler"));
		// Checkpoints at 100°, 195° and 305° get indices 1 to 3.
		float[] checkpoints = { 100, 195, 305 };
		for (int i = 0; i < 3; i++)
			Add<Checkpoint>(Zone("Checkpoint" + (i + 1), checkpoints[i])).index = i + 1;

		// The drop container's zone: the truck triggers it; its cargo animation's event drops the load.
		GameObject dc = Zone("DropContainer", 175);
		DropContainer drop = Add<DropContainer>(dc);
		drop.numOfItemsToDrop = 5;
		// The holder sits 6 above the zone's centre.
		drop.dropHolder = Obj("DropHolder", dc);
		drop.dropHolder.transform.localPosition = new Vector3(0, 6, 0);
		AnimationClip dropClip = Clip("cargo_drop", 1);
		// The event fires at 0.8 s of the 1 s clip and calls DropCargo; Anim makes this clip the
		// default one.
		dropClip.AddEvent(new AnimationEvent { time = 0.8f, functionName = "DropCargo" });
		drop.cargoAnimation = Anim(dc, dropClip);
		drop.dropType1 = dropBox;
		drop.dropType2 = dropBarrel;

		foreach (LevelModel.TruckTypes t in new[] { LevelModel.TruckTypes.WHEEL_3, LevelModel.TruckTypes.WHEEL_4 })
			Add<Speedmeter>(Obj("Speedmeter_" + t, null, typeof(PackedSprite), typeof(MeshRenderer))).truckType = t;

		// The ghost: recorder and playback, and the ghost truck (both models; the last best run's type stays).
		GameObject ghost = Obj("Ghost");
		// The ghost starts off the track, at (-15, 0, -30).
		ghost.transform.position = new Vector3(-15, 0, -30);
		AnimationClip fadeIn = Clip("ghost_fade_in", 0.5f), fadeOut = Clip("ghost_fade_out", 0.5f);
		GhostTruckInitialize gi = Add<GhostTruckInitialize>(ghost);
		gi.truck3 = Obj("ghost3", ghost, typeof(MeshRenderer));
		gi.truck3Anim = Anim(gi.truck3, fadeIn, fadeOut);
		gi.truck4 = Obj("ghost4", ghost, typeof(MeshRenderer));
		gi.truck4Anim = Anim(gi.truck4, fadeIn, fadeOut);
		GhostFader fader = Add<GhostFader>(ghost);
		fader.fadeInClip = fadeIn;
		fader.fadeOutClip = fadeOut;
		// The replay Animation on the ghost object is the one the playback drives.
		Animation replay = Add<Animation>(ghost);
		Box(ghost, 2.5f, 3, 6, true);
		// Together with the trigger box, a kinematic body lets the ghost overlap zones without
		// being pushed by physics.
		Add<Rigidbody>(ghost).isKinematic = true;
		GameObject gm = Obj("GhostManager");
		GhostRecorder rec = Add<GhostRecorder>(gm);
		rec.transformToRecord = player.transform;
		GhostPlayback pb = Add<GhostPlayback>(gm);
		pb.animationPlayback = replay;
		GhostManager ghostManager = Add<GhostManager>(gm);
		ghostManager.recorder = rec;
		ghostManager.playback = pb;
	}

	// A pick-up or drop-off mini-game at `deg`: activation plate before it, the game (trigger plate,
	// cargo, walls, paths) under its base, deactivation plate after it, and wrong-way blockers round it.
	static void PlateGame(int sas, int index, float deg, bool dropoff, WaypointHandler wh, MiniGameCostOfCrashUI cost, Animation[] forks, AnimationClip[] clips, GameObject explosion, GameObject win, GameObject cargoPrefab)
	{
		// The names are MiniGame3 for the pick-up and MiniGame4 for the drop-off.
		string n = "MiniGame" + index;
		GameObject gameBase = Obj(n);
		GameObject plate = Zone("TriggerPlate", deg, gameBase);
		MiniGameTrigger trigger = Add<MiniGameTrigger>(plate);
		// At the pick-up (deg 50), the reach nodes sit at 54° and 58° on the track line, and the
		// success nodes below at 66° and 74°.
		trigger.waypointsToReach = Nodes(gameBase, "Reach", deg + 4, R, deg + 8, R);
		MiniGameLeave leave = Add<MiniGameLeave>(plate);
		leave.waypointsToSuccess = Nodes(gameBase, "Success", deg + 16, R, deg + 24, R);
		// A fail leads back round before the plate: driving on into it again ends the game.
		leave.waypointsToFail = Nodes(gameBase, "Fail", deg + 6, R + 25, deg - 10, R + 25, deg - 30, R + 4, deg - 26, R, deg - 22, R);
		MiniGameWallsHandler walls = Add<MiniGameWallsHandler>(plate);
		// Walls are trigger boxes of 2 × 3 × 8 placed 14 inside the track line.
		Transform Wall(string name, float d)
		{
			GameObject w = Put(Obj(name, gameBase, typeof(MeshRenderer)), d, R - 14);
			Box(w, 2, 3, 8, true);
			return w.transform;
		}
		// The entry wall is at the plate, the success wall 12° after it and the fail wall 12°
		// before it.
		walls.InitShow = new[] { Wall("WallIn", deg) };
		walls.InitHidden = new Transform[0];
		walls.SuccessWalls = new[] { Wall("WallSuccess", deg + 12) };
		walls.FailWalls = new[] { Wall("WallFail", deg - 12) };
		Add<MiniGameWaypointDeactivator>(plate);

		// The cargo and its animations (the node's name tells the cargo kind).
		GameObject cargo = Put(Obj(dropoff ? "Cargo_Teddy_Drop" : "Cargo_Teddy", gameBase), deg + 8, R - 5);
		Obj("FunnyCargo:Cargo_CuteTeddy", Obj("crate_group", Obj("pall_group", cargo)), typeof(MeshRenderer));
		AnimationClip cIntro = Clip("cargo_intro", 1), cSuccess = Clip("cargo_success", 1), cFail = Clip("cargo_fail", 1), cTotal = Clip("cargo_total_fail", 1);
		Animation cargoAnim = Anim(cargo, cIntro, cSuccess, cFail, cTotal);

		MiniGameHUDAnimations hudAnim = Add<MiniGameHUDAnimations>(plate);
		// The arrow at the plate is deactivated, with its children, when the mini-game runs.
		hudAnim.minigameGameObjectsOnInit = new[] { new MinigameGameObject { gameObjectRoot = Put(Obj("Arrow", gameBase), deg).transform, deactivateOnMinigame = true, doRecursively = true } };
		hudAnim.minigameGameObjectsOnStart = new MinigameGameObject[0];
		MiniGameStartEffects se = Add<MiniGameStartEffects>(plate);
		se.introAnimation = clips[0];
		// The start and end effects get both fork animations, one for each truck model.
		se.truckAnimationNode3 = forks[0];
		se.truckAnimationNode4 = forks[1];
		se.targetParentRoot = player.transform;
		MiniGameEndEffects ee = Add<MiniGameEndEffects>(plate);
		ee.successAnimation = clips[1];
		ee.failAnimation = clips[2];
		ee.totalFailAnimation = clips[3];
		ee.truckAnimationNode3 = forks[0];
		ee.truckAnimationNode4 = forks[1];
		MiniGameCargoStartEffects cse = Add<MiniGameCargoStartEffects>(plate);
		cse.introAnimation = cIntro;
		cse.animationNode = cargoAnim;
		cse.isDropoff = dropoff;
		MiniGameCargoEndEffects cee = Add<MiniGameCargoEndEffects>(plate);
		cee.successAnimation = cSuccess;
		cee.failAnimation = cFail;
		cee.totalFailAnimation = cTotal;
		cee.animationNode = cargoAnim;
		cee.explosionPrefab = explosion;
		cee.winPrefab = win;
		cee.cargoPrefab = cargoPrefab;
		cee.truck = player.transform;
		cee.isDropoff = dropoff;
		cee.explisionPosition = cargo.transform;
		// A failed game adds 10000 to the shared cost-of-crash display.
		MiniGameCostOfCrash cc = Add<MiniGameCostOfCrash>(plate);
		cc.costWhenFail = 10000;
		cc.CostOfCrashUI = cost;
		Balance(plate, index, Put(Obj("Device", gameBase), deg + 8).transform);

		// The activation plate at deg − 20 gets the cargo only for a pick-up; for a drop-off the
		// cargo is null.
		MiniGameActivationPlate ap = Add<MiniGameActivationPlate>(Zone(n + "_Activation", deg - 20));
		ap.SASIndex = sas;
		ap.triggerPlate = plate;
		ap.gameBase = gameBase;
		ap.cargo = dropoff ? null : cargo;
		ap.isDropoff = dropoff;
		// The deactivation plate is at deg + 34; the blockers follow at deg − 14 (start) and deg +
		// 40, which is 36° and 90° for the pick-up.
		MiniGameDeactivationPlate dp = Add<MiniGameDeactivationPlate>(Zone(n + "_Deactivation", deg + 34));
		dp.SASIndex = sas;
		dp.gameBase = gameBase;
		dp.gameTrigger = plate;
		WaypointBlocker b1 = Add<WaypointBlocker>(Zone(n + "_BlockerStart", deg - 14));
		b1.waypointHandler = wh;
		b1.isStartTrigger = true;
		Add<WaypointBlocker>(Zone(n + "_BlockerEnd", deg + 40)).waypointHandler = wh;
	}
}
