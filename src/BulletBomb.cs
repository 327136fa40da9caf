/*
 * Turns a bomb projectile into an explosion when it touches the player or a collider not on layer
 * 2. The explosion hides the core mesh, disables the collider, removes the rigidbody, stops the
 * main particles and plays the secondary burst. The AudioSource is removed in Awake when the
 * MuteSoundFX preference is nonzero.
 */
using System;
using System.Collections;

[System.Serializable]
public class BulletBomb : UnityEngine.MonoBehaviour
{
	public UnityEngine.ParticleSystem particleMain;
	public UnityEngine.ParticleSystem particleSecondary;
	public UnityEngine.GameObject coreObject;
	private UnityEngine.AudioSource audioSource;
	private bool muteSound;
	
	public BulletBomb ()
	{
	}
	
	public virtual void Awake ()
	{
		muteSound = UnityEngine.PlayerPrefs.GetInt("MuteSoundFX", 0) != 0;
		this.audioSource = (UnityEngine.AudioSource)this.gameObject.GetComponent(typeof(UnityEngine.AudioSource));
		
		if (this.muteSound)
			UnityEngine.Object.Destroy(this.audioSource);
	}
	
	public virtual void Start ()
	{
		// The secondary system stays silent until an explosion turns its emission on.
		this.particleSecondary.enableEmission = false;
	}
	
	/// <summary>
	/// Unity runs this as a coroutine, so each yield return null delays the explosion by one frame.
	/// </summary>
	public virtual System.Collections.IEnumerator OnTriggerEnter (UnityEngine.Collider col)
	{
		string colTag = col.tag;
		
		switch (colTag)
		{
			case "Player":
				
				yield return null;
				this.coreObject.renderer.enabled = false;
				this.gameObject.collider.enabled = false;
				UnityEngine.Object.Destroy(this.gameObject.rigidbody);
				this.particleMain.loop = false;
				this.particleMain.gravityModifier = 0;
				this.particleMain.enableEmission = false;
				this.particleSecondary.loop = false;
				this.particleSecondary.enableEmission = true;
				this.particleSecondary.Play();
				break;
				
			default:
				
				// Contact with an isPlayerNearTrigger volume ends the coroutine without exploding.
				if (colTag == "isPlayerNearTrigger")
					yield break;
				
				yield return null;
				
				// Layer 2 is Unity's Ignore Raycast layer, and colliders on it let the bomb pass
				// through.
				if (col.gameObject.layer != 2)
				{
					yield return null;
					this.coreObject.renderer.enabled = false;
					this.gameObject.collider.enabled = false;
					UnityEngine.Object.Destroy(this.gameObject.rigidbody);
					this.particleMain.loop = false;
					this.particleMain.gravityModifier = 0;
					this.particleMain.enableEmission = false;
					this.particleSecondary.loop = false;
					this.particleSecondary.enableEmission = true;
					this.particleSecondary.Play();
				}
				
				break;
		}
	}
}
