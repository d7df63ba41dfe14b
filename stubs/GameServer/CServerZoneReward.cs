// Stand-in for the game server: what clearing one zone gives, and the chests shown after it.
using System.Collections.Generic;

namespace GameServer
{
	public class CServerZoneReward
	{
		public uint MemZoneCode;
		public int MemExp;
		public int MemMoney;
		// The chests: the first is given with the clear, the second may be bought (buymoney) when the
		// player leaves the dungeon. droptype is CATEGORIZE (1 item, 3 money), dropitemcode the item.
		public List<_successZoneDrop> MemDrops = new List<_successZoneDrop>();
	}
}
