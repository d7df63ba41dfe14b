using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// An object the map does not build at load; an action trigger makes it (MyObj) when it runs.
	/// </summary>
	public class NoCreateObjData : IMapObject
	{
		public int ObjType;
		public uint UniqueID;

		public Vector3 Position;
		public Quaternion Rotate = Quaternion.identity;
		public Vector3 Scale = Vector3.one;
	}
}
