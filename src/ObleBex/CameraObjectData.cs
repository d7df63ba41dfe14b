using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// An event camera of the map, off until a camera trigger turns it on.
	/// </summary>
	public class CameraObjectData : IMapObject
	{
		public uint UniqueID;
		public Vector3 Position;
		public Quaternion Rotate = Quaternion.identity;
		public int ObjectType;
		public int ObjectID;
	}
}
