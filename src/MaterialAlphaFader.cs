/*
 * Fades a material's alpha toward lowerThreshhold or higherThreshhold by disableSpeed per second;
 * RadioVisibility activates the object and picks the direction from the current alpha.
 */
using System.Collections;
using UnityEngine;

public class MaterialAlphaFader : MonoBehaviour {

	public Transform t {get; private set;}
	public float lowerThreshhold;
	public float higherThreshhold = 1;
	public float disableSpeed = 5;
	public bool initiallyHide;

	private GameObject _go;
	private Renderer r;
	private Material m;

	void Awake () {
		t = transform;
		_go = gameObject;
		r = renderer;
		m = r.material;

		_go.SetActive(!initiallyHide);
	}

	public void RadioVisibility() {
		_go.SetActive(true);

		// Alpha at or below lowerThreshhold fades in; anything above it fades out.
		bool goToInvis = false;
		if(m.color.a <= lowerThreshhold) {
			goToInvis = true;
		}
		if(m.color.a >= higherThreshhold) {
			goToInvis = false;
		}

		StartCoroutine(ChangeMaterialAlpha(goToInvis));
	}

	IEnumerator ChangeMaterialAlpha(bool fadeIn) {
		while(true) {
			yield return new WaitForSeconds(Time.deltaTime);
			if(fadeIn ? FadedIn() : FadedOut()) {
				yield break;
			}
		}
	}

	bool FadedOut() {
		if(m.color.a > lowerThreshhold) {
			m.color = new Color(m.color.r, m.color.g, m.color.b, m.color.a - Time.deltaTime * disableSpeed);
		} else {
			// Once alpha is at or below lowerThreshhold, the object is deactivated.
			_go.SetActive(false);
		}

		return false;
	}

	bool FadedIn() {
		if(m.color.a < higherThreshhold) {
			// Clamp(higher, 0, a + step) yields the smaller of the two values, so alpha stops
			// exactly at higherThreshhold.
			m.color = new Color(m.color.r, m.color.g, m.color.b, Mathf.Clamp(higherThreshhold, 0, m.color.a + Time.deltaTime * disableSpeed));
		} else {
			return true;
		}

		return false;
	}

}
