// Stand-in for the Chartboost ad plug-in: it shows no real ad. It keeps the locations cached and
// lists the locations shown, so the example and the tests can read what the scripts asked for.
using System.Collections.Generic;

public static class ChartBoostAndroid
{
	public static bool started;
	public static List<string> cached = new List<string>();
	public static List<string> shown = new List<string>();

	public static void init (string appId, string appSignature)
	{
	}

	public static void onStart ()
	{
		started = true;
	}

	public static void cacheInterstitial (string location)
	{
		cached.Add(location);
	}

	public static bool hasCachedInterstitial (string location)
	{
		return cached.Contains(location);
	}

	/// <summary>
	/// Shows the location's ad, using a cached one up.
	/// </summary>
	public static void showInterstitial (string location)
	{
		cached.Remove(location);
		shown.Add(location);
	}
}
