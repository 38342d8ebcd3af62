/*
 * Builds the game's object graph in code. RegisterPrefabs first registers the car and wheel
 * prefabs with Resources. Build then creates four inactive roots, adds components and wires their
 * fields, either directly or by reflection on field names. Each Build* helper fills one screen it
 * finds by name under the UI root, so those screen children must already exist. Fill gives every
 * still-unset public reference a placeholder child. Explicit assignments therefore come before it,
 * and steps that use objects Fill creates come after it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds what the Unity scene and prefabs would hold: the objects, their components and the
	/// references between them. Art is a blank placeholder.
	/// </summary>
	public static class Scene
	{
		/// <summary>
		/// Each name becomes an inactive child of the UI root and takes this index in ui.screens.
		/// Screen finds them by name, so every name must stay unique and match the strings the
		/// helpers pass.
		/// </summary>
		public static readonly string[] ScreenNames = { "Main", "Race", "Upgrade", "Tune", "Settings", "BuyCoins", "Play", "RaceOver", "Credits" };

		/// <summary>
		/// ui and timing are assigned in Build and read by every Build* helper and by Screen, so
		/// those can run only after the assignments.
		/// </summary>
		public static UIController ui;
		public static RaceTiming timing;

		/// <summary>
		/// Input fields: the label typed into and what submitting it calls.
		/// </summary>
		public static readonly Dictionary<UILabel, Action> inputs = new Dictionary<UILabel, Action>();

		/// <summary>
		/// Builds the scene with its roots inactive, so that no message runs before every
		/// reference is set; Host.Start then wakes it in order, UIController first.
		/// </summary>
		public static GameObject[] Build(string remoteCodeAddress)
		{
			// Cars and wheels are registered before any scene object exists.
			RegisterPrefabs();

			GameObject uiRoot = Root("UI");
			GameObject trackRoot = Root("Track");
			GameObject network = Root("Network");
			GameObject store = Root("Store");

			ui = uiRoot.AddComponent<UIController>();
			timing = trackRoot.AddComponent<RaceTiming>();
			RaceSetup raceSetup = trackRoot.AddComponent<RaceSetup>();
			LOD lod = trackRoot.AddComponent<LOD>();
			// The LOD gets one medium-detail object and two high-detail ones, all children of the
			// track.
			lod.medium = new GameObject[] { Child("Grandstands", trackRoot.transform) };
			lod.high = new GameObject[] { Child("Crowd", trackRoot.transform), Child("Trees", trackRoot.transform) };
			raceSetup.track = trackRoot;
			raceSetup.lod = lod;
			timing.preStagedBeam = Child("PreStageBeam", trackRoot.transform).transform;
			timing.stagedBeam = Child("StageBeam", trackRoot.transform).transform;
			// The pre-stage beam sits 0.2 units behind the stage beam along z, at -70.2 against
			// -70.
			timing.preStagedBeam.position = new Vector3(0f, 0f, -70.2f);
			timing.stagedBeam.position = new Vector3(0f, 0f, -70f);

			network.AddComponent<PhotonView>();
			network.AddComponent<MultiplayerManager>();
			store.AddComponent<UnibillProxy>();

			// Screens start inactive; the UI's own code decides which one shows.
			GameObject[] screens = new GameObject[ScreenNames.Length];
			for (int i = 0; i < screens.Length; i++)
				screens[i] = Child(ScreenNames[i], uiRoot.transform, false);
			ui.screens = screens;
			ui.timing = timing;
			ui.raceSetup = raceSetup;
			ui.track = trackRoot;

			GameObject header = Child("header", uiRoot.transform);
			ui.header = header;
			ui.cash = Label("cash", header);
			ui.gold = Label("gold", header);
			ui.rep = Label("rep", header);
			// Screen("Main") succeeds only because the screens were created just above.
			ui.homeUI = Child("homeUI", Screen("Main"));
			ui.turnTable = Child("turnTable", uiRoot.transform);

			GameObject vehicleUI = Child("vehicleUI", Screen("Main"), false);
			ui.vehicleUI = vehicleUI;
			// GetField finds only public instance fields, so a name missing from UIController
			// gives null and the SetValue call throws.
			foreach (string field in new string[] { "tierLabel", "stageLabel" })
				typeof(UIController).GetField(field).SetValue(ui, Label(field, vehicleUI));
			ui.purchaseVehicle = Child("purchaseVehicle", vehicleUI.transform);
			ui.vehicleCostCash = Label("vehicleCostCash", ui.purchaseVehicle);
			ui.vehicleCostGold = Label("vehicleCostGold", ui.purchaseVehicle);
			ui.activateVehicle = Child("activateVehicle", vehicleUI.transform);
			ui.vehicleActive = Child("vehicleActive", vehicleUI.transform);
			Label("Active", ui.vehicleActive).text = "Active";
			ui.repairSection = Child("repairSection", vehicleUI.transform);
			ui.engineState = Label("engineState", ui.repairSection);
			ui.tiresState = Label("tiresState", ui.repairSection);
			ui.repairCost = Label("repairCost", ui.repairSection);
			ui.repairCostGold = Label("repairCostGold", ui.repairSection);
			ui.colorPicker = Child("colorPicker", vehicleUI.transform);
			// Fill creates the colour picker's red, green and blue sliders as children.
			ui.customColorPicker = Child("customColorPicker", ui.colorPicker.transform).AddComponent<SetCustomColor>();
			Fill(ui.customColorPicker);
			// The sliders exist only after the Fill call above, so hooking ColorChanged must
			// follow it.
			foreach (UISlider slider in new UISlider[] { ui.customColorPicker.red, ui.customColorPicker.green, ui.customColorPicker.blue })
				slider.onChange.Add(new EventDelegate(ui.customColorPicker.ColorChanged));
			foreach (string field in new string[] { "vehiclePower", "vehicleGrip", "vehicleWeight", "vehicleStrength", "vehiclePotentialPower" })
				typeof(UIController).GetField(field).SetValue(ui, Child(field, vehicleUI.transform).AddComponent<UISlider>());

			// Popups and overlays below start inactive and hang off the UI root, not any screen,
			// so they can show over whichever screen is active.
			ui.noCar = Child("noCar", uiRoot.transform, false);
			Label("noCarText", ui.noCar).text = "You have no car yet. Visit the garage (HideNoCar) to buy one.";
			ui.tutorialNag = Child("tutorialNag", Screen("Main"), false);
			Label("tutorialNagText", ui.tutorialNag).text = "Take the tutorial? TutorialNow / TutorialLater / TutorialNever";
			ui.messageScreen = Child("messageScreen", uiRoot.transform, false);
			ui.messageLabel = Label("messageLabel", ui.messageScreen);
			ui.infoBox = Child("infoBox", uiRoot.transform, false);
			ui.waitingLabel = Label("waitingLabel", ui.infoBox);
			ui.quitWarning = Child("quitWarning", uiRoot.transform, false);
			ui.quitWarningCost = Label("quitWarningCost", ui.quitWarning);
			ui.startWarning = Child("startWarning", uiRoot.transform, false);
			ui.startCountdown = Label("startCountdown", ui.startWarning);
			// These seven fields are set by reflection, each to an inactive child of the same
			// name.
			foreach (string field in new string[] { "loadingScreen", "pauseScreen", "buyGoldPopUp", "twistedAd", "blownEngine", "playerDQ", "inviteFriends" })
				typeof(UIController).GetField(field).SetValue(ui, Child(field, uiRoot.transform, false));
			// pauseScreen was created just above by reflection, so it can take its label only
			// here.
			Label("pauseText", ui.pauseScreen).text = "Paused: PauseOff to resume, ExitGame to leave the race";

			GameObject keypad = Child("enterCode", uiRoot.transform, false);
			ui.enterCode = keypad;
			EnterPINScreen pin = keypad.AddComponent<EnterPINScreen>();
			pin.current = Label("pin", keypad);
			// The keypad gets the address passed to Build, so each caller chooses it.
			pin.remoteAddress = remoteCodeAddress;
			GameObject dialIn = Child("enterDialIn", uiRoot.transform, false);
			ui.enterDialIn = dialIn;
			// The dial-in screen's label shows the value being entered.
			dialIn.AddComponent<SetDialIn>().current = Label("dialIn", dialIn);

			GameObject raceUI = Child("raceUI", Screen("Play"), false);
			ui.raceUI = raceUI;
			ui.gear = Label("gear", raceUI);
			ui.speed = Label("speed", raceUI);
			ui.shiftLabel = Label("shiftLabel", raceUI);
			// The race location label belongs to RaceSetup but lives inside the in-race UI.
			raceSetup.location = Label("location", raceUI);
			ui.shiftLight = Child("shiftLight", raceUI.transform).AddComponent<UITexture>();
			ui.tractionControl = Child("tractionControl", raceUI.transform).AddComponent<UITexture>();
			// An alpha of 0 makes the shift light and traction-control indicator invisible until
			// something raises it.
			ui.shiftLight.color = new Color(1f, 1f, 1f, 0f);
			ui.tractionControl.color = new Color(1f, 1f, 1f, 0f);
			// The tachometer reads up to 10000 and the tyre temperature up to 100; both keep
			// CircularGauage's default minimum of 0.
			ui.tachometer = Gauge("tachometer", raceUI, 10000f);
			ui.tireTemp = Gauge("tireTemp", raceUI, 100f);
			ui.pauseButton = Child("pauseButton", raceUI.transform);
			string[] controls = { "LaunchControl", "ShiftUp", "ShiftDown", "Brake" };
			for (int i = 0; i < controls.Length; i++)
			{
				GameObject control = Child(controls[i], raceUI.transform);
				// A Collider makes each control something a touch or click can hit.
				control.AddComponent<Collider>();
				// The four controls sit 200 apart on x at y 100: LaunchControl at 100, ShiftUp at
				// 300, ShiftDown at 500 and Brake at 700.
				control.transform.position = new Vector3(100f + 200f * i, 100f, 0f);
			}

			GameObject tutorial = Child("tutorial", Screen("Play"), false);
			ui.tutorial = tutorial;
			tutorial.AddComponent<Tutorial>().message = Label("tutorialMessage", tutorial);

			ui.carCamera = Child("carCamera", uiRoot.transform);
			ui.carCamera.AddComponent<Camera>();
			ui.carCamera.AddComponent<AudioListener>();
			ui.carCameras = Child("carCameras", uiRoot.transform).transform;
			// The six camera views start inactive, and only carCamera carries the AudioListener.
			foreach (string view in new string[] { "CameraHood", "CameraRoof", "CameraDriversAway", "CameraPassengers", "CameraPassengerAway", "CameraDrivers" })
				Child(view, ui.carCameras, false).AddComponent<Camera>();

			BuildPlay(Screen("Play"));
			BuildRaceOver(Screen("RaceOver"));
			BuildRace(Screen("Race"));
			BuildUpgrade(Screen("Upgrade"));
			BuildTune(Screen("Tune"));
			BuildSettings(Screen("Settings"));
			BuildBuyCoins(Screen("BuyCoins"));
			Label("credits", Screen("Credits").gameObject).text = "Credits: the drag racing team. Thanks for playing!";

			// Runs after all explicit wiring, so only UIController fields still unset get
			// placeholders. The two named replay fields are skipped and stay null.
			Fill(ui, "replayManager", "replayManagerReplay");
			// Each caption is a child label named "caption" under its object.
			Caption(ui.activateVehicle, "Activate (ActivateVehicle)");
			Caption(ui.loadingScreen, "Loading...");
			Caption(ui.buyGoldPopUp, "Out of cash? Buy gold (BuyGold)");
			Caption(ui.twistedAd, "Try our other game! TwistedLater / TwistedNever / DownloadTwisted");
			Caption(ui.blownEngine, "Engine blown!");
			Caption(ui.playerDQ, "DQ");
			Caption(ui.inviteFriends, "Invite friends");

			// The roots are returned in the order UI, Track, Network, Store.
			return new GameObject[] { uiRoot, trackRoot, network, store };
		}

		static void BuildPlay(Transform play)
		{
			UITree tree = play.gameObject.AddComponent<UITree>();
			tree.timing = timing;
			// The two staging arrays have four bulbs each: two pre-stage bulbs, then two stage
			// bulbs.
			string[] staged = { "pre-stage", "pre-stage", "stage", "stage" };
			string[] lights = { "amber 1", "amber 2", "amber 3", "green", "red" };
			// A null lane gives active bulbs with no label. A lane name gives inactive bulbs with
			// labels, so leftLightsOn[3] reads "Left lane: green" once it is switched on.
			tree.leftStagedLights = Lights(play, "LeftStaged", 4, null);
			tree.leftStagedLightsOn = Lights(play, "LeftStagedOn", 4, "Left lane: ", staged);
			tree.rightStagedLights = Lights(play, "RightStaged", 4, null);
			tree.rightStagedLightsOn = Lights(play, "RightStagedOn", 4, "Right lane: ", staged);
			tree.leftLights = Lights(play, "LeftLight", 5, null);
			tree.leftLightsOn = Lights(play, "LeftLightOn", 5, "Left lane: ", lights);
			tree.rightLights = Lights(play, "RightLight", 5, null);
			tree.rightLightsOn = Lights(play, "RightLightOn", 5, "Right lane: ", lights);
			// Fill runs last, so the eight light arrays set above are kept.
			Fill(tree);
		}

		static void BuildRaceOver(Transform raceOver)
		{
			DisplayResults results = raceOver.gameObject.AddComponent<DisplayResults>();
			results.timing = timing;
			ui.displayResultsScript = results;
			results.sponsorWindow = Child("sponsorWindow", raceOver);
			results.sponsorText = Label("sponsorText", results.sponsorWindow);
			// Each result field gets two labels, the player's ("you") at index 0 and the
			// opponent's ("them") at index 1.
			foreach (string field in new string[] { "dialIn", "rt", "sixty", "sixSixtyET", "sixSixtyMPH", "quarterET", "quarterMPH", "overUnder" })
				typeof(DisplayResults).GetField(field).SetValue(results, new UILabel[] { Label(field + " you", raceOver.gameObject), Label(field + " them", raceOver.gameObject) });
			Fill(results);
			// nextRace, retry, tune, watchVideo and repair are created by the Fill just above, so
			// the captions must follow it.
			Caption(results.nextRace, "Next race (NextRace)");
			Caption(results.retry, "Retry (RetryRace)");
			Caption(results.tune, "Tune (Tune)");
			Caption(results.watchVideo, "Watch a video for gold (WatchVideo)");
			Caption(results.repair, "Repair (Repair)");
		}

		static void BuildRace(Transform race)
		{
			RaceScreen raceScreen = race.gameObject.AddComponent<RaceScreen>();
			GameObject main = Child("Main", race, false);
			GameObject quick = Child("QuickRace", race, false);
			GameObject multiplayer = Child("Multiplayer", race, false);
			GameObject tune = Child("Tune", race, false);
			// The order here is the index order of raceScreen.screens: Main 0, QuickRace 1,
			// Multiplayer 2, Tune 3.
			raceScreen.screens = new GameObject[] { main, quick, multiplayer, tune };

			raceScreen.careerRaceGroups = Child("careerRaceGroups", main.transform);
			RaceGroupListHandler groups = raceScreen.careerRaceGroups.AddComponent<RaceGroupListHandler>();
			groups.list = raceScreen.careerRaceGroups.AddComponent<ItemList>();
			raceScreen.careerRaces = Child("careerRaces", main.transform);
			CareerRaceListHandler careerList = raceScreen.careerRaces.AddComponent<CareerRaceListHandler>();
			careerList.list = raceScreen.careerRaces.AddComponent<ItemList>();
			// Line prefabs are inactive children of the Race screen, so the templates never show
			// beside their copies.
			careerList.linePrefab = Child("CareerRace", race, false);
			Fill(careerList.linePrefab.AddComponent<CareerRaceLine>());
			ui.careerRaceList = careerList;
			groups.panelPrefab = Child("RaceGroup", race, false);
			RaceGroupDisplay panel = groups.panelPrefab.AddComponent<RaceGroupDisplay>();
			// The group panel prefab points to the career list handler, so a chosen group can fill
			// the race list.
			panel.racesHandler = careerList;
			Fill(panel);
			// lockedScreen and completed exist only after Fill(panel), so these labels must follow
			// it.
			Label("lockedText", panel.lockedScreen).text = "Locked";
			Label("completedText", panel.completed).text = "Completed";

			raceScreen.joinArea = quick.transform;
			raceScreen.raceLine = Child("Race", race, false);
			Fill(raceScreen.raceLine.AddComponent<RaceLine>());
			QuickRaceList quickRaces = race.gameObject.AddComponent<QuickRaceList>();
			quickRaces.raceScreen = raceScreen;
			quickRaces.list = quick.AddComponent<ItemList>();
			MultiplayerScreen lobby = multiplayer.AddComponent<MultiplayerScreen>();
			lobby.main = Child("main", multiplayer.transform);
			Fill(lobby);
			raceScreen.multiplayerScreen = lobby;
			GameObject lobbyLine = Child("Lobby", race, false);
			Fill(lobbyLine.AddComponent<MultiplayerRaceLine>());
			// These six lobby objects come from Fill(lobby), so this must follow it. Each index
			// pairs with the same index in the types array below.
			GameObject[] lobbies = { lobby.headsupLobby, lobby.grudgeLobby, lobby.bracketLobby, lobby.index1050Lobby, lobby.index890Lobby, lobby.index590Lobby };
			MultiplayerRaceType[] types = { MultiplayerRaceType.HEADS_UP, MultiplayerRaceType.GRUDGE, MultiplayerRaceType.BRACKET, MultiplayerRaceType.INDEX1050, MultiplayerRaceType.INDEX890, MultiplayerRaceType.INDEX590 };
			for (int i = 0; i < lobbies.Length; i++)
			{
				// Fill created the lobbies active; they are hidden here until the multiplayer
				// screen opens one.
				lobbies[i].SetActive(false);
				LobbyList list = lobbies[i].AddComponent<LobbyList>();
				list.multiplayerScreen = lobby;
				list.type = types[i];
				list.list = lobbies[i].AddComponent<ItemList>();
				// All six lobby lists share the same inactive "Lobby" line prefab.
				list.linePrefab = lobbyLine;
			}

			// The Tune sub-screen's buttons are attached by reflection, so each name must be a
			// public RaceScreen field of type UIButton.
			foreach (string button in new string[] { "leftLane", "rightLane", "ghostYes", "ghostNo", "fullTree", "proTree", "streetLocation", "stripLocation" })
				typeof(RaceScreen).GetField(button).SetValue(raceScreen, Child(button, tune.transform).AddComponent<UIButton>());
			// Fill comes last, so the screens, lists and buttons assigned above are kept.
			Fill(raceScreen);
		}

		static void BuildUpgrade(Transform upgrade)
		{
			UpgradeListHandler handler = upgrade.gameObject.AddComponent<UpgradeListHandler>();
			handler.list = upgrade.gameObject.AddComponent<ItemList>();
			handler.cardPrefab = Child("Upgrade", upgrade, false);
			ModificationDisplay card = handler.cardPrefab.AddComponent<ModificationDisplay>();
			// goldOnly is set before Fill, so Fill leaves it alone and it keeps its UILabel.
			card.goldOnly = Child("goldOnly", handler.cardPrefab.transform);
			card.goldOnly.AddComponent<UILabel>();
			Fill(card);
			// The card's buttons and labels come from Fill(card), so the captions must follow it.
			Caption(card.buyNowButton, "Buy Now (OnBuyNow)");
			Caption(card.installNowButton, "Install (OnInstallNow)");
			Caption(card.installedLabel, "Installed (OnUninstallNow)");
			Caption(card.orLabel, "or");
			Caption(card.membersOnly, "Members only");
		}

		static void BuildTune(Transform tune)
		{
			TuneScreen tuneScreen = tune.gameObject.AddComponent<TuneScreen>();
			GameObject launch = Child("Launch", tune, false);
			GameObject gears = Child("Gears", tune, false);
			GameObject suspension = Child("Suspension", tune, false);
			tuneScreen.screens = new GameObject[] { launch, gears, suspension };
			// Each slider's range and step go into TuningSlider. For example, launchRPM runs from
			// 2000 to 9000 in steps of 100, which is 70 steps.
			Slider(tuneScreen, "firstRatio", gears, 0.5f, 6.5f, 0.01f);
			Slider(tuneScreen, "secondRatio", gears, 0.5f, 6.5f, 0.01f);
			Slider(tuneScreen, "thirdRatio", gears, 0.5f, 6.5f, 0.01f);
			Slider(tuneScreen, "fourthRatio", gears, 0.5f, 6.5f, 0.01f);
			Slider(tuneScreen, "fifthRatio", gears, 0.5f, 6.5f, 0.01f);
			Slider(tuneScreen, "sixthRatio", gears, 0.5f, 6.5f, 0.01f);
			Slider(tuneScreen, "rearRatio", gears, 2f, 7f, 0.01f);
			Slider(tuneScreen, "launchRPM", launch, 2000f, 9000f, 100f);
			Slider(tuneScreen, "revLimiter", launch, 5000f, 10000f, 100f);
			Slider(tuneScreen, "shiftLight", launch, 4000f, 10000f, 100f);
			Slider(tuneScreen, "wheelieBarHeight", suspension, 0f, 10f, 0.5f);
			Slider(tuneScreen, "tirePSI", suspension, 0f, 40f, 0.5f);
			Slider(tuneScreen, "rearRebound", suspension, 0f, 3f, 0.05f);
			Slider(tuneScreen, "rearCompression", suspension, 0f, 3f, 0.05f);
			Slider(tuneScreen, "rearTravel", suspension, 0.1f, 0.5f, 0.01f);
			Slider(tuneScreen, "rearStiffness", suspension, 5f, 30f, 0.1f);
			// Fill runs after the sliders, so only TuneScreen's block objects and other unset
			// fields get placeholders.
			Fill(tuneScreen);
			// Transmission, suspension and mechanic blocks are hidden. The launch block stays
			// active with its text below.
			tuneScreen.transmissionBlock.SetActive(false);
			tuneScreen.suspensionBlock.SetActive(false);
			tuneScreen.mechanicBlock.SetActive(false);
			Label("launchBlockText", tuneScreen.launchBlock).text = "Adjustable Tune needed: BuyLaunch";
		}

		static void BuildSettings(Transform settings)
		{
			SettingsScreen screen = settings.gameObject.AddComponent<SettingsScreen>();
			screen.racerName = Label("racerName", settings.gameObject);
			// Submitting the racer-name label calls RacerNameChanged, through the shared inputs
			// table.
			inputs[screen.racerName] = screen.RacerNameChanged;
			Fill(screen);
		}

		static void BuildBuyCoins(Transform buyCoins)
		{
			foreach (string item in new string[] { "100gold", "250gold", "500gold", "750gold", "tip" })
				Child(item, buyCoins).AddComponent<PurchaseButton>().itemID = "com.rendavo.exotics." + item;
		}

		/// <summary>
		/// One car prefab of the common shape: the physics, the network view, the driving and
		/// style scripts and the dashboard on the root; the body parts under "Car"; four wheel
		/// holders, each with one model; the wheelie bars, smoke and the contact point.
		/// </summary>
		static GameObject BuildCar(string name)
		{
			GameObject car = new GameObject(name);
			// A mass of 1200 is set on every car, since every car comes from this one builder.
			car.AddComponent<Rigidbody>().mass = 1200f;
			AxisCarController controller = car.AddComponent<AxisCarController>();
			Drivetrain drivetrain = car.AddComponent<Drivetrain>();
			Axles axles = car.AddComponent<Axles>();
			car.AddComponent<CarDynamics>();
			car.AddComponent<PhotonView>();
			MobileCarControllerProxy proxy = car.AddComponent<MobileCarControllerProxy>();
			ApplyVehicleStyle style = car.AddComponent<ApplyVehicleStyle>();
			Dashboard dashboard = car.AddComponent<Dashboard>();
			// The dashboard is pointed at the controller, drivetrain and proxy on the same root.
			dashboard.carController = controller;
			dashboard.drivetrain = drivetrain;
			dashboard.controllerProxy = proxy;

			GameObject body = Child("Car", car.transform);
			proxy.car = body;
			style.bodyRenderer = Model("Body", body.transform, 1);
			// The body has one material, and mainMaterial is that first material.
			style.mainMaterial = style.bodyRenderer.materials[0];
			foreach (string part in new string[] { "Hood_Stock", "Hood_Scoop", "Hood_Cowl", "Hood_Supercharger", "Spoiler_Stock", "Spoiler_Drag" })
				Model(part, body.transform, 2);

			string[] holders = { "wheelFL", "wheelFR", "wheelRL", "wheelRR" };
			Wheel[] wheels = new Wheel[4];
			for (int i = 0; i < 4; i++)
			{
				GameObject holder = Child(holders[i], car.transform);
				// Even indices are on the left (x -0.8) and the first two are at the front (z
				// 1.3). So wheelFL is at (-0.8, 0.34, 1.3) and wheelRR at (0.8, 0.34, -1.3).
				holder.transform.localPosition = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0.34f, i < 2 ? 1.3f : -1.3f);
				wheels[i] = holder.AddComponent<Wheel>();
				wheels[i].model = Model("Wheel", holder.transform, 1).gameObject;
			}
			axles.frontAxle = new Axle { wheels = new Wheel[] { wheels[0], wheels[1] }, leftWheel = wheels[0], rightWheel = wheels[1], forwardGripFactor = 1f };
			axles.rearAxle = new Axle { wheels = new Wheel[] { wheels[2], wheels[3] }, leftWheel = wheels[2], rightWheel = wheels[3], forwardGripFactor = 1f };
			axles.allWheels = wheels;
			// Only the two rear wheels are powered.
			drivetrain.poweredWheels = new Wheel[] { wheels[2], wheels[3] };
			// The first two entries are -3 and 0, followed by six positive ratios falling from
			// 3.664 to 1.
			drivetrain.gearRatios = new float[] { -3f, 0f, 3.664f, 2.583f, 2f, 1.7f, 1.3f, 1f };

			style.wheelieBars = Child("wheelieBars", car.transform);
			proxy.smokeLeft = Child("smokeLeft", car.transform).AddComponent<ParticleSystem>();
			proxy.smokeRight = Child("smokeRight", car.transform).AddComponent<ParticleSystem>();
			proxy.smokeBlowup = Child("smokeBlowup", car.transform).AddComponent<ParticleSystem>();
			proxy.contactPoint = Child("contactPoint", car.transform).transform;
			// The contact point sits on the centre line at z 1.3, level with the front wheels.
			proxy.contactPoint.localPosition = new Vector3(0f, 0f, 1.3f);
			return car;
		}

		static void RegisterPrefabs()
		{
			// Fourteen cars are registered, "Exotic_1" through "Exotic_14".
			for (int i = 1; i <= 14; i++)
				Resources.Register("Exotic_" + i, BuildCar("Exotic_" + i));
			for (int set = 2; set <= 7; set++)
			{
				foreach (string corner in new string[] { "FL", "FR", "RL", "RR" })
				{
					// Sets 2 to 7 each give four corner wheels, 24 in all. The "0" keeps the
					// number two digits, as in "02Whl Drag FL".
					string name = "0" + set + "Whl Drag " + corner;
					GameObject wheel = new GameObject(name);
					MeshRenderer renderer = wheel.AddComponent<MeshRenderer>();
					renderer.materials = new Material[] { new Material() };
					Resources.Register(name, wheel);
				}
			}
		}

		static GameObject Root(string name)
		{
			GameObject root = new GameObject(name);
			// Roots start inactive, so no component on them runs before Build has set every
			// reference.
			root.SetActive(false);
			return root;
		}

		static Transform Screen(string name)
		{
			// Searches only the UI root's direct children, so nested objects of the same name are
			// not found.
			return ui.transform.Find(name);
		}

		static GameObject Child(string name, Transform parent, bool active = true)
		{
			GameObject child = new GameObject(name);
			// The parent is set before activation, so an active child starts under its parent.
			child.transform.parent = parent;
			child.SetActive(active);
			return child;
		}

		static UILabel Label(string name, GameObject parent)
		{
			return Child(name, parent.transform).AddComponent<UILabel>();
		}

		static void Caption(GameObject button, string text)
		{
			Label("caption", button).text = text;
		}

		static MeshRenderer Model(string name, Transform parent, int materials)
		{
			MeshRenderer renderer = Child(name, parent).AddComponent<MeshRenderer>();
			// Each of the given number of slots gets its own new material.
			renderer.materials = new Material[materials];
			for (int i = 0; i < materials; i++)
				renderer.materials[i] = new Material();
			return renderer;
		}

		static CircularGauage Gauge(string name, GameObject parent, float max)
		{
			CircularGauage gauge = Child(name, parent.transform).AddComponent<CircularGauage>();
			// Only the maximum is set, so the needle spans the default angles from 0 up to max.
			gauge.maxValue = max;
			gauge.needle = Child("needle", gauge.transform).transform;
			return gauge;
		}

		/// <summary>
		/// Bulbs of the tree; a lit bulb carries a label naming it, so the screen shows it.
		/// </summary>
		static GameObject[] Lights(Transform parent, string name, int count, string lane, string[] captions = null)
		{
			GameObject[] bulbs = new GameObject[count];
			for (int i = 0; i < count; i++)
			{
				// A labelled ("on") bulb starts inactive and an unlabelled one active. captions
				// must have at least count entries whenever lane is given.
				bulbs[i] = Child(name + i, parent, lane == null);
				if (lane != null)
					Label("bulb", bulbs[i]).text = lane + captions[i];
			}
			return bulbs;
		}

		static void Slider(TuneScreen screen, string field, GameObject parent, float min, float max, float step)
		{
			TuningSlider slider = Child(field, parent.transform).AddComponent<TuningSlider>();
			slider.minRatio = min;
			slider.maxRatio = max;
			slider.step = step;
			// Fill creates mySlider, valueLabel and backgroundTexture, and the renames and the
			// hook below need them.
			Fill(slider);
			slider.mySlider.gameObject.name = field;
			slider.valueLabel.gameObject.name = field + " value";
			slider.backgroundTexture.width = 200;
			// Moving the slider calls ValueChange on its TuningSlider.
			slider.mySlider.onChange.Add(new EventDelegate(slider.ValueChange));
			// field must name a public TuneScreen field, or GetField returns null and SetValue
			// throws.
			typeof(TuneScreen).GetField(field).SetValue(screen, slider);
		}

		/// <summary>
		/// Gives each unset public reference field a new child object named after the field (with
		/// a component of the field's type), and each unset array an empty array, as Unity does.
		/// </summary>
		static void Fill(Component component, params string[] skip)
		{
			// Only public instance fields are considered; private and static ones are left alone.
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = field.FieldType;
				object value = field.GetValue(component);
				// Unity objects are compared through UnityEngine.Object's own null test.
				// Value-type fields box to non-null values and are always skipped, as are the
				// names in skip.
				if (Array.IndexOf(skip, field.Name) >= 0 || (value is UnityEngine.Object ? (UnityEngine.Object)value != null : value != null))
					continue;
				// Arrays become empty arrays of their element type, not null.
				if (type.IsArray)
					field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
				else if (type == typeof(GameObject))
					field.SetValue(component, Child(field.Name, component.transform));
				else if (type == typeof(Transform))
					field.SetValue(component, Child(field.Name, component.transform).transform);
				else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				{
					Component added = Child(field.Name, component.transform).AddComponent(type);
					field.SetValue(component, added);
					// The new component is filled in turn, so its own unset references also get
					// placeholder children.
					Fill(added);
				}
			}
		}
	}
}
