using UnityEngine;

public class Rotate : MonoBehaviour {

	public float step = 1.0f;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Runs in FixedUpdate, so the spin rate in degrees scales with the physics timestep.
		transform.Rotate(Vector3.up, step);
	}
}
