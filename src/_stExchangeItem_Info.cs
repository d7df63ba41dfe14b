using ProtoBuf;
using ObleBex;

/// <summary>
/// 거래소 등록 아이템 정보. A class, so CheckDataChange on an entry of a list changes that entry.
/// itemname and rank are not sent: CheckDataChange fills them from the item table.
/// </summary>
[ProtoContract]
public class _stExchangeItem_Info
{
	[ProtoMember(1)]
	public uint exchangepk_;
	[ProtoMember(2)]
	public ushort itemcode_;
	[ProtoMember(3)]
	public byte grade;          // 아이템 레벨
	[ProtoMember(4)]
	public byte enchant;
	[ProtoMember(5)]
	public byte itemopcode1;
	[ProtoMember(6)]
	public ushort valueprob1;
	[ProtoMember(7)]
	public byte itemopcode2;
	[ProtoMember(8)]
	public ushort valueprob2;
	[ProtoMember(9)]
	public byte itemopcode3;
	[ProtoMember(10)]
	public ushort valueprob3;
	[ProtoMember(11)]
	public uint saleprice_;
	[ProtoMember(12)]
	public byte salestate_;     // 1 = 판매중, 3 = 기간 만료
	[ProtoMember(13)]
	public long endtime_;       // 판매 종료 시간(초)
	[ProtoMember(14)]
	public byte know_;          // 0 = 아직 보지 않은 항목

	public string itemname = string.Empty;
	public byte rank;           // 장비 등급

	public void CheckDataChange()
	{
		CBaseItem item = COtherXMLParser.GetInstance.GetItemData((int)itemcode_);
		if (null == item)
			return;

		itemname = item.MemItemName;
		CEquipItem equip = item as CEquipItem;
		if (null != equip)
			rank = (byte)equip.MemEquipStats.MemGrade;
	}
}
