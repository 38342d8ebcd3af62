using UnityEngine;

/// <summary>
/// Only holds button references; it has no behavior.
/// </summary>
public class TopMenu : MonoBehaviour {

	public GameObject[] buttons;
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
