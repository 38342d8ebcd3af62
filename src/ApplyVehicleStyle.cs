/*
 * Sets a car's visible accessories and paint from a Style. It finds the hood and spoiler children
 * under "Car" and the four wheel holders, shows or hides parts by name, replaces wheel models
 * loaded from Resources, and recolors the body, hood and spoiler materials. SetAccessories is the
 * entry point, and it calls LoadStyleComponents first, so the part arrays are rebuilt before
 * anything reads them. mainMaterial is shared state: SetColor may replace it, and SetHoodColor and
 * SetSpoilerColor then copy its color onto the hood and spoiler. The style stored by
 * SetAccessories is read later by SetHoodColor, SetupWheels and the parameterless SetColor.
 */
using UnityEngine;



using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;



public class ApplyVehicleStyle : MonoBehaviour
{
	public Material mainMaterial;
	public Material alternativeMaterial;
	public bool useAlternativeMaterial = false;
	public MeshRenderer bodyRenderer;
	public int materialIndex = 0;
	public bool showScoop = false;
	public bool showWheelieBars = false;
	public bool isMatte = false;
	public bool isBlackWheels = false;
	public GameObject wheelieBars;

	public GameObject[] hoods;
	public GameObject[] spoilers;
	
	public GameObject leftFront;
	public GameObject rightFront;
	
	public GameObject leftRear;
	public GameObject rightRear;
	
	public GameObject leftFrontHolder;
	public GameObject rightFrontHolder;
	
	public GameObject leftRearHolder;
	public GameObject rightRearHolder;
	
	public Style style;
	
	void Start () 
	{
	}
    /// <summary>
    /// Reports the current paint color from mainMaterial, which SetColor may have replaced with
    /// another material.
    /// </summary>
    public Color Color
    {
        get {return mainMaterial.color;}
    }
	/// <summary>
	/// Resets both arrays to empty before scanning, so repeated calls don't pile up duplicates.
	/// Matching is by substring, so a child whose name contains both "Hood" and "Spoiler" lands in
	/// both arrays. Children named "Car", "wheelFL", "wheelFR", "wheelRL" and "wheelRR" must exist,
	/// because Find returns null and the following access would throw.
	/// </summary>
	public void LoadStyleComponents()
	{
		hoods = new GameObject[0];
		spoilers = new GameObject[0];
		
		foreach(Transform child in transform.Find("Car")) 
		{
			if(child.name.Contains("Hood"))
			{
				hoods = Utility.AddToGameObjectArray(child.gameObject,hoods);
			}
			
			if(child.name.Contains("Spoiler"))
			{
				spoilers = Utility.AddToGameObjectArray(child.gameObject,spoilers);
			}
		}
		
		leftFrontHolder = transform.Find("wheelFL").gameObject;
		rightFrontHolder = transform.Find("wheelFR").gameObject;
		leftRearHolder = transform.Find("wheelRL").gameObject;
		rightRearHolder = transform.Find("wheelRR").gameObject;

	}

	public void ApplyStyle()
	{
		
	}
	
	/// <summary>
	/// Overload that always repaints the body from the style.
	/// </summary>
	public void SetAccessories(Style style)
	{
		SetAccessories(style,true);
	}
	
	/// <summary>
	/// With forceColor false the body keeps its current paint, but the hood and spoiler are still
	/// tinted with mainMaterial's color.
	/// </summary>
	public void SetAccessories(Style style, bool forceColor)
	{
		this.style = style;
		LoadStyleComponents();
		
		// Turn off the existing sets of accessories.
		foreach(GameObject hood in hoods)
		{
			hood.SetActive(false);
		}
		
		foreach(GameObject spoiler in spoilers)
		{
			spoiler.SetActive(false);
		}
		
		// Turn on the stock accessories, as they may not be selected.
		foreach(GameObject hood in hoods)
		{
			// Every hood whose name contains "Stock" is re-enabled whatever is selected.
			// SetHoodColor later enables the chosen hood as well and does not hide the stock one.
			if(hood.name.Contains("Stock"))
			{
				hood.SetActive(true);
			}
		}
		
		// Set the wheel accessories.
		if(style.Wheels != null)
		{
			SetupWheels();
		}
		
		// Handle stock bodywork.
		if(style.Spoiler == null || style.Spoiler.Length == 0)
		{
			// Empty or null names become "Stock" and are written back into the caller's Style
			// object. The matching below then resolves them to "Spoiler_Stock" and "Hood_Stock".
			style.Spoiler = "Stock";
		}
		
		if(style.Hood == null || style.Hood.Length == 0)
		{
			style.Hood = "Stock";
		}
		
		// Handle superchargers
		if(style.Hood == "Stock" && style.HasSupercharger)
		{
			foreach(GameObject hood in hoods)
			{
				if(hood.name.Contains("Supercharger"))
				{
					hood.SetActive(true);
				}
			}
		}
		
			// Set the spoiler accessorie.
			if(style.Spoiler != null)
			{
				foreach(GameObject spoiler in spoilers)
				{
					// The match is exact: for example, Spoiler "Wing" enables only a child named
					// "Spoiler_Wing". An unmatched name leaves every spoiler hidden.
					if(spoiler.name == "Spoiler_"+style.Spoiler)
					{
						spoiler.SetActive(true);
					}
				}
			}
		
		// Set the hood accessory.
		// Set the color of the stock or scoop depending on the selection
		SetHoodColor();
		SetSpoilerColor();
		// wheelieBars must be assigned in the inspector, because LoadStyleComponents does not look
		// it up.
		wheelieBars.SetActive(style.HasWheelieBar);
		
			if(forceColor)
			{
				SetColor();
			}
	}
	
	/// <summary>
	/// Only the child named exactly "Spoiler_Stock" is repainted. Its first material gets the
	/// "White" texture so that the tint shows as the body color.
	/// </summary>
	void SetSpoilerColor()
	{
		foreach(GameObject spoiler in spoilers)
		{
			if(spoiler.name == "Spoiler_Stock")
			{
				spoiler.GetComponent<Renderer>().materials[0].mainTexture = (Texture)Resources.Load("White");
				spoiler.GetComponent<Renderer>().materials[0].color = mainMaterial.color;
			} 
		}
	}
	
	/// <summary>
	/// Enables the hood named "Hood_"+style.Hood. It repaints the stock, scoop and cowl hoods
	/// whether they are active or not, so hidden ones already carry the current color. The cowl
	/// uses material slot 1; the others use slot 0.
	/// </summary>
	void SetHoodColor()
	{
		// Set the hood accessory.
		// Set the color of the stock or scoop depending on the selection
		foreach(GameObject hood in hoods)
		{
			if(hood.name == "Hood_"+style.Hood)
			{
				hood.SetActive(true);
			}
			
			if(hood.name == "Hood_Stock")
			{
					hood.GetComponent<Renderer>().materials[0].mainTexture = (Texture)Resources.Load("White");
					hood.GetComponent<Renderer>().materials[0].color = mainMaterial.color;
			}
			else if(hood.name == "Hood_Scoop")
			{
					hood.GetComponent<Renderer>().materials[0].mainTexture = (Texture)Resources.Load("White");
					hood.GetComponent<Renderer>().materials[0].color = mainMaterial.color;
			}
			else if(hood.name == "Hood_Cowl")
			{
					hood.GetComponent<Renderer>().materials[1].mainTexture = (Texture)Resources.Load("White");
					hood.GetComponent<Renderer>().materials[1].color = mainMaterial.color;
			}
		}
	}
	
	void SetupWheels()
	{
		string wheelLevel = style.Wheels;
		// Pads one-character levels with a zero: "7" becomes "07", which gives resource names such
		// as "07Whl Drag FL".
		wheelLevel = wheelLevel.Length == 1 ? "0"+wheelLevel : wheelLevel;
		
		// An empty string has length 0, so it is not padded and exits here with the current wheels
		// kept.
		if(wheelLevel == string.Empty)
		{
			return;
		}
		
		// Each holder's first child is taken as its current wheel. Its local transform is saved
		// before it is destroyed, so that the replacement can take exactly its place.
		Vector3 origLeftFrontScale = leftFrontHolder.transform.GetChild(0).localScale;
		Vector3 origLeftFrontPosition = leftFrontHolder.transform.GetChild(0).localPosition;
		Quaternion origLeftFrontRotation = leftFrontHolder.transform.GetChild(0).localRotation;
		
		Vector3 origRightFrontScale = rightFrontHolder.transform.GetChild(0).localScale;
		Vector3 origRightFrontPosition = rightFrontHolder.transform.GetChild(0).localPosition;
		Quaternion origRightFrontRotation = rightFrontHolder.transform.GetChild(0).localRotation;
		
		Vector3 origLeftRearScale = leftRearHolder.transform.GetChild(0).localScale;
		Vector3 origLeftRearPosition = leftRearHolder.transform.GetChild(0).localPosition;
		Quaternion origLeftRearRotation = leftRearHolder.transform.GetChild(0).localRotation;
		
		Vector3 origRightRearScale = rightRearHolder.transform.GetChild(0).localScale;
		Vector3 origRightRearPosition = rightRearHolder.transform.GetChild(0).localPosition;
		Quaternion origRightRearRotation = rightRearHolder.transform.GetChild(0).localRotation;
		
		// Unity destroys objects at the end of the frame, so the old children briefly remain. The
		// new wheels are appended after them, and the code below refers to the new objects
		// directly rather than by child index.
		Destroy(leftFrontHolder.transform.GetChild(0).gameObject);
		Destroy(rightFrontHolder.transform.GetChild(0).gameObject);
		Destroy(leftRearHolder.transform.GetChild(0).gameObject);
		Destroy(rightRearHolder.transform.GetChild(0).gameObject);
		
		// A missing resource makes Instantiate throw. A loaded object that is not a GameObject
		// turns into null through the "as" cast.
		GameObject wheelFL = Instantiate(Resources.Load(wheelLevel+"Whl Drag FL")) as GameObject;
		GameObject wheelFR = Instantiate(Resources.Load(wheelLevel+"Whl Drag FR")) as GameObject;
		GameObject wheelRL = Instantiate(Resources.Load(wheelLevel+"Whl Drag RL")) as GameObject;
		GameObject wheelRR = Instantiate(Resources.Load(wheelLevel+"Whl Drag RR")) as GameObject;
		
		// Assigning parent keeps the world transform, which is why the saved local values are
		// reapplied below.
		wheelFL.transform.parent = leftFrontHolder.transform;
		wheelFR.transform.parent = rightFrontHolder.transform;
		wheelRL.transform.parent = leftRearHolder.transform;
		wheelRR.transform.parent = rightRearHolder.transform;

		
		wheelFL.transform.localScale = origLeftFrontScale;
		wheelFR.transform.localScale = origRightFrontScale;
		wheelRL.transform.localScale = origLeftRearScale;
		wheelRR.transform.localScale = origRightRearScale;
		
		wheelFL.transform.localPosition = origLeftFrontPosition;
		wheelFR.transform.localPosition = origRightFrontPosition;
		wheelRL.transform.localPosition = origLeftRearPosition;
		wheelRR.transform.localPosition = origRightRearPosition;
		
		
		wheelFL.transform.localRotation = origLeftFrontRotation;
		wheelFR.transform.localRotation = origRightFrontRotation;
		wheelRL.transform.localRotation = origLeftRearRotation;
		wheelRR.transform.localRotation = origRightRearRotation;
		
		// Wheels must be numeric, because int.Parse throws otherwise. For levels above 6, for
		// example "07", each wheel moves 0.1 along its world forward axis: left wheels along it,
		// right wheels against it.
		if(int.Parse(wheelLevel) > 6)
		{
			wheelFL.transform.localPosition = wheelFL.transform.localPosition + wheelFL.transform.forward * 0.1f;
			wheelFR.transform.localPosition = wheelFR.transform.localPosition + (-wheelFR.transform.forward) * 0.1f;
			
			wheelRL.transform.localPosition = wheelRL.transform.localPosition + wheelRL.transform.forward * 0.1f;
			wheelRR.transform.localPosition = wheelRR.transform.localPosition + (-wheelRR.transform.forward) * 0.1f;
		}
		
		// Only each root object's layer is set; the layer of its child objects is left unchanged.
		wheelFL.layer = leftFrontHolder.layer;
		wheelFR.layer = rightFrontHolder.layer;
		wheelRL.layer = leftRearHolder.layer;
		wheelRR.layer = rightRearHolder.layer;

		if(isBlackWheels)
		{
			MakeWheelBlack(wheelFL);
			MakeWheelBlack(wheelFR);
			MakeWheelBlack(wheelRL);
			MakeWheelBlack(wheelRR);
			
		}

		// Only the front-left holder is checked. The other three holders are then expected to
		// carry a Wheel component too.
		if(leftFrontHolder.GetComponent<Wheel>() != null)
		{
			leftFrontHolder.GetComponent<Wheel>().model = wheelFL;
			rightFrontHolder.GetComponent<Wheel>().model = wheelFR;
			leftRearHolder.GetComponent<Wheel>().model = wheelRL;
			rightRearHolder.GetComponent<Wheel>().model = wheelRR;
		}
	}
	
	/// <summary>
	/// Copies the renderer's materials, makes slot 0 black with grey specular and 0.5 reflection,
	/// and then writes the array back. The shader must expose "_Reflection", "_Color" and
	/// "_SpecColor".
	/// </summary>
	void MakeWheelBlack(GameObject wheel)
	{
		Material[] mats = new Material[wheel.GetComponent<Renderer>().materials.Length];
		wheel.GetComponent<Renderer>().materials.CopyTo(mats,0);
		mats[0].SetFloat("_Reflection",0.5f);
		mats[0].SetColor("_Color", new Color(0,0,0));
		mats[0].SetColor("_SpecColor", new Color(0.5f,0.5f,0.5f));
		wheel.GetComponent<Renderer>().materials = mats;
	}
	
	/// <summary>
	/// Always clones mainMaterial first. With useAlternativeMaterial and a body renderer, the clone
	/// takes the color, replaces slot materialIndex and becomes mainMaterial, with no reflection
	/// change. Otherwise the renderer's own material at materialIndex is reused instead of the
	/// clone and takes a reflection of 0 when matte or 0.2 when not.
	/// </summary>
	public void SetColor(Color color)
	{
		alternativeMaterial = new Material(mainMaterial);
		
		if(useAlternativeMaterial && bodyRenderer != null)
		{
			// materialIndex must be below the material count, for example 0 for a single-material
			// body.
			Material[] bodyMaterials = new Material[bodyRenderer.materials.Length];
			bodyRenderer.materials.CopyTo(bodyMaterials,0);
		
			// Override the color of the main material.
			alternativeMaterial.color = color;
			
			// Create a new material to replace it.
			bodyMaterials[materialIndex] = alternativeMaterial;
			
			mainMaterial = alternativeMaterial;
			
			bodyRenderer.materials = bodyMaterials;
			
			SetHoodColor();
			SetSpoilerColor();
		}
		else if(bodyRenderer == null)
		{
			// With no body renderer, the color goes straight onto the current mainMaterial object,
			// affecting any renderer that shares it.
			mainMaterial.color = color;
			SetHoodColor();
			SetSpoilerColor();
		}
		else
		{
			Material[] bodyMaterials = new Material[bodyRenderer.materials.Length];
			bodyRenderer.materials.CopyTo(bodyMaterials,0);
		
			// Override the color of the main material.
			alternativeMaterial = bodyMaterials[materialIndex];
			alternativeMaterial.color = color;
			
			// Make matte cars not shine.
			if(isMatte)
			{
				alternativeMaterial.SetFloat("_Reflection",0.0f);
			}
			else
			{
				alternativeMaterial.SetFloat("_Reflection",0.2f);
			}
			
			bodyMaterials[materialIndex] = alternativeMaterial;
			
			mainMaterial = alternativeMaterial;
			
			bodyRenderer.materials = bodyMaterials;
			
			SetHoodColor();
			SetSpoilerColor();
		}
	}
	
	/// <summary>
	/// Takes the color from style.Color, and the alternative path also sets reflection by isMatte.
	/// When useAlternativeMaterial is false the body renderer is left alone, even if one exists,
	/// and only mainMaterial is tinted.
	/// </summary>
	void SetColor()
	{
		alternativeMaterial = new Material(mainMaterial);
	
		if(useAlternativeMaterial && bodyRenderer != null)
		{
			Material[] bodyMaterials = new Material[bodyRenderer.materials.Length];
			bodyRenderer.materials.CopyTo(bodyMaterials,0);
		
			// Override the color of the main material.
			alternativeMaterial.color = style.Color;
			
			// Make matte cars not shine.
			if(isMatte)
			{
				alternativeMaterial.SetFloat("_Reflection",0.0f);
			}
			else
			{
				alternativeMaterial.SetFloat("_Reflection",0.2f);
			}
			
			// Create a new material to replace it.
			bodyMaterials[materialIndex] = alternativeMaterial;
			
			mainMaterial = alternativeMaterial;
			
			bodyRenderer.materials = bodyMaterials;
			
			SetHoodColor();
			SetSpoilerColor();
		}
		else
		{
			mainMaterial.color = style.Color;
			SetHoodColor();
			SetSpoilerColor();
		}

	}
	
}
