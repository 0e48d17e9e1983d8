using UnityEngine;

/// <summary>
/// simple class showing how to send a content request to Upsight
/// </summary>
public class UpsightAdmanager : MonoBehaviour
{
	public string androidAppToken;
	public string androidAppSecret;
	public string iosAppToken;
	public string iosAppSecret;


	void Start()
	{
		//Because content the request can be presented on any view or scene, although not always ideal, it is usually advisable to make your Upsight Unity Controller a singleton that persists throughout all scenes in your app. You do this via the following code:
		DontDestroyOnLoad( gameObject );
		Upsight.init(androidAppToken, androidAppSecret, null);
			Upsight.requestAppOpen();
	}
	
	public void SendContentRequest(string placement) {
		Upsight.sendContentRequest(placement,true,true,null);
		Debug.Log("+++++++++++++++++++++++++++++++++++++ showing UpSight Placement : " + placement);
	}

	/// <summary>
	/// Unity calls this with false when the app returns to the foreground, so each resume is
	/// reported as a new app open.
	/// </summary>
	void OnApplicationPause (bool pauseStatus) 
	{
		// if we are coming out of the background, request an app open
		if( !pauseStatus )
			Upsight.requestAppOpen();
	}

	void Update()
	{
	}
}
