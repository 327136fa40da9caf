/*
 * Flaps one wing by ping-ponging its local x angle between 0 and maxAngle, negated when opposite
 * is set. It animates only while the last IsVisible message reported true.
 */
using System;

[System.Serializable]
public class FlappingWings : UnityEngine.MonoBehaviour
{
	public float speed;
	public float maxAngle;
	public bool opposite;
	private UnityEngine.Transform wingTransform;
	private int oppositeMult;
	private bool visible;
	
	public FlappingWings ()
	{
	}
	
	public virtual void Awake ()
	{
		this.wingTransform = this.gameObject.transform;
		// Read once here, so changing opposite after Awake has no effect.
		this.oppositeMult = !this.opposite ? 1 : -1;
	}
	
	public virtual void Update ()
	{
		if (this.visible)
		{
			float angle = this.oppositeMult * UnityEngine.Mathf.PingPong(UnityEngine.Time.time * this.speed, this.maxAngle);
			UnityEngine.Vector3 eulerAngles = this.transform.localEulerAngles;
			eulerAngles.x = angle;
			this.transform.localEulerAngles = eulerAngles;
		}
	}
	
	public virtual void IsVisible (bool state)
	{
		this.visible = state;
	}
}
