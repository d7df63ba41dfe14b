/*
 * Fills the window's three buff labels each time it opens. Every label is first reset to the grey
 * default text. CTeamBuffManager then recomputes the team's buffs, and each buff's passive text
 * overwrites the label for its type in green.
 */
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The team buff window ("TeamBuffWin"): the job, attribute and mercenary team buff the
	/// current team has, in green, or the grey "none" text.
	/// </summary>
	public class CGUITeamBuff : INGUIWin
	{
		private const string ON_COLOR = "[55ff35]";
		private const string OFF_COLOR = "[969696]";

		/// <summary>
		/// The array is sized by the show type count and indexed by show type; a label whose child
		/// is missing stays null and is skipped.
		/// </summary>
		private UILabel[] MemBuffText = new UILabel[(int)CTeamBuffManager.eTeamBuffShowType.COUNT];
		private GameObject MemOkBtn;

		public override void Init()
		{
			base.Init();

			MemBuffText[(int)CTeamBuffManager.eTeamBuffShowType.NORMAL] = Find("TeamBuff/BuffA/text");
			MemBuffText[(int)CTeamBuffManager.eTeamBuffShowType.ATTRIBUTE] = Find("TeamBuff/BuffB/text");
			MemBuffText[(int)CTeamBuffManager.eTeamBuffShowType.ACTIVE] = Find("TeamBuff/BuffC/text");

			Transform ok = MemWin.transform.FindChild("TeamBuff/OkBtn");
			if (null != ok)
			{
				MemOkBtn = ok.gameObject;
				UIEventListener.Get(MemOkBtn).onClick = CloseDelegate;
			}
		}

		/// <summary>
		/// This returns null instead of throwing when the path or its label is missing.
		/// </summary>
		private UILabel Find(string path_)
		{
			Transform child = MemWin.transform.FindChild(path_);
			return (null == child) ? null : child.GetComponent<UILabel>();
		}

		public override void Open()
		{
			base.Open();
			SetBuffData();
		}

		private void SetBuffData()
		{
			for (int i = 0; i < MemBuffText.Length; ++i)
			{
				if (null != MemBuffText[i])
				{
					MemBuffText[i].text = OFF_COLOR + COtherGameTextXml.GetInstance.GetGameTextData(1450);
				}
			}

			CTeamBuffManager.GetInstance.CheckData();

			// The buff list and the passive list are read at the same index, so they must stay
			// aligned and the passive list must be at least as long. If two buffs share a type,
			// the later one wins.
			for (int i = 0; i < CTeamBuffManager.GetInstance.MemMyTeamBuffList.Count; ++i)
			{
				CTeamBuff teambuff = CTeamBuffManager.GetInstance.MemMyTeamBuffList[i];
				CPassiveSkill passive = CTeamBuffManager.GetInstance.MemMyPassiveList[i];

				int slot = -1;
				switch (teambuff.MemType)
				{
					case CTeamBuff.eTeamBuffType.JOB:
						slot = (int)CTeamBuffManager.eTeamBuffShowType.NORMAL;
						break;
					case CTeamBuff.eTeamBuffType.ATTRIBUTE:
						slot = (int)CTeamBuffManager.eTeamBuffShowType.ATTRIBUTE;
						break;
					case CTeamBuff.eTeamBuffType.MERCENARY:
						slot = (int)CTeamBuffManager.eTeamBuffShowType.ACTIVE;
						break;
				}

				// Any other buff type leaves slot at -1 and is skipped.
				if (0 <= slot && null != MemBuffText[slot])
				{
					MemBuffText[slot].text = ON_COLOR + passive.MemPassiveText;
				}
			}
		}

		public GameObject GetTutorialBtn()
		{
			return MemOkBtn;
		}

		private void CloseDelegate(GameObject obj_, object data_)
		{
			CNGUIMngr.GetInstance.CloseGUI("TeamBuffWin");
		}
	}
}
