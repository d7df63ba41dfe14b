// Stand-in for the game server: one gacha box, its price and what it can give.
using System.Collections.Generic;

namespace GameServer
{
	public class CServerGacha
	{
		public ushort MemCode;
		public int MemPrice;
		public int MemCashPrice;
		// One of these is drawn with the server's random: item codes for an item gacha, card codes
		// for a card gacha.
		public List<ushort> MemItemCodes = new List<ushort>();
		public List<ushort> MemCardCodes = new List<ushort>();
	}
}
