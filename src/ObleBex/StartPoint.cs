using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The four party slots where a dungeon starts: position and facing of each.
	/// </summary>
	public class StartPoint : IMapObject
	{
		public Vector3[] vStartPos = new Vector3[4];
		public Vector3[] vStartForward = new Vector3[4];
	}
}
