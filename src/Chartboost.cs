/*
 * Shows ChartBoostAndroid interstitial ads at scene transitions. Start caches the locations the
 * current scene can use, telling level scenes from the main menu by whether a _GameManager or
 * _GameManager_MainMenu object exists. The RestartLevel, LoadMainMenu, LoadNextLevel and QuitGame
 * notifications each map to a location. All but QuitGame wait 0.9 seconds and then show the ad
 * only if it is cached.
 */
using System;
using System.Collections;

[System.Serializable]
public class Chartboost : UnityEngine.MonoBehaviour
{
	public Chartboost ()
	{
	}
	
	public virtual void Awake ()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "RestartLevel");
		NotificationCenter.DefaultCenter().AddObserver(this, "LoadMainMenu");
		NotificationCenter.DefaultCenter().AddObserver(this, "LoadNextLevel");
		NotificationCenter.DefaultCenter().AddObserver(this, "QuitGame");
	}
	
	public virtual void Start ()
	{
		if (UnityEngine.GameObject.Find("_GameManager"))
		{
			if (!ChartBoostAndroid.hasCachedInterstitial("RestartLevel"))
				ChartBoostAndroid.cacheInterstitial("RestartLevel");
			
			if (!ChartBoostAndroid.hasCachedInterstitial("BackToMainMenu"))
				ChartBoostAndroid.cacheInterstitial("BackToMainMenu");
			
			if (!ChartBoostAndroid.hasCachedInterstitial("LoadNextLevel"))
				ChartBoostAndroid.cacheInterstitial("LoadNextLevel");
		}
		
		if (UnityEngine.GameObject.Find("_GameManager_MainMenu"))
		{
			// StartUp is cached by Chartboost_StartUp and is shown here only if that cache is
			// already present.
			if (ChartBoostAndroid.hasCachedInterstitial("StartUp"))
				ChartBoostAndroid.showInterstitial("StartUp");
			
			if (!ChartBoostAndroid.hasCachedInterstitial("QuitGame"))
				ChartBoostAndroid.cacheInterstitial("QuitGame");
		}
	}
	
	public virtual System.Collections.IEnumerator RestartLevel ()
	{
		yield return new UnityEngine.WaitForSeconds(0.9f);
		this.ShowChartboostInterstitial("RestartLevel");
	}
	
	public virtual System.Collections.IEnumerator LoadMainMenu ()
	{
		yield return new UnityEngine.WaitForSeconds(0.9f);
		this.ShowChartboostInterstitial("BackToMainMenu");
	}
	
	public virtual System.Collections.IEnumerator LoadNextLevel ()
	{
		// Skipped while the MainMenu scene is loaded, so no LoadNextLevel ad appears there.
		if (UnityEngine.Application.loadedLevelName != "MainMenu")
		{
			yield return new UnityEngine.WaitForSeconds(0.9f);
			this.ShowChartboostInterstitial("LoadNextLevel");
		}
	}
	
	public virtual System.Collections.IEnumerator QuitGame ()
	{
		// Unlike the other handlers, this shows at once and without checking the cache.
		ChartBoostAndroid.showInterstitial("QuitGame");
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual void ShowChartboostInterstitial (string location)
	{
		if (ChartBoostAndroid.hasCachedInterstitial(location))
			ChartBoostAndroid.showInterstitial(location);
	}
}
