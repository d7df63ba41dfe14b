// Stand-in for the game server: one quest of a character, its progress and what its report gives.
using System.Collections.Generic;

namespace GameServer
{
	public class CServerQuest
	{
		public ushort MemQuestCode;
		// QUESTSTATUS: 1 in progress, 2 completed, 3 ready for report, 4 reported.
		public byte MemStatus = (byte)ObleBex.QUESTSTATUS.IN_PROGRESS;
		public byte MemTurn;
		// Count reached per condition order.
		public Dictionary<byte, byte> MemProgress = new Dictionary<byte, byte>();
		// What the report gives.
		public int MemRewardExp;
		public int MemRewardMoney;
		public List<ushort> MemRewardItems = new List<ushort>();
		// The quest given when this one is reported (0: none).
		public ushort MemNextQuestCode;

		public _stQuestUpdate ToData()
		{
			_stQuestUpdate data = new _stQuestUpdate();
			data.questcode_ = MemQuestCode;
			data.status_ = MemStatus;
			data.turn_ = MemTurn;
			return data;
		}
	}
}
