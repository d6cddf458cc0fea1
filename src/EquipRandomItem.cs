/*
 * On click, equips a randomly chosen item from the first database's item list onto the assigned
 * equipment, with random quality and level.
 */
using UnityEngine;

/// <summary>
/// Example script that equips a random item when clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		var db = InvDatabase.list[0].items;
		if (db.Count == 0) return;

		int maxQuality = 12;

		int itemID = Random.Range(0, db.Count);
		InvBaseItem item = db[itemID];
		// The list index is passed as the item ID.
		InvGameItem gi = new InvGameItem(itemID, item);
		gi.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		gi.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
		equipment.Equip(gi);
	}
}
