/*
 * Checks the main menu runner and the ending runner by which animation clip plays, where the
 * runner stands, and its velocity. Scene.Run holds the ground at height 0 and sets isGrounded each
 * frame. Jumps, falls and landings come from the controller moving the transform against that
 * clamp.
 */
using Xunit;

public class RunnerTests
{
	/// <summary>
	/// A characterMesh-tagged Animation holding the given clips, the first as its default clip.
	/// </summary>
	private static UnityEngine.Animation Mesh (params string[] clips)
	{
		UnityEngine.GameObject mesh = new UnityEngine.GameObject("Mesh") { tag = "characterMesh" };
		UnityEngine.Animation animation = mesh.AddComponent<UnityEngine.Animation>();
		foreach (string clip in clips)
			animation.AddClip(clip, 1f);
		animation.clip = clips[0];
		return animation;
	}

	[Fact]
	public void MenuRunnerPlaysItsIdleClipInALoop ()
	{
		Scene.New("MainMenu");
		new UnityEngine.GameObject("_AudioManager").AddComponent<AudioManager>();
		UnityEngine.Animation animation = Mesh("idle");
		new UnityEngine.GameObject("Runner").AddComponent<RunnerController_MainMenu>();
		Scene.Frames(2);
		Assert.True(animation.IsPlaying("idle"));
		Assert.Equal(UnityEngine.WrapMode.Loop, animation["idle"].wrapMode);
	}

	/// <summary>
	/// Sets up TheEnd with an audio manager of the given name, the eight clips, a wide ground
	/// collider and a grounded runner, then runs one frame.
	/// </summary>
	private static RunnerController_TheEnd EndingRunner (string audioManager, out UnityEngine.Animation animation)
	{
		Scene.New("TheEnd");
		new UnityEngine.GameObject(audioManager).AddComponent<AudioManager>();
		animation = Mesh("idle", "run", "jump", "doubleJump", "fall", "stop", "pullUp", "finishLevel");
		UnityEngine.GameObject ground = new UnityEngine.GameObject("Ground");
		ground.AddComponent<UnityEngine.Collider>();
		ground.transform.position = new UnityEngine.Vector3(0f, -0.5f, 0f);
		ground.transform.localScale = new UnityEngine.Vector3(1000f, 1f, 1f);
		UnityEngine.GameObject runner = new UnityEngine.GameObject("Runner");
		UnityEngine.CharacterController character = runner.AddComponent<UnityEngine.CharacterController>();
		character.isGrounded = true;
		RunnerController_TheEnd controller = runner.AddComponent<RunnerController_TheEnd>();
		Scene.Run(character, 1);
		return controller;
	}

	[Fact]
	public void EndingRunnerRunsJumpsOnceMoreInTheAirFallsAndRunsAsTheGroundComesNear ()
	{
		RunnerController_TheEnd runner = EndingRunner("_AudioManager_TheEnd", out UnityEngine.Animation animation);
		Scene.Run(runner.character, 59);
		// With the setup frame that makes 60 frames, covering 9 units along +x.
		Assert.Equal(9f, runner.transform.position.x, 2);
		Assert.True(animation.IsPlaying("run"));

		// positive_y is set again for each press. The first plays jump, and a second press 11
		// frames later, in the air, plays doubleJump.
		runner.positive_y = true;
		Scene.Run(runner.character, 1);
		Assert.True(animation.IsPlaying("jump"));
		Scene.Run(runner.character, 10);
		runner.positive_y = true;
		Scene.Run(runner.character, 1);
		Assert.True(animation.IsPlaying("doubleJump"));

		Scene.Run(runner.character, 25);
		Assert.True(animation.IsPlaying("fall"));
		// Fall plays while still 3 to 8 high, and run returns while still above the ground,
		// between 0.1 and 3.
		Assert.InRange(runner.transform.position.y, 3f, 8f);
		Scene.Run(runner.character, 15);
		Assert.True(animation.IsPlaying("run"));
		Assert.InRange(runner.transform.position.y, 0.1f, 3f);
	}

	[Fact]
	public void EndingRunnerJumpsFromTheGroundOnlyAndOnceMoreInTheAir ()
	{
		RunnerController_TheEnd runner = EndingRunner("_AudioManager_TheEnd", out UnityEngine.Animation animation);
		// At height 5 the first frame leaves it ungrounded, so a press in the air with no ground
		// jump before it gives no lift: velocity.y stays below 0.
		runner.transform.position = new UnityEngine.Vector3(0f, 5f, 0f);
		Scene.Run(runner.character, 1);
		runner.positive_y = true;
		Scene.Run(runner.character, 1);
		Assert.True(runner.character.velocity.y < 0f);

		float highest = 0f;
		for (int press = 0; press < 40; press++)
		{
			runner.positive_y = true;
			Scene.Run(runner.character, 5);
			highest = System.Math.Max(highest, runner.transform.position.y);
		}
		// 40 presses five frames apart reach at least 4, so it jumped after landing, but never
		// above 8, so presses do not stack.
		Assert.InRange(highest, 4f, 8f);
	}

	[Fact]
	public void EndingRunnerBrakesWithTheStopClipThenIdles ()
	{
		RunnerController_TheEnd runner = EndingRunner("_AudioManager_TheEnd", out UnityEngine.Animation animation);
		Scene.Run(runner.character, 10);
		runner.stopping = true;
		Scene.Run(runner.character, 1);
		// Setting stopping plays stop at once. After 60 frames idle plays and x no longer changes.
		Assert.True(animation.IsPlaying("stop"));

		Scene.Run(runner.character, 60);
		Assert.True(animation.IsPlaying("idle"));
		float stoppedAt = runner.transform.position.x;
		Scene.Run(runner.character, 10);
		Assert.Equal(stoppedAt, runner.transform.position.x);
	}

	[Fact]
	public void EndingRunnerPullsItselfUpAtALedgeAndCarriesOn ()
	{
		RunnerController_TheEnd runner = EndingRunner("_AudioManager_TheEnd", out UnityEngine.Animation animation);
		Scene.Run(runner.character, 10);
		UnityEngine.GameObject ledge = new UnityEngine.GameObject("Ledge") { tag = "pullUp" };
		ledge.transform.position = new UnityEngine.Vector3(2f, 1.5f, 0f);
		runner.gameObject.SendMessage("OnTriggerEnter", ledge.AddComponent<UnityEngine.Collider>());
		// Entering a pullUp trigger snaps the runner to the ledge position within the call, before
		// any frame.
		Assert.Equal(ledge.transform.position, runner.transform.position);

		Scene.Run(runner.character, 30);
		Assert.True(animation.IsPlaying("pullUp"));
		// 30 frames later it is at (3.5, 2.5), 1.5 ahead of and 1 above the ledge at (2, 1.5).
		Assert.Equal(3.5f, runner.transform.position.x, 2);
		Assert.Equal(2.5f, runner.transform.position.y, 2);

		Scene.Run(runner.character, 120);
		Assert.True(animation.IsPlaying("run"));
		// isGrounded comes from Scene.Run, so true means it came back down to height 0 and ran on.
		Assert.True(runner.character.isGrounded);
		Assert.InRange(runner.transform.position.x, 10f, 30f);
	}

	[Fact]
	public void EndingRunnerTurnsRoundAtTheFinishDance ()
	{
		RunnerController_TheEnd runner = EndingRunner("_AudioManager_TheEnd", out UnityEngine.Animation animation);
		runner.ActionMode(ActionState.FinishLevelDance);
		Scene.Run(runner.character, 120);
		Assert.True(animation.IsPlaying("finishLevel"));
		Assert.Equal(-1f, runner.transform.TransformDirection(UnityEngine.Vector3.forward).z, 3);
	}

	[Fact]
	public void EndingRunnerStartsWithOnlyTheLevelsAudioManager ()
	{
		// With the name _AudioManager instead of _AudioManager_TheEnd, it still runs after two
		// frames.
		RunnerController_TheEnd runner = EndingRunner("_AudioManager", out UnityEngine.Animation animation);
		Scene.Run(runner.character, 1);
		Assert.True(animation.IsPlaying("run"));
	}
}
