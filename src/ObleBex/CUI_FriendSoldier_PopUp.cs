/*
 * Shows a popup with the stats and skills of a friend's mercenary. Init binds widgets by child
 * path, sets fixed captions, and hooks the four skill icons and the tooltip backdrop to click
 * handlers. Open hides the popup and caches the friend inventory window, which SetData needs.
 * SetData shows the popup and fills the portrait, price, up to two active and two passive skill
 * icons, and the base stats plus those of equipped items with durability left. Each skill icon
 * carries its skill data as its click parameter; clicking one opens a tooltip at a fixed spot and
 * shows a backdrop that closes it.
 */
using UnityEngine;

namespace ObleBex
{
	public class CUI_FriendSoldier_PopUp
	{
		private GameObject MemWin;
		private UILabel MemHp;
		private UILabel MemAttack;
		private UILabel MemDefend;
		private UILabel MemSpeed;
		private UILabel MemJob;
		private UILabel MemAttribute;
		private UILabel MemAttributeValue;
		/// <summary>
		/// Two icon slots for active skills, filled by SetData by list index.
		/// </summary>
		private UITexture[] MemSkill_A = new UITexture[2];
		/// <summary>
		/// Two icon slots for passive skills, filled the same way.
		/// </summary>
		private UITexture[] MemSkill_B = new UITexture[2];
		private UITexture MemPhoto;
		private UILabel MemPhotoEnchant;
		private UILabel MemPhotoLevel;
		private UILabel MemMoney;
		/// <summary>
		/// Backdrop shown while a tooltip is open; clicking it closes the tooltip.
		/// </summary>
		private UISprite MemTipbox;

		private CUI_FriendInventory MemFriendInventory;

		/// <summary>
		/// Mercenary last passed to SetData; the active skill tooltip reads its level.
		/// </summary>
		private CMyFriendMercenary MemFirendMercenaryData;

		public void Init(GameObject obj_)
		{
			MemWin = obj_;

			MemHp = obj_.transform.FindChild("Info2/Hp/Value").GetComponent<UILabel>();
			MemAttack = obj_.transform.FindChild("Info2/Attack/Value").GetComponent<UILabel>();
			MemDefend = obj_.transform.FindChild("Info2/defend/Value").GetComponent<UILabel>();
			MemSpeed = obj_.transform.FindChild("Info2/AtkSpeed/Value").GetComponent<UILabel>();
			MemJob = obj_.transform.FindChild("Info2/Job/Value").GetComponent<UILabel>();
			MemAttributeValue = obj_.transform.FindChild("Info2/Attribute/Value").GetComponent<UILabel>();

			obj_.transform.FindChild("Info2/Hp").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1810);
			obj_.transform.FindChild("Info2/Attack").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1807);
			obj_.transform.FindChild("Info2/defend").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1808);
			obj_.transform.FindChild("Info2/AtkSpeed").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1806);
			obj_.transform.FindChild("Info2/Job").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1811);
			
			MemAttribute = obj_.transform.FindChild("Info2/Attribute").GetComponent<UILabel>();

			
			obj_.transform.FindChild("SkillOne/Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1812);
			MemMoney = obj_.transform.FindChild("Money/text").GetComponent<UILabel>();
			

			obj_.transform.FindChild("SkillTwo/Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1813);

			
			MemPhoto = obj_.transform.FindChild("Info1/tex_Char").GetComponent<UITexture>();
			MemPhotoEnchant = obj_.transform.FindChild("Info1/enchant").GetComponent<UILabel>();
			MemPhotoLevel = obj_.transform.FindChild("Info1/level").GetComponent<UILabel>();

			// Active and passive icons use separate handlers, because the tooltip text and row
			// position differ.
			MemSkill_A[0] = obj_.transform.FindChild("SkillOne/Skill_0").GetComponent<UITexture>();
			UIEventListener.Get(MemSkill_A[0].gameObject).onClick = SkillToolTipBtn;

			MemSkill_A[1] = obj_.transform.FindChild("SkillOne/Skill_1").GetComponent<UITexture>();
			UIEventListener.Get(MemSkill_A[1].gameObject).onClick = SkillToolTipBtn;

			MemSkill_B[0] = obj_.transform.FindChild("SkillTwo/Skill_0").GetComponent<UITexture>();
			UIEventListener.Get(MemSkill_B[0].gameObject).onClick = PassiveSkillToolTipBtn;
			
			MemSkill_B[1] = obj_.transform.FindChild("SkillTwo/Skill_1").GetComponent<UITexture>();
			UIEventListener.Get(MemSkill_B[1].gameObject).onClick = PassiveSkillToolTipBtn;

			MemTipbox = obj_.transform.FindChild("box").GetComponent<UISprite>();
			UIEventListener.Get(MemTipbox.gameObject).onClick = ToolTipCloseBtn;
		}
		
		/// <summary>
		/// Close runs first, so the popup stays hidden until SetData shows it.
		/// </summary>
		public void Open()
		{
			Close();
			
			MemFriendInventory = (CUI_FriendInventory)((CNGUIMngr.GetInstance.MemGUIList["FriendInventoryWin"]) as CUI_FriendInventory);
		}
		
		public void Close()
		{
			MemWin.SetActive(false);
		}

		/// <summary>
		/// Requires Open to have run, because the equipment lookup goes through the cached friend
		/// inventory.
		/// </summary>
		public void SetData(CMyFriendMercenary data_)
		{
			MemWin.SetActive(true);

			MemFirendMercenaryData = data_;


			MemPhoto.sellectTextureNum = (int)data_.mercenaryBase_.MemTextureNumber;
			MemPhotoLevel.text = "Lv." + data_.level_.ToString();
			if(data_.enchant_ == 0)
			{
				MemPhotoEnchant.text = string.Empty;
			}
			else
			{
				MemPhotoEnchant.text = "+" + data_.enchant_.ToString();
			}
			
			MemMoney.text = ComputeMoney.GetInstance.Getmoney(data_.mercenaryBase_.MemSaleProceeds);
			
			// Each slot is hidden and its parameter cleared first. Otherwise a mercenary with
			// fewer skills would keep the icons and tooltip data of the previous one.
			for(int i=0; i<2; ++i)
			{
				MemSkill_A[i].gameObject.SetActive(false);
				UIEventListener.Get(MemSkill_A[i].gameObject).parameter = null;
				MemSkill_B[i].gameObject.SetActive(false);
				UIEventListener.Get(MemSkill_B[i].gameObject).parameter = null;
			}
			
			
			// Each list index addresses the icon slot with the same index, so each list is
			// expected to hold at most two entries. An ID of 0 leaves its slot hidden.
			for(int i=0; i< data_.mercenaryBase_.MemSkillList.Count; ++i)
			{
				if(data_.mercenaryBase_.MemSkillList[i] != 0)
				{
					CSkillData SkillData = (CSkillData)COtherXMLParser.GetInstance.GetSkillData(data_.mercenaryBase_.MemSkillList[i]);

					MemSkill_A[i].gameObject.SetActive(true);
					
					MemSkill_A[i].sellectTextureNum = SkillData.MemImageNum;

					UIEventListener.Get(MemSkill_A[i].gameObject).parameter = SkillData;
				}
			}
			
			for(int i=0; i< data_.mercenaryBase_.MemPassiveSkill.Count; ++i)
			{
				if(data_.mercenaryBase_.MemPassiveSkill[i] != 0)
				{
					CPassiveSkill SkillData = (CPassiveSkill)COtherXMLParser.GetInstance.GetPassiveSkill(data_.mercenaryBase_.MemPassiveSkill[i]);

					MemSkill_B[i].gameObject.SetActive(true);
					
					MemSkill_B[i].sellectTextureNum = SkillData.MemImageNum;

					UIEventListener.Get(MemSkill_B[i].gameObject).parameter = SkillData;
				}
			}

			// Slots 0 and 1 of the friend inventory's center view are the two equipment places
			// read here.
			COwnItem leftItem = MemFriendInventory.MemCenter.GetEquipItemRender(0);
			COwnItem rightItem = MemFriendInventory.MemCenter.GetEquipItemRender(1);

			int attackData = 0;
			int defaultData = 0;
			int hpData = 0;
			
			// Base stats come from SoldierBaseData for this level and enchant; item bonuses are
			// added on top of them.
			hpData = SoldierBaseData.GetInstance.SoldierEnchantHp(data_.mercenaryBase_, data_.level_, data_.enchant_);
			attackData = SoldierBaseData.GetInstance.SoldierEnchantAttack(data_.mercenaryBase_, data_.level_, data_.enchant_);
			defaultData = SoldierBaseData.GetInstance.SoldierEnchantDefense(data_.mercenaryBase_, data_.level_, data_.enchant_);
			
			float MemIncreaseAct = data_.mercenaryBase_.MemIncreaseAct;
			
			float itemLeftAct = 0;
			float itemRightAct = 0;
			

			if (leftItem != null)
			{
				// An item with no durability left adds nothing, neither stats nor attack speed.
				if (0 < leftItem.MemDurability)
				{
					hpData += CInventoryManager.GetInstance.ItemTotalHp(leftItem);
					attackData += CInventoryManager.GetInstance.ItemTotalAttack(leftItem);
					defaultData += CInventoryManager.GetInstance.ItemTotalDefault(leftItem);

					itemLeftAct = CInventoryManager.GetInstance.OptionAtSpeedData(leftItem);
				}
			}

			if (rightItem != null)
			{
				if (0 < rightItem.MemDurability)
				{
					hpData += CInventoryManager.GetInstance.ItemTotalHp(rightItem);
					attackData += CInventoryManager.GetInstance.ItemTotalAttack(rightItem);
					defaultData += CInventoryManager.GetInstance.ItemTotalDefault(rightItem);

					itemRightAct = CInventoryManager.GetInstance.OptionAtSpeedData(rightItem);
				}
			}

			// MemIncreaseAct is lowered by the combined speed percent of both items: 2.0 with 10
			// and 5 gives 2.0 - 2.0 * 15 * 0.01 = 1.7.
			if (itemLeftAct != 0 || itemRightAct != 0)
			{
				MemIncreaseAct -= (float)(MemIncreaseAct * (itemLeftAct + itemRightAct) * 0.01f);
			}

			// N0 prints whole numbers with group separators and N1 one decimal place, both in the
			// current culture's format.
			MemHp.text = hpData.ToString("N0");
			MemAttack.text = attackData.ToString("N0");
			MemDefend.text = defaultData.ToString("N0");
			MemSpeed.text = MemIncreaseAct.ToString("N1");
			
			MemJob.text = GetJobName(data_.mercenaryBase_.MemJobCode);
			
			MemAttribute.text = GetGroup((int)data_.mercenaryBase_.MemAttribute);
			
			MemAttributeValue.text = data_.mercenaryBase_.MemAttributeValue.ToString();

		}

		/// <summary>
		/// Same mapping as the item popup's job names, but it takes the code as a uint.
		/// </summary>
		private string GetJobName(uint jobcode_)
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
		/// Groups 1 to 4 have texts; any other value gives an empty label.
		/// </summary>
		private string GetGroup(int group_)
		{
			string groupstring = string.Empty;
			
			switch(group_)
			{
			case 1:
				groupstring = COtherGameTextXml.GetInstance.GetGameTextData(1798);
				break;
				
			case 2:
				groupstring = COtherGameTextXml.GetInstance.GetGameTextData(1799);
				break;
				
			case 3:
				groupstring = COtherGameTextXml.GetInstance.GetGameTextData(1800);
				break;
				
			case 4:
				groupstring = COtherGameTextXml.GetInstance.GetGameTextData(2098);
				break;
				
			}
			
			return groupstring;
		}

		/// <summary>
		/// Plays a click sound, then opens a tooltip for the skill stored on the clicked icon. An
		/// empty slot has a null parameter, so the method stops after the sound.
		/// </summary>
		private void SkillToolTipBtn( GameObject ptr_,  object obj_)
		{
			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");

			CSkillData SkillData = (CSkillData)obj_;
	
			if(SkillData == null)
			{
				return;
			}
			
			// The position depends on the icon's object name; any other name keeps the origin.
			Vector3 pos = new Vector3(0, 0,0);
			switch(ptr_.name)
			{
			case "Skill_0":
				pos = new Vector3(-30, -68, 0);
				break;
				
			case "Skill_1":
				pos = new Vector3(67, -68, 0);
				break;
			}

			// An open tooltip is closed first, so only one is shown at a time.
			if(CToolTipManager.GetInstance.MemTooltipOn) { CToolTipManager.GetInstance.Close(); }
			
			// The description depends on the mercenary's level, taken from the data of the last
			// SetData call.
			CToolTipManager.GetInstance.Open(pos, SkillData.MemSkillName.ToString(), SkillData.GetSkillAccount(MemFirendMercenaryData.level_));
			MemTipbox.gameObject.SetActive(true);
		}

		/// <summary>
		/// Same flow for passive skills: the row sits lower, and the description is read from the
		/// skill data without a level.
		/// </summary>
		private void PassiveSkillToolTipBtn( GameObject ptr_,  object obj_)
		{
			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");

			CPassiveSkill SkillData = (CPassiveSkill)obj_;
			
			if(SkillData == null)
			{
				return;
			}
			
			Vector3 pos = new Vector3(0, 0,0);
			switch(ptr_.name)
			{
			case "Skill_0":
				pos = new Vector3(-30, -229, 0);
				break;
				
			case "Skill_1":
				pos = new Vector3(67, -229, 0);
				break;
			}
			
			if(CToolTipManager.GetInstance.MemTooltipOn) { CToolTipManager.GetInstance.Close(); }
			
			CToolTipManager.GetInstance.Open(pos, SkillData.MemName.ToString(), SkillData.MemPassiveText.ToString());
			MemTipbox.gameObject.SetActive(true);
		}

		/// <summary>
		/// Init registers only the backdrop with this handler. Its case also hides the backdrop,
		/// while the default case only closes the tooltip.
		/// </summary>
		private void ToolTipCloseBtn( GameObject ptr_,  object obj_)
		{

			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0008");

			switch(ptr_.name)
			{
			case "box":			
				CToolTipManager.GetInstance.Close();
				MemTipbox.gameObject.SetActive(false);			
				break;				
			default:				
				CToolTipManager.GetInstance.Close();
				break;
			}
		}

		/// <summary>
		/// Closes any tooltip and hides the backdrop without a sound, for callers in code rather
		/// than clicks.
		/// </summary>
		public void ToolTipClose()
		{
			CToolTipManager.GetInstance.Close();
			MemTipbox.gameObject.SetActive(false);
		}

	}
}
