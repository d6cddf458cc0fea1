/*
 * Lets the player switch the ship between Path objects by clicking or tapping them. Unless
 * Pauser._paused is set, Update casts a ray from the main camera through each new touch or mouse
 * press and passes every hit to OnInputEvent. If translation is not stopped, OnInputEvent hands
 * the hit's Path component to ChangePlayerPathing. That method takes the static movingBetweenPaths
 * lock for changePathsDelay seconds, starts a coroutine that moves the ship onto a newly chosen
 * path's midpoint on x, and plays the path's sound.
 */
using UnityEngine;
using System.Collections;

public class SpaceshipPathFunctionality : MonoBehaviour
{
    public static SpaceshipPathFunctionality instance = null;
    /// <summary>
    /// The lock is static, so it is shared by all instances; other code can read it, but only this
    /// class sets it.
    /// </summary>
    public static bool movingBetweenPaths { get; private set; }
    public AudioClip _onPathChange_Audio;
    public float position_MovesSpeedModifier = 2;
    public float changePathsDelay = 0.25f;
    public float allowed_DistanceFromMidpoint;

    private Transform _t;
    public Transform t
    {
        get
        {
            return _t;
        }
    }
    private Path _currentPath = null;

    private void CheckTouchInput()
    {
        //Input iteration for multitouch platforms
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                // RaycastAll returns every collider along the ray, so a path behind another object
                // still gets the event. The first Path in the array's order takes the lock, and
                // any later hits in the same input are then ignored.
                RaycastHit[] raycastHit = Physics.RaycastAll(ray, 1000.0f);
                if (raycastHit != null)
                {
                    foreach (RaycastHit r in raycastHit)
                    {
                        if (r.transform != null)
                        {
                            OnInputEvent(r.transform);
                        }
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
            RaycastHit[] raycastHit = Physics.RaycastAll(ray, 1000.0f);
            if (raycastHit != null)
            {
                foreach (RaycastHit r in raycastHit)
                {
                    if (r.transform != null)
                    {
                        OnInputEvent(r.transform);
                    }
                }
            }
        }
    }

    private void ChangePlayerPathing(Path p)
    {
        if (movingBetweenPaths == false)
        {
            // A hit without a Path component gives null here and is ignored without taking the
            // lock.
            if (p != null)
            {
                movingBetweenPaths = true;

                // Tapping the current path again still takes the lock and plays the sound, but
                // starts no movement.
                if (p != _currentPath)
                {
                    _currentPath = p;
                    // The string form of StopCoroutine stops only coroutines started by name, as
                    // on the next line, so any earlier move is cancelled before the new one
                    // begins.
                    StopCoroutine("ChangePlayerPathing_IEnumerator");
                    StartCoroutine("ChangePlayerPathing_IEnumerator", p);
                }

                OnPathChanged(p);

                StartCoroutine(Timer());
            }
        }
    }

    private IEnumerator ChangePlayerPathing_IEnumerator(Path p)
    {
        //gravitate towards path
        float distance = Mathf.Abs(_t.position.x - p.midPoint.position.x);
        // Only the x distance matters; the loop ends once the ship is within
        // allowed_DistanceFromMidpoint of the midpoint on x.
        while (distance > allowed_DistanceFromMidpoint)
        {
            // Stops if the midpoint has been destroyed.
            if (p.midPoint == null) { break; }
            distance = Mathf.Abs(_t.position.x - p.midPoint.position.x);

            if (distance > allowed_DistanceFromMidpoint)
            {
                // The midpoint is moved to the ship's y and z, and then the ship is placed on the
                // midpoint, so the ship jumps to the path's x in one step. For example, with the
                // ship at x 0, the midpoint at x 3 and an allowed distance of 0.5, the ship lands
                // at x 3, the next check gives 0, and the loop exits on a following frame.
                p.midPoint.position = new Vector3(p.midPoint.position.x, _t.position.y, _t.position.z);
                _t.position = p.midPoint.position;
            }

            // Yielding a plain number makes the coroutine wait one frame.
            yield return Time.deltaTime;
        }
    }
    
    private IEnumerator Timer()
    {
        // Until this wait ends, every new path selection is ignored.
        yield return new WaitForSeconds(changePathsDelay);
        movingBetweenPaths = false;
    }

    void Awake()
    {
        instance = this;
        _t = transform;
    }

    void Update()
    {
        // Touch and click input are ignored while Pauser._paused is set.
        if (!Pauser._paused)
        {
            CheckTouchInput();
            CheckClickInput();
        }
    }

    //On Path being changed
    private void OnPathChanged(Path p)
    {
        p.PlayPathSound();
    }

    ///////////////////////////////////
    //         Input Events          //
    ///////////////////////////////////

    private void OnInputEvent(Transform t)
    {
        if (t != null && !BelriTra.TranslatorParent.stopped)
        {
            ChangePlayerPathing(t.GetComponent<Path>());
        }
    }
}
