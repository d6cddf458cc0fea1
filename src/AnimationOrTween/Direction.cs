/*
 * Play direction whose sign carries meaning: reverse negative one, toggle zero, forward one.
 */
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
