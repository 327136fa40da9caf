// Stand-in for UnityScript's runtime (UnityScript.Lang), part of the Unity engine: the one member
// the scripts in src/ use.
namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		/// <summary>
		/// A coroutine that ends at once.
		/// </summary>
		public static readonly System.Collections.IEnumerator EmptyEnumerator = System.Array.Empty<object>().GetEnumerator();
	}
}
