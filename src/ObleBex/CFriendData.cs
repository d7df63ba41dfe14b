using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// A looked-up character (friend, requester or rank opponent) from the user information reply.
	/// </summary>
	public class CFriendData
	{
		public string nickname_ = string.Empty;
		public byte job_;
		public byte level_;
		public List<_stEquipData> equip = new List<_stEquipData>();

		public CFriendData(_stUserInformation info_)
		{
			nickname_ = info_.nickname_;
			job_ = info_.job_;
			level_ = info_.level_;
			equip = new List<_stEquipData>(info_.equip);
		}
	}
}
