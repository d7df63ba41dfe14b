/*
 * Shows a friend's character, or the character of the user stored as the rank-battle revenge
 * target, together with up to three mercenaries as 3D models with name, level, rank and job
 * widgets. BeforeLoading returns false until the character and every listed mercenary have been
 * loaded; it loads the character with its weapon and armor first, then one mercenary per
 * successful call, tracked by MemCharacterflag, MemMercenaryflag and MemLoadCount. Init finds the
 * widgets and binds the press, drag and click handlers that turn each model anchor. Open places
 * the loaded models under anchors and fills the labels, reading CRankBattleManager's
 * MemUserListFlag to pick the data source. Close destroys the models and resets the load state, so
 * the next BeforeLoading starts from the character again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
    public class CNGUIFriendLobby : INGUIWin
    {

        public enum eModelRot
        {
            NONE,
            LEFT,
            RIGHT,
        }

        /// <summary>
        /// Phases of one drag-rotate gesture: OnePonit records the pointer x on press, TwoPonit
        /// turns the anchor while dragging, and EndPonit is sent on click.
        /// </summary>
        public enum eModelRotStart
        {
            OnePonit,
            TwoPonit,
            EndPonit,
        }

        /// <summary>
        /// Multiplies horizontal pointer travel by frame time, so the turn does not depend on frame
        /// rate.
        /// </summary>
        private const float ModelRotSpeed = 10f;
        private eModelRot MemModelRotState;
        /// <summary>
        /// Index 0 belongs to the friend's own character, and indexes 1 to 3 belong to mercenary
        /// slots 1 to 3; MemJobIcon and MemDummyObj use the same layout.
        /// </summary>
        private UISprite[] MemShadow = new UISprite[4];
        private UILabel MemFriendName;
        private UILabel MemFriendLevel;
        public UIButton MemFriendCharRotate;
        private UIButton MemFriendSolInfoBtn;

        private UILabel MemFriendSoloneName;
        private UILabel MemFriendSoloneLevel;
        private UISprite MemFriendSoloneRank;

        public UIButton MemFriendSoloneRotate;

        private UILabel MemFriendSoltwoName;
        private UILabel MemFriendSoltwoLevel;
        private UISprite MemFriendSoltwoRank;
        public UIButton MemFriendSoltwoRotate;

        private UILabel MemFriendSolthreeName;
        private UILabel MemFriendSolthreeLevel;
        private UISprite MemFriendSolthreeRank;
        public UIButton MemFriendSolthreeRoate;

        private UIImagesIcon[] MemJobIcon = new UIImagesIcon[4];
        /// <summary>
        /// Empty anchors that hold the models. Drag rotation turns these anchors, not the models,
        /// so Close can undo it by resetting the anchors.
        /// </summary>
        private GameObject[] MemDummyObj = new GameObject[4];

        private UITexture MemBackTex;
        private UISprite MemBGTop;

        /// <summary>
        /// 3D asset names of the weapon and armor found in the friend's equipment; a name stays
        /// empty when no such item is listed, and a later item of the same type overwrites an
        /// earlier one.
        /// </summary>
        private string MemWeapon = string.Empty;
        private string MemArmor = string.Empty;

        /// <summary>
        /// Loading progress kept between BeforeLoading calls; Close resets all four values.
        /// </summary>
        private bool MemCharacterflag;
        private bool MemMercenaryflag;
        private int MemViewCount;
        private int MemLoadCount;

        /// <summary>
        /// Indexed by position in the mercenary list, not by slot; a null entry means no model was
        /// obtained for that position.
        /// </summary>
        private GameObject[] MemMercenary = new GameObject[3];

        /// <summary>
        /// MemCharObj is the loaded character model, and Open also stores it in MemCharacter, so
        /// both fields end up referring to the same object.
        /// </summary>
        private GameObject MemCharObj;
        private GameObject MemCharacter;

        /// <summary>
        /// Last pointer x positions for the drag rotation, shared by all four anchors; each press
        /// overwrites them before a drag reads them.
        /// </summary>
        private float startposition_1;
        private float startposition_2;

        public CNGUIFriendLobby()
            : base()
        {
        }

        /// <summary>
        /// Each call marks the lobby state as FriendLobby and moves the loading forward by one step
        /// at most.
        /// </summary>
        public override bool BeforeLoading()
        {
            CSoldierData.GetInstance.MemLobbyState = CSoldierData.eLobbyState.FriendLobby;
            CSoldierData.GetInstance.MemUpdata = true;

            if (false == MemCharacterflag)
            {
                // Indexing by the viewed friend's name needs that name to be a key in the
                // dictionary; otherwise the indexer throws KeyNotFoundException.
                Dictionary<string, CFriendData> MembuttonSavelist = CMyFriendDataBase.GetInstance.GetMyFriendsData();

                foreach (_stEquipData MemEquipment in MembuttonSavelist[CMessengerManager.GetInstance.MemViewFriendInfoName].equip)
                {
                    CBaseItem MemDataTable = COtherXMLParser.GetInstance.GetItemData((int)MemEquipment.itemcode_);

                    // Item codes missing from the item table are skipped, so that item shows no
                    // weapon or armor on the model.
                    if (null == MemDataTable)
                    {
                        continue;
                    }
                    CEquipItem MemEquipType = MemDataTable as CEquipItem;
                    switch (MemEquipType.MemEquipType)
                    {
                        case CBaseItem.eEquipType.WEAPON:
                            {
                                MemWeapon = MemDataTable.MemItem3DName;
                            }
                            break;
                        case CBaseItem.eEquipType.ARMOR:
                            {
                                MemArmor = MemDataTable.MemItem3DName;
                            }
                            break;
                    }
                }

                // A result of 1 means the model is ready. MemCharacterflag is set only in the
                // ChangeCharacter branch, so after the first successful load a later call enters
                // again, re-equips the existing MemCharObj, and only then marks the character as
                // done.
                if (1 == CLoadCharacterManager.GetInstace.UserCharacterLoad(CMessengerManager.GetInstance.MemViewFriendJob,
                                                                   MemArmor, MemWeapon, eWorldType.LIST))
                {
                    if (null == MemCharObj)
                    {
                        MemCharObj = CLoadCharacterManager.GetInstace.GetUserCharacter(CMessengerManager.GetInstance.MemViewFriendJob,
                                                                                        MemArmor, MemWeapon, eWorldType.LIST);
                    }
                    else
                    {
                        CLoadCharacterManager.GetInstace.ChangeCharacter(CMessengerManager.GetInstance.MemViewFriendJob, MemCharObj,
                                                                          MemArmor, MemWeapon);
                        MemCharacterflag = true;
                    }
                }
            }

            // Mercenaries load only after the character is finished.
            if (false == MemMercenaryflag && MemCharacterflag)
            {
                MemViewCount = CMessengerManager.GetInstance.MemViewMercenaryList.Count;
                // With no mercenaries the load counts as complete right away, even though
                // MemMercenaryflag stays false.
                if (0 == MemViewCount)
                {
                    return true;
                }
                // MemLoadCount stays the same until the load returns 1, so a mercenary that is not
                // ready is retried on the next call. With three mercenaries, the call that
                // finishes index 2 sets the flag and returns true.
                if (1 == CLoadCharacterManager.GetInstace.AnotherCharacterLoad(CMessengerManager.GetInstance.MemViewMercenaryList[MemLoadCount].
                                                                                MemMercenary.MemId, eWorldType.LIST))
                {
                    if (MemLoadCount == MemViewCount - 1)
                    {
                        MemMercenaryflag = true;
                        return true;

                    }
                    ++MemLoadCount;
                }
            }

            return false;
        }

        public override void Init()
        {
            base.Init();
            // formation is fetched here but not used afterwards in the shown code.
            GameObject formation = GameObject.Find("Camera_3");
            MemBackTex = MemWin.transform.FindChild("Lobby/Images/GUI_BackGround").GetComponent<UITexture>();
            MemBGTop = MemWin.transform.FindChild("Lobby/Images/BGTop").GetComponent<UISprite>();

            // The info button's label comes from game text 1952, and clicking the button starts
            // the request in FriendSolInfoDelegate.
            MemFriendSolInfoBtn = MemWin.transform.FindChild("Lobby/FriendSolInfo_Btn").GetComponent<UIButton>();
            MemFriendSolInfoBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1952);
            UIEventListener.Get(MemFriendSolInfoBtn.gameObject).onClick = FriendSolInfoDelegate;

            // Each info group follows the same layout: level, name, rank (mercenaries only),
            // Gradation as the drag area, GameObject as the model anchor, Job as the icon and
            // Job/shd as the shadow.
            MemFriendLevel = MemWin.transform.FindChild("Lobby/myinfo/level").GetComponent<UILabel>();
            MemFriendName = MemWin.transform.FindChild("Lobby/myinfo/name").GetComponent<UILabel>();
            MemFriendCharRotate = MemWin.transform.FindChild("Lobby/myinfo/Gradation").GetComponent<UIButton>();
            MemDummyObj[0] = MemWin.transform.FindChild("Lobby/myinfo/GameObject").gameObject;
            MemJobIcon[0] = MemWin.transform.FindChild("Lobby/myinfo/Job").GetComponent<UIImagesIcon>();
            MemShadow[0] = MemWin.transform.FindChild("Lobby/myinfo/Job/shd").GetComponent<UISprite>();

            MemFriendSoloneLevel = MemWin.transform.FindChild("Lobby/soldierinfo0/level").GetComponent<UILabel>();
            MemFriendSoloneName = MemWin.transform.FindChild("Lobby/soldierinfo0/name").GetComponent<UILabel>();
            MemFriendSoloneRank = MemWin.transform.FindChild("Lobby/soldierinfo0/rank").GetComponent<UISprite>();
            MemFriendSoloneRotate = MemWin.transform.FindChild("Lobby/soldierinfo0/Gradation").GetComponent<UIButton>();
            MemDummyObj[1] = MemWin.transform.FindChild("Lobby/soldierinfo0/GameObject").gameObject;
            MemJobIcon[1] = MemWin.transform.FindChild("Lobby/soldierinfo0/Job").GetComponent<UIImagesIcon>();
            MemShadow[1] = MemWin.transform.FindChild("Lobby/soldierinfo0/Job/shd").GetComponent<UISprite>();

            MemFriendSoltwoLevel = MemWin.transform.FindChild("Lobby/soldierinfo1/level").GetComponent<UILabel>();
            MemFriendSoltwoName = MemWin.transform.FindChild("Lobby/soldierinfo1/name").GetComponent<UILabel>();
            MemFriendSoltwoRank = MemWin.transform.FindChild("Lobby/soldierinfo1/rank").GetComponent<UISprite>();
            MemFriendSoltwoRotate = MemWin.transform.FindChild("Lobby/soldierinfo1/Gradation").GetComponent<UIButton>();
            MemDummyObj[2] = MemWin.transform.FindChild("Lobby/soldierinfo1/GameObject").gameObject;
            MemJobIcon[2] = MemWin.transform.FindChild("Lobby/soldierinfo1/Job").GetComponent<UIImagesIcon>();
            MemShadow[2] = MemWin.transform.FindChild("Lobby/soldierinfo1/Job/shd").GetComponent<UISprite>();

            MemFriendSolthreeLevel = MemWin.transform.FindChild("Lobby/soldierinfo2/level").GetComponent<UILabel>();
            MemFriendSolthreeName = MemWin.transform.FindChild("Lobby/soldierinfo2/name").GetComponent<UILabel>();
            MemFriendSolthreeRank = MemWin.transform.FindChild("Lobby/soldierinfo2/rank").GetComponent<UISprite>();
            MemFriendSolthreeRoate = MemWin.transform.FindChild("Lobby/soldierinfo2/Gradation").GetComponent<UIButton>();
            MemDummyObj[3] = MemWin.transform.FindChild("Lobby/soldierinfo2/GameObject").gameObject;
            MemJobIcon[3] = MemWin.transform.FindChild("Lobby/soldierinfo2/Job").GetComponent<UIImagesIcon>();
            MemShadow[3] = MemWin.transform.FindChild("Lobby/soldierinfo2/Job/shd").GetComponent<UISprite>();

            // Each drag area gets three handlers: press begins the gesture, drag turns the anchor,
            // and click ends it.
            UIEventListener.Get(MemFriendCharRotate.gameObject).onPress = MyCharModelRotDelegateOne;
            UIEventListener.Get(MemFriendCharRotate.gameObject).onDrag = MyCharModelRotDelegateTwo;
            UIEventListener.Get(MemFriendCharRotate.gameObject).onClick = MyCharModelRotDelegateThree;

            UIEventListener.Get(MemFriendSoloneRotate.gameObject).onPress = OneSoldierModelRotDelegateOne;
            UIEventListener.Get(MemFriendSoloneRotate.gameObject).onDrag = OneSoldierModelRotDelegateTwo;
            UIEventListener.Get(MemFriendSoloneRotate.gameObject).onClick = OneSoldierModelRotDelegateThree;

            UIEventListener.Get(MemFriendSoltwoRotate.gameObject).onPress = TwoSoldierModelRotDelegateOne;
            UIEventListener.Get(MemFriendSoltwoRotate.gameObject).onDrag = TwoSoldierModelRotDelegateTwo;
            UIEventListener.Get(MemFriendSoltwoRotate.gameObject).onClick = TwoSoldierModelRotDelegateThree;

            UIEventListener.Get(MemFriendSolthreeRoate.gameObject).onPress = ThreeSoldierModelRotDelegateOne;
            UIEventListener.Get(MemFriendSolthreeRoate.gameObject).onDrag = ThreeSoldierModelRotDelegateTwo;
            UIEventListener.Get(MemFriendSolthreeRoate.gameObject).onClick = ThreeSoldierModelRotDelegateThree;
        }

        /// <summary>
        /// Sets MemUserListFlag, which makes Open read the revenge user from CRankBattleManager
        /// instead of the messenger data, then requests data for the viewed friend with mode 2.
        /// </summary>
        private void FriendSolInfoDelegate(GameObject obj_, System.Object data_)
        {
            CRankBattleManager.GetInstance.MemUserListFlag = true;
            CMyFriendDataBase.GetInstance.FrindDataRequest(CMessengerManager.GetInstance.MemViewFriendInfoName, 2);
        }

        /// <summary>
        /// Maps a mercenary's scale type to its shadow size: 2 gives 1.4, 3 gives 1.6, and 1 or any
        /// other value gives 1.
        /// </summary>
        private Vector3 ShadowScaleChange(int scale_)
        {
            switch (scale_)
            {
                case 1:
                    {
                        return new Vector3(1f, 1f, 1f);
                    }
                case 2:
                    {
                        return new Vector3(1.4f, 1.4f, 1.4f);
                    }
                case 3:
                    {
                        return new Vector3(1.6f, 1.6f, 1.6f);
                    }
                default:
                    {
                        return new Vector3(1f, 1f, 1f);
                    }
            }
        }
        public override void Open()
        {
            CNGUIMngr.GetInstance.FrontBoxDelete();

            // Clears the friend box's view check flag if it is set.
            if (true == ((CNGUIFriendBox)CNGUIMngr.GetInstance.MemGUIList["FreindListWin"]).MemFreindViewCheck)
                ((CNGUIFriendBox)CNGUIMngr.GetInstance.MemGUIList["FreindListWin"]).MemFreindViewCheck = false;

            // Without a loaded character model, an OK-only popup is shown and the window never
            // calls base.Open.
            if (null == MemCharObj)
            {
                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(1263),
                                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null);

                return;
            }

            MemCharacter = MemCharObj;
            MemCharacter.transform.parent = MemDummyObj[0].transform;
            // The idle animation is set to loop so the model keeps moving while the lobby is
            // shown.
            MemCharacter.GetComponent<AnimationSupport>().animation.wrapMode = WrapMode.Loop;
            MemCharacter.GetComponent<AnimationSupport>().SetWaitTwoPlay();
            MemCharacter.transform.localPosition = Vector3.zero;
            // The model is scaled by 215 relative to its anchor so it fits the anchor's UI space.
            MemCharacter.transform.localScale = new Vector3(215f, 215f, 215f);
            MemCharacter.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
            // The model, its anchor and every child transform, inactive ones included because of
            // the true argument, are moved to Unity's Default layer (0), so the model is drawn as
            // part of the default layer.
            MemCharacter.layer = 0;
            MemCharacter.transform.parent.gameObject.layer = 0;
            var transforms = MemCharacter.GetComponentsInChildren<Transform>(true);
            foreach (var childTransform in transforms)
                childTransform.gameObject.layer = 0;

            // When MemUserListFlag is false, the mercenaries come from the messenger's friend view
            // list; when it is true, they come from the revenge user's list.
            if (false == CRankBattleManager.GetInstance.MemUserListFlag)
            {
                if (CMessengerManager.GetInstance.MemViewMercenaryList.Count > 0)
                {
                    for (int i = 0; i < CMessengerManager.GetInstance.MemViewMercenaryList.Count; i++)
                    {
                        // The model and the table entry are looked up by mercenary id; the model
                        // is stored by list position, and the slot number picks its anchor.
                        MemMercenary[i] = CLoadCharacterManager.GetInstace.GetAnotherCharacter(CMessengerManager.GetInstance.MemViewMercenaryList[i].
                                                                                                MemMercenary.MemId, eWorldType.LIST);
                        int MemScale = COtherXMLParser.GetInstance.GetMercenaryData(CMessengerManager.GetInstance.MemViewMercenaryList[i].
                                                                                                MemMercenary.MemId).MemScaleType;
                        float MemTownScale = COtherXMLParser.GetInstance.GetMercenaryData(CMessengerManager.GetInstance.MemViewMercenaryList[i].
                                                                                                MemMercenary.MemId).MemTownScale;

                        // A missing model only posts chat notice 1212; the slot's labels are still
                        // filled later.
                        if (null == MemMercenary[i])
                        {
                            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1212));
                        }
                        else
                        {
                            switch (CMessengerManager.GetInstance.MemViewMercenaryList[i].MemSlot)
                            {
                                case 1:
                                    {
                                        MemShadow[i + 1].transform.localScale = ShadowScaleChange(MemScale);
                                        MemMercenary[i].transform.parent = MemDummyObj[1].transform;
                                        MemMercenary[i].transform.localPosition = Vector3.zero;
                                        // Model size is 250 times the table's town scale, so a
                                        // town scale of 1.2 gives a local scale of 300 on every
                                        // axis.
                                        MemMercenary[i].transform.localScale = new Vector3(250f * MemTownScale, 250f * MemTownScale, 250f * MemTownScale);
                                        MemMercenary[i].transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
                                    }
                                    break;

                                case 2:
                                    {
                                        MemShadow[i + 1].transform.localScale = ShadowScaleChange(MemScale);
                                        MemMercenary[i].transform.parent = MemDummyObj[2].transform;
                                        MemMercenary[i].transform.localPosition = Vector3.zero;
                                        MemMercenary[i].transform.localScale = new Vector3(250f * MemTownScale, 250f * MemTownScale, 250f * MemTownScale);
                                        MemMercenary[i].transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
                                    }
                                    break;

                                case 3:
                                    {
                                        MemShadow[i + 1].transform.localScale = ShadowScaleChange(MemScale);
                                        MemMercenary[i].transform.parent = MemDummyObj[3].transform;
                                        MemMercenary[i].transform.localPosition = Vector3.zero;
                                        MemMercenary[i].transform.localScale = new Vector3(250f * MemTownScale, 250f * MemTownScale, 250f * MemTownScale);
                                        MemMercenary[i].transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            else   // 복수전
            {
                if (CRankBattleManager.GetInstance.MemRevengeUser.mercenary.Count > 0)
                {
                    for (int i = 0; i < CRankBattleManager.GetInstance.MemRevengeUser.mercenary.Count; i++)
                    {
                        // MemMercenary holds three entries, so list positions from 3 on are
                        // skipped.
                        if (i >= 3)
                        {
                            continue;
                        }
                        MemMercenary[i] = CLoadCharacterManager.GetInstace.GetAnotherCharacter(CRankBattleManager.GetInstance.MemRevengeUser.mercenary[i].
                                                                                                mercode_, eWorldType.LIST);
                        CMercenaryBase data = COtherXMLParser.GetInstance.GetMercenaryData(CRankBattleManager.GetInstance.MemRevengeUser.mercenary[i].
                                                                                                mercode_);

                        // A code missing from the mercenary table leaves that position without a
                        // model.
                        if (null == data)
                        {
                            continue;
                        }
                        int MemScale = data.MemScaleType;
                        float MemTownScale = data.MemTownScale;

                        if (null == MemMercenary[i])
                        {
                            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1212));
                        }
                        else
                        {
                            switch (CRankBattleManager.GetInstance.MemRevengeUser.mercenary[i].slot_)
                            {
                                case 1:
                                    {
                                        MemShadow[i + 1].transform.localScale = ShadowScaleChange(MemScale);
                                        MemMercenary[i].transform.parent = MemDummyObj[1].transform;
                                        MemMercenary[i].transform.localPosition = Vector3.zero;
                                        MemMercenary[i].transform.localScale = new Vector3(250f * MemTownScale, 250f * MemTownScale, 250f * MemTownScale);
                                        MemMercenary[i].transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
                                    }
                                    break;

                                case 2:
                                    {
                                        MemShadow[i + 1].transform.localScale = ShadowScaleChange(MemScale);
                                        MemMercenary[i].transform.parent = MemDummyObj[2].transform;
                                        MemMercenary[i].transform.localPosition = Vector3.zero;
                                        MemMercenary[i].transform.localScale = new Vector3(250f * MemTownScale, 250f * MemTownScale, 250f * MemTownScale);
                                        MemMercenary[i].transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
                                    }
                                    break;

                                case 3:
                                    {
                                        MemShadow[i + 1].transform.localScale = ShadowScaleChange(MemScale);
                                        MemMercenary[i].transform.parent = MemDummyObj[3].transform;
                                        MemMercenary[i].transform.localPosition = Vector3.zero;
                                        MemMercenary[i].transform.localScale = new Vector3(250f * MemTownScale, 250f * MemTownScale, 250f * MemTownScale);
                                        MemMercenary[i].transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
                                    }
                                    break;
                            }
                        }
                    }
                }
            }

            // The main status panel opens with title text 1544, and its close button is routed to
            // CloseDelegate.
            base.Open();
            ((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).OpenPanel(COtherGameTextXml.GetInstance.
                                                                                                                    GetGameTextData(1544), CloseDelegate, 50);
            // All mercenary slots are blanked first, so any slot that no list entry fills stays
            // empty with its job icon hidden.
            initsoldier();
            if (false == CRankBattleManager.GetInstance.MemUserListFlag)
            {
                MemFriendLevel.text = "LV." + CMessengerManager.GetInstance.MemViewFriendInfoLevel;
                MemFriendName.text = CMessengerManager.GetInstance.MemViewFriendInfoName;
                // Job codes start at 1 and icon indexes at 0, so job 1 selects icon 0.
                MemJobIcon[0].sellectIconNum = CMessengerManager.GetInstance.MemViewFriendJob - 1;

                foreach (CFriendMercenary i in CMessengerManager.GetInstance.MemViewMercenaryList)
                {
                    switch (i.MemSlot)
                    {
                        case 1:
                            {
                                MemFriendSoloneLevel.text = "LV." + i.MemLevel.ToString();
                                MemFriendSoloneName.text = i.MemMercenary.MemName;
                                // The rank sprite fills in sixths: rank 3 gives 0.498 and rank 6
                                // gives 0.996.
                                MemFriendSoloneRank.fillAmount = (float)i.MemMercenary.MemRank * 0.166f;

                                MemJobIcon[1].transform.gameObject.SetActive(true);
                                MemJobIcon[1].sellectIconNum = (int)i.MemMercenary.MemJobCode - 1;
                                break;
                            }
                        case 2:
                            {
                                MemFriendSoltwoLevel.text = "LV." + i.MemLevel.ToString();
                                MemFriendSoltwoName.text = i.MemMercenary.MemName;
                                MemFriendSoltwoRank.fillAmount = (float)i.MemMercenary.MemRank * 0.166f;

                                MemJobIcon[2].transform.gameObject.SetActive(true);
                                MemJobIcon[2].sellectIconNum = (int)i.MemMercenary.MemJobCode - 1;
                            }
                            break;
                        case 3:
                            {
                                MemFriendSolthreeLevel.text = "LV." + i.MemLevel.ToString();
                                MemFriendSolthreeName.text = i.MemMercenary.MemName;
                                MemFriendSolthreeRank.fillAmount = (float)i.MemMercenary.MemRank * 0.166f;

                                MemJobIcon[3].transform.gameObject.SetActive(true);
                                MemJobIcon[3].sellectIconNum = (int)i.MemMercenary.MemJobCode - 1;
                            }
                            break;
                    }
                }
            }
            else
            {
                MemFriendLevel.text = "LV." + CRankBattleManager.GetInstance.MemRevengeUser.level_;
                MemFriendName.text = CRankBattleManager.GetInstance.MemRevengeUser.nickname_;
                MemJobIcon[0].sellectIconNum = CRankBattleManager.GetInstance.MemRevengeUser.job_ - 1;

                foreach (_stBattleMercenaryInfo i in CRankBattleManager.GetInstance.MemRevengeUser.mercenary)
                {
                    // Only slots 1 to 3 have widgets, so slot 0 and slots above 3 are skipped.
                    if (i.slot_ > 3)
                    {
                        continue;
                    }

                    if (0 == i.slot_)
                    {
                        continue;
                    }

                    CMercenaryBase data = COtherXMLParser.GetInstance.GetMercenaryData(i.mercode_);

                    // A code missing from the mercenary table leaves its slot blank.
                    if (null == data)
                    {
                        continue;
                    }

                    switch (i.slot_)
                    {
                        case 1:
                            {
                                MemFriendSoloneLevel.text = "LV." + i.level_.ToString();
                                MemFriendSoloneName.text = data.MemName;
                                MemFriendSoloneRank.fillAmount = (float)data.MemRank * 0.166f;

                                MemJobIcon[1].transform.gameObject.SetActive(true);
                                MemJobIcon[1].sellectIconNum = (int)data.MemJobCode - 1;
                                break;
                            }
                        case 2:
                            {
                                MemFriendSoltwoLevel.text = "LV." + i.level_.ToString();
                                MemFriendSoltwoName.text = data.MemName;
                                MemFriendSoltwoRank.fillAmount = (float)data.MemRank * 0.166f;

                                MemJobIcon[2].transform.gameObject.SetActive(true);
                                MemJobIcon[2].sellectIconNum = (int)data.MemJobCode - 1;
                            }
                            break;
                        case 3:
                            {
                                MemFriendSolthreeLevel.text = "LV." + i.level_.ToString();
                                MemFriendSolthreeName.text = data.MemName;
                                MemFriendSolthreeRank.fillAmount = (float)data.MemRank * 0.166f;

                                MemJobIcon[3].transform.gameObject.SetActive(true);
                                MemJobIcon[3].sellectIconNum = (int)data.MemJobCode - 1;
                            }
                            break;
                    }
                }
            }
            // Registers Close with the GUI manager under this window's name; Close removes the
            // registration again.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
        }

        /// <summary>
        /// Hides the three mercenary job icons and clears their level, name and rank fill; the
        /// friend's own widgets at index 0 are left as they are.
        /// </summary>
        public void initsoldier()
        {
            for (int i = 1; i < 4; i++)
            {
                MemJobIcon[i].transform.gameObject.SetActive(false);
            }
            MemFriendSoloneLevel.text = string.Empty;
            MemFriendSoloneName.text = string.Empty;
            MemFriendSoloneRank.fillAmount = 0;

            MemFriendSolthreeLevel.text = string.Empty;
            MemFriendSolthreeName.text = string.Empty;
            MemFriendSolthreeRank.fillAmount = 0;

            MemFriendSoltwoLevel.text = string.Empty;
            MemFriendSoltwoName.text = string.Empty;
            MemFriendSoltwoRank.fillAmount = 0;
        }

        /// <summary>
        /// Close handler given to the main status panel in Open.
        /// </summary>
        public void CloseDelegate(GameObject ptr_, System.Object obj_)
        {
            Close();
        }

        public override void Update()
        {
        }

        /// <summary>
        /// On press, the pointer x is stored. On drag, the anchor turns about its up axis by
        /// (previous x - current x) * ModelRotSpeed * Time.deltaTime degrees, and the stored x then
        /// moves to the current x so each frame uses only its own movement. For example, going from
        /// 300 to 280 with a deltaTime of 0.02 gives 20 * 10 * 0.02 = 4 degrees. Dragging left
        /// gives a positive angle.
        /// </summary>
        private void CharModelRotState(eModelRotStart state_, eModelRotStart modelstate_, GameObject obj_, byte number_)
        {
            if (null == obj_)
            {
                return;
            }

            switch(number_)
            {
                case 0:     modelstate_ = eModelRotStart.OnePonit;      break;
                case 1:     modelstate_ = eModelRotStart.OnePonit;      break;
                case 2:     modelstate_ = eModelRotStart.OnePonit;      break;
                case 3:     modelstate_ = eModelRotStart.OnePonit;      break;
            }
            switch (state_)
            {
                case eModelRotStart.OnePonit:
                    {
                        modelstate_ = eModelRotStart.TwoPonit;
                        // Touch input is read only when more than one touch is present; otherwise
                        // the left mouse button is checked.
                        if (1 < Input.touchCount)
                        {
                            startposition_1 = Input.touches[0].position.x;
                        }
                        else if (Input.GetMouseButton(0))
                        {
                            startposition_1 = Input.mousePosition.x;
                        }
                    }
                    break;
                case eModelRotStart.TwoPonit:
                    {
                        if (1 < Input.touchCount)
                        {
                            startposition_2 = Input.touches[0].position.x;
                            obj_.transform.Rotate(Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);
                            startposition_1 = startposition_2;
                        }
                        else if (Input.GetMouseButton(0))
                        {
                            startposition_2 = Input.mousePosition.x;
                            obj_.transform.Rotate(Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);
                            startposition_1 = startposition_2;
                        }
                    }
                    break;
                case eModelRotStart.EndPonit:
                    {
                        modelstate_ = eModelRotStart.OnePonit;
                    }
                    break;
            }
        }

        /// <summary>
        /// The friend's own character anchor (index 0) uses the handlers below; the three soldier
        /// handler sets that follow turn anchors 1 to 3 in the same way.
        /// </summary>
        private void MyCharModelRotDelegateOne(GameObject ptr_, bool obj_)
        {
            CharModelRotState(eModelRotStart.OnePonit, eModelRotStart.OnePonit, MemDummyObj[0], 0);
        }
        private void MyCharModelRotDelegateTwo(GameObject ptr_, Vector2 delta)
        {
            CharModelRotState(eModelRotStart.TwoPonit, eModelRotStart.OnePonit, MemDummyObj[0], 0);
        }
        private void MyCharModelRotDelegateThree(GameObject ptr_, System.Object obj_)
        {
            CharModelRotState(eModelRotStart.EndPonit, eModelRotStart.OnePonit, MemDummyObj[0], 0);
        }
        private void OneSoldierModelRotDelegateOne(GameObject ptr_, bool obj_)
        {
            CharModelRotState(eModelRotStart.OnePonit, eModelRotStart.OnePonit, MemDummyObj[1], 1);
        }
        private void OneSoldierModelRotDelegateTwo(GameObject ptr_, Vector2 obj_)
        {
            CharModelRotState(eModelRotStart.TwoPonit, eModelRotStart.OnePonit, MemDummyObj[1], 1);
        }
        private void OneSoldierModelRotDelegateThree(GameObject ptr_, System.Object obj_)
        {
            CharModelRotState(eModelRotStart.EndPonit, eModelRotStart.OnePonit, MemDummyObj[1], 1);
        }
        private void TwoSoldierModelRotDelegateOne(GameObject ptr_, bool obj_)
        {
            CharModelRotState(eModelRotStart.OnePonit, eModelRotStart.OnePonit, MemDummyObj[2], 1);
        }
        private void TwoSoldierModelRotDelegateTwo(GameObject ptr_, Vector2 obj_)
        {
            CharModelRotState(eModelRotStart.TwoPonit, eModelRotStart.OnePonit, MemDummyObj[2], 1);
        }
        private void TwoSoldierModelRotDelegateThree(GameObject ptr_, System.Object obj_)
        {
            CharModelRotState(eModelRotStart.EndPonit, eModelRotStart.OnePonit, MemDummyObj[2], 1);
        }
        private void ThreeSoldierModelRotDelegateOne(GameObject ptr_, bool obj_)
        {
            CharModelRotState(eModelRotStart.OnePonit, eModelRotStart.OnePonit, MemDummyObj[3], 1);
        }
        private void ThreeSoldierModelRotDelegateTwo(GameObject ptr_, Vector2 obj_)
        {
            CharModelRotState(eModelRotStart.TwoPonit, eModelRotStart.OnePonit, MemDummyObj[3], 1);
        }
        private void ThreeSoldierModelRotDelegateThree(GameObject ptr_, System.Object obj_)
        {
            CharModelRotState(eModelRotStart.EndPonit, eModelRotStart.OnePonit, MemDummyObj[3], 1);
        }

        public override void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            ((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).ClosePanel();
            // MemCharacter and MemCharObj were set to the same model in Open, and both are cleared
            // so the next BeforeLoading loads a fresh model.
            UnityEngine.Object.DestroyImmediate(MemCharacter);
            UnityEngine.Object.Destroy(MemCharObj);
            MemCharacter = null;
            MemCharObj = null;
            for (int i = 0; i < MemMercenary.Length; i++)
            {
                if (null != MemMercenary[i])
                {
                    UnityEngine.Object.DestroyImmediate(MemMercenary[i]);
                    MemMercenary[i] = null;
                }
            }
            
            // Resets the rotation of all four anchors so drag turns from this visit do not carry
            // over to the next one.
            for (int i = 0; i < 4; i++)
            {
                MemDummyObj[i].transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
            }


            CLoadCharacterManager.GetInstace.MercenaryAssetClear();

            // Resetting the load state makes the next BeforeLoading load the character and the
            // mercenaries again from the first one.
            MemWeapon = string.Empty;
            MemArmor = string.Empty;
            MemCharacterflag = false;
            MemMercenaryflag = false;
            MemViewCount = 0;
            MemLoadCount = 0;

            CMessengerManager.GetInstance.ClearViewFriend();

            base.Close();

            // If the info popup is registered and active in the hierarchy, its sub window is
            // switched back on after this window closes.
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("InfoPopupWin") &&
                null != ((CGUIInfoPopup)CNGUIMngr.GetInstance.MemGUIList["InfoPopupWin"]).MemWin &&
                 true == ((CGUIInfoPopup)CNGUIMngr.GetInstance.MemGUIList["InfoPopupWin"]).MemWin.activeInHierarchy)
            {
                ((CGUIInfoPopup)CNGUIMngr.GetInstance.MemGUIList["InfoPopupWin"]).SubWindowActive(true);
            }
        }

        public override void Destroy()
        {
            base.Destroy();
        }
    }
}
