/*
 * Opens and closes a jaw by ping-ponging its local z angle between 0 and maxAngle at a rate set by
 * speed. It animates only while the last IsVisible message reported true.
 */
using System;

[System.Serializable]
public class OpenCloseJaw : UnityEngine.MonoBehaviour
{
	public float speed;
	public float maxAngle;
	private UnityEngine.Transform jawTransform;
	private int oppositeMult;
	private bool visible;
	
	public OpenCloseJaw ()
	{
	}
	
	public virtual void Awake ()
	{
		this.jawTransform = this.gameObject.transform;
	}
	
	public virtual void Update ()
	{
		if (this.visible)
		{
			float angle = UnityEngine.Mathf.PingPong(UnityEngine.Time.time * this.speed, this.maxAngle);
			UnityEngine.Vector3 eulerAngles = this.transform.localEulerAngles;
			eulerAngles.z = angle;
			this.transform.localEulerAngles = eulerAngles;
		}
	}
	
	public virtual void IsVisible (bool state)
	{
		this.visible = state;
	}
}
