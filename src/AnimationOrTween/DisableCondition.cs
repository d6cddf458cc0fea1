/*
 * When to disable: after reverse is negative one, never zero, forward one.
 */
using UnityEngine;

namespace AnimationOrTween
{
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
