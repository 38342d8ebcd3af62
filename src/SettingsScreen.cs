/*
 * Settings panel that shows each persisted option as a pair of on/off buttons. Each Enable,
 * Disable or Choose method writes one value to GameState or DataStore and then calls LoadSettings.
 * LoadSettings redraws every toggle pair, the quality choice and the racer name label from the
 * stored values. RacerNameChanged filters and length-checks the typed name before saving it.
 */
using UnityEngine;

public class SettingsScreen : MonoBehaviour {
	
	public UIButton low;
	public UIButton medium;
	public UIButton high;
	public UILabel racerName;
	
	public UIButton enableGooglePlay;
	public UIButton disableGooglePlay;
	
	public UIButton enableSound;
	public UIButton disableSound;
	
	public UIButton enableErrorLogging;
	public UIButton disableErrorLogging;	
	
	public UIButton enableVideoAds;
	public UIButton disableVideoAds;
	
	public Collider inputCollider;
	
	public GameObject googlePlay;
	
	// Use this for initialization
	void Start () {
	
		LoadSettings();
		
		// On iOS or Amazon builds the Google Play controls are hidden and inputCollider is
		// enabled; on other platforms it is the reverse.
		if(GameState.isIOS || GameState.isAmazon)
		{
			googlePlay.SetActive(false);
			inputCollider.enabled = true;
		}
		else
		{
			googlePlay.SetActive(true);
			inputCollider.enabled = false;
		}
	}
	
	public void RacerNameChanged()
	{
		Debug.Log("Name change submitted!");
		
		
		// Removes pipe characters and several upper- and lower-case spellings of a blocked
		// substring before the length check, so the check counts the filtered text.
		racerName.text = racerName.text.Replace("|", string.Empty);
		racerName.text = racerName.text.Replace("NIG", string.Empty);
		racerName.text = racerName.text.Replace("NIg", string.Empty);
		racerName.text = racerName.text.Replace("Nig", string.Empty);
		racerName.text = racerName.text.Replace("nig", string.Empty);
		racerName.text = racerName.text.Replace("nIg", string.Empty);
		racerName.text = racerName.text.Replace("nIG", string.Empty);
		racerName.text = racerName.text.Replace("niG", string.Empty);
		racerName.text = racerName.text.Replace("NiG", string.Empty);

		
		
		
		// Only names of 4 to 20 characters after filtering are saved. Otherwise a message pops up
		// and the filtered text stays in the label without being stored.
		if(racerName.text.Length < 4)
		{
			UIController.Instance.PopMessage("Name must be more than 4 characters long.");
		}
		else if(racerName.text.Length > 20)
		{
			UIController.Instance.PopMessage("Name must be less than 20 characters long.");
		}
		else
		{
			
			
			GameState.RacerName = racerName.text;
			// Reads the name back from GameState so the label shows the value as stored.
			racerName.text = GameState.RacerName;
		}

	}
	
	
	public void EnableErrorLogging()
	{
		GameState.EnableErrorLogging = true;
		LoadSettings();
	}
	
	public void DisableErrorLogging()
	{
		GameState.EnableErrorLogging = false;
		LoadSettings();
	}
	
	public void EnableSound()
	{
		GameState.EnableSound = true;
		LoadSettings();
	}
	
	public void DisableSound()
	{
		GameState.EnableSound = false;
		LoadSettings();
	}
	
	public void EnableVideoAds()
	{
		GameState.EnableVideoAds = true;
		LoadSettings();
	}
	
	public void DisableVideoAds()
	{
		GameState.EnableVideoAds = false;
		LoadSettings();
	}
	
	public void EnableGooglePlay()
	{
		GameState.EnableGooglePlay = true;
		LoadSettings();
	}
	
	public void DisableGooglePlay()
	{
		GameState.EnableGooglePlay = false;
		LoadSettings();
	}
	
	public void ChooseLow()
	{
		Debug.Log("LOW");
		// GraphicsQuality is stored as 1 for low, 2 for medium and 3 for high; LoadSettings reads
		// it with a default of 2.
		DataStore.SetInt("GraphicsQuality", 1);
		LoadSettings();	
	}
	public void ChooseMedium()
	{
		DataStore.SetInt("GraphicsQuality", 2);
		LoadSettings();
	}
	public void ChooseHigh()
	{
		DataStore.SetInt("GraphicsQuality", 3);	
		LoadSettings();
	}
	
	void LoadSettings()
	{
		// All three quality buttons are cleared first, so at most one ends up selected. A stored
		// value outside 1–3 leaves all three off.
		UIUtility.SetState(low, false);
		UIUtility.SetState(medium, false);
		UIUtility.SetState(high, false);		
		racerName.text = GameState.RacerName;
		
		UIUtility.SetState(enableGooglePlay, GameState.EnableGooglePlay);
		UIUtility.SetState(disableGooglePlay, !GameState.EnableGooglePlay);
		
		UIUtility.SetState(enableSound, GameState.EnableSound);
		UIUtility.SetState(disableSound, !GameState.EnableSound);
		
		UIUtility.SetState(enableErrorLogging, GameState.EnableErrorLogging);
		UIUtility.SetState(disableErrorLogging, !GameState.EnableErrorLogging);
		
		UIUtility.SetState(enableVideoAds, GameState.EnableVideoAds);
		UIUtility.SetState(disableVideoAds, !GameState.EnableVideoAds);
		
		switch(DataStore.GetInt("GraphicsQuality", 2))
		{
		case 1:
			UIUtility.SetState(low, true);
			
			break;
		case 2:
			UIUtility.SetState(medium, true);
			break;
		case 3:
			UIUtility.SetState(high, true);
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
