/*
 * Fills the item list with one panel per race group at start, keeping the first started instance
 * as Instance.
 */
using UnityEngine;
using System.Collections;

public class RaceGroupListHandler : MonoBehaviour
{
	public ItemList list;
	public GameObject panelPrefab;
	
	public static RaceGroupListHandler Instance;
	
	// Cache
	private Hashtable cache = new Hashtable();
	
	void Start()
	{
		if (Instance == null)
			Instance = this;
		
		Populate();
	}
	
	public void Populate ()
	{
		list.Instantiate(panelPrefab, RaceGroup.Groups);
	}
}
