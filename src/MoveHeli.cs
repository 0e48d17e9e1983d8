/*
 * Flies the object in a circle of radius 65 at height 25 around origin, then tweens it beside the
 * player, lowers it and lifts the camera. Finally it enables the player, starts the level movement
 * and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class MoveHeli : MonoBehaviour {

	public GameObject player;
	public GameObject level;
	public GameObject cam;
	float rad;

	float rotationAngle;
	float angle = 190;
	float angleStep;

	float mpX, mpZ;
	public GameObject origin;
	bool onceDone;
	// Use this for initialization
	void Start ()
	{
		angleStep = 0.2f;
		onceDone = false;
	}

	void HeliReached() {
		LeanTween.moveLocalY(gameObject, 20, .3f);
		StartCoroutine("Jump");
	}

	IEnumerator Jump() {
		yield return new WaitForSeconds(1.5f);
		// This runs 1.5 s after the drop, and onComplete fires only when this 3.5 s camera tween
		// ends.
		LeanTween.moveLocalY(cam, -15, 3.5f).setOnComplete(onComplete).setEase(LeanTweenType.easeOutBack);
	}

	void onComplete() {
		player.SetActive (true);
		level.GetComponent<LevelSwitchHandler> ().startMovement ();
		Destroy(gameObject);
	}

	void LateUpdate() {
	
		// The orbit runs from 190 to 320 degrees at 0.2 per call, so it takes about 650 LateUpdate
		// calls.
		if (angle < 320) {
			rad = angle * Mathf.Deg2Rad;
			mpX = origin.transform.position.x + 65 * Mathf.Cos (rad);
			mpZ = origin.transform.position.z + 65 * Mathf.Sin (rad);
			Vector3 tp = new Vector3 (mpX, 25, mpZ);
			gameObject.transform.position = tp;
			angle += angleStep;
		
			// Heading is taken relative to origin, like the orbit.
			rotationAngle = Mathf.Atan2 (transform.position.z - origin.transform.position.z, transform.position.x - origin.transform.position.x) * Mathf.Rad2Deg;
			transform.localEulerAngles = new Vector3(0, -rotationAngle, 0);
		
		} else if(!onceDone) {
			// onceDone keeps this move tween from being started again on every frame after the
			// orbit ends.
			LeanTween.move(gameObject, new Vector3(player.transform.position.x-5,20,player.transform.position.z), 3).setOnComplete(HeliReached);
			onceDone = true;
		}

	}
}
