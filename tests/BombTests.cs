/*
 * Builds a bomb with a collider, a rigidbody, an audio source and BulletBomb, and wires its core
 * and two particle systems. It then touches the bomb with Scene.Contact colliders to see when it
 * bursts. AssertBurst reads a burst from six outputs at once.
 */
using Xunit;

public class BombTests
{
	private static BulletBomb Bomb ()
	{
		UnityEngine.GameObject bomb = new UnityEngine.GameObject("Bomb");
		bomb.AddComponent<UnityEngine.Collider>();
		bomb.AddComponent<UnityEngine.Rigidbody>();
		bomb.AddComponent<UnityEngine.AudioSource>();
		BulletBomb bulletBomb = bomb.AddComponent<BulletBomb>();
		bulletBomb.coreObject = new UnityEngine.GameObject("Core");
		bulletBomb.coreObject.AddComponent<UnityEngine.Renderer>();
		bulletBomb.particleMain = new UnityEngine.GameObject("Main").AddComponent<UnityEngine.ParticleSystem>();
		bulletBomb.particleSecondary = new UnityEngine.GameObject("Burst").AddComponent<UnityEngine.ParticleSystem>();
		Scene.Frames(1);
		return bulletBomb;
	}

	private static void AssertBurst (BulletBomb bomb, bool burst)
	{
		Assert.Equal(!burst, bomb.coreObject.renderer.enabled);
		Assert.Equal(!burst, bomb.gameObject.collider.enabled);
		// The rigidbody converts to false once destroyed, so a burst bomb must have lost it.
		Assert.Equal(!burst, (bool)bomb.gameObject.rigidbody);
		Assert.Equal(!burst, bomb.particleMain.enableEmission);
		Assert.Equal(burst, bomb.particleSecondary.enableEmission);
		Assert.Equal(burst, bomb.particleSecondary.isPlaying);
	}

	[Fact]
	public void BombBurstsAFrameAfterThePlayerTouchesItAndHasNoSoundWhenMuted ()
	{
		Scene.New("Level");
		// MuteSoundFX is 1 only during the bomb's setup frame. The AudioSource is gone afterwards,
		// so the mute setting is read at startup and removes the source.
		UnityEngine.PlayerPrefs.SetInt("MuteSoundFX", 1);
		BulletBomb bomb = Bomb();
		UnityEngine.PlayerPrefs.SetInt("MuteSoundFX", 0);
		Assert.Null(bomb.GetComponent(typeof(UnityEngine.AudioSource)));

		bomb.gameObject.SendMessage("OnTriggerEnter", Scene.Contact("Player"));
		AssertBurst(bomb, false);
		Scene.Frames(1);
		AssertBurst(bomb, true);
	}

	[Fact]
	public void BombIgnoresTheProximityTriggerAndLayerTwoButBurstsOnOtherSolidHits ()
	{
		Scene.New("Level");
		BulletBomb bomb = Bomb();
		Assert.NotNull(bomb.GetComponent(typeof(UnityEngine.AudioSource)));

		bomb.gameObject.SendMessage("OnTriggerEnter", Scene.Contact("isPlayerNearTrigger"));
		bomb.gameObject.SendMessage("OnTriggerEnter", Scene.Contact("Untagged", 2));
		Scene.Frames(3);
		AssertBurst(bomb, false);

		// An untagged hit on layer 0 shows no burst after one frame and a burst after two, one
		// frame later than a player touch.
		bomb.gameObject.SendMessage("OnTriggerEnter", Scene.Contact("Untagged"));
		Scene.Frames(1);
		AssertBurst(bomb, false);
		Scene.Frames(1);
		AssertBurst(bomb, true);
	}
}
