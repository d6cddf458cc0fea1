/*
 * An empty MonoBehaviour component in the GameFunctionality namespace with no behavior.
 */
using UnityEngine;

namespace GameFunctionality
{
    public class TouchController : MonoBehaviour
    {

    }
}
