/// <summary>
/// Sends design event ids to GameAnalytics through the shared singleton instance.
/// </summary>
public class GAManager : SingeltonBase<GAManager>
{
	public void LogDesignEvent(string eventId) {
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent(eventId);
	}
}
