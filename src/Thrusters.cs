/*
 * Starts the assigned audio source, then polls TranslatorParent.stopped forever, muting while set
 * and restoring volume otherwise.
 */
using UnityEngine;
using System.Collections;
using BelriTra;

public class Thrusters : MonoBehaviour {
	public AudioClip thrusterSound;
	public AudioSource source;
	public float volume = 0.5f;
	// Use this for initialization
	void Start () {
		StartCoroutine(PlayClip());
		source.Play();
	}
	
	IEnumerator PlayClip () {
		while(true)
		{
			if(TranslatorParent.stopped)
			{
				source.volume = 0f;
			}
			else
			{
				source.volume = volume;
			}
			// Waits about one frame between checks.
			yield return new WaitForSeconds(Time.deltaTime);
		}
	}
}
