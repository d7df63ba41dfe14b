using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// Battle map tables of the dungeons, filled as the battle map data loads: the monsters of
	/// each dungeon by zone id (four per wave, in wave order) and each dungeon's sweep limit and
	/// recommended power.
	/// </summary>
	public class CBattleMapDataManager
	{
		private static CBattleMapDataManager MemInstance;

		public static CBattleMapDataManager GetInstance
		{
			get
			{
				if (null == MemInstance)
				{
					MemInstance = new CBattleMapDataManager();
				}
				return MemInstance;
			}
		}

		public Dictionary<int, List<CBattleMapMonsterData>> BattleMapMonsterData;
		public List<BattleMapInfoData> BattleMapInfo;

		private CBattleMapDataManager()
		{
			BattleMapMonsterData = new Dictionary<int, List<CBattleMapMonsterData>>();
			BattleMapInfo = new List<BattleMapInfoData>();
		}

		public void Clear()
		{
			BattleMapMonsterData.Clear();
			BattleMapInfo.Clear();
		}
	}
}
