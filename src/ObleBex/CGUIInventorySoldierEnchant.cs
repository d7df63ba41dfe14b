/*
 * Runs the soldier enchant popup: a soldier goes into the left slot (index 0 of the slot arrays)
 * and a material into the right slot (index 1), and the popup shows the cost and success rate that
 * CSmeltResolve works out for that pair. MemSlotPK holds both slots' pk_ values, and a zero means
 * the slot is empty. Init must run first, because every other method uses the widgets it looks up.
 * Start sends both pk_ values only when both slots are filled. EftStart then resets a timer that
 * EftUpDate advances on each call until EftEnd; the caller reads GetEftUpDate to know when to keep
 * calling it.
 */
using UnityEngine;

namespace ObleBex
{
    public class CGUIInventorySoldierEnchant
    {
        #region 멤버 변수

		/// <summary>
		/// The popup root is MemObj and the Transform given to Init is MemObj_Parent; ObjOnOff
		/// shows and hides the two together.
		/// </summary>
		GameObject MemObj;
        GameObject MemObj_Parent;

        UIButton MemCloseBtn;

        UILabel MemEnchantPoint;

        UIButton MemStartBtn;
        UILabel MemMoney;
        UILabel MemSuccessPoint;
        UILabel MemSuccessPoint_Bonus;

        /// <summary>
        /// In each slot array, index 0 is the left slot (the soldier being enchanted) and index 1
        /// is the right slot (the material).
        /// </summary>
        UILabel[] MemSlotEnchant = new UILabel[2];
        UILabel[] MemSlotlevel = new UILabel[2];
        UITexture[] MemSlotTexture = new UITexture[2];

        /// <summary>
        /// Holds the left soldier's data for SetData_Material's checks and for EndEnchant's reload
        /// by pk_; until SetData runs it is a freshly constructed instance.
        /// </summary>
        CSoldierDataBase MemSlotLeft = new CSoldierDataBase();


        /// <summary>
        /// Prefix written before every success-rate text this class sets.
        /// </summary>
        string MemNormalColor = "[5BFE5F]";

        /// <summary>
        /// Start needs both entries to be non-zero, so zero works as the empty-slot value.
        /// </summary>
        uint[] MemSlotPK = new uint[2];
        /// <summary>
        /// Current scale of the left slot texture; EftUpDate grows and then shrinks it.
        /// </summary>
        float MemTexturSize = 1.0f;
		
		GameObject SlotLeft;
        GameObject SlotRight;

        GameObject MemEft;
        GameObject MemEftText;
        GameObject MemGoldOutEffect;
        GameObject MemfailEft;
        UILabel MemCenterText;
        UILabel MemFailText;
        UILabel MEmEftMoneyCount;

        UILabel MemUpDateText;

        UILabel MemMaterialText;

        /// <summary>
        /// True while the effect timeline runs; EftStart sets it and EftEnd clears it.
        /// </summary>
        bool MemEftUpDate = false;
        /// <summary>
        /// Chooses the success branch (true) or the fail branch (false) of the effect timeline.
        /// </summary>
        bool MemEftTpye = false;
        /// <summary>
        /// Seconds since EftStart, built up from Time.deltaTime on each EftUpDate call.
        /// </summary>
        float MemShowTime = 0.0f;
        /// <summary>
        /// EftStart resets both guards to 1, and the timed steps at 1.7s and 2.468s move them off
        /// 1, so each step fires once per run.
        /// </summary>
        byte MemEftOrder;
        byte MemEftOrder2;
        #endregion 멤버 변수
        #region 전역 함수(외부 호출 가능)

        //초기화
        public void Init(Transform obj_)
        {
            // Transform.FindChild returns null for a missing path, so a renamed child in the
            // prefab stops Init with an exception at that lookup.
            MemObj_Parent = obj_.gameObject;
            Transform temp = obj_.FindChild("SoulBuildup_PopUp");
            MemObj = temp.gameObject;

			// Label texts come from COtherGameTextXml by numeric id.
			temp.FindChild("Titile/text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1869);

            MemCloseBtn = temp.FindChild("CloseBtn").GetComponent<UIButton>();
            // Close handles several buttons and decides what to do from the clicked object's name.
            UIEventListener.Get(MemCloseBtn.gameObject).onClick = Close;

            MemEnchantPoint = temp.FindChild("ConditionText").GetComponent<UILabel>();
            MemEnchantPoint.transform.FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1897);

            MemStartBtn = temp.FindChild("StartBtn").GetComponent<UIButton>();
            MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1899);
            UIEventListener.Get(MemStartBtn.gameObject).onClick = Start;
            MemMoney = temp.FindChild("StartBtn/moneytext").GetComponent<UILabel>();
            MemSuccessPoint = temp.FindChild("SuccessText").GetComponent<UILabel>();
            MemSuccessPoint.transform.FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1879);
            MemSuccessPoint_Bonus = temp.FindChild("SuccessText/BuffText").GetComponent<UILabel>();

            MemSlotEnchant[0] = temp.FindChild("Slot1/enchant").GetComponent<UILabel>();
            MemSlotlevel[0] = temp.FindChild("Slot1/level").GetComponent<UILabel>();
            MemSlotTexture[0] = temp.FindChild("Slot1/tex_Char").GetComponent<UITexture>();

            MemSlotEnchant[1] = temp.FindChild("Slot2/enchant").GetComponent<UILabel>();
            MemSlotlevel[1] = temp.FindChild("Slot2/level").GetComponent<UILabel>();
            MemSlotTexture[1] = temp.FindChild("Slot2/tex_Char").GetComponent<UITexture>();

            SlotLeft = temp.FindChild("Slot1").gameObject;
            // Both slot objects route clicks to Close; a click on "Slot2" empties the material
            // slot.
            UIEventListener.Get(SlotLeft.gameObject).onClick = Close;

            SlotRight = temp.FindChild("Slot2").gameObject;
            UIEventListener.Get(SlotRight.gameObject).onClick = Close;

            MemMaterialText = temp.FindChild("Slot2/materialtext").GetComponent<UILabel>();
            MemMaterialText.text = COtherGameTextXml.GetInstance.GetGameTextData(1884);

            temp.FindChild("Manual").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1898);
			
			// These effects live under a global UI path, not under the popup, so they stay where
			// they are when the popup is hidden.
			MemEft = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-soldier-enchant01").gameObject;
            MemEftText = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-soldier-sucesstext01").gameObject;
            MemGoldOutEffect = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-coinout01").gameObject;
            MemCenterText = temp.FindChild("CenterText").GetComponent<UILabel>();
            MemFailText = temp.FindChild("FailText").GetComponent<UILabel>();
            MemFailText.text = COtherGameTextXml.GetInstance.GetGameTextData(1903);
            MEmEftMoneyCount = temp.FindChild("eftmoneytext").GetComponent<UILabel>();
            MemfailEft = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-soldier-enchant02").gameObject;

            // The success and fail effects both sit 4 left of and 8 below Slot1, on top of the
            // left slot.
            MemEft.transform.localPosition = new Vector3(SlotLeft.transform.localPosition.x - 4.0f, SlotLeft.transform.localPosition.y - 8.0f, 0.0f);
            MemfailEft.transform.localPosition = new Vector3(SlotLeft.transform.localPosition.x - 4.0f, SlotLeft.transform.localPosition.y - 8.0f, 0.0f);

            MemUpDateText = temp.FindChild("InfoText").GetComponent<UILabel>();
        }
        //on/off
        public void ObjOnOff(int value_)
        {
            // 0 opens and 1 closes; any other value changes nothing.
            if (value_ == 0)
            {
                // The help popup appears only when MemTutorial is 10 or more, and only on the
                // first opening. PlayerPrefs.GetInt returns 0 for a key that was never set, and
                // the key is then set to 1.
                if (10 <= (int)CPlayerManager.GetInstance.MyPlayerData.MemTutorial)
                {
                    CGUIHelpMngr.InvenState = eInventoryState.Upgrade;

                    if (PlayerPrefs.GetInt("Upgrade") == 0)
                    {
                        CGUIHelpMngr.GetInstance.OpenHelpPopup();

                        // Saving right away keeps the flag on disk, so a restart does not show the
                        // help again.
                        PlayerPrefs.SetInt("Upgrade", 1);
                        PlayerPrefs.Save();
                    }
                }

                MemObj.SetActive(true);
                MemObj_Parent.SetActive(true);
            }
            if (value_ == 1)
            {
                CGUIHelpMngr.InvenState = eInventoryState.Default;
                MemObj_Parent.SetActive(false);
                MemObj.SetActive(false);
            }
        }

        public void Close(GameObject ptr_, object obj_)
        {
            if ("CloseBtn" == ptr_.name) { CGUIInventoryMngr.GetInstance.SoldierEnchantClose(); }
            if ("Slot2" == ptr_.name)
            {
                SetData_Material(null);
                MemSlotPK[1] = 0;
            }
        }
        //재련 시작
        public void Start(GameObject ptr_, object obj_)
        {
            // FrontBoxCreate comes before the send; EftUpDate later calls FrontBoxDelete at the
            // 1.7s success step, the 2.468s fail step or the 6s end.
            if (MemSlotPK[0] != 0 && MemSlotPK[1] != 0)
            {
                CNGUIMngr.GetInstance.FrontBoxCreate();
                AsyncSocketSampleApp.FrmClient.GetInstance.SendCardEnchant(MemSlotPK[0], MemSlotPK[1]);
            }
        }

        /// <summary>
        /// Returns 0 while the left slot is empty.
        /// </summary>
        public uint GetLeftPK() { return MemSlotPK[0]; }

        public void SetData(CSoldierDataBase data_)
        {
            // The popup opens even when data_ is null.
            ObjOnOff(0);
            // A null soldier clears only the left slot's labels, texture and pk_; the material
            // slot and cost texts keep their current values.
            if (data_ == null)
            {
                MemSlotEnchant[0].text = string.Empty;
                MemSlotlevel[0].text = string.Empty;
                MemSlotTexture[0].sellectTextureNum = 0;
                MemSlotPK[0] = 0;

                return;
            }

            // The cost and button are first set to their active colours and then greyed again
            // further down.
            byte enchantpoint = data_.enchantpoint;
            MemMoney.text = "0";
            MemMoney.color = new Color(0.98f, 0.83f, 0.51f);

            MemStartBtn.defaultColor = new Color(1.0f, 1.0f, 1.0f);
            MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.83f, 0.9f, 0.95f);
            MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.98f, 0.83f, 0.51f);

            MemSuccessPoint.text = MemNormalColor + "0%";
            // For an enchantpoint of 7, this shows "(+7%)".
            MemEnchantPoint.text = "(+" + enchantpoint.ToString() + "%)";

            // An enchant of 0 shows nothing, and 3 shows "+3".
            if (data_.enchant_ == 0) { MemSlotEnchant[0].text = string.Empty; }
            else { MemSlotEnchant[0].text = "+" + data_.enchant_; }
            MemSlotlevel[0].text = "Lv." + data_.level;
            MemSlotTexture[0].sellectTextureNum = (int)data_.mercenaryBase_.MemTextureNumber;
            MemMaterialText.gameObject.SetActive(true);
            // Empties the material slot and zeroes MemSlotPK[1], so a new soldier never keeps an
            // old material.
            SetData_Material(null);

            MemSlotPK[0] = data_.pk_;
            MemSlotPK[1] = 0;

            MemSlotLeft = data_;
            // Sends the soldier's HP, attack and defense at its current level and enchant to the
            // upgrade popup manager.
            CGUISoldierUpGradePopUpMngr.GetInstance.SetSoldierData(
                SoldierBaseData.GetInstance.SoldierEnchantHp(data_.mercenaryBase_, data_.level, data_.enchant_),
                SoldierBaseData.GetInstance.SoldierEnchantAttack(data_.mercenaryBase_, data_.level, data_.enchant_),
                SoldierBaseData.GetInstance.SoldierEnchantDefense(data_.mercenaryBase_, data_.level, data_.enchant_));

            // MemSlotPK[1] has just been zeroed, so this block runs on every non-null call and
            // leaves the Start button grey until a material is set.
            if (5 == data_.enchant_ || MemSlotPK[1] == 0)
            {
                MemSuccessPoint.text = MemNormalColor + "0%";
                MemSuccessPoint_Bonus.text = string.Empty;

                MemMoney.text = "0";
                MemMoney.color = new Color(0.58f, 0.58f, 0.58f);

                MemStartBtn.defaultColor = new Color(0.58f, 0.58f, 0.58f);
                MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.58f, 0.58f, 0.58f);
                MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.58f, 0.58f, 0.58f);
            }
        }

        /// <summary>
        /// A null material clears the right slot, zeroes its pk_ and greys the cost and Start
        /// button.
        /// </summary>
        public void SetData_Material(CSoldierDataBase data_)
        {
            if (data_ == null)
            {
                MemMaterialText.gameObject.SetActive(true);
                MemSlotEnchant[1].text = string.Empty;
                MemSlotlevel[1].text = string.Empty;
                MemSlotTexture[1].sellectTextureNum = 0;
                MemSlotPK[1] = 0;

                MemSuccessPoint.text = MemNormalColor + "0%";

                MemMoney.text = "0";
                MemMoney.color = new Color(0.58f, 0.58f, 0.58f);

                MemStartBtn.defaultColor = new Color(0.58f, 0.58f, 0.58f);
                MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.58f, 0.58f, 0.58f);
                MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.58f, 0.58f, 0.58f);
            }
            else
            {
                // These active colours are set before the checks below; the two alarm branches
                // change nothing else, so MemSlotPK[1] keeps its previous value.
                MemMoney.color = new Color(0.98f, 0.83f, 0.51f);

                MemStartBtn.defaultColor = new Color(1.0f, 1.0f, 1.0f);
                MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.83f, 0.9f, 0.95f);
                MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.98f, 0.83f, 0.51f);

                // A left soldier at enchant 5 rejects every material with alarm text 957, and
                // picking the left soldier itself as material shows alarm 867.
                if (MemSlotLeft.enchant_ == 5)
                {
                    CGUIInventoryMngr.GetInstance.OpenPopupAlarm(COtherGameTextXml.GetInstance.GetGameTextData(957));
                }
                else if (MemSlotLeft.pk_ == data_.pk_)
                {
                    CGUIInventoryMngr.GetInstance.OpenPopupAlarm(COtherGameTextXml.GetInstance.GetGameTextData(867));
                }
                else
                {
                    // Hides any effect left over from an earlier attempt before the new pair is
                    // shown.
                    EftEnd();
					
					MemMaterialText.gameObject.SetActive(false);
                    if (data_.enchant_ == 0) { MemSlotEnchant[1].text = string.Empty; }
                    else { MemSlotEnchant[1].text = "+" + data_.enchant_; }
                    MemSlotlevel[1].text = "Lv." + data_.level;
                    MemSlotTexture[1].sellectTextureNum = (int)data_.mercenaryBase_.MemTextureNumber;

                    MemSlotPK[1] = data_.pk_;

                    string money_ = string.Empty;
                    float successPoint_ = 0.0f;
                    // GetNeedCardSmelt fills the cost text and success rate through its ref
                    // parameters.
                    CSmeltResolve.GetInstance.GetNeedCardSmelt(MemSlotLeft, data_, ref money_, ref successPoint_);

                    // When both soldiers share MemAttribute, the rate is capped at 100, so 120
                    // shows as 100; otherwise the value is shown as returned.
                    if (MemSlotLeft.mercenaryBase_.MemAttribute == data_.mercenaryBase_.MemAttribute)
                    {
                        successPoint_ = successPoint_ * 1;
                        if (100 <= successPoint_)
                        {
                            successPoint_ = 100.0f;
                        }
                    }

                    // The float is joined with default formatting, so 37.5 gives the prefix
                    // followed by "37.5%".
                    MemSuccessPoint.text = MemNormalColor + successPoint_ + "%";
                    MemMoney.text = money_;
                    // Cost shown with a minus sign in the label that MoneyCount animates when the
                    // effect starts.
                    MEmEftMoneyCount.text = "-" + money_;
                }
            }
        }

        /// <summary>
        /// Refreshes the popup after an attempt by reloading the left soldier through
        /// SoldierBaseData with its pk_, so the labels show the enchant as loaded.
        /// </summary>
        public void EndEnchant()
        {
            MemSlotLeft = SoldierBaseData.GetInstance.LoadCardData(MemSlotLeft.pk_);

            byte enchantpoint = MemSlotLeft.enchantpoint;
            MemMoney.text = "0";
            MemMoney.color = new Color(0.98f, 0.83f, 0.51f);

            MemStartBtn.defaultColor = new Color(1.0f, 1.0f, 1.0f);
            MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.83f, 0.9f, 0.95f);
            MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.98f, 0.83f, 0.51f);

            MemSuccessPoint.text = MemNormalColor + "0%";
            MemEnchantPoint.text = "(+" + enchantpoint.ToString() + "%)";

            if (MemSlotLeft.enchant_ == 0) { MemSlotEnchant[0].text = string.Empty; }
            else { MemSlotEnchant[0].text = "+" + MemSlotLeft.enchant_; }

            // Empties the material slot and greys the button; the block below also clears the
            // bonus text when the reloaded enchant is 5.
            SetData_Material(null);

            if (MemSlotLeft.enchant_ == 5)
            {
                MemSuccessPoint.text = MemNormalColor + "0%";
                MemSuccessPoint_Bonus.text = string.Empty;

                MemMoney.color = new Color(0.58f, 0.58f, 0.58f);

                MemStartBtn.defaultColor = new Color(0.58f, 0.58f, 0.58f);
                MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.58f, 0.58f, 0.58f);
                MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.58f, 0.58f, 0.58f);
            }
            // Sends the reloaded soldier's stats to the upgrade popup manager, as SetData does.
            CGUISoldierUpGradePopUpMngr.GetInstance.SetSoldierData(
                SoldierBaseData.GetInstance.SoldierEnchantHp(MemSlotLeft.mercenaryBase_, MemSlotLeft.level, MemSlotLeft.enchant_),
                SoldierBaseData.GetInstance.SoldierEnchantAttack(MemSlotLeft.mercenaryBase_, MemSlotLeft.level, MemSlotLeft.enchant_),
                SoldierBaseData.GetInstance.SoldierEnchantDefense(MemSlotLeft.mercenaryBase_, MemSlotLeft.level, MemSlotLeft.enchant_));
        }
        /// <summary>
        /// These accessors let the caller start or stop the per-frame calls to EftUpDate.
        /// </summary>
        public void SetEftUpDate(bool bool_) { MemEftUpDate = bool_; }
        public bool GetEftUpDate() { return MemEftUpDate; }

        /// <summary>
        /// Starts the effect timeline: true picks success and false picks fail. The timer and both
        /// step guards are reset, so the caller must then call EftUpDate once per frame while
        /// GetEftUpDate is true.
        /// </summary>
        public void EftStart(bool tpye_)
        {
            MemEftTpye = tpye_;
            MemEftUpDate = true;
            MemShowTime = 0.0f;
            MemEftOrder = 1;
            MemEftOrder2 = 1;
            // The coin effect is placed 95 units left of the Start button, at the button's height.
            MemGoldOutEffect.transform.localPosition = new Vector3(MemStartBtn.transform.localPosition.x - 95.0f
                , MemStartBtn.transform.localPosition.y
                , MemStartBtn.transform.localPosition.z);
            MemGoldOutEffect.SetActive(true);

            // Stops any running iTween on the fail text and puts it back at y 175, so the later
            // move to y 75 starts from the same place on each run.
            iTween.Stop(MemFailText.gameObject);
            MemFailText.transform.localPosition = new Vector3(MemFailText.transform.localPosition.x, 175.0f, MemFailText.transform.localPosition.z);

            MoneyCount();

            // The sound plays only when a "SoundManager" object exists in the scene.
            GameObject SoundTemp = GameObject.Find("SoundManager");
            if (SoundTemp != null)
            {
                SoundTemp.GetComponent<Soundmanager>().OneShotPlay("Ef_0004");
            }
        }
        /// <summary>
        /// Stops the timeline and hides the slot effects and the center text; the coin effect and
        /// money label are hidden elsewhere.
        /// </summary>
        public void EftEnd()
        {
            MemEftUpDate = false;
            MemEft.SetActive(false);
            MemEftText.SetActive(false);
            MemfailEft.SetActive(false);
            MemCenterText.gameObject.SetActive(false);
        }
        /// <summary>
        /// Timeline run by MemShowTime. The material slot clears after 0.15s and the coins hide
        /// after 0.7s. At 1.7s a success opens the upgrade popup and a fail plays its sound. At
        /// 2.468s a fail shows the fail text and calls EndEnchant. Everything ends after 6s.
        /// </summary>
        public void EftUpDate()
        {
            MemShowTime += Time.deltaTime;

            // The chosen effect is switched on again on every call, not only once.
            if (MemEftTpye)
            {
                MemEft.SetActive(true);
            }
            else if (!MemEftTpye)
            {
                MemfailEft.SetActive(true);
            }

            if (MemShowTime > 0.7f)
            {
                MemGoldOutEffect.SetActive(false);
            }

            // For the first 0.4s each call adds 0.002 twice, so x gets the first step and y the
            // second, and MemTexturSize grows by 0.004 per frame; after that it steps back down
            // while it differs from 1.0.
            if (MemShowTime < 0.4f)
            {
                MemSlotTexture[0].transform.localScale = new Vector3(MemTexturSize += 0.002f, MemTexturSize += 0.002f, 0.0f);
            }
            else
            {
                if (MemTexturSize != 1.0f)
                {
                    MemSlotTexture[0].transform.localScale = new Vector3(MemTexturSize -= 0.002f, MemTexturSize -= 0.002f, 0.0f);
                }
            }

            // After 0.15s the material slot looks empty, but MemSlotPK[1] keeps its value until
            // SetData_Material(null) or SetData clears it.
            if (MemShowTime > 0.15f)
            {
                MemSlotEnchant[1].text = string.Empty;
                MemSlotlevel[1].text = string.Empty;
                MemSlotTexture[1].sellectTextureNum = 0;
            }

            // Moving MemEftOrder off 1 (to 2 or 50) keeps this step from running on later frames.
            if (MemShowTime > 1.7f && MemEftOrder == 1)
            {
                if (MemEftTpye)
                {
                    MemEftOrder = 2;

                    GameObject SoundTemp = GameObject.Find("SoundManager");
                    if (SoundTemp != null)
                    {
                        SoundTemp.GetComponent<Soundmanager>().OneShotPlay("Ef_0002");
                    }

                    // On success the upgrade popup opens with the reloaded inventory soldier, and
                    // the front box is removed.
                    CGUISoldierUpGradePopUpMngr.GetInstance.OpenPopUp(eUpGradePopUpState.SoulBuildup, CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad());
                    CNGUIMngr.GetInstance.FrontBoxDelete();
                }
                if (!MemEftTpye)
                {
                    MemfailEft.SetActive(true);
                    MemEftOrder = 50;

                    GameObject SoundTemp = GameObject.Find("SoundManager");
                    if (SoundTemp != null)
                    {
                        SoundTemp.GetComponent<Soundmanager>().OneShotPlay("Ef_0005");
                    }
                }
            }

            // Fail only: the text fades from 1 to 0 and rises to local y 75, both over 2 seconds,
            // and the inventory manager runs EndEnchant.
            if (MemShowTime > 2.468f && MemEftOrder2 == 1 && MemEftTpye != true)
            {
                MemEftOrder2 = 2;
                MemFailText.gameObject.SetActive(true);
                MemFailText.GetComponent<TweenAlpha>().from = 1.0f;
                MemFailText.GetComponent<TweenAlpha>().to = 0.0f;
                MemFailText.GetComponent<TweenAlpha>().duration = 2.0f;
                MemFailText.GetComponent<TweenAlpha>().ResetToBeginning();
                MemFailText.GetComponent<TweenAlpha>().enabled = true;
                iTween.MoveTo(MemFailText.gameObject, iTween.Hash("y", 75.0f, "time", 2.0f, "islocal", true));

                CGUIInventoryMngr.GetInstance.EndEnchant();
                CNGUIMngr.GetInstance.FrontBoxDelete();
            }

            // After 6 seconds the timer goes back to 0, and EftEnd clears MemEftUpDate so
            // GetEftUpDate tells the caller to stop.
            if (MemShowTime > 6.0f && MemEftUpDate)
            {
                CNGUIMngr.GetInstance.FrontBoxDelete();
                EftEnd();
                MemShowTime = 0;
            }
        }

        /// <summary>
        /// First stage of the text fade chain: it holds alpha at 1 (0.763s for the center text, 1s
        /// for the fail text). It then swaps its onFinished handler for AlphaTwoStep, so the next
        /// tween end goes on to the fade-out.
        /// </summary>
        void AlphaStepOne()
        {
            if (MemEftTpye)
            {
                MemCenterText.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                MemCenterText.gameObject.GetComponent<TweenAlpha>().duration = 0.763f;
                MemCenterText.gameObject.GetComponent<TweenAlpha>().from = 1.0f;
                MemCenterText.gameObject.GetComponent<TweenAlpha>().to = 1.0f;
                MemCenterText.gameObject.GetComponent<TweenAlpha>().PlayForward();

                // Removing the handler before adding the next one means each stage runs once per
                // tween end.
                EventDelegate.Remove(MemCenterText.gameObject.GetComponent<TweenAlpha>().onFinished, AlphaStepOne);
                EventDelegate.Add(MemCenterText.gameObject.GetComponent<TweenAlpha>().onFinished, AlphaTwoStep);
            }
            else
            {
                MemFailText.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                MemFailText.gameObject.GetComponent<TweenAlpha>().duration = 1.0f;
                MemFailText.gameObject.GetComponent<TweenAlpha>().from = 1.0f;
                MemFailText.gameObject.GetComponent<TweenAlpha>().to = 1.0f;
                MemFailText.gameObject.GetComponent<TweenAlpha>().PlayForward();

                EventDelegate.Remove(MemFailText.gameObject.GetComponent<TweenAlpha>().onFinished, AlphaStepOne);
                EventDelegate.Add(MemFailText.gameObject.GetComponent<TweenAlpha>().onFinished, AlphaTwoStep);
            }
        }

        /// <summary>
        /// Fades the active text from 1 to 0 (1s for center, 0.5s for fail) and chains EndStep.
        /// </summary>
        void AlphaTwoStep()
        {
            if (MemEftTpye)
            {
                MemCenterText.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                MemCenterText.gameObject.GetComponent<TweenAlpha>().duration = 1.0f;
                MemCenterText.gameObject.GetComponent<TweenAlpha>().from = 1.0f;
                MemCenterText.gameObject.GetComponent<TweenAlpha>().to = 0.0f;
                MemCenterText.gameObject.GetComponent<TweenAlpha>().PlayForward();

                EventDelegate.Remove(MemCenterText.gameObject.GetComponent<TweenAlpha>().onFinished, AlphaTwoStep);
                EventDelegate.Add(MemCenterText.gameObject.GetComponent<TweenAlpha>().onFinished, EndStep);
            }
            else
            {
                MemFailText.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                MemFailText.gameObject.GetComponent<TweenAlpha>().duration = 0.5f;
                MemFailText.gameObject.GetComponent<TweenAlpha>().from = 1.0f;
                MemFailText.gameObject.GetComponent<TweenAlpha>().to = 0.0f;
                MemFailText.gameObject.GetComponent<TweenAlpha>().PlayForward();

                EventDelegate.Remove(MemFailText.gameObject.GetComponent<TweenAlpha>().onFinished, AlphaTwoStep);
                EventDelegate.Add(MemFailText.gameObject.GetComponent<TweenAlpha>().onFinished, EndStep);
            }
        }

        /// <summary>
        /// Puts both labels' tweens back to their entry settings (center fades in over 0.6s while
        /// scaling from 2 to 1 over 0.167s, fail fades in over 0.2s). It removes EndStep from all
        /// three onFinished lists and hides both labels, ready for the next showing.
        /// </summary>
        void EndStep()
        {
            MemFailText.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
            MemCenterText.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
            MemCenterText.gameObject.GetComponent<TweenScale>().ResetToBeginning();

            MemCenterText.gameObject.GetComponent<TweenAlpha>().duration = 0.6f;
            MemCenterText.gameObject.GetComponent<TweenAlpha>().from = 0.0f;
            MemCenterText.gameObject.GetComponent<TweenAlpha>().to = 1.0f;
            MemCenterText.GetComponent<TweenScale>().duration = 0.167f;
            MemCenterText.GetComponent<TweenScale>().from = new Vector3(2.0f, 2.0f, 0.0f);
            MemCenterText.GetComponent<TweenScale>().to = new Vector3(1.0f, 1.0f, 0.0f);
            MemFailText.gameObject.GetComponent<TweenAlpha>().duration = 0.2f;
            MemFailText.gameObject.GetComponent<TweenAlpha>().from = 0.0f;
            MemFailText.gameObject.GetComponent<TweenAlpha>().to = 1.0f;

            EventDelegate.Remove(MemFailText.GetComponent<TweenAlpha>().onFinished, EndStep);
            EventDelegate.Remove(MemCenterText.GetComponent<TweenAlpha>().onFinished, EndStep);
            EventDelegate.Remove(MemCenterText.GetComponent<TweenScale>().onFinished, EndStep);

            MemCenterText.gameObject.SetActive(false);
            MemFailText.gameObject.SetActive(false);
        }

        /// <summary>
        /// Success only: grows the center text from 1 to 1.1 over 0.63s, then hands over to
        /// ScaleTwoStep.
        /// </summary>
        void ScaleOneStep()
        {
            if (MemEftTpye)
            {
                MemCenterText.GetComponent<TweenScale>().ResetToBeginning();
                MemCenterText.GetComponent<TweenScale>().duration = 0.63f;
                MemCenterText.GetComponent<TweenScale>().from = new Vector3(1.0f, 1.0f, 0.0f);
                MemCenterText.GetComponent<TweenScale>().to = new Vector3(1.1f, 1.1f, 0.0f);
                MemCenterText.GetComponent<TweenScale>().PlayForward();

                EventDelegate.Remove(MemCenterText.GetComponent<TweenScale>().onFinished, ScaleOneStep);
                EventDelegate.Add(MemCenterText.GetComponent<TweenScale>().onFinished, ScaleTwoStep);
            }
        }
        /// <summary>
        /// Brings the center text back from 1.1 to 1 over 0.07s and detaches itself, which ends the
        /// scale chain.
        /// </summary>
        void ScaleTwoStep()
        {
            if (MemEftTpye)
            {
                MemCenterText.GetComponent<TweenScale>().ResetToBeginning();
                MemCenterText.GetComponent<TweenScale>().duration = 0.07f;
                MemCenterText.GetComponent<TweenScale>().from = new Vector3(1.1f, 1.1f, 0.0f);
                MemCenterText.GetComponent<TweenScale>().to = new Vector3(1.0f, 1.0f, 0.0f);
                MemCenterText.GetComponent<TweenScale>().PlayForward();

                EventDelegate.Remove(MemCenterText.GetComponent<TweenScale>().onFinished, ScaleTwoStep);
            }
        }

        /// <summary>
        /// Each handler added here removes itself when it fires, so one run adds each handler once.
        /// </summary>
        void MoneyCount()
        {
            MEmEftMoneyCount.gameObject.SetActive(true);
            EventDelegate.Add(MEmEftMoneyCount.GetComponent<TweenAlpha>().onFinished, NextMoneyCountAlpha);
            EventDelegate.Add(MEmEftMoneyCount.GetComponent<TweenPosition>().onFinished, NextMoneyCountPos);
            MEmEftMoneyCount.GetComponent<TweenAlpha>().PlayForward();
            MEmEftMoneyCount.GetComponent<TweenPosition>().PlayForward();
        }
        /// <summary>
        /// After the first alpha tween ends, the label fades from 1 to 0 over 1 second.
        /// </summary>
        void NextMoneyCountAlpha()
        {
            MEmEftMoneyCount.GetComponent<TweenAlpha>().ResetToBeginning();
            MEmEftMoneyCount.GetComponent<TweenAlpha>().duration = 1.0f;
            MEmEftMoneyCount.GetComponent<TweenAlpha>().from = 1.0f;
            MEmEftMoneyCount.GetComponent<TweenAlpha>().to = 0.0f;
            EventDelegate.Remove(MEmEftMoneyCount.GetComponent<TweenAlpha>().onFinished, NextMoneyCountAlpha);
            MEmEftMoneyCount.GetComponent<TweenAlpha>().PlayForward();
        }

        /// <summary>
        /// When the position tween ends, the alpha tween is set back to 0 to 1 for the next run and
        /// the label is hidden.
        /// </summary>
        void NextMoneyCountPos()
        {
            MEmEftMoneyCount.GetComponent<TweenAlpha>().ResetToBeginning();
            MEmEftMoneyCount.GetComponent<TweenPosition>().ResetToBeginning();
            MEmEftMoneyCount.GetComponent<TweenAlpha>().duration = 1.0f;
            MEmEftMoneyCount.GetComponent<TweenAlpha>().from = 0.0f;
            MEmEftMoneyCount.GetComponent<TweenAlpha>().to = 1.0f;
            EventDelegate.Remove(MEmEftMoneyCount.GetComponent<TweenPosition>().onFinished, NextMoneyCountPos);
            MEmEftMoneyCount.gameObject.SetActive(false);
        }

        /// <summary>
        /// Clones MemUpDateText under the same parent and moves the clone from (312, 40) to (312,
        /// 120) with its TweenPosition.
        /// </summary>
        void CreateTextTween(string text_)
        {
            GameObject NewText = Object.Instantiate(MemUpDateText.gameObject) as GameObject;
            NewText.transform.parent = MemUpDateText.transform.parent;
            NewText.transform.localScale = MemUpDateText.transform.localScale;
            NewText.transform.localPosition = MemUpDateText.transform.localPosition;
            NewText.name = "LevelUPText";
            NewText.SetActive(true);
            NewText.GetComponent<UILabel>().text = text_;
            NewText.AddComponent<InjectionAlphaStartTime>();
            TweenPosition Tweening = NewText.GetComponent<TweenPosition>();
            Tweening.from = new Vector3(312.0f, 40.0f, 0.0f);
            Tweening.to = new Vector3(312.0f, 120.0f, 0.0f);
            Tweening.PlayForward();
        }

        /// <summary>
        /// Returns the Start button's object.
        /// </summary>
        public GameObject GetTutorialBtn() { return MemStartBtn.gameObject; }
        #endregion 전역 함수(외부 호출 가능)
    }
}
