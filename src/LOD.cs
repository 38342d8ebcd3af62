/*
 * Sets detail by turning two GameObject groups on or off: level 1 hides both, 2 shows medium only,
 * 3 shows both, and other levels change nothing.
 */
using UnityEngine;

public class LOD : MonoBehaviour {

	public GameObject[] medium, high;

	public void SetLOD (int level) { 
		switch (level) {
			case 1:
				ToggleObjects(medium, false);
				ToggleObjects(high, false);
			break;
			case 2:
				ToggleObjects(medium, true);
				ToggleObjects(high, false);
				break;
			case 3:
				ToggleObjects(medium, true);
				ToggleObjects(high, true);
				break;
		}
	}

	void ToggleObjects (GameObject[] array, bool makeActive) {
		foreach (GameObject go in array) {
			go.SetActive(makeActive);
		}
	}
}
