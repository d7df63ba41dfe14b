using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// A placed object of the map (board, door, prop) that triggers animate or hide.
	/// </summary>
	public class EventObjData : IMapObject
	{
		public uint UniqueID;
		public int Type;

		public Vector3 Position;
		public Quaternion Rotate = Quaternion.identity;
		public Vector3 Scale = Vector3.one;

		public string BtnName = string.Empty;
		public float Radius;
		public Vector3 Center;
	}
}
