/*
 * Drives level progression in the main scene: a coroutine counts unpaused time up to
 * timeToChangeLevel, shows progress as a percentage, then calls OnLevelUp.LevelUp and starts
 * counting again. Awake resets the current score and loads the high score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager_Mono : MonoBehaviour {

	public OnLevelUp l;
	public float baseSpeedPerLevel = 3;
	public UILabel levelGUI;
	public UILabel timeToLevel_GUI;

	public List<Color> onLevelPathColors = new List<Color>();
	public int timeToChangeLevel = 20;
	public AudioClip onLevelChange_Sound;
	public List<Path> paths = new List<Path>();
	
	Manager_Mono _instance;

	/// <summary>
	/// Scales timeToChangeLevel times the current level by how much the speed has grown: with 20,
	/// level 2, start speed 10 and actual speed 15, it gives 40 × (1 + 5/15) ≈ 53.3.
	/// </summary>
	float scoreThreshhold {
		get {
			float difSpeed = BelriTra.TranslatorParent.actualSpeed - _startingSpeed;
			float levelThreshhold = timeToChangeLevel * Manager.currentLevel;
			levelThreshhold *= 1+difSpeed/BelriTra.TranslatorParent.actualSpeed;
			return levelThreshhold;
		}
	}
	
	void Awake () {
		l = GetComponent<OnLevelUp>();
		Manager.currentScore = 0;

		// _instance is an instance field, so each new instance starts with it null and this check
		// never destroys anything.
		if(_instance != null && _instance != this) {
			Destroy(gameObject);
		}
		_instance = this;

		Manager.LoadScore();
	}

	float _startingSpeed;

	void Start () {
		Manager.currentLevel = 0;

		if(Application.loadedLevelName == "Scene.MainLevel") {
			_startingSpeed = BelriTra.TranslatorParent.actualSpeed;
			StartCoroutine(ChangeLevels_Coroutine());
		}
	}

	IEnumerator ChangeLevels_Coroutine() {
		while(true) {
			// While stopped, the loop only polls once per tick and starts no wait.
			if(!BelriTra.TranslatorParent.stopped) {
				yield return StartCoroutine(WaitForLevelChange());
				OnLevelChange();
			}
			yield return new WaitForSeconds(Time.deltaTime);
		}
	}

	IEnumerator WaitForLevelChange() {
		float waitTime = 0;
		while(waitTime < timeToChangeLevel) {
			yield return new WaitForSeconds(Time.deltaTime);
			if(!BelriTra.TranslatorParent.stopped) {
				waitTime += Time.deltaTime;
				// The value is truncated to an int for display, so 7.5 of 20 seconds shows "37%".
				float levelPercentage = (waitTime/timeToChangeLevel) * 100;
				timeToLevel_GUI.text = ((int)levelPercentage).ToString() + "%";
			}
		}
		yield break;
	}

	//ADD TO SCORE
	void IncrementScore() {
		Manager.currentScore++;
	}

	void OnLevelChange() {
		l.LevelUp();
	}

}
