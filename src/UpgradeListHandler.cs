using UnityEngine;

/// <summary>
/// The upgrade shop: one ModificationDisplay card per modification of the chosen type.
/// </summary>
public class UpgradeListHandler : MonoBehaviour
{
	public static UpgradeListHandler Instance;

	public ItemList list;
	public GameObject cardPrefab;
	public ModificationType type = ModificationType.ENGINE;

	bool shown;

	void OnEnable()
	{
		Instance = this;
		ApplyFilter(type, true);
	}

	/// <summary>
	/// Tab buttons call this with their type.
	/// </summary>
	public void ShowType(ModificationType type)
	{
		ApplyFilter(type, false);
	}

	/// <summary>
	/// Lists the cards of one type; the list is rebuilt when the type changes or when asked to
	/// refresh.
	/// </summary>
	public void ApplyFilter(ModificationType type, bool refresh)
	{
		if (shown && type == this.type && !refresh)
			return;
		this.type = type;
		shown = true;
		Modification[] mods = new Modification[0];
		foreach (Modification mod in Modification.Modifications)
		{
			if (mod.type == type)
			{
				System.Array.Resize(ref mods, mods.Length + 1);
				mods[mods.Length - 1] = mod;
			}
		}
		list.Instantiate(cardPrefab, mods);
	}
}
