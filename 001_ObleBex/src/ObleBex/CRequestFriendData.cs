namespace ObleBex
{
	/// <summary>
	/// One friend request received, from the server's _stFriendRequestInfo.
	/// </summary>
	public class CRequestFriendData
	{
		public uint MemFriendRequestPK;
		public uint MemRequestCharPK;
		public string MemRequestCharNick = string.Empty;
		public byte MemRequestCharJob;
		public byte MemRequestCharLevel;
		public long MemRequestTime;
		// 1 while the request has not been looked at yet.
		public byte MemIsNew;

		public CRequestFriendData(_stFriendRequestInfo info_)
		{
			MemFriendRequestPK = info_.FriendRequestPK_;
			MemRequestCharPK = info_.RequestCharPK_;
			MemRequestCharNick = null == info_.RequestCharNick_ ? string.Empty : info_.RequestCharNick_;
			MemRequestCharJob = info_.RequestCharJob_;
			MemRequestCharLevel = info_.RequestCharLevel_;
			MemRequestTime = info_.RequestTime_;
			MemIsNew = info_.viewcheck_;
		}
	}
}
