// Stand-in for the game server: one achievement of a character and what its reward gives.
namespace GameServer
{
	public class CServerAchievement
	{
		public ulong MemPk;
		public ushort MemCode;
		// eACHIEVEMENT_STATUS_TYPE: 1 in progress, 2 reached, 3 rewarded.
		public byte MemStatus = (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_PROGRESS;
		public uint MemValue;
		// The dungeon clears that reach it, counted in MemValue (0: clears don't count).
		public uint MemClearGoal;
		// ObleBex.ACHIEVEMENT_REWARD_TYPE: 1 money, 2 honor points, 3 cash, 4 title.
		public byte MemRewardType = (byte)ObleBex.ACHIEVEMENT_REWARD_TYPE.MONEY;
		public uint MemRewardValue;
		// World.txt's rows only: the table's day type (0 main, 1 daily, 2 daily-complete) and next code.
		public byte MemDayType;
		public ushort MemNextCode;

		public _stAchievement ToData()
		{
			_stAchievement data = new _stAchievement();
			data.achievementpk = MemPk;
			data.achievementcode = MemCode;
			data.status = MemStatus;
			data.currentvalue = MemValue;
			return data;
		}
	}
}
