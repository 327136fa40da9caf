/*
 * Survives scene loads. After each load it replaces the object named Chartboost with a fresh
 * instance of the chartboost prefab, so that instance's Awake and Start run again for the new
 * scene.
 */
using System;
using System.Collections;

[System.Serializable]
public class Chartboost_Spawner : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject chartboost;
	
	public Chartboost_Spawner ()
	{
	}
	
	public virtual System.Collections.IEnumerator Start ()
	{
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual void OnLevelWasLoaded ()
	{
		this.CheckChartboostGO();
	}
	
	public virtual void CheckChartboostGO ()
	{
		UnityEngine.GameObject destroyObject = UnityEngine.GameObject.Find("Chartboost");
		
		if (destroyObject)
			UnityEngine.Object.Destroy(destroyObject);
		
		UnityEngine.GameObject newObject = UnityEngine.Object.Instantiate(this.chartboost, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
		
		// This name is what GameObject.Find looks for on the next load.
		newObject.name = "Chartboost";
	}
}
