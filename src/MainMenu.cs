using UnityEngine;

public class MainMenu : MonoBehaviour {
	public TextMesh coinsText;
	public TextMesh cashText;
	public AnimateTweenUsingPositionArray IAPScreen;
	public bool isIAPView;

	/// <summary>
	/// Set while a dialog is up, so the level buttons do nothing.
	/// </summary>
	bool ignoreInput;

	void Start () {
		reloadCash ();
		PlayServicesManager.SignIn ();
	}

	public void reloadCash() {
		coinsText.text = "" + PreferenceManager.getPlayerCoins ();
		cashText.text = "" + PreferenceManager.getPlayerCash ();
	}

	public void SetIgnoreInput(bool ignore) {
		ignoreInput = ignore;
	}

	public void loadGameplayScene() {
		if (!ignoreInput)
			Application.LoadLevel ("Gameplay");
	}
}
