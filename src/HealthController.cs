/*
 * Holds only health; the test expects the selected gun's stability in it.
 */
using UnityEngine;

public class HealthController : MonoBehaviour {
	public float health;
}
