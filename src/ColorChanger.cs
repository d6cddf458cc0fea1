using System.Collections;
using UnityEngine;

/// <summary>
/// Changes the colour of the renderer's material, either at once or by easing towards a target over
/// several frames.
/// </summary>
public class ColorChanger : MonoBehaviour {

	public Renderer r;

	void Awake() {
		if (r == null) r = renderer;
	}

	public void SetColor_OneShot(Color c) {
		r.material.color = c;
	}

	public void SetColor(Color c, float speed) {
		Material m = r.material;

		StartCoroutine(ChangeColor_Coroutine(c, m, speed));
	}

	/// <summary>
	/// Alpha is kept from the current material, so only RGB moves; the loop ends when the RGB
	/// matches.
	/// </summary>
	IEnumerator ChangeColor_Coroutine(Color c, Material m, float speed) {
		float currTime = 0;
		while(m.color != new Color(c.r, c.g, c.b, m.color.a)) {
			yield return new WaitForSeconds(Time.deltaTime);
			Color noAlpha = new Color(c.r, c.g, c.b, m.color.a);
			m.color = Color.Lerp(m.color, noAlpha, Mathf.Clamp(speed * currTime, 0, 1));
			currTime += Time.deltaTime;
		}
		yield break;
	}
}
