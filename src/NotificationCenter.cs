using System.Collections.Generic;

/// <summary>
/// Passes named notifications to the scripts that observe them, as Unity messages.
/// </summary>
public class NotificationCenter
{
	private static NotificationCenter defaultCenter;
	private Dictionary<string, List<UnityEngine.Component>> observers;
	
	public NotificationCenter ()
	{
		this.observers = new Dictionary<string, List<UnityEngine.Component>>();
	}
	
	public static NotificationCenter DefaultCenter ()
	{
		if (defaultCenter == null)
			defaultCenter = new NotificationCenter();
		
		return defaultCenter;
	}
	
	public virtual void AddObserver (UnityEngine.Component observer, string name)
	{
		if (!this.observers.ContainsKey(name))
			this.observers[name] = new List<UnityEngine.Component>();
		
		this.observers[name].Add(observer);
	}
	
	/// <summary>
	/// Sends the name as a message to each observer of it; destroyed observers are dropped.
	/// </summary>
	public virtual void PostNotification (UnityEngine.Component sender, string name)
	{
		if (!this.observers.ContainsKey(name))
			return;
		
		this.observers[name].RemoveAll(observer => !observer);
		
		foreach (UnityEngine.Component observer in this.observers[name].ToArray())
			observer.gameObject.SendMessage(name, null, UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
}
