using UnityEngine;

/// <summary>
/// The loss screen: Enable, sent by SpaceshipState on death, shows its children (its label and
/// buttons).
/// </summary>
public class LossGUI : MonoBehaviour {

	void Enable() {
		for(int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(true);
		}
	}

}
