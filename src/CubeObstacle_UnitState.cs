/*
 * Declares a unit state type that adds nothing to its base BelriTra.UnitState.
 */
using UnityEngine;

public class CubeObstacle_UnitState : BelriTra.UnitState {

}
