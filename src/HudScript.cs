/*
 * Shows the HUD's game over, pause and level complete screens; finishing a level first saves the
 * next level of the played mode as reached.
 */
using UnityEngine;
using System;

public class HudScript : MonoBehaviour {
	public GameObject gameOverScreen;
	public GameObject levelCompleteScreen;
	public GameObject pauseScreen;

	public void gameOver() {
		gameOverScreen.SetActive (true);
	}

	/// <summary>
	/// Opens the next level of the played mode; progress never goes down.
	/// </summary>
	public void lvlComplete(bool isSurvival) {
		int next = Constants.Selected_Level + 1;
		if (Constants.isEscapeLevel)
			PreferenceManager.setEscapeLevel (Math.Max (next, PreferenceManager.getEscapeLevel ()));
		else
			PreferenceManager.setRiotLevel (Math.Max (next, PreferenceManager.getRiotLevel ()));
		levelCompleteScreen.SetActive (true);
	}

	public void OnPausePressed() {
		// A time scale of 0 freezes all Time.deltaTime based motion and scaled waits until
		// something sets it back.
		Time.timeScale = 0;
		pauseScreen.SetActive (true);
	}
}
