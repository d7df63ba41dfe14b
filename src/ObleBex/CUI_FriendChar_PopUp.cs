/*
 * Shows a popup with a friend's character: level, portrait, job, HP, attack, defense, attack
 * speed, attribute, and four active plus four passive skill icons with tooltips. Init caches the
 * child widgets by path and wires the click handlers, so it must run before anything else. Open
 * then fetches the friend inventory window and calls SetData. SetData reads the viewed friend's
 * name and job from the messenger manager, fills the labels, and stores each skill's data as the
 * click parameter of its icon. The skill click handlers read that parameter back to open a tooltip
 * and show the box widget, and clicking the box closes the tooltip again.
 */
using System;
using UnityEngine;
using ObleBex;

namespace ObleBex
{
    public class CUI_FriendChar_PopUp
    {
        /// <summary>
        /// Root window passed to Init; SetData shows it and Close hides it.
        /// </summary>
        private GameObject MemWin;
        private UILabel MemLevel;
        private UITexture MemTexture;

        private UILabel MemHpValue;
        private UILabel MemAtkValue;
        private UILabel MemDefValue;
        private UILabel MemAtkSpeedValue;
        /// <summary>
        /// Caption label of the attribute row. Unlike the other captions, SetData fills it for each
        /// friend from GetGroup.
        /// </summary>
        private UILabel MemAttribut;
        private UILabel MemAttributeValue;

        private UILabel MemJobValue;

        /// <summary>
        /// Clickable box shown while a skill tooltip is open; clicking it closes the tooltip
        /// through ToolTipCloseBtn.
        /// </summary>
        private UISprite MemTipbox;

        /// <summary>
        /// Four icon slots per row. SetData indexes them by skill list position, so a character's
        /// active and passive lists must each hold at most four entries.
        /// </summary>
        private UITexture[] MemActiveSkillTexture = new UITexture[4];
        private UILabel[] MemActiveSkillChecktext = new UILabel[4];
        private UISprite[] MemActiveSkillCheckbox = new UISprite[4];

        private UITexture[] MemPassiveSkillTexture = new UITexture[4];
        private UILabel[] MemPassiveSkillChecktext = new UILabel[4];
        private UISprite[] MemPassiveSkillCheckbox = new UISprite[4];

        /// <summary>
        /// Assigned in Open. SetData reads its equipped items, so it must be set before SetData
        /// runs.
        /// </summary>
        private CUI_FriendInventory MemFriendInventory;

        /// <summary>
        /// Each path must exist under obj_, or the GetComponent call that follows it has no object
        /// to run on.
        /// </summary>
        public void Init(GameObject obj_)
        {
            MemWin = obj_;

            MemLevel        = obj_.transform.FindChild("Info1/level").GetComponent<UILabel>();
            MemTexture      = obj_.transform.FindChild("Info1/tex_Char").GetComponent<UITexture>();
            MemHpValue      = obj_.transform.FindChild("Info2/Hp/Value").GetComponent<UILabel>();
            MemAtkValue     = obj_.transform.FindChild("Info2/Attack/Value").GetComponent<UILabel>();
            MemDefValue     = obj_.transform.FindChild("Info2/Defend/Value").GetComponent<UILabel>();
            MemAtkSpeedValue = obj_.transform.FindChild("Info2/AtkSpeed/Value").GetComponent<UILabel>();
            MemAttributeValue = obj_.transform.FindChild("Info2/Attribute/Value").GetComponent<UILabel>();

            MemJobValue     = obj_.transform.FindChild("Info2/Job/Value").GetComponent<UILabel>();
            
            // Fixed captions come from the text table by id; the attribute caption is left for
            // SetData.
            obj_.transform.FindChild("Info2/Hp").GetComponent<UILabel>().text        = COtherGameTextXml.GetInstance.GetGameTextData(1810);
            obj_.transform.FindChild("Info2/Attack").GetComponent<UILabel>().text    = COtherGameTextXml.GetInstance.GetGameTextData(1807);
            obj_.transform.FindChild("Info2/Defend").GetComponent<UILabel>().text    = COtherGameTextXml.GetInstance.GetGameTextData(1808);
            obj_.transform.FindChild("Info2/AtkSpeed").GetComponent<UILabel>().text  = COtherGameTextXml.GetInstance.GetGameTextData(1806);
            MemAttribut = obj_.transform.FindChild("Info2/Attribute").GetComponent<UILabel>();
            obj_.transform.FindChild("Info2/Job").GetComponent<UILabel>().text       = COtherGameTextXml.GetInstance.GetGameTextData(1811);
            
            MemTipbox       = obj_.transform.FindChild("box").GetComponent<UISprite>();
            UIEventListener.Get(MemTipbox.gameObject).onClick = ToolTipCloseBtn;

            obj_.transform.FindChild("SkillOne/Title").GetComponent<UILabel>().text  = COtherGameTextXml.GetInstance.GetGameTextData(1812);
            obj_.transform.FindChild("SkillTwo/Title").GetComponent<UILabel>().text  = COtherGameTextXml.GetInstance.GetGameTextData(1813);

            // The child names Skill_0 to Skill_3 are also what the click handlers switch on to
            // place the tooltip.
            for (int i = 0; i < 4; ++i)
            {
                MemActiveSkillTexture[i] = obj_.transform.FindChild("SkillOne/Skill_" + i).GetComponent<UITexture>();

                MemActiveSkillChecktext[i] = MemActiveSkillTexture[i].transform.FindChild("checktext").GetComponent<UILabel>();
                MemActiveSkillCheckbox[i] = MemActiveSkillTexture[i].transform.FindChild("checkbox").GetComponent<UISprite>();

                UIEventListener.Get(MemActiveSkillTexture[i].gameObject).onClick = ActiveSkillManualBtn;
                
                MemPassiveSkillTexture[i] = obj_.transform.FindChild("SkillTwo/Skill_" + i).GetComponent<UITexture>();

                MemPassiveSkillChecktext[i] = MemPassiveSkillTexture[i].transform.FindChild("checktext").GetComponent<UILabel>();
                MemPassiveSkillCheckbox[i] = MemPassiveSkillTexture[i].transform.FindChild("checkbox").GetComponent<UISprite>();

                UIEventListener.Get(MemPassiveSkillTexture[i].gameObject).onClick = PassiveSkillManualBtn;
            }
        }

        public void SetData()
        {
            MemWin.SetActive(true);

            // The friend record is looked up by the name the messenger manager holds, and the
            // character template by its job value, so both must be set before opening.
            CFriendData friend_      = CMyFriendDataBase.GetInstance.GetMyFriendsData()[CMessengerManager.GetInstance.MemViewFriendInfoName];
            
            CCharacterData char_data = COtherXMLParser.GetInstance.GetCharacterData(CMessengerManager.GetInstance.MemViewFriendJob);

            MemTexture.sellectTextureNum            = char_data.MemSmallUINumber;
            MemLevel.text = "Lv." + friend_.level_.ToString();
            MemJobValue.text                        = GetJobName(char_data.MemCharacterCode);

            for (int i = 0; i < char_data.MemSkillList.Count; i++)
            {
                CSkillData skill_ = COtherXMLParser.GetInstance.GetSkillData(char_data.MemSkillList[i]);
                MemActiveSkillTexture[i].sellectTextureNum              = skill_.MemImageNum;

                // The skill data becomes the click parameter, which ActiveSkillManualBtn casts
                // back to CSkillData.
                UIEventListener.Get(MemActiveSkillTexture[i].gameObject).parameter = skill_;
            }

            for (int i = 0; i < char_data.MemPassiveList.Count; i++)
            {
                CPassiveSkill skill_ = COtherXMLParser.GetInstance.GetPassiveSkill(char_data.MemPassiveList[i]);
                MemPassiveSkillTexture[i].sellectTextureNum             = skill_.MemImageNum;

                UIEventListener.Get(MemPassiveSkillTexture[i].gameObject).parameter = skill_;
            }

            // Equip slots 0 and 1 of the friend inventory's center panel; either may be null.
            COwnItem weapon_       = MemFriendInventory.MemCenter.GetEquipItemRender(0);
            COwnItem armor_        = MemFriendInventory.MemCenter.GetEquipItemRender(1);

            // Stats grow linearly from level 1. For example, a base of 100 HP with 10 per level
            // gives 100 + 10 * 4 = 140 at level 5.
            int hp_          = char_data.MemHP + char_data.MemLevelHp * (friend_.level_ - 1);
            int atk_         = char_data.MemAttack + char_data.MemLevelAttack * (friend_.level_ - 1);
            int def_         = char_data.MemDefense + char_data.MemLevelDefense * (friend_.level_ - 1);
            
            float atkSpeed_  = char_data.MemPuIncreaseAct;
            float atkSpeed1_ = 0f, atkSpeed2_ = 0f;
            
            // An item with durability 0 adds nothing, including its attack speed option.
            if (weapon_ != null && 0 < weapon_.MemDurability)
            {
                CEquipItem data_ = weapon_.MemBaseItem as CEquipItem;

                hp_      += (CInventoryManager.GetInstance.OptionHpData(weapon_) + data_.MemEquipStats.MemHp);
                // Attack adds the option bonus, the item's base attack, the enchant slot count
                // times the per-enchant attack, and a plus bonus.
                atk_     += (CInventoryManager.GetInstance.OptionAttackData(weapon_) + (int)data_.MemEquipStats.MemAttack) + (int)weapon_.MemEnchantSlot * (int)data_.MemEquipStats.MemEnchantAttack + data_.MemEquipStats.MemPlusAttack;
                def_     += (CInventoryManager.GetInstance.OptionDefaultData(weapon_) + (int)data_.MemEquipStats.MemDefence) + (int)weapon_.MemEnchantSlot * (int)data_.MemEquipStats.MemEnchanDefence + (int)data_.MemEquipStats.MemPlusDefence;
                // Each slot's term already includes the base speed plus that item's option, so the
                // base is counted once per usable item.
                atkSpeed1_  = atkSpeed_ + CInventoryManager.GetInstance.OptionAtSpeedData(weapon_);
            }

            if (armor_ != null && 0 < armor_.MemDurability)
            {
                CEquipItem data_ = armor_.MemBaseItem as CEquipItem;

                hp_      += (CInventoryManager.GetInstance.OptionHpData(armor_) + data_.MemEquipStats.MemHp);
                atk_     += (CInventoryManager.GetInstance.OptionAttackData(armor_) + data_.MemEquipStats.MemAttack) + (int)armor_.MemEnchantSlot * (int)data_.MemEquipStats.MemEnchantAttack + data_.MemEquipStats.MemPlusAttack;
                def_     += (CInventoryManager.GetInstance.OptionDefaultData(armor_) + (int)data_.MemEquipStats.MemDefence) + (int)armor_.MemEnchantSlot * (int)data_.MemEquipStats.MemEnchanDefence + (int)data_.MemEquipStats.MemPlusDefence;
                atkSpeed2_  = atkSpeed_ + CInventoryManager.GetInstance.OptionAtSpeedData(armor_);
            }

            // Reduces the base by a percentage equal to the summed terms. With a base of 2.0 and
            // only a weapon with option 10, the result is 2 - 2 * 12 * 0.01 = 1.76, shown as 1.8
            // by N1. With no usable item, the base is shown unchanged.
            if (atkSpeed1_ != 0 || atkSpeed2_ != 0)
                atkSpeed_ = atkSpeed_ - (atkSpeed_ * (atkSpeed2_ + atkSpeed1_) * 0.01f);

            // N0 formats with group separators and no decimals, according to the current culture.
            MemHpValue.text     = hp_.ToString("N0");
            MemAtkValue.text    = atk_.ToString("N0");
            MemDefValue.text    = def_.ToString("N0");

            MemAtkSpeedValue.text = atkSpeed_.ToString("N1");

            MemAttribut.text = GetGroup((int)char_data.MemAttribute);
            MemAttributeValue.text = char_data.MemAttributeValue.ToString();

            // Hides the tip box on every refresh; opening a skill tooltip later shows it again.
            MemTipbox.gameObject.SetActive(false);
        }

        /// <summary>
        /// Maps attribute values 1 to 4 to text entries; any other value yields an empty caption.
        /// </summary>
        string GetGroup(int group_)
        {
            string group = string.Empty;
            switch (group_)
            {
                case 1:
                    group = COtherGameTextXml.GetInstance.GetGameTextData(1798);
                    break;
                case 2:
                    group = COtherGameTextXml.GetInstance.GetGameTextData(1799);
                    break;
                case 3:
                    group = COtherGameTextXml.GetInstance.GetGameTextData(1800);
                    break;
                case 4:
                    group = COtherGameTextXml.GetInstance.GetGameTextData(2098);
                    break;
            }
            return group;
        }

        /// <summary>
        /// Job codes 2 to 4 have their own text; every other code, including 1, falls back to a
        /// single default entry.
        /// </summary>
        string GetJobName(int jobcode_)
        {
            string job = string.Empty;
            switch (jobcode_)
            {
                case 2:
                    job = COtherGameTextXml.GetInstance.GetGameTextData(1803);
                    break;
                case 3:
                    job = COtherGameTextXml.GetInstance.GetGameTextData(1804);
                    break;
                case 4:
                    job = COtherGameTextXml.GetInstance.GetGameTextData(1805);
                    break;
                default:
                    job = COtherGameTextXml.GetInstance.GetGameTextData(1666);
                    break;
            }
            return job;
        }
        
        void ActiveSkillChangeBtn(GameObject ptr_, System.Object obj_)
        {
            CGUIInventoryMngr.GetInstance.SkillPopUpOpen();
        }

        void PassiveSkillChangeBtn(GameObject ptr_, System.Object obj_)
        {
            CGUIInventoryMngr.GetInstance.PassiveSkillPopUpOpen();
        }

        /// <summary>
        /// Handler for active skill icons. obj_ is the CSkillData that SetData stored; if it is
        /// null, the method returns right after the sound.
        /// </summary>
        void ActiveSkillManualBtn(GameObject ptr_, System.Object obj_)
        {
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");

            CSkillData skill_ = (CSkillData)obj_;

            if (skill_ == null)
                return;

            // Fallback position, used when the icon's name is not Skill_0 to Skill_3. The named
            // slots sit on the row at y -100.
            Vector3 pos_ = new Vector3(252f, 50f, -435f);

            switch (ptr_.name)
            {
                case "Skill_0":
                    pos_ = new Vector3(-30f, -100f, 0f);
                    break;

                case "Skill_1":
                    pos_ = new Vector3(56f, -100f, 0f);
                    break;

                case "Skill_2":
                    pos_ = new Vector3(139f, -100f, 0f);
                    break;

                case "Skill_3":
                    pos_ = new Vector3(226f, -100f, 0f);
                    break;
            }

            // Any open tooltip is closed first, so only one shows at a time.
            if (CToolTipManager.GetInstance.MemTooltipOn == true)
                CToolTipManager.GetInstance.Close();

            // The description is built for the viewed friend's level, which is looked up again by
            // name here.
            CToolTipManager.GetInstance.Open(pos_, skill_.MemSkillName.ToString(), skill_.GetSkillAccount(
                CMyFriendDataBase.GetInstance.GetMyFriendsData()[CMessengerManager.GetInstance.MemViewFriendInfoName].level_));
            MemTipbox.gameObject.SetActive(true);
        }

        void PassiveSkillManualBtn(GameObject ptr_, System.Object obj_)
        {
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");

            CPassiveSkill skill_ = (CPassiveSkill)obj_;

            if (skill_ == null)
                return;

            // Passive tooltips sit lower, at y -192, with the same x offsets as the active row; an
            // unmatched name uses the origin.
            Vector3 pos_ = new Vector3(0f, 0f, 0f);

            switch (ptr_.name)
            {
                case "Skill_0":
                    pos_ = new Vector3(-30f, -192f, 0f);
                    break;

                case "Skill_1":
                    pos_ = new Vector3(56f, -192f, 0f);
                    break;

                case "Skill_2":
                    pos_ = new Vector3(139f, -192f, 0f);
                    break;

                case "Skill_3":
                    pos_ = new Vector3(226f, -192f, 0f);
                    break;
            }

            if (CToolTipManager.GetInstance.MemTooltipOn == true)
                CToolTipManager.GetInstance.Close();

            // The passive text takes no level argument, unlike the active skill description.
            CToolTipManager.GetInstance.Open(pos_, skill_.MemName.ToString(), skill_.MemPassiveText.ToString());
            MemTipbox.gameObject.SetActive(true);
        }

        void ToolTipCloseBtn(GameObject ptr_, System.Object obj_)
        {
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0008");

            // Only a click from the box also hides the box; any other sender just closes the
            // tooltip.
            switch (ptr_.name)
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
        /// Entry point after Init. The friend inventory window is fetched from the GUI list on each
        /// call, then SetData refreshes everything.
        /// </summary>
        public void Open()
        {
            MemFriendInventory = CNGUIMngr.GetInstance.MemGUIList["FriendInventoryWin"] as CUI_FriendInventory;
            SetData();
        }

        public void Close()
        {
            MemWin.SetActive(false);
        }

        /// <summary>
        /// Same effect as the box click, closing the tooltip and hiding the box, but without
        /// playing a sound.
        /// </summary>
        public void ToolTipClose()
        {
            CToolTipManager.GetInstance.Close();
            MemTipbox.gameObject.SetActive(false);
        }
    }
}
