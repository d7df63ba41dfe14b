/*
 * Runs a two-slot soldier merge popup. Init finds the widgets under the passed transform and wires
 * the close, start and right-slot clicks. SetData puts a base soldier in the left slot and empties
 * the right slot. SetData_Material then checks a second soldier against the fixed level, enchant
 * and rank rules, shows the cost from CSmeltResolve and records its pk. Start re-checks both slots
 * and sends the two recorded pks to the server through OnCombineCard, while StartEffect and
 * EndCombnine play the merge tweens and reset the slots. Init must run before any other call,
 * since every method uses the widgets it stores.
 */
using UnityEngine;

namespace ObleBex {
    //*------------------------------------------------------------------
    // class    : CGUIInventorySoldierCombine
    // Description	: 강화관련 GUI Script
    //------------------------------------------------------------------
    public class CGUIInventorySoldierCombine {
#region Const Value
        /// <summary>
        /// Both soldiers need at least this level; the checks use &lt;, so level 30 passes and 29
        /// fails.
        /// </summary>
        private const int MemCombineLevel = 30;
        /// <summary>
        /// Enchant must equal this exactly because the checks use !=, so both +4 and +6 fail.
        /// </summary>
        private const int MemCombineEnchant = 5;
#endregion

        private GameObject MemObj;
        private GameObject MemObj_Parent;
        private UIButton MemCloseBtn;
        private UIButton MemStartBtn;
        private UILabel MemMoney;
        private UILabel MemSuccessPoint;
        private GameObject SlotRight;
        private UILabel MemMaterialText;

        private TweenAlpha MemSoltoneAlpha;//합성시 사라지게하기
        private TweenAlpha MemSolttwoAlpha;//합성시 사라지게하기
        /// <summary>
        /// SetEffect rewrites the from and to of both position tweens before each reset or play, so
        /// endpoints set in the editor are overwritten.
        /// </summary>
        private TweenPosition MemSoltonePos;//합성시 사라지게하기
        private TweenPosition MemSoltTwoPos;//합성시 사라지게하기



        /// <summary>
        /// StartCostText plays these forward. Their onFinished callbacks, CostAlphaOne and
        /// CostTextPos, then flip the alpha direction and hide the label.
        /// </summary>
        private TweenAlpha MemCostTextAlpha;//합성비용 나타나게하기
        private TweenPosition MemCostTextPos;//합성비용 나타나게하기
        private UILabel              MemCostText;                 //합성비용
        /// <summary>
        /// Lives outside the popup hierarchy and is found by absolute scene path in Init.
        /// StartEffect shows it; Close and CostAlphaOne hide it.
        /// </summary>
        private GameObject MemGoldOutEffect; //골드이펙트

        /// <summary>
        /// Index 0 is the left base slot and index 1 the right material slot, matching Slot1, Slot2
        /// and the order of MemSlotPK.
        /// </summary>
        private UILabel[] MemSlotEnchant = new UILabel[2];
        private UILabel[] MemSlotlevel = new UILabel[2];
        private UITexture[] MemSlotTexture = new UITexture[2];

        /// <summary>
        /// Both slots start as empty CSoldierDataBase objects rather than null. An emptied right
        /// slot is replaced with a new object, not set to null.
        /// </summary>
        private CSoldierDataBase MemSlotLeft = new CSoldierDataBase();
        private CSoldierDataBase MemSlotRight = new CSoldierDataBase();

        /// <summary>
        /// NGUI colour tag put in front of the success-rate text so that the label draws in this
        /// colour.
        /// </summary>
        private string MemNormalColor = "[b5e9fe]";

        //서버에 전송해줄 피케이 한쌍
        uint[] MemSlotPK = new uint[2];


        //*------------------------------------------------------------------
        // class    : Init
        // Description	: 초기화
        //------------------------------------------------------------------
        public void Init(Transform obj_) {
            // The passed transform is the outer container and the popup is its SoulMix_PopUp
            // child; ObjOnOff toggles both.
            MemObj_Parent = obj_.gameObject;
            Transform parent = obj_.FindChild("SoulMix_PopUp");
            MemObj = parent.gameObject;
            parent.FindChild("Titile/text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.Other_Mix);

            //닫기 버튼
            MemCloseBtn = parent.FindChild("CloseBtn").GetComponent<UIButton>();
            // Close serves both the close button and the right slot, and tells them apart by
            // GameObject name.
            UIEventListener.Get(MemCloseBtn.gameObject).onClick = Close;

            //버튼
            MemStartBtn = parent.FindChild("StartBtn").GetComponent<UIButton>();
            // Start is the click handler defined below; this class derives from nothing, so the
            // name has no Unity meaning here.
            UIEventListener.Get(MemStartBtn.gameObject).onClick = Start;


            MemMoney = parent.FindChild("StartBtn/moneytext").GetComponent<UILabel>();
            MemSuccessPoint = parent.FindChild("SuccessText").GetComponent<UILabel>();
            MemSuccessPoint.transform.FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.Combine_SuccessPoint_Text);

            
            MemSlotEnchant[0] = parent.FindChild("Slot1/Slot1_Ebg/enchant").GetComponent<UILabel>();
            MemSlotlevel[0] = parent.FindChild("Slot1/Slot1_Ebg/level").GetComponent<UILabel>();
            MemSlotTexture[0] = parent.FindChild("Slot1/Slot1_Ebg/tex_Char").GetComponent<UITexture>();

            MemSlotEnchant[1] = parent.FindChild("Slot2/Slot2_Ebg/enchant").GetComponent<UILabel>();
            MemSlotlevel[1] = parent.FindChild("Slot2/Slot2_Ebg/level").GetComponent<UILabel>();
            MemSlotTexture[1] = parent.FindChild("Slot2/Slot2_Ebg/tex_Char").GetComponent<UITexture>();

            SlotRight = parent.FindChild("Slot2").gameObject;
            // Clicking the right slot goes to Close, which matches the name Slot2 and empties the
            // material slot.
            UIEventListener.Get(SlotRight.gameObject).onClick = Close;

            MemMaterialText = parent.FindChild("Slot2/Slot2_Ebg/materialtext").GetComponent<UILabel>();
            MemMaterialText.text = COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.Combine_MaterilText);

            parent.FindChild("ConditionText").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.Combine_ConditionText);
            parent.FindChild("ConditionText/Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.Combine_ConditionDetail);
            parent.FindChild("Manual").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.Combine_Change_Text);





            // The alpha tweens sit on the inner _Ebg objects and the position tweens on the slot
            // roots, so one slot can fade and slide at once.
            MemSoltoneAlpha = parent.FindChild("Slot1/Slot1_Ebg").gameObject.GetComponent<TweenAlpha>();
            MemSolttwoAlpha = parent.FindChild("Slot2/Slot2_Ebg").gameObject.GetComponent<TweenAlpha>();
            MemSoltonePos = parent.FindChild("Slot1").gameObject.GetComponent<TweenPosition>();
            MemSoltTwoPos = SlotRight.gameObject.GetComponent<TweenPosition>();




            parent.FindChild("StartBtn/text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.Combine_UPgrade_Text);
            MemCostTextAlpha = parent.FindChild("StartBtn/cost_text").GetComponent<TweenAlpha>();
            MemCostTextPos = parent.FindChild("StartBtn/cost_text").GetComponent<TweenPosition>();
            MemCostText = parent.FindChild("StartBtn/cost_text").GetComponent<UILabel>();
            // Looked up once by absolute path, so the Effect object and its coin child must
            // already exist in the scene when Init runs.
            MemGoldOutEffect = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-coinout01").gameObject;

        }


            //*------------------------------------------------------------------
            // class    : ObjOnOff
            // Description	: 오브젝트 On Off
            //------------------------------------------------------------------
        public void ObjOnOff(int value_) {
            // 0 opens the popup and 1 closes it. Any other value leaves visibility alone, but the
            // tween reset below still runs.
            if (value_ == 0) {
                CGUIHelpMngr.InvenState = eInventoryState.Mix;

                // The help popup shows only on the first open. GetInt returns 0 for an unset key,
                // and saving 1 suppresses the popup on later opens.
                if (PlayerPrefs.GetInt("Mix") == 0) {
                    CGUIHelpMngr.GetInstance.OpenHelpPopup();
                    PlayerPrefs.SetInt("Mix", 1);
                    PlayerPrefs.Save();
                }

                MemObj.SetActive(true);
                MemObj_Parent.SetActive(true);
            }

            if (value_ == 1) {
                CGUIHelpMngr.InvenState = eInventoryState.Default;
                MemObj_Parent.SetActive(false);
                MemObj.SetActive(false);
                
            }

            // SetEffect restores the slide endpoints before ResetToBeginning, so each reset
            // returns the slots to their start positions.
            SetEffect();
            MemSoltoneAlpha.ResetToBeginning();
            MemSoltonePos.ResetToBeginning();
            MemSolttwoAlpha.ResetToBeginning();
            MemSoltTwoPos.ResetToBeginning();

            // Puts both portrait textures back at their resting offset.
            MemSlotTexture[0].transform.localPosition = new Vector3(-16f, -1f, 0f);
            MemSlotTexture[1].transform.localPosition = new Vector3(-16f, -1f, 0f);


        }

        //*------------------------------------------------------------------
            // class    : GetLeftPK
            // Description	: 왼쪽 PK를 전송
            //------------------------------------------------------------------
        public uint GetLeftPK() {
            // Returns the base soldier's pk as set by SetData. SetData_Material(null) and
            // EndCombnine leave this value alone.
            return MemSlotPK[0];
        }


            /// <summary>
            /// If neither name matches, the handler only resets the animation state and hides the
            /// gold effect.
            /// </summary>
            public void Close(GameObject ptr_, System.Object obj_) {
                // 작은 아이콘 누를때
                if ("CloseBtn" == ptr_.name) {
                    // The inventory manager closes the popup, and the reset below still runs
                    // afterwards.
                    CGUIInventoryMngr.GetInstance.SoldierCombineClose();
                }

                if ("Slot2" == ptr_.name) {
                    // Passing null empties the right slot, zeroes its pk and shows the cost and
                    // rate as zero.
                    SetData_Material(null);
                }

                SetEffect();
                MemSoltoneAlpha.ResetToBeginning();
                MemSoltonePos.ResetToBeginning();
                MemSolttwoAlpha.ResetToBeginning();
                MemSoltTwoPos.ResetToBeginning();

                MemSlotTexture[0].transform.localPosition = new Vector3(-16f, -1f, 0f);
                MemSlotTexture[1].transform.localPosition = new Vector3(-16f, -1f, 0f);

                MemGoldOutEffect.SetActive(false);
            }


            public void Start(GameObject ptr_, System.Object obj_) {
                // 두개 선택이 안되어있다면
                if (0 == MemSlotRight.pk_) {
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.NOTIFY), COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.ERROR_NETWORK_SLOT), COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.OK), string.Empty, ePopUpWhere.NONE);
                    return;
                }
                if (null == MemSlotRight) {
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.NOTIFY), COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.ERROR_NETWORK_SLOT), COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.OK), string.Empty, ePopUpWhere.NONE);
                    return;
                }

                // 레벨제한
                if (MemSlotLeft.level< MemCombineLevel || MemSlotLeft.enchant_ != MemCombineEnchant
                    || MemSlotRight.level < MemCombineLevel || MemSlotRight.enchant_ != MemCombineEnchant
                    || MemSlotLeft.mercenaryBase_.MemRank != MemSlotRight.mercenaryBase_.MemRank) {
                    // Applies the same rules to both soldiers, including the left one, because
                    // SetData does not check it. Example: left Lv.30 +5 and right Lv.35 +5 of the
                    // same rank pass; a right soldier at +4 or of another rank opens this popup.
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.NOTIFY), COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.NEED_LEVEL), COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.OK), string.Empty, ePopUpWhere.NONE);
                    return;
                }

                CNGUIMngr.GetInstance.FrontBoxCreate();
                CMyCharacter chr_ = CPlayerManager.GetInstance.MyPlayerData;
                // Sends the player ID, the literal 1, and the two pks with the base first and the
                // material second.
                AsyncSocketSampleApp.FrmClient.GetInstance.OnCombineCard(chr_.MemID, 1, MemSlotPK[0], MemSlotPK[1]);
            }




            //*------------------------------------------------------------------
            // class    : SetData
            // Description	: 선택된 데이터 On Off
            //------------------------------------------------------------------
        public void SetData(CSoldierDataBase data_) {
            // Opens the popup first, so even a null argument shows it; null then keeps the
            // previous slot contents.
            ObjOnOff(0);

            if (data_ == null) { return;}

            // Resets the cost, colours and success rate to the idle state before filling the left
            // slot.
            MemMoney.text = "0";
            MemMoney.color = new Color(0.98f, 0.83f, 0.51f);
            MemStartBtn.defaultColor = new Color(1, 1, 1);
            MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.83f, 0.9f, 0.95f);
            MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.98f, 0.83f, 0.51f);
            MemSuccessPoint.text = MemNormalColor+"0%";


            // 아이콘 이미지
            if (0 == data_.enchant_) {
                // Enchant 0 shows no label; otherwise a value such as 3 shows as +3.
                MemSlotEnchant[0].text = string.Empty;
            } else {
                MemSlotEnchant[0].text = "+" + data_.enchant_;
            }
            
            MemSlotlevel[0].text = "Lv." + data_.level;

            // The portrait is chosen by the soldier's texture number.
            MemSlotTexture[0].sellectTextureNum = (int)data_.mercenaryBase_.MemTextureNumber;

            MemMaterialText.gameObject.SetActive(true);
            // Choosing a new base always empties the material slot, so the previous material does
            // not carry over to the new base.
            SetData_Material(null);
            MemSlotPK[0] = data_.pk_;
            MemSlotPK[1] = 0;
            MemSlotLeft = data_;
        }

        //*------------------------------------------------------------------
            // class    : SetData_Material
            // Description	: 선택된 소재 데이터
            //------------------------------------------------------------------
        public void SetData_Material(CSoldierDataBase data_) {
            // Null empties the right slot and greys out the start button.
            if(data_ == null) {
                MemMaterialText.gameObject.SetActive(true);
                MemSlotEnchant[1].text = string.Empty;
                MemSlotlevel[1].text = string.Empty;
                MemSlotTexture[1].sellectTextureNum = 0;
                MemSlotPK[1] = 0;
                MemSlotRight = new CSoldierDataBase();
                MemMoney.text = "0";
                MemMoney.color = new Color(0.98f, 0.83f, 0.51f);
                MemStartBtn.defaultColor = new Color(0.58f, 0.58f, 0.58f);
                MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.83f, 0.9f, 0.95f);
                MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.98f, 0.83f, 0.51f);
                MemSuccessPoint.text = MemNormalColor + "0%";
                return;
            }

            // 같은 용병이 선택되있다면
            if (MemSlotLeft.pk_ == data_.pk_) {
                // Choosing the base soldier itself as material is refused by comparing pks; the
                // right slot keeps what it had.
                CGUIInventoryMngr.GetInstance.OpenPopupAlarm(COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.Altergy_Text));
                return;
            }

            // 합성조건이 아니라면
            if (data_.level < MemCombineLevel || data_.enchant_ != MemCombineEnchant || data_.mercenaryBase_.MemRank != MemSlotLeft.mercenaryBase_.MemRank) {
                // A failing material is not stored, so MemSlotRight and MemSlotPK[1] keep their
                // previous values while the cost and button turn grey. Example: a Lv.40 +5 soldier
                // of another rank fails on rank alone.
                MemSuccessPoint.text = COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.Algesys_Text);
                MemMoney.color = new Color(0.58f, 0.58f, 0.58f);
                MemStartBtn.defaultColor = new Color(0.58f, 0.58f, 0.58f);
                MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.58f, 0.58f, 0.58f);
                MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.58f, 0.58f, 0.58f);
                CGUIInventoryMngr.GetInstance.OpenPopupAlarm(COtherGameTextXml.GetInstance.GetGameTextData((int)eOtherGameTextXml.ERROR_NOCONDITTION));
                return;
            }

            MemStartBtn.defaultColor = new Color(1, 1, 1);
            MemMaterialText.gameObject.SetActive(false);

            //아이콘 이미지
            if (0 == data_.enchant_) {
                MemSlotEnchant[1].text = string.Empty;
            } else {
                MemSlotEnchant[1].text = "+" + data_.enchant_;
            }
            
            MemSlotlevel[1].text = "Lv." + data_.level;
            // After this the material's pk is recorded. The cost comes from the left soldier only,
            // is written into a string by ref and shown as is, and the success rate is always
            // shown as 100%.
            MemSlotTexture[1].sellectTextureNum = (int)data_.mercenaryBase_.MemTextureNumber;

            // 조건을 충족했다면
            MemSlotPK[1] = data_.pk_;

            //강화비용
            string NeedMoney = string.Empty;
            
            //강화비용 계산식
            CSmeltResolve.GetInstance.GetNeedCardMix(MemSlotLeft, ref NeedMoney);

            //강화 성공률
            
                MemSuccessPoint.text = MemNormalColor+"100%";

            //비용
            MemMoney.text = NeedMoney;

            //슬롯우
            MemSlotRight = data_;
        }


        //*------------------------------------------------------------------
            // class    : EndCombnine
            // Description	: 강화후 데이터 초기화
            //------------------------------------------------------------------
        public void EndCombnine() {
            // Restores the idle cost and button look after a merge, then redraws the left enchant
            // label from MemSlotLeft's current enchant_.
            MemMoney.text = "0";
            MemMoney.color = new Color(0.98f, 0.83f, 0.51f);
            MemStartBtn.defaultColor = new Color(1, 1, 1);
            MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.83f, 0.9f, 0.95f);
            MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.98f, 0.83f, 0.51f);
            MemSuccessPoint.text = MemNormalColor+"0%";
             if (0 == MemSlotLeft.enchant_) {
                MemSlotEnchant[0].text = string.Empty;
            } else {
                MemSlotEnchant[0].text = "+" + MemSlotLeft.enchant_;
            }
            
            SetData_Material(null);
            MemSlotRight = new CSoldierDataBase();

            // Resets the slide endpoints and rewinds all four slot tweens, as ObjOnOff and Close
            // do.
            SetEffect();
            MemSoltoneAlpha.ResetToBeginning();
            MemSoltonePos.ResetToBeginning();
            MemSolttwoAlpha.ResetToBeginning();
            MemSoltTwoPos.ResetToBeginning();

            MemSlotTexture[0].transform.localPosition = new Vector3(-16f, -1f, 0f);
            MemSlotTexture[1].transform.localPosition = new Vector3(-16f, -1f, 0f);
        }


        //*------------------------------------------------------------------
            // class    : StartEffect
            // Description	: 강화 시작시 이펙트
            //------------------------------------------------------------------
        public void StartEffect() {
            // Timing: the gold effect appears at once, 62 units left of the start button. Both
            // slots then wait 1.25 s before they slide and fade over 0.1 s.
            SetEffect();
            MemGoldOutEffect.SetActive(true);
            MemGoldOutEffect.transform.localPosition = new Vector3(MemStartBtn.transform.localPosition.x - 62f, MemStartBtn.transform.localPosition.y, MemStartBtn.transform.localPosition.z);

            MemSoltoneAlpha.duration = 0.1f;
            MemSoltoneAlpha.delay = 1.25f;
            MemSoltonePos.duration = 0.1f;
            MemSoltonePos.delay = 1.25f;
            MemSoltoneAlpha.PlayForward();
            MemSoltonePos.PlayForward();

            // The cost text starts between the two slot setups, so it plays at once while both
            // slots are still waiting out their delay.
            StartCostText();

            MemSolttwoAlpha.duration = 0.1f;
            MemSolttwoAlpha.delay = 1.25f;
            MemSoltTwoPos.duration = 0.1f;
            MemSoltTwoPos.delay = 1.25f;
            MemSolttwoAlpha.PlayForward();
            MemSoltTwoPos.PlayForward();


        }


        public void StartCostText() {
            // Shows the current cost with a minus sign, so a cost of 1500 appears as -1500.
            MemCostText.text = "-" + MemMoney.text;

            MemCostText.gameObject.SetActive(true);
            MemCostTextAlpha.PlayForward();
            MemCostTextPos.PlayForward();

            // When the alpha tween finishes, CostAlphaOne replays it as a fade-out. When the
            // position tween finishes, CostTextPos rewinds both tweens and hides the label.
            EventDelegate.Add(MemCostTextAlpha.onFinished, CostAlphaOne);
            EventDelegate.Add(MemCostTextPos.onFinished, CostTextPos);
            

        }


        /// <summary>
        /// Restarts the alpha tween as a one-second fade from 1 to 0 after its first forward run,
        /// and hides the gold effect.
        /// </summary>
        void CostAlphaOne() {
            MemCostTextAlpha.ResetToBeginning();
            MemCostTextAlpha.duration = 1f;  
            MemCostTextAlpha.from = 1f;
            MemCostTextAlpha.to = 0f;
            MemCostTextAlpha.PlayForward();

            MemGoldOutEffect.SetActive(false);
        }

        /// <summary>
        /// Restores the alpha tween's 0 to 1 direction and one-second length so the next
        /// StartCostText fades the text in again.
        /// </summary>
        void CostTextPos() {
            MemCostTextAlpha.ResetToBeginning();
            MemCostTextPos.ResetToBeginning();

            MemCostTextAlpha.duration = 1f;  
            MemCostTextAlpha.from = 0f;
            MemCostTextAlpha.to = 1f;

            MemCostText.gameObject.SetActive(false);
        }



        /// <summary>
        /// Slot one slides right from x 324 to 430 and slot two slides left from 520 to 432, so the
        /// two slots meet near x 431 at y 71.
        /// </summary>
        private void SetEffect() {
            MemSoltonePos.from = new Vector3(324, 71, 0);
            MemSoltonePos.to = new Vector3(430, 71, 0);

            MemSoltTwoPos.from = new Vector3(520, 71, 0);
            MemSoltTwoPos.to = new Vector3(432, 71, 0);
        }



    }
}
