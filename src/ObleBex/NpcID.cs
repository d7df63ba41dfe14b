using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The talk camera of one NPC: where it stands and how it sees.
	/// </summary>
	public class NpcID : IMapObject
	{
		public int ID;
		public Vector3 Pos;
		public Quaternion Rotation = Quaternion.identity;
		public int CullingMask;
		public float Fov;
		public float Near;
		public float Far;
		public float Depth;
	}
}
