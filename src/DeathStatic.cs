/*
 * Kills the runner on trigger or solid contact with the Player: it sets the runner's deathType,
 * posts CharacterIsDeath and passes a final push to LastMove. The isDeath check skips contacts
 * once the runner is already marked dead.
 */
using System;

[System.Serializable]
public class DeathStatic : UnityEngine.MonoBehaviour
{
	public float xForce;
	public float yForce;
	public DeathType deathTypeSelect;
	private RunnerController runnerController;
	private UnityEngine.CapsuleCollider capsuleCollider;
	
	public DeathStatic ()
	{
	}
	
	public virtual void Start ()
	{
		// Needs an object tagged Player that carries a RunnerController when Start runs.
		this.runnerController = (RunnerController)UnityEngine.GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(RunnerController));
		this.capsuleCollider = (UnityEngine.CapsuleCollider)this.gameObject.GetComponent(typeof(UnityEngine.CapsuleCollider));
	}
	
	public virtual void OnTriggerEnter (UnityEngine.Collider col)
	{
		if (col.tag == "Player" && !this.runnerController.isDeath)
		{
			this.runnerController.deathType = this.deathTypeSelect;
			NotificationCenter.DefaultCenter().PostNotification(this, "CharacterIsDeath");
			// The x force is signed against the runner's facing: xForce 5 with rotationDirection 1
			// gives -5, and with rotationDirection -1 gives 5.
			float lastMoveX = this.xForce * (-1 * this.runnerController.rotationDirection);
			this.runnerController.LastMove(lastMoveX, this.yForce);
		}
	}
	
	public virtual void OnCollisionEnter (UnityEngine.Collision col)
	{
		if (col.collider.tag == "Player" && !this.runnerController.isDeath)
		{
			this.runnerController.deathType = this.deathTypeSelect;
			NotificationCenter.DefaultCenter().PostNotification(this, "CharacterIsDeath");
			float lastMoveX = this.xForce * (-1 * this.runnerController.rotationDirection);
			this.runnerController.LastMove(lastMoveX, this.yForce);
		}
	}
}
