/*
 * Fills and runs a popup showing the player's level, portrait, combat stats and four active and
 * four passive skill slots. Init caches every label, texture and sprite and wires the close,
 * change and slot click handlers. SetData must then run to fill them from CPlayerManager's player,
 * the character XML data, the chosen skills held by CGUIInventoryMngr, and the weapon and armor
 * shown in the inventory window. Clicking a slot opens a CToolTipManager tooltip and shows
 * MemTipbox, whose click closes it again. Closing and skill changes are handed to
 * CGUIInventoryMngr.
 */
using System;
using UnityEngine;

namespace ObleBex
{
    public class CGUIInventoryMyCharPopup
    {
        private GameObject MemObj;

        private UIButton MemCloseBtn;

        private UILabel MemLevel;
        private UITexture MemTexture;

        private UILabel MemHpValue;
        private UILabel MemAtkValue;
        private UILabel MemDefValue;
        /// <summary>
        /// Kept, unlike the other stat captions, because SetData writes the attribute group name
        /// into it through GetGroup.
        /// </summary>
        private UILabel MemAttribut;
        private UILabel MemAttributeValue;
        private UILabel MemAtkSpeedValue;
        private UILabel MemJobValue;

        private UIButton MemActiveSkillChangeBtn;
        /// <summary>
        /// The slot arrays are fixed at four. SetData indexes them by position in the character's
        /// skill lists, so those lists must have at most four entries.
        /// </summary>
        private UITexture[] MemActiveSkillTexture = new UITexture[4];
        private UILabel[] MemActiveSkillChecktext = new UILabel[4];
        private UISprite[] MemActiveSkillCheckbox = new UISprite[4];

        private UIButton MemPassiveSkillChangeBtn;
        private UITexture[] MemPassiveSkillTexture = new UITexture[4];
        private UILabel[] MemPassiveSkillChecktext = new UILabel[4];
        private UISprite[] MemPassiveSkillCheckbox = new UISprite[4];

        /// <summary>
        /// Shown while a tooltip is open, so a click on it closes the tooltip.
        /// </summary>
        private UISprite MemTipbox;

        public CGUIInventoryMyCharPopup()
        {

        }

        public void Init(Transform obj_)
        {
            MemObj = obj_.gameObject;

            // 닫기 버튼
            MemCloseBtn = obj_.FindChild("CloseBtn").GetComponent<UIButton>();
            UIEventListener.Get(MemCloseBtn.gameObject).onClick = Close;

            // 캐릭터의 일러스트, 레벨
            MemLevel = obj_.FindChild("Info1/level").GetComponent<UILabel>();
            MemTexture = obj_.FindChild("Info1/tex_Char").GetComponent<UITexture>();

            MemHpValue = obj_.FindChild("Info2/Hp/Value").GetComponent<UILabel>();
            MemAtkValue = obj_.FindChild("Info2/Attack/Value").GetComponent<UILabel>();
            MemDefValue = obj_.FindChild("Info2/Defend/Value").GetComponent<UILabel>();
            MemAtkSpeedValue = obj_.FindChild("Info2/AtkSpeed/Value").GetComponent<UILabel>();
            MemAttributeValue = obj_.FindChild("Info2/Attribute/Value").GetComponent<UILabel>();
            MemJobValue = obj_.FindChild("Info2/Job/Value").GetComponent<UILabel>();
            	
            obj_.FindChild("Info2/Hp").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1810); // 생명력
            obj_.FindChild("Info2/Attack").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1807); // 공격력
            obj_.FindChild("Info2/Defend").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1808); // 방어력
            obj_.FindChild("Info2/AtkSpeed").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1806); // 공격 속도
            // The attribute caption is not set here, because SetData fills it per character.
            MemAttribut = obj_.FindChild("Info2/Attribute").GetComponent<UILabel>();
            obj_.FindChild("Info2/Job").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1811); // 직업

            MemTipbox = obj_.FindChild("box").GetComponent<UISprite>();
            // ToolTipCloseBtn checks for the name box, so this child must keep that name.
            UIEventListener.Get(MemTipbox.gameObject).onClick = ToolTipCloseBtn;

            // 1번 빈칸(활성화 스킬)
            // 스킬 타이틀
            obj_.FindChild("SkillOne/Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1812);

            // 스킬 변경 버튼
            MemActiveSkillChangeBtn = obj_.FindChild("SkillOne/ChangeBtn").GetComponent<UIButton>();
            MemActiveSkillChangeBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1875);
            UIEventListener.Get(MemActiveSkillChangeBtn.gameObject).onClick = ActiveSkillChangeBtn;

            // 스킬 이미지
            for (int i = 0; i < 4; ++i)
            {
                MemActiveSkillTexture[i] = obj_.FindChild("SkillOne/Skill_" + i.ToString()).GetComponent<UITexture>();
                // The click handlers read the skill from the listener's parameter, which only
                // SetData assigns.
                UIEventListener.Get(MemActiveSkillTexture[i].gameObject).onClick = ActiveSkillManualBtn;

                MemActiveSkillChecktext[i] = MemActiveSkillTexture[i].transform.FindChild("checktext").GetComponent<UILabel>();
                // The check text and box are shown or hidden per slot in SetData.
                MemActiveSkillChecktext[i].text = COtherGameTextXml.GetInstance.GetGameTextData(1876);
                MemActiveSkillCheckbox[i] = MemActiveSkillTexture[i].transform.FindChild("checkbox").GetComponent<UISprite>();

                // 패시브 스킬
                // 스킬 이미지
                MemPassiveSkillTexture[i] = obj_.FindChild("SkillTwo/Skill_" + i.ToString()).GetComponent<UITexture>();
                UIEventListener.Get(MemPassiveSkillTexture[i].gameObject).onClick = PassiveSkillManualBtn;

                MemPassiveSkillChecktext[i] = MemPassiveSkillTexture[i].transform.FindChild("checktext").GetComponent<UILabel>();
                MemPassiveSkillChecktext[i].text = COtherGameTextXml.GetInstance.GetGameTextData(1876);
                MemPassiveSkillCheckbox[i] = MemPassiveSkillTexture[i].transform.FindChild("checkbox").GetComponent<UISprite>();
            }

            // 2번 칸(패시브 스킬)
            // 스킬 타이틀
            obj_.FindChild("SkillTwo/Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1813);

            // 스킬 변경 버튼
            MemPassiveSkillChangeBtn = obj_.FindChild("SkillTwo/ChangeBtn").GetComponent<UIButton>();
            MemPassiveSkillChangeBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1875);
            UIEventListener.Get(MemPassiveSkillChangeBtn.gameObject).onClick = PassiveSkillChangeBtn;
        }

        /// <summary>
        /// 0 shows the popup and 1 hides it; any other value changes nothing.
        /// </summary>
        public void ObjOnOff(int value_)
        {
            if (value_ == 0)
            {
                MemObj.SetActive(true);
            }

            if (value_ == 1)
            {
                MemObj.SetActive(false);
            }
        }

        public bool GetIsOpen()
        {
            // activeInHierarchy is false when a parent is inactive, even if the popup itself is
            // active.
            return MemObj.activeInHierarchy;
        }

        public void Close(GameObject ptr_, object obj_)
        {
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0008");

            // The popup does not hide itself here; hiding is left to the inventory manager's
            // MyCharInfoClose.
            CGUIInventoryMngr.GetInstance.MyCharInfoClose();
        }

        public void SetData()
        {
			// The popup is shown before the checks below. Either failed check hands closing to
			// MyCharInfoClose and leaves the widgets with their earlier values.
			ObjOnOff(0);

            CUI_SoldierInventory cCUI_InventoryWin = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;

            CMyCharacter cPlayer = CPlayerManager.GetInstance.MyPlayerData;

            if (cPlayer == null)
            {
                CGUIInventoryMngr.GetInstance.MyCharInfoClose();

                return;
            }

            CCharacterData charData = COtherXMLParser.GetInstance.GetCharacterData(cPlayer.MemObjectCode);

            if (charData == null)
            {
                CGUIInventoryMngr.GetInstance.MyCharInfoClose();

                return;
            }
                
            MemTexture.sellectTextureNum = charData.MemSmallUINumber;
            MemLevel.text = "Lv." + cPlayer.MemLevel.ToString();

            MemJobValue.text = GetJobName(charData.MemCharacterCode);

            #region 액티브 스킬
            // Slot i shows the i-th entry of MemSkillList; slots past the list's count keep their
            // earlier texture and parameter.
            for (int i = 0; i < charData.MemSkillList.Count; ++i)
            {
                CSkillData skillData = COtherXMLParser.GetInstance.GetSkillData(charData.MemSkillList[i]);

                MemActiveSkillTexture[i].sellectTextureNum = skillData.MemImageNum;
                UIEventListener.Get(MemActiveSkillTexture[i].gameObject).parameter = skillData;

                // Checkmarks change only when both chosen skills 0 and 1 exist; otherwise every
                // slot keeps its state from the last SetData. A slot is checked when its skill
                // code matches either choice.
                if (CGUIInventoryMngr.GetInstance.GetChoiceSkillData(0) != null && CGUIInventoryMngr.GetInstance.GetChoiceSkillData(1) != null)
                {
                    if (CGUIInventoryMngr.GetInstance.GetChoiceSkillData(0).MemSkillCode == skillData.MemSkillCode)
                    {
                        MemActiveSkillCheckbox[i].gameObject.SetActive(true);
                        MemActiveSkillChecktext[i].gameObject.SetActive(true);
                    }
                    else if (CGUIInventoryMngr.GetInstance.GetChoiceSkillData(1).MemSkillCode == skillData.MemSkillCode)
                    {
                        MemActiveSkillCheckbox[i].gameObject.SetActive(true);
                        MemActiveSkillChecktext[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        MemActiveSkillCheckbox[i].gameObject.SetActive(false);
                        MemActiveSkillChecktext[i].gameObject.SetActive(false);
                    }
                }
            }
            #endregion

            #region 패시브 스킬
            for (int i = 0; i < charData.MemPassiveList.Count; ++i)
            {
                CPassiveSkill skillData = COtherXMLParser.GetInstance.GetPassiveSkill(charData.MemPassiveList[i]);

                MemPassiveSkillTexture[i].sellectTextureNum = skillData.MemImageNum;
                UIEventListener.Get(MemPassiveSkillTexture[i].gameObject).parameter = skillData;

                // Same rule as the active row, using the passive choices and comparing MemCode.
                if (CGUIInventoryMngr.GetInstance.GetPs_ChoiceSkillData(0) != null && CGUIInventoryMngr.GetInstance.GetPs_ChoiceSkillData(1) != null)
                {
                    if (CGUIInventoryMngr.GetInstance.GetPs_ChoiceSkillData(0).MemCode == skillData.MemCode)
                    {
                        MemPassiveSkillCheckbox[i].gameObject.SetActive(true);
                        MemPassiveSkillChecktext[i].gameObject.SetActive(true);
                    }
                    else if (CGUIInventoryMngr.GetInstance.GetPs_ChoiceSkillData(1).MemCode == skillData.MemCode)
                    {
                        MemPassiveSkillCheckbox[i].gameObject.SetActive(true);
                        MemPassiveSkillChecktext[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        MemPassiveSkillCheckbox[i].gameObject.SetActive(false);
                        MemPassiveSkillChecktext[i].gameObject.SetActive(false);
                    }
                }
            }
            #endregion

            // Index 0 is read as the weapon and index 1 as the armor from the inventory window's
            // center renderer.
            COwnItem cWeaponItem = cCUI_InventoryWin.MemCenter.GetEquipItemRender(0);
            COwnItem cArmorItem = cCUI_InventoryWin.MemCenter.GetEquipItemRender(1);

            // Base value plus one per-level step for each level after the first; for example,
            // MemHP 100, MemLevelHp 10 and level 5 give 100 + 10 * 4 = 140. Attack and defense
            // follow the same rule.
            int HpValue = charData.MemHP + (charData.MemLevelHp * (cPlayer.GetLevel()-1));
            int AtkValue = charData.MemAttack + (charData.MemLevelAttack * (cPlayer.GetLevel()-1));
            int DefValue = charData.MemDefense + (charData.MemLevelDefense * (cPlayer.GetLevel()-1));
            float AtkSpeedValue = charData.MemPuIncreaseAct;

            float AtkSpeedWeapon = 0.0f;
            float AtkSpeedArmor = 0.0f;

            // An item adds its bonuses only when it is present and its durability is above zero.
            if (cWeaponItem != null && cWeaponItem.MemDurability > 0)
            {
                HpValue += CInventoryManager.GetInstance.ItemTotalHp(cWeaponItem);
                AtkValue += CInventoryManager.GetInstance.ItemTotalAttack(cWeaponItem);
                DefValue += CInventoryManager.GetInstance.ItemTotalDefault(cWeaponItem);
                AtkSpeedWeapon = (float)CInventoryManager.GetInstance.OptionAtSpeedData(cWeaponItem);
            }
            
            if (cArmorItem != null && cArmorItem.MemDurability > 0)
            {
                HpValue += CInventoryManager.GetInstance.ItemTotalHp(cArmorItem);
                AtkValue += CInventoryManager.GetInstance.ItemTotalAttack(cArmorItem);
                DefValue += CInventoryManager.GetInstance.ItemTotalDefault(cArmorItem);

                AtkSpeedArmor = (float)CInventoryManager.GetInstance.OptionAtSpeedData(cArmorItem);
            }

            if (AtkSpeedWeapon != 0.0f || AtkSpeedArmor != 0.0f)
            {
                // The two speed options are summed as a percentage and taken off the base; for
                // example, base 1.5 with 10 and 5 gives 1.5 - 1.5 * 15 * 0.01 = 1.275, which N1
                // shows as 1.3.
                AtkSpeedValue -= AtkSpeedValue * (AtkSpeedArmor + AtkSpeedWeapon) * 0.01f;
            }

            // N0 rounds to whole numbers and adds the current culture's group separators.
            MemHpValue.text = HpValue.ToString("N0");
            MemAtkValue.text = AtkValue.ToString("N0");
            MemDefValue.text = DefValue.ToString("N0");
            MemAtkSpeedValue.text = AtkSpeedValue.ToString("N1");

            MemAttribut.text = GetGroup((int)charData.MemAttribute);
            MemAttributeValue.text = charData.MemAttributeValue.ToString();

            // Hides any tooltip box left from an earlier visit; the tooltip itself is not closed
            // here.
            MemTipbox.gameObject.SetActive(false);
        }

        private string GetJobName(int jobcode_)
        {
            string strJobName = string.Empty;
            // Codes 2, 3 and 4 each have their own text; every other code falls to the default
            // text.
            switch (jobcode_)
            {
                case 2:
                    strJobName = COtherGameTextXml.GetInstance.GetGameTextData(1803);
                    break;
                case 3:
                    strJobName = COtherGameTextXml.GetInstance.GetGameTextData(1804);
                    break;
                case 4:
                    strJobName = COtherGameTextXml.GetInstance.GetGameTextData(1805);
                    break;
                default:
                    strJobName = COtherGameTextXml.GetInstance.GetGameTextData(1666);
                    break;
            }
            return strJobName;
        }

        #region 스킬 버튼
        private void ActiveSkillChangeBtn(GameObject ptr_, object obj_)
        {
            // This popup's slots and checkmarks redraw only when SetData runs again.
            CGUIInventoryMngr.GetInstance.SkillPopUpOpen();
        }

        private void PassiveSkillChangeBtn(GameObject ptr_, object obj_)
        {
            CGUIInventoryMngr.GetInstance.PassiveSkillPopUpOpen();
        }
        #endregion

        #region 스킬 툴팁
        private void ActiveSkillManualBtn(GameObject ptr_, object obj_)
        {
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");

			// The sound has already played before this check, so a slot without a skill still
			// makes the sound but opens nothing.
			CSkillData skillData = (CSkillData)obj_;

			if (skillData == null)
			{
				return;
			}

			// Used only when the slot name matches none of Skill_0 to Skill_3. Named slots place
			// the tooltip at y -100, with x stepping from -30 to 226.
			Vector3 pos = new Vector3(252f, 50f, -435f);
			
			switch (ptr_.name)
			{
			case "Skill_0":
				{
					pos = new Vector3(-30f, -100f, 0f);
				}
				break;
			case "Skill_1":
				{
					pos = new Vector3(56f, -100f, 0f);
				}
				break;
			case "Skill_2":
				{
					pos = new Vector3(139f, -100f, 0f);
				}
				break;
			case "Skill_3":
				{
					pos = new Vector3(226f, -100f, 0f);
				}
				break;
			}

			// Any open tooltip is closed first, so only one shows at a time.
			if (CToolTipManager.GetInstance.MemTooltipOn)
			{
				CToolTipManager.GetInstance.Close();
			}
			
			// The description is built for the player's current MemLevel.
			CToolTipManager.GetInstance.Open(pos, skillData.MemSkillName.ToString(),
			                                 skillData.GetSkillAccount(CPlayerManager.GetInstance.MyPlayerData.MemLevel));

			MemTipbox.gameObject.SetActive(true);
        }

        private void PassiveSkillManualBtn(GameObject ptr_, object obj_)
        {
			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");

			CPassiveSkill skillData = (CPassiveSkill)obj_;
			
			if (skillData == null)
			{
				return;
			}

			// Passive tooltips sit lower, at y -192, with the same x positions as the active row;
			// an unmatched name leaves the origin.
			Vector3 pos = new Vector3(0f, 0f, 0f);;
			
			switch (ptr_.name)
			{
			case "Skill_0":
				{
					pos = new Vector3(-30f, -192f, 0f);
				}
				break;
			case "Skill_1":
				{
					pos = new Vector3(56f, -192f, 0f);
				}
				break;
			case "Skill_2":
				{
					pos = new Vector3(139f, -192f, 0f);
				}
				break;
			case "Skill_3":
				{
					pos = new Vector3(226f, -192f, 0f);
				}
				break;
			}
			
			if (CToolTipManager.GetInstance.MemTooltipOn)
			{
				CToolTipManager.GetInstance.Close();
			}
			
			CToolTipManager.GetInstance.Open(pos, skillData.MemName.ToString(), skillData.MemPassiveText.ToString());
			
			MemTipbox.gameObject.SetActive(true);
        }
        #endregion

        private void ToolTipCloseBtn(GameObject ptr_, object obj_)
        {
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0008");

            // Init wires only MemTipbox to this handler, so the box branch is the one taken from
            // there; any other caller name just closes the tooltip.
            switch (ptr_.name)
            {
                // 툴팁 창
                case "box":
                    {
                        CToolTipManager.GetInstance.Close();
                        MemTipbox.gameObject.SetActive(false);
                    }
                    break;
                default:
                    {
                        CToolTipManager.GetInstance.Close();
                    }
                    break;
            }
        }

        private string GetGroup(int group_)
        {
            string strGroup = string.Empty;

            // Groups 1 to 4 map to their texts; any other value returns an empty string and leaves
            // the attribute label blank.
            switch (group_)
            {
                case 1:
                    strGroup = COtherGameTextXml.GetInstance.GetGameTextData(1798);
                    break;
                case 2:
                    strGroup = COtherGameTextXml.GetInstance.GetGameTextData(1799);
                    break;
                case 3:
                    strGroup = COtherGameTextXml.GetInstance.GetGameTextData(1800);
                    break;
                case 4:
                    strGroup = COtherGameTextXml.GetInstance.GetGameTextData(2098);
                    break;
            }

            return strGroup;
        }
    }
}
