/*
 * Loads the saved score on Awake and shows the high score in an optional label. If loadMainMenu is
 * set, Start waits three seconds and then loads the main menu scene. The public methods load
 * scenes by name or quit.
 */
using UnityEngine;
using System.Collections;

public class SceneLoader : MonoBehaviour {
    public bool loadMainMenu = false;
    public UILabel currentHighScoreLabel;
    void Awake()
    {
        Manager.LoadScore();

        if (currentHighScoreLabel != null)
            currentHighScoreLabel.text = Manager.highScore.ToString();
    }

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so the wait does not block the frame.
    /// </summary>
    IEnumerator Start()
    {
        if (loadMainMenu)
        {
            yield return new WaitForSeconds(3);
            Load_MainMenu();
        }
    }

	public void Load_MainLevel () {
        Application.LoadLevel("Scene.MainLevel");
	}

	public void Load_MainMenu () {
        Application.LoadLevel("Scene.MainMenu");
    }

    public void Quit()
    {
        Application.Quit();
    }
}
