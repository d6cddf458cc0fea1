/*
 * Equips each item whose ID resolves in the database onto this GameObject's InvEquipment, adding
 * one if absent, with random quality and level, then removes itself so it runs only once.
 */
using UnityEngine;

/// <summary>
/// Example script that equips multiple items provided an item ID array.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			int maxQuality = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int iid = itemIDs[i];
				InvBaseItem item = InvDatabase.FindByID(iid);

				if (item != null)
				{
					InvGameItem gi = new InvGameItem(iid, item);
					// Random.Range with int arguments excludes the upper bound, so quality is one
					// of 0 through 11.
					gi.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
					gi.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
					eq.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + iid);
			}
		}
		Destroy(this);
	}
}
