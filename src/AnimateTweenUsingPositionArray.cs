using UnityEngine;
using System;

public class AnimateTweenUsingPositionArray : MonoBehaviour {
	public Vector3[] positions;
	public float time = 0.5f;

	public void MoveToPostion(int index) {
		MoveToPostion (index, false, 0, null);
	}

	/// <summary>
	/// Tweens the object to the local position at index, after delay seconds, or puts it there on
	/// the next frame when instant.
	/// </summary>
	public void MoveToPostion(int index, bool instant, float delay, Action onComplete) {
		LeanTween.moveLocal (gameObject, positions[index], instant ? 0 : time).setDelay (delay).setOnComplete (onComplete);
	}
}
