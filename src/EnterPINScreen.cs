/*
 * A PIN keypad whose digit buttons feed Entry, with Done acting on the typed text. When isRemote
 * is set, Done appends the entry to remoteAddress as a password query and a coroutine applies the
 * reply as rewards. Otherwise it joins a listed multiplayer race whose password matches. OnEnable
 * clears the entry and resets isRemote, so isRemote must be set after the screen is enabled.
 */
using UnityEngine;

public class EnterPINScreen : MonoBehaviour {
	public UILabel current;
	public bool isRemote = false;
	public string remoteAddress = "http://remote.example/NoLimit/Remote/RemoteV2.aspx";
	public static EnterPINScreen Instance;
	
	private string url = string.Empty;
	
	void Start() {
		Instance = this;
	}
	
	public void OnEnable() {
		if (Instance == null)
			Instance = this;
		Clear();
	}

	public void Backspace() {
		if (current.text.Length > 0)
			current.text = current.text.Substring(0, current.text.Length -1);
	}
	
	public void Clear() {
		current.text = string.Empty;
		isRemote = false;
	}
	
	public void Entry(string character) {
		// Input stops at six characters, and later presses are ignored.
		if (current.text.Length == 6)
				return;
		// A second decimal point is rejected, so at most one can appear.
		if (current.text.Contains(".") && character == ".")
			return;
		current.text = current.text + character;
	}
	
	public void Cancel() {
		gameObject.SetActive(false);
	}
	
	System.Collections.IEnumerator MakeWebRequest() {
		Debug.Log("Making request");
		WWW myWWW = new WWW(url);
		yield return myWWW;
		string unlockString = myWWW.text.Trim();
		int gold = 0;
		long cash = 0;
		int level = 0;
		int ads = 0;
		int membership = 0;
		// The reply is read as comma-separated gold, cash, level, ads and membership. A field that
		// fails to parse is left at zero, and the checks below ignore zero.
		string[] data = unlockString.Split(",".ToCharArray());
		int.TryParse(data[0], out gold);
		long.TryParse(data[1], out cash);
		int.TryParse(data[2], out level);
		int.TryParse(data[3], out ads);
		int.TryParse(data[4], out membership);
		if (gold > 0)
			GameState.AddGold(gold);
		if (cash > 0)
			GameState.AddCash(cash);
		// Level replaces CareerProgress outright instead of adding to it.
		if (level > 0)
			GameState.CareerProgress = level;
		if (ads > 0)
			GameState.EnableAds = false;
		if (membership > 0)
			GameState.IsMember = true;
		UIController.Instance.PopMessage("Success - thanks!");
		gameObject.SetActive(false);
		Debug.Log("Response: " + myWWW.text);
	}
	
	public void Done() {
		Debug.Log("Done entering passcode");
		bool foundRace = false;
		if (isRemote == true) {
			Debug.Log("Is Remote!");
			url = remoteAddress + "?password=" + current.text;
			StartCoroutine(MakeWebRequest());
		} else {
			foreach (MultiplayerRace race in MultiplayerManager.Instance.GetRaces()) {
				string inputPin = current.text;
				// Races with a null or empty password can never match a PIN.
				if (race.password != null && race.password != string.Empty) {
					if (race.password == inputPin) {
						// The join is blocked only when cash is short and the payout's gold cost
						// also exceeds the player's gold.
						if (race.payout > GameState.Cash && Utility.CashCostToGoldCost(race.payout) > GameState.Gold) {
							UIController.Instance.BuyGold("You don't have enough cash for that wager. You can buy gold to continue.");
							gameObject.SetActive(false);
							return;
						}
							
						Debug.Log("Found the race!!");
						MultiplayerManager.Instance.JoinRace(race);
						foundRace = true;
						gameObject.SetActive(false);
					}
				}
			}
			if (foundRace == false) {
				UIController.Instance.PopMessage("Race not found!");
			}
		}
	}
	
	public void Entry1() {
		Entry("1");
	}
	
	public void Entry2() {
		Entry("2");
	}
	
	public void Entry3() {
		Entry("3");
	}
	
	public void Entry4() {
		Entry("4");
	}
	
	public void Entry5() {
		Entry("5");
	}
	
	public void Entry6() {
		Entry("6");
	}
	
	public void Entry7() {
		Entry("7");
	}
	
	public void Entry8() {
		Entry("8");
	}
	
	public void Entry9() {
		Entry("9");
	}
	
	public void Entry0() {
		Entry("0");	
	}
	
	public void EntryPoint() {
		Entry(".");	
	}
}
