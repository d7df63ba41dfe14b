using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// A named spot that move and look-at triggers aim at.
	/// </summary>
	public class EventPositionData : IMapObject
	{
		public uint UniqueID;
		public Vector3 Position;
		public Quaternion Rotate = Quaternion.identity;
		public Vector3 Scale = Vector3.one;
	}
}
