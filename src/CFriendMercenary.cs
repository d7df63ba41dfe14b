using System.Collections.Generic;
using ObleBex;

/// <summary>
/// One mercenary of a friend (or of the virtual friend), as the rental and friend windows show it.
/// </summary>
public class CFriendMercenary
{
	public uint MemMerPK;
	public CMercenaryBase MemMercenary;
	public byte MemLevel;
	public int MemEnchant;
	public int MemSlot;

	// Filled by the battle prepare reply.
	public List<COwnItem> EquipItemList = new List<COwnItem>();

	public void DataSetting(_stFriendMercenaryInfo info_)
	{
		MemMerPK = info_.merpk_;
		MemMercenary = COtherXMLParser.GetInstance.GetMercenaryData(info_.mercode_);
		MemLevel = info_.level_;
		MemEnchant = info_.enchant_;
		MemSlot = info_.slot_;
		EquipItemList.Clear();
	}

	// The virtual friend's mercenary comes from the table row, not from a server pk.
	public void VirtualFrienDataSetting(CVirtualFriendData data_)
	{
		MemMerPK = 0;
		MemMercenary = COtherXMLParser.GetInstance.GetMercenaryData(data_.MemSoldierCode);
		MemLevel = data_.MemLevel;
		MemEnchant = data_.MemEnchant;
		MemSlot = data_.MemSlot;
		EquipItemList.Clear();
	}
}
