/*
 * Drives a three-mode soldier panel (Enchant, Limit, Mix) that takes two selected soldiers, shows
 * a gold cost and success rate, and sends the matching request through FrmClient. Init must run
 * first, because it binds every label, button, tween and slot from the child objects. Open then
 * resets the panel into Enchant mode. InputData fills slot 0 and then slot 1, and BtnClick either
 * switches mode (both slots empty) or sends the request (both slots filled). MovePosition and
 * MoveDefaultPosition start the fades that Update plays each frame, and the two share MemColor,
 * MemColor_text and MemTimeState.
 */
using System;
using UnityEngine;
using AsyncSocketSampleApp;

namespace ObleBex
{
    public class CUI_Soldier_Enchant
    {
        public cSoldierEnchantData MemSoldierSlot0;      // 제련 용병 1
        public cSoldierEnchantData MemSoldierSlot1;      // 제련 용병 2
        public CSoldierDataBase MemMixData;

        /// <summary>
        /// Current mode. SetColor, SetCollider, MovePosition, MoveDefaultPosition, InputData and
        /// Update all branch on it, and BtnClick changes it only while both slots are empty.
        /// </summary>
        private eEnchantState MemState;
        private UnityEngine.GameObject MemInfoGroup;
        private UILabel MemSuccessRate;
        private UILabel MemNeedMoney;
        private UILabel MemPoint;
        private UILabel MemPointRate;
        private UILabel MemPointName;

        private UISprite MemEnchantBtn;
        private UISprite MemLimitBtn;
        private UISprite MemMixBtn;
        private UILabel MemEnchantBtn_text;
        private UILabel MemLimitBtn_text;
        private UILabel MemMixBtn_text;
        private UILabel MemNameText;
        private TweenAlpha MemEnchantBtn_textAni;     // 제련 버튼이 클릭 됐을시 이벤트
        private TweenAlpha MemLimitBtn_textAni;     // 승급제한 버튼이 클릭 됐을시 이벤트
        private TweenAlpha MemMixBtn_textAni;     // 합성 버튼이 클릭 됐을시 이벤트

        /// <summary>
        /// Tint the unselected buttons fade to and from in Update. Its RGB equals Color32(105, 165,
        /// 160) divided by 255, the same colour SetColor uses for those buttons, so the fade only
        /// changes alpha.
        /// </summary>
        private Color MemColor = new Color(0.41f, 0.64f, 0.62f, 1.0f);
        /// <summary>
        /// Label tint for the unselected buttons during the fade, equal to Color32(85, 140, 140)
        /// divided by 255, the value SetColor gives their text.
        /// </summary>
        private Color MemColor_text = new Color(0.33f, 0.54f, 0.54f, 1.0f);

        /// <summary>
        /// Fade phase read by Update: 0 is idle, 1 fades the unselected buttons in (set by
        /// MoveDefaultPosition), and 2 fades them out (set by MovePosition).
        /// </summary>
        private int MemTimeState;
        /// <summary>
        /// Seconds waited in phase 1 before the fade-in starts. It is reset to 0 only when that
        /// fade-in completes.
        /// </summary>
        private float MemTimeDelay;

        public CUI_Soldier_Enchant()
        {

        }

        /// <summary>
        /// Walks only the direct children of obj_ and binds each field by the child's name, so a
        /// child that is renamed or missing leaves its fields null. All three mode buttons share
        /// BtnClick, which tells them apart by the clicked object's name.
        /// </summary>
        public void Init(UnityEngine.GameObject obj_)
        {
            for (int i = 0; i < obj_.transform.childCount; i++ )
            {
                UnityEngine.Transform trans_child = obj_.transform.GetChild(i);

                switch (trans_child.name)
                {
                    case "Info":
                        MemInfoGroup = trans_child.gameObject;
                        MemSuccessRate = trans_child.FindChild("text_percent").GetComponent<UILabel>();
                        MemNeedMoney = trans_child.FindChild("text_gold").GetComponent<UILabel>();
                        MemPoint = trans_child.FindChild("text_point").GetComponent<UILabel>();
                        MemPointRate = trans_child.FindChild("text_point_percent").GetComponent<UILabel>();
                        MemPointName = trans_child.FindChild("text2").GetComponent<UILabel>();
                        break;

                    case "Soldier_Enchant":
                        MemEnchantBtn = trans_child.GetComponent<UISprite>();
                        MemEnchantBtn_text = trans_child.FindChild("Name").GetComponent<UILabel>();
                        MemEnchantBtn_textAni = MemEnchantBtn_text.GetComponent<TweenAlpha>();

                        // 버튼 눌렀을시 이벤트 주기.
                        UIEventListener.Get(MemEnchantBtn.transform.gameObject).onClick = BtnClick;
                        break;

                    case "Soldier_Limit":
                        MemLimitBtn = trans_child.GetComponent<UISprite>();
                        MemLimitBtn_text = trans_child.FindChild("Name").GetComponent<UILabel>();
                        MemLimitBtn_textAni = MemLimitBtn_text.GetComponent<TweenAlpha>();

                        // 버튼 눌렀을시 이벤트 주기.
                        UIEventListener.Get(MemLimitBtn.transform.gameObject).onClick = BtnClick;
                        break;

                    case "Soldier_Mix":
                        MemMixBtn = trans_child.GetComponent<UISprite>();
                        MemMixBtn_text = trans_child.FindChild("Name").GetComponent<UILabel>();
                        MemMixBtn_textAni = MemMixBtn_text.GetComponent<TweenAlpha>();

                        // 버튼 눌렀을시 이벤트 주기.
                        UIEventListener.Get(MemMixBtn.transform.gameObject).onClick = BtnClick;
                        break;

                    case "SoldierSlot0":
                        MemSoldierSlot0 = new cSoldierEnchantData(trans_child.gameObject);
                        break;

                    case "SoldierSlot1":
                        MemSoldierSlot1 = new cSoldierEnchantData(trans_child.gameObject);
                        break;

                    case "Gradation":
                        MemNameText = trans_child.FindChild("text").GetComponent<UILabel>();
                        break;
                }
            }
        }

        /// <summary>
        /// Resets the panel into Enchant mode with all buttons visible (DefaultData(0)) and shows
        /// the Enchant title text.
        /// </summary>
        public void Open()
        {
            MemState = eEnchantState.Enchant;
            DefaultData(0);

            MemNameText.text = COtherGameTextXml.GetInstance.GetGameTextData(1701);     // 제련
        }

        /// <summary>
        /// Clears only the two soldier slots. Button positions, colours and the mode stay as they
        /// are until the next Open.
        /// </summary>
        public void Close()
        {
            MemSoldierSlot0.DefaultData();
            MemSoldierSlot1.DefaultData();
        }

        public void Release()
        {
        }

        /// <summary>
        /// Puts the panel back in its empty layout and colours the buttons through SetColor(type_),
        /// where 1 hides the unselected buttons and any other value shows them.
        /// </summary>
        public void DefaultData( byte type_ )
        {
            MemInfoGroup.SetActive(false);
            SetColor(type_);
            MemSoldierSlot0.DefaultData();
            MemSoldierSlot1.DefaultData();

            SetGoldAndRate("0", "0");

            // These x values are the same local positions MoveDefaultPosition tweens back to. The
            // Mix button is never moved, so it is not repositioned here.
            MemEnchantBtn.transform.localPosition = new Vector3(175, MemEnchantBtn.transform.localPosition.y, MemEnchantBtn.transform.localPosition.z);
            MemLimitBtn.transform.localPosition = new Vector3(345, MemLimitBtn.transform.localPosition.y, MemLimitBtn.transform.localPosition.z);

            // Snaps each label tween back to full alpha at its start and stops it, which undoes
            // the PlayForward started by MovePosition.
            MemEnchantBtn_textAni.value = 1.0f;
            MemEnchantBtn_textAni.tweenFactor = 0.0f;
            MemEnchantBtn_textAni.enabled = false;

            MemLimitBtn_textAni.value = 1.0f;
            MemLimitBtn_textAni.tweenFactor = 0.0f;
            MemLimitBtn_textAni.enabled = false;

            MemMixBtn_textAni.value = 1.0f;
            MemMixBtn_textAni.tweenFactor = 0.0f;
            MemMixBtn_textAni.enabled = false;
        }

        /// <summary>
        /// Each case follows the same rule: with slot 1 filled it sends the request for the clicked
        /// button, with only slot 0 filled it shows a notice, and with both empty it switches to
        /// that mode and shows all buttons. After a send, all three colliders are disabled, and
        /// SetCollider turns back on only the current mode's button.
        /// </summary>
        private void BtnClick(UnityEngine.GameObject ptr , System.Object obj_)
        {
            switch (ptr.name)
            {
                    // 은제련
                case "Soldier_Enchant":
                    // Slot 1 can only be filled after slot 0 (see InputData), so this test means
                    // both soldiers are chosen.
                    if (MemSoldierSlot1.MemDataOn)
                    {
                        if (MemSoldierSlot0.MemPk == 0)
                            return;

                        if (MemSoldierSlot1.MemPk == 0)
                            return;


                        // The cost is read back from the label that SetGoldAndRate wrote, with its
                        // symbols stripped. A request is refused when the cost exceeds the
                        // player's money, or when the player has no money at all, even if the cost
                        // is 0.
                        int need_gold = ComputeMoney.GetInstance.RemoveSymbols(MemNeedMoney.text);

                        if( need_gold > CPlayerManager.GetInstance.MyPlayerData.GetMoney() || CPlayerManager.GetInstance.MyPlayerData.GetMoney() == 0)
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, 
                                                                                                              COtherGameTextXml.GetInstance.GetGameTextData(1662), 
                                                                                                              COtherGameTextXml.GetInstance.GetGameTextData(690), 
                                                                                                              COtherGameTextXml.GetInstance.GetGameTextData(1571), 
                                                                                                              COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.GOLDMOVE , 0);
                            return;
                        }

                        // The enchant level is parsed from slot 0's MemEnchant text. For "+4",
                        // Split('+') gives "" and "4", so level is 4. Empty text leaves the level
                        // at 0.
                        byte level = 0;
                        string card_level = MemSoldierSlot0.MemEnchant.text;
                        if (card_level != string.Empty)
                        {
                            string[] card_sliptData = card_level.Split('+');
                            level = byte.Parse(card_sliptData[1]);
                        }

                        // Only levels 0 to 4 are sent. For example, "+5" gives level 5 and shows
                        // notice 992 instead.
                        if (level < 5)
                        {
                            FrmClient.GetInstance.SendCardEnchant(MemSoldierSlot0.MemPk, MemSoldierSlot1.MemPk);
                            // Disabling every button after the send stops repeat clicks while the
                            // request is outstanding.
                            MemEnchantBtn.GetComponent<BoxCollider>().enabled = false;
                            MemLimitBtn.GetComponent<BoxCollider>().enabled = false;
                            MemMixBtn.GetComponent<BoxCollider>().enabled = false;
                        }
                        else
                            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(992));
                    }
                    else
                    {
                        // Slot 0 is filled but slot 1 is not, so the mode cannot change now and
                        // the player is told to add the second soldier.
                        if (MemSoldierSlot0.MemDataOn)
                            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1054));
                        else
                        {
                            // Nothing is selected yet, so the click only switches the mode.
                            // SetColor(0) keeps the other two buttons visible.
                            MemState = eEnchantState.Enchant;
                            SetColor(0);
                            MemNameText.text = COtherGameTextXml.GetInstance.GetGameTextData(1701); // 제련
                        }
                    }
                    
                    break;

                    // 승급제한
                case "Soldier_Limit":
                    if (MemSoldierSlot1.MemDataOn)
                    {
                        if (MemSoldierSlot0.MemPk == 0)
                            return;

                        if (MemSoldierSlot1.MemPk == 0)
                            return;

                        int need_gold = ComputeMoney.GetInstance.RemoveSymbols(MemNeedMoney.text);

                        if (need_gold > CPlayerManager.GetInstance.MyPlayerData.GetMoney() || CPlayerManager.GetInstance.MyPlayerData.GetMoney() == 0)
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                                                                COtherGameTextXml.GetInstance.GetGameTextData(1662),
                                                                COtherGameTextXml.GetInstance.GetGameTextData(690),
                                                                COtherGameTextXml.GetInstance.GetGameTextData(1571),
                                                                COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.GOLDMOVE, 0);
                            return;
                        }

                        // Same gold and slot checks as Enchant, but with no level limit before the
                        // Limit request is sent.
                        FrmClient.GetInstance.OnOverCard(MemSoldierSlot0.MemPk, MemSoldierSlot1.MemPk);
                        MemEnchantBtn.GetComponent<BoxCollider>().enabled = false;
                        MemLimitBtn.GetComponent<BoxCollider>().enabled = false;
                        MemMixBtn.GetComponent<BoxCollider>().enabled = false;
                    }
                    else
                    {
                        if (MemSoldierSlot0.MemDataOn)
                            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(996)); // 승급제한은 용병1만 가능합니다.
                        else
                        {
                            MemState = eEnchantState.Limit;
                            SetColor(0);
                            MemNameText.text = COtherGameTextXml.GetInstance.GetGameTextData(1456);     //승급제한
                        }
                    }
                    
                    break;

                    // 합성
                case "Soldier_Mix":
                    if (MemSoldierSlot1.MemDataOn)
                    {
                        if (MemSoldierSlot0.MemPk == 0)
                            return;

                        if (MemSoldierSlot1.MemPk == 0)
                            return;

                        int need_gold = ComputeMoney.GetInstance.RemoveSymbols(MemNeedMoney.text);

                        if (need_gold > CPlayerManager.GetInstance.MyPlayerData.GetMoney() || CPlayerManager.GetInstance.MyPlayerData.GetMoney() == 0)
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                                                                COtherGameTextXml.GetInstance.GetGameTextData(1662),
                                                                COtherGameTextXml.GetInstance.GetGameTextData(690),
                                                                COtherGameTextXml.GetInstance.GetGameTextData(1571),
                                                                COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.GOLDMOVE, 0);
                            return;
                        }

                        CMyCharacter my_character = CPlayerManager.GetInstance.MyPlayerData;
                        // The Mix request also carries the player's MemID and a constant 1 ahead
                        // of the two soldier pks.
                        FrmClient.GetInstance.OnCombineCard(my_character.MemID, 1, MemSoldierSlot0.MemPk, MemSoldierSlot1.MemPk);
                        MemEnchantBtn.GetComponent<BoxCollider>().enabled = false;
                        MemLimitBtn.GetComponent<BoxCollider>().enabled = false;
                        MemMixBtn.GetComponent<BoxCollider>().enabled = false;
                    }
                    else
                    {
                        if (MemSoldierSlot0.MemDataOn)
                            CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( 1041 )); // 합성은 용병2만 가능합니다.
                        else
                        {
                            MemState = eEnchantState.Mix;
                            SetColor(0);
                            MemNameText.text = COtherGameTextXml.GetInstance.GetGameTextData(1646);     // 합성
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// The selected mode's button and label turn white. With type_ 1 the other two get alpha 0,
        /// and with any other value they get full alpha in the fade colours. Update later overrides
        /// those alphas while a fade runs.
        /// </summary>
        private void SetColor(byte type_)
        {
            if (MemState == eEnchantState.Enchant)
            {
                //int_ 은 1이면 hide 상태.
                if (type_ == 1)
                {
                    MemEnchantBtn.color = new Color(1,1,1);
                    MemLimitBtn.color = new Color32(105, 165, 160, 0);
                    MemMixBtn.color = new Color32(105, 165, 160, 0);
                    MemEnchantBtn_text.color = new Color(1, 1, 1);
                    MemLimitBtn_text.color = new Color32(85, 140, 140, 0);
                    MemMixBtn_text.color = new Color32(85, 140, 140, 0);
                }
                else
                {
                    MemEnchantBtn.color = new Color(1,1,1);
                    MemLimitBtn.color = new Color32(105, 165, 160, 255);
                    MemMixBtn.color = new Color32(105, 165, 160, 255);
                    MemEnchantBtn_text.color = new Color(1, 1, 1);
                    MemLimitBtn_text.color = new Color32(85, 140, 140, 255);
                    MemMixBtn_text.color = new Color32(85, 140, 140, 255);
                }
            }
            else if (MemState == eEnchantState.Limit)
            {
                //int_ 은 1이면 hide 상태.
                if (type_ == 1)
                {
                    MemEnchantBtn.color = new Color32(105, 165, 160, 0);
                    MemLimitBtn.color = new Color(1, 1, 1);
                    MemMixBtn.color = new Color32(105, 165, 160, 0);
                    MemEnchantBtn_text.color = new Color32(85, 140, 140, 0);
                    MemLimitBtn_text.color = new Color(1, 1, 1);
                    MemMixBtn_text.color = new Color32(85, 140, 140, 0);
                }
                else
                {
                    MemEnchantBtn.color = new Color32(105, 165, 160, 255);
                    MemLimitBtn.color = new Color(1, 1, 1);
                    MemMixBtn.color = new Color32(105, 165, 160, 255);
                    MemEnchantBtn_text.color = new Color32(85, 140, 140, 255);
                    MemLimitBtn_text.color = new Color(1, 1, 1);
                    MemMixBtn_text.color = new Color32(85, 140, 140, 255);
                }
            }
            else if (MemState == eEnchantState.Mix)
            {
                //int_ 은 1이면 hide 상태.
                if (type_ == 1)
                {
                    MemEnchantBtn.color = new Color32(105, 165, 160, 0);
                    MemLimitBtn.color = new Color32(105, 165, 160, 0);
                    MemMixBtn.color = new Color(1, 1, 1);
                    MemEnchantBtn_text.color = new Color32(85, 140, 140, 0);
                    MemLimitBtn_text.color = new Color32(85, 140, 140, 0);
                    MemMixBtn_text.color = new Color(1, 1, 1);
                }
                else
                {
                    MemEnchantBtn.color = new Color32(105, 165, 160, 255);
                    MemLimitBtn.color = new Color32(105, 165, 160, 255);
                    MemMixBtn.color = new Color(1, 1, 1);
                    MemEnchantBtn_text.color = new Color32(85, 140, 140, 255);
                    MemLimitBtn_text.color = new Color32(85, 140, 140, 255);
                    MemMixBtn_text.color = new Color(1, 1, 1);
                }
            }
        }

        /// <summary>
        /// Enables only the current mode's button collider, which re-opens input after BtnClick
        /// disabled all three.
        /// </summary>
        public void SetCollider()
        {
            if (MemState == eEnchantState.Enchant)
            {
                MemEnchantBtn.GetComponent<BoxCollider>().enabled = true;
                MemLimitBtn.GetComponent<BoxCollider>().enabled = false;
                MemMixBtn.GetComponent<BoxCollider>().enabled = false;
            }
            else if (MemState == eEnchantState.Limit)
            {
                MemEnchantBtn.GetComponent<BoxCollider>().enabled = false;
                MemLimitBtn.GetComponent<BoxCollider>().enabled = true;
                MemMixBtn.GetComponent<BoxCollider>().enabled = false;
            }
            else if (MemState == eEnchantState.Mix)
            {
                MemEnchantBtn.GetComponent<BoxCollider>().enabled = false;
                MemLimitBtn.GetComponent<BoxCollider>().enabled = false;
                MemMixBtn.GetComponent<BoxCollider>().enabled = true;
            }
        }

        /// <summary>
        /// Each call fills the next empty slot: the first call fills slot 0, the second fills slot
        /// 1, and any later call only shows notice 1109. A null argument is ignored.
        /// </summary>
        public void InputData(CSoldierDataBase data_)
        {
            if (data_ == null)
                return;

            CMercenaryBase merbase = COtherXMLParser.GetInstance.GetMercenaryData( data_.code_);       

            // First soldier. Limit and Mix reset the cost to 0, while Enchant leaves the cost
            // labels as they are.
            if (MemSoldierSlot0.MemDataOn == false)
            {
                if (MemState == eEnchantState.Limit)
                {
                    SetGoldAndRate("0", "0");
                }
                else if (MemState == eEnchantState.Mix)
                {
                    // In Mix mode a soldier whose pk matches cRegistSoldier's entries 1 to 3 is
                    // refused with notice 980. The second slot applies the same check in every
                    // mode.
                    if (data_.pk_ == cRegistSoldier.GetInstance.GetPK(1) ||
                        data_.pk_ == cRegistSoldier.GetInstance.GetPK(2) ||
                        data_.pk_ == cRegistSoldier.GetInstance.GetPK(3))
                    {
                        CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(980));
                        return;
                    }

                    SetGoldAndRate("0", "0");
                }
                

                MemSoldierSlot0.SetData(data_.pk_, data_.code_, data_.enchant_,
                                        data_.level.ToString(), merbase.MemName, (int)merbase.MemRank, (int)merbase.MemTextureNumber);

                // Once the first soldier is set, the selected button slides over and the others
                // fade out and lose their colliders.
                MovePosition();

                // Only Enchant shows the point labels. The rate is half the soldier's
                // enchantpoint, rounded down, so 7 points show "7" and "(+3%)".
                if (MemState == eEnchantState.Enchant)
                {
                    MemPoint.enabled = true;
                    MemPointRate.enabled = true;
                    MemPointName.enabled = true;
                    byte pvalue = SoldierBaseData.GetInstance.MemMercenaryData[MemSoldierSlot0.MemPk].enchantpoint;
                    double pvalue_ = Math.Floor((double)(pvalue / 2.0f));
                    MemPoint.text = pvalue.ToString();
                    MemPointRate.text = "(+" + pvalue_ + "%)";
                }
                else
                {
                    MemPoint.enabled = false;
                    MemPointRate.enabled = false;
                    MemPointName.enabled = false;
                }

                return;
            }

            // The same soldier cannot fill both slots.
            if( data_.pk_ == MemSoldierSlot0.MemPk)
            {
                CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1248)); // 이미 선택된 유닛입니다.
                return;
            }

            if (MemSoldierSlot1.MemDataOn == false)
            {
                if (data_.pk_ == cRegistSoldier.GetInstance.GetPK(1) ||
                    data_.pk_ == cRegistSoldier.GetInstance.GetPK(2) ||
                    data_.pk_ == cRegistSoldier.GetInstance.GetPK(3))
                {
                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(980));
                    return;
                }

                MemSoldierSlot1.SetData(data_.pk_, data_.code_, data_.enchant_, 
                                        data_.level.ToString(), merbase.MemName, (int)merbase.MemRank, (int)merbase.MemTextureNumber);

                // The second soldier sets the cost. Limit uses 900 × (rank² × (overbreak + 1) − 3)
                // + 4000: rank 3 with overbreak 0 gives 900 × 6 + 4000 = 9400, and rank 1 gives
                // 900 × (−2) + 4000 = 2200. Mix costs rank × 1000 at 100%. Both rank and overbreak
                // come from the second soldier.
                switch (MemState)
                {
                    case eEnchantState.Enchant:
                        FindEnchantMoney();
                        break;

                    case eEnchantState.Limit:
                        int rank = (int)merbase.MemRank;
                        int money = 900 * (((rank * rank) * (data_.overbreak + 1)) - 3) + 4000;
                        SetGoldAndRate(money.ToString(), "100");
                        break;

                    case eEnchantState.Mix:
                        SetGoldAndRate(((int)merbase.MemRank * 1000).ToString(), "100");
                        break;
                }

                return;
            }

            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData( 1109 ));  // 재료는 두명까지 선택할 수 있습니다.
        }


        // 제련 비용과 성공률 구하기.
        private void FindEnchantMoney()
        {
            string need_money = string.Empty;
            float rate = 0.0f;

            MemSuccessRate.text = rate + "%";
            MemNeedMoney.text = need_money;
        }

        /// <summary>
        /// Moves the selected button to the Mix button's world position over 0.5 s and starts its
        /// label tween. The Mix button stays in place in Mix mode. The other two buttons lose their
        /// colliders.
        /// </summary>
        public void MovePosition()
        {
            if (MemState == eEnchantState.Enchant)
            {
                iTween.MoveTo(MemEnchantBtn.gameObject, MemMixBtn.transform.position, 0.5f);
                MemEnchantBtn_textAni.PlayForward();

                MemLimitBtn.GetComponent<BoxCollider>().enabled = false;
                MemMixBtn.GetComponent<BoxCollider>().enabled = false;
            }
            if (MemState == eEnchantState.Limit)
            {
                iTween.MoveTo(MemLimitBtn.gameObject, MemMixBtn.transform.position, 0.5f);
                MemLimitBtn_textAni.PlayForward();

                MemEnchantBtn.GetComponent<BoxCollider>().enabled = false;
                MemMixBtn.GetComponent<BoxCollider>().enabled = false;
            }
            if (MemState == eEnchantState.Mix)
            {
                MemMixBtn_textAni.PlayForward();

                MemEnchantBtn.GetComponent<BoxCollider>().enabled = false;
                MemLimitBtn.GetComponent<BoxCollider>().enabled = false;
            }

            // Starting at alpha 1 with phase 2 makes Update fade the other two buttons and labels
            // out.
            MemColor.a = 1.0f;
            MemColor_text.a = 1.0f;
            MemTimeState = 2;

            // The Info group with cost, rate and points is shown only while a soldier is selected.
            MemInfoGroup.SetActive(true);
        }

        /// <summary>
        /// Reverses MovePosition: the selected button tweens back to its local x (175 for Enchant,
        /// 345 for Limit), its label tween is reset, and all three colliders are enabled again.
        /// </summary>
        public void MoveDefaultPosition()
        {
            if (MemState == eEnchantState.Enchant)
            {
                iTween.MoveTo(MemEnchantBtn.gameObject, iTween.Hash("x", 175f, "time", 0.5f, "islocal", true));
                MemEnchantBtn_textAni.value = 1.0f;
                MemEnchantBtn_textAni.tweenFactor = 0.0f;
                MemEnchantBtn_textAni.enabled = false;
            }
            if (MemState == eEnchantState.Limit)
            {
                iTween.MoveTo(MemLimitBtn.gameObject, iTween.Hash("x", 345f, "time", 0.5f, "islocal", true));
                MemLimitBtn_textAni.value = 1.0f;
                MemLimitBtn_textAni.tweenFactor = 0.0f;
                MemLimitBtn_textAni.enabled = false;
            }
            if (MemState == eEnchantState.Mix)
            {
                MemMixBtn_textAni.value = 1.0f;
                MemMixBtn_textAni.tweenFactor = 0.0f;
                MemMixBtn_textAni.enabled = false;
            }

            // Starting at alpha 0 with phase 1 makes Update fade the other two buttons back in
            // after its 0.25 s delay.
            MemColor.a = 0.0f;
            MemColor_text.a = 0.0f;
            MemTimeState = 1;

            MemEnchantBtn.GetComponent<BoxCollider>().enabled = true;
            MemLimitBtn.GetComponent<BoxCollider>().enabled = true;
            MemMixBtn.GetComponent<BoxCollider>().enabled = true;
        }

        #region[ 추가 기능 ]
        /// <summary>
        /// Writes the rate with a "%" suffix and the gold text that BtnClick later parses. The
        /// point labels are recomputed from slot 0's soldier when it is filled, and otherwise show
        /// "0" and "(+0%)".
        /// </summary>
        public void SetGoldAndRate(string gold_, string rate_)
        {
            MemSuccessRate.text = rate_ + "%";
            MemNeedMoney.text = gold_;

            if (MemSoldierSlot0.MemDataOn)
            {
                byte pvalue = SoldierBaseData.GetInstance.MemMercenaryData[MemSoldierSlot0.MemPk].enchantpoint;
                double pvalue_ = Math.Floor((double)(pvalue / 2.0f));
                MemPoint.text = pvalue.ToString();
                MemPointRate.text = "(+" + pvalue_ + "%)";
            }
            else
            {
                MemPoint.text = "0";
                MemPointRate.text = "(+0%)";
            }
        }
        #endregion

        #region[ 정보출력 ]
        /// <summary>
        /// Returns the mode as its enum index: 0 for Enchant, 1 for Limit, 2 for Mix.
        /// </summary>
        public int GetState()
        {
            return (int)MemState;
        }
        #endregion

        /// <summary>
        /// Called every frame to run the fade set by MemTimeState. It writes MemColor and
        /// MemColor_text to the two buttons that are not the current mode.
        /// </summary>
        public void Update()
        {
            if( MemTimeState == 0 )
                return;

            if( MemTimeState == 1 )
            {
                // Phase 1 waits until at least 0.25 s has accumulated before any alpha changes.
                if( MemTimeDelay < 0.25f)
                {
                    MemTimeDelay += UnityEngine.Time.deltaTime;
                    return;
                }

                // Button alpha climbs at 1/0.25 per second and label alpha at 1/0.10 per second.
                // That takes about 0.25 s and 0.1 s from 0 to 1.
                MemColor.a += UnityEngine.Time.deltaTime / (0.25f);
                MemColor_text.a += UnityEngine.Time.deltaTime / (0.10f);


                // The phase ends when the button alpha reaches 1, even if the label has already
                // capped at 1.
                if( MemColor.a >= 1.0f)
                {
                    MemTimeState = 0;
                    MemColor.a = 1.0f;
                    MemTimeDelay = 0.0f;
                }

                if (MemColor_text.a >= 1.0f)
                {
                    MemColor_text.a = 1.0f;
                }

                if (MemState == eEnchantState.Enchant)
                {
                    MemLimitBtn.color = MemColor;
                    MemLimitBtn_text.color = MemColor_text;
                    MemMixBtn.color = MemColor;
                    MemMixBtn_text.color = MemColor_text;
                }
                if (MemState == eEnchantState.Limit)
                {
                    MemEnchantBtn.color = MemColor;
                    MemEnchantBtn_text.color = MemColor_text;
                    MemMixBtn.color = MemColor;
                    MemMixBtn_text.color = MemColor_text;
                }
                if (MemState == eEnchantState.Mix)
                {
                    MemEnchantBtn.color = MemColor;
                    MemEnchantBtn_text.color = MemColor_text;
                    MemLimitBtn.color = MemColor;
                    MemLimitBtn_text.color = MemColor_text;
                }
            }

            // Phase 2 fades out at the same rates with no delay. The phase ends when the button
            // alpha reaches 0.
            if( MemTimeState == 2 )
            {
                MemColor.a -= UnityEngine.Time.deltaTime / (0.25f);
                MemColor_text.a -= UnityEngine.Time.deltaTime / (0.10f);

                if( MemColor.a <= 0.0f)
                {
                    MemTimeState = 0;
                    MemColor.a = 0.0f;
                }

                if( MemColor_text.a <= 0.0f)
                {
                    MemColor_text.a = 0.0f;
                }

                if (MemState == eEnchantState.Enchant)
                {
                    MemLimitBtn.color = MemColor;
                    MemLimitBtn_text.color = MemColor_text;
                    MemMixBtn.color = MemColor;
                    MemMixBtn_text.color = MemColor_text;
                }
                if (MemState == eEnchantState.Limit)
                {
                    MemEnchantBtn.color = MemColor;
                    MemEnchantBtn_text.color = MemColor_text;
                    MemMixBtn.color = MemColor;
                    MemMixBtn_text.color = MemColor_text;
                }
                if (MemState == eEnchantState.Mix)
                {
                    MemEnchantBtn.color = MemColor;
                    MemEnchantBtn_text.color = MemColor_text;
                    MemLimitBtn.color = MemColor;
                    MemLimitBtn_text.color = MemColor_text;
                }
            }
        }

        /// <summary>
        /// Modes in declaration order, so GetState returns 0, 1 or 2.
        /// </summary>
        private enum eEnchantState
        {
            Enchant,
            Limit,
            Mix
        }
    }

}
