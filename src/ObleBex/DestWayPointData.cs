using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// An auto-move destination of the minimap: a spot in a zone, reached within the distance range
	/// and angle sector given.
	/// </summary>
	public class DestWayPointData
	{
		public int ID;
		public uint ZoneID;
		public Vector3 Position;

		public float MemStartAngle;
		public float MemRangeAngle;
		public float MemDistanceMin;
		public float MemDistanceMax;
	}
}
