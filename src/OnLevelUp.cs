/*
 * Handles a level-up: raises the level and speed, updates the label, plays a sound and may switch
 * to a random theme, fading the old and new themes' skyboxes and the path colors. Awake
 * initializes every theme and applies the first theme's path color instantly.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnLevelUp : MonoBehaviour {

	[System.Serializable]
	public class LevelTheme {
		public Transform skyboxRoot;
		[SerializeField]
		private string _ID = string.Empty;
		public Color pathwayColor = new Color();

		List<MaterialAlphaFader> _skyboxes = new List<MaterialAlphaFader>();

		string _id {get {return _ID;}}

		public void Initialize() {
			// Collects the fader of each direct child; a child without one adds null, which
			// RadioVisiblity skips.
			for(int i = 0; i < skyboxRoot.childCount; i++) {
				_skyboxes.Add(skyboxRoot.GetChild(i).GetComponent<MaterialAlphaFader>());
			}
		}

		public void RadioVisiblity() {
			foreach(MaterialAlphaFader m in _skyboxes)
				if(m != null)
					m.RadioVisibility();
		}
	}

	public AudioClip onLevelUp_Sound;
	public UILabel levelGUI;
	public GameObject underPathGraphical;
	public float speedIncrease = 2.5f;
	public List<ColorChanger> cachedMaterialAlphaFaders = new List<ColorChanger>();
	public List<LevelTheme> themes = new List<LevelTheme>();
	public float materialFadeSpeed = 10;

	LevelTheme _currentTheme;

	void Awake() {
		foreach(LevelTheme t in themes) {
			t.Initialize();
		}

		_currentTheme = themes[0];

		foreach(ColorChanger m in cachedMaterialAlphaFaders) {
			if(m != null) {
				m.SetColor_OneShot(_currentTheme.pathwayColor);
			}
		}
	}

	public void LevelUp() {
		// Nothing changes while the translator is stopped.
		if(BelriTra.TranslatorParent.stopped) {
			return;
		}
		Manager.currentLevel++;
		BelriTra.TranslatorParent.incrementedSpeed += speedIncrease;
		levelGUI.text = Manager.currentLevel.ToString();
		AudioSource.PlayClipAtPoint(onLevelUp_Sound, Camera.main.transform.position, 1);

		SetTheme();

		underPathGraphical.SetActive(true);
	}

	void SetTheme() {
		LevelTheme previousTheme = _currentTheme;
		// The int overload excludes the upper bound, so any theme can be drawn, including the
		// current one, and drawing the current one leaves everything unchanged.
		_currentTheme = themes[Random.Range(0, themes.Count)];

		if(_currentTheme != previousTheme) {
			previousTheme.RadioVisiblity();
			_currentTheme.RadioVisiblity();
			foreach(ColorChanger m in cachedMaterialAlphaFaders) {
				if(m != null) {
					m.SetColor(_currentTheme.pathwayColor, materialFadeSpeed);
				}
			}
		}
	}

}
