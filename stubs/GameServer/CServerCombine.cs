// Stand-in for the game server: one item combination, so many of an item making one of another.
namespace GameServer
{
	public class CServerCombine
	{
		public ushort MemItemCode;
		public byte MemCount = 2;
		public ushort MemResultCode;
	}
}
