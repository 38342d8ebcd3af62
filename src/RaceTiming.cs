using UnityEngine;

/// <summary>
/// The drag strip. Watches each lane's contact point against the pre-stage and stage beams, runs
/// the tree once every car is staged, times reaction, 60 ft, 660 ft and the quarter mile from the
/// start line, and decides the race when every run is complete.
/// </summary>
public class RaceTiming : MonoBehaviour
{
	public const float SIXTY_FEET = 18.288f;
	public const float SIX_SIXTY_FEET = 201.168f;
	public const float QUARTER_MILE = 402.336f;
	public const float MPH = 2.23694f;

	public static RaceTiming Instance;

	public event ResetHandler Reset;
	public event StagedHandler Staged;
	public event DQHandler DQ;
	public event GreenLightExpectedHandler GreenLightExpected;
	public event RedLightHandler RedLight;
	public event GreenLightHandler GreenLight;
	public event YellowLightHandler YellowLight;
	public event RaceCompleteHandler RaceComplete;

	public Transform preStagedBeam;
	public Transform stagedBeam;
	public float[] lanePositionsX = new float[] { -2f, 2f };

	/// <summary>
	/// The cars this client drives and times, by lane; a lane without one stays null.
	/// </summary>
	public MobileCarControllerProxy[] cars = new MobileCarControllerProxy[2];

	/// <summary>
	/// In an online race, the other player's lane, timed by their client and reported here.
	/// </summary>
	public int remoteLane = -1;
	public int playerLaneIndex;
	public MobileCarControllerProxy playerCarController;
	public TreeType treeType;
	public bool[] runComplete = new bool[2];
	public bool[] disqualified = new bool[2];
	public float[] dialIn = new float[2];
	public bool raceOver;
	public bool isBracket;
	public float baseDelay;

	/// <summary>
	/// How far a car must roll past where it sat staged before it counts as gone.
	/// </summary>
	public float leaveDistance = 0.1f;

	public Timeslip[] timeslips = new Timeslip[] { new Timeslip(), new Timeslip() };

	bool[] preStaged = new bool[2];
	bool[] staged = new bool[2];
	bool[] greenShown = new bool[2];
	int[] ambersShown = new int[2];
	float[] greenTime = new float[2];
	float[] leftTime = new float[2];
	float[] restZ = new float[2];
	float treeStartTime;
	bool treeStarted;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Clears every lane for a new race and raises Reset; the cars are handed over afterwards.
	/// </summary>
	public void ResetRace()
	{
		for (int lane = 0; lane < 2; lane++)
		{
			cars[lane] = null;
			runComplete[lane] = false;
			disqualified[lane] = false;
			preStaged[lane] = false;
			staged[lane] = false;
			greenShown[lane] = false;
			ambersShown[lane] = 0;
			leftTime[lane] = -1f;
			timeslips[lane] = new Timeslip();
		}
		treeStarted = false;
		raceOver = false;
		remoteLane = -1;
		if (Reset != null)
			Reset();
	}

	void Update()
	{
		if (raceOver || (!InUse(0) && !InUse(1)))
			return;
		for (int lane = 0; lane < 2; lane++)
		{
			if (cars[lane] != null && !runComplete[lane])
				Watch(lane);
		}
		if (!treeStarted && (!InUse(0) || staged[0]) && (!InUse(1) || staged[1]))
			StartTree();
		if (treeStarted)
			RunTree();
		if ((!InUse(0) || runComplete[0]) && (!InUse(1) || runComplete[1]))
			Complete();
	}

	bool InUse(int lane)
	{
		return cars[lane] != null || lane == remoteLane;
	}

	/// <summary>
	/// In an online race, tells the other player how this client's lane is doing.
	/// </summary>
	void Report(int lane, TreeStatus treeStatus, RunStage runStage)
	{
		if (remoteLane >= 0)
			MultiplayerManager.Instance.UpdateStatus(treeStatus, runStage, timeslips[lane], lane);
	}

	void Watch(int lane)
	{
		Rigidbody body = cars[lane].GetComponent<Rigidbody>();
		float z = cars[lane].contactPoint.position.z;
		if (!preStaged[lane] && z >= preStagedBeam.position.z)
		{
			preStaged[lane] = true;
			if (Staged != null)
				Staged(lane, false);
			Report(lane, TreeStatus.PRESTAGED, RunStage.PRESTAGED);
		}
		if (preStaged[lane] && !staged[lane] && z >= stagedBeam.position.z)
		{
			staged[lane] = true;
			restZ[lane] = z;
			if (Staged != null)
				Staged(lane, true);
			Report(lane, TreeStatus.STAGED, RunStage.STAGED);
		}
		if (!staged[lane])
			return;
		if (leftTime[lane] < 0f)
		{
			if (body.velocity.magnitude < 0.5f)
				restZ[lane] = Mathf.Max(restZ[lane], z);
			if (z > restZ[lane] + leaveDistance)
			{
				leftTime[lane] = Time.time;
				if (!treeStarted || Time.time < greenTime[lane])
					Foul(lane);
				Report(lane, disqualified[lane] ? TreeStatus.RED : TreeStatus.GREEN, RunStage.LAUNCHED);
			}
			return;
		}
		Timeslip slip = timeslips[lane];
		float distance = z - stagedBeam.position.z;
		float elapsed = Time.time - leftTime[lane];
		float mph = body.velocity.magnitude * MPH;
		if (slip.sixtyFootTime == 0f && distance >= SIXTY_FEET)
			slip.sixtyFootTime = elapsed;
		if (slip.sixSixtyFootTime == 0f && distance >= SIX_SIXTY_FEET)
		{
			slip.sixSixtyFootTime = elapsed;
			slip.trap660MPH = mph;
		}
		if (distance >= QUARTER_MILE)
		{
			slip.finishTime = elapsed;
			slip.trap1320MPH = mph;
			slip.dialTime = dialIn[lane];
			slip.overUnderTime = slip.finishTime - dialIn[lane];
			slip.reactionTime = leftTime[lane] - greenTime[lane];
			runComplete[lane] = true;
			if (remoteLane >= 0)
				MultiplayerManager.Instance.RunComplete(lane, slip);
		}
	}

	/// <summary>
	/// Leaving before the green: the red light comes on and the lane is disqualified.
	/// </summary>
	void Foul(int lane)
	{
		disqualified[lane] = true;
		if (RedLight != null)
			RedLight(lane);
		if (DQ != null)
			DQ(lane);
	}

	/// <summary>
	/// The tree starts baseDelay after both lanes are staged. A full tree lights its three ambers
	/// half a second apart with the green half a second after the last; a pro tree lights all
	/// three together and the green 0.4 s later. In a bracket race the quicker dial waits out the
	/// difference between the dials.
	/// </summary>
	void StartTree()
	{
		treeStarted = true;
		treeStartTime = Time.time + baseDelay;
		float slowerDial = Mathf.Max(dialIn[0], dialIn[1]);
		for (int lane = 0; lane < 2; lane++)
		{
			float handicap = isBracket && InUse(0) && InUse(1) ? slowerDial - dialIn[lane] : 0f;
			greenTime[lane] = treeStartTime + handicap + (treeType == TreeType.PRO ? 0.4f : 1.5f);
			if (cars[lane] != null && GreenLightExpected != null)
				GreenLightExpected(lane, greenTime[lane]);
		}
	}

	void RunTree()
	{
		for (int lane = 0; lane < 2; lane++)
		{
			if (!InUse(lane))
				continue;
			float start = greenTime[lane] - (treeType == TreeType.PRO ? 0.4f : 1.5f);
			while (ambersShown[lane] < 3 && Time.time >= start + (treeType == TreeType.PRO ? 0f : 0.5f * ambersShown[lane]))
			{
				ambersShown[lane]++;
				if (YellowLight != null)
					YellowLight(lane, ambersShown[lane]);
			}
			if (!greenShown[lane] && Time.time >= greenTime[lane])
			{
				greenShown[lane] = true;
				if (!disqualified[lane] && GreenLight != null)
					GreenLight(lane);
			}
		}
	}

	/// <summary>
	/// Reaction is from the lane's green to its car leaving, negative when it left early. In a
	/// heads-up race the first car to the finish line wins; in a bracket the car that breaks out
	/// (runs under its dial) loses, or the smaller breakout when both do. A red light loses to a
	/// clean run. The margin is the gap at the finish line.
	/// </summary>
	void Complete()
	{
		raceOver = true;
		float[] finishAt = new float[2];
		for (int lane = 0; lane < 2; lane++)
			finishAt[lane] = greenTime[lane] + timeslips[lane].reactionTime + timeslips[lane].finishTime;
		if (!InUse(0) || !InUse(1))
		{
			int lane = InUse(0) ? 0 : 1;
			timeslips[lane].won = !disqualified[lane];
		}
		else
		{
			int winner = finishAt[0] <= finishAt[1] ? 0 : 1;
			if (disqualified[0] != disqualified[1])
				winner = disqualified[0] ? 1 : 0;
			else if (disqualified[0])
				winner = timeslips[0].reactionTime > timeslips[1].reactionTime ? 0 : 1;
			else if (isBracket)
			{
				bool out0 = timeslips[0].overUnderTime < 0f;
				bool out1 = timeslips[1].overUnderTime < 0f;
				if (out0 && out1)
					winner = timeslips[0].overUnderTime > timeslips[1].overUnderTime ? 0 : 1;
				else if (out0 != out1)
					winner = out0 ? 1 : 0;
			}
			timeslips[winner].won = true;
			timeslips[1 - winner].won = false;
			timeslips[0].margin = finishAt[1] - finishAt[0];
			timeslips[1].margin = finishAt[0] - finishAt[1];
		}
		if (RaceComplete != null)
			RaceComplete(timeslips);
	}

	public void SetOpponentDialIn(float opponentDialIn)
	{
		dialIn[playerLaneIndex == 0 ? 1 : 0] = opponentDialIn;
	}

	/// <summary>
	/// The other player's lane as their client reports it: its staging lights up the tree here,
	/// and a red light disqualifies it.
	/// </summary>
	public void MultiplayerUpdate(TreeStatus treeStatus, RunStage runStage, Timeslip timeslip, int laneIndex)
	{
		if (runStage >= RunStage.PRESTAGED && !preStaged[laneIndex])
		{
			preStaged[laneIndex] = true;
			if (Staged != null)
				Staged(laneIndex, false);
		}
		if (runStage >= RunStage.STAGED && !staged[laneIndex])
		{
			staged[laneIndex] = true;
			if (Staged != null)
				Staged(laneIndex, true);
		}
		if (treeStatus == TreeStatus.RED && !disqualified[laneIndex])
			Foul(laneIndex);
	}

	/// <summary>
	/// The other player's finished run, with their timeslip.
	/// </summary>
	public void MultiplayerRunComplete(int laneIndex, Timeslip timeslip)
	{
		timeslips[laneIndex] = timeslip;
		disqualified[laneIndex] = disqualified[laneIndex] || timeslip.reactionTime < 0f;
		runComplete[laneIndex] = true;
	}
}
