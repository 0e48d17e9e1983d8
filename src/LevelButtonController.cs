/*
 * Controls one level-select button. refreshLevel compares its level with the progress
 * PreferenceManager stores for its mode (escape or riot) and shows the unlocked, current or locked
 * visual. Unlocked buttons raise the shared static MaxUnlockedLevel to their own number. Pressing
 * play stores the level and mode in Constants before the menu loads gameplay.
 */
using UnityEngine;

public class LevelButtonController : MonoBehaviour {

	public GameObject activeState;
	public GameObject CurrentState;
	public GameObject lockedState;
	public int level = 1;
	LevelButtonsInitializer initHandler;
	public TextMesh missionNoTxt;
	/// <summary>
	/// Is this an escape level?
	/// </summary>
	public bool isEscapeLevel;
	public MainMenu menu;

	/// <summary>
	/// Static, so every button shares it, and this code only ever raises it.
	/// </summary>
	public static int MaxUnlockedLevel = 1;
	// Use this for initialization
	void Start () {
		refreshLevel ();
	}

	public void refreshLevel()
	{
		if (isEscapeLevel) {
			if (PreferenceManager.getEscapeLevel () >= level) {
				activeState.SetActive (true);
				lockedState.SetActive (false);
				// With progress 4, button 4 swaps its active visual for the current one; if
				// CurrentState is null it stays active.
				if (PreferenceManager.getEscapeLevel () == level && CurrentState != null) {
					activeState.SetActive (false);
					CurrentState.SetActive (true);
				}
				// The number is read from the GameObject's name, not the level field, so the name
				// must be an integer string or int.Parse throws.
				if (int.Parse (gameObject.name) > MaxUnlockedLevel) {
					MaxUnlockedLevel = int.Parse (gameObject.name);
				}
			} else {
				// Progress below this level, such as 2 for level 3, shows the locked visual.
				activeState.SetActive (false);
				lockedState.SetActive (true);
			}
		} else {
			if (PreferenceManager.getRiotLevel () >= level) {
				activeState.SetActive (true);
				lockedState.SetActive (false);
				if (PreferenceManager.getRiotLevel () == level && CurrentState != null) {
					activeState.SetActive (false);
					CurrentState.SetActive (true);
				}
				if (int.Parse (gameObject.name) > MaxUnlockedLevel) {
					MaxUnlockedLevel = int.Parse (gameObject.name);
				}
			} else {
				activeState.SetActive (false);
				lockedState.SetActive (true);
			}
		}
	}

	void OnPlayPressed()
	{
		// The level and its mode are stored before the scene loads so gameplay can read them.
		Constants.Selected_Level = level;
		Constants.isEscapeLevel = isEscapeLevel;
		menu.loadGameplayScene ();
	}
}
