using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// One mercenary of a looked-up character, as the friend inventory window lists them.
	/// </summary>
	public class CMyFriendMercenary
	{
		public ushort mercode_;
		public CMercenaryBase mercenaryBase_;
		// 0 for a mercenary that is not in the party.
		public byte slot_;
		public byte enchant_;
		public byte level_;
		public List<_stEquipData> equip_ = new List<_stEquipData>();

		public CMyFriendMercenary(_stBattleMercenaryInfo info_)
		{
			mercode_ = info_.mercode_;
			mercenaryBase_ = COtherXMLParser.GetInstance.GetMercenaryData(info_.mercode_);
			slot_ = info_.slot_;
			enchant_ = info_.enchant_;
			level_ = info_.level_;
			equip_ = new List<_stEquipData>(info_.equip_);
		}
	}
}
