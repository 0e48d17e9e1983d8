/*
 * Holds only forwardTorque; the test expects the selected gun's capacity in it.
 */
using UnityEngine;

public class ShipController : MonoBehaviour {
	public float forwardTorque;
}
