public enum RaceType { SINGLE, CHAMPIONSHIP, HIREDGUN, SPONSORSHIP, QUICK, TESTNTUNE, MULTIPLAYER }

public enum TreeType { FULL, PRO }

public enum MultiplayerRaceType { HEADS_UP, BRACKET, GRUDGE, INDEX1050, INDEX890, INDEX590 }

public enum ModificationType { ENGINE, EXHAUST, FORCEDINDUCTION, CHASSIS, TIRES, DRIVELINE, APPEARANCE }

public enum AdProvider { Admob, Amazon, Unity }

/// <summary>
/// The lights shown in one lane, as sent to the other player.
/// </summary>
public enum TreeStatus { PRESTAGED, STAGED, GREEN, RED }

/// <summary>
/// How far one lane's run has got, as sent to the other player.
/// </summary>
public enum RunStage { PRESTAGED, STAGED, LAUNCHED }

public delegate void ResetHandler();
public delegate void StagedHandler(int laneIndex, bool fullyStaged);
public delegate void DQHandler(int laneIndex);
public delegate void GreenLightExpectedHandler(int laneIndex, float expectedTime);
public delegate void RedLightHandler(int laneIndex);
public delegate void GreenLightHandler(int laneIndex);
public delegate void YellowLightHandler(int laneIndex, int lightIndex);
public delegate void RaceCompleteHandler(Timeslip[] timeslips);
public delegate void QuickRacesLoadedHandler(Race[] races);

namespace Enumerations
{
	// SetDialIn and TuningSlider name this namespace; the game's enums above are global.
	internal enum Unused { }
}
