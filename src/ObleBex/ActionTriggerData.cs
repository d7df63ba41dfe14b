using System.Collections;

namespace ObleBex
{
	/// <summary>
	/// One action trigger row of a map file. CTriggerManager makes one IActionTrigger per row by Type.
	/// </summary>
	public class ActionTriggerData : IMapObject
	{
		/// <summary>
		/// Comma-separated flag ids that must be set before the action runs.
		/// </summary>
		public string CheckID = string.Empty;

		/// <summary>
		/// Flag ids set when the action ends; id n is bit 32 - n.
		/// </summary>
		public BitArray EndID = new BitArray(32);
		public uint uEndID;

		public bool Loop;
		public bool Skip;

		public int ObjectType;
		public uint ObjectID;

		public int Type;
		public string TypeValue = string.Empty;
		public string TypeValue2 = string.Empty;
		public float Speed;
		public float DelayTime;
		public int EventID;
	}
}
