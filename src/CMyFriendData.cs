using System.Collections.Generic;
using ObleBex;

/// <summary>
/// One entry of the messenger's friend list, built from the server's _stFriendInfo. Times are
/// server ticks; the windows compare them with DateTime.Now plus the player's MemCompTick.
/// </summary>
public class CMyFriendData
{
	public uint MemFriendpk;
	public uint MemFriendCharpk;
	public string MemFriendNick = string.Empty;
	public byte MemFriendJob;
	public byte MemFriendLevel;
	public long MemFriendLastTime;
	public long MemFriendSoulJemTime;
	public long MemFriendBossTime;
	public long MemFriendrent_;
	// 1 while the entry has not been looked at yet.
	public byte MemIsNew;
	// 1 while the friend is connected.
	public byte MemConnect;

	// The virtual (table) friend that lends a mercenary when the server allows it.
	public bool MemVirtualFriend;
	public byte MemVirtualFriendPk;

	public List<CFriendMercenary> MercenaryList = new List<CFriendMercenary>();
	public List<COwnItem> FriendEquipItemList = new List<COwnItem>();
	// Skill slot numbers (1-based) of the friend's character.
	public List<ushort> MemActiveSkillList = new List<ushort>();
	public List<ushort> MemPassiveSkillList = new List<ushort>();

	public CMyFriendData()
	{
	}

	public CMyFriendData(_stFriendInfo info_)
	{
		MemFriendpk = info_.friendpk_;
		MemFriendCharpk = info_.charpk_;
		MemFriendNick = null == info_.friendnick_ ? string.Empty : info_.friendnick_;
		MemFriendJob = info_.friendjob_;
		MemFriendLevel = info_.friendlevel_;
		MemFriendLastTime = info_.friendlasttime_;
		MemFriendSoulJemTime = info_.friendhonorpointtime_;
		MemFriendBossTime = info_.friendbosstime_;
		MemFriendrent_ = info_.friendrent_;
		MemIsNew = info_.viewcheck_;
		MemConnect = info_.connect_;
	}

	public void VirtualFriendDataSetting()
	{
		MemVirtualFriend = true;
		MemVirtualFriendPk = 1;
		MemFriendpk = 0;
		MemFriendCharpk = 0;
		MemFriendrent_ = 0;
		MemIsNew = 0;
		MercenaryList.Clear();
		FriendEquipItemList.Clear();
		MemActiveSkillList.Clear();
		MemPassiveSkillList.Clear();
	}
}
