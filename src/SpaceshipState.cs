/*
 * Extends BelriTra.UnitState with the ship's death sequence. After the base Kill, it detaches the
 * death particle object and places it at the ship, stops translation, saves the score and plays
 * the death sound. Three seconds later it shows the loss GUI and destroys the particle object.
 * Update hides the thrusters while translation is stopped.
 */
using UnityEngine;
using System.Collections;

public class SpaceshipState : BelriTra.UnitState {
    public AudioClip deathSound;
    public Transform deathPrefabPE;
    public Transform onLossGUI;
    public Transform onLossGUIBG;
    public GameObject thrusters;
    public GameObject pauseButton;

    public override void Kill()
    {
        base.Kill();
        RunOnKill();
    }

    public override void OnCollision(float damage)
    {
        base.OnCollision(damage);
    }

    private void RunOnKill()
    {
        // set pe to active
        deathPrefabPE.gameObject.SetActive(true);

        //set pe parent unit and position
        deathPrefabPE.parent = null;
        // The object is unparented before it is positioned, so it stays where the ship died
        // instead of moving with the ship.
        deathPrefabPE.position = this.transform.position;

        //stop moving
        BelriTra.TranslatorParent.stopped = true;
        Manager.SaveScore();

        AudioSource.PlayClipAtPoint(deathSound, Camera.main.transform.position);

        //Start timer for GUI pop up
        StartCoroutine(WaitForGUI());
    }

    IEnumerator WaitForGUI()
    {
        // The pause button is hidden at once, before the three second wait.
        pauseButton.SetActive(false);
        yield return new WaitForSeconds(3);
        // SendMessage calls any method named Enable on the loss GUI object's components.
        onLossGUI.SendMessage("Enable");
        onLossGUIBG.gameObject.SetActive(true);
        Destroy(deathPrefabPE.gameObject);
    }

    void Update()
    {
        thrusters.SetActive(!BelriTra.TranslatorParent.stopped);
    }
}
