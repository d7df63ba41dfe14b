// Stand-in for the game server: one mail in a character's mailbox, with what it carries.
namespace GameServer
{
	public class CServerMail
	{
		public long MemMailPk;
		// eMAIL_TYPE: who sent it and why.
		public byte MemMailType = (byte)eMAIL_TYPE.MAIL_TYPE_ADMIN;
		public string MemComment = string.Empty;
		public string MemDetailText = string.Empty;
		// What it carries, as eMAILBOX_INCLUDE_TYPE: money, honor points, an item (MemValue is its code),
		// a card (MemValue is its code), cash ...
		public eMAILBOX_INCLUDE_TYPE MemIncludeType = eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_MONEY;
		public uint MemValue;
		public uint MemCount = 1;
		public byte MemGrade;
		public long MemEndTime;
		// 1 once the player has opened the mailbox after it came.
		public byte MemViewCheck;

		public _stMailBoxInfo ToData(uint acceptcharpk_)
		{
			_stMailBoxInfo data = new _stMailBoxInfo();
			data.mailboxpk = MemMailPk;
			data.acceptcharpk = acceptcharpk_;
			data.mailendtime = MemEndTime;
			data.mailtype = MemMailType;
			data.comment = MemComment;
			data.type = (byte)MemIncludeType;
			data.value = MemValue;
			data.count = MemCount;
			data.grade = MemGrade;
			data.detailText = MemDetailText;
			data.viewcheck = MemViewCheck;
			return data;
		}
	}
}
