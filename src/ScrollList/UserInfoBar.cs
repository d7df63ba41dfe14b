/*
 * Shows a connected user's level as "Lv." and the number, and their nickname. The labels are found
 * on the first SetData, and MemRoot records that this lookup was done.
 */
using UnityEngine;

namespace ScrollList
{
	/// <summary>
	/// Row of the connected users list: level and nickname.
	/// </summary>
	public class UserInfoBar : cUIScrollListBase
	{
		private GameObject MemRoot;
		private UILabel MemLevel;
		private UILabel MemNick;

		private void FindObject()
		{
			MemRoot = gameObject;
			MemLevel = transform.FindChild("Level").GetComponent<UILabel>();
			MemNick = transform.FindChild("Nick").GetComponent<UILabel>();
		}

		public void SetData(int level_, string nick_)
		{
			if (null == MemRoot)
			{
				FindObject();
			}
			MemLevel.text = "Lv." + level_.ToString();
			MemNick.text = nick_;
		}
	}
}
