/// <summary>
/// Keeps the main-menu runner mesh animating. Awake finds the Animation on the characterMesh-tagged
/// object and, if present, the _AudioManager component. Start makes idle loop, and Update calls
/// Play on every frame.
/// </summary>
[System.Serializable]
public class RunnerController_MainMenu : UnityEngine.MonoBehaviour
{
	private UnityEngine.Animation characterAnimation;
	private AudioManager audioManager;
	
	public RunnerController_MainMenu ()
	{
	}
	
	public virtual void Awake ()
	{
		if (UnityEngine.GameObject.Find("_AudioManager"))
			audioManager = (AudioManager)UnityEngine.GameObject.Find("_AudioManager").GetComponent(typeof(AudioManager));
		
		characterAnimation = UnityEngine.GameObject.FindGameObjectWithTag("characterMesh").animation;
	}
	
	public virtual void Start ()
	{
		characterAnimation["idle"].wrapMode = UnityEngine.WrapMode.Loop;
	}
	
	public virtual void Update ()
	{
		characterAnimation.Play();
	}
}
