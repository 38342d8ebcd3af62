using UnityEngine;

/// <summary>
/// A round gauge (tachometer, tyre temperature): the needle turns from minAngle at minValue to
/// maxAngle at maxValue.
/// </summary>
public class CircularGauage : MonoBehaviour
{
	public Transform needle;
	public float minValue = 0f;
	public float maxValue = 10000f;
	public float minAngle = 120f;
	public float maxAngle = -120f;

	public float value;

	public void SetValue(float newValue)
	{
		value = Mathf.Clamp(newValue, minValue, maxValue);
		if (needle != null)
			needle.localRotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(minAngle, maxAngle, (value - minValue) / (maxValue - minValue)));
	}
}
