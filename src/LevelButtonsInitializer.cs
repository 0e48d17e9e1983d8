/*
 * Refreshes every button in levels on Start and whenever refreshLevels is called, so lock states
 * match saved progress.
 */
using UnityEngine;

public class LevelButtonsInitializer : MonoBehaviour {
	int selectedLevel;

	public LevelButtonController[] levels;
	public bool   isEscapeLevel;

	// Use this for initialization
	void Start () {
		refreshLevels ();
	}

	public void refreshLevels()
	{
		foreach (LevelButtonController lvl in levels) {
			lvl.refreshLevel ();
		}
	}
}
