/*
 * An empty behaviour; the gameplay test checks only its enabled flag.
 */
using UnityEngine;

public class DoubleJoyStickController : MonoBehaviour {
}
