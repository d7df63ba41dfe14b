// Stand-in for the game server: one entry of the shop, what a shop code sells and for how much.
namespace GameServer
{
	public class CServerShopItem
	{
		public ushort MemItemCode;
		// How many one purchase gives.
		public byte MemCount = 1;
		// Paid in money, or in cash when MemCashPrice is set.
		public int MemPrice;
		public int MemCashPrice;
		// Bought again, it adds to the stack already in the inventory.
		public bool MemStack;
	}
}
