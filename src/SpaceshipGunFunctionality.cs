/*
 * Fires missiles on player input. Each frame it checks for a left mouse press and for every touch
 * that began. When the ray from the main camera through that screen point hits any collider within
 * 1000 units, it spawns a copy of the missile prefab one unit ahead of the ship along world
 * forward and gives it a velocity of missileSpeed. Several touches beginning in one frame fire
 * several missiles.
 */
using UnityEngine;

public class SpaceshipGunFunctionality : MonoBehaviour {
    public Rigidbody missile;
    public float missileSpeed = 20;

    void Update()
    {
        // Both checks run every frame, so a click and a touch in the same frame each fire a
        // missile.
        CheckClickInput();
        CheckTouchInput();
    }

    private void CheckTouchInput()
    {
        //Input iteration for multitouch platforms
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                RaycastHit raycastHit = new RaycastHit();
                // Any hit fires, whatever object it is; the hit object itself is not inspected.
                if (Physics.Raycast(ray, out raycastHit, 1000))
                {
                    if (raycastHit.transform != null)
                    {
                        OnInputEvent_FireMissle();
                    }
                }
            }
        }
    }

    private void CheckClickInput()
    {
        //PC Desktop touch input
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit raycastHit = new RaycastHit();
            if (Physics.Raycast(ray, out raycastHit, 1000))
            {
                if (raycastHit.transform != null)
                {
                    OnInputEvent_FireMissle();
                }
            }
        }
    }

    private void OnInputEvent_FireMissle()
    {
        // One unit ahead keeps the missile clear of the ship's own collider.
        Rigidbody m = Instantiate(missile) as Rigidbody;
        m.transform.position = transform.position + Vector3.forward;
        // Uses world forward rather than the ship's facing, so with the default missileSpeed of 20
        // the missile always travels 20 units per second along world +Z.
        m.velocity = Vector3.forward * missileSpeed;
    }
}
