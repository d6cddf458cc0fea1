using UnityEngine;

namespace BelriTra
{
/// <summary>
/// Moves the object holding the obstacles and score gates along direction each frame, unless stopped,
/// so the world passes the ship.
/// </summary>
public class TranslatorParent : MonoBehaviour
{
	public static bool stopped;
	public static float incrementedSpeed;
	static float _speed;

	public static float actualSpeed
	{
		get { return _speed + incrementedSpeed; }
	}

	public float speed = 6;
	public TranslationDirection direction = TranslationDirection.Back;

	/// <summary>
	/// Indexed by TranslationDirection: Forward, Back, Left, Right.
	/// </summary>
	static readonly Vector3[] _directions = { new Vector3(0, 0, 1), new Vector3(0, 0, -1), new Vector3(-1, 0, 0), new Vector3(1, 0, 0) };

	void Awake()
	{
		stopped = false;
		incrementedSpeed = 0;
		_speed = speed;
	}

	void Update()
	{
		if (!stopped)
		{
			transform.Translate(_directions[(int)direction] * actualSpeed * Time.deltaTime);
		}
	}
}
}
