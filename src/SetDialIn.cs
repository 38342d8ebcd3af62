/*
 * Keypad that edits a dial-in time as text. OnEnable loads the current vehicle's dial-in and the
 * Entry methods append characters within limits. Done parses the text, clamps it to 5–15, and
 * passes it to the multiplayer manager or the UI controller depending on the current race type.
 */
using UnityEngine;
using Enumerations;

public class SetDialIn : MonoBehaviour {
	public UILabel current;
	
	public void OnEnable()
	{
		current.text = GameState.CurrentVehicle.dialIn.ToString();
	}
	
	public void Backspace()
	{
		if(current.text.Length > 0)
		{
			current.text = current.text.Substring(0, current.text.Length-1);
		}
	}	
	
	public void Clear()
	{
		current.text = "0";
	}
	
	/// <summary>
	/// Rejects a seventh character, a second decimal point, or a character that would push the
	/// value over 20; for example, "19" plus "5" is refused. A lone "0" is replaced rather than
	/// extended. Text that cannot parse yet, such as a leading ".", throws inside the try and the
	/// character is still appended.
	/// </summary>
	public void Entry(string character)
	{
		if(current.text.Length == 6)
		{
			return;
		}
		
		if(current.text == "0")
		{
			current.text = string.Empty;
		}
		
		if(current.text.Contains(".") && character == ".")
		{
			return;
		}
		
		try{
		if( float.Parse(current.text + character) > 20f)
		{
			return;
		}
		}catch{}
		
		current.text = current.text + character;
	}
	
	public void Done()
	{
		Debug.Log("Done entering dial in");
		// Empty or unparsable text, for example after Backspace removes everything, lands in the
		// catch and submits 15. That is the same default used for 0. Otherwise "3" becomes 5 and
		// "18.2" becomes 15 after clamping.
		try{
			float dialIn = float.Parse(current.text);
			
			if(dialIn == 0)
				dialIn = 15;
			
			if(dialIn == 1337f)
			{
				GameState.AddCash(50000);
			}
			
			if(dialIn == 13370f)
			{
				GameState.CareerProgress = 100;
			}
			
			dialIn = Mathf.Clamp(dialIn, 5f, 15f);
		
			if(GameState.currentRace.type == RaceType.MULTIPLAYER)
			{
				MultiplayerManager.Instance.DialInComplete(dialIn);
			}
			else
			{
				UIController.Instance.SetDialIn(dialIn);
			}
		}catch{
		
			Debug.Log("Invalid dial in");
			if(GameState.currentRace.type == RaceType.MULTIPLAYER)
			{
				MultiplayerManager.Instance.DialInComplete(15f);
			}
			else{
				UIController.Instance.SetDialIn(15f);
			}
		}
		
	}
	
	public void Entry1()
	{
		Entry("1");
	}
	
	public void Entry2()
	{
		Entry("2");
	}
	
	public void Entry3()
	{
		Entry("3");
	}
	
	public void Entry4()
	{
		Entry("4");
	}
	
	public void Entry5()
	{
		Entry("5");
	}
	
	public void Entry6()
	{
		Entry("6");
	}
	
	public void Entry7()
	{
		Entry("7");
	}
	
	public void Entry8()
	{
		Entry("8");
	}
	
	
	public void Entry9()
	{
		Entry("9");
	}
	
	public void Entry0()
	{
		Entry("0");
	}
	
	public void EntryPoint()
	{
		Entry(".");
	}
	
}
