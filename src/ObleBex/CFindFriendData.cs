namespace ObleBex
{
	/// <summary>
	/// One character of the friend search tab: a suggested player or the one a nickname search
	/// found.
	/// </summary>
	public class CFindFriendData
	{
		public string MemNickName = string.Empty;
		public byte MemJob;
		public byte MemLevel;

		public CFindFriendData()
		{
		}

		public CFindFriendData(_stFriendRecommend info_)
		{
			MemNickName = null == info_.nickname_ ? string.Empty : info_.nickname_;
			MemJob = info_.job_;
			MemLevel = info_.level_;
		}
	}
}
