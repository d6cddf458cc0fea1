using System.Collections;
using UnityEngine;

/// <summary>
/// Pauses by pausing every AudioSource and setting timeScale to 0; a second call resumes after a
/// three-second countdown.
/// </summary>
public class Pauser : MonoBehaviour {

	public static bool _paused {get; private set;}
	public GameObject unpauseButton;
	public UILabel pauseLabel;
	public AudioClip resumeSound;
	
	public void Pause() {
		if(!_paused) {
			PauseAllAudio(true);
			pauseLabel.text = "Paused!";
			pauseLabel.cachedGameObject.SetActive(true);
			_paused = true;
			Time.timeScale = 0;
			unpauseButton.SetActive(true);
		} else {
			StartCoroutine(UnpauseCountdown_ReEnable());
		}
	}

	IEnumerator UnpauseCountdown_ReEnable() {
		unpauseButton.SetActive(false);
		pauseLabel.cachedGameObject.SetActive(true);
		int initialTime = 3;
		// Real time is used because Time.timeScale is 0 while paused, so scaled time would not
		// advance.
		float goalTime = Time.realtimeSinceStartup + initialTime;
		while(goalTime > Time.realtimeSinceStartup) {
			yield return null;
			// Adding one shows e.g. 2.4 s left as 3, so the label counts 3, 2, 1.
			int timeLeftNum = (int)(goalTime - Time.realtimeSinceStartup) + 1;
			pauseLabel.text = "Resuming in " + timeLeftNum.ToString();
		}
		unpauseButton.SetActive(true);
		pauseLabel.cachedGameObject.SetActive(false);
		_paused = false;
		Time.timeScale = 1;
		PauseAllAudio(false);
		AudioSource.PlayClipAtPoint(resumeSound, Camera.main.transform.position, 0.5f);
	}

	void PauseAllAudio(bool pause) {
		// Resuming unpauses only the sources that the pause paused, from where they stopped.
		AudioSource[] allSources = FindObjectsOfType<AudioSource>();
		foreach(AudioSource a in allSources) {
			if(a != null) {
				if(pause)
					a.Pause();
				else
					a.UnPause();
			}
		}
	}

}
