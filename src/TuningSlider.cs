/*
 * Maps a UI slider's 0–1 position onto the minRatio–maxRatio range, shows the result in a label
 * and sizes a fill sprite to the slider position.
 */
using UnityEngine;
using Enumerations;

public class TuningSlider : MonoBehaviour {
	public string labelFormat = "0.00";
	
	public float minRatio = 0.01f;
	public float maxRatio = 6.5f;
	public  float step = 0.01f;
	
	public UISlider  mySlider;
	public UILabel valueLabel;
	
	public UISprite fillTexture;
	public UISprite backgroundTexture;
	/// <summary>
	/// Set in Start from backgroundTexture.width and used by ValueChange to scale the fill width,
	/// so it is 0 until Start runs.
	/// </summary>
	private int fillTextureMax;
	
	public float range
	{
		get
		{
			return maxRatio - minRatio;
		}
	}
	
	public float Value
	{
		get
		{
			// With the default limits, a slider position of 0.5 gives 0.01 + 6.49 × 0.5 = 3.255.
			return Mathf.Clamp(minRatio + (range * mySlider.value),minRatio,maxRatio);
		}
		set
		{
			// Inverse of the getter, so 3.255 maps back to 0.5; no clamping is done here.
			float newValue = (value - minRatio) / range;
			
			mySlider.value = newValue;
		}
	}
	
	// Use this for initialization
	void Start () {
		fillTextureMax = backgroundTexture.width;


		valueLabel.text = Utility.Round(Value,2).ToString(labelFormat);
		fillTexture.width = Mathf.RoundToInt(fillTextureMax * mySlider.value);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ValueChange()
	{
		valueLabel.text = Utility.Round(Value,2).ToString(labelFormat);
		fillTexture.width = Mathf.RoundToInt(fillTextureMax * mySlider.value);
	}
	
	public void Increase()
	{
		// Reads the clamped Value, adds step in ratio units and writes the sum back through the
		// setter.
		Value += step;
	}
	
	public void Decrease()
	{
		Value -= step;
	}
}
