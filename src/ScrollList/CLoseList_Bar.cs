/*
 * Shows a lost ranked match's opponent and starts a revenge match against them. SetData finds the
 * widgets on first use and keeps the opponent's pk. The revenge click writes that pk and the rank
 * battle and revenge flags into CRankBattleManager, sets the rank battle dungeon type in
 * CBuffManager, then opens the dungeon entry window.
 */
using UnityEngine;
using ObleBex;

namespace ScrollList
{
	/// <summary>
	/// Row of the ranked battles lost: the winner's nickname, level and rank, and a revenge
	/// button that opens the dungeon entry for a revenge match against that player.
	/// </summary>
	public class CLoseList_Bar : cUIScrollListBase
	{
		private GameObject MemRoot;
		private UILabel MemNick;
		private UILabel MemLevel;
		private UILabel MemRank;
		private GameObject MemRevengeBtn;
		private long MemPk;

		private void FindObject()
		{
			MemRoot = gameObject;
			Transform root = transform;
			MemNick = root.FindChild("Nick").GetComponent<UILabel>();
			MemLevel = root.FindChild("Level").GetComponent<UILabel>();
			MemRank = root.FindChild("Rank").GetComponent<UILabel>();
			MemRevengeBtn = root.FindChild("RevengeBtn").gameObject;
			// The handler is wired once, during the lookup. It reads MemPk at click time, so it
			// follows the latest SetData.
			UIEventListener.Get(MemRevengeBtn).onClick = RevengeDelegate;
		}

		public void SetData(string nick_, byte level_, int rank_, long pk_)
		{
			if (null == MemRoot)
			{
				FindObject();
			}

			MemPk = pk_;
			MemNick.text = nick_;
			MemLevel.text = "Lv." + level_.ToString();
			MemRank.text = rank_.ToString();
		}

		private void RevengeDelegate(GameObject obj_, object data_)
		{
			CRankBattleManager.GetInstance.MemRankBattleFlag = true;
			CRankBattleManager.GetInstance.MemRevengeFlag = true;
			CRankBattleManager.GetInstance.MemRevengePk = MemPk;
			CBuffManager.GetInstance.MemRandomType = CUI_DungeonEnter.eDungeonType.RANKBATTLE;

			// The entry window is registered with CNGUIMngr on the first click, so OpenGUI can
			// find it. Later clicks reuse that registration.
			if (false == CNGUIMngr.GetInstance.MemGUIList.ContainsKey("DungeonEnterWin"))
			{
				CNGUIMngr.GetInstance.SetUIClass("DungeonEnterWin", new CUI_DungeonEnter(), 2, UIAnchor.Side.Center);
			}
			CNGUIMngr.GetInstance.OpenGUI("DungeonEnterWin");
		}
	}
}
