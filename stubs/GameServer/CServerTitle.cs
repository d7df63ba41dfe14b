// Stand-in for the game server: one title a character works towards, and the honor its reward gives.
namespace GameServer
{
	public class CServerTitle
	{
		public ulong MemPk;
		public uint MemCode;
		public uint MemValue;
		// 0 in progress, 1 reached, 2 rewarded.
		public byte MemState;
		public uint MemHonor;

		public _stCharTitleCondition ToData()
		{
			_stCharTitleCondition data = new _stCharTitleCondition();
			data.pk = MemPk;
			data.code = MemCode;
			data.value = MemValue;
			data.state = MemState;
			return data;
		}
	}
}
