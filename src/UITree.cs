/*
 * Drives a drag-racing start tree display by switching between paired "off" and "on" GameObjects
 * as a RaceTiming component raises events. Start subscribes each handler to the timing events.
 * Every handler funnels through ToggleLight, which hides one object of a pair and shows the other.
 * Lane 0 maps to the left arrays and lane 1 to the right arrays. A reset returns both lanes to
 * their unlit state.
 */
using UnityEngine;

public class UITree : MonoBehaviour {
		
		/// <summary>
		/// Each plain array holds the unlit objects, and the matching "On" array holds the lit
		/// objects at the same index. The tree arrays need index 4 and the staged arrays need index
		/// 3.
		/// </summary>
		public GameObject[] leftStagedLights;
		public GameObject[] rightStagedLights;
		public GameObject[] leftLights;
		public GameObject[] rightLights;
		public GameObject fullTreeLabel;
		public GameObject proTreeLabel;
		
		public GameObject[] leftStagedLightsOn;
		public GameObject[] rightStagedLightsOn;
		public GameObject[] leftLightsOn;
		public GameObject[] rightLightsOn;
		
		public Texture greenOn;
		public Texture greenOff;
		
		public Texture yellowOn;
		public Texture yellowOff;
		
		public Texture redOn;
		public Texture redOff;
		
		public RaceTiming timing;
		
		/// <summary>
		/// timing must be assigned before Start runs, or the subscriptions fail.
		/// </summary>
		private void Start () {
		timing.RedLight += HandleRedLight;
		timing.GreenLight += HandleGreenLight;
		timing.YellowLight += HandleYellowLight;
		timing.Staged += HandleStaged;
		timing.Reset += HandleReset;
		
		Debug.Log("UITree Initialized");
		
		}
		
		/// <summary>
		/// AllOff only covers indices 0 to 3, so the red bulb at index 4 is reset separately
		/// afterwards.
		/// </summary>
		private void HandleReset(){
			Debug.Log("RESET TREE");
			AllOff(0);
			AllOff(1);
			
			ToggleLight(leftStagedLightsOn[0], leftStagedLights[0]);
			ToggleLight(leftStagedLightsOn[1], leftStagedLights[1]);
			ToggleLight(leftStagedLightsOn[2], leftStagedLights[2]);
			ToggleLight(leftStagedLightsOn[3], leftStagedLights[3]);
			
			ToggleLight(rightStagedLightsOn[0], rightStagedLights[0]);
			ToggleLight(rightStagedLightsOn[1], rightStagedLights[1]);
			ToggleLight(rightStagedLightsOn[2], rightStagedLights[2]);
			ToggleLight(rightStagedLightsOn[3], rightStagedLights[3]);
			
			ToggleLight(leftLightsOn[4], leftLights[4]);
			ToggleLight(rightLightsOn[4], rightLights[4]);
		}
		
		/// <summary>
		/// Bulbs 0 and 1 light on any staged event, while bulbs 2 and 3 light only when fullyStaged
		/// is true. A lane index other than 0 or 1 changes nothing.
		/// </summary>
		private void HandleStaged(int laneIndex, bool fullyStaged){
			Debug.Log("\tIn HandleStaged");
			if(laneIndex == 0){
				ToggleLight(leftStagedLights[0], leftStagedLightsOn[0]);
				ToggleLight(leftStagedLights[1], leftStagedLightsOn[1]);
				if(fullyStaged){
					ToggleLight(leftStagedLights[2], leftStagedLightsOn[2]);
					ToggleLight(leftStagedLights[3], leftStagedLightsOn[3]);	
				}
			}	
			else if(laneIndex == 1){
				ToggleLight(rightStagedLights[0], rightStagedLightsOn[0]);
				ToggleLight(rightStagedLights[1], rightStagedLightsOn[1]);
				if(fullyStaged){
					ToggleLight(rightStagedLights[2], rightStagedLightsOn[2]);
					ToggleLight(rightStagedLights[3], rightStagedLightsOn[3]);	
				}
			}
		}
		
		/// <summary>
		/// lightIndex is one-based, so lightIndex 1 lights element 0. Any lane other than 0 goes to
		/// the right side.
		/// </summary>
		private void HandleYellowLight(int laneIndex, int lightIndex){
			if(laneIndex == 0){
				ToggleLight(leftLights[lightIndex - 1], leftLightsOn[lightIndex - 1]);
			}
			else{
				ToggleLight(rightLights[lightIndex - 1], rightLightsOn[lightIndex - 1]);
			}
		}
		
		/// <summary>
		/// The red bulb sits at index 4 of the tree arrays.
		/// </summary>
		private void HandleRedLight(int laneIndex){
			if(laneIndex == 0){
				ToggleLight(leftLights[4], leftLightsOn[4]);
			}		
			else{
				ToggleLight(rightLights[4], rightLightsOn[4]);
			}
		}
		
		/// <summary>
		/// The green bulb sits at index 3, after the amber bulbs.
		/// </summary>
		private void HandleGreenLight(int laneIndex){
			if(laneIndex == 0){
				ToggleLight(leftLights[3], leftLightsOn[3]);
			}		
			else{
				ToggleLight(rightLights[3], rightLightsOn[3]);
			}
		}
		
		/// <summary>
		/// The first object is always deactivated before the second is activated.
		/// </summary>
		private void ToggleLight(GameObject lightHide, GameObject lightShow){
			lightHide.SetActive(false);
			lightShow.SetActive(true);
		}
		
		public void AllOff(int laneIndex){
			if(laneIndex == 0){
				ToggleLight(leftLightsOn[0], leftLights[0]);
				ToggleLight(leftLightsOn[1], leftLights[1]);
				ToggleLight(leftLightsOn[2], leftLights[2]);
				ToggleLight(leftLightsOn[3], leftLights[3]);
			}
			else{
				ToggleLight(rightLightsOn[0], rightLights[0]);
				ToggleLight(rightLightsOn[1], rightLights[1]);
				ToggleLight(rightLightsOn[2], rightLights[2]);
				ToggleLight(rightLightsOn[3], rightLights[3]);
			}
		}
		
		void Update () {
		}
}
