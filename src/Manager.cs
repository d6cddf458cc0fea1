/*
 * Holds the score and level globally; SaveScore writes currentScore to PlayerPrefs only when it
 * beats the loaded high score.
 */
using UnityEngine;

public static class Manager {

	public static int highScore;
	public static int currentScore = 0;
	public static int currentLevel;

	public static void SaveScore() {
		if(currentScore > highScore) {
			PlayerPrefs.SetInt("Highscore", currentScore);
			highScore = currentScore;
		}
	}

	public static void LoadScore() {
		highScore = PlayerPrefs.GetInt("Highscore");
	}

}
