// Stand-in for the game server: one world boss room, opened by a character, and the damage dealt in it.
using System.Collections.Generic;

namespace GameServer
{
	public class CServerBossRoom
	{
		public long MemSerial;
		public CServerCharacter MemOwner;
		public byte MemBossType = 1;
		public byte MemLevel = 1;
		public int MemHp;
		public int MemMaxHp;
		public long MemEndTime;
		public string MemKillNick = string.Empty;
		// Damage by attacker charpk, in the order they first hit.
		public List<uint> MemAttackers = new List<uint>();
		public Dictionary<uint, int> MemDamage = new Dictionary<uint, int>();
		public List<uint> MemInside = new List<uint>();
		public List<uint> MemRewarded = new List<uint>();
		public bool MemFinished;

		public bool IsDead { get { return MemHp <= 0; } }

		public void AddDamage(uint charpk_, int damage_)
		{
			if (false == MemDamage.ContainsKey(charpk_))
			{
				MemDamage[charpk_] = 0;
				MemAttackers.Add(charpk_);
			}
			MemDamage[charpk_] += damage_;
			MemHp = System.Math.Max(0, MemHp - damage_);
		}
	}
}
