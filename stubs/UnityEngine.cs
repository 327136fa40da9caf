// Stand-in for the Unity engine (Unity 4's API): the objects and components the scripts in src/
// use, with only the members they call. Unity itself is the scripts' host and is not rebuilt.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// False for null and for a destroyed object, as in Unity.
		/// </summary>
		public static implicit operator bool (Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		/// <summary>
		/// This removes the object at once; Unity delays destruction until after the current Update
		/// loop.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj is GameObject gameObject)
			{
				foreach (Transform child in gameObject.transform.children.ToArray())
					Destroy(child.gameObject);
				foreach (Component component in gameObject.components)
					component.destroyed = true;
				GameObject.scene.Remove(gameObject);
				gameObject.destroyed = true;
			}
			else if (obj is Component component)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
		}

		/// <summary>
		/// Copies a game object with its children and its scripts' field values into the scene.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy((GameObject)original, original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		private static GameObject Copy (GameObject original, string name)
		{
			GameObject copy = new GameObject(name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.transform.position = original.transform.position;
			copy.transform.localEulerAngles = original.transform.localEulerAngles;
			copy.transform.localScale = original.transform.localScale;

			foreach (Component component in original.components)
			{
				if (component is Transform)
					continue;
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}

			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, child.gameObject.name).transform.parent = copy.transform;
			return copy;
		}

		/// <summary>
		/// Unity also accepts a component here and keeps its game object; this cast throws for a
		/// component.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name)
		{
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			scene.Add(this);
		}

		public Transform transform { get; private set; }

		public Renderer renderer
		{
			get { return (Renderer)this.GetComponent(typeof(Renderer)); }
		}

		public Collider collider
		{
			get { return (Collider)this.GetComponent(typeof(Collider)); }
		}

		public Rigidbody rigidbody
		{
			get { return (Rigidbody)this.GetComponent(typeof(Rigidbody)); }
		}

		public Animation animation
		{
			get { return (Animation)this.GetComponent(typeof(Animation)); }
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			this.components.Add(component);
			return component;
		}

		public Component GetComponent (System.Type type)
		{
			return this.components.Find(type.IsInstanceOfType);
		}

		/// <summary>
		/// Calls the named method, public or not, on every script of this object.
		/// </summary>
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;

			foreach (Component component in this.components.ToArray())
			{
				if (component is MonoBehaviour script && script)
					received |= Host.Call(script, methodName, value);
			}

			if (!received && options == SendMessageOptions.RequireReceiver)
				System.Console.Error.WriteLine("SendMessage " + methodName + " has no receiver on " + this.name);
		}

		public static GameObject Find (string name)
		{
			return scene.Find(gameObject => gameObject.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			// A tag that matches no object gives null here, as an undefined tag does too, unlike
			// Unity, which throws for an undefined tag.
			return scene.Find(gameObject => gameObject.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return this.gameObject.transform; }
		}

		public string tag
		{
			get { return this.gameObject.tag; }
		}

		public Component GetComponent (System.Type type)
		{
			return this.gameObject.GetComponent(type);
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class CapsuleCollider : Collider
	{
	}

	public enum CollisionFlags
	{
		None,
		CollidedSides
	}

	/// <summary>
	/// Moves as told; the host sets isGrounded and collisionFlags, as Unity's physics would.
	/// </summary>
	public class CharacterController : Collider
	{
		public bool isGrounded;
		public CollisionFlags collisionFlags;

		public Vector3 velocity { get; private set; }

		/// <summary>
		/// Unity's Move sweeps the capsule against colliders and returns CollisionFlags; this one
		/// passes through everything and returns nothing.
		/// </summary>
		public void Move (Vector3 motion)
		{
			this.transform.position += motion;
			this.velocity = motion * (1f / Time.deltaTime);
		}
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Rigidbody : Component
	{
	}

	public class AudioSource : Component
	{
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool loop = true;
		public float gravityModifier;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			this.isPlaying = true;
		}
	}

	public enum WrapMode
	{
		Default,
		Loop
	}

	public class AnimationState
	{
		public float speed = 1f;
		public WrapMode wrapMode;
		public float length;
	}

	/// <summary>
	/// Plays one clip at a time; a cross-fade switches to the new clip at once.
	/// </summary>
	public class Animation : Component
	{
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		private string playing;
		public string clip;

		public AnimationState this[string name]
		{
			get { return this.states.GetValueOrDefault(name); }
		}

		public void AddClip (string name, float length)
		{
			this.states[name] = new AnimationState { length = length };
		}

		public void CrossFade (string name, float fadeLength)
		{
			this.playing = name;
		}

		public void Play ()
		{
			this.playing = this.clip;
		}

		public bool IsPlaying (string name)
		{
			return this.playing == name;
		}
	}
}
