// Stand-in for the car physics package's controller: an empty script; its callers only switch `enabled`.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour { }
