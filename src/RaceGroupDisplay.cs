/*
 * Shows one race group as a list item. SetData keeps only the group's name, and each enable looks
 * the group up again by that name and refreshes its labels and lock state against career progress.
 */
using UnityEngine;

public class RaceGroupDisplay : MonoBehaviour, IListItem
{
	// Objects
	public RaceGroup raceGroup;
	public UILabel name;
	public UILabel description;
	public UILabel complete;
	public UITexture background;
	
	public string groupName;
	
	public GameObject lockedScreen;
	public GameObject completed;
	
	public CareerRaceListHandler racesHandler;
	
	// Set Data
	public void SetData (object dataObject)
	{
		groupName = ((RaceGroup)dataObject).name;
	}
	
	// When activated
	public void OnEnable ()
	{
		Populate();
	}
	
	// Is this the active item
	public void IsActive()
	{
		
	}
	
	// Show this area's races
	public void ShowRaces()
	{
		Debug.Log("Showing: " + raceGroup.name);
		racesHandler.Populate(raceGroup.groupID);
	}
	
	// Populate labels
	public void Populate()
	{
		raceGroup = RaceGroup.GetByName(groupName);
		Debug.Log(raceGroup.name);
		name.text = raceGroup.name;
		description.text = raceGroup.description;
		
		// Lock
		lockedScreen.SetActive (raceGroup.firstRaceID > GameState.CareerProgress);
		// With CareerProgress 18, Amateur (last race 17) shows as completed and Semi-Pro (first
		// race 18) is unlocked, because both comparisons are strict.
		completed.SetActive (GameState.CareerProgress > raceGroup.lastRaceID);
	}
	
	// Go Racing
	public void GoRacing()
	{
		CareerRaceListHandler.Instance.Populate(raceGroup.groupID);
		RaceScreen.Instance.ShowCareerRaces();
	}
}
