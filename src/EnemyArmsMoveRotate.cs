/*
 * Animates an enemy with eight arm children named arms_1 to arms_8. While visible, it spins the
 * whole object about its up axis at 200 degrees per second and swings each arm's local x angle.
 * Visibility starts false and is set by IsVisible messages. A CharacterIsDeath notification clears
 * it and a ResetCharacter notification sets it.
 */
using System;

[System.Serializable]
public class EnemyArmsMoveRotate : UnityEngine.MonoBehaviour
{
	public float speed;
	public float maxAngle;
	public float timeOffset;
	private UnityEngine.Transform globalTransform;
	private bool visible;
	private string[] transformName;
	private UnityEngine.Transform[] armTransform;
	
	public EnemyArmsMoveRotate ()
	{
		this.transformName = new string[8];
		this.armTransform = new UnityEngine.Transform[8];
	}
	
	public virtual void Awake ()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "CharacterIsDeath");
		NotificationCenter.DefaultCenter().AddObserver(this, "ResetCharacter");
		this.globalTransform = this.gameObject.transform;
		int i = 0;
		
		while (i < 8)
		{
			int armNumber = i + 1;
			this.transformName[i] = "arms_" + Convert.ToString(armNumber);
			this.armTransform[i] = this.gameObject.transform.Find(this.transformName[i]);
			i++;
		}
	}
	
	public virtual void Update ()
	{
		if (this.visible)
		{
			this.globalTransform.Rotate(UnityEngine.Vector3.up * UnityEngine.Time.deltaTime * 200);
			int i = 0;
			
			while (i < 8)
			{
				// Each arm ranges from 60 to 60 + maxAngle degrees, so maxAngle 30 keeps every arm
				// between 60 and 90. Adding timeOffset * i before scaling by speed shifts the
				// phase of arm i.
				float angle = 60 + UnityEngine.Mathf.PingPong((UnityEngine.Time.time + this.timeOffset * i) * this.speed, this.maxAngle);
				UnityEngine.Vector3 eulerAngles = this.armTransform[i].localEulerAngles;
				eulerAngles.x = angle;
				this.armTransform[i].localEulerAngles = eulerAngles;
				i++;
			}
		}
	}
	
	public virtual void IsVisible (bool state)
	{
		this.visible = state;
	}
	
	public virtual void CharacterIsDeath ()
	{
		this.visible = false;
	}
	
	public virtual void ResetCharacter ()
	{
		this.visible = true;
	}
}
