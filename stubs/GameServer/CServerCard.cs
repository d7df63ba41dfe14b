// Stand-in for the game server: one soldier card (mercenary) a character owns.
namespace GameServer
{
	public class CServerCard
	{
		public uint MemPk;
		public ushort MemCode;
		// 0 while not in the party, else the party slot 1 to 3.
		public byte MemSlot;
		public byte MemEnchant;
		public byte MemLevel = 1;
		public int MemExp;
		public byte MemOverBreak;
		public byte MemEnchantPoint;
		public long MemRevivalTime;

		public _stMercenaryData ToData()
		{
			_stMercenaryData data = new _stMercenaryData();
			data.pk_ = MemPk;
			data.code_ = MemCode;
			data.slot_ = MemSlot;
			data.enchant_ = MemEnchant;
			data.revivaltime = MemRevivalTime;
			data.exp = MemExp;
			data.level = MemLevel;
			data.overbreak = MemOverBreak;
			data.enchantpoint = MemEnchantPoint;
			return data;
		}
	}
}
