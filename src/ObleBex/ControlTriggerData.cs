using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// A sphere the player walks into; MyObj carries the CControlTrigger.
	/// </summary>
	public class ControlTriggerData : IMapObject
	{
		public int EventID;
		public string CheckID = string.Empty;
		public int CheckParty;
		public int PopupEventID;

		public Vector3 Position;
		public Quaternion Rotate = Quaternion.identity;
		public Vector3 Scale = Vector3.one;
		public float Radius;
		public int Type;

		public int[] QuestID = new int[0];
		public int[] ItemID = new int[0];
		public int ConditionEntID;
	}
}
