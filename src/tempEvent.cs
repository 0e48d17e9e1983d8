/*
 * Holds only rateOfFire; the test expects the selected gun's zoom in it.
 */
using UnityEngine;

public class tempEvent : MonoBehaviour {
	public float rateOfFire;
}
