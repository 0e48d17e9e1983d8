using UnityEngine;

public class NewStoreScript : MonoBehaviour {
	public GameObject IAPScreen;
	// One text per gun, by index from 0.
	public TextMesh[] gunStates;

	void Start () {
		refreshItems ();
	}

	public void refreshItems() {
		for (int i = 0; i < gunStates.Length; i++)
			gunStates[i].text = PreferenceManager.getitemBought (i + 1) ? "Owned" : "Buy";
	}
}
