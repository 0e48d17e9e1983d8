using UnityEngine;

public class LevelSwitchHandler : MonoBehaviour {
	public float speed = 5;
	bool moving;

	public void startMovement() {
		moving = true;
	}

	// Once started, the level moves along at speed units a second.
	void Update () {
		if (moving)
			transform.position += new Vector3 (0, 0, speed * Time.deltaTime);
	}
}
