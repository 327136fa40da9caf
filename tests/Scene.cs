// Plays the host's part for the tests: a new level, frames, contacts, and the ground a runner
// stands on.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
	/// <summary>
	/// Loads an empty level, with no ads cached or shown.
	/// </summary>
	public static void New (string level)
	{
		UnityEngine.Application.LoadLevel(level);
		UnityEngine.Host.Frame();
		ChartBoostAndroid.cached.Clear();
		ChartBoostAndroid.shown.Clear();
	}

	public static void Frames (int count)
	{
		for (int i = 0; i < count; i++)
			UnityEngine.Host.Frame();
	}

	/// <summary>
	/// A collider to touch a script with.
	/// </summary>
	public static UnityEngine.Collider Contact (string tag, int layer = 0)
	{
		UnityEngine.GameObject other = new UnityEngine.GameObject(tag) { tag = tag, layer = layer };
		return other.AddComponent<UnityEngine.Collider>();
	}

	/// <summary>
	/// Runs frames over flat ground at height 0: a character at or below it stands on it.
	/// </summary>
	public static void Run (UnityEngine.CharacterController character, int count)
	{
		for (int i = 0; i < count; i++)
		{
			UnityEngine.Host.Frame();
			UnityEngine.Vector3 position = character.transform.position;
			character.isGrounded = position.y <= 0f;
			position.y = System.Math.Max(position.y, 0f);
			character.transform.position = position;
		}
	}

	public static void Post (string name)
	{
		NotificationCenter.DefaultCenter().PostNotification(null, name);
	}
}
