// Stand-in for the NGUI UI library: the widgets the game's screens hold (labels, sliders, textures,
// sprites, buttons). Nothing is drawn; the host prints label text in place of a renderer.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float current;

	// Clamped to 0..1; a change calls every onChange listener, as NGUI does.
	public float value
	{
		get { return current; }
		set
		{
			float next = Mathf.Clamp(value, 0f, 1f);
			if (next == current)
			{
				return;
			}
			current = next;
			foreach (EventDelegate listener in new List<EventDelegate>(onChange))
			{
				if (listener != null)
				{
					listener.Execute();
				}
			}
		}
	}
}

public class EventDelegate
{
	public delegate void Callback();

	Callback call;

	public EventDelegate(Callback call)
	{
		this.call = call;
	}

	public bool Execute()
	{
		if (call == null)
		{
			return false;
		}
		call();
		return true;
	}
}

public class UITexture : MonoBehaviour
{
	public Color color = Color.white;
	public Texture mainTexture;
}

public class UISprite : MonoBehaviour
{
	public int width;
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
}
