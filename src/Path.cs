using UnityEngine;
using System.Collections;

public class Path : PlayerInteractivityLayer {
    [SerializeField] AudioClip _onPathChange_Audio;
    [SerializeField] Transform _midPoint;
    public Transform midPoint {
        get {
            return _midPoint;
        }
    }
    Transform cameraTrans;

    //material is used to modify shading and fading effect
    private Material m;

    //for changing material
    private Color newColor = new Color();

    //static var, to setup paths 'connections'
    private static Path _currentPath = null;

    //init.
    void Awake() {
        cameraTrans = Camera.main.transform;
        // Reading renderer.material gives this path its own material instance, so color and offset
        // changes stay on this path.
        m = renderer.material;
        newColor = new Color(m.color.r, m.color.g, m.color.b, .75f);
    }

    void OnTriggerStay(Collider c)
    {

        if (c.tag == "Player")
        {
            // This is static and shared by all paths. The last path the player overlapped stays
            // opaque until another is touched, and while it is null nothing fades.
            _currentPath = this;
        }

    }

    void Update()
    {
        SetPathColor();
        SetPathOffset();
    }

    //Paths that most recently came in contact with player are opaque,
    //all others fade away over time
    private void SetPathColor()
    {
        if (_currentPath != null)
        {
            //allow current path to change color,
            //all others fade away
            if (_currentPath == this)
            {
                newColor = new Color(m.color.r, m.color.g, m.color.b, .75f);
                m.color = newColor;
            }
            else
            {
                ChangeMaterialAlpha();
            }
        }
    }

    //Simulate movement down paths by offsetting the material texture
    private void SetPathOffset()
    {
        if (!BelriTra.TranslatorParent.stopped)
        {
            // The texture scrolls at half the translator's speed per second. For example, a speed
            // of 4 shifts the offset by 2 per second.
            m.mainTextureOffset = new Vector2(0, m.mainTextureOffset.y - ((BelriTra.TranslatorParent.actualSpeed / 2) * Time.deltaTime));
        }
    }

    //Change material alpha
    private void ChangeMaterialAlpha()
    {
        if (m.color.a > 0)
        {
            // Alpha drops by 1 per second, so a path at .75 clears in about 0.75 s. The fade stops
            // once alpha is no longer above zero.
            m.color = new Color(m.color.r, m.color.g, m.color.b, m.color.a - Time.deltaTime);
        }
    }

    //Change material color
    public void ChangePathRBG(Color c, float speed)
    {
        StartCoroutine(ChangeOverTime(c, speed));
    }
    private IEnumerator ChangeOverTime(Color c, float speed)
    {
        float currTimeElapsed = 0;
        // The blend always runs for 5 seconds. Speed only sets how far each frame moves toward c.
        float changeDuration = 5;

        while(currTimeElapsed < changeDuration)
        {
            currTimeElapsed += Time.deltaTime;
            float alpha = m.color.a;
            m.color = Color.Lerp(m.color, c, Time.deltaTime * speed);
            // Alpha is restored after the lerp, so the fade state managed by SetPathColor is kept.
            m.color = new Color(m.color.r, m.color.g, m.color.b, alpha);
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    public void PlayPathSound()
    {
        AudioSource.PlayClipAtPoint(_onPathChange_Audio, cameraTrans.position, 0.5f);
    }
}
