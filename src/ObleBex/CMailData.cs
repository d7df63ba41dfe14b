namespace ObleBex
{
	/// <summary>
	/// One mail of the mailbox, from the server's _stMailBoxInfo. The item fields are read by the
	/// include type: a value (gold, gems, cash, keys), or an item code with its count.
	/// </summary>
	public class CMailData
	{
		public long MemMailBoxpk;
		public long MemMailEndTime;
		public eMailSendType MemMailtype;
		public string MemComment = string.Empty;
		public eMailIncludeItemType MemIncludeType;
		public uint MemItemvalue;
		public uint MemItemcount;
		// Empty for mail that is claimed straight from the list.
		public string MemDetailText = string.Empty;
		// True until the mailbox has been viewed.
		public bool MemIsNew;

		public CMailData(_stMailBoxInfo info_)
		{
			MemMailBoxpk = info_.mailboxpk;
			MemMailEndTime = info_.mailendtime;
			MemMailtype = (eMailSendType)info_.mailtype;
			MemComment = null == info_.comment ? string.Empty : info_.comment;
			MemIncludeType = (eMailIncludeItemType)info_.type;
			MemItemvalue = info_.value;
			MemItemcount = info_.count;
			MemDetailText = null == info_.detailText ? string.Empty : info_.detailText;
			MemIsNew = 0 == info_.viewcheck;
		}
	}
}
