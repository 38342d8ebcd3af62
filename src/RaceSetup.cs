using UnityEngine;

/// <summary>
/// Puts the cars for the current race on the track: the player's car (or the hired one) and, when
/// asked, the AI opponent, each set up from its vehicle or from the race's opponent figures.
/// </summary>
public class RaceSetup : MonoBehaviour
{
	public GameObject track;
	public LOD lod;
	public UILabel location;
	public float startZ = -73.8639f;
	public float startY = 0.437494f;

	public void Setup(int playerLaneIndex, bool createAI)
	{
		Race race = GameState.currentRace;
		RaceTiming timing = RaceTiming.Instance;
		UIController.Instance.ClearCars();
		timing.ResetRace();
		GameState.playerLaneIndex = playerLaneIndex;
		timing.playerLaneIndex = playerLaneIndex;
		timing.treeType = race.treeType;
		timing.isBracket = race.isBracket;

		// Online, the host draws the tree's delay and sends it; the other player's lane is timed
		// by their client.
		MultiplayerRace online = race as MultiplayerRace;
		if (online == null || MultiplayerManager.Instance.isHost)
			timing.baseDelay = Random.Range(0.5f, 1.5f);
		if (online != null)
		{
			timing.isBracket = online.multiplayerRaceType != MultiplayerRaceType.HEADS_UP && online.multiplayerRaceType != MultiplayerRaceType.GRUDGE;
			timing.remoteLane = playerLaneIndex == 0 ? 1 : 0;
			if (MultiplayerManager.Instance.isHost)
				MultiplayerManager.Instance.SetBaseDelay(timing.baseDelay);
		}

		// Hired-gun races, the tutorial among them, are run in the hired car at full health.
		Vehicle vehicle = GameState.CurrentVehicle;
		float health = GameState.EngineStatePercentage;
		float tires = GameState.TireStatePercentage;
		GameState.CurrentHiredGunVehicle = null;
		if (race.type == RaceType.HIREDGUN || race.isTutorial)
		{
			vehicle = Race.HiredGunVehicle(race.id);
			GameState.CurrentHiredGunVehicle = vehicle;
			health = 1f;
			tires = 1f;
		}

		GameObject car;
		if (race.type == RaceType.MULTIPLAYER)
			car = PhotonNetwork.Instantiate(vehicle.resourceName, Vector3.zero, Quaternion.identity, 0);
		else
			car = (GameObject)Instantiate(Resources.Load(vehicle.resourceName));
		ApplyVehicleStyle style = car.GetComponent<ApplyVehicleStyle>();
		style.showWheelieBars = vehicle.hasWheelieBar;
		style.isMatte = vehicle.HasModificationInstalled("Matte Paint");
		style.isBlackWheels = vehicle.HasModificationInstalled("Black Wheels");
		style.SetAccessories(Style.FromVehicle(vehicle));
		MobileCarControllerProxy player = Place(car, playerLaneIndex, false);
		Configure(car, vehicle.TotalPower * health, vehicle.TotalWeight, vehicle.TotalGrip * tires, vehicle.tune);
		timing.dialIn[playerLaneIndex] = vehicle.dialIn;
		timing.playerCarController = player;

		MobileCarControllerProxy opponent = null;
		if (createAI)
		{
			// The opponent has at least the race's minimum power, else a share of the player's
			// power drawn from the race's base and range; its skill sets how soon it reacts to the
			// green and how near the shift point it shifts.
			int aiLane = playerLaneIndex == 0 ? 1 : 0;
			float power = Mathf.Max(race.opponentPowerMin, vehicle.TotalPower * Random.Range(race.opponentPowerBase, race.opponentPowerBase + race.opponentPowerRange));
			TuneTable tune = TuneTable.GetTune(power);
			GameObject aiCar = (GameObject)Instantiate(Resources.Load(race.opponentResourceName));
			Style aiStyle = new Style();
			aiStyle.Color = race.opponentColor;
			aiStyle.HasSupercharger = race.opponentPoweradder == "Blown";
			aiCar.GetComponent<ApplyVehicleStyle>().SetAccessories(aiStyle);
			opponent = Place(aiCar, aiLane, true);
			opponent.maxReaction = Mathf.Max(0f, 1f - race.opponentSkill + tune.reaction);
			opponent.shiftPoints = Mathf.RoundToInt(tune.shiftRPM * race.opponentSkill);
			opponent.canBlowUp = false;
			Configure(aiCar, power, tune.weight, tune.grip, tune);
			timing.dialIn[aiLane] = race.opponentDialIn != 0 ? race.opponentDialIn : TuneTable.CalculateDialIn(power);
		}

		lod.SetLOD(DataStore.GetInt("GraphicsQuality", 2));
		location.text = race.LocationName;
		player.Initialize();
		timing.cars[playerLaneIndex] = player;
		if (opponent != null)
		{
			opponent.Initialize();
			timing.cars[opponent.myLaneIndex] = opponent;
		}
	}

	MobileCarControllerProxy Place(GameObject car, int laneIndex, bool isAI)
	{
		car.transform.parent = track.transform;
		car.transform.position = new Vector3(RaceTiming.Instance.lanePositionsX[laneIndex], startY, startZ);
		UIController.Instance.activeVehicles[laneIndex] = car;
		MobileCarControllerProxy proxy = car.GetComponent<MobileCarControllerProxy>();
		proxy.myLaneIndex = laneIndex;
		proxy.isAI = isAI;
		proxy.playerNotStaged = true;
		return proxy;
	}

	/// <summary>
	/// Power, weight and rear grip go to the physics; the tune gives the gear and final ratios, the
	/// rev limiter, the launch rpm and the shift light.
	/// </summary>
	void Configure(GameObject car, float power, float weight, float grip, TuneTable tune)
	{
		car.GetComponent<Rigidbody>().mass = weight;
		Drivetrain drivetrain = car.GetComponent<Drivetrain>();
		drivetrain.maxPower = power;
		drivetrain.gearRatios = new float[] { -tune.firstRatio, 0f, tune.firstRatio, tune.secondRatio, tune.thirdRatio, tune.fourthRatio, tune.fifthRatio, tune.sixthRatio };
		drivetrain.finalDriveRatio = tune.rearRatio;
		drivetrain.maxRPM = tune.maxRPM;
		Axle rear = car.GetComponent<Axles>().rearAxle;
		rear.forwardGripFactor = grip;
		foreach (Wheel wheel in rear.wheels)
			wheel.forwardGripFactor = grip;
		car.GetComponent<MobileCarControllerProxy>().launchRPM = tune.launchRPM;
		car.GetComponent<Dashboard>().shiftLightRPM = tune.shiftLight;
	}
}
