// Stand-in for the game server: one supply request between friends. In a character's MemRequests it
// is a friend's request the character sees (and may carry out); in its MemRequestRewards it is one a
// friend carried out for it, whose reward waits.
namespace GameServer
{
	public class CServerRequest
	{
		public long MemPk;
		// The friend: the one who asks, or in MemRequestRewards the one who carried it out.
		public uint MemFriendPk;
		// 1 normal (MemValue is the asker's request level), 2 hidden (MemValue is its item code).
		public byte MemType = 1;
		public ushort MemValue;
		// 0 open, 1 carried out (done at MemEndTime), 4 rewarded.
		public byte MemAccept;
		public long MemEndTime;
	}
}
