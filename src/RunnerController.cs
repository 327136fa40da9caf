/// <summary>
/// The level player's controller: dies once and is thrown by the last move under gravity.
/// </summary>
[System.Serializable]
public class RunnerController : UnityEngine.MonoBehaviour
{
	public bool isDeath;
	public DeathType deathType;
	public int rotationDirection;
	private UnityEngine.CharacterController character;
	private UnityEngine.Vector3 moveVector;
	private float gravity;
	
	public RunnerController ()
	{
		this.rotationDirection = 1;
		this.moveVector = UnityEngine.Vector3.zero;
		this.gravity = 70f;
	}
	
	public virtual void Awake ()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "CharacterIsDeath");
		this.character = (UnityEngine.CharacterController)this.GetComponent(typeof(UnityEngine.CharacterController));
	}
	
	public virtual void Update ()
	{
		// Only the dead body moves here: by the last move, falling under gravity.
		if (this.isDeath)
		{
			this.moveVector.y = this.moveVector.y - this.gravity * UnityEngine.Time.deltaTime;
			this.character.Move(this.moveVector * UnityEngine.Time.deltaTime);
		}
	}
	
	public virtual void CharacterIsDeath ()
	{
		this.isDeath = true;
	}
	
	public virtual void LastMove (float x, float y)
	{
		this.moveVector = new UnityEngine.Vector3(x, y, 0);
	}
}
