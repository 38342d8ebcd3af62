/*
 * Each frame, copies the local player's drivetrain state to the shared UI: tachometer from rpm,
 * gear and speed text, and a shift light lit above shiftLightRPM.
 */
using UnityEngine;

public class Dashboard : MonoBehaviour {
	public bool activate;
	public AxisCarController carController;
	public Drivetrain drivetrain;
	public MobileCarControllerProxy controllerProxy;
	bool neverUpdate;

	public float shiftLightRPM = 7000;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	
	void Update () 
	{
		// neverUpdate is set here and never cleared, so AI and remote multiplayer cars stop
		// updating the UI for good after their first frame.
		if (neverUpdate || controllerProxy.isAI || (!controllerProxy.IsMine && GameState.currentRace.type == RaceType.MULTIPLAYER)) {
			neverUpdate = true;
			return;
		}

		UIController.Instance.tachometer.SetValue(drivetrain.rpm);
		UIController.Instance.gear.text = (drivetrain.gear - 1).ToString();
		// Example: a speed of 20 units per second × 2.23 = 44.6, which is shown as 45.
		UIController.Instance.speed.text = Mathf.RoundToInt(drivetrain.gameObject.GetComponent<Rigidbody>().velocity.magnitude * 2.23f).ToString();
		if ( drivetrain.rpm > shiftLightRPM){
			UIController.Instance.ShowShiftLight(true);
		}else{
			UIController.Instance.ShowShiftLight(false);
		}
	}
}
