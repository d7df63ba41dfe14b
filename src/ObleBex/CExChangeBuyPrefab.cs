/*
 * Fills an exchange buy-list row from one sale entry and passes its button click to the owning
 * list. Init finds the row's labels and icons on its first call only, then writes the item name,
 * picture, enchant, grade and price. BuyClick hands the stored entry to the list's SaveItemData.
 */
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Row of the exchange's buy list: the item on sale with its grade, enchant and price. A
	/// click asks for the item's market prices; the buy popup opens on the answer.
	/// </summary>
	public class CExChangeBuyPrefab : cUIScrollListBase
	{
		private CExChangeBuyList MemManager;
		private _stExchangeItem_Info MemData;

		private GameObject MemRoot;
		private UILabel MemItemName;
		private UILabel MemEnchant;
		private UIImagesIcon MemGrade;
		private UITexture MemImg;
		private UILabel MemGoldText;

		private void FindObject()
		{
			MemRoot = gameObject;
			Transform root = transform;
			MemItemName = root.FindChild("ItemName").GetComponent<UILabel>();
			MemEnchant = root.FindChild("Slot/enchant").GetComponent<UILabel>();
			MemGrade = root.FindChild("Slot/Grade").GetComponent<UIImagesIcon>();
			MemImg = root.FindChild("Slot/tex_Item").GetComponent<UITexture>();
			MemGoldText = root.FindChild("Gold_Text").GetComponent<UILabel>();
			UIEventListener.Get(root.FindChild("Btn").gameObject).onClick = BuyClick;
		}

		public void Init(CExChangeBuyList mng_, _stExchangeItem_Info data_)
		{
			if (null == MemRoot)
			{
				FindObject();
			}

			MemManager = mng_;
			MemData = data_;

			// An item code missing from the table leaves the name empty and the texture at 0.
			CBaseItem item = COtherXMLParser.GetInstance.GetItemData((int)data_.itemcode_);
			MemItemName.text = null == item ? string.Empty : item.MemItemName;
			MemImg.sellectTextureNum = null == item ? 0 : item.MemUINumber;
			MemEnchant.text = 0 < data_.enchant ? "+" + data_.enchant.ToString() : string.Empty;

			// A grade of 0 hides the icon; otherwise the icon index is one less, so grade 3 shows
			// icon 2.
			MemGrade.gameObject.SetActive(0 < data_.grade);
			if (0 < data_.grade)
			{
				MemGrade.sellectIconNum = data_.grade - 1;
			}

			MemGoldText.text = ComputeMoney.GetInstance.Getmoney((int)data_.saleprice_);
		}

		private void BuyClick(GameObject obj_, object data_)
		{
			MemManager.SaveItemData(MemData);
		}
	}
}
