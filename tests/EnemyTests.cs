/*
 * Checks the walking, spinning and flying enemies and the camera look script. It sends trigger and
 * visibility messages, posts notifications, and reads transforms after set frame counts. Facing is
 * checked through TransformDirection(Vector3.forward), so 1 or -1 on one axis means the object
 * faces along that axis.
 */
using Xunit;

public class EnemyTests
{
	/// <summary>
	/// A grounded walking enemy at x 5 with speed 3, after one start frame.
	/// </summary>
	private static UnityEngine.GameObject WalkingEnemy ()
	{
		Scene.New("Level");
		UnityEngine.GameObject enemy = new UnityEngine.GameObject("Enemy");
		enemy.transform.position = new UnityEngine.Vector3(5f, 0f, 0f);
		enemy.AddComponent<UnityEngine.CharacterController>().isGrounded = true;
		enemy.AddComponent<DistanceCheck>();
		enemy.AddComponent<BasicWalkingEnemy>().speed = 3f;
		Scene.Frames(1);
		return enemy;
	}

	[Fact]
	public void WalkingEnemyWalksWhileThePlayerIsNearTurnsAtShiftsAndStopsAtThePlayer ()
	{
		UnityEngine.GameObject enemy = WalkingEnemy();
		UnityEngine.Collider playerNear = Scene.Contact("isPlayerNearTrigger");
		Scene.Frames(30);
		// With no player near, 30 frames leave it exactly at x 5.
		Assert.Equal(5f, enemy.transform.position.x);

		enemy.SendMessage("OnTriggerEnter", playerNear);
		Scene.Frames(60);
		// Near the player it walks toward -x, 3 units from 5 to 2 over 60 frames.
		Assert.Equal(2f, enemy.transform.position.x, 3);

		enemy.SendMessage("OnTriggerEnter", Scene.Contact("enemyWalkShift"));
		Scene.Frames(30);
		// The shift turns it: 30 frames take it 1.5 back toward +x, half of what 60 frames gave.
		Assert.Equal(3.5f, enemy.transform.position.x, 3);

		enemy.SendMessage("OnTriggerExit", playerNear);
		Scene.Frames(30);
		// Leaving the near trigger stops it where it is.
		Assert.Equal(3.5f, enemy.transform.position.x, 3);

		enemy.SendMessage("OnTriggerEnter", playerNear);
		enemy.SendMessage("OnTriggerEnter", Scene.Contact("Player"));
		Scene.Frames(30);
		// Near again, but the Player contact in the same frame keeps it at 3.5, so touching the
		// player stops the walk.
		Assert.Equal(3.5f, enemy.transform.position.x, 3);
	}

	[Fact]
	public void WalkingEnemyResetAfterATurnFacesAndWalksItsFirstWayAtItsSpeed ()
	{
		UnityEngine.GameObject enemy = WalkingEnemy();
		enemy.SendMessage("OnTriggerEnter", Scene.Contact("isPlayerNearTrigger"));
		enemy.SendMessage("OnTriggerEnter", Scene.Contact("enemyWalkShift"));
		Scene.Frames(30);
		enemy.SendMessage("OnTriggerEnter", Scene.Contact("Player"));

		// ResetCharacter moves it back to x 5 at once, before any frame, and undoes the player
		// stop. It then walks 3 units toward -x and faces -x, its first way, although it had
		// turned at the shift.
		Scene.Post("ResetCharacter");
		Assert.Equal(5f, enemy.transform.position.x);
		Scene.Frames(60);
		Assert.Equal(2f, enemy.transform.position.x, 3);
		Assert.Equal(-1f, enemy.transform.TransformDirection(UnityEngine.Vector3.forward).x, 3);
	}

	private static EnemyArmsMoveRotate SpinningEnemy ()
	{
		Scene.New("Level");
		EnemyArmsMoveRotate spinner = new UnityEngine.GameObject("Enemy_2").AddComponent<EnemyArmsMoveRotate>();
		spinner.speed = 90f;
		spinner.maxAngle = 45f;
		spinner.timeOffset = 0.1f;
		// Eight children named arms_1 to arms_8 give the script arms to swing.
		for (int arm = 1; arm <= 8; arm++)
			new UnityEngine.GameObject("arms_" + arm).transform.parent = spinner.transform;
		Scene.Frames(1);
		return spinner;
	}

	[Fact]
	public void SpinningEnemyTurnsAndSwingsItsArmsOutOfStepOnlyOnScreen ()
	{
		EnemyArmsMoveRotate spinner = SpinningEnemy();
		VisibleByCamera_Enemy_2 body = new UnityEngine.GameObject("Body").AddComponent<VisibleByCamera_Enemy_2>();
		body.armsGlobal = spinner.gameObject;

		body.gameObject.SendMessage("OnBecameVisible");
		Scene.Frames(15);
		Assert.Equal(50f, spinner.transform.localEulerAngles.y, 2);
		float arm1 = spinner.transform.Find("arms_1").localEulerAngles.x;
		float arm8 = spinner.transform.Find("arms_8").localEulerAngles.x;
		Assert.InRange(arm1, 60f, 105f);
		Assert.InRange(arm8, 60f, 105f);
		// Both arms lie between 60 and 105 yet differ, so they swing out of step.
		Assert.NotEqual(arm1, arm8);

		body.gameObject.SendMessage("OnBecameInvisible");
		Scene.Frames(15);
		// Off screen, both the turn and the arm swing keep their values.
		Assert.Equal(50f, spinner.transform.localEulerAngles.y, 2);
		Assert.Equal(arm1, spinner.transform.Find("arms_1").localEulerAngles.x);
	}

	[Fact]
	public void SpinningEnemyStandsStillAfterThePlayersDeathUntilAReset ()
	{
		EnemyArmsMoveRotate spinner = SpinningEnemy();
		// IsVisible goes straight to the spinner, with no body, to put it on screen.
		spinner.gameObject.SendMessage("IsVisible", true);
		Scene.Post("CharacterIsDeath");
		Scene.Frames(15);
		// After CharacterIsDeath it stays at 0 for 15 frames. After ResetCharacter the same 15
		// frames reach 50, as in the visible test.
		Assert.Equal(0f, spinner.transform.localEulerAngles.y, 2);

		Scene.Post("ResetCharacter");
		Scene.Frames(15);
		Assert.Equal(50f, spinner.transform.localEulerAngles.y, 2);
	}

	[Fact]
	public void FlyingEnemyFlapsMirroredWingsWorksItsJawAndFacesThePlayerOnlyOnScreen ()
	{
		Scene.New("Level");
		UnityEngine.GameObject player = new UnityEngine.GameObject("Player") { tag = "Player" };
		player.transform.position = new UnityEngine.Vector3(10f, 0f, 0f);
		UnityEngine.GameObject enemy = new UnityEngine.GameObject("Enemy_1");
		enemy.AddComponent<FollowCharacter>();
		FlappingWings rightWing = new UnityEngine.GameObject("RightWing").AddComponent<FlappingWings>();
		FlappingWings leftWing = new UnityEngine.GameObject("LeftWing").AddComponent<FlappingWings>();
		OpenCloseJaw jaw = new UnityEngine.GameObject("Jaw").AddComponent<OpenCloseJaw>();
		rightWing.speed = leftWing.speed = jaw.speed = 100f;
		rightWing.maxAngle = leftWing.maxAngle = jaw.maxAngle = 40f;
		// Only the left wing is opposite; the assert below expects its angle to be the right
		// wing's, negated.
		leftWing.opposite = true;
		VisibleByCamera body = new UnityEngine.GameObject("Body").AddComponent<VisibleByCamera>();
		body.rightWing = rightWing.gameObject;
		body.leftWing = leftWing.gameObject;
		body.jaw = jaw.gameObject;
		body.masterTransformObject = enemy;
		Scene.Frames(1);

		body.gameObject.SendMessage("OnBecameVisible");
		Scene.Frames(5);
		float wing = rightWing.transform.localEulerAngles.x;
		float jawAngle = jaw.transform.localEulerAngles.z;
		Assert.InRange(wing, 0.1f, 40f);
		Assert.Equal(-wing, leftWing.transform.localEulerAngles.x);
		Assert.InRange(jawAngle, 0.1f, 40f);
		// The player is at x 10, so facing it means forward along +x.
		Assert.Equal(1f, enemy.transform.TransformDirection(UnityEngine.Vector3.forward).x, 3);

		body.gameObject.SendMessage("OnBecameInvisible");
		// The player moves to +z while the body is invisible. Wings, jaw and facing stay unchanged
		// for 5 frames, so none of them updates off screen.
		player.transform.position = new UnityEngine.Vector3(0f, 0f, 10f);
		Scene.Frames(5);
		Assert.Equal(wing, rightWing.transform.localEulerAngles.x);
		Assert.Equal(jawAngle, jaw.transform.localEulerAngles.z);
		Assert.Equal(1f, enemy.transform.TransformDirection(UnityEngine.Vector3.forward).x, 3);
	}

	[Fact]
	public void LookAtFacesTheTargetAfterTheFramesMoves ()
	{
		Scene.New("Level");
		UnityEngine.GameObject target = new UnityEngine.GameObject("Player");
		CharacterMouseLook look = new UnityEngine.GameObject("Camera").AddComponent<CharacterMouseLook>();
		look.transform.position = new UnityEngine.Vector3(0f, 0f, -10f);
		look.targetTransform = target.transform;
		Scene.Frames(1);
		Assert.Equal(1f, look.transform.TransformDirection(UnityEngine.Vector3.forward).z, 3);

		target.transform.position = new UnityEngine.Vector3(10f, 0f, -10f);
		Scene.Frames(1);
		// The target now sits at x 10 beside the camera, so one frame later the camera faces +x
		// instead of +z.
		Assert.Equal(1f, look.transform.TransformDirection(UnityEngine.Vector3.forward).x, 3);
	}
}
