/// <summary>
/// Walks an enemy along the x axis with a CharacterController, but only on frames when the attached
/// DistanceCheck reports the player near. Facing is either +x or -x. Touching an enemyWalkShift
/// trigger flips the facing, and touching the player sets speed to zero. A ResetCharacter
/// notification restores the position, facing and speed captured in Awake and Start, and snaps z
/// back to 0.
/// </summary>
[System.Serializable]
public class BasicWalkingEnemy : UnityEngine.MonoBehaviour
{
	public float speed;
	private UnityEngine.CharacterController controller;
	private UnityEngine.Transform enemyTransform;
	private float startSpeed;
	private int rotationDirection;
	private UnityEngine.Vector3 moveVector;
	private float gravity;
	private float antiBumpFactor;
	private UnityEngine.Vector3 startPosition;
	private int startDirection;
	private DistanceCheck distanceCheck;
	private bool isNear;
	
	public BasicWalkingEnemy ()
	{
		// -1 makes the enemy face -x at start; Awake copies this into startDirection before any
		// trigger can flip it.
		this.rotationDirection = -1;
		this.moveVector = UnityEngine.Vector3.zero;
		this.gravity = 20f;
		this.antiBumpFactor = 0.75f;
	}
	
	public virtual void Awake ()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "ResetCharacter");
		this.enemyTransform = this.gameObject.transform;
		this.controller = (UnityEngine.CharacterController)this.gameObject.GetComponent(typeof(UnityEngine.CharacterController));
		this.distanceCheck = (DistanceCheck)this.gameObject.GetComponent(typeof(DistanceCheck));
		this.startPosition = this.enemyTransform.position;
		this.startDirection = this.rotationDirection;
	}
	
	public virtual void Start ()
	{
		this.enemyTransform.rotation = UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(this.rotationDirection, 0, 0));
		// Saved so ResetCharacter can undo the zero that a player hit writes into speed.
		this.startSpeed = this.speed;
	}
	
	public virtual void Update ()
	{
		this.isNear = this.distanceCheck.playerIsNear;
		
		if (this.isNear)
		{
			if (this.controller.isGrounded)
			{
				this.moveVector = UnityEngine.Vector3.forward;
				this.moveVector = this.enemyTransform.TransformDirection(this.moveVector);
				this.moveVector.Normalize();
				// The downward 0.75 is scaled by speed along with the rest, so with speed 4 the
				// grounded vector is about (±4, -3, 0), pressing the controller into the ground.
				this.moveVector -= new UnityEngine.Vector3(0, this.antiBumpFactor, 0);
				this.moveVector = this.moveVector * this.speed;
			}
			
			// Gravity only builds up across airborne frames, because each grounded frame rebuilds
			// moveVector from scratch and drops any fall speed.
			this.moveVector.y = this.moveVector.y - this.gravity * UnityEngine.Time.deltaTime;
			this.controller.Move(this.moveVector * UnityEngine.Time.deltaTime);
		}
	}
	
	public virtual void ResetCharacter ()
	{
		this.enemyTransform.position = this.startPosition;
		this.rotationDirection = this.startDirection;
		this.enemyTransform.rotation = UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(this.rotationDirection, 0, 0));
		this.speed = this.startSpeed;
		UnityEngine.Vector3 resetPosition = this.enemyTransform.position;
		// Keeps the enemy on the z = 0 plane wherever its start position was placed.
		resetPosition.z = 0;
		this.enemyTransform.position = resetPosition;
	}
	
	public virtual void OnTriggerEnter (UnityEngine.Collider col)
	{
		switch (col.tag)
		{
			case "enemyWalkShift":
				
				// Multiplying by -1 alternates the facing between -x and +x on each enemyWalkShift
				// trigger.
				this.rotationDirection *= -1;
				this.enemyTransform.rotation = UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(this.rotationDirection, 0, 0));
				break;
				
			case "Player":
				
				this.speed = 0;
				break;
		}
	}
}
