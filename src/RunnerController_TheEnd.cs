/*
 * Drives the runner in the closing scene with a CharacterController. Each Update runs a fixed
 * pipeline: face along rotationDirection, set the grounded run or stop velocity, detect falling,
 * apply a jump or double jump, apply a pull-up, add gravity, move, then clear the one-frame input
 * flags. Input arrives through flags such as the public positive_y, and ActionMode keeps state,
 * animation and jump flags in step. A pullUp trigger snaps the runner onto a ledge and pauses
 * gravity for roughly the pullUp clip's length.
 */
using System.Collections;

[System.Serializable]
public class RunnerController_TheEnd : UnityEngine.MonoBehaviour
{
	private float speed;
	public float jumpSpeed;
	private float doubleJumpSpeed;
	private float maxFallSpeed;
	private float gravity;
	public UnityEngine.Transform characterTransform;
	private UnityEngine.Animation characterAnimation;
	public UnityEngine.CharacterController character;
	private UnityEngine.GameObject characterMesh;
	private float antiBumpFactor;
	private ActionState actionMode;
	public UnityEngine.Vector3 moveVector;
	public int rotationDirection;
	private bool isJumping;
	private bool canDoubleJumping;
	public bool stopping;
	private UnityEngine.Vector3 direction;
	private float maxFallSpeedVelocity;
	private float stopSpeed;
	private float stopSpeedMult;
	private UnityEngine.Vector3 groundNormal;
	private bool raycastBoolTop;
	private bool raycastBoolCenter;
	private bool raycastBoolBottom;
	private bool pullUp;
	public float defaultSpeed;
	private float startUpSpeed;
	private UnityEngine.Vector3 defaultDirection;
	private float defaultMaxFallSpeed;
	private float defaultGravity;
	public bool positive_y;
	public bool negative_y;
	private bool positive_x;
	private bool negative_x;
	private bool tap;
	private bool tapStationary;
	private bool triggerResetBool;
	private bool xPositiveCheck;
	private bool xNegativeCheck;
	private bool yPositiveCheck;
	private bool yNegativeCheck;
	private bool tapCheck;
	private bool tapStationaryCheck;
	private AudioManager audioManager;
	public float collectTime;
	
	public RunnerController_TheEnd ()
	{
		this.speed = 9f;
		this.jumpSpeed = 25f;
		this.doubleJumpSpeed = 23f;
		this.maxFallSpeed = 40f;
		this.gravity = 70f;
		this.antiBumpFactor = 0.75f;
		this.moveVector = UnityEngine.Vector3.zero;
		this.rotationDirection = 1;
		this.direction = UnityEngine.Vector3.forward;
		this.maxFallSpeedVelocity = 40f;
		this.stopSpeedMult = 6f;
	}
	
	public virtual void Awake ()
	{
		this.character = (UnityEngine.CharacterController)this.GetComponent(typeof(UnityEngine.CharacterController));
		this.characterMesh = UnityEngine.GameObject.FindGameObjectWithTag("characterMesh");
		
		if (UnityEngine.GameObject.Find("_AudioManager_TheEnd"))
			this.audioManager = (AudioManager)UnityEngine.GameObject.Find("_AudioManager_TheEnd").GetComponent(typeof(AudioManager));
		
		this.characterTransform = this.transform;
		this.characterAnimation = this.characterMesh.animation;
	}
	
	public virtual void Start ()
	{
		// Copies speed (9) into stopSpeed, defaultSpeed and startUpSpeed, overwriting any
		// inspector value of the public defaultSpeed.
		this.stopSpeed = this.speed;
		this.defaultSpeed = this.speed;
		this.startUpSpeed = this.speed;
		this.defaultMaxFallSpeed = this.maxFallSpeed;
		this.defaultGravity = this.gravity;
		this.characterAnimation["run"].speed = 1.10f;
		this.characterAnimation["pullUp"].speed = 0.85f;
		this.characterAnimation["doubleJump"].speed = 0.75f;
		this.characterAnimation["run"].wrapMode = UnityEngine.WrapMode.Loop;
		this.characterAnimation["fall"].wrapMode = UnityEngine.WrapMode.Loop;
		this.characterAnimation["idle"].wrapMode = UnityEngine.WrapMode.Loop;
		this.RotateCharacterForward();
		this.stopping = false;
	}
	
	public virtual void Update ()
	{
		// Order matters here. Run sets Default on each grounded frame before Jump, so a jump in
		// the same frame replaces it with Jumping. ApplyGravity comes after PullUp, so a zeroed
		// gravity applies at once.
		this.RotateCharacterForward();
		this.Run();
		this.Falling();
		this.Jump();
		this.PullUp();
		this.ApplyGravity();
		this.character.Move(this.moveVector * UnityEngine.Time.deltaTime);
		this.ResetControllVariables();
	}
	
	/// <summary>
	/// Clears only the first set flag among positive_y, negative_y, tap and tapStationary, in that
	/// order. If positive_y and tap are both set, tap survives into the next frame. The four check
	/// flags are always cleared.
	/// </summary>
	public virtual void ResetControllVariables ()
	{
		if (this.positive_y)
		{
			this.triggerResetBool = true;
			this.positive_y = false;
		}
		else if (this.negative_y)
		{
			this.triggerResetBool = true;
			this.negative_y = false;
		}
		else if (this.tap)
		{
			this.triggerResetBool = true;
			this.tap = false;
		}
		else if (this.tapStationary)
			this.tapStationary = false;
		this.yPositiveCheck = false;
		this.yNegativeCheck = false;
		this.tapCheck = false;
		this.tapStationaryCheck = false;
	}
	
	/// <summary>
	/// Sets actionMode and cross-fades to the matching clip. Default also restores speed and
	/// maxFallSpeed and clears both jump flags, and Jumping is the only state that enables a double
	/// jump.
	/// </summary>
	public virtual void ActionMode (ActionState currentActionMode)
	{
		switch (currentActionMode)
		{
			case ActionState.Default:
				
				this.actionMode = ActionState.Default;
				this.characterAnimation.CrossFade("run", 0.2f);
				this.maxFallSpeed = this.defaultMaxFallSpeed;
				this.speed = this.defaultSpeed;
				this.isJumping = false;
				this.canDoubleJumping = false;
				break;
				
			case ActionState.Jumping:
				
				this.actionMode = ActionState.Jumping;
				this.characterAnimation.CrossFade("jump", 0.2f);
				this.canDoubleJumping = true;
				this.isJumping = true;
				break;
				
			case ActionState.DoubleJumping:
				
				this.actionMode = ActionState.DoubleJumping;
				this.characterAnimation.CrossFade("doubleJump", 0.3f);
				this.isJumping = true;
				break;
				
			case ActionState.Stopping:
				
				this.actionMode = ActionState.Stopping;
				
				// && binds before ||, so the stop clip plays only while the runner still moves
				// faster than 2 units per second in its facing direction; otherwise idle plays.
				if (this.rotationDirection == 1 && this.character.velocity.x > 2 || this.rotationDirection == -1 && this.character.velocity.x < -2)
					this.characterAnimation.CrossFade("stop", 0.2f);
				else
					this.characterAnimation.CrossFade("idle", 0.2f);
				
				break;
				
			case ActionState.Falling:
				
				this.actionMode = ActionState.Falling;
				this.characterAnimation.CrossFade("fall", 0.3f);
				this.isJumping = false;
				break;
				
			case ActionState.PullUp:
				
				this.actionMode = ActionState.PullUp;
				this.characterAnimation.CrossFade("pullUp", 0.2f);
				// Clearing pullUp here makes PullUp act on a single frame per trigger.
				this.pullUp = false;
				break;
				
			case ActionState.FinishLevelDance:
				
				this.actionMode = ActionState.FinishLevelDance;
				this.characterAnimation.CrossFade("finishLevel", 0.2f);
				this.stopping = true;
				break;
		}
	}
	
	public virtual void Run ()
	{
		if (this.character.isGrounded)
		{
			if (this.actionMode == ActionState.FinishLevelDance)
				return;
			this.moveVector = this.characterTransform.TransformDirection(this.direction);
			this.moveVector.Normalize();
			// The downward 0.75 is scaled along with the rest, so at speed 9 the grounded vector
			// is about (±9, -6.75, 0), pressing the controller onto the ground.
			this.moveVector -= new UnityEngine.Vector3(0, this.antiBumpFactor, 0);
			
			if (this.stopping)
			{
				this.ActionMode(ActionState.Stopping);
				// stopSpeed loses 6 * deltaTime of itself each frame and is then floored to
				// hundredths. At deltaTime 0.02, 9 becomes 7.92, then 6.96. The floor turns any
				// value below 0.01 into 0, so the stop ends at exactly zero instead of decaying
				// forever.
				this.stopSpeed -= UnityEngine.Time.deltaTime * this.stopSpeedMult * this.stopSpeed;
				this.stopSpeed = UnityEngine.Mathf.Floor(this.stopSpeed * 100) / 100;
				this.moveVector = this.moveVector * this.stopSpeed;
				// Clamps x so a stop never reverses direction: facing +x keeps x at or above 0,
				// and facing -x keeps it at or below 0.
				this.moveVector.x = this.rotationDirection != 1 ? UnityEngine.Mathf.Min(this.moveVector.x, 0) : UnityEngine.Mathf.Max(this.moveVector.x, 0);
				this.stopping = !(this.positive_x || this.negative_x) ? this.stopping : !this.stopping;
			}
			else if (!this.stopping)
			{
				this.moveVector = this.moveVector * this.speed;
				this.stopSpeed = this.speed;
			}
			else
				this.moveVector = this.moveVector * 0;
			
			if (!this.stopping)
				this.ActionMode(ActionState.Default);
		}
	}
	
	public virtual void Jump ()
	{
		if (this.positive_y && this.character.isGrounded)
		{
			// When already moving up, the jump adds half that speed, so an upward velocity of 4
			// gives 25 + 2 = 27.
			this.moveVector.y = this.character.velocity.y >= 0 ? this.jumpSpeed + this.character.velocity.y / 2 : this.jumpSpeed;
			this.ActionMode(ActionState.Jumping);
		}
		// Both branches test isGrounded, so a ground jump and a double jump cannot fire in the
		// same frame. Running off a ledge leaves canDoubleJumping false, because the last grounded
		// frame set Default.
		if (this.positive_y && !this.character.isGrounded && this.canDoubleJumping)
		{
			this.DoubleJump();
			this.canDoubleJumping = false;
		}
	}
	
	public virtual void PullUp ()
	{
		if (this.pullUp)
		{
			this.ActionMode(ActionState.PullUp);
			// With gravity at 0, this (3 * rotationDirection, 2) velocity carries over to later
			// airborne frames until the trigger coroutine zeroes it and restores gravity.
			this.moveVector.y = 2;
			this.moveVector.x = this.rotationDirection * 3;
			this.gravity = 0;
		}
	}
	
	public virtual void DoubleJump ()
	{
		this.ActionMode(ActionState.DoubleJumping);
		this.moveVector.y = this.doubleJumpSpeed;
	}
	
	public virtual void ApplyGravity ()
	{
		// At gravity 70 and deltaTime 0.02 this subtracts 1.4 per frame, so from rest the airborne
		// cap of -40 is reached after about 29 frames. On the ground, y is held at -9 or above.
		this.moveVector -= new UnityEngine.Vector3(0, this.gravity, 0) * UnityEngine.Time.deltaTime;
		
		if (!this.character.isGrounded)
			this.moveVector.y = UnityEngine.Mathf.Max(this.moveVector.y, -this.maxFallSpeedVelocity);
		else
			this.moveVector.y = UnityEngine.Mathf.Max(this.moveVector.y, -9);
	}
	
	public virtual void Falling ()
	{
		if (!this.character.isGrounded)
		{
			// Skipped while still rising or when touching only walls, so Falling starts only on
			// the way down.
			if (this.character.velocity.y >= 0 || this.character.collisionFlags == UnityEngine.CollisionFlags.CollidedSides)
				return;
			this.ActionMode(ActionState.Falling);
			
			// A 3-unit ray cast straight down from 1 unit ahead switches back to Default before
			// touchdown.
			if (this.HitGround(3, 1, 0))
				this.ActionMode(ActionState.Default);
		}
	}
	
	public virtual bool HitGround (float rayLength, float xOffset, float xDirection)
	{
		UnityEngine.Vector3 rayOrigin = this.characterTransform.position + new UnityEngine.Vector3(xOffset, 0, 0) * this.rotationDirection;
		UnityEngine.RaycastHit raycastHit;
		return UnityEngine.Physics.Raycast(rayOrigin, new UnityEngine.Vector3(this.rotationDirection * xDirection, -1, 0), out raycastHit, rayLength);
	}
	
	public virtual void RotateCharacterForward ()
	{
		// The tilt from groundNormal.x applies only on the ground; airborne frames zero it.
		this.groundNormal.x = !this.character.isGrounded ? 0 : this.groundNormal.x;
		
		if (this.actionMode != ActionState.FinishLevelDance)
			this.characterTransform.rotation = UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(this.rotationDirection, this.groundNormal.x, 0));
		else if (this.actionMode == ActionState.FinishLevelDance)
		{
			this.characterTransform.Rotate(UnityEngine.Vector3.up * UnityEngine.Time.deltaTime * 60);
			
			// For a pure yaw, quaternion y is sin(angle / 2), so a value above 0.999 means within
			// about 5 degrees of 180. The snap to exactly 180 also undoes each later frame's small
			// turn, holding the runner there.
			if (this.characterTransform.rotation.y > 0.999f)
				this.characterTransform.rotation = UnityEngine.Quaternion.Euler(0, 180, 0);
		}
		else
			this.characterTransform.rotation = UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(this.rotationDirection, 0, 0));
	}
	
	public virtual System.Collections.IEnumerator OnTriggerEnter (UnityEngine.Collider col)
	{
		switch (col.tag)
		{
			case "pullUp":
				
				this.pullUp = true;
				// Snaps the runner's x and y to the trigger's position and keeps z, so each
				// pull-up starts from the trigger's spot.
				UnityEngine.Vector3 pullUpPosition = this.characterTransform.position;
				pullUpPosition.x = col.transform.position.x;
				this.characterTransform.position = pullUpPosition;
				pullUpPosition = this.characterTransform.position;
				pullUpPosition.y = col.transform.position.y;
				this.characterTransform.position = pullUpPosition;
				// Waits the pullUp clip length divided by 1.2, so a 1.2-second clip gives 1
				// second, before stopping the drift set in PullUp and restoring gravity.
				yield return new UnityEngine.WaitForSeconds(this.characterAnimation["pullUp"].length / 1.20f);
				this.moveVector.x = 0;
				this.moveVector.y = 0;
				this.gravity = this.defaultGravity;
				break;
		}
	}
}
