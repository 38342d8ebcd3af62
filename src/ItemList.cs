using UnityEngine;

/// <summary>
/// A scrolling list: one item per datum under this object.
/// </summary>
public class ItemList : MonoBehaviour
{
	public GameObject[] items = new GameObject[0];

	/// <summary>
	/// Replaces the list's items with one copy of the prefab per datum, named by its place in the
	/// list; each copy is handed its datum before it is shown.
	/// </summary>
	public GameObject[] Instantiate(GameObject prefab, object[] data)
	{
		foreach (GameObject item in items)
		{
			Destroy(item);
		}
		items = new GameObject[data.Length];
		for (int i = 0; i < data.Length; i++)
		{
			bool active = prefab.activeSelf;
			prefab.SetActive(false);
			GameObject item = (GameObject)Instantiate(prefab);
			prefab.SetActive(active);
			item.name = prefab.name + " " + (i + 1);
			item.transform.parent = transform;
			item.GetComponent<IListItem>().SetData(data[i]);
			item.SetActive(true);
			items[i] = item;
		}
		return items;
	}
}
