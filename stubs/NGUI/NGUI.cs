// A small replacement for the NGUI classes the game calls: its label, NGUITools.RandomRange and the
// inventory's items, database and equipment, written from their callers.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour {

	public string text;

	public GameObject cachedGameObject {
		get { return gameObject; }
	}
}

public static class NGUITools {

	/// <summary>
	/// From min to max, both included.
	/// </summary>
	public static int RandomRange(int min, int max) {
		return Random.Range(min, max + 1);
	}
}

public class InvBaseItem {
	public int minItemLevel;
	public int maxItemLevel;
}

public class InvGameItem {

	public enum Quality {
		Junk,
		Poor,
		Plain,
		Common,
		Decent,
		Good,
		Fine,
		Great,
		Rare,
		Superb,
		Epic,
		Mythic
	}

	public int id;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;

	public InvGameItem(int id, InvBaseItem item) {
		this.id = id;
		baseItem = item;
	}
}

public class InvDatabase : MonoBehaviour {

	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>
	/// The databases in the scene.
	/// </summary>
	public static InvDatabase[] list {
		get { return FindObjectsOfType<InvDatabase>(); }
	}

	/// <summary>
	/// The item whose index in the first database's list is the ID, or null.
	/// </summary>
	public static InvBaseItem FindByID(int id) {
		InvDatabase[] all = list;
		return all.Length > 0 && id >= 0 && id < all[0].items.Count ? all[0].items[id] : null;
	}
}

public class InvEquipment : MonoBehaviour {

	public List<InvGameItem> equipped = new List<InvGameItem>();

	public void Equip(InvGameItem item) {
		equipped.Add(item);
	}
}
