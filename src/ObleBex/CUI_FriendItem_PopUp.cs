/*
 * Shows a popup with the details of one item from a friend's inventory. Init binds each label,
 * sprite and texture by child path once and wires the close button. Open then caches the friend
 * inventory window from the GUI manager, which Close needs. SetData fills the popup from a
 * COwnItem: a grade-colored title, base and final attack or defence, job, grade badge, sale price,
 * the three option lines through MagicPrinter, RarePrinter and LegendPrinter, and a five-step
 * durability bar. Closing hands control back to the friend inventory, which refills either its
 * character popup or its mercenary popup.
 */
using UnityEngine;

namespace ObleBex
{
	public class CUI_FriendItem_PopUp
	{
		/// <summary>
		/// Root object of the popup; SetData shows it, and Close and ObjHide hide it.
		/// </summary>
		private GameObject MemWin;
		/// <summary>
		/// Sprite used as a fill bar; SetData sets its fillAmount from the item's durability.
		/// </summary>
		private UISprite MemExp;
		private UILabel MemExpText;
		private UILabel MemEnchant;
		private UIImagesIcon MemGradeImg;
		private UITexture MemTexture;
		private UILabel MemGradeText;
		private UILabel MemDefaultName;
		private UILabel MemDefaultValue;
		private UILabel MemLastName;
		private UILabel MemLastValue;
		private UILabel MemItemInfoJob;
		private UILabel MemMoney;
		private UILabel MemOptionMagicValue;
		private UILabel MemOptionRareValue;
		private UILabel MemOptionLegendValue;
		private UILabel MemItemName;
		private UIButton MemCloseBtn;
		/// <summary>
		/// Friend inventory window cached by Open. Close reads it to decide which popup to refill,
		/// so Open must have run before Close.
		/// </summary>
		private CUI_FriendInventory MemFriendInventory;

		//등급 색상
		private string MemNomarlColor = "[FFFFFF]";
		private string MemMagicColor = "[5E9EFF]";
		private string MemRareColor = "[FFA247]";
		private string MemLegendColor = "[A63CFF]";



		/// <summary>
		/// Looks up each widget by its path under obj_ and stores it. A path missing from the
		/// prefab makes FindChild return null, and the GetComponent call then throws. The captions
		/// of the durability, info and option sections are set here once from game text, because
		/// they do not change from item to item.
		/// </summary>
		public void Init (GameObject obj_)
		{
			MemWin = obj_;
			
			obj_.transform.FindChild("Durability/Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1912);

			MemExp = obj_.transform.FindChild("Durability/exp").GetComponent<UISprite>();
			MemExpText = obj_.transform.FindChild("Durability/exp/exp_text").GetComponent<UILabel>();

			MemEnchant = obj_.transform.FindChild("Info1/enchant").GetComponent<UILabel>();

			MemGradeImg = obj_.transform.FindChild("Info1/Grade").GetComponent<UIImagesIcon>();
			MemTexture = obj_.transform.FindChild("Info1/tex_Item").GetComponent<UITexture>();
			
			MemGradeText = obj_.transform.FindChild("Info1/Grade/Label").GetComponent<UILabel>();
			
			obj_.transform.FindChild("Info2/Name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1909);
			
			MemDefaultName = obj_.transform.FindChild("Info2/Default").GetComponent<UILabel>();
			
			MemDefaultValue = obj_.transform.FindChild("Info2/Default/Value").GetComponent<UILabel>();
			
			MemLastName = obj_.transform.FindChild("Info2/Last").GetComponent<UILabel>();
			
			MemLastValue = obj_.transform.FindChild("Info2/Last/Value").GetComponent<UILabel>();
			
			MemItemInfoJob = obj_.transform.FindChild("Info2/Job").GetComponent<UILabel>();
			
			MemMoney = obj_.transform.FindChild("Money/text").GetComponent<UILabel>();
			
			obj_.transform.FindChild("Option/Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1910);
			
			
			MemOptionMagicValue = obj_.transform.FindChild("Option/Magic").GetComponent<UILabel>();
			

			MemOptionRareValue = obj_.transform.FindChild("Option/Rare").GetComponent<UILabel>();
			

			MemOptionLegendValue = obj_.transform.FindChild("Option/legend").GetComponent<UILabel>();
			
			MemItemName = obj_.transform.FindChild("Titile/text").GetComponent<UILabel>();
			
			MemCloseBtn = obj_.transform.FindChild("CloseBtn").GetComponent<UIButton>();
			// The click callback ignores its arguments and runs the same Close that code calls
			// directly.
			UIEventListener.Get(MemCloseBtn.gameObject).onClick = CloseBtn;
		}
		
		/// <summary>
		/// Only fetches the friend inventory window; showing and filling the popup is left to
		/// SetData. The cast uses 'as', so a window of another type stored under this key gives
		/// null.
		/// </summary>
		public void Open()
		{
			MemFriendInventory = (CUI_FriendInventory)((CNGUIMngr.GetInstance.MemGUIList["FriendInventoryWin"]) as CUI_FriendInventory);	
		}
		
		/// <summary>
		/// Hides the popup, then refills a sibling popup. When the inventory has no selected
		/// mercenary, its character popup is refilled; otherwise its mercenary popup is refilled
		/// with that mercenary.
		/// </summary>
		public void Close()
		{
			MemWin.SetActive(false);

			if(MemFriendInventory.GetMyFriendMercenary() == null)
			{
				MemFriendInventory.MemCharPopup.SetData();
			}
			else
			{
				MemFriendInventory.MemSoldierPopUp.SetData(MemFriendInventory.GetMyFriendMercenary());
			}
		}

		/// <summary>
		/// Hides the popup without touching the friend inventory, unlike Close.
		/// </summary>
		public void ObjHide()
		{
			MemWin.SetActive(false);
		}

		/// <summary>
		/// Shows the popup and rewrites its fields from data_. When the item code does not resolve
		/// to a CEquipItem, the stat, job and grade widgets are skipped and keep what the previous
		/// item left in them.
		/// </summary>
		public void SetData(COwnItem data_)
		{
			MemWin.gameObject.SetActive(true);

			// Grades outside 0 to 3 keep this magic color as the title color.
			string Color = MemMagicColor;
			
			//등급
			if(data_.MemGrade == 0)
			{
				Color = MemNomarlColor;
			}
			else if(data_.MemGrade == 1)
			{
				Color = MemMagicColor;
			}
			else if(data_.MemGrade == 2)
			{
				Color = MemRareColor;
			}
			else if(data_.MemGrade == 3)
			{
				Color = MemLegendColor;
			}


			// The title is the color tag, the grade name in brackets and the item name. A ' +N'
			// suffix is added only when the enchant level is nonzero, so enchant 3 appends ' +3'.
			if(data_.MemEnchantSlot == 0)
			{
				MemItemName.text = Color + "[" + GetGradeName(data_.MemGrade) + "]" + data_.MemBaseItem.MemItemName;
			}
			else
			{
				MemItemName.text = Color + "[" + GetGradeName(data_.MemGrade) + "]" + data_.MemBaseItem.MemItemName + " +" + data_.MemEnchantSlot.ToString();
			}

			CEquipItem MemEquipItem = (CEquipItem)((COtherXMLParser.GetInstance.GetItemData(data_.MemBaseItem.MemItemCode)) as CEquipItem);

			if (MemEquipItem != null)
			{
				// An item with zero base attack is treated as armor and shows defence; any other
				// item shows attack.
				if(MemEquipItem.MemEquipStats.MemAttack == 0)
				{
					MemLastName.text = COtherGameTextXml.GetInstance.GetGameTextData(1674);

					if (data_.MemDurability <= 0)
					{
						// Final defence is option defence plus base defence plus enchant level
						// times per-level defence. Option 4, base 10, enchant 2 and per-level 3
						// give 4 + 10 + 6 = 20. At durability zero or below, both values get a red
						// color tag, but the numbers stay the same.
						MemLastValue.text = "[FF0000]" + (OptionDefaultData(data_) + (MemEquipItem.MemEquipStats.MemDefence + (data_.MemEnchantSlot * MemEquipItem.MemEquipStats.MemEnchanDefence))).ToString();
						MemDefaultValue.text = "[FF0000]" + MemEquipItem.MemEquipStats.MemDefence.ToString();
					}
					else
					{
						MemLastValue.text = (OptionDefaultData(data_) + (MemEquipItem.MemEquipStats.MemDefence + (data_.MemEnchantSlot * MemEquipItem.MemEquipStats.MemEnchanDefence))).ToString();
						MemDefaultValue.text = MemEquipItem.MemEquipStats.MemDefence.ToString();
					}

					MemDefaultName.text = COtherGameTextXml.GetInstance.GetGameTextData(1428);


				}
				else
				{
					MemLastName.text = COtherGameTextXml.GetInstance.GetGameTextData(1696);
					
					if (data_.MemDurability <= 0)
					{
						// Same formula for attack, using the option slots with code 2 and the
						// per-level attack bonus.
						MemLastValue.text = "[FF0000]" + (OptionAttackData(data_) + (MemEquipItem.MemEquipStats.MemAttack + (data_.MemEnchantSlot * MemEquipItem.MemEquipStats.MemEnchantAttack))).ToString();
						MemDefaultValue.text = "[FF0000]" + MemEquipItem.MemEquipStats.MemAttack.ToString();
					}
					else
					{
						MemLastValue.text = (OptionAttackData(data_) + (MemEquipItem.MemEquipStats.MemAttack + (data_.MemEnchantSlot * MemEquipItem.MemEquipStats.MemEnchantAttack))).ToString();
						MemDefaultValue.text = MemEquipItem.MemEquipStats.MemAttack.ToString();
					}

					MemDefaultName.text = COtherGameTextXml.GetInstance.GetGameTextData(1429);
				}
				
				
				// The job code is stored as a string; int.Parse throws on text that is not a whole
				// number.
				MemItemInfoJob.text = GetJobName(int.Parse(data_.MemBaseItem.MemJobCode));
				
				string gradestring = string.Empty;
				
				// Grade 0 and grades above 3 leave this empty; only grades 1 to 3 get badge text.
				switch(data_.MemGrade)
				{
				case 1:
					gradestring = COtherGameTextXml.GetInstance.GetGameTextData(1709);
					break;
					
				case 2:
					gradestring = COtherGameTextXml.GetInstance.GetGameTextData(1731);
					break;
					
				case 3:
					gradestring = COtherGameTextXml.GetInstance.GetGameTextData(1723);
					break;
				}
				
				
				// Grade 0 and negative grades hide the badge and its label.
				if(data_.MemGrade < 1)
				{
					MemGradeImg.gameObject.SetActive(false);
					MemGradeText.gameObject.SetActive(false);
				}
				else
				{
					MemGradeImg.gameObject.SetActive(true);
					MemGradeText.gameObject.SetActive(true);
					
					// The icon index is the grade minus one, so grade 1 selects the first icon and
					// grade 3 the third.
					MemGradeImg.sellectIconNum = data_.MemGrade - 1;
					MemGradeText.text = gradestring;

					// The badge text color and outline color both come from ItemGradeFontColor for
					// the same grade.
					ItemGradeFontColor ifc = new ItemGradeFontColor();

					UnityEngine.Color GradeColor = new UnityEngine.Color();
					GradeColor = ifc.GetItemGradeColor(data_.MemGrade);
					
					MemGradeText.color = GradeColor;
					MemGradeText.effectColor = ifc.GetItemGradeOutLineColor(data_.MemGrade);
				}
			}
			
			// The picture, enchant label, price and option lines are set even when the equip data
			// lookup failed.
			MemTexture.sellectTextureNum = (int)data_.MemBaseItem.MemUINumber;
			
			
			if(data_.MemEnchantSlot == 0)
			{
				MemEnchant.text = string.Empty;
			}
			else
			{
				MemEnchant.text = "+" + data_.MemEnchantSlot.ToString();
			}
			
			// The price text is formatted by ComputeMoney from the item's sale proceeds.
			MemMoney.text = ComputeMoney.GetInstance.Getmoney(data_.MemBaseItem.MemSaleProceeds);

			MagicPrinter(data_);
			RarePrinter(data_);
			LegendPrinter(data_);

			// Durability is counted out of five: 3 gives a fill of 0.6 and the text '3 / 5'. Both
			// the bar and the text assume a maximum of five.
			MemExp.fillAmount = (data_.MemDurability) * 0.2f;  //1/5
			MemExpText.text = data_.MemDurability + " / " + 5;
			
		}

		/// <summary>
		/// Writes the first option line from slot 1: the slot code selects a game text naming the
		/// option, and the value follows it. Codes 1 to 3 show a plain number, and codes 4 to 8 add
		/// a '%' sign. Code 0 or a null item leaves only the color tag, and any other code leaves
		/// the label's earlier text.
		/// </summary>
		public void MagicPrinter(COwnItem data_)
		{
			string tempData = string.Empty;

			if(data_ == null || data_.MemItemslot1 == 0)
			{
				MemOptionMagicValue.text = MemMagicColor + string.Empty;
				return;
			}


			switch(data_.MemItemslot1)
			{
			case 1:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1317);
				MemOptionMagicValue.text = MemMagicColor + tempData + (float)(data_.MemItemslotvlue1);

				break;
			case 2:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1282);
				MemOptionMagicValue.text = MemMagicColor + tempData + (float)(data_.MemItemslotvlue1);

				break;
			case 3:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1280);
				MemOptionMagicValue.text = MemMagicColor + tempData + (float)(data_.MemItemslotvlue1);

				break;
			case 4:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1253);
				MemOptionMagicValue.text = MemMagicColor + tempData + (float)(data_.MemItemslotvlue1) + "%";

				break;
			case 5:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1281);
				MemOptionMagicValue.text = MemMagicColor + tempData + (float)(data_.MemItemslotvlue1) + "%";

				break;
			case 6:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1279);
				MemOptionMagicValue.text = MemMagicColor + tempData + (float)(data_.MemItemslotvlue1) + "%";

				break;
			case 7:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1144);
				MemOptionMagicValue.text = MemMagicColor + tempData + (float)(data_.MemItemslotvlue1) + "%";

				break;
			case 8:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1195);
				MemOptionMagicValue.text = MemMagicColor + tempData + (float)(data_.MemItemslotvlue1) + "%";

				break;

			}
		}

		/// <summary>
		/// Same layout as MagicPrinter for slot 2, in the rare color and with that grade's own game
		/// text entries.
		/// </summary>
		public void RarePrinter(COwnItem data_)
		{
			string tempData = string.Empty;
			
			if(data_ == null || data_.MemItemslot2 == 0)
			{
				MemOptionRareValue.text = MemRareColor + string.Empty;
				return;
			}
			
			
			switch(data_.MemItemslot2)
			{
			case 1:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1319);
				MemOptionRareValue.text = MemRareColor + tempData + (float)(data_.MemItemslotvlue2);
				
				break;
			case 2:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1290);
				MemOptionRareValue.text = MemRareColor + tempData + (float)(data_.MemItemslotvlue2);
				
				break;
			case 3:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1288);
				MemOptionRareValue.text = MemRareColor + tempData + (float)(data_.MemItemslotvlue2);
				
				break;
			case 4:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1255);
				MemOptionRareValue.text = MemRareColor + tempData + (float)(data_.MemItemslotvlue2) + "%";
				
				break;
			case 5:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1289);
				MemOptionRareValue.text = MemRareColor + tempData + (float)(data_.MemItemslotvlue2) + "%";
				
				break;
			case 6:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1287);
				MemOptionRareValue.text = MemRareColor + tempData + (float)(data_.MemItemslotvlue2) + "%";
				
				break;
			case 7:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1146);
				MemOptionRareValue.text = MemRareColor + tempData + (float)(data_.MemItemslotvlue2) + "%";
				
				break;
			case 8:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1197);
				MemOptionRareValue.text = MemRareColor + tempData + (float)(data_.MemItemslotvlue2) + "%";
				
				break;
				
			}
		}
		
		/// <summary>
		/// Same layout for slot 3, in the legend color and with its own game text entries.
		/// </summary>
		public void LegendPrinter(COwnItem data_)
		{
			string tempData = string.Empty;
			
			if(data_ == null || data_.MemItemslot3 == 0)
			{
				MemOptionLegendValue.text = MemLegendColor + string.Empty;
				return;
			}
			
			
			switch(data_.MemItemslot3)
			{
			case 1:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1318);
				MemOptionLegendValue.text = MemLegendColor + tempData + (float)(data_.MemItemslotvlue3);
				
				break;
			case 2:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1286);
				MemOptionLegendValue.text = MemLegendColor + tempData + (float)(data_.MemItemslotvlue3);
				
				break;
			case 3:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1284);
				MemOptionLegendValue.text = MemLegendColor + tempData + (float)(data_.MemItemslotvlue3);
				
				break;
			case 4:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1254);
				MemOptionLegendValue.text = MemLegendColor + tempData + (float)(data_.MemItemslotvlue3) + "%";
				
				break;
			case 5:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1285);
				MemOptionLegendValue.text = MemLegendColor + tempData +  (float)(data_.MemItemslotvlue3) + "%";
				
				break;
			case 6:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1283);
				MemOptionLegendValue.text = MemLegendColor + tempData +  (float)(data_.MemItemslotvlue3) + "%";
				
				break;
			case 7:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1145);
				MemOptionLegendValue.text = MemLegendColor + tempData +  (float)(data_.MemItemslotvlue3) + "%";
				
				break;
			case 8:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1196);
				MemOptionLegendValue.text = MemLegendColor +  tempData +  (float)(data_.MemItemslotvlue3) + "%";
				
				break;
				
			}
		}

		/// <summary>
		/// Sums the values of each option slot whose code is 2, the code SetData adds to attack.
		/// With slot 1 = (2, 5) and slot 3 = (2, 3), the result is 8. A null item gives 0.
		/// </summary>
		public float OptionAttackData(COwnItem data_)
		{
			if(data_ == null)
				return 0f;

			float temp = 0f;

			if(data_.MemItemslot1 == 2)
			{
				// Assigning here has the same effect as adding, because temp starts at zero.
				temp = (float)(data_.MemItemslotvlue1);
			}
			
			if(data_.MemItemslot2 == 2)
			{
				temp += (float)(data_.MemItemslotvlue2);
			}
			
			if(data_.MemItemslot3 == 2)
			{
				temp += (float)(data_.MemItemslotvlue3);
			}

			return temp;
		}

		/// <summary>
		/// Same sum for slots with code 3, which SetData adds to defence.
		/// </summary>
		public float OptionDefaultData(COwnItem data_)
		{
			if(data_ == null)
				return 0f;

			float temp = 0f;
			
			if(data_.MemItemslot1 == 3)
			{
				temp = (float)(data_.MemItemslotvlue1);
			}
			
			if(data_.MemItemslot2 == 3)
			{
				temp += (float)(data_.MemItemslotvlue2);
			}
			
			if(data_.MemItemslot3 == 3)
			{
				temp += (float)(data_.MemItemslotvlue3);
			}
			
			return temp;
		}

		/// <summary>
		/// Codes 2, 3 and 4 have their own job text; any other code, including 0, gets one shared
		/// fallback text.
		/// </summary>
		private string GetJobName(int jobcode_)
		{
			string jobstring = string.Empty;
			
			switch(jobcode_)
			{
			case 2:
				jobstring = COtherGameTextXml.GetInstance.GetGameTextData(1803);
				break;
				
			case 3:
				jobstring = COtherGameTextXml.GetInstance.GetGameTextData(1804);
				break;
				
			case 4:
				jobstring = COtherGameTextXml.GetInstance.GetGameTextData(1805);
				break;
				
			default:
				jobstring = COtherGameTextXml.GetInstance.GetGameTextData(1666);
				break;
			}
			
			return jobstring;
		}

		/// <summary>
		/// Grades 0 to 3 map to their own names. Any other value gets a fallback text, which still
		/// appears inside the title brackets.
		/// </summary>
		private string GetGradeName(int gradecode_)
		{
			string tempData = string.Empty;

			switch(gradecode_)
			{
			case 0:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1905);
				break;

			case 1:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1906);
				break;

			case 2:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1907);
				break;

			case 3:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1908);
				break;

			default:
				tempData = COtherGameTextXml.GetInstance.GetGameTextData(1582);
				break;

			}

			return tempData;
		}

		private void CloseBtn( GameObject ptr_, object obj_)
		{
			Close();
		}
	}
}
