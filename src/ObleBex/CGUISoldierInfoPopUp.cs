/*
 * Shows a pop-up that presents either a mercenary's stats, skills and rotatable 3D model, or an
 * item reward, inside one window with two sub-windows. Init resolves every label, texture and
 * button by hierarchy path and wires the click, press and drag handlers, so it must run before any
 * Insert or Open call. InsertSoldierData or InsertItemData fills the widgets and sets
 * MemOpenState, which Open and Close then read to choose which sub-window to show and what to
 * undo. For a soldier, Update polls the character loader each frame until the model is ready, then
 * SetModelData places it, and Close destroys it and clears the mercenary assets. Press and drag
 * events on the rotation area turn the loaded model about its vertical axis.
 */
using System;
using UnityEngine;

namespace ObleBex
{
    /// <summary>
    /// Popup window whose two modes share one window object; the mode is chosen by the last Insert
    /// call, not by Open.
    /// </summary>
    public class CGUISoldierInfoPopUp : INGUIWin
    {
        /// <summary>
        /// Rotation direction values; nothing in this class reads them.
        /// </summary>
        public enum eModelRot
        {
            NONE,
            LEFT,
            RIGHT,
        }

        /// <summary>
        /// Drag phases passed to DelegateCharModelRotState: OnePonit records the start x, TwoPonit
        /// rotates by the change in x, EndPonit ends the gesture.
        /// </summary>
        public enum eModelRotStart
        {
            OnePonit,
            TwoPonit,
            EndPonit,
        }

        /// <summary>
        /// Degrees of yaw per pixel of horizontal drag per second; it is multiplied by
        /// Time.deltaTime, so the turn per event depends on frame time.
        /// </summary>
        private const float ModelRotSpeed = 6f;

        /// <summary>
        /// Which sub-window Open shows and what Close undoes; starts at SoldierInfo.
        /// </summary>
        private enum OpenState
        {
            SoldierInfo = 1,
            ItemInfo,
        }

        /// <summary>
        /// Header widgets of the soldier window; Level30 is a marker object toggled from the
        /// collection data.
        /// </summary>
        private struct SoldierInfo1
        {
            public UILabel Enchant;
            public UILabel Level;
            public UITexture Img;
            public GameObject Level30;
        }

        /// <summary>
        /// Stat value labels; Group is the attribute title label, which is filled per soldier
        /// rather than once in Init.
        /// </summary>
        private struct SoldierInfo2
        {
            public UILabel AtkSpd;
            public UILabel Attack;
            public UILabel Defence;
            public UILabel Group;
            public UILabel GroupValue;
            public UILabel Hp;
            public UILabel Job;
        }

        /// <summary>
        /// Skill icon slots; each array is sized to two in Init, and InsertSoldierData fills at
        /// most two of each.
        /// </summary>
        private struct SoldierSkill
        {
            public UITexture[] Passive;
            public UITexture[] Active;
        }

        /// <summary>
        /// The soldier currently shown; Code drives both stat lookup and the model load in Update.
        /// </summary>
        private struct SoldierData
        {
            public int Code;
            public int Enchant;
            public int Level;
            public string Name;
        }

        /// <summary>
        /// Widgets of the item reward window.
        /// </summary>
        private struct ItemInfo
        { 
            public UIButton Btn; 
            public UILabel  ItemName;
            public UILabel	Attack;
            public UILabel	AttackValue;
            public UILabel	Job;
            public UILabel	JobValue;
            public UITexture Img;
        }

        /// <summary>
        /// Set by InsertSoldierData or InsertItemData and read by Open and Close, so Insert must be
        /// called before Open for the right sub-window to appear.
        /// </summary>
        OpenState MemOpenState = OpenState.SoldierInfo;

        SoldierInfo1 MemInfo1;
        SoldierInfo2 MemInfo2;
        SoldierSkill MemSkill;
        SoldierData MemSoldierData;

        ItemInfo MemItemInfo;

        GameObject MemSoldierWindow = null;
        GameObject MemItemWindow = null;

        UISprite MemTipbox = null;

        UIImagesIcon MemMarkIcon = null;

        /// <summary>
        /// True from InsertSoldierData until Update finishes loading the model or Close cancels it;
        /// while true, Update keeps polling the loader.
        /// </summary>
        bool ModelLoadRequest = false;

        UISprite MemRank = null;

        UILabel MemModelName = null;
        UILabel MemModelInfo = null;

        GameObject MemModelPosition = null;
        GameObject MemModelRotation = null;
        GameObject MemModel = null;
        GameObject MemModelShd = null;

        /// <summary>
        /// Last horizontal pointer position seen during a rotation drag; each drag step rotates by
        /// the difference from it and then moves it forward.
        /// </summary>
        float startposition_1 = 0.0f;
        float startposition_2 = 0.0f;

        // 레졸루션 사이즈조절
        UISprite[] MemReolution = new UISprite[2];
 
        //--- public 함수----------------------------------------------------------
        public override bool BeforeLoading()
        {
            // No pre-load work is needed before this window is created.
            return true;
        }

        GameObject MemFrontBox = null;

        /// <summary>
        /// True until the loading indicator has been opened for the current load, so Update opens
        /// it once and Close knows whether it has to close it.
        /// </summary>
        bool Onesign = true;

        /// <summary>
        /// Caches all widget references by fixed child paths and sets the static title texts; a
        /// renamed child in the prefab makes FindChild return null and the following GetComponent
        /// call throws.
        /// </summary>
        public override void Init()
        {
            base.Init();

            GameObject go_ = GameObject.Find("Camera_2");

            MemReolution[1] = MemWin.transform.FindChild("SoldierCollection_Lobby/BackGround/BGTop").GetComponent<UISprite>();

            //---- 병사 창-----------
            MemInfo1 = new SoldierInfo1();
            MemInfo2 = new SoldierInfo2();

            MemSoldierData = new SoldierData();
            MemSkill = new SoldierSkill();

            MemSkill.Active = new UITexture[2];
            MemSkill.Passive = new UITexture[2];

            Transform parents_ = MemWin.transform;

            // 병사창
            MemSoldierWindow = parents_.FindChild("SoldierCollection_Lobby").gameObject;
            //장비창
            MemItemWindow = parents_.FindChild("Type_2").gameObject;

            MemItemInfo.Btn         = parents_.FindChild("Type_2/btn_ok").GetComponent<UIButton>() ;
            MemItemInfo.ItemName    = parents_.FindChild("Type_2/ItemName").GetComponent<UILabel>();
            MemItemInfo.Attack      = parents_.FindChild("Type_2/Info/Attack").GetComponent<UILabel>();
            MemItemInfo.AttackValue = parents_.FindChild("Type_2/Info/Attack/Value").GetComponent<UILabel>();
            MemItemInfo.Job         = parents_.FindChild("Type_2/Info/Job").GetComponent<UILabel>();
            // The job title is also set here for the item window; its value label is filled per
            // item.
            MemItemInfo.Job.text    = COtherGameTextXml.GetInstance.GetGameTextData(1811);     // 직업;
            MemItemInfo.JobValue    = parents_.FindChild("Type_2/Info/Job/Value").GetComponent<UILabel>();
            MemItemInfo.Img         = parents_.FindChild("Type_2/Slot/tex_Item").GetComponent<UITexture>();

            // Plain assignment replaces any earlier click handler, so the confirm button only
            // closes the window.
            UIEventListener.Get(MemItemInfo.Btn.gameObject).onClick = DelegateClose;

            parents_.FindChild("Type_2/name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1814); // 획득 아이템
            MemItemInfo.Btn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1815); //확인


            //내캐릭터 회전
            MemModelPosition                        = parents_.FindChild("SoldierCollection_Lobby/ModelPosition").gameObject;
            MemModelRotation                        = parents_.FindChild("SoldierCollection_Lobby/ModelRotation").gameObject;
            // Handlers are added with += on the rotation area; press records the start point and
            // drag applies the turn.
            UIEventListener.Get(MemModelRotation.gameObject).onPress    += DelegateMyCharModelRotPress;
            UIEventListener.Get(MemModelRotation.gameObject).onDrag     += DelegateMyCharModelRotDrag;
            MemModelShd                             = parents_.FindChild("SoldierCollection_Lobby/shd").gameObject;

            MemTipbox = parents_.FindChild("SoldierCollection_Lobby/box").GetComponent<UISprite>();
            
            // A click on the tip box closes the skill tooltip and hides the box.
            UIEventListener.Get(MemTipbox.gameObject).onClick       = DelegateToolTipClose;

            // 기본적인 이미지들.
            MemModelName    = parents_.FindChild("SoldierCollection_Lobby/Collection_Info/Name").GetComponent<UILabel>();        //이름
            MemModelInfo    = parents_.FindChild("SoldierCollection_Lobby/Collection_Info/Account").GetComponent<UILabel>();    //계급, 컨셉
            MemRank         = parents_.FindChild("SoldierCollection_Lobby/Collection_Info/rank").GetComponent<UISprite>();      //군병 등급
            MemMarkIcon     = parents_.FindChild("SoldierCollection_Lobby/Mark_Icon").GetComponent<UIImagesIcon>();             //속성 아이콘
            
            //--- 정보창 1
            MemInfo1.Enchant    = parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Info1/enchant").GetComponent<UILabel>(); //강화
            MemInfo1.Level      = parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Info1/level").GetComponent<UILabel>();    //레벨
            MemInfo1.Img        = parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Info1/tex_Char").GetComponent<UITexture>();   //캐릭터  

            //--- 정보창 2
            MemInfo2.AtkSpd     = parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Info2/AtkSpeed/HpValue").GetComponent<UILabel>();     //공격속도
            MemInfo2.Attack     = parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Info2/Attack/HpValue").GetComponent<UILabel>();      //공격력
            MemInfo2.Defence    = parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Info2/defend/HpValue").GetComponent<UILabel>();       //방어력
            MemInfo2.GroupValue = parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Info2/Group/Value").GetComponent<UILabel>();             //속성값
            MemInfo2.Hp         = parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Info2/Hp/HpValue").GetComponent<UILabel>();           //체력
            MemInfo2.Job        = parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Info2/Job/HpValue").GetComponent<UILabel>();          //직업
            
            // 타이틀
            parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Info2/AtkSpeed/").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1806);  //공격속도
            parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Info2/Attack/").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1807);    //공격력
            parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Info2/defend/").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1808);     //방어력
            // The attribute title label is kept instead of set here, because its text depends on
            // the soldier's attribute.
            MemInfo2.Group =    parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Info2/Group/").GetComponent<UILabel>();    // 속성
            parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Info2/Hp/").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1810);  //체력
            parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Info2/Job/").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1811);     //직업

            //--- 스킬관련
            MemSkill.Active[0]  = parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/SkillOne/Skill_0").GetComponent<UITexture>();    //액티브 스킬
            MemSkill.Active[1]  = parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/SkillOne/Skill_1").GetComponent<UITexture>();

            // Both active slots share one handler; the handler tells them apart by the object name
            // and reads the skill from the listener parameter set in InsertSoldierData.
            UIEventListener.Get(MemSkill.Active[0].gameObject).onClick  = DelegateSkillToolTip;
            UIEventListener.Get(MemSkill.Active[1].gameObject).onClick  = DelegateSkillToolTip;

            MemSkill.Passive[0] = parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/SkillTwo/Skill_0").GetComponent<UITexture>();      //패시브 스킬
            MemSkill.Passive[1] = parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/SkillTwo/Skill_1").GetComponent<UITexture>();

            // Passive slots use their own handler because their parameter is a passive skill
            // object and their tooltip sits lower on screen.
            UIEventListener.Get(MemSkill.Passive[0].gameObject).onClick = DelegatePassiveSkillToolTip;
            UIEventListener.Get(MemSkill.Passive[1].gameObject).onClick = DelegatePassiveSkillToolTip;

            parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/SkillOne/Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1812);   //고급기술
            parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/SkillTwo/Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1813);   //특수기술

            //- 레벨30 표시 이미지
            MemInfo1.Level30 = parents_.FindChild("SoldierCollection_Lobby/Soldier_Info/Lv30").gameObject;
        }

        /// <summary>
        /// Registers Close with the GUI manager under this window's name, so the manager can close
        /// it; Close removes the entry again.
        /// </summary>
        public override void Open()
        {
            base.Open();
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);

            switch (MemOpenState)
            {
                case OpenState.SoldierInfo :
                    // For soldier mode, scrolling of the collection window behind is turned off
                    // while the pop-up is shown, and Close turns it back on.
                    CGUICollection Temp = CNGUIMngr.GetInstance.GetClassAtOpen<CGUICollection>("SoldierCollectionWin2");
                    if(null != Temp)
                    {
                        Temp.SetActiveScroll(false);
                    }
                    (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).OpenPanel(COtherGameTextXml.GetInstance.GetGameTextData(1492), DelegateClose, 91);      //용병
                    MemSoldierWindow.SetActive(true);
                    MemItemWindow.SetActive(false);
                    // Resets the once-only flag so the next unfinished load frame opens the
                    // loading indicator again.
                    Onesign = true;

                    break;

                // Item mode only swaps the visible sub-window; no scroll, panel or model state is
                // touched, and Close has no item case.
                case OpenState.ItemInfo :
                    MemItemWindow.SetActive(true);
                    MemSoldierWindow.SetActive(false);
                    break ;
            }
        }

        /// <summary>
        /// The close delegate is removed before base.Close, then soldier mode undoes in reverse
        /// what Open and the model load set up.
        /// </summary>
        public override void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            base.Close();
            switch (MemOpenState)
            {
                case OpenState.SoldierInfo :
                    CGUICollection Temp = CNGUIMngr.GetInstance.GetClassAtOpen<CGUICollection>("SoldierCollectionWin2");
                    if(null != Temp)
                    {
                        Temp.SetActiveScroll(true); 
                    }
                    (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClosePanel();
                    // Hides the tip box and closes any open skill tooltip so neither stays on
                    // screen after the window goes away.
                    MemTipbox.gameObject.SetActive(false);
                    CToolTipManager.GetInstance.Close();
                    ModelRelese();
                    // If the pop-up is closed while the model is still loading, the request is
                    // cancelled so Update stops polling; the loading indicator is closed only when
                    // Onesign shows it was opened.
                    if (ModelLoadRequest)
                    {
                        ModelLoadRequest = false;
                        if (!Onesign)
                        {
                            CNGUIMngr.GetInstance.CloseSmallLoad();
                        }
                    }
                    break; 
            }
        }

        /// <summary>
        /// Polls the character loader each frame while a model load is pending; it does nothing in
        /// item mode or after the model is placed.
        /// </summary>
        public override void Update()
        {
            if (ModelLoadRequest)
            {
                // Returns load progress, where a value of 1.0 or more means the model for this
                // code can be fetched.
                float loadpersent_ = CLoadCharacterManager.GetInstace.AnotherCharacterLoad(MemSoldierData.Code, eWorldType.TOWN);

                if (loadpersent_ >= 1.0f)
                {
                    // Cleared before fetching so the next frame does not fetch and place the model
                    // a second time.
                    ModelLoadRequest = false;

                    MemModel = CLoadCharacterManager.GetInstace.GetAnotherCharacter(
                                                                MemSoldierData.Code,
                                                                eWorldType.TOWN);
                    
                    // SetModelData needs MemModel to be set, which is why it follows the fetch.
                    SetModelData();
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                }
                else
                {
                    // On the first unfinished frame the small loading indicator opens; Onesign
                    // then stays false so it is not opened again every frame.
                    if (Onesign)
                    {
                        CNGUIMngr.GetInstance.OpenSmallLoad();
                        Onesign = false;
                    }
                }
            }
        }

        /// <summary>
        /// Destroys the placed model, if there is one, and asks the loader to clear its mercenary
        /// assets; it runs on every soldier-mode Close, even when no model was loaded.
        /// </summary>
        void ModelRelese()
        {
            if (null != MemModel)
            {
                GameObject.Destroy(MemModel);
            }

            MemModel = null;

            CLoadCharacterManager.GetInstace.MercenaryAssetClear();
        }

        /// <summary>
        /// Parents the loaded model under the model anchor and sizes and places it from the
        /// mercenary table; MemModel must be non-null, so it is only called after a finished load.
        /// </summary>
        public void SetModelData()
        {
            CMercenaryBase Temp = COtherXMLParser.GetInstance.GetMercenaryData(MemSoldierData.Code);
            MemModel.transform.parent = MemModelPosition.transform;
            // World rotation of 180 degrees about y, with a slight tilt on x, so the model faces
            // the camera side before any drag rotation.
            MemModel.transform.eulerAngles = new Vector3(0.5f, 180f, 0);
            // Uniform scale from the table's town scale; for example a town scale of 1.2 gives
            // (1.2, 1.2, 1.2), which the anchor's 250 scale then multiplies further.
            MemModel.transform.localScale = new Vector3(
                                                        Temp.MemTownScale * 1f,
                                                        Temp.MemTownScale * 1f,
                                                        Temp.MemTownScale * 1f);

            // Raises the model by the table's inventory height, in the anchor's local units.
            MemModel.transform.localPosition = new Vector3(0, Temp.MemInvenHeight, 0);
            MemModelPosition.transform.localScale = new Vector3(250, 250, 250);

            // Shadow size follows the scale type: 1, 2 and 3 give scales 1, 1.5 and 2; any other
            // value leaves the shadow at its previous scale.
            switch (Temp.MemScaleType)
            {
                case 1:
                    MemModelShd.transform.localScale = new Vector3(1f, 1f, 1f);
                    break;

                case 2:
                    MemModelShd.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    break;

                case 3:
                    MemModelShd.transform.localScale = new Vector3(2f, 2f, 2f);
                    break;
            }
        }

        /// <summary>
        /// Switches to item mode and fills the reward window; Open must be called afterwards to
        /// show it.
        /// </summary>
        public void InsertItemData(EquipCollectionData data_)
        {
            MemOpenState = OpenState.ItemInfo;

            // The item name is prefixed with a text-table string.
            MemItemInfo.ItemName.text = COtherGameTextXml.GetInstance.GetGameTextData(1624) + data_.MemItemData.MemItemName;

            // Weapons show their attack stat and every other equip type shows defence, with the
            // title label swapped to match.
            if(CBaseItem.eEquipType.WEAPON == data_.MemItemData.MemEquipType)
            {
                MemItemInfo.Attack.text      = COtherGameTextXml.GetInstance.GetGameTextData(1696);
                MemItemInfo.AttackValue.text = data_.MemItemData.MemEquipStats.MemAttack.ToString();
            }
            else
            {
                MemItemInfo.Attack.text      = COtherGameTextXml.GetInstance.GetGameTextData(1674);
                MemItemInfo.AttackValue.text = data_.MemItemData.MemEquipStats.MemDefence.ToString();
            }

            // The job code is converted to int for GetJobName; codes other than 2, 3 and 4 show
            // the default job text.
            int Temp = Convert.ToInt32(data_.MemItemData.MemJobCode);
            MemItemInfo.JobValue.text = GetJobName(Temp);

            // Selects the item image from the item's UI number.
            MemItemInfo.Img.sellectTextureNum = data_.MemItemData.MemUINumber;
        }

        /// <summary>
        /// Switches to soldier mode, fills every stat, skill and header widget, and flags the model
        /// for loading by Update; Open then shows the window.
        /// </summary>
        public void InsertSoldierData(MercenaryCollectionData data_)
        {
            MemOpenState = OpenState.SoldierInfo;

            MemSoldierData.Code = data_.Code;
            // Collection view always shows the base form: enchant 0 and level 1, so the level and
            // enchant terms in the stat formulas add nothing.
            MemSoldierData.Enchant = 0;
            MemSoldierData.Level = 1;
            ModelLoadRequest = true;
            
            CMercenaryBase MercenaryData = COtherXMLParser.GetInstance.GetMercenaryData(MemSoldierData.Code);
            MemSoldierData.Name = MercenaryData.MemName;

            // With enchant 0 the enchant label stays empty; a positive value such as 3 would show
            // "+3".
            string EnchantText = string.Empty;
            if (0 < MemSoldierData.Enchant)
            {
                EnchantText = "+" + MemSoldierData.Enchant;
            }

            MemInfo1.Enchant.text = EnchantText;
            MemInfo1.Level.text = "Lv." + MemSoldierData.Level;
            MemInfo1.Img.sellectTextureNum = (int)MercenaryData.MemTextureNumber;
            // Stat = base + per-level gain times (level - 1) + per-enchant gain times enchant,
            // with casts truncating to int; at level 1 and enchant 0 a base HP of 500 gives 500.
            int Hp = (int)(MercenaryData.MemHp + (MercenaryData.MemLevelHP * (MemSoldierData.Level - 1))) + (int)(MercenaryData.MemEnchantHP * MemSoldierData.Enchant);
            int Attack = MercenaryData.MemAttack + MercenaryData.MemLevelAttack * (MemSoldierData.Level - 1) + (int)(MercenaryData.MemEnchantAttack * MemSoldierData.Enchant);
            int Defence = (int)(MercenaryData.MemDefense + (MercenaryData.MemLevelDefense * (MemSoldierData.Level - 1))) + (int)(MercenaryData.MemEnchantDefense * MemSoldierData.Enchant);

            MemInfo2.Attack.text = Attack.ToString();
            MemInfo2.Defence.text = Defence.ToString();
            MemInfo2.Hp.text = Hp.ToString();
            MemInfo2.AtkSpd.text = MercenaryData.MemIncreaseAct.ToString();
            MemInfo2.Group.text = GetGroup((int)MercenaryData.MemAttribute);
            MemInfo2.GroupValue.text = MercenaryData.MemAttributeValue.ToString();
            MemInfo2.Job.text = GetJobName((int)MercenaryData.MemJobCode);
            // Icon index is the attribute minus one, so attribute 1 selects icon 0.
            MemMarkIcon.sellectIconNum = (int)MercenaryData.MemAttribute -1;

            // Hides all four skill slots first so slots from a previously shown soldier do not
            // stay visible; only slots with a skill are shown again below.
            for (int i = 0; i < MemSkill.Active.Length; ++i)
            {
                MemSkill.Active[i].gameObject.SetActive(false);
                MemSkill.Passive[i].gameObject.SetActive(false);
            }

            // Walks at most the first two skill ids, matching the two slots; a zero id leaves its
            // slot hidden, and the skill object is stored as the listener parameter for the
            // tooltip.
            for (int i = 0; i < MercenaryData.MemSkillList.Count; ++i)
            {
                if (0 != MercenaryData.MemSkillList[i])
                {
                    CSkillData cskill = COtherXMLParser.GetInstance.GetSkillData(MercenaryData.MemSkillList[i]);
                    MemSkill.Active[i].gameObject.SetActive(true);
                    MemSkill.Active[i].sellectTextureNum = cskill.MemImageNum;
                    UIEventListener.Get(MemSkill.Active[i].gameObject).parameter = cskill;
                }

                // Stops after index 1 so an id list longer than two never goes past the
                // two-element slot array.
                if (1 <= i)
                {
                    break;
                }
            }

            // Same scheme for passive skills: at most two ids, zeros skipped, and the passive
            // object stored for the tooltip.
            for (int i = 0; i < MercenaryData.MemPassiveSkill.Count; ++i)
            {
                if (0 != MercenaryData.MemPassiveSkill[i])
                {
                    CPassiveSkill cskill = COtherXMLParser.GetInstance.GetPassiveSkill(MercenaryData.MemPassiveSkill[i]);
                    MemSkill.Passive[i].gameObject.SetActive(true);
                    MemSkill.Passive[i].sellectTextureNum = cskill.MemImageNum;
                    UIEventListener.Get(MemSkill.Passive[i].gameObject).parameter = cskill;
                }

                if (1 <= i)
                {
                    break;
                }
            }

            MemModelName.text = MercenaryData.MemName;
            MemModelInfo.text = MercenaryData.MemConcept;
            // Rank fill is the rank times 0.166, so each rank step fills about a sixth of the
            // sprite; rank 3 gives 0.498 and rank 6 gives 0.996.
            MemRank.fillAmount = (int)MercenaryData.MemRank*0.166f;


            // The level 30 flag is compared against the character '1'; any other value hides the
            // marker.
            if (data_.Level30 == '1')
            {
                MemInfo1.Level30.SetActive(true);
            }
            else
            {
                MemInfo1.Level30.SetActive(false);
            }


        }

        /// <summary>
        /// Maps a job code to its text: 2, 3 and 4 have their own entries, and every other code,
        /// including 0 and 1, falls to the default.
        /// </summary>
        string GetJobName(int jobcode_)
        {
            string str_ = string.Empty;
            switch (jobcode_)
            {
                case 2:
                    str_ = COtherGameTextXml.GetInstance.GetGameTextData(1803);    // "교환수";
                    break;

                case 3:
                    str_ = COtherGameTextXml.GetInstance.GetGameTextData(1804);    // "강화무기";
                    break;

                case 4:
                    str_ = COtherGameTextXml.GetInstance.GetGameTextData(1805);    // "전투기기";
                    break;

                default:
                    str_ = COtherGameTextXml.GetInstance.GetGameTextData(1666);    // "무기";
                    break;
            }

            return str_;
        }

        /// <summary>
        /// Maps attribute 1 to 4 to their texts; any other value returns an empty string, which
        /// leaves the attribute title blank.
        /// </summary>
        string GetGroup(int group_)
        {
            string str_ = string.Empty;

            switch (group_)
            {
                case 1:
                    str_ = COtherGameTextXml.GetInstance.GetGameTextData(1798);    // "화염";
                    break;

                case 2:
                    str_ = COtherGameTextXml.GetInstance.GetGameTextData(1799);    // "자연";
                    break;

                case 3:
                    str_ = COtherGameTextXml.GetInstance.GetGameTextData(1800);    // "섬광";
                    break;

                case 4:
                    str_ = COtherGameTextXml.GetInstance.GetGameTextData(2098);     // "변이";
                    break;
                    
            }

            return str_;
        }

        /// <summary>
        /// Adapter with the listener signature, so buttons and the status panel can close the
        /// window.
        /// </summary>
        void DelegateClose(GameObject obj_, object data_)
        {
            Close();
        }

        /// <summary>
        /// Shows the active skill tooltip at a fixed offset for the clicked slot and shows the tip
        /// box that catches the click to close it; it returns early when the slot has no skill
        /// parameter.
        /// </summary>
        void DelegateSkillToolTip(GameObject ptr_, object obj_)
        {
            CSkillData Data_ = (CSkillData)obj_;
            if (null == Data_)
            {
                return;
            }

            Vector3 Point_ = new Vector3(0f, 0f, 0f);

            // Position depends only on the slot's object name; an unmatched name leaves the
            // tooltip at the origin.
            switch (ptr_.name)
            {
                case "Skill_0":
                    Point_ = new Vector3(-30f, -68f, 0f);
                    break;

                case "Skill_1":
                    Point_ = new Vector3(67f, -68f, 0f);
                    break;
            }

            // Any open tooltip is closed first so only one is shown at a time.
            if (CToolTipManager.GetInstance.MemTooltipOn)
            {
                CToolTipManager.GetInstance.Close();
            }

            CToolTipManager.GetInstance.OpenAutoClose(Point_,
                Data_.MemSkillName.ToString(),
                Data_.GetSkillAccount());

            MemTipbox.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same flow as the active skill tooltip, but it reads passive name and text fields and
        /// places the tooltip lower, at y -229 instead of -68.
        /// </summary>
        void DelegatePassiveSkillToolTip(GameObject ptr_, object obj_)
        {
            CPassiveSkill Data_ = (CPassiveSkill)obj_;
            if (null == Data_)
            {
                return;
            }

            Vector3 Point_ = new Vector3(0f, 0f, 0f);

            switch (ptr_.name)
            {
                case "Skill_0":
                    Point_ = new Vector3(-30f, -229f, 0f);
                    break;

                case "Skill_1":
                    Point_ = new Vector3(67f, -229f, 0f);
                    break;
            }

            if (CToolTipManager.GetInstance.MemTooltipOn)
            {
                CToolTipManager.GetInstance.Close();
            }

            CToolTipManager.GetInstance.OpenAutoClose(Point_,
                Data_.MemName.ToString(),
                Data_.MemPassiveText.ToString());

            MemTipbox.gameObject.SetActive(true);
        }

        /// <summary>
        /// Closes the tooltip and hides the tip box together, so the two stay in step.
        /// </summary>
        void DelegateToolTipClose(GameObject ptr_, object obj_)
        {
            CToolTipManager.GetInstance.Close();
            MemTipbox.gameObject.SetActive(false);
        }

        /// <summary>
        /// A press starts a gesture by recording the pointer x, and a release ends it; both do
        /// nothing until a model is loaded.
        /// </summary>
        void DelegateMyCharModelRotPress(GameObject obj_, bool data_)
        {
            if (true == data_)
            {
                DelegateCharModelRotState(eModelRotStart.OnePonit, eModelRotStart.OnePonit, MemModel, 0);
            }
            else
            {
                DelegateCharModelRotState(eModelRotStart.EndPonit, eModelRotStart.OnePonit, MemModel, 0);
            }
        }

        /// <summary>
        /// Each drag event applies one rotation step from the pointer's current x.
        /// </summary>
        void DelegateMyCharModelRotDrag(GameObject obj_, Vector2 data_)
        {
            DelegateCharModelRotState(eModelRotStart.TwoPonit, eModelRotStart.OnePonit, MemModel, 0);
        }

        /// <summary>
        /// Shared rotation step; it returns at once when no model is present, so presses and drags
        /// during loading are ignored.
        /// </summary>
        void DelegateCharModelRotState(eModelRotStart state_, eModelRotStart modelstate_, GameObject obj_, byte number_)
        {
            if (null == obj_) return;

            modelstate_ = eModelRotStart.OnePonit;

            switch (state_)
            {
                case eModelRotStart.OnePonit:
                    modelstate_ = eModelRotStart.TwoPonit;

                    // Touch input is read only when more than one touch is active; otherwise the
                    // held left mouse button supplies the x position, and with neither the start
                    // point is left unchanged.
                    if (1 < Input.touchCount)
                        startposition_1 = Input.touches[0].position.x;
                    else if (Input.GetMouseButton(0))
                        startposition_1 = Input.mousePosition.x;

                    // Starting a drag closes any open skill tooltip.
                    if (CToolTipManager.GetInstance.MemTooltipOn)
                    {
                        CToolTipManager.GetInstance.Close();
                    }

                    break;

                case eModelRotStart.TwoPonit:
                    if (1 < Input.touchCount)
                    {
                        startposition_2 = Input.touches[0].position.x;
                        // Turn angle is the x change times speed times frame time; moving from x
                        // 300 to x 290 at a deltaTime of 0.016 turns the model 10 × 6 × 0.016 =
                        // 0.96 degrees about the up axis.
                        obj_.transform.Rotate(Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);
                        // Moving the start point forward makes the next step use only the new
                        // movement, not the total since the press.
                        startposition_1 = startposition_2;
                    }
                    else if (Input.GetMouseButton(0))
                    {
                        startposition_2 = Input.mousePosition.x;
                        obj_.transform.Rotate(Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);
                        startposition_1 = startposition_2;
                    }
                    break;

                // Release only resets the local phase value; the model keeps its current rotation.
                case eModelRotStart.EndPonit:
                    modelstate_ = eModelRotStart.OnePonit;
                    break;
            }
        }
    }
}
