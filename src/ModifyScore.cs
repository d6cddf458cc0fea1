/*
 * When a collider tagged Player enters this trigger while translation is not stopped, adds one to
 * the score, gives every listed obstacle the onScoreMaterial, and plays a clip at the main camera;
 * the clip is loaded in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModifyScore : MonoBehaviour {
    public Material onScoreMaterial;
    public List<Transform> _obstacleList = new List<Transform>();

    private AudioClip a;

    void Awake()
    {
        a = Resources.Load("Sound.OnScore") as AudioClip;
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.tag == "Player" && 
            !BelriTra.TranslatorParent.stopped)
        {
            Manager.currentScore++;

            foreach (Transform t in _obstacleList)
            {
                // Destroyed or unassigned entries are skipped.
                if (t != null)
                    t.renderer.material = onScoreMaterial;
            }

            AudioSource.PlayClipAtPoint(a, Camera.main.transform.position, 0.5f);
        }
    }
}
