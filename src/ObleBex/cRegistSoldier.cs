using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// The soldiers placed in the three battle slots, keyed by slot number 1 to 3 (the soldier's
	/// slot_). A soldier sits in one slot at most.
	/// </summary>
	public class cRegistSoldier
	{
		public const int MaxSlot = 3;

		private static cRegistSoldier Instance;

		private Dictionary<int, CSoldierDataBase> MemSlotData = new Dictionary<int, CSoldierDataBase>();

		public static cRegistSoldier GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new cRegistSoldier();
				}
				return Instance;
			}
		}

		/// <summary>
		/// Registers data_ in its slot_, replacing whoever sat there, and drops it from any other
		/// slot. A slot_ of 0 or above MaxSlot only takes it out.
		/// </summary>
		public void SetData(CSoldierDataBase data_)
		{
			if (null == data_)
			{
				return;
			}

			List<int> oldSlots_ = new List<int>();
			foreach (KeyValuePair<int, CSoldierDataBase> node_ in MemSlotData)
			{
				if (node_.Value.pk_ == data_.pk_)
				{
					oldSlots_.Add(node_.Key);
				}
			}
			foreach (int slot_ in oldSlots_)
			{
				MemSlotData.Remove(slot_);
			}

			if (data_.slot_ >= 1 && data_.slot_ <= MaxSlot)
			{
				MemSlotData[data_.slot_] = data_;
			}
		}

		/// <summary>
		/// The soldier in slot slot_, or null when the slot is empty.
		/// </summary>
		public CSoldierDataBase GetData(int slot_)
		{
			CSoldierDataBase data_;
			if (MemSlotData.TryGetValue(slot_, out data_))
			{
				return data_;
			}
			return null;
		}

		/// <summary>
		/// The pk of the soldier in slot slot_, or 0 when the slot is empty.
		/// </summary>
		public uint GetPK(int slot_)
		{
			CSoldierDataBase data_ = GetData(slot_);
			return (null == data_) ? 0 : data_.pk_;
		}

		public void AllDeleteData()
		{
			MemSlotData.Clear();
		}
	}
}
