/*
 * Two NGUI windows for a dungeon selection screen: CUIFieldFrontWin fills an 18-slot grid (3
 * columns of 6) with dungeon icons for the current page and difficulty, and CUIFieldSortWin is a
 * popup that changes the player's difficulty. Both read and write MemDungeonLevelOfDifficulty on
 * the player data, and that value offsets every dungeon id by difficulty × 10000. Choosing a new
 * difficulty in the popup calls ChangeDungeonLevelOfDifficulty on the front window, which reruns
 * Setting to rebuild names, colours, clear and lock marks, quest markers and the shared entrance
 * effect. Setting also arms a pending lock animation for MemClearLockID; FrontActive starts it and
 * EndLockAni finishes it. Tapping a slot stores the chosen id in CMapDataManager and opens the
 * dungeon entry window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace ObleBex
{
    public class CUIFieldFrontWin : INGUIWin
    {
        /// <summary>
        /// Cached references for one grid slot, filled once in Init from the child hierarchy under
        /// DG{iX}_{iY}; Setting then toggles and recolours these objects on every rebuild.
        /// </summary>
        public struct DunIconInfo
        {
            /// <summary>
            /// Root of the slot, hidden by Setting when the page has no dungeon at that position.
            /// </summary>
            public GameObject   DunObj;
            public UIButtonScale   Btn;
            public GameObject   Clear;
            public UIImagesIcon Icon;
            public GameObject   Quest;
            public GameObject   Lock;
            /// <summary>
            /// Only one of NormalDun and BossDun is shown per slot; Setting picks it from the map
            /// entry's Type, and Type 4 shows BossDun.
            /// </summary>
            public UILabel      NormalDun;
            public UILabel      BossDun;

            /// <summary>
            /// DunReward and DunRewardText are shown only for Type 4 entries, with the badge
            /// texture picked by SetRewardTexNum.
            /// </summary>
            public GameObject   DunReward;
            public GameObject   DunRewardText;
        }
        
        /// <summary>
        /// Slot index is iX * 6 + iY, so column 1, row 2 is slot 8; Init and Setting both use this
        /// formula.
        /// </summary>
        public DunIconInfo[]    MemIcons        = new DunIconInfo[18]; //3 * 6
        /// <summary>
        /// Holds a dungeon id whose slot should play the lock animation. Setting overwrites it with
        /// that slot's array index, and EndLockAni uses that index into MemIcons before resetting
        /// the field to 0. Zero means nothing is pending.
        /// </summary>
        public int              MemClearLockID;
        
        /// <summary>
        /// Tweens on the lock object of the pending slot: Setting assigns them, StartLockAni
        /// enables them and EndLockAni rewinds and clears them.
        /// </summary>
        TweenAlpha              MemLockAni;
        TweenScale              MemLockScale;

        /// <summary>
        /// Id of the dungeon the shared effect is attached to during the current Setting pass.
        /// </summary>
        int                     MemEfcMapID;

        /// <summary>
        /// Single entrance effect instance, created on the first Setting call and reparented onto
        /// whichever icon it should mark.
        /// </summary>
        GameObject              MemEffect;

        GameObject              MemFieldFront;

        UIButton                MemSortBtn;

        UILabel                 MemMultiDropName;

        CUIFieldSortWin         MemSortMultiDrop;

        /// <summary>
        /// One-shot flag that FrontActive clears when it starts the lock animation.
        /// </summary>
        bool                    MemFIndWorldBossFloag;
        
		public override bool BeforeLoading()
		{
			return true;
		}

        /// <summary>
        /// Resolves every slot's children by path, wires each slot button to IconBtnDelegate with
        /// an "iX/iY" parameter string, and registers the difficulty popup with the GUI manager.
        /// The paths must match the prefab, because a missing child makes the following .gameObject
        /// or GetComponent call fail.
        /// </summary>
        public override void Init()
        {
            base.Init();

            MemFieldFront = MemWin.transform.FindChild("FieldFront").gameObject;

            for( int iX = 0; iX < 3; iX++ )
            {
                for( int iY = 0; iY < 6; iY++ )
                {
                    int iPage           = iX * 6 + iY;
                    
                    MemIcons[ iPage ].DunObj    = MemWin.transform.FindChild("FieldFront/DG_Gruop/DG" + iX + "_" + iY    ).gameObject;
                    MemIcons[ iPage ].Btn       = MemWin.transform.FindChild("FieldFront/DG_Gruop/DG" + iX + "_" + iY
                                                     + "/DG_Btn").GetComponent<UIButtonScale>();

                    UIEventListener.Get( MemIcons[ iPage ].Btn.gameObject).onClick = IconBtnDelegate;
                    
                    // The parameter carries the grid position, not the dungeon id, so
                    // IconBtnDelegate resolves the id against the page and difficulty current at
                    // tap time. For example, slot DG2_3 gets "2/3".
                    string             eString   = iX.ToString() + "/" + iY.ToString();
                    
                    UIEventListener.Get( MemIcons[ iPage ].Btn.gameObject).parameter = eString;

                    MemIcons[ iPage ].Clear  = MemWin.transform.FindChild("FieldFront/DG_Gruop/DG" + iX + "_" + iY
                                                     + "/DG_Btn/Clear_Text").gameObject;
                    MemIcons[ iPage ].DunReward = MemWin.transform.FindChild("FieldFront/DG_Gruop/DG" + iX + "_" + iY
                         + "/DG_Btn/Reward").gameObject;
                    MemIcons[iPage].DunRewardText = MemWin.transform.FindChild("FieldFront/DG_Gruop/DG" + iX + "_" + iY
                         + "/DG_Btn/Label").gameObject;
                    MemIcons[iPage].DunRewardText.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1931);
                    MemIcons[ iPage ].Icon   = MemWin.transform.FindChild("FieldFront/DG_Gruop/DG" + iX + "_" + iY
                                                     + "/DG_Btn/Img").GetComponent<UIImagesIcon>();
                    MemIcons[ iPage ].Quest  = MemWin.transform.FindChild("FieldFront/DG_Gruop/DG" + iX + "_" + iY
                                                     + "/DG_Btn/QuestCheck").gameObject;
                    
                    MemIcons[ iPage ].Quest.transform.FindChild("Bubble/Bubble_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( 1930 );

                    MemIcons[ iPage ].Lock   = MemWin.transform.FindChild("FieldFront/DG_Gruop/DG" + iX + "_" + iY
                                                                + "/Lock").gameObject; 
                                                           
                    MemIcons[ iPage ].BossDun    = MemWin.transform.FindChild("FieldFront/DG_Gruop/DG" + iX + "_" + iY
                                                     + "/DG_Btn/Text_Group/Color_text").GetComponent<UILabel>();
                    MemIcons[ iPage ].NormalDun  = MemWin.transform.FindChild("FieldFront/DG_Gruop/DG" + iX + "_" + iY
                                                     + "/DG_Btn/Text_Group/Normal_text").GetComponent<UILabel>();
                } 
            }

            MemSortBtn = MemWin.transform.FindChild("FieldFront/SortClass").GetComponent<UIButton>();

            UIEventListener.Get(MemSortBtn.gameObject).onClick = OpenLevelOfDifficulty;

            MemMultiDropName = MemWin.transform.FindChild("FieldFront/SortClass/Label").GetComponent<UILabel>();

            MemMultiDropName.text = COtherGameTextXml.GetInstance.GetGameTextData(2105);

            // The popup is created and registered once here, which lets OpenLevelOfDifficulty open
            // it by the name "FieldSortWin".
            MemSortMultiDrop = new CUIFieldSortWin();

            CNGUIMngr.GetInstance.SetUIClass("FieldSortWin", MemSortMultiDrop, 1, UIAnchor.Side.Center);

        }

        /// <summary>
        /// Arms the one-shot lock animation that the next FrontActive call starts.
        /// </summary>
        public void SetFindWorldBoss( bool state_ )
        {
            MemFIndWorldBossFloag   = state_;
        }

        /// <summary>
        /// Returns the button of slot 0, which is column 0, row 0.
        /// </summary>
        public GameObject GetTutorialBtn()
        {
            return MemIcons[0].Btn.gameObject;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Sets the difficulty label text and colour for difficulty 2, 1 or any other value (shown
        /// like 0). It then hides the grid, the sort button and the label; FrontActive is what
        /// shows them again.
        /// </summary>
        public override void Open()
        {
            base.Open();
            
            switch( CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty )
            {
                case 2:
                    {
                        MemMultiDropName.text   = COtherGameTextXml.GetInstance.GetGameTextData( 2107 );
                        MemMultiDropName.color  = new Color32( 229, 0, 0, 255) ;
                    }
                    break;
                case 1:
                    {
                        MemMultiDropName.text   = COtherGameTextXml.GetInstance.GetGameTextData( 2106 );
                        MemMultiDropName.color  = new Color32( 240, 115, 2, 255); 
                    }  
                    break;
                default:
                    {
                        MemMultiDropName.text   = COtherGameTextXml.GetInstance.GetGameTextData( 2105 );
                        MemMultiDropName.color  = new Color32( 137, 191, 34, 255);
                    }
                    break;
            }

            MemFieldFront.SetActive( false );

            MemSortBtn.gameObject.SetActive( false );

            MemMultiDropName.gameObject.SetActive(false);
        }

        /// <summary>
        /// Refreshes only the label text for the current difficulty and leaves its colour
        /// unchanged. It then shows or hides the grid, sort button and label together according to
        /// state_, and unlike FrontActive it does not rerun Setting.
        /// </summary>
        public void FrontHide( bool state_ )
        {
            switch (CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty)
            {
                case 2:
                    {
                        MemMultiDropName.text =  COtherGameTextXml.GetInstance.GetGameTextData(2107);
                    }
                    break;
                case 1:
                    {
                        MemMultiDropName.text = COtherGameTextXml.GetInstance.GetGameTextData(2106);
                    }
                    break;
                default:
                    {
                        MemMultiDropName.text = COtherGameTextXml.GetInstance.GetGameTextData(2105);
                    }
                    break;
            }
            

            MemFieldFront.SetActive(state_);

            MemSortBtn.gameObject.SetActive(state_);

            MemMultiDropName.gameObject.SetActive(state_);
        }

        /// <summary>
        /// Only returns the grid root object; nothing is set.
        /// </summary>
        public GameObject SetFieldFront()
        {
            return MemFieldFront;
        }

        /// <summary>
        /// Refreshes the label text, rebuilds the grid through Setting, then shows it. Setting must
        /// run first because it is what assigns MemLockAni. StartLockAni does nothing while
        /// MemLockAni is null, so the world boss flag only produces an animation if Setting found
        /// the pending MemClearLockID slot.
        /// </summary>
        public void FrontActive()
        {
            switch( CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty )
            {
                case 2:
                    {
                        MemMultiDropName.text   = COtherGameTextXml.GetInstance.GetGameTextData( 2107 );
                    }
                    break;
                case 1:
                    {
                        MemMultiDropName.text   = COtherGameTextXml.GetInstance.GetGameTextData( 2106 );
                    }  
                    break;
                default:
                    {
                        MemMultiDropName.text   = COtherGameTextXml.GetInstance.GetGameTextData( 2105 );
                    }
                    break;
            }

            Setting();
            
            MemFieldFront.SetActive( true );

            MemSortBtn.gameObject.SetActive( true );

            MemMultiDropName.gameObject.SetActive(true);

            if( MemFIndWorldBossFloag )
            {
                MemFIndWorldBossFloag = false;

                StartLockAni();
            }
        }

        /// <summary>
        /// Called by CUIFieldSortWin after the difficulty has changed: copies the popup's label
        /// text and colour, then rebuilds the grid for the new difficulty.
        /// </summary>
        public void ChangeDungeonLevelOfDifficulty( string lodname_, Color color_ )
        {
            MemMultiDropName.text = lodname_;

            MemMultiDropName.color = color_;

            Setting();
        }

        /// <summary>
        /// For each of the 18 slots, takes the position value from the current page and adds
        /// difficulty × 10000. If a map entry exists for that id, it fills in the name, the boss or
        /// normal look, the clear mark, the lock state, the quest marker and the shared effect. The
        /// palette is chosen per difficulty before the loop, so every slot in one pass uses the
        /// same colours.
        /// </summary>
        public void Setting()
        {
            Color NormalBossColor           = new Color32( 179, 206, 82, 255 );
            // Multiplying a Color scales all four channels, so alpha is set back to 1 to get an
            // opaque, half-bright variant for locked slots. For example, (179, 206, 82) becomes
            // about (90, 103, 41).
            Color NormalBossColor_A         = NormalBossColor * 0.5f;
            NormalBossColor_A.a             = 1.0f;

            Color BossDunNameColor          = new Color32( 137, 191, 34, 255 );
            Color BossDunNameColor_A        = BossDunNameColor * 0.5f;
            BossDunNameColor_A.a            = 1.0f;

            // Difficulty 0, and any value other than 1 or 2, keeps the default colours set above.
            switch( CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty )
            {
                case 1:
                    {
                        NormalBossColor                 = new Color32( 223, 138, 61, 255 ); 
                        NormalBossColor_A               = NormalBossColor * 0.5f;
                        NormalBossColor_A.a             = 1.0f;

                        BossDunNameColor                = new Color32( 240, 115, 2, 255 );
                        BossDunNameColor_A              = BossDunNameColor * 0.5f;
                        BossDunNameColor_A.a            = 1.0f;
                    }
                    break;
                case 2:  
                    {
                          NormalBossColor               = new Color32( 208, 70, 70, 255 );
                          NormalBossColor_A             = NormalBossColor * 0.5f;
                          NormalBossColor_A.a           = 1.0f;   

                          BossDunNameColor              = new Color32( 229, 0, 0, 255 );
                          BossDunNameColor_A            = BossDunNameColor * 0.5f;
                          BossDunNameColor_A.a          = 1.0f;       
                    }
                    break;
            }

            if( null == MemEffect )
            {
                MemEffect                                   = GameObject.Instantiate( Resources.Load( "Effect/00.Prefabs_all/05. UI_New/hfx-ui-dungeon-entrance01") ) as GameObject;
            }

            // The effect is detached and hidden before the loop, so if no slot claims it in this
            // pass it is not left showing on an icon from an earlier page or difficulty.
            MemEffect.transform.parent                      = null;

            MemEffect.SetActive( false );

            MemEfcMapID                                     = 0;

            // Cleared so that a lock animation is pending only if this pass finds the
            // MemClearLockID slot again.
            MemLockAni                                      = null;
            
            int                     iNowPage                = CMapDataManager.GetInstance.MemNowDunPage;
            // For example, difficulty 1 gives 10000, so a position value of 1007 becomes id 11007.
            int                     iDifficulty             = (int)CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty * 10000;
            
            for( int iX = 0; iX < 3; iX++ )
            {
                for( int iY = 0; iY < 6; iY++ )
                {
                    int               iPage                               = iX * 6 + iY;

                    // DunPosList is indexed [column][row] for the current page, and MemNowDunPage
                    // must be a valid index into MemDunCntList.
                    int               iRealDunID                          = CDungeonIconData.GetInstance.MemDunCntList[ iNowPage ].DunPosList[ iX ][ iY ] + iDifficulty;

                    // True only when the position value is above zero. A value of 0 at difficulty
                    // 2 gives 20000, which is not greater than 20000, so that slot is hidden.
                    if( iDifficulty < iRealDunID )
                    {
                        // If the id is missing from MemMiniMapInfo, or no entry in MemMapList
                        // matches it, the slot's DunObj keeps whatever active state it already
                        // had.
                        if( CMapDataManager.GetInstance.MemMiniMapInfo.ContainsKey( (uint)iRealDunID ) )
                        {
                            int iType = 0;

                            string iName = null;

                            // Linear search: the first entry with a matching ID supplies both the
                            // display name and the type.
                            foreach( MapListInfo eItorInfo in  CMapDataManager.GetInstance.MemMapList )
                            {
                                if( eItorInfo.ID == iRealDunID )
                                {
                                    iName = eItorInfo.ZoneName;

                                    iType = eItorInfo.Type;
                                    
                                    break;
                                }
                            }
                            
                            if( null != iName )
                            {
                                // Type 4 selects icon frame 1, the BossDun label and the reward
                                // badge; every other type uses frame 0 and the NormalDun label,
                                // with the badge hidden.
                                if( iType == 4 )
                                {
                                    MemIcons[iPage].Icon.sellectIconNum = 1;

                                    MemIcons[iPage].BossDun.gameObject.SetActive(true);

                                    MemIcons[iPage].NormalDun.gameObject.SetActive(false);

                                    MemIcons[iPage].DunReward.SetActive(true);

                                    MemIcons[iPage].DunRewardText.SetActive(true);

                                    // SetRewardTexNum returns 0 for any id it does not list.
                                    MemIcons[iPage].DunReward.GetComponent<UITexture>().sellectTextureNum = SetRewardTexNum(iRealDunID);

                                    MemIcons[iPage].BossDun.text = iName;
                                }
                                if (iType != 4)
                                {

                                    MemIcons[iPage].Icon.sellectIconNum = 0;

                                    MemIcons[iPage].DunRewardText.SetActive(false);

                                    MemIcons[iPage].DunReward.SetActive(false);

                                    MemIcons[iPage].BossDun.gameObject.SetActive(false);

                                    MemIcons[iPage].NormalDun.gameObject.SetActive(true);

                                    MemIcons[iPage].NormalDun.text = iName;
                                }

                                bool    bFirstDun       = false;

                                // The slot whose position value is 1001 gets special handling only
                                // while the open-map count is exactly 1, 127 or 253. In that case
                                // it is shown unlocked and uncleared and carries the effect, and
                                // the clear and lock scan below is skipped for it.
                                if( 1001 + iDifficulty == iRealDunID )
                                {
                                    if( 1 == CMapDataManager.GetInstance.MemOpenMapList.Count ||
                                        127 == CMapDataManager.GetInstance.MemOpenMapList.Count ||
                                        253 == CMapDataManager.GetInstance.MemOpenMapList.Count )
                                    {
                                        MemIcons[ iPage ].Clear.SetActive( false );
                                        
                                        MemIcons[ iPage ].Lock.SetActive( false );

                                        MemEffect.SetActive( true );

                                        MemEffect.transform.parent  = MemIcons[ iPage ].Icon.transform;

                                        MemEffect.transform.localPosition               = new Vector3( 0.0f , -7.0f , 0.0f );

                                        MemIcons[ iPage ].Icon.transform.GetChild( 0 ).GetComponent<UISprite>().color       = Color.white;

                                        MemIcons[iPage].NormalDun.color = NormalBossColor;

                                        MemIcons[iPage].BossDun.color = BossDunNameColor;

                                        bFirstDun = true;
                                    }
                                }

                                if( false == bFirstDun )
                                {
                                    bool    bCheckClear     = false;

                                    bool    bCheckLock      = false;

                                    // Cleared first, so a slot shows the clear mark only when this
                                    // pass finds its id among the open maps.
                                    MemIcons[ iPage ].Clear.SetActive( false );

                                    // bCheckClear means this id is itself an open map; bCheckLock
                                    // means it is NextID[0] of some open map. The scan stops once
                                    // both are found. Every open-map key must also exist in
                                    // MemMiniMapInfo for the lookup below.
                                    foreach( uint iOpenMap in  CMapDataManager.GetInstance.MemOpenMapList.Keys )
                                    {
                                        if( ( int )iOpenMap == iRealDunID )
                                        {
                                            MemIcons[ iPage ].Clear.SetActive( true );

                                            bCheckClear = true;
                                        }
 
                                        if( iRealDunID == CMapDataManager.GetInstance.MemMiniMapInfo[ iOpenMap ].NextID[ 0 ] )
                                        {
                                            bCheckLock = true;

                                            // The slot pending the lock animation keeps the effect
                                            // hidden, and EndLockAni turns it on once the
                                            // animation finishes. Any other next-dungeon slot
                                            // turns the effect on.
                                            if( 0 != MemClearLockID && MemClearLockID == iRealDunID )
                                            {
                                                MemEffect.SetActive( false );
                                            }
                                            else
                                            {
                                                MemEffect.SetActive( true );
                                            }

                                            // The shared effect moves only to an id higher than
                                            // any seen this pass, so it ends on the highest
                                            // next-playable dungeon. Setting resets
                                            // MemEfcMapID to 0 at its start.
                                            if( MemEfcMapID < iRealDunID )
                                            {
                                                MemEfcMapID                                     = iRealDunID;

                                                MemEffect.transform.parent                      = MemIcons[ iPage ].Icon.transform;

                                                MemEffect.transform.localPosition               = new Vector3( 0.0f , -7.0f , 0.0f );   
                                            }
                                        }

                                        if( true == bCheckClear && true == bCheckLock )
                                        {
                                            break;
                                        }
                                    }

                                    // A slot that is neither an open map nor listed as a next
                                    // dungeon is drawn locked: lock shown, icon grey and names in
                                    // the half-bright colours.
                                    if( false == bCheckClear && false == bCheckLock )
                                    {
                                        MemIcons[ iPage ].Lock.SetActive( true );

                                        MemIcons[ iPage ].Icon.transform.GetChild( 0 ).GetComponent<UISprite>().color       = Color.gray;

                                        MemIcons[iPage].NormalDun.color = NormalBossColor_A;

                                        MemIcons[iPage].BossDun.color = BossDunNameColor_A;
                                    }
                                    else
                                    {
                                        MemIcons[ iPage ].Lock.SetActive( false );

                                        MemIcons[ iPage ].Icon.transform.GetChild( 0 ).GetComponent<UISprite>().color       = Color.white;

                                        MemIcons[iPage].NormalDun.color = NormalBossColor;

                                        MemIcons[iPage].BossDun.color = BossDunNameColor;
                                    }

                                    // The pending slot is forced back to the locked look even if
                                    // the scan above unlocked it, so the lock can be seen
                                    // animating away. MemClearLockID is then replaced with the
                                    // slot index for EndLockAni, and EndLockAni is added to the
                                    // alpha tween's onFinished list.
                                    if( 0 != MemClearLockID && MemClearLockID == iRealDunID  )
                                    {
                                        MemIcons[ iPage ].Lock.SetActive( true );

                                        MemLockAni = MemIcons[ iPage ].Lock.GetComponent< TweenAlpha >();
                                        MemLockScale = MemIcons[ iPage ].Lock.GetComponent< TweenScale >();

                                        MemClearLockID                                                  = iPage;

                                        EventDelegate.Add(MemLockAni.onFinished, new EventDelegate.Callback(EndLockAni));    

                                        MemIcons[ iPage ].Icon.transform.GetChild( 0 ).GetComponent<UISprite>().color       = Color.gray;

                                        MemIcons[iPage].NormalDun.color = NormalBossColor_A;

                                        MemIcons[iPage].BossDun.color = BossDunNameColor_A;
                                    }
                                }

                                // Only the first quest in enumeration order whose state is
                                // NotCompleted or BeforeQuesting is used, so only one dungeon id
                                // can get the marker. With no such quest this stays 0, and since
                                // ids reaching this point are always above zero, no slot is
                                // marked.
                                uint                iQuestDun   = 0;

                                foreach( KeyValuePair< int , QuestState >  eItor in CQuestDataManager.GetInstance.MemMyQuest   )
                                {
                                    if( eItor.Value.state == QuestState.QStateType.NotCompleted || eItor.Value.state == QuestState.QStateType.BeforeQuesting )
                                    {
                                        iQuestDun   = CQuestDataManager.GetInstance.MemBaseData[ eItor.Key ].DungeonID;
                                        
                                        break;
                                    }
                                }

                                if( iRealDunID == iQuestDun )
                                {
                                    MemIcons[ iPage ].Quest.SetActive( true );
                                }
                                else
                                {
                                    MemIcons[ iPage ].Quest.SetActive( false );
                                }
                            
                                MemIcons[ iPage ].DunObj.SetActive( true );
                            }
                        }
                    }
                    else
                    {
                        MemIcons[ iPage ].DunObj.SetActive( false );
                    }
                }
            }
        }
        
        /// <summary>
        /// MemEffect is created on the first Setting call, so it can still be null if the window
        /// closes before Setting has run.
        /// </summary>
        public override void Close()
        {
            if( null != MemEffect )
            {
                MemEffect.SetActive( false );
            }

            base.Close();
        }

        public override void Update()
        {

        }

        /// <summary>
        /// Enables the tweens captured by Setting; when the alpha tween finishes, EndLockAni runs
        /// through its onFinished delegate. MemLockScale is expected to be set whenever MemLockAni
        /// is, because Setting assigns both together.
        /// </summary>
        public void StartLockAni()
        {
            if( null != MemLockAni )
            {
                MemLockAni.enabled = true;
                MemLockScale.enabled = true;
            }
        }

        /// <summary>
        /// Rebuilds the same per-difficulty palette as Setting, then shows the effect and puts the
        /// slot at index MemClearLockID into its unlocked look. It relies on MemClearLockID holding
        /// the slot index written by Setting, not a dungeon id.
        /// </summary>
        void EndLockAni()
        {
            Color NormalBossColor               = new Color32( 179, 206, 82, 255 );
            Color NormalBossColor_A             = NormalBossColor * 0.5f;
            NormalBossColor_A.a                 = 1.0f;

            Color BossDunNameColor              = new Color32( 137, 191, 34, 255 );
            Color BossDunNameColor_A            = BossDunNameColor * 0.5f;
            BossDunNameColor_A.a                = 1.0f;

            switch( CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty )
            {
                case 1:
                    {
                        NormalBossColor         = new Color32( 223, 138, 61, 255 ); 
                        NormalBossColor_A       = NormalBossColor * 0.5f;
                        NormalBossColor_A.a     = 1.0f;

                        BossDunNameColor        = new Color32( 240, 115, 2, 255 );
                        BossDunNameColor_A      = BossDunNameColor * 0.5f;
                        BossDunNameColor_A.a    = 1.0f; 
                    }
                    break;
                case 2:  
                    {
                        NormalBossColor         = new Color32( 208, 70, 70, 255 );
                        NormalBossColor_A       = NormalBossColor * 0.5f;
                        NormalBossColor_A.a     = 1.0f;   

                        BossDunNameColor        = new Color32( 229, 0, 0, 255 );
                        BossDunNameColor_A      = BossDunNameColor * 0.5f;
                        BossDunNameColor_A.a    = 1.0f;  
                    }
                    break;    
            }

            MemEffect.SetActive( true );

            MemIcons[ MemClearLockID ].Lock.SetActive( false );

            MemIcons[ MemClearLockID ].Icon.transform.GetChild( 0 ).GetComponent<UISprite>().color       = Color.white;

            MemIcons[MemClearLockID].NormalDun.color = NormalBossColor;

            MemIcons[MemClearLockID].BossDun.color = BossDunNameColor;

            // If the tween references were cleared in the meantime, they are fetched again from
            // the slot so the tweens can still be reset.
            if( null == MemLockAni )
            {
                MemLockAni = MemIcons[ MemClearLockID ].Lock.GetComponent< TweenAlpha >();
                MemLockScale = MemIcons[ MemClearLockID ].Lock.GetComponent< TweenScale >();
            }

            // Rewinding and disabling both tweens lets the lock play again from the start later.
            // Clearing the fields and MemClearLockID afterwards makes StartLockAni do nothing
            // until Setting arms a new animation.
            MemLockAni.ResetToBeginning();
            MemLockScale.ResetToBeginning();

            MemLockAni.enabled = false;
            MemLockScale.enabled = false;

            MemLockAni = null;
            MemLockScale = null;

            MemClearLockID      = 0;   
        }


        /// <summary>
        /// Maps a set of listed ids to a reward texture index for the Type 4 badge, and returns 0
        /// for any other id. The cases fall into three groups whose ids differ by exactly 10000,
        /// matching the difficulty offset added in Setting.
        /// </summary>
        int SetRewardTexNum(int dunid_)
        {
            switch (dunid_)
            {
                case 1007:
                    return 482;
                case 1014:
                    return 475;
                case 1107:
                    return 400;
                case 1114:
                    return 427;
                case 1207:
                    return 397;
                case 1214:
                    return 462;
                case 1307:
                    return 388;
                case 1314:
                    return 350;
                case 1407:
                    return 469;
                case 1414:
                    return 370;
                case 1507:
                    return 379;
                case 1514:
                    return 457;
                case 1607:
                    return 439;
                case 1614:
                    return 332;
                case 1707:
                    return 319;
                case 1714:
                    return 368;
                case 1807:
                    return 301;
                case 1814:
                    return 406;

                case 11007:
                    return 481;
                case 11014:
                    return 474;
                case 11107:
                    return 403;
                case 11114:
                    return 426;
                case 11207:
                    return 395;
                case 11214:
                    return 465;
                case 11307:
                    return 391;
                case 11314:
                    return 349;
                case 11407:
                    return 467;
                case 11414:
                    return 372;
                case 11507:
                    return 377;
                case 11514:
                    return 455;
                case 11607:
                    return 436;
                case 11614:
                    return 331;
                case 11707:
                    return 318;
                case 11714:
                    return 367;
                case 11807:
                    return 300;
                case 11814:
                    return 409;

                case 21007:
                    return 480;
                case 21014:
                    return 473;
                case 21107:
                    return 404;
                case 21114:
                    return 424;
                case 21207:
                    return 394;
                case 21214:
                    return 461;
                case 21307:
                    return 389;
                case 21314:
                    return 346;
                case 21407:
                    return 466;
                case 21414:
                    return 375;
                case 21507:
                    return 378;
                case 21514:
                    return 454;
                case 21607:
                    return 437;
                case 21614:
                    return 328;
                case 21707:
                    return 321;
                case 21714:
                    return 366;
                case 21807:
                    return 298;
                case 21814:
                    return 408;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Reads the "iX/iY" string set in Init; for example, "1/4" looks up DunPosList[1][4] on
        /// the current page. It adds difficulty × 10000 and stores the result as the selected
        /// dungeon, then opens the entry window. The buff type and rank battle flag are set before
        /// any of this.
        /// </summary>
        void IconBtnDelegate( GameObject obj_ , object data_ )
        {
            CBuffManager.GetInstance.MemRandomType = CUI_DungeonEnter.eDungeonType.NORMAL_AND_GHOST;
            CRankBattleManager.GetInstance.MemRankBattleFlag= false;
            string             eString   = (string)data_;

            string[]           sSplit    = eString.Split( '/' ); 

            int                iNowPage  = CMapDataManager.GetInstance.MemNowDunPage;
            
            CMapDataManager.GetInstance.MemSelectDunID = ( uint )CDungeonIconData.GetInstance.MemDunCntList[ iNowPage ].DunPosList[ int.Parse( sSplit[ 0 ] ) ][ int.Parse( sSplit[ 1 ] ) ];
            
            CMapDataManager.GetInstance.MemSelectDunID += CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty * 10000u;
            
            CNGUIMngr.GetInstance.OpenGUI( "DungeonEnterWin" );
        }

        /// <summary>
        /// Opens the popup that Init registered under "FieldSortWin".
        /// </summary>
        void OpenLevelOfDifficulty( GameObject obj_ , object data_ )
        {
            CNGUIMngr.GetInstance.OpenGUI( "FieldSortWin" );
        }
        
    }

    /// <summary>
    /// Difficulty popup made of a header button and three choice buttons, all routed to MultiTap,
    /// which updates the shared difficulty and refreshes the front and back field windows.
    /// </summary>
    public class CUIFieldSortWin : INGUIWin
    {
        GameObject                  MemMultiDrop;

        GameObject                  MemMultiSortBtn;

        GameObject                  MemMultiSortEasyBtn;

        GameObject                  MemMultiSortNormalBtn;

        GameObject                  MemMultiSortHardBtn;

        UILabel                     MemMultiName;

         public override bool BeforeLoading()
		{
			return true;
		}

        /// <summary>
        /// Each choice label gets the same text and colour the front window uses for its
        /// difficulty: Select1 for 0, Select2 for 1 and Select3 for 2.
        /// </summary>
        public override void Init()
        {
            base.Init();
                       
            MemMultiDrop            = MemWin.transform.FindChild( "MultiDrop").gameObject;

            // The header label starts with the difficulty 0 text whatever the current difficulty
            // is; MultiTap updates it on each choice.
            MemMultiName            = MemWin.transform.FindChild( "MultiDrop/SortClass/Label").GetComponent<UILabel>();

            MemMultiName.text       = COtherGameTextXml.GetInstance.GetGameTextData(2105);

            MemMultiSortBtn         = MemWin.transform.FindChild( "MultiDrop/SortClass").gameObject;
            UIEventListener.Get(MemMultiSortBtn.gameObject).onClick = MultiTap;

            MemMultiSortHardBtn     = MemWin.transform.FindChild( "MultiDrop/Select1").gameObject;
            MemMultiSortHardBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2105);
            MemMultiSortHardBtn.transform.FindChild("Label").GetComponent<UILabel>().color = new Color32( 137, 191, 34, 255);
            UIEventListener.Get(MemMultiSortHardBtn.gameObject).onClick = MultiTap;

            MemMultiSortNormalBtn   = MemWin.transform.FindChild( "MultiDrop/Select2").gameObject;
            MemMultiSortNormalBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2106);
            MemMultiSortNormalBtn.transform.FindChild("Label").GetComponent<UILabel>().color = new Color32( 240, 115, 2, 255);
            UIEventListener.Get(MemMultiSortNormalBtn.gameObject).onClick = MultiTap;

            MemMultiSortEasyBtn     = MemWin.transform.FindChild( "MultiDrop/Select3").gameObject;
            MemMultiSortEasyBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2107);
            MemMultiSortEasyBtn.transform.FindChild("Label").GetComponent<UILabel>().color = new Color32(229, 0, 0, 255);
            UIEventListener.Get(MemMultiSortEasyBtn.gameObject).onClick = MultiTap;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Open()
        {
            // The close delegate is registered under the window's name before opening, and Close
            // removes it by the same name.
            CNGUIMngr.GetInstance.ADDCloseDelegate( MemWin.name , new INGUICloseType.SubWindowInit( this.Close ) ); 

            base.Open();
        }

        public override void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate( MemWin.name);

            base.Close();
        }

        public override void Update()
        {
         
        }

        /// <summary>
        /// Records the difficulty before handling the tap. A Select button sets the new difficulty
        /// and updates the label, and the front and back windows are told only if the value
        /// actually changed, so picking the current level again just closes the popup.
        /// </summary>
        void MultiTap( GameObject obj_, object data_ )
        {
            int iPreData            = CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty;

            // Tapping the header closes the popup and rebuilds the front grid without changing the
            // difficulty.
            if( "SortClass" == obj_.name )
            {
                CNGUIMngr.GetInstance.CloseGUI("FieldSortWin");

                ( CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin ).Setting();
            }

            if( "Select1" == obj_.name )
            {
                CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty = 0;

                MemMultiName.text       = COtherGameTextXml.GetInstance.GetGameTextData(2105);

                MemMultiName.color      = new Color32( 137, 191, 34, 255 );
            }
            if( "Select2" == obj_.name )
            {
                CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty = 1;

                MemMultiName.text       = COtherGameTextXml.GetInstance.GetGameTextData(2106);

                MemMultiName.color      = new Color32( 240, 115, 2, 255 );
            }

            if("Select3" == obj_.name )
            {
                MemMultiName.text       = COtherGameTextXml.GetInstance.GetGameTextData(2107);

                MemMultiName.color      = new Color32(229, 0, 0, 255) ;

                CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty = 2;
            }

            // The front window receives the label text and colour and reruns Setting, while the
            // back window is passed only the colour. Both are looked up in MemGUIList under the
            // names FieldFrontWin and FieldBackWin.
            if( CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty != iPreData )
            {
                ( CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin ).ChangeDungeonLevelOfDifficulty( MemMultiName.text , MemMultiName.color );

                ( CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"] as CUIFieldBackWin ).ChangeDungeonLevelOfDifficulty( MemMultiName.color );
            }
            
            // Runs on every tap, including header taps that already closed the popup above.
            CNGUIMngr.GetInstance.CloseGUI("FieldSortWin");
        }
       
    }
}
