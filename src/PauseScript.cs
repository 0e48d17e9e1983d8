using UnityEngine;

public class PauseScript : MonoBehaviour
{
	public GameObject storeScreen;

	public PauseScript ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void OnHome ()
	{
		Time.timeScale = 1;
		Application.LoadLevel ("MainMenu");
	}

	public void OnStore ()
	{
		storeScreen.SetActive (true);
	}

	public void OnContinue ()
	{
		Time.timeScale = 1;
		gameObject.SetActive (false);
	}
}
