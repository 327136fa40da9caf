/// <summary>
/// Initializes ChartBoostAndroid on Awake and starts caching the StartUp interstitial that the
/// Chartboost component shows on the main menu.
/// </summary>
[System.Serializable]
public class Chartboost_StartUp : UnityEngine.MonoBehaviour
{
	public Chartboost_StartUp ()
	{
	}
	
	public virtual void Awake ()
	{
		ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
		ChartBoostAndroid.onStart();
		ChartBoostAndroid.cacheInterstitial("StartUp");
	}
}
