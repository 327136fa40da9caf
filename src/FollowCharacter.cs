/// <summary>
/// Keeps this enemy turned toward the Player-tagged object on every frame while the last IsVisible
/// message reported true. The player is looked up once, in Start.
/// </summary>
[System.Serializable]
public class FollowCharacter : UnityEngine.MonoBehaviour
{
	public bool follow;
	private UnityEngine.Transform enemyTransform;
	private UnityEngine.Transform characterTransform;
	private bool visible;
	
	public FollowCharacter ()
	{
	}
	
	public virtual void Start ()
	{
		this.enemyTransform = this.gameObject.transform;
		this.characterTransform = UnityEngine.GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	public virtual void Update ()
	{
		if (this.visible)
			this.enemyTransform.LookAt(this.characterTransform);
	}
	
	public virtual void IsVisible (bool state)
	{
		this.visible = state;
	}
}
