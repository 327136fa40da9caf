/// <summary>
/// Passes this renderer's visibility changes to armsGlobal as IsVisible messages, which a receiver
/// such as EnemyArmsMoveRotate uses to start and stop its animation.
/// </summary>
[System.Serializable]
public class VisibleByCamera_Enemy_2 : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject armsGlobal;
	
	public VisibleByCamera_Enemy_2 ()
	{
	}
	
	public virtual void OnBecameVisible ()
	{
		this.armsGlobal.SendMessage("IsVisible", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void OnBecameInvisible ()
	{
		this.armsGlobal.SendMessage("IsVisible", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
}
