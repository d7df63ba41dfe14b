/*
 * Binds one friend row to a CMyFriendData and keeps the world boss manager's shared support list
 * in step with the row's toggle. Init ticks the toggle when the list already holds an equal entry,
 * wires the click handler, picks the portrait texture from the job and fills the level and
 * nickname labels.
 */
using System.Collections.Generic;
using UnityEngine;
using ObleBex;

namespace ObleBex
{
	public class CGUISupportFreindBar
	{
		private CMyFriendData MemData;

		public void Init(GameObject win_, CMyFriendData data_)
		{
			MemData = data_;
			UIToggle component = win_.transform.FindChild("Toggle").GetComponent<UIToggle>();
			component.value = false;
			using (List<CMyFriendData>.Enumerator enumerator = CWorldBossManager.GetInstance.MemSupportList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					CMyFriendData current = enumerator.Current;
					// Matching uses Equals, so a list entry that compares equal ticks the box even
					// if it is a different instance.
					if (current.Equals(MemData))
					{
						component.value = true;
						break;
					}
				}
			}
			UIEventListener.Get(component.gameObject).onClick = CheckDelegate;
			UITexture component2 = win_.transform.FindChild("Texture").GetComponent<UITexture>();
			// Jobs 2, 3 and 4 are remapped (3→2, 2→4, 4→3); any other job is used as the texture
			// index unchanged, e.g. job 1 shows texture 1.
			if (data_.MemFriendJob == 3)
			{
				component2.sellectTextureNum = 2;
			}
			else if (data_.MemFriendJob == 2)
			{
				component2.sellectTextureNum = 4;
			}
			else if (data_.MemFriendJob == 4)
			{
				component2.sellectTextureNum = 3;
			}
			else
			{
				component2.sellectTextureNum = data_.MemFriendJob;
			}
			win_.transform.FindChild("TxtLv").GetComponent<UILabel>().text = "LV." + data_.MemFriendLevel;
			win_.transform.FindChild("TxtNickName").GetComponent<UILabel>().text = data_.MemFriendNick;
		}

		/// <summary>
		/// Runs on click and reads the toggle as it now stands: checked adds MemData to the shared
		/// list, unchecked removes the first entry equal to it.
		/// </summary>
		private void CheckDelegate(GameObject obj, object data_)
		{
			if (obj.GetComponent<UIToggle>().value)
			{
				CWorldBossManager.GetInstance.MemSupportList.Add(MemData);
			}
			else
			{
				CWorldBossManager.GetInstance.MemSupportList.Remove(MemData);
			}
		}
	}
}
