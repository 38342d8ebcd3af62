using UnityEngine;

public class UIUtility
{
	/// <summary>
	/// Lights a toggle button when on and greys it out when off.
	/// </summary>
	public static void SetState(UIButton button, bool on)
	{
		button.defaultColor = on ? Color.white : Color.grey;
	}
}
