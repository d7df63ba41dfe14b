namespace ObleBex
{
	/// <summary>
	/// One friend request received, from the server's _stFriendRequestInfo.
	/// </summary>
	public class CRequestFriendData
	{
		public uint MemRequestCharPK;
		public string MemRequestCharNick = string.Empty;
		public byte MemRequestCharJob;
		public byte MemRequestCharLevel;
		// 1 while the request has not been looked at yet.
		public byte MemIsNew;

		public CRequestFriendData(_stFriendRequestInfo info_)
		{
			MemRequestCharPK = info_.RequestCharPK_;
			MemRequestCharNick = null == info_.RequestCharNick_ ? string.Empty : info_.RequestCharNick_;
			MemRequestCharJob = info_.RequestCharJob_;
			MemRequestCharLevel = info_.RequestCharLevel_;
			MemIsNew = info_.viewcheck_;
		}
	}
}
