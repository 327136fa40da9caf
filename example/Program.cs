// Plays Unity's part for the scripts in src/: makes the main menu, a level and the ending in code
// through the stand-in's engine calls, runs their frames, delivers the contacts, visibility and
// grounding that Unity's physics and camera would, posts the notifications and sets the input
// flags that the rest of the game would, and prints one line for each job.
using System.Collections.Generic;

public static class Program
{
	/// <summary>
	/// Each mesh made by Mesh gets one clip per name, each 1 s long; Playing searches the names in
	/// this order, and Frames records the ending runner's clips by them.
	/// </summary>
	private static readonly string[] ClipNames = { "idle", "run", "jump", "doubleJump", "fall", "stop", "pullUp", "finishLevel" };
	/// <summary>
	/// Index 0 is never used: Main prints entries 1 to 10, each started by the scene it belongs to,
	/// and some are extended by later scenes.
	/// </summary>
	private static string[] jobs = new string[11];
	/// <summary>
	/// Controllers that Frames holds on the ground after every frame; Level and TheEnd each clear
	/// it when they finish, so later frames do not move that scene's objects once a load has
	/// destroyed them.
	/// </summary>
	private static List<UnityEngine.CharacterController> characters = new List<UnityEngine.CharacterController>();
	/// <summary>
	/// Set only by TheEnd; once the next load destroys its object, the implicit bool turns false
	/// and Frames stops reading it.
	/// </summary>
	private static UnityEngine.Animation runnerAnimation;
	/// <summary>
	/// Clips of the ending runner in order of change; a clip appears again only after a different
	/// one has played in between.
	/// </summary>
	private static List<string> runnerClips = new List<string>();

	public static void Main ()
	{
		Chartboost_Spawner spawner = MainMenu();
		Level();
		TheEnd();
		// Loading the menu again destroys every object not kept, so the manager and the ad object
		// are made anew, as the menu scene would make them.
		UnityEngine.Application.LoadLevel("MainMenu");
		new UnityEngine.GameObject("_GameManager_MainMenu");
		new UnityEngine.GameObject("Chartboost").AddComponent<Chartboost>();
		// These frames run the new objects' Awake, OnLevelWasLoaded and Start before QuitGame is
		// posted, so an observer they register there can receive it.
		Frames(2);
		Post("QuitGame");
		// The implicit bool is false for a destroyed object, so the spawner reads true only if
		// something marked it kept before the three loads. The shown list covers the whole run, so
		// this count includes any QuitGame shown in earlier scenes.
		jobs[5] = "Ad object kept: spawner alive " + (bool)spawner + " after 3 loads; QuitGame back in the menu shows the quit ad "
			+ ChartBoostAndroid.shown.FindAll(location => location == "QuitGame").Count + " time(s)";
		// Takes the newest entry of the shared shown list, which is the quit ad only if the
		// QuitGame post added one.
		jobs[4] += "; quit shows " + ChartBoostAndroid.shown[ChartBoostAndroid.shown.Count - 1];

		for (int job = 1; job <= 10; job++)
			System.Console.WriteLine(job + ". " + jobs[job]);
	}

	private static Chartboost_Spawner MainMenu ()
	{
		// Sets the name directly instead of calling LoadLevel: this first scene has nothing to
		// destroy, and no OnLevelWasLoaded call is queued for its frames.
		UnityEngine.Application.loadedLevelName = "MainMenu";
		new UnityEngine.GameObject("_GameManager_MainMenu");
		new UnityEngine.GameObject("_AudioManager").AddComponent<AudioManager>();
		new UnityEngine.GameObject("ChartboostStartUp").AddComponent<Chartboost_StartUp>();
		new UnityEngine.GameObject("Chartboost").AddComponent<Chartboost>();
		// A second Chartboost object that Host.Prefab takes out of the scene: its scripts do not
		// run and Find cannot see it, and Instantiate can still copy it through the spawner's
		// field.
		UnityEngine.GameObject prefab = new UnityEngine.GameObject("Chartboost");
		prefab.AddComponent<Chartboost>();
		Chartboost_Spawner spawner = new UnityEngine.GameObject("Chartboost_Spawner").AddComponent<Chartboost_Spawner>();
		spawner.chartboost = UnityEngine.Host.Prefab(prefab);
		UnityEngine.Animation mesh = Mesh();
		new UnityEngine.GameObject("MenuRunner").AddComponent<RunnerController_MainMenu>();
		// 30 frames at 1/60 s each are half a second.
		Frames(30);
		// Playing gives null when no clip plays, which the concatenation prints as nothing.
		jobs[9] = "Menu runner: plays " + Playing(mesh) + ", wrap mode " + mesh["idle"].wrapMode;
		jobs[4] = "Ads: set up " + ChartBoostAndroid.started + "; the menu shows " + string.Join(", ", ChartBoostAndroid.shown)
			+ " and caches " + string.Join(", ", ChartBoostAndroid.cached);
		return spawner;
	}

	private static void Level ()
	{
		// Saved before the load so that the level's scripts can read it as they start up.
		UnityEngine.PlayerPrefs.SetInt("MuteSoundFX", 1);
		// Destroys the menu objects that are not kept and queues OnLevelWasLoaded for the next
		// frame.
		UnityEngine.Application.LoadLevel("Level1");
		new UnityEngine.GameObject("_GameManager");
		new UnityEngine.GameObject("_AudioManager").AddComponent<AudioManager>();
		UnityEngine.GameObject player = Make("Player", "Player", 0f, 0f);
		// CharacterController derives from Collider, so player.collider returns this component;
		// the contacts below pass it as the player.
		characters.Add(player.AddComponent<UnityEngine.CharacterController>());
		RunnerController runner = player.AddComponent<RunnerController>();
		// DistanceCheck reacts only to this tag, so this object marks the player as near.
		UnityEngine.GameObject playerNear = Make("PlayerNear", "isPlayerNearTrigger", 0f, 0f);
		playerNear.AddComponent<UnityEngine.Collider>();
		// The parent link only lets Find reach the child; the child does not follow the player
		// when the player is thrown.
		playerNear.transform.parent = player.transform;
		UnityEngine.GameObject hazard = Make("Hazard", "Untagged", 2f, 0f);
		hazard.AddComponent<UnityEngine.CapsuleCollider>();
		DeathStatic deathStatic = hazard.AddComponent<DeathStatic>();
		deathStatic.xForce = 6f;
		deathStatic.yForce = 15f;
		// DeathType declares no named values, so the choice is given as a number; job 6 prints the
		// runner's deathType as an int to compare with it.
		deathStatic.deathTypeSelect = (DeathType)1;

		UnityEngine.GameObject walker = Make("WalkingEnemy", "Untagged", 8f, 0f);
		characters.Add(walker.AddComponent<UnityEngine.CharacterController>());
		walker.AddComponent<DistanceCheck>();
		walker.AddComponent<BasicWalkingEnemy>().speed = 3f;
		UnityEngine.GameObject shift = Make("ShiftLeft", "enemyWalkShift", 5f, 0f);
		shift.AddComponent<UnityEngine.Collider>();
		Make("ShiftRight", "enemyWalkShift", 11f, 0f).AddComponent<UnityEngine.Collider>();

		UnityEngine.GameObject bomb = Make("Bomb", "Untagged", 4f, 3f);
		bomb.AddComponent<UnityEngine.Collider>();
		bomb.AddComponent<UnityEngine.Rigidbody>();
		bomb.AddComponent<UnityEngine.AudioSource>();
		BulletBomb bulletBomb = bomb.AddComponent<BulletBomb>();
		bulletBomb.coreObject = Make("BombCore", "Untagged", 4f, 3f);
		bulletBomb.coreObject.AddComponent<UnityEngine.Renderer>();
		bulletBomb.particleMain = Make("BombSparks", "Untagged", 4f, 3f).AddComponent<UnityEngine.ParticleSystem>();
		bulletBomb.particleSecondary = Make("BombBurst", "Untagged", 4f, 3f).AddComponent<UnityEngine.ParticleSystem>();

		UnityEngine.GameObject flyer = Make("FlyingEnemy", "Untagged", 6f, 4f);
		flyer.AddComponent<FollowCharacter>();
		FlappingWings rightWing = Make("RightWing", "Untagged", 6f, 4f).AddComponent<FlappingWings>();
		FlappingWings leftWing = Make("LeftWing", "Untagged", 6f, 4f).AddComponent<FlappingWings>();
		OpenCloseJaw jaw = Make("Jaw", "Untagged", 6f, 4f).AddComponent<OpenCloseJaw>();
		rightWing.speed = leftWing.speed = jaw.speed = 120f;
		rightWing.maxAngle = leftWing.maxAngle = 50f;
		jaw.maxAngle = 30f;
		leftWing.opposite = true;
		VisibleByCamera flyerBody = Make("FlyingEnemyBody", "Untagged", 6f, 4f).AddComponent<VisibleByCamera>();
		flyerBody.rightWing = rightWing.gameObject;
		flyerBody.leftWing = leftWing.gameObject;
		flyerBody.jaw = jaw.gameObject;
		flyerBody.masterTransformObject = flyer;

		EnemyArmsMoveRotate spinner = Make("SpinningEnemy", "Untagged", 14f, 0f).AddComponent<EnemyArmsMoveRotate>();
		spinner.speed = 90f;
		spinner.maxAngle = 45f;
		spinner.timeOffset = 0.2f;
		for (int arm = 1; arm <= 8; arm++)
			Make("arms_" + arm, "Untagged", 14f, 0f).transform.parent = spinner.transform;
		VisibleByCamera_Enemy_2 spinnerBody = Make("SpinningEnemyBody", "Untagged", 14f, 0f).AddComponent<VisibleByCamera_Enemy_2>();
		spinnerBody.armsGlobal = spinner.gameObject;

		CharacterMouseLook look = Make("Camera", "Untagged", 0f, 2f).AddComponent<CharacterMouseLook>();
		look.transform.position = new UnityEngine.Vector3(0f, 2f, -10f);
		look.targetTransform = player.transform;
		Frames(2);
		flyerBody.gameObject.SendMessage("OnBecameVisible");
		spinnerBody.gameObject.SendMessage("OnBecameVisible");

		// Contacts are delivered by hand as Unity's physics would deliver them. This collider's
		// tag sets the walker's playerIsNear.
		walker.SendMessage("OnTriggerEnter", playerNear.collider);
		Frames(60);
		// 60 frames are one second; at speed 3 the walker covers up to 3 units, which from x 8
		// reaches ShiftLeft at x 5.
		float turnedAt = walker.transform.position.x;
		walker.SendMessage("OnTriggerEnter", shift.collider);
		Frames(30);
		walker.SendMessage("OnTriggerEnter", player.collider);
		float stoppedAt = walker.transform.position.x;
		Frames(30);
		jobs[1] = "Walking enemy: from x 8.00 to " + turnedAt.ToString("F2") + ", turned at the shift, walked to " + stoppedAt.ToString("F2")
			+ ", touched the player, stood at " + walker.transform.position.x.ToString("F2");

		bomb.SendMessage("OnTriggerEnter", playerNear.collider);
		bomb.SendMessage("OnTriggerEnter", player.collider);
		// One frame lets Update and any waiting coroutine react to the two contacts before the
		// bomb's parts are read.
		Frames(1);
		// GetComponent gives null when the source is gone, and the cast to bool turns that into
		// false.
		jobs[2] = "Bomb (sound muted): audio source " + (bool)bomb.GetComponent(typeof(UnityEngine.AudioSource)) + "; after the player's touch core shown "
			+ bulletBomb.coreObject.renderer.enabled + ", collider " + bomb.collider.enabled + ", rigidbody " + (bool)bomb.rigidbody
			+ ", sparks " + bulletBomb.particleMain.enableEmission + ", burst playing " + bulletBomb.particleSecondary.isPlaying;

		// Both enemies became visible after the first 2 frames, so 121 frames, about 2.02 s, of
		// animation have run by now.
		jobs[8] = "Flying enemy on screen: wings x " + rightWing.transform.localEulerAngles.x.ToString("F1") + " / "
			+ leftWing.transform.localEulerAngles.x.ToString("F1") + ", jaw z " + jaw.transform.localEulerAngles.z.ToString("F1")
			+ ", facing " + flyer.transform.TransformDirection(UnityEngine.Vector3.forward);
		jobs[7] = "Spinning enemy on screen: turned to " + spinner.transform.localEulerAngles.y.ToString("F0") + " degrees, arms_1 x "
			+ spinner.transform.Find("arms_1").localEulerAngles.x.ToString("F1") + ", arms_8 x " + spinner.transform.Find("arms_8").localEulerAngles.x.ToString("F1");

		// The same player touches the hazard twice, first as a trigger and 20 frames later as a
		// collision, so job 6 can show that the second contact is ignored.
		hazard.SendMessage("OnTriggerEnter", player.collider);
		// Read before the death frames so job 7 can show whether the spinner kept turning
		// afterwards.
		float spunTo = spinner.transform.localEulerAngles.y;
		Frames(20);
		hazard.SendMessage("OnCollisionEnter", new UnityEngine.Collision { collider = player.collider });
		Frames(10);
		// While dead, RunnerController moves the body by its last move each frame and takes 70 ×
		// 1/60 ≈ 1.17 off the y speed. Frames keeps y at 0 or above, so this is the point the
		// throw has reached after 30 frames.
		jobs[6] = "Hazard: player dead " + runner.isDeath + ", death type " + (int)runner.deathType + ", thrown from (0, 0) to " + player.transform.position
			+ ", a second contact ignored";
		jobs[3] = "Look-at: the camera at " + look.transform.position + " faces " + look.transform.TransformDirection(UnityEngine.Vector3.forward)
			+ ", towards the player at " + player.transform.position;
		jobs[7] += "; after the death it stands at " + spinner.transform.localEulerAngles.y.ToString("F0") + " (was " + spunTo.ToString("F0") + ")";

		// Only observers registered under this name receive it, and the sender is null.
		Post("ResetCharacter");
		jobs[1] += "; after ResetCharacter back at " + walker.transform.position + " facing " + walker.transform.TransformDirection(UnityEngine.Vector3.forward);
		Frames(30);
		jobs[1] += ", walking to " + walker.transform.position.x.ToString("F2");
		jobs[7] += ", after ResetCharacter turned on to " + spinner.transform.localEulerAngles.y.ToString("F0");

		// Taken before the restart because showInterstitial removes a location from cached.
		string cached = string.Join(", ", ChartBoostAndroid.cached);
		Post("RestartLevel");
		// 60 frames are 1 s, which covers the 0.9 s that job 4 reports.
		Frames(60);
		jobs[4] += "; the level caches " + cached + "; 0.9 s after RestartLevel shows " + ChartBoostAndroid.shown[ChartBoostAndroid.shown.Count - 1];

		flyerBody.gameObject.SendMessage("OnBecameInvisible");
		// Read at the moment the body leaves the screen; 30 frames later job 8 compares the wing's
		// angle with it.
		float wing = rightWing.transform.localEulerAngles.x;
		Frames(30);
		jobs[8] += "; off screen the wing stays at " + rightWing.transform.localEulerAngles.x.ToString("F1") + " (was " + wing.ToString("F1") + ")";
		// Cleared before TheEnd's load destroys these controllers.
		characters.Clear();
	}

	private static void TheEnd ()
	{
		UnityEngine.Application.LoadLevel("TheEnd");
		new UnityEngine.GameObject("_AudioManager_TheEnd").AddComponent<AudioManager>();
		// Setting this starts the clip log in Frames.
		runnerAnimation = Mesh();
		UnityEngine.GameObject ground = Make("Ground", "Untagged", 0f, -0.5f);
		ground.AddComponent<UnityEngine.Collider>();
		// Raycast treats a collider as a box of its scale around its position, so this ground's
		// top is at y 0, the same floor Frames uses, and it spans x from -500 to 500.
		ground.transform.localScale = new UnityEngine.Vector3(1000f, 1f, 1f);
		UnityEngine.GameObject runnerObject = Make("Runner", "Untagged", 0f, 0f);
		characters.Add(runnerObject.AddComponent<UnityEngine.CharacterController>());
		RunnerController_TheEnd runner = runnerObject.AddComponent<RunnerController_TheEnd>();
		Frames(60);
		// The flag is set twice, 10 frames (1/6 s) apart, as two presses would set it; job 10's
		// clip list shows what each press did.
		runner.positive_y = true;
		Frames(10);
		runner.positive_y = true;
		Frames(90);

		// Placed 3 units ahead of the runner at the moment, at height 1.5.
		UnityEngine.GameObject ledge = Make("Ledge", "pullUp", runner.transform.position.x + 3f, 1.5f);
		ledge.AddComponent<UnityEngine.Collider>();
		// This loop ends only once the runner has moved in +x past the ledge.
		while (runner.transform.position.x < ledge.transform.position.x)
			Frames(1);
		runnerObject.SendMessage("OnTriggerEnter", ledge.collider);
		Frames(120);
		runner.stopping = true;
		Frames(90);
		runner.ActionMode(ActionState.FinishLevelDance);
		Frames(120);
		jobs[10] = "Ending runner: clips " + string.Join(", ", runnerClips) + "; pulled up at x " + ledge.transform.position.x.ToString("F2")
			+ ", stands at " + runner.transform.position + " facing " + runner.transform.TransformDirection(UnityEngine.Vector3.forward);
		characters.Clear();
	}

	private static UnityEngine.GameObject Make (string name, string tag, float x, float y)
	{
		// The constructor adds every object to the scene, so everything Make returns is seen by
		// Frame and Find.
		UnityEngine.GameObject gameObject = new UnityEngine.GameObject(name) { tag = tag };
		gameObject.transform.position = new UnityEngine.Vector3(x, y, 0f);
		return gameObject;
	}

	private static UnityEngine.Animation Mesh ()
	{
		UnityEngine.Animation animation = Make("Mesh", "characterMesh", 0f, 0f).AddComponent<UnityEngine.Animation>();
		foreach (string clip in ClipNames)
			animation.AddClip(clip, 1f);
		// This only names the default clip; nothing plays until something calls Play or CrossFade.
		animation.clip = "idle";
		return animation;
	}

	private static string Playing (UnityEngine.Animation animation)
	{
		// Gives the first name IsPlaying accepts, or null when none plays.
		return System.Array.Find(ClipNames, animation.IsPlaying);
	}

	private static void Post (string name)
	{
		NotificationCenter.DefaultCenter().PostNotification(null, name);
	}

	/// <summary>
	/// Runs frames; after each the ground at height 0 holds up the characters, and the ending
	/// runner's clip changes are noted.
	/// </summary>
	private static void Frames (int count)
	{
		for (int i = 0; i < count; i++)
		{
			UnityEngine.Host.Frame();
			foreach (UnityEngine.CharacterController character in characters)
			{
				UnityEngine.Vector3 position = character.transform.position;
				// Grounded is judged before the clamp, so a character at exactly 0 counts as
				// grounded; one at y -0.3 is grounded and then lifted back to 0.
				character.isGrounded = position.y <= 0f;
				position.y = System.Math.Max(position.y, 0f);
				character.transform.position = position;
			}

			// The implicit bool is false for null and for a destroyed object, so the clip log
			// skips the frames before TheEnd and the frames after its object is destroyed.
			string clip = runnerAnimation ? Playing(runnerAnimation) : null;
			if (clip != null && (runnerClips.Count == 0 || runnerClips[runnerClips.Count - 1] != clip))
				runnerClips.Add(clip);
		}
	}
}
