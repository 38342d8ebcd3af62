/*
 * A race joined or hosted online: it adds the host's lane, tires, password and race kind to the
 * base Race and fixes its type to MULTIPLAYER.
 */
using UnityEngine;

public class MultiplayerRace : Race
{
    public MultiplayerRaceType multiplayerRaceType;
    public string password;
    public int hostLane;
    public string tires;

    public bool hostedByMember;

	/// <summary>
	/// payout is also copied into calculatedPayout, so both start equal.
	/// </summary>
	public MultiplayerRace(string opponentName, float opponentDialIn, int payout, string powerAdder, string tires, MultiplayerRaceType multiplayerRaceType, string password, TreeType treeType, int hostLane, int stage, int tier) : base(RaceType.MULTIPLAYER)
    {
		this.opponentName = opponentName;
		this.opponentDialIn = opponentDialIn;
		this.payout = payout;
		calculatedPayout = payout;
		this.type = RaceType.MULTIPLAYER;
        this.multiplayerRaceType = multiplayerRaceType;
        this.password = password;
        this.opponentPoweradder = powerAdder;
        this.treeType = treeType;
        this.hostLane = hostLane;
        this.tires = tires;
		this.opponentStage = stage;
		this.opponentTier = tier;
    }

	/// <summary>
	/// Returns 19 empty slots; every element is null until filled.
	/// </summary>
	public static MultiplayerRace[] TempRaces()
	{
		MultiplayerRace[] races = new MultiplayerRace[19];
       
		return races;
  	}
}
