/*
 * Each time the object is enabled, it moves along dir until it comes within
 * distanceFromFinalObject of finalObject, then deactivates itself and returns to where it started.
 */
using System.Collections;
using UnityEngine;

public class LevelUp_PathTranslator : MonoBehaviour {

	public Transform emptyGOTransform;
	public float speed;
	public Vector3 dir;
	public Transform finalObject;
	public float distanceFromFinalObject;

	private Transform t;
	private Vector3 startPos = new Vector3();

	void OnEnable() {
		t = transform;
		emptyGOTransform.parent = t.parent;
		emptyGOTransform.position = t.position;

		// The helper was just placed at t's position, so startPos is that position, and Cleanup
		// restores it.
		startPos = emptyGOTransform.position;

		StartCoroutine(Translate());
	}

	IEnumerator Translate() {
		while(Vector3.Distance(finalObject.position, t.position) > distanceFromFinalObject) {
			yield return new WaitForSeconds(Time.deltaTime);
			t.Translate(dir * speed * Time.deltaTime);
		}
		Cleanup();
		yield break;
	}

	void Cleanup() {
		t.gameObject.SetActive(false);
		emptyGOTransform.position = startPos;
		t.position = startPos;
		t.gameObject.SetActive(false);
	}

}
