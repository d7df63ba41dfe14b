using System.Text;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// One row of the soldier team buff popup: a mercenary team buff, the buff it gives, and the
	/// mercenaries it needs, the selected one in green.
	/// </summary>
	public class CUI_SoldierTeamBuff_Bar : cUIScrollListBase
	{
		private const string SELECT_COLOR = "[55ff35]";
		private const string NORMAL_COLOR = "[ffffff]";

		private UILabel MemTitle;
		private UILabel MemBuffText;
		private UILabel MemMember;

		private void FindObject()
		{
			MemTitle = Find("Title");
			MemBuffText = Find("Text");
			MemMember = Find("Member");
		}

		private UILabel Find(string path_)
		{
			Transform child = transform.FindChild(path_);
			return (null == child) ? null : child.GetComponent<UILabel>();
		}

		/// <summary>
		/// code_ is the mercenary selected in the inventory.
		/// </summary>
		public void SetData(CTeamBuff buff_, ushort code_)
		{
			if (null == MemTitle)
			{
				FindObject();
			}

			if (null == buff_)
			{
				return;
			}

			if (null != MemTitle)
			{
				MemTitle.text = buff_.MemTitle;
			}

			if (null != MemBuffText)
			{
				CPassiveSkill passive = COtherXMLParser.GetInstance.GetPassiveSkill(buff_.MemPassiveCode);
				MemBuffText.text = (null == passive) ? string.Empty : passive.MemPassiveText;
			}

			if (null != MemMember)
			{
				StringBuilder members = new StringBuilder();
				foreach (uint value in buff_.MemValueList)
				{
					CMercenaryBase mercenary = COtherXMLParser.GetInstance.GetMercenaryData((int)value);
					if (null == mercenary)
					{
						continue;
					}
					if (0 < members.Length)
					{
						members.Append(", ");
					}
					members.Append((value == code_) ? SELECT_COLOR : NORMAL_COLOR);
					members.Append(mercenary.MemName);
					members.Append("[-]");
				}
				MemMember.text = members.ToString();
			}
		}
	}
}
