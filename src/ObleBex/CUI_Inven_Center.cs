using UnityEngine;
using System.Collections.Generic;

namespace ObleBex
{
    public class CUI_Inven_Center
    {
        // 돌파 최대 레벨.
        const int     MemBreakLevel                          = 30;
        // 돌파 횟수 체크 스타트.
        const int     MemMaxBreakCount                       = 10;
        const float   ModelRotSpeed                          = 7f;
        global::UITexture MemItemOne                         = null;
        global::UITexture MemItemTwo                         = null;
        global::UILabel MemItemOneEnchant                    = null;
        global::UILabel MemItemTwoEnchant                    = null;
        GameObject   MemInfoObject                           = null;
        global::UIButton MemMixBtn                           = null;
        global::UIButton MemdiSmantleBtn                     = null;
        global::UIButton MemStrengthenBtn                    = null;
        global::UIButton MemSoldierBuffBtn                   = null;
        global::UILabel[] MemBtnText                         = new global::UILabel[3];
        global::UISprite[] MemBtnEft_R                       = new global::UISprite[3];
        global::UISprite[] MemBtnEft_W                       = new global::UISprite[3];
        global::UISprite[] MemBtnLock                        = new global::UISprite[3];
        global::UISprite[] MemBtnBack                        = new global::UISprite[3];
        global::UILabel MemLevel                             = null;
        global::UILabel MemName                              = null;
        global::UISprite MemRank                             = null;
        global::UILabel MemExpText                           = null;
        global::UISprite MemExp                              = null;
        global::UILabel MemCenterText                        = null;
        global::UIButton MemParticipateBtn                   = null;
        global::UIButton MemCharPopUpOpenBtn                 = null;
        global::UIImagesIcon MemItemOneGrade                 = null;
        global::UIImagesIcon MemItemTwoGrade                 = null;
        global::UILabel MemItemOneGradeText                  = null;
        global::UILabel MemItemTwoGradeText                  = null;
        /// <summary>
        /// 캐릭터 돌리기 버튼 (캐릭터 모델 회전)
        /// </summary>
        global::UISprite MemModleRotation                    = null;  
        COwnItem[] MemEquipItemRender                        = new COwnItem[2];
        global::UIImagesIcon MemMark                         = null;
        GameObject MemLv30                                   = null;
        global::UIImagesIcon MemJob                          = null;
        global::UILabel MemLvMax                             = null;
        global::UILabel MemEnchantMax                        = null;

        public bool MemStartText                             = false;
        global::UILabel MemEffectUpText                      = null;
        global::TweenAlpha MemEffectTextAlpha                = null;
        global::TweenPosition MemEffectTextPos               = null;
        byte MemBtnBgEftSetting                              = 0;
        string MemClickBtn                                   = null;
        COwnItem MemEquipOwnItem                             = null;
        bool MemEquip                                        = false;
        int ClickTapNumber                                   = 0;
        COwnItem MemEquipItemCheck                           = null;
        COwnItem MemOldEquipItem                             = null;
        int MemClickTapCheck                                 = 0;

        /// <summary>
        /// 0 : 회전 안함, 1 : 왼쪽으로 회전, 2 : 오른쪽으로 회전
        /// </summary>
        public enum eModelRot { NONE = 0, LEFT, RIGHT }; 
        /// <summary>
        /// 모델 좌표 x를 가져옴
        /// </summary>
        ///   OnePonit : 1점만 찍은 상태(스와이프 초기상태),  
        ///   TwoPonit : 2점을 찍은 상태(스와이프 시작),
        ///   EndPonit : 스와이프 끝
        public enum eModelRotStart { OnePonit, TwoPonit, EndPonit };  
         //스와이프 시작을 위한 첫번째 좌표
        float startposition_1                              = 0.0f;
        //스와이프 끝을 위한 두번째 좌표
        float startposition_2                              = 0.0f;

        public void Init(GameObject obj_)
        {
            for (int i = 0; i < obj_.transform.childCount; ++i)
            {
                Transform tr = obj_.transform.GetChild(i);

                switch (tr.name)
                {
                    case "Info":
                        MemInfoObject      = tr.gameObject;
 
                          MemItemOne       = tr.transform.FindChild("Item0").GetComponent<global::UITexture>();
                        UIEventListener.Get(MemItemOne.gameObject).onClick = ItemEquipBtn;
                        UIEventListener.Get(MemItemOne.gameObject).parameter = (int)1;
                          MemItemOneEnchant = tr.transform.FindChild("Item0/enchant").GetComponent<global::UILabel>();
                          MemItemOneGrade  = tr.transform.FindChild("Item0/Grade").GetComponent<global::UIImagesIcon>();
                          MemItemOneGradeText = tr.transform.FindChild("Item0/Grade/Label").GetComponent<global::UILabel>();

                      
                          MemItemTwo       = tr.transform.FindChild("Item1").GetComponent<global::UITexture>();
                        UIEventListener.Get(MemItemTwo.gameObject).onClick = ItemEquipBtn;
                        UIEventListener.Get(MemItemTwo.gameObject).parameter = (int)2;
                          MemItemTwoEnchant = tr.transform.FindChild("Item1/enchant").GetComponent<global::UILabel>();
                          MemItemTwoGrade  = tr.transform.FindChild("Item1/Grade").GetComponent<global::UIImagesIcon>();
                          MemItemTwoGradeText = tr.transform.FindChild("Item1/Grade/Label").GetComponent<global::UILabel>();

                          MemLevel         = tr.transform.FindChild("level").GetComponent<global::UILabel>();
                          MemName          = tr.transform.FindChild("name").GetComponent<global::UILabel>();
                          MemExp           = tr.transform.FindChild("exp").GetComponent<global::UISprite>();
                          MemExpText       = MemExp.transform.FindChild("exp_text").GetComponent<global::UILabel>();
                          MemMark          = tr.transform.FindChild("Mark").GetComponent<global::UIImagesIcon>();
                          MemRank          = tr.transform.FindChild("rank").GetComponent<global::UISprite>();
                          MemLv30          = tr.transform.FindChild("Lv30").gameObject;
                          MemJob           = tr.transform.FindChild("Job").GetComponent<global::UIImagesIcon>();
                          MemLvMax         = tr.transform.FindChild("LvMax").GetComponent<global::UILabel>();
                        break;

                    case "Btn_1":
                          MemMixBtn        = tr.GetComponent<global::UIButton>();
                          MemBtnEft_R[(int)BUTTON.BUTTON_BREAKTHROUGH] = MemMixBtn.transform.FindChild("CircleR").GetComponent<global::UISprite>();
                          MemBtnEft_W[(int)BUTTON.BUTTON_BREAKTHROUGH] = MemMixBtn.transform.FindChild("CircleW").GetComponent<global::UISprite>();
                          MemBtnText[(int)BUTTON.BUTTON_BREAKTHROUGH] = MemMixBtn.transform.FindChild("text").GetComponent<global::UILabel>();
                          MemBtnText[(int)BUTTON.BUTTON_BREAKTHROUGH].text = COtherGameTextXml.GetInstance.GetGameTextData(1866);
                          MemBtnLock[(int)BUTTON.BUTTON_BREAKTHROUGH] = MemMixBtn.transform.FindChild("lock").GetComponent<global::UISprite>();
                          MemBtnBack[(int)BUTTON.BUTTON_BREAKTHROUGH] = MemMixBtn.transform.FindChild("back1").GetComponent<global::UISprite>();
                        UIEventListener.Get(MemMixBtn.gameObject).onClick = CenterBtn;
                        UIEventListener.Get(MemBtnBack[(int)BUTTON.BUTTON_BREAKTHROUGH].gameObject).onClick = UnLookBtn;

                        break;

                    case "Btn_2":
                          MemdiSmantleBtn  = tr.GetComponent<global::UIButton>();
                          MemBtnEft_R[(int)BUTTON.BUTTON_PROMOTE] = MemdiSmantleBtn.transform.FindChild("CircleR").GetComponent<global::UISprite>();
                          MemBtnEft_W[(int)BUTTON.BUTTON_PROMOTE] = MemdiSmantleBtn.transform.FindChild("CircleW").GetComponent<global::UISprite>();
                          MemBtnText[(int)BUTTON.BUTTON_PROMOTE] = MemdiSmantleBtn.transform.FindChild("text").GetComponent<global::UILabel>();
                          MemBtnText[(int)BUTTON.BUTTON_PROMOTE].text = COtherGameTextXml.GetInstance.GetGameTextData(1867);
                          MemBtnLock[(int)BUTTON.BUTTON_PROMOTE] = MemdiSmantleBtn.transform.FindChild("lock").GetComponent<global::UISprite>();
                          MemBtnBack[(int)BUTTON.BUTTON_PROMOTE] = MemdiSmantleBtn.transform.FindChild("back2").GetComponent<global::UISprite>();
                        UIEventListener.Get(MemdiSmantleBtn.gameObject).onClick = CenterBtn;
                        UIEventListener.Get(MemBtnBack[(int)BUTTON.BUTTON_PROMOTE].gameObject).onClick = UnLookBtn;

                        break;

                    case "Btn_4":
                          MemStrengthenBtn = tr.GetComponent<global::UIButton>();
                          MemBtnEft_R[(int)BUTTON.BUTTON_ENCHANT] = MemStrengthenBtn.transform.FindChild("CircleR").GetComponent<global::UISprite>();
                          MemBtnEft_W[(int)BUTTON.BUTTON_ENCHANT] = MemStrengthenBtn.transform.FindChild("CircleW").GetComponent<global::UISprite>();
                          MemBtnText[(int)BUTTON.BUTTON_ENCHANT] = MemStrengthenBtn.transform.FindChild("text").GetComponent<global::UILabel>();
                          MemBtnText[(int)BUTTON.BUTTON_ENCHANT].text = COtherGameTextXml.GetInstance.GetGameTextData(1869);
                          MemBtnLock[(int)BUTTON.BUTTON_ENCHANT] = MemStrengthenBtn.transform.FindChild("lock").GetComponent<global::UISprite>();
                          MemEnchantMax      = MemStrengthenBtn.transform.FindChild("Max").GetComponent<global::UILabel>();
                          MemBtnBack[(int)BUTTON.BUTTON_ENCHANT] = MemStrengthenBtn.transform.FindChild("back4").GetComponent<global::UISprite>();
                        UIEventListener.Get(MemStrengthenBtn.gameObject).onClick = CenterBtn;
                        UIEventListener.Get(MemBtnBack[(int)BUTTON.BUTTON_ENCHANT].gameObject).onClick = UnLookBtn;

                        break;

                    case "Btn_5":
                          MemSoldierBuffBtn = tr.GetComponent<global::UIButton>();
                          MemSoldierBuffBtn.transform.FindChild("text").GetComponent<global::UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1493);
                        UIEventListener.Get(MemSoldierBuffBtn.gameObject).onClick = CenterBtn;
                        break;

                    case "ParticipateBtn":
                          MemParticipateBtn = tr.GetComponent<global::UIButton>();
                        UIEventListener.Get(MemParticipateBtn.gameObject).onClick = ParticipateBtn;
                        break;

                    case "PopUpBtn":
                          MemCharPopUpOpenBtn = tr.GetComponent<global::UIButton>();
                        UIEventListener.Get(MemCharPopUpOpenBtn.gameObject).onClick = PopUpOpenBtn;
                        break;

                    case "ModelRotation":
                          MemModleRotation = tr.GetComponent<global::UISprite>();
                        UIEventListener.Get(MemModleRotation.gameObject).onPress = ModelRotDelegateOne;
                        UIEventListener.Get(MemModleRotation.gameObject).onDrag = ModelRotDelegateTwo;
                        UIEventListener.Get(MemModleRotation.gameObject).onClick = ModelRotDelegateThree;
                        break;

                    case "ModelPosition":
                        CGUIInventoryRender.GetInstance.MemModelPosition = tr.gameObject;
                        break;

                    case "CenterText":
                          MemCenterText = tr.GetComponent<global::UILabel>();
                        tr.gameObject.SetActive(false);
                        break;

                    case "EffectText_Up":
                        MemEffectUpText = tr.GetComponent<global::UILabel>();
                        MemEffectTextAlpha = tr.GetComponent<TweenAlpha>();
                        MemEffectTextPos = tr.GetComponent<TweenPosition>();
                        break;
                }
            }
        }
        


        public GameObject GetTutorialBtn()
        {
            return MemParticipateBtn.gameObject;
        }

        public GameObject GetStrengthenBtn()
        {
            return MemStrengthenBtn.gameObject;
        }

        public GameObject GetExpObject()
        {
            return MemExp.gameObject;
        }

        public void BtnBgEftSetting(byte state_)
        {
            MemBtnBgEftSetting = state_;
            int btn_count = (int)BUTTON.SIZE;

            switch (state_)
            {
                case (int)global::BUTTONSET.ON_BUTTON_BREAKTHROUGH:
                    {
                        for (int index = 0; index < btn_count; ++index)
                        {
                            if (index == (int)BUTTON.BUTTON_BREAKTHROUGH)
                            {
                                MemBtnEft_R[index].gameObject.SetActive(true);
                                MemBtnEft_W[index].gameObject.SetActive(true);
                                MemBtnText[index].color = new Color32(255, 255, 255, 255);
                            }
                            else
                            {
                                MemBtnEft_R[index].gameObject.SetActive(false);
                                MemBtnEft_W[index].gameObject.SetActive(false);

                                if (index != (int)BUTTON.TEAMBUFF)
                                {
                                    MemBtnText[index].color = new Color32(100, 100, 100, 255);
                                }
                            }
                        }

                        MemMixBtn.defaultColor = new Color32(255, 255, 255, 255);
                        MemdiSmantleBtn.defaultColor = new Color32(120, 120, 120, 255);
                        MemStrengthenBtn.defaultColor = new Color32(120, 120, 120, 255);
                        break;
                    }
                case (int)global::BUTTONSET.ON_BUTTON_PROMOTE:
                    {
                        for (int index = 0; index < btn_count; ++index)
                        {
                            if (index == (int)BUTTON.BUTTON_PROMOTE)
                            {
                                MemBtnEft_R[index].gameObject.SetActive(true);
                                MemBtnEft_W[index].gameObject.SetActive(true);
                                MemBtnText[index].color = new Color32(255, 255, 255, 255);
                            }
                            else
                            {
                                MemBtnEft_R[index].gameObject.SetActive(false);
                                MemBtnEft_W[index].gameObject.SetActive(false);

                                if (index != (int)BUTTON.TEAMBUFF)
                                {
                                    MemBtnText[index].color = new Color32(100, 100, 100, 255);
                                }
                            }
                        }
                        MemMixBtn.defaultColor = new Color32(120, 120, 120, 255);
                        MemdiSmantleBtn.defaultColor = new Color32(255, 255, 255, 255);
                        MemStrengthenBtn.defaultColor = new Color32(120, 120, 120, 255);
                        break;
                    }
                case (int)global::BUTTONSET.ON_BUTTON_ENCHANT:
                    {
                        for (int index = 0; index < btn_count; ++index)
                        {
                            if (index == (int)BUTTON.BUTTON_ENCHANT)
                            {
                                MemBtnEft_R[index].gameObject.SetActive(true);
                                MemBtnEft_W[index].gameObject.SetActive(true);
                                MemBtnText[index].color = new Color32(255, 255, 255, 255);
                            }
                            else
                            {
                                MemBtnEft_R[index].gameObject.SetActive(false);
                                MemBtnEft_W[index].gameObject.SetActive(false);

                                if (index != (int)BUTTON.TEAMBUFF)
                                {
                                    MemBtnText[index].color = new Color32(100, 100, 100, 255);
                                }
                            }
                        }

                        MemMixBtn.defaultColor = new Color32(120, 120, 120, 255);
                        MemdiSmantleBtn.defaultColor = new Color32(120, 120, 120, 255);
                        MemStrengthenBtn.defaultColor = new Color32(255, 255, 255, 255);
                        break;
                    }

                case (int)global::BUTTONSET.ON_BUTTON_TEAMBUFF:
                    {
                        for (int index = 0; index < btn_count; ++index)
                        {
                            if (index == (int)BUTTON.TEAMBUFF)
                            {
                                MemBtnEft_R[index].gameObject.SetActive(true);
                                MemBtnEft_W[index].gameObject.SetActive(true);
                            }
                            else
                            {
                                MemBtnEft_R[index].gameObject.SetActive(false);
                                MemBtnEft_W[index].gameObject.SetActive(false);

                                if (index != (int)BUTTON.TEAMBUFF)
                                {
                                    MemBtnText[index].color = new Color32(100, 100, 100, 255);
                                }
                            }
                        }

                        MemMixBtn.defaultColor = new Color32(120, 120, 120, 255);
                        MemdiSmantleBtn.defaultColor = new Color32(120, 120, 120, 255);
                        MemStrengthenBtn.defaultColor = new Color32(120, 120, 120, 255);
                        break;
                    }

                case (int)global::BUTTONSET.ON_BUTTON_ALL:
                    {
                        for (int index = 0; index < btn_count; ++index)
                        {
                            MemBtnEft_R[index].gameObject.SetActive(true);
                            MemBtnEft_W[index].gameObject.SetActive(true);

                            if (index != (int)BUTTON.TEAMBUFF)
                            {
                                MemBtnText[index].color = new Color32(255, 255, 255, 255);
                            }
                        }

                        MemMixBtn.defaultColor = new Color32(255, 255, 255, 255);
                        MemdiSmantleBtn.defaultColor = new Color32(255, 255, 255, 255);
                        MemStrengthenBtn.defaultColor = new Color32(255, 255, 255, 255);
                        break;
                    }
            }
            CenterBtnState();
        }

        public void SetCenterText(string data_)
        {
            if (data_ != string.Empty)
            {
                MemCenterText.gameObject.SetActive(true);
                MemCenterText.text = data_;
            }
            else
            {
                MemCenterText.gameObject.SetActive(false);
            }
        }


        public void Open()
        {
            CGUIInventoryMngr.GetInstance.SetInvenSoldierLoad(null);
            CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.ON;
            CInventoryManager.GetInstance.LoadInventoryNoPacket();
            ItemEquipUpdate();
            CGUIInventoryRender.GetInstance.ModelInfo();
            OnOffCenterBtn((int)BUTTONSET.OFF_INFO);
        }


        public void Close()
        {
            CGUIInventoryRender.GetInstance.InvenModelDestroy();
        }

        bool SoldierItemCheck(CSoldierDataBase data_)
        {
            return CGUIInventoryMngr.GetInstance.SoldierItemCheck(data_);
        }


        void UnLookBtn(GameObject ptr_, object obj_)
        {
            if (CToolTipManager.GetInstance.MemTooltipOn == true)
            {
                CToolTipManager.GetInstance.Close();
            }

            CSoldierDataBase soldier = CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad();

            if (soldier == null)
            {
                return;
            }

            switch (ptr_.name)
            {
                case "back1":
                    if (soldier.level <= 29)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733),
                            COtherGameTextXml.GetInstance.GetGameTextData(1079),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                            COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE);
                    }
                    else if (soldier.level != (MemBreakLevel + (soldier.overbreak * 1)) || soldier.level == MemBreakLevel + MemMaxBreakCount)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733),
                            COtherGameTextXml.GetInstance.GetGameTextData(1036),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                            COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE);
                    }
                    break;

                case "back2":
                    if (soldier.slot_ != 0)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733),
                            COtherGameTextXml.GetInstance.GetGameTextData(985),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                            COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE);
                    }
                    else if (soldier.mercenaryBase_.MemRank == eMercenartRank.SIX)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733),
                            COtherGameTextXml.GetInstance.GetGameTextData(1081),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                            COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE);
                    }
                    else if (soldier.enchant_ < 5 || soldier.level < MemBreakLevel)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733),
                            COtherGameTextXml.GetInstance.GetGameTextData(965),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                            COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE);
                    }
                    break;

                case "back3":
                    {
                        bool soldier_bool, item_bool;
                        InjectionState(out soldier_bool, out item_bool);

                        if (soldier_bool == false)
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733),
                                COtherGameTextXml.GetInstance.GetGameTextData(949),
                                COtherGameTextXml.GetInstance.GetGameTextData(1533),
                                string.Empty, ePopUpWhere.NONE);
                        }
                        else if (item_bool == false)
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733),
                                COtherGameTextXml.GetInstance.GetGameTextData(1040),
                                COtherGameTextXml.GetInstance.GetGameTextData(1533),
                                string.Empty, ePopUpWhere.NONE);
                        }
                        break;
                    }

                case "back4":
                    if (soldier != null && soldier.enchant_ >= 5)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733),
                            COtherGameTextXml.GetInstance.GetGameTextData(957),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                            COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE);
                    }
                    break;
            }
        }

        void PopupOkMove(GameObject ptr_, object obj_)
        {
            switch (MemClickBtn)
            {
                case "Btn_1":
                    CGUIInventoryMngr.GetInstance.OpenBreakthrough();
                    break;

                case "Btn_2":
                    CGUIInventoryMngr.GetInstance.OpenCombine();
                    break;

                case "Btn_4":
                    CGUIInventoryMngr.GetInstance.OpenSmelt();
                    break;
            }
            CPopupManager.GetInstance.PopupClose();
        }

        void CenterBtn(GameObject ptr_, object obj_)
        {
            if (CToolTipManager.GetInstance.MemTooltipOn == true)
            {
                CToolTipManager.GetInstance.Close();
            }

            CSoldierDataBase soldier = CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad();

            if (soldier == null)
            {
                return;
            }

            MemClickBtn = ptr_.name;

            switch (ptr_.name)
            {
                case "Btn_1":
                    if (soldier.level <= 29)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733),
                            COtherGameTextXml.GetInstance.GetGameTextData(1079),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                            COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE);
                        return;
                    }
                    else if (soldier.level != (MemBreakLevel + (soldier.overbreak * 1)) || soldier.level == MemBreakLevel + MemMaxBreakCount)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733),
                            COtherGameTextXml.GetInstance.GetGameTextData(1036),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                            COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE);
                    }
                    else
                    {
                        CGUIInventoryMngr.GetInstance.OpenBreakthrough();
                    }
                    break;

                case "Btn_2":
                    if (soldier.slot_ != 0)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733),
                            COtherGameTextXml.GetInstance.GetGameTextData(985),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                            COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE);
                    }
                    else if (soldier.mercenaryBase_.MemRank == eMercenartRank.SIX)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733),
                            COtherGameTextXml.GetInstance.GetGameTextData(1081),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                            COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE);
                    }
                    else if (SoldierItemCheck(soldier))
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583),
                            COtherGameTextXml.GetInstance.GetGameTextData(755),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                            string.Empty, ePopUpWhere.NONE);
                    }
                    else if (soldier.enchant_ < 5 || soldier.level < MemBreakLevel)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733),
                            COtherGameTextXml.GetInstance.GetGameTextData(965),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                            COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE);
                    }
                    else
                    {
                        CGUIInventoryMngr.GetInstance.OpenCombine();
                    }
                    break;

                case "Btn_4":
                    if (soldier != null)
                    {
                        if (soldier.enchant_ >= 5)
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, string.Empty,
                                COtherGameTextXml.GetInstance.GetGameTextData(957),
                                COtherGameTextXml.GetInstance.GetGameTextData(1533),
                                COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE);
                        }
                        else
                        {
                            CGUIInventoryMngr.GetInstance.OpenSmelt();
                        }
                    }
                    break;

                case "Btn_5":
                    {
                        CNGUIMngr.GetInstance.OpenGUI("SoldierTeamBuffPopUp");
                        break;
                    }
            }
        }

        public void CenterBtnState()
        {
            CSoldierDataBase soldier = null;

            if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() != null)
            {
                soldier = CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad();
            }

            if (soldier == null)
            {
                return;
            }

            if (MemBtnBgEftSetting == (int)BUTTONSET.ON_BUTTON_ALL
                || MemBtnBgEftSetting == (int)BUTTONSET.ON_BUTTON_ENCHANT)
            {
                if (soldier.enchant_ >= 5)
                {
                    MemStrengthenBtn.defaultColor = new Color32(120, 120, 120, 255);
                    MemStrengthenBtn.disabledColor = new Color32(120, 120, 120, 255);
                    MemBtnText[(int)BUTTON.BUTTON_ENCHANT].color = new Color32(100, 100, 100, 255);
                    MemBtnEft_R[(int)BUTTON.BUTTON_ENCHANT].gameObject.SetActive(false);
                    MemBtnEft_W[(int)BUTTON.BUTTON_ENCHANT].gameObject.SetActive(false);
                    MemBtnLock[(int)BUTTON.BUTTON_ENCHANT].gameObject.SetActive(false);
                    MemEnchantMax.gameObject.SetActive(true);
                    MemBtnBack[(int)BUTTON.BUTTON_ENCHANT].gameObject.SetActive(true);
                }
                else
                {
                    MemStrengthenBtn.defaultColor = new Color32(255, 255, 255, 255);
                    MemStrengthenBtn.disabledColor = new Color32(255, 255, 255, 255);
                    MemBtnText[(int)BUTTON.BUTTON_ENCHANT].color = new Color32(255, 255, 255, 255);
                    MemBtnLock[(int)BUTTON.BUTTON_ENCHANT].gameObject.SetActive(false);
                    MemBtnEft_R[(int)BUTTON.BUTTON_ENCHANT].gameObject.SetActive(true);
                    MemBtnEft_W[(int)BUTTON.BUTTON_ENCHANT].gameObject.SetActive(true);
                    MemBtnBack[(int)BUTTON.BUTTON_ENCHANT].gameObject.SetActive(false);
                    MemEnchantMax.gameObject.SetActive(false);
                }
            }

            if (MemBtnBgEftSetting == (int)BUTTONSET.ON_BUTTON_ALL
               || MemBtnBgEftSetting == (int)BUTTONSET.ON_BUTTON_PROMOTE)
            {
                if (soldier.enchant_ >= 5 && soldier.level >= MemBreakLevel)
                {
                    MemdiSmantleBtn.defaultColor = new Color32(255, 255, 255, 255);
                    MemdiSmantleBtn.disabledColor = new Color32(255, 255, 255, 255);
                    MemBtnText[(int)BUTTON.BUTTON_PROMOTE].color = new Color32(255, 255, 255, 255);
                    MemBtnLock[(int)BUTTON.BUTTON_PROMOTE].gameObject.SetActive(false);
                    MemBtnEft_R[(int)BUTTON.BUTTON_PROMOTE].gameObject.SetActive(true);
                    MemBtnEft_W[(int)BUTTON.BUTTON_PROMOTE].gameObject.SetActive(true);
                    MemBtnBack[(int)BUTTON.BUTTON_PROMOTE].gameObject.SetActive(false);
                }
                else
                {
                    MemdiSmantleBtn.defaultColor = new Color32(100, 100, 100, 255);
                    MemdiSmantleBtn.disabledColor = new Color32(100, 100, 100, 255);
                    MemBtnText[(int)BUTTON.BUTTON_PROMOTE].color = new Color32(100, 100, 100, 255);
                    MemBtnLock[(int)BUTTON.BUTTON_PROMOTE].gameObject.SetActive(true);
                    MemBtnEft_R[(int)BUTTON.BUTTON_PROMOTE].gameObject.SetActive(false);
                    MemBtnEft_W[(int)BUTTON.BUTTON_PROMOTE].gameObject.SetActive(false);
                    MemBtnBack[(int)BUTTON.BUTTON_PROMOTE].gameObject.SetActive(true);
                }

                if (soldier.mercenaryBase_.MemRank == eMercenartRank.SIX)
                {
                    MemdiSmantleBtn.defaultColor = new Color32(100, 100, 100, 255);
                    MemdiSmantleBtn.disabledColor = new Color32(100, 100, 100, 255);
                    MemBtnText[(int)BUTTON.BUTTON_PROMOTE].color = new Color32(100, 100, 100, 255);
                    MemBtnLock[(int)BUTTON.BUTTON_PROMOTE].gameObject.SetActive(true);
                    MemBtnEft_R[(int)BUTTON.BUTTON_PROMOTE].gameObject.SetActive(false);
                    MemBtnEft_W[(int)BUTTON.BUTTON_PROMOTE].gameObject.SetActive(false);
                    MemBtnBack[(int)BUTTON.BUTTON_PROMOTE].gameObject.SetActive(true);
                }
            }

            if (MemBtnBgEftSetting == (int)BUTTONSET.ON_BUTTON_ALL
               || MemBtnBgEftSetting == (int)BUTTONSET.ON_BUTTON_BREAKTHROUGH)
            {
                if (soldier.level <= 29)
                {
                    MemMixBtn.defaultColor = new Color32(100, 100, 100, 255);
                    MemMixBtn.disabledColor = new Color32(100, 100, 100, 255);
                    MemBtnText[(int)BUTTON.BUTTON_BREAKTHROUGH].color = new Color32(100, 100, 100, 255);
                    MemBtnLock[(int)BUTTON.BUTTON_BREAKTHROUGH].gameObject.SetActive(true);
                    MemBtnEft_R[(int)BUTTON.BUTTON_BREAKTHROUGH].gameObject.SetActive(false);
                    MemBtnEft_W[(int)BUTTON.BUTTON_BREAKTHROUGH].gameObject.SetActive(false);
                    MemBtnBack[(int)BUTTON.BUTTON_BREAKTHROUGH].gameObject.SetActive(true);
                }

                if (soldier.level != (MemBreakLevel + (soldier.overbreak * 1)) || soldier.level == MemBreakLevel + MemMaxBreakCount)
                {
                    MemMixBtn.defaultColor = new Color32(100, 100, 100, 255);
                    MemMixBtn.disabledColor = new Color32(100, 100, 100, 255);
                    MemBtnText[(int)BUTTON.BUTTON_BREAKTHROUGH].color = new Color32(100, 100, 100, 255);
                    MemBtnLock[(int)BUTTON.BUTTON_BREAKTHROUGH].gameObject.SetActive(true);
                    MemBtnEft_R[(int)BUTTON.BUTTON_BREAKTHROUGH].gameObject.SetActive(false);
                    MemBtnEft_W[(int)BUTTON.BUTTON_BREAKTHROUGH].gameObject.SetActive(false);
                    MemBtnBack[(int)BUTTON.BUTTON_BREAKTHROUGH].gameObject.SetActive(true);
                }
                else
                {
                    MemMixBtn.defaultColor = new Color32(255, 255, 255, 255);
                    MemMixBtn.disabledColor = new Color32(255, 255, 255, 255);
                    MemBtnText[(int)BUTTON.BUTTON_BREAKTHROUGH].color = new Color32(255, 255, 255, 255);
                    MemBtnLock[(int)BUTTON.BUTTON_BREAKTHROUGH].gameObject.SetActive(false);
                    MemBtnEft_R[(int)BUTTON.BUTTON_BREAKTHROUGH].gameObject.SetActive(true);
                    MemBtnEft_W[(int)BUTTON.BUTTON_BREAKTHROUGH].gameObject.SetActive(true);
                    MemBtnBack[(int)BUTTON.BUTTON_BREAKTHROUGH].gameObject.SetActive(false);
                }
            }
        }

        void InjectionState(out bool soldier_, out bool item_)
        {
            CSoldierDataBase soldier = null;

            if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() != null)
            {
                soldier = CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad();
            }

            soldier_ = true;
            if (soldier.level >= MemBreakLevel && soldier.level == MemBreakLevel + soldier.overbreak)
            {
                soldier_ = false;
            }

            item_ = false;
            CInventoryData inven = CInventoryManager.GetInstance.MemInven;

            int breakItemCode = 0; // 돌파 재료로 쓸 수 있는 아이템 코드.
            switch (soldier.mercenaryBase_.MemAttribute)
            {
                case eCharAttribute.GROUP_A:
                    breakItemCode = 10601;
                    break;

                case eCharAttribute.GROUP_B:
                    breakItemCode = 10602;
                    break;

                case eCharAttribute.GROUP_C:
                    breakItemCode = 10603;
                    break;
            }
            
            foreach (KeyValuePair<uint, COwnItem> de in inven.MemInven)
            {
                if (de.Value.MemBaseItem.MemItemCode == breakItemCode)
                {
                    item_ = true;
                    break;
                }
            }
        }


        public UILabel GetName()
        {
            return MemName;
        }

        public UILabel GetLevel()
        {
            return MemLevel;
        }

        public UILabel GetExpText()
        {
            return MemExpText;
        }

        public UISprite GetExp()
        {
            return MemExp;
        }

        public UIImagesIcon GetMark()
        {
            return MemMark;
        }

        public UISprite GetRank()
        {
            return MemRank;
        }

        public UIImagesIcon GetJob()
        {
            return MemJob;
        }

        public void SetUIRankData(int rank)
        {
            int startCenter = (MemRank.width / 2) - ((MemRank.width / 12) * rank);
            MemRank.fillAmount = rank / 6f;
            MemRank.transform.localPosition = new Vector3(startCenter, MemRank.transform.localPosition.y, MemRank.transform.localPosition.z);
        }

        public GameObject GetLv30()
        {
            return MemLv30;
        }

        public UILabel GetLvMax()
        {
            return MemLvMax;
        }

        public void SetEquipOwnItem(COwnItem data_)
        {
            MemEquipOwnItem = data_;
        }

        public COwnItem GetEquipOwnItem()
        {
            return MemEquipOwnItem;
        }

        public void SetItemEquip(bool state_)
        {
            MemEquip = state_;
        }

        public int GetClickTapNumber()
        {
            return ClickTapNumber;
        }

        public void SetClickTapNumber(int clickTapNumber_)
        {
            ClickTapNumber = clickTapNumber_;
        }

        public void EquipCheckBtn(GameObject ptr_, object obj_)
        {
   
            bool _flag                                       = false;
            CEquipData knight_equip                          = CInventoryManager.GetInstance.MemEquip;

            int findaindex = -1;

            for (int j = 0; j < CPlayerManager.GetInstance.MyPlayerData.equipData.Count; j++)
            {
                if (CPlayerManager.GetInstance.MyPlayerData.equipData[j].itemindex_ == MemOldEquipItem.MemItemIndex)
                {
                    findaindex = j;
                    break;
                }
            }
            if (findaindex != -1)
            {
                CPlayerManager.GetInstance.MyPlayerData.equipData.RemoveAt(findaindex);
            }

            knight_equip.UnEquipItem(MemOldEquipItem.MemBaseItem, (byte)MemClickTapCheck, MemOldEquipItem.MemItemIndex, MemOldEquipItem.MemCount, MemOldEquipItem.MemEnchantSlot);
            _flag                                            = CInventoryManager.GetInstance.MemEquip.testInsertEquipData(MemEquipItemCheck.MemItemIndex, MemClickTapCheck, MemOldEquipItem);

            if (_flag == true)
            {
                MemEquipOwnItem                              = null;
            }
            else
            {
                MemEquipOwnItem                              = null;
            }
        }

        void EquipcancelBtn(GameObject ptr_, object obj_)
        {
            MemEquipItemCheck                                = null;
            MemOldEquipItem                                  = null;
            MemEquipOwnItem                                  = null;
            CPopupManager.GetInstance.PopupClose();
        }
        
        /// <summary>
        /// 왼쪽 버튼 장착하는 처리
        /// </summary>
        public void LeftItemUEquip()
        {
            if (Global.GetInstance.Inventory < CInventoryManager.GetInstance.MemInven.MemInven.Count + 1)
            {
                CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1126));
                return;
            }

            byte buttonState = 0;
            CEquipItem item_                                 = CGUIInventoryMngr.GetInstance.GetUEquipItemData().MemBaseItem as CEquipItem;

            if (item_.MemEquipType == CBaseItem.eEquipType.WEAPON)
            {
                buttonState                                  = 1;
            }

            else if (item_.MemEquipType == CBaseItem.eEquipType.ARMOR)
            {
                buttonState                                  = 2;
            }

            ClickTapNumber                                   = buttonState;

            if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() == null) // 캐릭터 골라서 부딪힌
            {
                EquipUpDateItem((byte)eAsyncEquip.CHARACTER, 0, buttonState, 0);
                CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0004");
            }
            else
            {         
                EquipUpDateItem((byte)eAsyncEquip.SOLDIER, CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_, buttonState, 0);
                CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0004");            
            }
        }
        /// <summary>
        /// 하단 아이템 표시 버튼 팝업
        /// </summary>
        public void ItemEquipPopUpBtn()
        {
            if (MemEquipOwnItem == null)
            {
                return ;
            }

            CEquipItem item_ = MemEquipOwnItem.MemBaseItem as CEquipItem;

            if (item_.MemEquipType == CBaseItem.eEquipType.WEAPON)
            {
                ClickTapNumber = 1;
            }

            else if (item_.MemEquipType == CBaseItem.eEquipType.ARMOR)
            {
                ClickTapNumber = 2;
            }

            if (ClickTapNumber == 1)
            {
                if (item_.MemEquipType != CBaseItem.eEquipType.WEAPON)
                {
                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1216));
                    CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
                    MemEquipOwnItem = null;

                    return;
                }
            }

            else if (ClickTapNumber == 2)
            {
                if (item_.MemEquipType != CBaseItem.eEquipType.ARMOR)
                {
                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1216));
                    CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
                    MemEquipOwnItem = null;

                    return;
                }
            }
             


            if (MemEquip == true)
            {
                if (Global.GetInstance.Inventory < CInventoryManager.GetInstance.MemInven.MemInven.Count + 1)
                {
                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1126));

                    return;
                }

                if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() == null) // 캐릭터 골라서 부딪힌
                {
                    EquipUpDateItem((byte)eAsyncEquip.CHARACTER, 0, (byte)ClickTapNumber, 0);
                    CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0004");
                }
                else
                {

                    EquipUpDateItem((byte)eAsyncEquip.SOLDIER, CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_, (byte)ClickTapNumber, 0);
                    CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0004");
                }
            }

            else if (MemEquip == false)
            {
                COwnItem item = CInventoryManager.GetInstance.MemInven.FindItemByIndexNum(MemEquipOwnItem.MemItemIndex);

                if (item == null)
                {
                    return;
                }

                switch (MemEquipOwnItem.MemBaseItem.MemItemType)
                {
                    case CBaseItem.eItemType.EQUIP:
                    bool _flag = false;

                    foreach (_stItemData temp in CPlayerManager.GetInstance.MyPlayerData.equipData)
                    {
                        if (temp.itemindex_ == MemEquipOwnItem.MemItemIndex)
                        {
                            return;
                        }
                    }


                    if (CInventoryManager.GetInstance.MemEquip.CompareEquipLevelLimit(MemEquipOwnItem.MemItemIndex))
                    {
                        if (MemEquipItemRender[ClickTapNumber - 1] != null)
                        {
                            MemEquipItemCheck = MemEquipOwnItem;
                            MemClickTapCheck = ClickTapNumber;
                            MemOldEquipItem = MemEquipItemRender[ClickTapNumber - 1];
                            if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() == null) // 캐릭터 골라서 부딪힌
                            {
                                if (int.Parse(item.MemBaseItem.MemJobCode) != CPlayerManager.GetInstance.MyPlayerData.MemObjectCode)
                                {
                                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(952));
                                    CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
                                    return;
                                }

                            }

                            else if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() != null)
                            {
                                if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().mercenaryBase_.MemJobCode != int.Parse(item.MemBaseItem.MemJobCode))
                                {
                                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(952));
                                    CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
                                    return;
                                }
                            }

                            CEquipData knight_equip = CInventoryManager.GetInstance.MemEquip;

                            knight_equip.UnEquipItem(MemOldEquipItem.MemBaseItem, (byte)MemClickTapCheck, MemOldEquipItem.MemItemIndex, MemOldEquipItem.MemCount, MemOldEquipItem.MemEnchantSlot);
                            _flag = CInventoryManager.GetInstance.MemEquip.testInsertEquipData(MemEquipItemCheck.MemItemIndex, MemClickTapCheck, MemOldEquipItem);

                            if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() == null)
                            {
                                EquipUpDateItem(0, 0, (byte)ClickTapNumber, MemEquipItemCheck.MemItemIndex);
                                CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0003");
                            }
                            else
                            {
                                EquipUpDateItem(2, CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_, (byte)ClickTapNumber, MemEquipItemCheck.MemItemIndex);
                                CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0003");
                            }
                        }
                        else
                        {
                            if (ClickTapNumber == 1 || ClickTapNumber == 2)
                            {
                                if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() == null) // 캐릭터 골라서 부딪힌
                                {
                                    if (int.Parse(item.MemBaseItem.MemJobCode) != CPlayerManager.GetInstance.MyPlayerData.MemObjectCode)
                                    {
                                        CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(952));
                                        CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
                                        return;
                                    }

                                }

                                else if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() != null)
                                {
                                    if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().mercenaryBase_.MemJobCode != int.Parse(item.MemBaseItem.MemJobCode))
                                    {
                                        CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(952));
                                        CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
                                        return;
                                    }
                                }


                                if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() == null)
                                {
                                    EquipUpDateItem(0, 0, (byte)ClickTapNumber, item.MemItemIndex);
                                    CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0003");
                                }
                                else
                                {
                                    EquipUpDateItem(2, CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_, (byte)ClickTapNumber, item.MemItemIndex);
                                    CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0003");
                                }

                                CEquipItem equipItem = item.MemBaseItem as CEquipItem;

                                if (equipItem.MemEquipType == CBaseItem.eEquipType.WEAPON)
                                {
                                    MemItemOne.sellectTextureNum  = item.MemBaseItem.MemUINumber;
                                    MemEquipItemRender[0] = item;
                                }
                                else if (equipItem.MemEquipType == CBaseItem.eEquipType.ARMOR)
                                {
                                    MemItemTwo.sellectTextureNum = item.MemBaseItem.MemUINumber;
                                    MemEquipItemRender[1] = item;
                                }
                            }
                            else
                            {
                                if (_flag == false)
                                {
                                    MemEquipItemCheck = item;
                                    MemClickTapCheck   = ClickTapNumber;
                                }
                                else
                                {
                                    MemEquipOwnItem = null;
                                }
                                CGUIInventoryMngr.GetInstance.SetRightScrollSort(CGUIInventoryMngr.GetInstance.GetLastRightScrollSort());
                            }
                        }
                    }
                    else
                    {
                        CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1299));
                    }

                    break;

                    case CBaseItem.eItemType.CONSUME:
                    case CBaseItem.eItemType.ETC:
                    {
                        CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1299));
                    }

                    break;
                }
            }
        }

        void ItemEquipBtn(GameObject ptr_, object obj_)
        {
            if (CToolTipManager.GetInstance.MemTooltipOn == true)
            {
                CToolTipManager.GetInstance.Close();
            }

            CUI_SoldierInventory _ui = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;

            switch (ptr_.name)
            {
                case "Item0":
                    if (MemEquipItemRender[0] == null)
                    {
                        CGUIInventoryMngr.GetInstance.CloseWindow();
                        _ui.GetItemScrollObj().SetActive(true);
                    }
                    else
                    {CGUIInventoryMngr.GetInstance.ClickEquipItemInfo(MemEquipItemRender[0]);}

                    break;

                case "Item1":
                    if (MemEquipItemRender[1] == null)
                    {
                        CGUIInventoryMngr.GetInstance.CloseWindow();
                        _ui.GetItemScrollObj().SetActive(true);
                    }
                    else
                    {CGUIInventoryMngr.GetInstance.ClickEquipItemInfo(MemEquipItemRender[1]);}

                    break;
            }
        }

        public COwnItem GetEquipItemRender(int count_)
        {
            return MemEquipItemRender[count_];
        }

        public void SetEquipItemRender(COwnItem item_, int count_)
        {
            MemEquipItemRender[count_] = item_;
        }

        public void ItemEquipUpdate()
        {
            MemEquipItemRender[0]                            = null;
            MemEquipItemRender[1]                            = null;
            MemItemOne.sellectTextureNum                     = 1;
            MemItemTwo.sellectTextureNum                     = 2;
            MemItemOneEnchant.text                           = string.Empty;
            MemItemTwoEnchant.text                           = string.Empty;
            MemItemOneGrade.gameObject.SetActive(false);
            MemItemTwoGrade.gameObject.SetActive(false);
            MemItemOneGradeText.gameObject.SetActive(false);
            MemItemTwoGradeText.gameObject.SetActive(false);

            foreach (_stItemData itemData_ in CPlayerManager.GetInstance.MyPlayerData.equipData)
            {
                COwnItem ownitem = new COwnItem(COtherXMLParser.GetInstance.GetItemData((int)itemData_.itemcode_), itemData_.equippart_, itemData_.itemindex_, itemData_.itemcount_, (uint)itemData_.enchantslot_, itemData_.itemslot1, itemData_.itemslot2, itemData_.itemslot3, itemData_.itemslot4, itemData_.itemslot5, (uint)itemData_.itemslotvlue1, (uint)itemData_.itemslotvlue2, (uint)itemData_.itemslotvlue3, (uint)itemData_.itemslotvlue4, (uint)itemData_.itemslotvlue5, itemData_.durability, itemData_.grade, itemData_.pk_);

                

                CBaseItem item_ = COtherXMLParser.GetInstance.GetItemData(ownitem.MemBaseItem.MemItemCode);


                if (item_.MemItemType == CBaseItem.eItemType.ETC)
                {
                    continue;
                }
                CEquipItem temp                              = item_ as CEquipItem;

                if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() != null)
                {
                    if (itemData_.pk_ != 0 &&
                        CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_ == itemData_.pk_)
                    {
                        if (temp.MemEquipType == CBaseItem.eEquipType.WEAPON)
                        {
                            if (ownitem.MemEnchantSlot != 0)
                            {
                                MemItemOneEnchant.text = "+" + ownitem.MemEnchantSlot.ToString();
                            }
                            else
                            {
                                MemItemOneEnchant.text = string.Empty;
                            }
                            string gradeData = string.Empty;
                            switch (ownitem.MemGrade)
                            {
                                case 1:
                                    gradeData = COtherGameTextXml.GetInstance.GetGameTextData(1709);
                                    break;

                                case 2:
                                    gradeData = COtherGameTextXml.GetInstance.GetGameTextData(1731);
                                    break;

                                case 3:
                                    gradeData = COtherGameTextXml.GetInstance.GetGameTextData(1723);
                                    break;
                            }

                            MemItemOneGradeText.gameObject.SetActive(true);
                            MemItemOneGradeText.text = gradeData;
                            if (ownitem.MemGrade < 1)
                            {
                                MemItemOneGrade.gameObject.SetActive(false);
                            }
                            else
                            {
                                MemItemOneGrade.gameObject.SetActive(true);
                                MemItemOneGrade.sellectIconNum = ownitem.MemGrade - 1;

                                ItemGradeFontColor _fc = new ItemGradeFontColor();
                                MemItemOneGradeText.color = _fc.GetItemGradeColor(ownitem.MemGrade);
                                MemItemOneGradeText.effectColor = _fc.GetItemGradeOutLineColor(ownitem.MemGrade);

                            }
                            MemItemOne.sellectTextureNum             = item_.MemUINumber;
                            MemEquipItemRender[0]                    = ownitem;
                        }

                        if (temp.MemEquipType == CBaseItem.eEquipType.ARMOR)
                        {
                            if (ownitem.MemEnchantSlot != 0)
                            {
                                MemItemTwoEnchant.text = "+" + ownitem.MemEnchantSlot.ToString();
                            }
                            else
                            {
                                MemItemTwoEnchant.text = string.Empty;
                            }
                            string gradeData = string.Empty;
                            switch (ownitem.MemGrade)
                            {
                                case 1:
                                    gradeData = COtherGameTextXml.GetInstance.GetGameTextData(1709);
                                    break;

                                case 2:
                                    gradeData = COtherGameTextXml.GetInstance.GetGameTextData(1731);
                                    break;

                                case 3:
                                    gradeData = COtherGameTextXml.GetInstance.GetGameTextData(1723);
                                    break;
                            }

                            MemItemTwoGradeText.gameObject.SetActive(true);
                            MemItemTwoGradeText.text = gradeData;
                            if (ownitem.MemGrade < 1)
                            {
                                MemItemTwoGrade.gameObject.SetActive(false);
                            }
                            else
                            {
                                MemItemTwoGrade.gameObject.SetActive(true);
                                MemItemTwoGrade.sellectIconNum = ownitem.MemGrade - 1;

                                ItemGradeFontColor _fc = new ItemGradeFontColor();
                                MemItemTwoGradeText.color = _fc.GetItemGradeColor(ownitem.MemGrade);
                                MemItemTwoGradeText.effectColor = _fc.GetItemGradeOutLineColor(ownitem.MemGrade);

                            }
                            MemItemTwo.sellectTextureNum = item_.MemUINumber;
                            MemEquipItemRender[1]                    = ownitem;
                        }

                    }
                }
                else
                {
                    if (temp.MemEquipType == CBaseItem.eEquipType.WEAPON
                        && ownitem.MemCharPk == 0)
                    {
                        MemItemOne.sellectTextureNum = item_.MemUINumber;
                        MemEquipItemRender[0] = ownitem;
                        string gradeData = string.Empty;
                        switch (ownitem.MemGrade)
                        {
                            case 1:
                                gradeData = COtherGameTextXml.GetInstance.GetGameTextData(1709);
                                break;

                            case 2:
                                gradeData = COtherGameTextXml.GetInstance.GetGameTextData(1731);
                                break;

                            case 3:
                                gradeData = COtherGameTextXml.GetInstance.GetGameTextData(1723);
                                break;
                        }

                        MemItemOneGradeText.gameObject.SetActive(true);
                        MemItemOneGradeText.text = gradeData;
                        if (ownitem.MemGrade < 1)
                        {
                            MemItemOneGrade.gameObject.SetActive(false);
                        }
                        else
                        {
                            MemItemOneGrade.gameObject.SetActive(true);
                            MemItemOneGrade.sellectIconNum = ownitem.MemGrade - 1;

                            ItemGradeFontColor _fc = new ItemGradeFontColor();
                            MemItemOneGradeText.color = _fc.GetItemGradeColor(ownitem.MemGrade);
                            MemItemOneGradeText.effectColor = _fc.GetItemGradeOutLineColor(ownitem.MemGrade);

                        }
                        if (ownitem.MemEnchantSlot != 0)
                        {
                            MemItemOneEnchant.text = "+" + ownitem.MemEnchantSlot.ToString();
                        }
                        else
                        {
                            MemItemOneEnchant.text = string.Empty;
                        }
                    }

                    if (temp.MemEquipType == CBaseItem.eEquipType.ARMOR
                       && ownitem.MemCharPk == 0)
                    {
                        MemItemTwo.sellectTextureNum = item_.MemUINumber;
                        MemEquipItemRender[1] = ownitem;
                        string gradeData = string.Empty;
                        switch (ownitem.MemGrade)
                        {
                            case 1:
                                gradeData = COtherGameTextXml.GetInstance.GetGameTextData(1709);
                                break;

                            case 2:
                                gradeData = COtherGameTextXml.GetInstance.GetGameTextData(1731);
                                break;

                            case 3:
                                gradeData = COtherGameTextXml.GetInstance.GetGameTextData(1723);
                                break;
                        }

                        MemItemTwoGradeText.gameObject.SetActive(true);
                        MemItemTwoGradeText.text = gradeData;
                        if (ownitem.MemGrade < 1)
                        {
                            MemItemTwoGrade.gameObject.SetActive(false);
                        }
                        else
                        {
                            MemItemTwoGrade.gameObject.SetActive(true);
                            MemItemTwoGrade.sellectIconNum = ownitem.MemGrade - 1;

                            ItemGradeFontColor _fc = new ItemGradeFontColor();
                            MemItemTwoGradeText.color = _fc.GetItemGradeColor(ownitem.MemGrade);
                            MemItemTwoGradeText.effectColor = _fc.GetItemGradeOutLineColor(ownitem.MemGrade);

                        }
                        if (ownitem.MemEnchantSlot != 0)
                        {
                            MemItemTwoEnchant.text = "+" + ownitem.MemEnchantSlot.ToString();
                        }
                        else
                        {
                            MemItemTwoEnchant.text = string.Empty;
                        }
                    }
                }          
            }
        }

        public void EquipUpDateItem(byte type_, uint pk_, byte part_, uint index_)
        {
            CDebug.GetInstance.Sm("아이템 장착 REQ type_=  , pk_=" + pk_ + ", part_=" + part_ + " , index_=" + index_);

            CGUIInventoryMngr.GetInstance.MemItemEquipError = true;
            CGUIInventoryMngr.GetInstance.MemItemEquipErrors = true;

            CNGUIMngr.GetInstance.OpenSmallLoad();

            AsyncSocketSampleApp.FrmClient.GetInstance.EquipChangeTypeTwo(type_, pk_, part_, index_);
        }

        public void ParticipateBtn(GameObject ptr_, object pbj_)
        {
            CGUIInventoryMngr.GetInstance.OpenExhibits();
        }

        public void ChangeCharBtn(GameObject ptr_, object pbj_)
        {

        }

        public void PopUpOpenBtn(GameObject ptr_, object pbj_)
        {
            CGUIInventoryMngr.GetInstance.OpenInfo();
        }

        public void OnOffCenterBtn(int type_)
        {
            MemParticipateBtn.gameObject.SetActive(true);
            MemCharPopUpOpenBtn.gameObject.SetActive(true);
            MemInfoObject.SetActive(true);
            MemItemOne.gameObject.SetActive(true);
            MemItemTwo.gameObject.SetActive(true);

            if (type_ == (int)BUTTONSET.OFF_INFO)
            {
                MemMixBtn.gameObject.SetActive(false);
                MemdiSmantleBtn.gameObject.SetActive(false);
                MemStrengthenBtn.gameObject.SetActive(false);
                MemSoldierBuffBtn.gameObject.SetActive(false);
                MemParticipateBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1402);
                MemCharPopUpOpenBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1558);
            }

            if (type_ == (int)BUTTONSET.CHAR_INFO)
            {
                MemMixBtn.gameObject.SetActive(true);
                MemdiSmantleBtn.gameObject.SetActive(true);
                MemStrengthenBtn.gameObject.SetActive(true);
                MemSoldierBuffBtn.gameObject.SetActive(true);
                MemParticipateBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1551);
                MemCharPopUpOpenBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1492);
            }

            if (type_ == (int)BUTTONSET.SOLDIER_INFO)
            {
                MemMixBtn.gameObject.SetActive(true);
                MemdiSmantleBtn.gameObject.SetActive(true);
                MemStrengthenBtn.gameObject.SetActive(true);
                MemSoldierBuffBtn.gameObject.SetActive(true);
                MemParticipateBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1536);
                MemCharPopUpOpenBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1492);
            }

            if (type_ == (int)BUTTONSET.OFF_EQUIP)
            {
                MemMixBtn.gameObject.SetActive(false);
                MemdiSmantleBtn.gameObject.SetActive(false);
                MemStrengthenBtn.gameObject.SetActive(false);
                MemSoldierBuffBtn.gameObject.SetActive(false);
                MemParticipateBtn.gameObject.SetActive(false);
                MemCharPopUpOpenBtn.gameObject.SetActive(false);
                MemItemOne.gameObject.SetActive(false);
                MemItemTwo.gameObject.SetActive(false);
            }

            if (type_ == (int)BUTTONSET.OFF_SOLDIER)
            {
                MemMixBtn.gameObject.SetActive(false);
                MemdiSmantleBtn.gameObject.SetActive(false);
                MemStrengthenBtn.gameObject.SetActive(false);
                MemSoldierBuffBtn.gameObject.SetActive(false);
                MemParticipateBtn.gameObject.SetActive(false);
                MemCharPopUpOpenBtn.gameObject.SetActive(false);
                MemInfoObject.SetActive(false);
            }

            if (type_ == (int)BUTTONSET.BACK_BUTTON)
            {
                if (MemMixBtn.gameObject.activeInHierarchy == true)
                    return;
                MemMixBtn.gameObject.SetActive(true);
                MemdiSmantleBtn.gameObject.SetActive(true);
                MemStrengthenBtn.gameObject.SetActive(true);
                MemSoldierBuffBtn.gameObject.SetActive(true);
                MemParticipateBtn.gameObject.SetActive(true);
                MemCharPopUpOpenBtn.gameObject.SetActive(true);
                MemInfoObject.SetActive(true);
            }

            if (type_ == (int)BUTTONSET.NONE_INFO)
            {
                MemMixBtn.gameObject.SetActive(true);
                MemdiSmantleBtn.gameObject.SetActive(true);
                MemStrengthenBtn.gameObject.SetActive(true);
                MemSoldierBuffBtn.gameObject.SetActive(true);
                MemParticipateBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1549);
                MemCharPopUpOpenBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1492);
            }
        }


        void CharModelRotState(eModelRotStart state_, eModelRotStart modelstate_, GameObject obj_)
        {
            if (null == obj_)
            {
				#if UNITY_EDITOR
                CDebug.GetInstance.Sm("null == obj_");

                #endif
                return;
            }

            switch (state_)
            {
                case eModelRotStart.OnePonit:
                    modelstate_ = eModelRotStart.TwoPonit;

                    if (Input.touchCount > 1)
                    {
                        startposition_1 = Input.touches[0].position.x;

                    }
                    else if (Input.GetMouseButton(0))
                    {
                        startposition_1 = Input.mousePosition.x;

                    }
					#if UNITY_EDITOR
                    CDebug.GetInstance.Sm("state_ = eModelRotStart.OnePonit");
                    #endif
                    if (CToolTipManager.GetInstance.MemTooltipOn == true)
                    {
                        CToolTipManager.GetInstance.Close();
                    }

                    break;

                case eModelRotStart.TwoPonit:
                        
                    // 좌우 이동만 체크 : TwoPonit
                    if (Input.touchCount > 1)// 스마트폰 스와이프 체크
                    {
                        // 스와이프 끝 포인트.
                        startposition_2 = Input.touches[0].position.x;

                        // 스와이프 한 거리를 통해, 캐릭 돌림.
                        obj_.transform.Rotate(Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);

                        startposition_1 = startposition_2;
                    }
                    // 마우스 스와이프 체크
                    else if (Input.GetMouseButton(0))
                    {
                        startposition_2 = Input.mousePosition.x;
                        obj_.transform.Rotate(Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);
                        startposition_1 = startposition_2;

                    }

                    break;
                case eModelRotStart.EndPonit:

                    modelstate_                              = eModelRotStart.OnePonit;
                    break;
            }
        }


        void ModelRotDelegateOne(GameObject ptr_, bool obj_)
        {
            CharModelRotState(eModelRotStart.OnePonit, eModelRotStart.OnePonit, CGUIInventoryRender.GetInstance.MemInvenModel);
        }

        void ModelRotDelegateTwo(GameObject ptr_, Vector2 delta)
        {
            CharModelRotState(eModelRotStart.TwoPonit, eModelRotStart.OnePonit, CGUIInventoryRender.GetInstance.MemInvenModel);
            // 스와이프하는 동안. 계속 호출됨.
        }

        void ModelRotDelegateThree(GameObject ptr_, object obj_)
        {
            CharModelRotState(eModelRotStart.EndPonit, eModelRotStart.OnePonit, CGUIInventoryRender.GetInstance.MemInvenModel);
            
        }

        public void StartTextEffect(string text_)
        {
            MemStartText = true;
            MemEffectUpText.text = text_;
            MemEffectUpText.gameObject.SetActive(true);
            MemEffectTextAlpha.PlayForward();
            MemEffectTextPos.PlayForward();
            EventDelegate.Add(MemEffectTextAlpha.onFinished, TextEffectAlphaOne);
            EventDelegate.Add(MemEffectTextPos.onFinished, TextEffectPos);
        }

        void TextEffectAlphaOne()
        {
            EventDelegate.Add(MemEffectTextAlpha.onFinished, TextEffectAlphaTwo);
            MemEffectTextAlpha.ResetToBeginning();
            MemEffectTextAlpha.duration = 0.8f;
            MemEffectTextAlpha.from = 1;
            MemEffectTextAlpha.to = 1;
            MemEffectTextAlpha.PlayForward();
        }

        void TextEffectAlphaTwo()
        {
            MemEffectTextAlpha.ResetToBeginning();
            MemEffectTextAlpha.duration = 0.5f;
            MemEffectTextAlpha.from = 1;
            MemEffectTextAlpha.to = 0;
            MemEffectTextAlpha.PlayForward();
        }

        void TextEffectPos()
        {
            MemEffectTextPos.ResetToBeginning();
            MemEffectTextAlpha.ResetToBeginning();
            MemEffectTextAlpha.duration = 0.2f;
            MemEffectTextAlpha.from = 0;
            MemEffectTextAlpha.to = 1;
            MemEffectUpText.gameObject.SetActive(false);
        }

    }

}
