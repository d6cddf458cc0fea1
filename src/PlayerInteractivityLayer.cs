/*
 * Empty abstract MonoBehaviour base class that Path derives from.
 */
using UnityEngine;

public abstract class PlayerInteractivityLayer : MonoBehaviour {

}
