// Stand-in for the Unity engine (Unity 4's API): Transform, Vector3, Quaternion and Mathf, with
// only the members the scripts in src/ call. System.Numerics does the rotations.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// No parent-child math: each object's position and rotation are its own; a parent only lets
	/// Find reach its children.
	/// </summary>
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		private Quaternion localRotation = Quaternion.identity;
		private Vector3 eulerAngles;
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Quaternion rotation
		{
			get { return this.localRotation; }
			set
			{
				this.localRotation = value;
				this.eulerAngles = value.ToEuler();
			}
		}

		/// <summary>
		/// Kept as set, so an angle set past 90 degrees reads back the same.
		/// </summary>
		public Vector3 localEulerAngles
		{
			get { return this.eulerAngles; }
			set
			{
				this.eulerAngles = value;
				this.localRotation = Quaternion.Euler(value.x, value.y, value.z);
			}
		}

		public Transform parent
		{
			get { return this.parentTransform; }
			set
			{
				this.parentTransform?.children.Remove(this);
				this.parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 TransformDirection (Vector3 direction)
		{
			return new Vector3(System.Numerics.Vector3.Transform(direction.ToNumerics(), this.localRotation.value));
		}

		public void Rotate (Vector3 eulers)
		{
			this.rotation = new Quaternion(this.localRotation.value * Quaternion.Euler(eulers.x, eulers.y, eulers.z).value);
		}

		public void LookAt (Transform target)
		{
			this.rotation = Quaternion.LookRotation(target.position - this.position);
		}

		public Transform Find (string name)
		{
			return this.children.Find(child => child.gameObject.name == name);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3 (System.Numerics.Vector3 vector) : this(vector.X, vector.Y, vector.Z)
		{
		}

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 forward
		{
			get { return new Vector3(0f, 0f, 1f); }
		}

		public static Vector3 up
		{
			get { return new Vector3(0f, 1f, 0f); }
		}

		internal System.Numerics.Vector3 ToNumerics ()
		{
			return new System.Numerics.Vector3(this.x, this.y, this.z);
		}

		public void Normalize ()
		{
			this = new Vector3(System.Numerics.Vector3.Normalize(this.ToNumerics()));
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString ()
		{
			return string.Format("({0:F2}, {1:F2}, {2:F2})", this.x, this.y, this.z);
		}
	}

	public struct Quaternion
	{
		internal System.Numerics.Quaternion value;

		internal Quaternion (System.Numerics.Quaternion value)
		{
			this.value = value;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(System.Numerics.Quaternion.Identity); }
		}

		public float y
		{
			get { return this.value.Y; }
		}

		/// <summary>
		/// Turns z degrees about z, then x about x, then y about y, as Unity does.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			float radians = (float)System.Math.PI / 180f;
			return new Quaternion(System.Numerics.Quaternion.CreateFromAxisAngle(System.Numerics.Vector3.UnitY, y * radians)
				* System.Numerics.Quaternion.CreateFromAxisAngle(System.Numerics.Vector3.UnitX, x * radians)
				* System.Numerics.Quaternion.CreateFromAxisAngle(System.Numerics.Vector3.UnitZ, z * radians));
		}

		/// <summary>
		/// The rotation whose forward (z) is the given direction and whose up is nearest world up.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward)
		{
			System.Numerics.Vector3 zAxis = System.Numerics.Vector3.Normalize(forward.ToNumerics());
			System.Numerics.Vector3 xAxis = System.Numerics.Vector3.Normalize(System.Numerics.Vector3.Cross(System.Numerics.Vector3.UnitY, zAxis));
			System.Numerics.Vector3 yAxis = System.Numerics.Vector3.Cross(zAxis, xAxis);
			System.Numerics.Matrix4x4 basis = new System.Numerics.Matrix4x4(
				xAxis.X, xAxis.Y, xAxis.Z, 0f,
				yAxis.X, yAxis.Y, yAxis.Z, 0f,
				zAxis.X, zAxis.Y, zAxis.Z, 0f,
				0f, 0f, 0f, 1f);
			return new Quaternion(System.Numerics.Quaternion.CreateFromRotationMatrix(basis));
		}

		/// <summary>
		/// The angles Euler takes to give this rotation, each in [0, 360).
		/// </summary>
		internal Vector3 ToEuler ()
		{
			System.Numerics.Quaternion q = this.value;
			float x = (float)System.Math.Asin(System.Math.Clamp(-2f * (q.Y * q.Z - q.W * q.X), -1f, 1f));
			float y = (float)System.Math.Atan2(2f * (q.X * q.Z + q.W * q.Y), 1f - 2f * (q.X * q.X + q.Y * q.Y));
			float z = (float)System.Math.Atan2(2f * (q.X * q.Y + q.W * q.Z), 1f - 2f * (q.X * q.X + q.Z * q.Z));
			float degrees = 180f / (float)System.Math.PI;
			return new Vector3((x * degrees + 360f) % 360f, (y * degrees + 360f) % 360f, (z * degrees + 360f) % 360f);
		}
	}

	public static class Mathf
	{
		/// <summary>
		/// Runs from 0 up to length and back down as t grows.
		/// </summary>
		public static float PingPong (float t, float length)
		{
			float repeated = t - (float)System.Math.Floor(t / (length * 2f)) * length * 2f;
			return length - System.Math.Abs(repeated - length);
		}

		public static float Floor (float f)
		{
			return (float)System.Math.Floor(f);
		}

		public static float Min (float a, float b)
		{
			return System.Math.Min(a, b);
		}

		public static float Max (float a, float b)
		{
			return System.Math.Max(a, b);
		}
	}
}
