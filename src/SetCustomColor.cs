using UnityEngine;

/// <summary>
/// The custom paint sliders. Moving one repaints the shown car, which saves the colour with it.
/// </summary>
public class SetCustomColor : MonoBehaviour
{
	public UISlider red;
	public UISlider green;
	public UISlider blue;

	bool updating;

	public void UpdateSliders(Color color)
	{
		updating = true;
		red.value = color.r;
		green.value = color.g;
		blue.value = color.b;
		updating = false;
	}

	/// <summary>
	/// Each slider's onChange calls this.
	/// </summary>
	public void ColorChanged()
	{
		if (!updating)
			UIController.Instance.SetColor(new Color(red.value, green.value, blue.value), false);
	}
}
