using System;

public static class EnergyManager
{
	/// <summary>
	/// Seconds until the fuel is full again, from the saved refill time; 0 when full.
	/// </summary>
	public static float RemainingSeconds {
		get { return Math.Max(0, (float)(PreferenceManager.getFuelFullTime() - DateTime.Now).TotalSeconds); }
	}
}
