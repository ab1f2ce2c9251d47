// Stand-in for the spline-walker package's mover: an empty script; its callers only switch `enabled`.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour { }
}
