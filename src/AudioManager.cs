/// <summary>
/// The scene's audio manager object, fetched by the runner controllers.
/// </summary>
[System.Serializable]
public class AudioManager : UnityEngine.MonoBehaviour
{
	public AudioManager ()
	{
	}
}
