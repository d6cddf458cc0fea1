/*
 * Whether to enable before playing: do nothing is zero, enable then play one.
 */
using UnityEngine;

namespace AnimationOrTween
{
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
