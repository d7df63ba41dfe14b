using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Soldier information panel of the inventory (SoldierPopUp): picture, name, level, enchant
	/// and rank of the soldier chosen in the list.
	/// </summary>
	public class CUI_Soldier_PopUp
	{
		private GameObject MemObj;
		private UITexture MemTexture;
		private UILabel MemName;
		private UILabel MemLevel;
		private UILabel MemEnchant;
		private UIImagesIcon MemRank;

		public CUI_Soldier_PopUp()
		{
		}

		public void Init(Transform obj_)
		{
			MemObj = obj_.gameObject;
			MemTexture = obj_.FindChild("Info/tex_Char").GetComponent<UITexture>();
			MemName = obj_.FindChild("Info/name").GetComponent<UILabel>();
			MemLevel = obj_.FindChild("Info/level").GetComponent<UILabel>();
			MemEnchant = obj_.FindChild("Info/enchant").GetComponent<UILabel>();
			MemRank = obj_.FindChild("Info/Rank").GetComponent<UIImagesIcon>();
			UIEventListener.Get(obj_.FindChild("CloseBtn").gameObject).onClick = CloseDelegate;
		}

		/// <summary>
		/// 0 shows and 1 hides the panel; any other value leaves it as it is.
		/// </summary>
		public void ObjOnOff(int value_)
		{
			if (0 == value_)
			{
				MemObj.SetActive(true);
			}
			if (1 == value_)
			{
				MemObj.SetActive(false);
			}
		}

		public void SetData(CSoldierDataBase data_)
		{
			ObjOnOff(0);

			MemTexture.sellectTextureNum = (int)data_.mercenaryBase_.MemTextureNumber;
			MemName.text = data_.mercenaryBase_.MemName;
			MemLevel.text = "Lv." + data_.level.ToString();
			MemEnchant.text = 0 < data_.enchant_ ? "+" + data_.enchant_.ToString() : string.Empty;
			MemRank.sellectIconNum = (int)data_.mercenaryBase_.MemRank;
		}

		private void CloseDelegate(GameObject obj_, object data_)
		{
			CUI_SoldierInventory inven = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
			if (null != inven)
			{
				inven.CloseSoldierInfo();
			}
			else
			{
				ObjOnOff(1);
			}
		}
	}
}
