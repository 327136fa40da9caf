/// <summary>
/// Forwards this renderer's camera visibility to the wing, jaw and master objects as IsVisible
/// messages, so their animations run only while on screen.
/// </summary>
[System.Serializable]
public class VisibleByCamera : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject rightWing;
	public UnityEngine.GameObject leftWing;
	public UnityEngine.GameObject jaw;
	public UnityEngine.GameObject masterTransformObject;
	
	public VisibleByCamera ()
	{
	}
	
	public virtual void OnBecameVisible ()
	{
		this.rightWing.SendMessage("IsVisible", true);
		this.leftWing.SendMessage("IsVisible", true);
		this.jaw.SendMessage("IsVisible", true);
		// Only this send uses DontRequireReceiver; the three above make Unity log an error if
		// their target has no IsVisible method.
		this.masterTransformObject.SendMessage("IsVisible", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void OnBecameInvisible ()
	{
		this.rightWing.SendMessage("IsVisible", false);
		this.leftWing.SendMessage("IsVisible", false);
		this.jaw.SendMessage("IsVisible", false);
		this.masterTransformObject.SendMessage("IsVisible", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
}
