/*
 * Shows the result of a dungeon sweep: a win or lose header, up to three dropped reward slots, a
 * count-up of gold and experience, and experience bars for the player (row 0) and three soldiers
 * (rows 1 to 3). Init binds widgets by child name once. Open and UpdateData then fill them from
 * the shared CClearItemData, CPlayerManager and cRegistSoldier state. On each frame, and only when
 * the dungeon was cleared, Update advances the three-second gold and experience count-up and then
 * each CCharInfo bar animation. The nested CItemSlotData and CCharInfo each wrap one reward slot
 * or one character row.
 */
using UnityEngine;

namespace ObleBex
{
    public class CUI_DGSweepReward : INGUIWin
    {
        /// <summary>
        /// Seconds over which the gold and experience labels count up from 0 to the cleared totals.
        /// </summary>
        private const float MemRewardExpTime = 3.0f;

        private GameObject MemWinGroup;
        private GameObject MemLoseGroup;
        private UILabel MemDungeonName;
        private UILabel MemGold;
        private UILabel MemEXP;
        private GameObject MemOkBtn;

        private CCharInfo[] MemResultCharList;              //경험치 보여질 전투 캐릭터들
        private CItemSlotData[] MemItemSlotDataList;        //보여질 아이템들

        /// <summary>
        /// Elapsed count-up time. Open and UpdateData reset it to 0, and it is reset again when the
        /// count-up ends.
        /// </summary>
        private float MemTime;
        /// <summary>
        /// Only the Exp state runs the count-up; UpdateReward switches it to End once
        /// MemRewardExpTime has passed.
        /// </summary>
        private CUI_DungeonClear.eDungeonClearStart_Reward MemState_Reward;


        //*****************************************************************
        public override bool BeforeLoading()
        { 
            return true; 
        }
        /// <summary>
        /// Walks the direct children of the window once and binds each known name. A child whose
        /// name is absent leaves its field or array entry null, and Open and UpdateData skip null
        /// item slots. The arrays must exist before the loop, because the CharGroup and Item cases
        /// write into them.
        /// </summary>
        public override void Init()
        {
            MemResultCharList = new CCharInfo[4];
            MemItemSlotDataList = new CItemSlotData[3];

            for (int i = 0; i < MemWin.transform.childCount; i++)
            {
                Transform trans = MemWin.transform.GetChild(i);

                switch (trans.name)
                {
                    case "WinTitle":
                        MemWinGroup = trans.gameObject;
                        trans.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(e_DungeonCommon.DGSweepReward_TitleWin);
                        trans.FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(e_DungeonCommon.DGSweepReward_GetItemText);
                        break;
                    case "LoseTitle":
                        MemLoseGroup = trans.gameObject;
                        trans.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(e_DungeonCommon.DGSweepReward_TitleWin);
                        trans.FindChild("Lose").FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(e_DungeonCommon.DGSweepReward_TitleLose);
                        break;
                    case "DGName":
                        MemDungeonName = trans.GetComponent<UILabel>();
                        break;
                    case "CharGroup0":
                        MemResultCharList[0] = new CCharInfo(trans);
                        break;
                    case "CharGroup1":
                        MemResultCharList[1] = new CCharInfo(trans);
                        break;
                    case "CharGroup2":
                        MemResultCharList[2] = new CCharInfo(trans);
                        break;
                    case "CharGroup3":
                        MemResultCharList[3] = new CCharInfo(trans);
                        break;
                    case "ResultTitle00":
                        trans.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(e_DungeonCommon.StageboardSweep_RewardItemText);
                        break;
                    case "ResultTitle01":
                        trans.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(e_DungeonCommon.StageboardSweep_RewardText);
                        break;
                    case "Item00":
                        MemItemSlotDataList[0] = new CItemSlotData(trans);
                        break;
                    case "Item01":
                        MemItemSlotDataList[1] = new CItemSlotData(trans);
                        break;
                    case "Item02":
                        MemItemSlotDataList[2] = new CItemSlotData(trans);
                        break;
                    case "Gold":
                        MemGold = trans.GetComponent<UILabel>();
                        break;
                    case "Exp":
                        MemEXP = trans.GetComponent<UILabel>();
                        break;
                    case "OkBtn":
                        MemOkBtn = trans.gameObject;
                        trans.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1713);
                        // Clicking OK closes the window through the two-argument CloseDelegate
                        // overload.
                        UIEventListener.Get(MemOkBtn).onClick = this.CloseDelegate;
                        break;
                }
            }

            base.Init();
        }
        public override void Update()
        {
            // On a failed run neither the reward count-up nor the experience bars advance, so the
            // labels stay at 0 and the bars at their starting fill.
            if (false == CClearItemData.GetInstance.GetMemDungeonClear())
                return;

            UpdateReward();
            UpdateResultCharList();
        }
        public override void Destroy()
        {
            base.Destroy();
        }
        /// <summary>
        /// Resets the count-up and registers the parameterless CloseDelegate under the window name
        /// so the manager can close it. It then fills every widget from the current clear data.
        /// </summary>
        public override void Open()
        {
            MemTime = 0.0f;
            MemState_Reward = CUI_DungeonClear.eDungeonClearStart_Reward.Exp;

            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, this.CloseDelegate);

            base.Open();

            // The win and lose groups are mutually exclusive, chosen by whether the dungeon was
            // cleared.
            if (CClearItemData.GetInstance.GetMemDungeonClear())
            {
                MemWinGroup.SetActive(true);
                MemLoseGroup.SetActive(false);
            }
            else
            {
                MemWinGroup.SetActive(false);
                MemLoseGroup.SetActive(true);
            }

            // Row n-1 holds the x positions for n dropped items: one item sits at 225, two at 155
            // and 295, and three at 90, 225 and 360.
            float[,] ItemPosX = new float[,] { { 225.0f, 0.0f, 0.0f }, { 155.0f, 295.0f, 0.0f }, { 90.0f, 225.0f, 360.0f } };

            for (int i = 0; i < MemItemSlotDataList.Length; ++i)
            {
                if (null == MemItemSlotDataList[i])
                    continue;
                // Slots past the number of drops are hidden. The row index is the drop count minus
                // one, so with two drops slot 1 gets ItemPosX[1,1] = 295.
                if (i < CClearItemData.GetInstance.MemSweepClearDataList.Count)
                {
                    float MemItemPosX = 0.0f;
                    if (i < ItemPosX.Length)
                    {
                        MemItemPosX = ItemPosX[CClearItemData.GetInstance.MemSweepClearDataList.Count - 1, i];
                    }
                    // Open runs before SetData so the slot's tweens replay from the beginning that
                    // the last Close rewound them to.
                    MemItemSlotDataList[i].Open();
                    MemItemSlotDataList[i].SetData(CClearItemData.GetInstance.MemSweepClearDataList[i], MemItemPosX);
                }
                else
                {
                    MemItemSlotDataList[i].Close();
                }
            }

            // The title shows the zone name for the dungeon id currently selected in
            // CMapDataManager.
            MemDungeonName.text = CMapDataManager.GetInstance.GetZoneName(CMapDataManager.GetInstance.MemSelectDunID);

            // Starting values for the count-up that UpdateReward raises frame by frame.
            MemGold.text = "0";
            MemEXP.text = "0";

            // Row 0 is the player and rows 1 to 3 are soldiers, matching the CharGroup children
            // bound in Init.
            SetData_My();
            SetData_Soldier(1);
            SetData_Soldier(2);
            SetData_Soldier(3);
        }
        /// <summary>
        /// Undoes the close-delegate registration made in Open and hides every item slot, which
        /// also rewinds their tweens for the next Open.
        /// </summary>
        public override void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);

            for (int i = 0; i < MemItemSlotDataList.Length; ++i)
            {
                MemItemSlotDataList[i].Close();
            }

            base.Close();
        }


        /// <summary>
        /// Overload with the UIEventListener click signature, attached to the OK button in Init.
        /// </summary>
        void CloseDelegate(GameObject obj_, System.Object data_)
        {
            CNGUIMngr.GetInstance.CloseGUI(e_DungeonCommon.DGSweepRewardWin);
        }
        /// <summary>
        /// Parameterless overload registered with CNGUIMngr in Open.
        /// </summary>
        void CloseDelegate()
        {
            CNGUIMngr.GetInstance.CloseGUI(e_DungeonCommon.DGSweepRewardWin);
        }

        /// <summary>
        /// Fills row 0 from the player's current level and experience, together with the values
        /// returned by GetEnterLevel(0) and GetEnterExp(0).
        /// </summary>
        void SetData_My()
        {
            int MemAfterLevel = CClearItemData.GetInstance.GetEnterLevel(0);
            float MemAfterExp = CClearItemData.GetInstance.GetEnterExp(0);

            CMyCharacter MemCharacter = CPlayerManager.GetInstance.MyPlayerData;
            CCharacterData MemData = COtherXMLParser.GetInstance.GetCharacterData(MemCharacter.MemObjectCode);
            CExpData exp1 = COtherXMLParser.GetInstance.GetExpData(CPlayerManager.GetInstance.MyPlayerData.GetLevel());
            CExpData exp2 = COtherXMLParser.GetInstance.GetExpData(CPlayerManager.GetInstance.MyPlayerData.GetLevel() + 1);

            // Progress within the current level as a fraction of its range. With thresholds of
            // 1000 and 1500 at the current and next level and 1200 experience, this gives (1200 -
            // 1000) / 500 = 0.4.
            float MemCurrent = (float)(MemCharacter.GetExp() - exp1.MemCharacterExp) / (float)(exp2.MemCharacterExp - exp1.MemCharacterExp);

            exp1 = COtherXMLParser.GetInstance.GetExpData(MemAfterLevel);
            exp2 = COtherXMLParser.GetInstance.GetExpData(MemAfterLevel + 1);

            // The same fraction for MemAfterLevel and MemAfterExp, used as the bar's starting
            // fill.
            float MemStart = (MemAfterExp - exp1.MemCharacterExp) / (float)(exp2.MemCharacterExp - exp1.MemCharacterExp);
            // Level difference between current and MemAfterLevel; 0 means the bar only moves
            // within one level.
            float MemGap = MemCharacter.MemLevel - MemAfterLevel;
            if (MemGap == 0)
            {
                // With no level change the row shows the current level and animates from MemStart
                // to MemCurrent. The overbreak argument 100 selects the CharacterMaxLevel cap in
                // CCharInfo.SetData.
                MemResultCharList[0].SetData((int)0, (int)(MemCharacter.MemLevel), (int)MemData.MemBigUINumber, MemCharacter.MemNickName, MemStart, MemCurrent, false, MemGap, 100);
            }
            else
            {
                // With a level change the row starts at MemAfterLevel and the target is MemCurrent
                // plus the gap. Two levels with 0.4 progress gives 2.4, and CCharInfo.Update fills
                // the bar once per level before settling at 0.4.
                MemResultCharList[0].SetData((int)0, (int)MemAfterLevel, (int)MemData.MemBigUINumber, MemCharacter.MemNickName, MemStart, MemCurrent + MemCharacter.MemLevel - MemAfterLevel, true, MemGap, 100);
            }
        }
        /// <summary>
        /// Fills one soldier row from the soldier registered at that index. When none is
        /// registered, DefaultSet clears the row, and its animation then stays idle because Update
        /// skips rows with an empty name.
        /// </summary>
        void SetData_Soldier(int soldiernum_)
        {
            CSoldierDataBase soldierdatabase = cRegistSoldier.GetInstance.GetData(soldiernum_);

            if (null == soldierdatabase)
            {
                MemResultCharList[soldiernum_].DefaultSet();
            }
            else
            {
                int MemAfterLevel = CClearItemData.GetInstance.GetEnterLevel(soldiernum_);
                float MemAfterExp = CClearItemData.GetInstance.GetEnterExp(soldiernum_);

                CMercenaryBase MemBase = soldierdatabase.mercenaryBase_;
                CExpData exp1 = COtherXMLParser.GetInstance.GetExpData(soldierdatabase.level);
                CExpData exp2 = COtherXMLParser.GetInstance.GetExpData(soldierdatabase.level + 1);

                // The same within-level fraction as for the player, but the thresholds come from
                // the mercenary experience table for the soldier's rank.
                float MemCurrent = (float)(ulong)(soldierdatabase.exp - (long)exp1.GetMercenaryExp(MemBase.MemRank)) / (float)(exp2.GetMercenaryExp(MemBase.MemRank) - exp1.GetMercenaryExp(MemBase.MemRank));

                exp1 = COtherXMLParser.GetInstance.GetExpData(MemAfterLevel);
                exp2 = COtherXMLParser.GetInstance.GetExpData(MemAfterLevel + 1);

                float MemStart = (MemAfterExp - exp1.GetMercenaryExp(MemBase.MemRank)) / (float)(exp2.GetMercenaryExp(MemBase.MemRank) - exp1.GetMercenaryExp(MemBase.MemRank));
                // As for the player, the gap decides whether the bar animates within one level or
                // across level-ups. The soldier's overbreak sets the level cap in
                // CCharInfo.SetData.
                float MemGap = soldierdatabase.level - MemAfterLevel;
                if (MemGap == 0)
                {
                    MemResultCharList[soldiernum_].SetData(soldierdatabase.enchant_, soldierdatabase.level, (int)MemBase.MemTextureNumber, MemBase.MemName, MemStart, MemCurrent, false, MemGap, soldierdatabase.overbreak);
                }
                else
                {
                    MemResultCharList[soldiernum_].SetData(soldierdatabase.enchant_, (int)MemAfterLevel, (int)MemBase.MemTextureNumber, MemBase.MemName, MemStart, MemCurrent + soldierdatabase.level - MemAfterLevel, true, MemGap, soldierdatabase.overbreak);
                }
            }
        }
        /// <summary>
        /// Counts the gold and experience labels up linearly over MemRewardExpTime seconds, then
        /// moves to End so later frames do nothing until Open or UpdateData reset the state.
        /// </summary>
        void UpdateReward()
        {
            if (CUI_DungeonClear.eDungeonClearStart_Reward.Exp != MemState_Reward)
            {
                return;
            }

            if (MemTime < MemRewardExpTime)
            {
                MemTime += Time.deltaTime;

                // Linear share of the total, rounded up: with 300 gold at 1.5 seconds, ceil(300 *
                // 1.5 / 3) = 150.
                int MemBeforeGold = Mathf.CeilToInt((0) + (CClearItemData.GetInstance.MemClearMoney) * MemTime / MemRewardExpTime);
                int MemBeforeExp = Mathf.CeilToInt((0) + (CClearItemData.GetInstance.MemClearExp) * MemTime / MemRewardExpTime);

                // MemTime is increased before the computation, so on the last frame it can pass 3
                // seconds. For example, 3.02 seconds on 300 gold gives 302, which is clamped back
                // to 300.
                if (CClearItemData.GetInstance.MemClearMoney < MemBeforeGold)
                    MemBeforeGold = CClearItemData.GetInstance.MemClearMoney;

                if (CClearItemData.GetInstance.MemClearExp < MemBeforeExp)
                    MemBeforeExp = CClearItemData.GetInstance.MemClearExp;

                MemEXP.text = ComputeMoney.GetInstance.Getmoney(MemBeforeExp);
                MemGold.text = ComputeMoney.GetInstance.Getmoney(MemBeforeGold);
            }
            else
            {
                // The last counting frame has already left the labels at the clamped totals.
                MemTime = 0.0f;
                MemState_Reward = CUI_DungeonClear.eDungeonClearStart_Reward.End;
            }
        }

        /// <summary>
        /// Advances each row's bar animation; rows not bound in Init are null and are skipped.
        /// </summary>
        void UpdateResultCharList()
        {
            if (null == MemResultCharList)
                return;
            for (int i = 0; i < MemResultCharList.Length; ++i)
            {
                if (null == MemResultCharList[i])
                    continue;
                MemResultCharList[i].Update();
            }
        }

        /// <summary>
        /// Refills the window with the same steps as Open, but without registering the close
        /// delegate or calling base.Open. This shows fresh clear data while the window stays open.
        /// </summary>
        public void UpdateData()
        {
            MemTime = 0.0f;
            MemState_Reward = CUI_DungeonClear.eDungeonClearStart_Reward.Exp;

            if (CClearItemData.GetInstance.GetMemDungeonClear())
            {
                MemWinGroup.SetActive(true);
                MemLoseGroup.SetActive(false);
            }
            else
            {
                MemWinGroup.SetActive(false);
                MemLoseGroup.SetActive(true);
            }

            float[,] ItemPosX = new float[,] { { 225.0f, 0.0f, 0.0f }, { 155.0f, 295.0f, 0.0f }, { 90.0f, 225.0f, 360.0f } };

            for (int i = 0; i < MemItemSlotDataList.Length; ++i)
            {
                if (null == MemItemSlotDataList[i])
                    continue;
                if (i < CClearItemData.GetInstance.MemSweepClearDataList.Count)
                {
                    float MemItemPosX = 0.0f;
                    if (i < ItemPosX.Length)
                    {
                        MemItemPosX = ItemPosX[CClearItemData.GetInstance.MemSweepClearDataList.Count - 1, i];
                    }
                    MemItemSlotDataList[i].Open();
                    MemItemSlotDataList[i].SetData(CClearItemData.GetInstance.MemSweepClearDataList[i], MemItemPosX);
                }
                else
                {
                    MemItemSlotDataList[i].Close();
                }
            }

            MemDungeonName.text = CMapDataManager.GetInstance.GetZoneName(CMapDataManager.GetInstance.MemSelectDunID);

            MemGold.text = "0";
            MemEXP.text = "0";

            SetData_My();
            SetData_Soldier(1);
            SetData_Soldier(2);
            SetData_Soldier(3);
        }

        /// <summary>
        /// Gives outside code the OK button object.
        /// </summary>
        public GameObject GetTutorialBtn()
        {
            return MemOkBtn;
        }

        /// <summary>
        /// Wraps one reward slot: its root, icon texture, count label and drop-fail marker, all
        /// bound by child name.
        /// </summary>
        class CItemSlotData
        {
            GameObject MemRoot;
            UITexture MemItemImg;
            UILabel MemCount;
            GameObject MemLose;

            public CItemSlotData(Transform root_)
            {
                MemRoot = root_.gameObject;
                for (int i = 0; i < root_.transform.childCount; ++i)
                {
                    Transform trans = root_.transform.GetChild(i);
                    switch (trans.name)
                    {
                        case "Count":
                            MemCount = trans.GetComponent<UILabel>();
                            break;
                        case "Img":
                            MemItemImg = trans.GetComponent<UITexture>();
                            break;
                        case "Lose":
                            MemLose = trans.gameObject;
                            trans.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(e_DungeonCommon.DGSweepReward_DropFail);
                            break;
                    }
                }
            }
            /// <summary>
            /// Shows or hides the slot root without touching its tweens, unlike Open and Close.
            /// </summary>
            public void SetActive(bool isActive_)
            {
                MemRoot.SetActive(isActive_);
            }

            /// <summary>
            /// Shows the slot and plays its optional alpha and scale tweens forward. The scale
            /// tween's finish callback plays the reward sound.
            /// </summary>
            public void Open()
            {
                MemRoot.SetActive(true);

                TweenAlpha tweenalpha = MemRoot.GetComponent<TweenAlpha>();
                if (null != tweenalpha)
                {
                    tweenalpha.PlayForward();
                }

                TweenScale tweenscale = MemRoot.GetComponent<TweenScale>();
                if (null != tweenscale)
                {
                    tweenscale.PlayForward();
                    tweenscale.SetOnFinished(this.OnFinishedTween);
                }
            }

            /// <summary>
            /// Hides the slot and rewinds both tweens so the next Open plays them again from the
            /// start.
            /// </summary>
            public void Close()
            {
                MemRoot.SetActive(false);

                TweenAlpha tweenalpha = MemRoot.GetComponent<TweenAlpha>();
                if (null != tweenalpha)
                {
                    tweenalpha.ResetToBeginning();
                }

                TweenScale tweenscale = MemRoot.GetComponent<TweenScale>();
                if (null != tweenscale)
                {
                    tweenscale.ResetToBeginning();
                }
            }

            /// <summary>
            /// Moves the slot horizontally to x_ while keeping y and z, and shows the fail marker
            /// when the drop was not won. It then picks the icon and count by drop type.
            /// </summary>
            public void SetData(CClearItemData.CSweepClearData data_, float x_)
            {
                MemRoot.transform.localPosition = new Vector3(x_, MemRoot.transform.localPosition.y, MemRoot.transform.localPosition.z);

                MemLose.SetActive(!data_.MemIsWin);

                SetMaterial(data_.MemDropType);

                // Types 0 and 3 show the gold or ruby icon with MemGameMoney as the count. Type 2
                // shows a mercenary icon with no count. Any other type is looked up as an item and
                // shows MemCount. A null lookup returns early and leaves the icon and count as
                // they were.
                switch (data_.MemDropType)
                {
                    case 0:
                        MemItemImg.sellectTextureNum = CItemData.ITEM_TEXTURE_GOLD;
                        MemCount.gameObject.SetActive(true);
                        MemCount.text = data_.MemGameMoney.ToString();
                        break;
                    case 2:
                        CMercenaryBase MemCharBase = COtherXMLParser.GetInstance.GetMercenaryData(data_.MemDropItemCode);
                        if (null == MemCharBase)
                        {
                            return;
                        }
                        MemItemImg.sellectTextureNum = (int)MemCharBase.MemTextureNumber;
                        MemCount.gameObject.SetActive(false);
                        break;
                    case 3:
                        MemItemImg.sellectTextureNum = CItemData.ITEM_TEXTURE_RUBY;
                        MemCount.gameObject.SetActive(true);
                        MemCount.text = data_.MemGameMoney.ToString();
                        break;
                    default:
                        CBaseItem itemInfo = COtherXMLParser.GetInstance.GetItemData((int)data_.MemDropItemCode);

                        if (null == itemInfo)
                        {
                            return;
                        }
                        else
                        {
                            MemItemImg.sellectTextureNum = itemInfo.MemUINumber;
                            MemCount.gameObject.SetActive(true);
                            MemCount.text = data_.MemCount.ToString();
                        }
                        break;
                }
            }

            /// <summary>
            /// Unregisters itself from the scale tween's finish callbacks, then plays the item
            /// reward sound.
            /// </summary>
            void OnFinishedTween()
            {
                TweenScale tweenscale = MemRoot.GetComponent<TweenScale>();

                if (null != tweenscale)
                {
                    tweenscale.RemoveOnFinished(new EventDelegate(this.OnFinishedTween));
                }

                CSoundPlayerManager.GetInstance.OneShotPlay(COtherConstStringData.SavageStageReward_ItemCoinSound);
            }

            /// <summary>
            /// Loads the character icon material for character rewards and the item icon material
            /// otherwise. If the resource fails to load, the texture keeps its current material.
            /// </summary>
            void SetMaterial(byte type_)
            {
                if ((int)eRewardType.CHARACTER == type_)
                {
                    Object CharIconMaterial = Resources.Load("Material/Char_IconMaterial");
                    if (null != CharIconMaterial)
                    {
                        MemItemImg.material = (Object)CharIconMaterial as Material;
                    }
                }
                else
                {
                    Object ItemIconMaterial = Resources.Load("Material/Item_IconMaterial");
                    if (null != ItemIconMaterial)
                    {
                        MemItemImg.material = (Object)ItemIconMaterial as Material;
                    }
                }
            }
        }

        /// <summary>
        /// One character row: slot icon, level labels, experience bar and name. It also holds the
        /// state that animates the bar from a start fill to a target that can exceed 1 by the
        /// number of levels gained.
        /// </summary>
        public class CCharInfo
        {
            GameObject MemRoot;
            CSlot MemSlotInfo;
            UILabel MemLevel;
            UISprite MemExp;
            UILabel MemExptext;
            UILabel MemName;

            /// <summary>
            /// Fill at the start of the current animation pass.
            /// </summary>
            float MemStartValue;
            /// <summary>
            /// Target fill; each whole unit above 1 stands for one more level to animate.
            /// </summary>
            float MemLastValue;

            /// <summary>
            /// Length in seconds of one animation pass. SetData divides it by the gap plus one when
            /// levels were gained.
            /// </summary>
            float MemSpeed = 3.0f;
            /// <summary>
            /// Time spent in the current pass; reset at each level-up.
            /// </summary>
            float MemTime;
            bool MemIsLevelup;

            int MemCurrentLevel;
            /// <summary>
            /// 100 means the cap is CharacterMaxLevel; any other value puts the cap at 30 plus this
            /// value.
            /// </summary>
            int MemCurrentOverbreak = 100;

            public CCharInfo(Transform root_)
            {
                MemRoot = root_.gameObject;

                for (int i = 0; i < root_.transform.childCount; ++i)
                {
                    Transform trans = root_.transform.GetChild(i);
                    switch (trans.name)
                    {
                        case "CharSlot":
                            MemSlotInfo = new CSlot(trans);
                            break;
                        case "Level":
                            MemLevel = trans.GetComponent<UILabel>();
                            break;
                        case "ExpBar":
                            MemExp = trans.GetComponent<UISprite>();
                            break;
                        case "ExpText":
                            MemExptext = trans.GetComponent<UILabel>();
                            break;
                        case "Name":
                            MemName = trans.GetComponent<UILabel>();
                            break;
                    }
                }

                // Starts cleared, so an unused row shows nothing and Update skips it.
                this.DefaultSet();
            }

            /// <summary>
            /// Writes the labels and icon, sets the starting fill or Max, and stores the animation
            /// state that Update reads.
            /// </summary>
            public void SetData(int enchant_, int level_, int texnum_, string name_, float startvalue_, float lastvalue_, bool islevelup_, float gap_, byte overbreak_)
            {
                MemCurrentLevel = level_;
                MemCurrentOverbreak = overbreak_;

                if (enchant_ == 0)
                {
                    if (null != MemSlotInfo.MemEnchant)
                        MemSlotInfo.MemEnchant.text = string.Empty;
                }
                else
                {
                    MemSlotInfo.MemEnchant.text = "+" + enchant_;
                }

                MemLevel.text = "LV." + MemCurrentLevel.ToString();
                MemSlotInfo.MemLevel.text = "LV." + MemCurrentLevel.ToString();
                MemSlotInfo.MemTexture.sellectTextureNum = texnum_;

                // With overbreak 5 the cap is level 35. A row already at its cap shows a full bar
                // and Max. Otherwise the bar starts at startvalue_, shown as a floored percentage
                // such as 37% for 0.376.
                if (overbreak_ != 100)
                {
                    if (level_ == 30 + overbreak_)
                    {
                        MemExp.fillAmount = 1.0f;
                        MemExptext.text = "Max";
                    }
                    else
                    {
                        MemExp.fillAmount = startvalue_;
                        MemExptext.text = Mathf.Floor(MemExp.fillAmount * 100.0f).ToString("F0") + "%";
                    }
                }
                else
                {
                    if (level_ == COtherConstValue.CharacterMaxLevel)
                    {
                        MemExp.fillAmount = 1.0f;
                        MemExptext.text = "Max";
                    }
                    else
                    {
                        MemExp.fillAmount = startvalue_;
                        MemExptext.text = Mathf.Floor(MemExp.fillAmount * 100.0f).ToString("F0") + "%";
                    }
                }

                MemName.text = name_;
                MemSlotInfo.MemLevel.gameObject.SetActive(true);
                MemStartValue = startvalue_;
                MemLastValue = lastvalue_;
                MemTime = 0.0f;
                MemIsLevelup = islevelup_;
                // The gap is incremented to count the final partial pass. Gaining 2 levels gives 3
                // passes, so a 3-second MemSpeed becomes 1 second each.
                gap_++;
                if (MemIsLevelup)
                    MemSpeed = (MemSpeed / gap_);
            }

            /// <summary>
            /// Empties every label, the slot and the bar, and restores the animation state to its
            /// initial values. It returns without doing anything if the root was never set.
            /// </summary>
            public void DefaultSet()
            {
                if (null == MemRoot)
                    return;

                MemSlotInfo.Clear();
                MemLevel.text = string.Empty;
                MemName.text = string.Empty;
                MemExp.fillAmount = 0.0f;
                MemExptext.text = string.Empty;
                MemStartValue = 0.0f;
                MemLastValue = 0.0f;
                MemSpeed = 3.0f;
                MemTime = 0.0f;
                MemIsLevelup = false;
                MemCurrentLevel = 0;
            }

            /// <summary>
            /// Animates while MemTime is below MemSpeed; an empty name marks an unused row and
            /// stops all work.
            /// </summary>
            public void Update()
            {
                if (MemName.text == string.Empty)
                    return;

                if (MemTime < MemSpeed)
                {
                    MemTime += Time.deltaTime;
                    // Within one level the bar moves linearly from MemStartValue to MemLastValue,
                    // unless the row already shows Max.
                    if (MemIsLevelup == false)
                    {
                        if (MemExptext.text != "Max")
                        {
                            MemExp.fillAmount = MemStartValue + (MemLastValue - MemStartValue) * MemTime / MemSpeed;
                            MemExptext.text = Mathf.Floor(MemExp.fillAmount * 100.0f).ToString("F0") + "%";
                        }
                    }
                    else
                    {
                        // In level-up mode the bar is driven toward 2.0, so it crosses 1.0 inside
                        // the pass; starting from 0 it reaches 1.0 halfway through. On crossing,
                        // the bar resets, one level is taken off the target and the level labels
                        // rise.
                        if (MemExp.fillAmount >= 1.0f)
                        {
                            MemExp.fillAmount = 0.0f;
                            MemStartValue = 0.0f;
                            MemTime = 0.0f;
                            MemLastValue = MemLastValue - 1.0f;

                            // Below 1, the remaining target is the progress inside the final
                            // level, so the normal linear fill takes over. Tracing 2.4: the first
                            // crossing leaves 1.4, and the second leaves 0.4 and ends level-up
                            // mode.
                            if (MemLastValue < 1.0f)
                            {
                                MemIsLevelup = false;
                                ++MemCurrentLevel;
                                MemLevel.text = "LV." + MemCurrentLevel;
                                MemSlotInfo.MemLevel.text = "LV." + MemCurrentLevel;
                                // Reaching the overbreak cap pins the bar at Max, which the normal
                                // fill then leaves alone.
                                if (MemCurrentOverbreak != 100 && MemCurrentLevel == 30 + MemCurrentOverbreak)
                                {
                                    MemExp.fillAmount = 1.0f;
                                    MemExptext.text = "Max";
                                }
                            }
                            else
                            {
                                ++MemCurrentLevel;
                                MemLevel.text = "LV." + MemCurrentLevel;
                                MemSlotInfo.MemLevel.text = "LV." + MemCurrentLevel;
                            }

                            // Each level-up spawns the level animation under the row and gives its
                            // SelfDestructer a time of 2 seconds.
                            Object levelAniPrefab = Resources.Load("UIPrefab/ClearLevelAni");
                            if (null != levelAniPrefab)
                            {
                                GameObject levelAniObj = Object.Instantiate(levelAniPrefab) as GameObject;
                                levelAniObj.transform.parent = MemRoot.transform;
                                levelAniObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                                levelAniObj.transform.GetComponent<Animation>().Play();

                                AddComponentSelf(levelAniObj);
                                levelAniObj.GetComponent<SelfDestructer>().selfDestructTime = 2.0f;
                            }
                        }
                        else
                        {
                            MemExp.fillAmount = MemStartValue + (2.0f - MemStartValue) * MemTime / MemSpeed;
                            MemExptext.text = Mathf.Floor(MemExp.fillAmount * 100.0f).ToString("F0") + "%";
                        }
                    }
                }
            }

            /// <summary>
            /// Attaches a SelfDestructer; the caller sets its selfDestructTime afterwards.
            /// </summary>
            public void AddComponentSelf(GameObject obj_)
            {
                obj_.AddComponent<SelfDestructer>();
            }


            /// <summary>
            /// Icon, enchant and level widgets inside a character slot, bound by child name. Clear
            /// checks each one for null.
            /// </summary>
            class CSlot
            {
                public UITexture MemTexture;
                public UILabel MemEnchant;
                public UILabel MemLevel;

                public CSlot(Transform root_)
                {
                    for (int i = 0; i < root_.transform.childCount; ++i)
                    {
                        Transform trans = root_.transform.GetChild(i);
                        switch (trans.name)
                        {
                            case "Level":
                                MemLevel = trans.GetComponent<UILabel>();
                                break;
                            case "Img":
                                MemTexture = trans.GetComponent<UITexture>();
                                break;
                            case "Enchant":
                                MemEnchant = trans.GetComponent<UILabel>();
                                break;
                        }
                    }
                }

                /// <summary>
                /// Hides the slot's level label and resets the texture number to 0.
                /// </summary>
                public void Clear()
                {
                    if (null != MemLevel)
                    {
                        MemLevel.text = string.Empty;
                        MemLevel.gameObject.SetActive(false);
                    }

                    if (null != MemTexture)
                    {
                        MemTexture.sellectTextureNum = 0;
                    }

                    if (null != MemEnchant)
                    {
                        MemEnchant.text = string.Empty;
                    }
                }
            }
        }
    }
}
