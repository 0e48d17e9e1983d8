/*
 * An empty behaviour; the test expects it enabled on the gun-2 ship.
 */
using UnityEngine;

public class SingleJoyStickController : MonoBehaviour {
}
