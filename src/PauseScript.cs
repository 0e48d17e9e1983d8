using UnityEngine;

/// <summary>
/// Handlers are empty; the button callbacks have nothing to do yet.
/// </summary>
public class PauseScript : MonoBehaviour
{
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
	}

	public void OnStore ()
	{
	}

	public void OnContinue ()
	{
	}
}
