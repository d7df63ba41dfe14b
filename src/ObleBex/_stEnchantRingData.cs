/*
 * Holds timing and value data for one step, where the constructor chosen sets MemState. The (time,
 * start, change) overload sets 0, the time-only overload sets 1, and the four-value overload sets
 * 2. Any value not passed is zero.
 */
using UnityEngine;

namespace ObleBex
{
	struct _stEnchantRingData
	{
		public _stEnchantRingData ( float time_, float startvalue_, float changevalue_ )
		{
			MemState = 0;
			MemTime = time_;
			MemStartValue = startvalue_;
			MemChangeValue = changevalue_;
			MemChangeValueTwo = 0f;
		}
		public _stEnchantRingData ( float time_, float startvalue_, float changevalue_, float changevaluetwo )
		{
			MemState = 2;
			MemTime = time_;
			MemStartValue = startvalue_;
			MemChangeValue = changevalue_;
			MemChangeValueTwo = changevaluetwo;
		}
		public _stEnchantRingData ( float time_ )
		{
			MemState = 1;
			MemTime = time_;
			MemStartValue = 0f;
			MemChangeValue = 0f;
			MemChangeValueTwo = 0f;
		}
		public float MemTime;
		public float MemStartValue;
		public float MemChangeValue;
		public int MemState;
		public float MemChangeValueTwo;
	}
}
