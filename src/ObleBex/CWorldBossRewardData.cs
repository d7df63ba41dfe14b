using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// The rewards of a world boss room, as the reward reply lists them: one per drop target (1
	/// finding the boss, 2 joining, 3 the most damage, 4 the last hit), each with the name and
	/// icon shown for it.
	/// </summary>
	public class CWorldBossRewardData
	{
		private static CWorldBossRewardData MemInstance;

		public static CWorldBossRewardData GetInstance
		{
			get
			{
				if (null == MemInstance)
				{
					MemInstance = new CWorldBossRewardData();
				}
				return MemInstance;
			}
		}

		private SortedDictionary<int, CWorldBossRewardData_Data> MemRewardList;

		private CWorldBossRewardData()
		{
			MemRewardList = new SortedDictionary<int, CWorldBossRewardData_Data>();
		}

		/// <summary>
		/// The rewards of the reply; they replace the last room's.
		/// </summary>
		public void SetData(List<_stBossDropBase> list_)
		{
			MemRewardList.Clear();

			if (null == list_)
			{
				return;
			}

			foreach (_stBossDropBase drop in list_)
			{
				CWorldBossRewardData_Data data = new CWorldBossRewardData_Data();
				data.MemRewardData = drop;

				switch (drop.droptype)
				{
					case 0:
						data.MemName = drop.code.ToString();
						data.MemTexNum = CItemData.ITEM_TEXTURE_GOLD;
						break;
					case 2:
						{
							CMercenaryBase mercenary = COtherXMLParser.GetInstance.GetMercenaryData(drop.code);
							if (null != mercenary)
							{
								data.MemName = mercenary.MemName;
								data.MemTexNum = (int)mercenary.MemTextureNumber;
								data.MemItemRank = (int)mercenary.MemRank;
							}
						}
						break;
					case 3:
						data.MemName = drop.code.ToString();
						data.MemTexNum = CItemData.ITEM_TEXTURE_RUBY;
						break;
					default:
						{
							CBaseItem item = COtherXMLParser.GetInstance.GetItemData(drop.code);
							if (null != item)
							{
								data.MemName = item.MemItemName;
								data.MemTexNum = item.MemUINumber;
							}
						}
						break;
				}

				MemRewardList[drop.droptarget] = data;
			}
		}

		/// <summary>
		/// The reward of drop target droptarget_, null when there is none.
		/// </summary>
		public CWorldBossRewardData_Data GetData(int droptarget_)
		{
			CWorldBossRewardData_Data data;
			if (MemRewardList.TryGetValue(droptarget_, out data))
			{
				return data;
			}
			return null;
		}

		public int GetCount()
		{
			return MemRewardList.Count;
		}

		/// <summary>
		/// Rewards in drop target order, for the reward window.
		/// </summary>
		public List<CWorldBossRewardData_Data> GetList()
		{
			return new List<CWorldBossRewardData_Data>(MemRewardList.Values);
		}

		public void Clear()
		{
			MemRewardList.Clear();
		}
	}
}
