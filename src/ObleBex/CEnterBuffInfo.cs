using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// One item buff slot of the dungeon entry window: the buff's icon and price, a highlight
	/// while the slot is selected (SetValue) and a check mark while the buff is bought
	/// (SetCheck). A click selects the slot through the window's SetItemCick.
	/// </summary>
	public class CEnterBuffInfo
	{
		private GameObject MemRoot;
		private UITexture MemIcon;
		private UILabel MemPrice;
		private GameObject MemSelect;
		private GameObject MemCheckMark;

		private int MemIndex;
		private CPassiveSkill MemPassive;
		private uint MemPriceValue;
		private bool MemIsCheck;

		public CEnterBuffInfo(Transform slot_, int index_)
			: this(slot_, index_, null, 0)
		{
		}

		public CEnterBuffInfo(Transform slot_, int index_, CPassiveSkill passive_, uint price_)
		{
			MemIndex = index_;
			MemPassive = passive_;
			MemPriceValue = price_;
			MemIsCheck = false;

			if (null == slot_)
			{
				return;
			}

			MemRoot = slot_.gameObject;
			MemIcon = CClearCharacterInfo.Find<UITexture>(slot_, "Icon");
			MemPrice = CClearCharacterInfo.Find<UILabel>(slot_, "Price");

			Transform select = slot_.FindChild("Select");
			MemSelect = (null == select) ? null : select.gameObject;

			Transform check = slot_.FindChild("Check");
			MemCheckMark = (null == check) ? null : check.gameObject;

			UIEventListener.Get(MemRoot).onClick = ClickDelegate;

			DefaultData();
			SetValue(false);
		}

		private void ClickDelegate(GameObject obj_, object data_)
		{
			if (false == CNGUIMngr.GetInstance.MemGUIList.ContainsKey("DungeonEnterWin"))
			{
				return;
			}

			CUI_DungeonEnter window = CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter;
			if (null == window)
			{
				return;
			}

			window.SetItemCick(MemIndex, (null == MemPassive) ? 0 : MemPassive.MemCode);
		}

		/// <summary>
		/// Shows the slot's buff as it is offered: its icon, its price, the check mark as bought.
		/// </summary>
		public void DefaultData()
		{
			if (null != MemIcon && null != MemPassive)
			{
				MemIcon.sellectTextureNum = MemPassive.MemImageNum;
			}

			if (null != MemPrice)
			{
				MemPrice.text = MemPriceValue.ToString();
			}

			if (null != MemCheckMark)
			{
				MemCheckMark.SetActive(MemIsCheck);
			}
		}

		/// <summary>
		/// Highlights the slot as the one selected.
		/// </summary>
		public void SetValue(bool isselect_)
		{
			if (null != MemSelect)
			{
				MemSelect.SetActive(isselect_);
			}
		}

		/// <summary>
		/// Marks the slot's buff as bought.
		/// </summary>
		public void SetCheck(bool ischeck_)
		{
			MemIsCheck = ischeck_;

			if (null != MemCheckMark)
			{
				MemCheckMark.SetActive(ischeck_);
			}
		}

		public bool GetCheck()
		{
			return MemIsCheck;
		}
	}
}
