using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// A box the player walks into; MyObj carries the CBoxTrigger.
	/// </summary>
	public class BoxTriggerData : IMapObject
	{
		public int EventID;
		public string CheckID = string.Empty;
		public int CheckParty;

		public Vector3 Position;
		public Quaternion Rotate = Quaternion.identity;
		public Vector3 Scale = Vector3.one;

		public int[] QuestID = new int[0];
		public int[] ItemID = new int[0];
		public int ConditionEntID;
	}
}
