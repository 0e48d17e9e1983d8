/*
 * Bridges app pause and resume to a Java class through JNI: pausing with notifications enabled
 * passes the remaining energy time to its appExit, while resuming or starting calls its
 * StopService. The object persists across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelPushServiceHandler : MonoBehaviour {

	 public static AndroidJavaObject fuelPushServiceApi;
	
	public FuelPushServiceHandler()
		{
		}
	
	// Use this for initialization
	void Start () {
		GameObject.DontDestroyOnLoad(gameObject);	
		AndroidJNI.AttachCurrentThread();
		// Runs the resume path on the handler attached to the object tagged FuelServiceManager,
		// which need not be this instance.
		GameObject.FindGameObjectWithTag("FuelServiceManager").GetComponent<FuelPushServiceHandler>().AppResume();
	
		}
	
	// Update is called once per frame
	void Update () {
	}

	public void AppExit(int timeToNotify) {
		if (timeToNotify <= 0)
		{
			// Every zero or negative delay is sent as -2000.
			timeToNotify = -2000;
		}

		using(var UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(var unityActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))//get access to unity activity
		{
				using AndroidJavaClass activityClass = new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity");
				// The second argument is 86400, one day in seconds.
				activityClass.CallStatic("appExit", timeToNotify, 1 * 24 * 60 * 60, string.Empty , string.Empty, string.Empty); 
		}

	}

	public void AppResume() {

		using(var UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(var unityActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))//get access to unity activity
		{
			using AndroidJavaClass activityClass = new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity");
			activityClass.CallStatic("StopService"); 
		}
	}

	private void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			if (PreferenceManager.getNotificationStatus())
			{
				// Seconds become milliseconds truncated to int, so 90.5 seconds is sent as 90500.
				AppExit((int)(EnergyManager.RemainingSeconds * 1000));
			}

		} else {
			print("OnApplicationResume");
			AppResume();
		}
	}
}
