/// <summary>
/// Turns this object to face targetTransform each frame, after all Update calls have run.
/// </summary>
[System.Serializable]
public class CharacterMouseLook : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform targetTransform;
	
	public CharacterMouseLook ()
	{
	}
	
	public virtual void LateUpdate ()
	{
		this.gameObject.transform.LookAt(this.targetTransform);
	}
}
