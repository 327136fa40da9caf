/// <summary>
/// Tells whether the player's proximity trigger is inside this object's trigger.
/// </summary>
[System.Serializable]
public class DistanceCheck : UnityEngine.MonoBehaviour
{
	public bool playerIsNear;
	
	public DistanceCheck ()
	{
	}
	
	public virtual void OnTriggerEnter (UnityEngine.Collider col)
	{
		if (col.tag == "isPlayerNearTrigger")
			this.playerIsNear = true;
	}
	
	public virtual void OnTriggerExit (UnityEngine.Collider col)
	{
		if (col.tag == "isPlayerNearTrigger")
			this.playerIsNear = false;
	}
}
