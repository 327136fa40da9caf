/*
 * Kills a RunnerController player by sending trigger and collision messages to a DeathStatic
 * hazard. It then checks the death state and where the player is thrown.
 */
using Xunit;

public class HazardTests
{
	private static DeathStatic Level (out RunnerController runner)
	{
		Scene.New("Level");
		UnityEngine.GameObject player = new UnityEngine.GameObject("Player") { tag = "Player" };
		player.AddComponent<UnityEngine.CharacterController>();
		runner = player.AddComponent<RunnerController>();
		UnityEngine.GameObject hazard = new UnityEngine.GameObject("Hazard");
		hazard.AddComponent<UnityEngine.CapsuleCollider>();
		DeathStatic deathStatic = hazard.AddComponent<DeathStatic>();
		// The hazard throws with xForce 4 and yForce 10 and gives death type 1.
		deathStatic.xForce = 4f;
		deathStatic.yForce = 10f;
		deathStatic.deathTypeSelect = (DeathType)1;
		Scene.Frames(1);
		return deathStatic;
	}

	[Fact]
	public void TouchingTheHazardKillsThePlayerAndThrowsItBack ()
	{
		DeathStatic hazard = Level(out RunnerController runner);
		hazard.gameObject.SendMessage("OnTriggerEnter", runner.gameObject.collider);
		// Death and type are set within the message call, before any frame.
		Assert.True(runner.isDeath);
		Assert.Equal((DeathType)1, runner.deathType);

		Scene.Frames(6);
		// After 6 frames the player has moved 0.4 toward -x and risen between 0.5 and 1, thrown
		// back and up.
		Assert.Equal(-0.4f, runner.transform.position.x, 3);
		Assert.InRange(runner.transform.position.y, 0.5f, 1f);
	}

	[Fact]
	public void ACollisionKillsTooAndASecondContactDoesNothing ()
	{
		DeathStatic hazard = Level(out RunnerController runner);
		UnityEngine.Collision collision = new UnityEngine.Collision { collider = runner.gameObject.collider };
		hazard.gameObject.SendMessage("OnCollisionEnter", collision);
		Assert.True(runner.isDeath);

		// Type 2 and xForce 100 would change both asserts if a later contact acted. Type 1 and x
		// -0.4 remain, so only the first contact counts.
		hazard.deathTypeSelect = (DeathType)2;
		hazard.xForce = 100f;
		hazard.gameObject.SendMessage("OnTriggerEnter", runner.gameObject.collider);
		hazard.gameObject.SendMessage("OnCollisionEnter", collision);
		Scene.Frames(6);
		Assert.Equal((DeathType)1, runner.deathType);
		Assert.Equal(-0.4f, runner.transform.position.x, 3);
	}
}
