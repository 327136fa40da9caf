// Stand-in for the Unity engine (Unity 4's API): time, levels, saved settings, ray casts, and
// Host, the engine's part that the example and the tests drive: prefabs, frames, messages and
// coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime = 1f / 60f;
		public static float time;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		/// <summary>
		/// Destroys every object not kept; the host then makes the level's objects.
		/// </summary>
		public static void LoadLevel (string name)
		{
			foreach (GameObject gameObject in GameObject.scene.ToArray())
			{
				if (!gameObject.kept)
					Object.Destroy(gameObject);
			}

			loadedLevelName = name;
			Host.levelWasLoaded = true;
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key, int defaultValue)
		{
			return ints.GetValueOrDefault(key, defaultValue);
		}

		public static void SetInt (string key, int value)
		{
			ints[key] = value;
		}
	}

	public struct RaycastHit
	{
	}

	public static class Physics
	{
		/// <summary>
		/// Tests the ray against the box of each enabled collider: centred on its position, sized
		/// by its scale.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			direction.Normalize();
			float[] start = { origin.x, origin.y, origin.z };
			float[] step = { direction.x, direction.y, direction.z };

			foreach (GameObject gameObject in GameObject.scene)
			{
				Collider collider = gameObject.collider;
				if (!collider || !collider.enabled)
					continue;
				Vector3 centre = gameObject.transform.position;
				Vector3 size = gameObject.transform.localScale;
				float[] low = { centre.x - size.x / 2f, centre.y - size.y / 2f, centre.z - size.z / 2f };
				float[] high = { centre.x + size.x / 2f, centre.y + size.y / 2f, centre.z + size.z / 2f };
				float near = 0f;
				float far = maxDistance;

				for (int axis = 0; axis < 3; axis++)
				{
					if (step[axis] == 0f)
					{
						if (start[axis] < low[axis] || start[axis] > high[axis])
							far = -1f;
						continue;
					}
					float enter = (low[axis] - start[axis]) / step[axis];
					float exit = (high[axis] - start[axis]) / step[axis];
					near = System.Math.Max(near, System.Math.Min(enter, exit));
					far = System.Math.Min(far, System.Math.Max(enter, exit));
				}

				if (near <= far)
					return true;
			}

			return false;
		}
	}

	/// <summary>
	/// The engine's part: makes prefabs, runs frames, calls scripts and runs their coroutines.
	/// </summary>
	public static class Host
	{
		internal static bool levelWasLoaded;
		private static int frameCount;
		private static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
		private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		private static List<(MonoBehaviour script, IEnumerator routine, int frame, float time)> coroutines = new List<(MonoBehaviour, IEnumerator, int, float)>();

		/// <summary>
		/// Takes the object and its children out of the scene: Instantiate copies it, nothing
		/// else sees it and its scripts do not run.
		/// </summary>
		public static GameObject Prefab (GameObject gameObject)
		{
			GameObject.scene.Remove(gameObject);
			foreach (Transform child in gameObject.transform.children)
				Prefab(child.gameObject);
			return gameObject;
		}

		/// <summary>
		/// Advances the time, then calls Awake, OnLevelWasLoaded, Start, Update, the coroutines
		/// and LateUpdate.
		/// </summary>
		public static void Frame ()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject gameObject in GameObject.scene)
			{
				foreach (Component component in gameObject.components)
				{
					if (component is MonoBehaviour script)
						scripts.Add(script);
				}
			}

			foreach (MonoBehaviour script in scripts)
			{
				if (script && awoken.Add(script))
					Call(script, "Awake", null);
			}

			if (levelWasLoaded)
			{
				levelWasLoaded = false;
				foreach (MonoBehaviour script in scripts)
				{
					if (script)
						Call(script, "OnLevelWasLoaded", null);
				}
			}

			foreach (MonoBehaviour script in scripts)
			{
				if (script && awoken.Contains(script) && started.Add(script))
					Call(script, "Start", null);
			}

			foreach (MonoBehaviour script in scripts)
			{
				if (script && started.Contains(script))
					Call(script, "Update", null);
			}

			foreach (var coroutine in coroutines.ToArray())
			{
				if (coroutine.frame > frameCount || coroutine.time > Time.time)
					continue;
				coroutines.Remove(coroutine);
				if (coroutine.script)
					Run(coroutine.script, coroutine.routine);
			}

			foreach (MonoBehaviour script in scripts)
			{
				if (script && started.Contains(script))
					Call(script, "LateUpdate", null);
			}
		}

		/// <summary>
		/// Calls the script's method of that name, with the value when it takes one; a method that
		/// returns IEnumerator runs as a coroutine. False when the script has no such method.
		/// </summary>
		internal static bool Call (MonoBehaviour script, string methodName, object value)
		{
			MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			object result = method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { value });
			if (result is IEnumerator routine)
				Run(script, routine);
			return true;
		}

		/// <summary>
		/// Runs the coroutine to its next yield; null waits a frame, WaitForSeconds waits on the time.
		/// </summary>
		private static void Run (MonoBehaviour script, IEnumerator routine)
		{
			if (!routine.MoveNext())
				return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			coroutines.Add((script, routine, frameCount + 1, wait == null ? 0f : Time.time + wait.seconds));
		}
	}
}
