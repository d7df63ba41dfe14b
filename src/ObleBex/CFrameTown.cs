/*
 * Runs the town scene. Initialize builds the local player object, registers the town windows
 * through SetInits and picks background music. It then appends bool-returning steps to
 * MemFucActionList in a fixed order, pairing each popup opener with a check that returns false
 * while that window is still showing. Update watches a payment-timeout deadline, turns a tap on
 * another player into an info popup, and loads the player's own model once from the equipped item
 * names. NetRecivePacket handles town server replies and passes unknown ones to the base frame.
 * LoadOpenWorldMap and ReturnOpenWorldMap act on CClearItemData.MemClearType, left by the previous
 * scene, and reset it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ServerNet.Protocol.Tcp;

namespace ObleBex
{
    /// <summary>
    /// Initialize and Update call the base version first, and Release calls it only after the zone
    /// is fully torn down. NetRecivePacket hands unknown packet ids to the base. ReciveEvent
    /// handles its events without calling the base at all.
    /// </summary>
    public class CFrameTown : CFrameGame
	{
        /// <summary>
        /// Holds the object code of the last entry seen when Initialize walks AllObjectManager's
        /// list. Update passes it to UserCharacterLoad and GetUserCharacter to choose which model
        /// to build.
        /// </summary>
        ushort MemObjCode;
        /// <summary>
        /// Created lazily by DirectCheck, so it is null until that runs. WhiteFadeWait tests it for
        /// null, while DirectStart and DirectFadeEnd use it directly and need DirectCheck to have
        /// run first.
        /// </summary>
        CTownDirect MemTownDirect;

        public CFrameTown() : base()
        {
            //스킨 종류에 따른 생성시 문자열 분류
			MemCreateCharName = "-tw";
        }
        /// <summary>
        /// The order here matters. base.Initialize runs first. SetInits must register the windows
        /// before any queued step looks them up by key. TownSoundPlay reads MemClearType before the
        /// queued LoadOpenWorldMap step resets it to 0.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

			// Turns tapping on other players on right away and stops any cooldown timer that was
			// running (see SetPickingState).
			SetPickingState(true);

			//마을에서는 강제 이동으로 설정되는 플래그 제거
			CLoadAssetBundle.GetInstance.DungeonMoveFlag = false;

			//UI 터치가능 상태
            CRankBattleManager.GetInstance.MemTownNonTouchUI = true;

            //내캐릭터 생성
            CZoneMyPlayer obj = new CZoneMyPlayer();
			// Clears the static loaded flag on CZoneMyPlayer before the new instance is handed to
			// the object manager.
			CZoneMyPlayer.SetIsLoaded(false);
            // Data, spawn position and facing all come from CPlayerManager, so those values must
            // be set before the town frame initializes.
            obj.MemObjectData = CPlayerManager.GetInstance.MyPlayerData;
            obj.MemCurrentPosition = CPlayerManager.GetInstance.MemStartPosition;
            obj.MemForward = CPlayerManager.GetInstance.MemStartForward;
			// Only the data object goes to AllObjectManager here. The visible model is attached
			// later in Update, once UserCharacterLoad reports exactly 1.0.
			AllObjectManager.GetInstance.UpdateObject(obj);

            //마을 초기 세팅
			SetInits();

			//시스템           
			TutorialCheck();

			// Resets the world-boss mode flag. BATTLE_PREPARE_ACK reads it later to choose between
			// the world-boss entry check and a normal dungeon creation request.
			CWorldBossManager.GetInstance.MemWorldBossOn = false;

			//서버에서 보스패턴방 체크 요청(보스방에 들어왔는데 창을 나갔을때만 요청)
			AsyncSocketSampleApp.FrmClient.GetInstance.OnCheckIsMyBossRoom();

			//서버에서 완료횟수 가져오는거 (컨텐츠 작다함.)
            AsyncSocketSampleApp.FrmClient.GetInstance.SEND_X2G_REQUEST_COMPLETE_COUNT_REQ();

            // Runs before the queued LoadOpenWorldMap step, so MemClearType still holds the
            // previous scene's value when the music is chosen.
            TownSoundPlay();

            //열려 있는 지도 체크
            MemFucActionList.AddNewFunList(LoadOpenWorldMap);

            //보스 생성 체크
            FindWorldBossFlag = false;
            // FindWorldBossFlag is cleared just above, and this step sets it when a boss exists.
            // The step is added after LoadOpenWorldMap. EndFadePross, WorldBossCheck and
            // ReturnOpenWorldMap read the flag later.
            MemFucActionList.AddNewFunList(FindWorldBoss);

            //오브젝트 코드 체크
            Dictionary<ulong, CZoneObject>.Enumerator list = AllObjectManager.GetInstance.MemObjectList.GetEnumerator();

            // After the loop, MemObjCode holds the object code of whichever entry the dictionary
            // enumerator yields last. If the list holds only the local player, that is the
            // player's own code.
            while (list.MoveNext())
            {
                MemObjCode = list.Current.Value.MemObjectData.MemObjectCode;
            }
			CGUIInventoryMngr.GetInstance.NotChoiceSkill();
			CGUIInventoryMngr.GetInstance.NotPs_ChoiceSkill();

            //타운 연출
            MemFucActionList.AddNewFunList(TownFadeIn);
            // SwitchDirect only appends further steps when it runs, so the popup chain it builds
            // lands behind every step already in the list, CharacterTouchStart included.
            MemFucActionList.AddNewFunList(SwitchDirect);

            //캐릭터 터치 시작
            MemFucActionList.AddNewFunList(CharacterTouchStart);

            //Shop 버튼 New 체크/클로즈 체크
            ShopNewCheck();

            LED_Mngr.GetInstance.OpenCheck = true;

			//도움말 타이머
            if (null != UnityEngine.GameObject.Find("UI Root").GetComponent<HelpTimmer>())
            {
                // UI Root is looked up twice. The help timer coroutine starts only when that
                // object carries a HelpTimmer component.
                UnityEngine.GameObject.Find("UI Root").GetComponent<HelpTimmer>().StartTimeCoroutine();
            }

		}
        /// <summary>
        /// False while the review popup is waiting for an answer. ReviewCheck clears it when it
        /// opens the popup. ReviewCancel, SetEndReview or SetReviewFalg set it again, and that is
        /// what releases CloseReviewCheck.
        /// </summary>
        bool MemCloseReview = true;

        /// <summary>
        /// Uses the popup callback signature of a GameObject and an object. Both arguments are
        /// ignored; the only effect is to release the review wait flag.
        /// </summary>
        public void SetEndReview(UnityEngine.GameObject obj, System.Object para_)
        {
            MemCloseReview = true;
        }
        /// <summary>
        /// Accept path. It reports review stage 4 to the server, records the review reward flag,
        /// opens the market address that CUI_ConnectManager returns, and closes the popup.
        /// </summary>
        private void ReviewOk(UnityEngine.GameObject obj_, System.Object para_)
        {
            AsyncSocketSampleApp.FrmClient.GetInstance.StarReview(4);
            CPlayerManager.GetInstance.MemReviewReward = true;
            UnityEngine.Application.OpenURL(CUI_ConnectManager.Getinstance.GetMarketAddressListValue());
            CPopupManager.GetInstance.PopupClose();
        }
        /// <summary>
        /// Decline path. It asks the server for the next stage, MemReview + 1 cast to byte, so a
        /// player at stage 1 sends 2. It then closes the popup and releases the wait flag.
        /// </summary>
        private void ReviewCancel(UnityEngine.GameObject obj_, System.Object para_)
        {
            AsyncSocketSampleApp.FrmClient.GetInstance.StarReview((byte)(CPlayerManager.GetInstance.MyPlayerData.MemReview+1));
            CPopupManager.GetInstance.PopupClose();
            MemCloseReview = true;
        }
        /// <summary>
        /// Lets outside code set the wait flag directly. Passing false keeps CloseReviewCheck
        /// returning false until some path sets the flag back to true.
        /// </summary>
        public void SetReviewFalg(bool state_)
        {
            MemCloseReview = state_;
        }

		/// <summary>
		/// FALSE 는 대기, TRUE 진행
		/// 2 시작후 스테지체크
		/// 4 시작후 스테지체크 후 은인 완료 5로 전환
		/// </summary>
        public bool ReviewCheck()
        {
			// 완료상태
            if (CPlayerManager.GetInstance.MyPlayerData.MemReview >= 3)
            {
                // Stages 3 and up never show the popup. Stage 4 is also reported to the server as
                // stage 5 on the way out.
                if (CPlayerManager.GetInstance.MyPlayerData.MemReview == 4)
                {
                    AsyncSocketSampleApp.FrmClient.GetInstance.StarReview(5);
                }

                return true;
            }

            int nLoop = CPlayerManager.GetInstance.MyPlayerData.MemReview;
            int mapOpenCnt = CMapDataManager.GetInstance.MemOpenMapList.Count;
            bool bOpen = false;
			
            // Stages 0, 1 and 2 are tied to exact open-map counts of 5, 9 and 14. For example,
            // MemReview 1 with exactly 9 open maps opens the popup. MemReview 1 with 10 open maps,
            // or MemReview 2 with 9, does not.
            switch (mapOpenCnt)
            {
                case 5:
                {
                    if (nLoop == 0) { bOpen = true; }
                }
                break;
                case 9:
                {
                    if (nLoop == 1) { bOpen = true; }
                }
                break;
                case 14:
                {
                    if (nLoop == 2) { bOpen = true; }
                }
                break;
            }

            // Every path through this method returns true. The actual waiting happens in
            // CloseReviewCheck, the next step, which keys on MemCloseReview.
            if (!bOpen)
            {
                return true;
            }

            // Cleared before the popup opens, so CloseReviewCheck keeps returning false until
            // ReviewCancel or a flag setter turns the flag back on.
            MemCloseReview = false;

            // ReviewOk and ReviewCancel are passed as the two button callbacks, in that order, and
            // ePopUpWhere.NONE places the popup without a source window.
            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(643),
            COtherGameTextXml.GetInstance.GetGameTextData(1600), COtherGameTextXml.GetInstance.GetGameTextData(1717), ePopUpWhere.NONE, null, ReviewOk, ReviewCancel);

            return true;
        }
        /// <summary>
        /// Returns true at once when no review popup is pending. Otherwise it returns false on
        /// every call. When the main character's ground state is false and the stage is 4, it sends
        /// stage 5 and sets the ground state to true, so that send happens only once per pending
        /// popup.
        /// </summary>
        private bool CloseReviewCheck()
        {
            if (MemCloseReview) { return true; }
            if (CLoadCharacterManager.GetInstace.MemMain.GetGroundState()) { return false; }
            if (CPlayerManager.GetInstance.MyPlayerData.MemReview == 4)
            {
                AsyncSocketSampleApp.FrmClient.GetInstance.StarReview(5);
                CLoadCharacterManager.GetInstace.MemMain.SetGroundState(true);
            }
            return false;
        }
        /// <summary>
        /// Last real step of the popup chain. It clears CNGUIMngr.NotCoercively. Unless a tutorial
        /// is running (MemTutorialOn, set earlier in the chain by TutorialEffectCheck), it also
        /// drops the MemTownNonTouchUI flag that Initialize set to true. Every path returns true.
        /// </summary>
        private bool TownTouchOnUI()
        {
            CNGUIMngr.GetInstance.NotCoercively = false;

            if (MemTutorialOn) { return true; }

            //Ovrvue 터치가능상태
            CRankBattleManager.GetInstance.MemTownNonTouchUI = false;

            return true;
        }
        /// <summary>
        /// On the first call it builds the town cutscene from the player's movie data and the
        /// current zone and returns true. Later calls return false and keep the existing instance.
        /// </summary>
        private bool DirectCheck()
        {
            //마을 연출은 단 한번만
            if (MemTownDirect == null)
            {
                MemTownDirect = new CTownDirect(CPlayerManager.GetInstance.MyPlayerData.MemMovie, CMapDataManager.GetInstance.MemZone);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Sets MemTouchStart. CheckPickingCharacter ignores every tap until this flag is set.
        /// </summary>
        private bool CharacterTouchStart()
        {
            CRankBattleManager.GetInstance.MemTouchStart = true;
            return true;
        }
        /// <summary>
        /// For clear types 0, 4, 5, 6 and 23, it starts BGM_0001 only when no BGM is playing. For
        /// any other type, it only resumes through OnBGMSnd, and only when the loaded clip is
        /// already BGM_0001 and silent. A null sound manager does nothing in either branch.
        /// </summary>
        private void TownSoundPlay()
        {
            //0번타입  4,5,6,23 변경되지 말아야 할 사운드(기본사운드 저장해 두는 타입)
            if (CClearItemData.GetInstance.MemClearType == 0
                || CClearItemData.GetInstance.MemClearType == 4
                || CClearItemData.GetInstance.MemClearType == 5
                || CClearItemData.GetInstance.MemClearType == 6
                || CClearItemData.GetInstance.MemClearType == 23)
            {
                Soundmanager obj = CSoundPlayerManager.GetInstance.GetSoundManager();
                if (null != obj && false == obj.GetBGMState())
                {
                    obj.ChangeBGMPlay("BGM_0001");
                }
            }
            else
            {
                Soundmanager obj = CSoundPlayerManager.GetInstance.GetSoundManager();
                //인스톨러에서 넘어올때는 타운으로 오고 다운로드까지 끝나면 바로 소리를 내주기위해 아래 모양으로 짬. 
                //사운드 매니저가 널이 아니고 and 사운드가 없으면 and 타운 사운드인 경우
                if (null != obj && false == obj.GetBGMState() && "BGM_0001" == obj.MemBGM.name)
                {
                    obj.OnBGMSnd();
                }
            }
        }
        /// <summary>
        /// Appends the popup chain in this order: fade update, entry finish, difficulty text,
        /// player level-up, soldier level-up, review, attendance, 30 bonus card, package, soldier
        /// rental, tutorial, world boss, touch release and fade removal. It returns true, so it
        /// runs once.
        /// </summary>
        bool SwitchDirect()
        {
            //Update
            MemFucActionList.AddNewFunList(FadeUpdate);

            //입장 연출 끝. - 연출 준비
            MemFucActionList.AddNewFunList(EndFadePross);

            //은인
            MemFucActionList.AddNewFunList(DungeonLevelOfDifficultyCheck);
            // LevelUpTextWinCloseCheck is repeated after each of the three steps that can open
            // LevelUpTextWin. It returns false while that window is still active in the hierarchy.
            MemFucActionList.AddNewFunList(LevelUpTextWinCloseCheck);

			//내 캐릭터 레벨업 팝업
            MemFucActionList.AddNewFunList(PlayerLevelUpCheck);
            MemFucActionList.AddNewFunList(LevelUpTextWinCloseCheck);

				//용병 30레벨 팝업
            MemFucActionList.AddNewFunList(CollectionSoldierLevelUpCheck);
            MemFucActionList.AddNewFunList(LevelUpTextWinCloseCheck);

            MemFucActionList.AddNewFunList(ReviewCheck);
            MemFucActionList.AddNewFunList(CloseReviewCheck);
            // The Open/Close pairs work the same way. The Open step raises a window or popup and
            // records a flag. The matching Close step returns false until that flag or window
            // clears.
            MemFucActionList.AddNewFunList(OpenCheckAttendance);
            MemFucActionList.AddNewFunList(CloseCheckAttendace);
            MemFucActionList.AddNewFunList(OpenCheck30BonusCard);
            MemFucActionList.AddNewFunList(CloseCheck30BonusCard);

            // PackagePopupCheck reads the CashEventWin entry that SetInits registers. It returns
            // false while that window's MemOpenCheck is true.
            MemFucActionList.AddNewFunList(PackagePopup);
            MemFucActionList.AddNewFunList(PackagePopupCheck);
            // SoldierRentalRewardCheck returns false until the rental popup's OK callback clears
            // MemSoldierRentalCheck.
            MemFucActionList.AddNewFunList(SoldierRentalReward);
            MemFucActionList.AddNewFunList(SoldierRentalRewardCheck);

            // TutorialEffectCheck may append lock-effect steps and WorldBossCheck may append
            // AutoMove. Both are added when they run, so those steps sit later in the list than
            // everything added here.
            MemFucActionList.AddNewFunList(TutorialEffectCheck);
            MemFucActionList.AddNewFunList(WorldBossCheck);

            MemFucActionList.AddNewFunList(TownTouchOnUI);
            MemFucActionList.AddNewFunList(FadeDellete);
			
            return true;
        }
        /// <summary>
        /// Returns the cutscene's white-wait flag, or false while no cutscene object exists yet.
        /// </summary>
        bool WhiteFadeWait()
        {
            if (MemTownDirect != null)
            {
                return MemTownDirect.MemWhiteWaitFlag;
            }
            return false;
        }

        /// <summary>
        /// Searches the zone, inactive children included because of the true argument, for the
        /// first Transform named DirectCamera. It hands that Transform to the cutscene and starts
        /// it. Returns false when none is found.
        /// </summary>
        bool DirectStart()
        {
            Transform[] allBones = CMapDataManager.GetInstance.MemZone.Zone.GetComponentsInChildren<Transform>(true);
            foreach (Transform bone in allBones)
            {
                if (bone.name == "DirectCamera")
                {
                    MemTownDirect.MemDirectObj = bone;
                    break;
                }
            }

            if (MemTownDirect.MemDirectObj != null)
            {
                MemTownDirect.DirectionStart();
                return true;
            }


            return false;
        }

        /// <summary>
        /// Restarts the cutscene direction without the camera search and returns true at once.
        /// </summary>
        bool DirectFadeEnd()
        {
            MemTownDirect.DirectionStart();
            return true;
        }

        /// <summary>
        /// MemEffectStartCheck starts at -0.5 and gains Time.deltaTime per call, so the effect
        /// switches on once, about half a second after the first call. At 60 frames per second that
        /// is the 31st call, since 31 × 0.0167 ≈ 0.52. When the cutscene animation stops, the
        /// effect is switched off, the camera default restored, and true returned.
        /// </summary>
        bool DirectEndCheck()
        {
            MemEffectStartCheck += Time.deltaTime;

            if (MemEffectStartCheck > 0 && (MemEffectFlag == false))
            {
                MemTownDirect.EffectOnOff(true);
                MemEffectFlag = true;
            }

            if ((MemTownDirect != null) && (!MemTownDirect.GetAniPlaying()))
            {
                MemTownDirect.EffectOnOff(false);
                MemTownDirect.CamereDefaultSetting();
                return true;
            }
            return false;
        }

        /// <summary>
        /// These two fields let DirectEndCheck switch the effect on a single time per frame
        /// instance.
        /// </summary>
        bool MemEffectFlag = false;
        float MemEffectStartCheck = -0.5f;
        /// <summary>
        /// True while the soldier rental reward popup is open; read by SoldierRentalRewardCheck.
        /// </summary>
        bool MemSoldierRentalCheck = false;
        /// <summary>
        /// True from the moment OpenCheckAttendance opens AttendanceWin until CloseCheckAttendace
        /// sees the window closed.
        /// </summary>
        bool MemAttendanceState = false;

        /// <summary>
        /// Alternative chain for use after a cutscene. It has the same steps as SwitchDirect, minus
        /// the fade update, the 30 bonus card pair and the fade removal, and it returns true after
        /// one call.
        /// </summary>
        bool DirectEnd()
        {
            //입장 연출 끝. - 연출 준비
            MemFucActionList.AddNewFunList(EndFadePross);

            //은인
            MemFucActionList.AddNewFunList(DungeonLevelOfDifficultyCheck);
            MemFucActionList.AddNewFunList(LevelUpTextWinCloseCheck);

			//내 캐릭터 레벨업 팝업
            MemFucActionList.AddNewFunList(PlayerLevelUpCheck);
            MemFucActionList.AddNewFunList(LevelUpTextWinCloseCheck);

				//용병 30레벨 팝업
            MemFucActionList.AddNewFunList(CollectionSoldierLevelUpCheck);
            MemFucActionList.AddNewFunList(LevelUpTextWinCloseCheck);

            MemFucActionList.AddNewFunList(ReviewCheck);
            MemFucActionList.AddNewFunList(CloseReviewCheck);
            MemFucActionList.AddNewFunList(OpenCheckAttendance);
            MemFucActionList.AddNewFunList(CloseCheckAttendace);

            MemFucActionList.AddNewFunList(PackagePopup);
            MemFucActionList.AddNewFunList(PackagePopupCheck);
            MemFucActionList.AddNewFunList(SoldierRentalReward);
            MemFucActionList.AddNewFunList(SoldierRentalRewardCheck);

            MemFucActionList.AddNewFunList(TutorialEffectCheck);
            MemFucActionList.AddNewFunList(WorldBossCheck);
            MemFucActionList.AddNewFunList(TownTouchOnUI);
            return true;
        }
        /// <summary>
        /// Delegates the white fade step to CFadeInOutManager and returns its result unchanged.
        /// </summary>
        bool WhiteFadeUpdate()
        {
            return CFadeInOutManager.GetInstance.MemWhiteUpdate();
        }

		#region Tutorial
		/// <summary>
		/// A tutorial state whose numeric value is below 10 means the tutorial is still running.
		/// The TutorialManager object is found or created from Prefab/TutorialManager and kept
		/// across scene loads by DontDestroyOnLoad, and an existing one just reopens its window.
		/// Past the tutorial, the state picks which lock effect to queue. Every path returns true.
		/// </summary>
		bool TutorialEffectCheck()
        {
			//튜토리얼 당시 12까지 클리어시에 마을 진입하면 10시작으로 오류나는것 수정
            if ((int)CPlayerManager.GetInstance.MyPlayerData.MemTutorial < 10)
			{
				MemTutorialOn = true;
                GameObject obj = GameObject.Find("TutorialManager");
                if (obj == null)
                {
                    UnityEngine.Object resObj = Resources.Load("Prefab/TutorialManager");
                    obj = GameObject.Instantiate(resObj) as GameObject;
                    obj.name = "TutorialManager";
                    GameObject.DontDestroyOnLoad(obj);
                }
                else
                {
                    obj.GetComponent<CTutorialManager>().WindowOpen();
                }
			}
			else
			{
				MemTutorialOn = false;

				// Each state queues the effect for the next lock in line. END queues the request
				// lock (level 3 and up), REQUEST_OPEN the tower lock (level 5 and up), and
				// TOWEROFGHOST_OPEN the PvP lock (level 7 and up). TutorialCheck has already
				// lifted the locks for the steps already reached.
				if(CPlayerManager.GetInstance.MyPlayerData.MemTutorial == eTutorialState.END)
				{
					MemFucActionList.AddNewFunList(LockRequestEft);
				}

				if(CPlayerManager.GetInstance.MyPlayerData.MemTutorial == eTutorialState.REQUEST_OPEN)
				{
					MemFucActionList.AddNewFunList(LockTowerEft);
				}

				if(CPlayerManager.GetInstance.MyPlayerData.MemTutorial == eTutorialState.TOWEROFGHOST_OPEN)
				{
					MemFucActionList.AddNewFunList(LockPvPEft);
				}
			}
			return true;
        }
		/// <summary>
		/// 마을 처음 들어 왔을때 언락 탭 체크
		/// </summary>
		void TutorialCheck()
		{
			//튜토리얼 당시 12까지 클리어시에 마을 진입하면 10시작으로 오류나는것 수정
            if ((int)CPlayerManager.GetInstance.MyPlayerData.MemTutorial < 10) 
			{
				return;
			}

			// Unlocks build on each other. REQUEST_OPEN lifts the request lock, TOWEROFGHOST_OPEN
			// lifts the tower and request locks, and RANKBATTLE_OPEN lifts all three. Any other
			// state, END included, lifts nothing here. Initialize calls this directly rather than
			// through the step list, so it runs before any queued step.
			if(CPlayerManager.GetInstance.MyPlayerData.MemTutorial == eTutorialState.REQUEST_OPEN)
			{ 
				LockRequestOff();
			} 

			if(CPlayerManager.GetInstance.MyPlayerData.MemTutorial == eTutorialState.TOWEROFGHOST_OPEN)
			{
				LockTowerOff();

				LockRequestOff();
			}

			if(CPlayerManager.GetInstance.MyPlayerData.MemTutorial == eTutorialState.RANKBATTLE_OPEN)
			{
				LockTowerOff();

				LockRequestOff();

				LockPvPOff();
			}
		}
		#endregion Tutorial

        bool PackagePopup()
        {
			//튜토리얼 창이 떠있을 경우 이벤트 홍보 팝업창을 출력 시키지 않는다.
            if ((int)CPlayerManager.GetInstance.MyPlayerData.MemTutorial < 10)
			{
				return true;
			}

            return true;
        }

        bool PackagePopupCheck()
        {
			//결제 이벤트 공지창이 모두 닫힌 상태에서 다음 코드 진행. 거꾸로 쌓지 않음.
            CUICashEventWin CashEventWin = CNGUIMngr.GetInstance.MemGUIList["CashEventWin"] as CUICashEventWin;
            return (!CashEventWin.MemOpenCheck);
        }
        /// <summary>
        /// Shows the rental reward popup only when MemSouljemState is set and the balance is
        /// non-zero. Clearing the state flag makes it show once per grant. The first figure shown
        /// is the balance divided by 300 with integer division, so 4500 gives 15 and 299 gives 0.
        /// The full balance follows it in the text.
        /// </summary>
        bool SoldierRentalReward()
        {
            // Reset first, so a call that shows nothing leaves SoldierRentalRewardCheck free to
            // return true.
            MemSoldierRentalCheck = false;
            if (CPlayerManager.GetInstance.MemSouljemState && CPlayerManager.GetInstance.MyPlayerData.MemSouljem != 0)
            {
                ulong calsouljem = CPlayerManager.GetInstance.MyPlayerData.MemSouljem/300;
                ulong maxsouljem = 0;

                if(CPlayerManager.GetInstance.MyPlayerData.MemSouljem >= 15000)
                {
                     maxsouljem = 15000;
                }
                else
                {
                     maxsouljem = CPlayerManager.GetInstance.MyPlayerData.MemSouljem;
                }
                //"용병렌탈 보상"
                CPopupManager.GetInstance.PopUpOpen(ePopupType.BIGONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1249),
                "[FFC85F]" + calsouljem.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1779) + COtherGameTextXml.GetInstance.GetGameTextData(834) + COtherGameTextXml.GetInstance.GetGameTextData(997) +
                string.Format(COtherGameTextXml.GetInstance.GetGameTextData(967), ("[FFC85F]" + CPlayerManager.GetInstance.MyPlayerData.MemSouljem + COtherGameTextXml.GetInstance.GetGameTextData(1361))) + "\n" + COtherGameTextXml.GetInstance.GetGameTextData(828),
                COtherGameTextXml.GetInstance.GetGameTextData(1533), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE, null, SoldierRentalPopup);
                CPlayerManager.GetInstance.MemSouljemState = false;

                // Stays true until the OK callback SoldierRentalPopup clears it and closes the
                // popup.
                MemSoldierRentalCheck = true;
            }

            return true;
        }
        void SoldierRentalPopup(UnityEngine.GameObject obj_, System.Object para_)
        {
            MemSoldierRentalCheck = false;
            CPopupManager.GetInstance.PopupClose();
        }
        bool SoldierRentalRewardCheck()
        {
            //열려있지 않으면 false.
            if (MemSoldierRentalCheck)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Every path returns true. It records in MemAttendanceState whether it opened
        /// AttendanceWin, so CloseCheckAttendace knows whether to wait.
        /// </summary>
        bool OpenCheckAttendance()
        {
            if(!CPlayerManager.GetInstance.MyPlayerData.MemIsAttendance)
            {
                MemAttendanceState = false;
                return true;
            }
            else
            {
                MemAttendanceState = true;

                CNGUIMngr.GetInstance.OpenGUI("AttendanceWin");

                return true;
            }
        }
        /// <summary>
        /// When a window was opened, it returns false while AttendanceWin is active. Once the
        /// window is inactive, missing or unregistered, it clears MemAttendanceState and the
        /// player's MemIsAttendance. AttendanceWin then stays closed on later runs until something
        /// sets MemIsAttendance again.
        /// </summary>
        bool CloseCheckAttendace()
        {
            if(MemAttendanceState)
            {
                if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("AttendanceWin"))
                {
                    CGUIAttendance AttendanceWin = CNGUIMngr.GetInstance.MemGUIList["AttendanceWin"] as CGUIAttendance;

                    //창이 열려있다면.
                    if (null != AttendanceWin.MemWin && AttendanceWin.MemWin.activeInHierarchy)
                    {
                        return false;
                    }
                }

                MemAttendanceState = false;
                CPlayerManager.GetInstance.MyPlayerData.MemIsAttendance = false;
                return true;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// State 1 opens an OK-only popup whose text is formatted with Mem30BonusCardCheckCount.
        /// Ok30BonusCard sets the state to 0 and closes the popup, and that state change is what
        /// CloseCheck30BonusCard waits for.
        /// </summary>
        bool OpenCheck30BonusCard()
        {
            if(CPlayerManager.GetInstance.Mem30BonusCardState == 1)
            {
                CPopupManager.GetInstance.PopUpOpen
                    (ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(207),
                    string.Format(COtherGameTextXml.GetInstance.GetGameTextData(215),CPlayerManager.GetInstance.Mem30BonusCardCheckCount)
                    , COtherGameTextXml.GetInstance.GetGameTextData(1713),
                    string.Empty, ePopUpWhere.NONE, null, Ok30BonusCard, null);
            }

            return true;
        }
        void Ok30BonusCard(UnityEngine.GameObject obj_, System.Object para_)
        {
            CPlayerManager.GetInstance.Mem30BonusCardState = 0;
            CPopupManager.GetInstance.PopupClose();
        }
        bool CloseCheck30BonusCard()
        {
            if(CPlayerManager.GetInstance.Mem30BonusCardState == 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Acts only when MainBottomRightWin is registered and its window is active in the
        /// hierarchy. Otherwise the shop marker is left as it is.
        /// </summary>
        void ShopNewCheck()
        {
			//MainBottomRightWin이 성공적으로 불린 후에, Shopbutton New 이미지 체크!
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainBottomRightWin"))
            {
                if (null != CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"].MemWin && CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"].MemWin.activeInHierarchy)
                {
                    CUI_Controller_Right RightWin = CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"] as CUI_Controller_Right;
                    RightWin.SetShopNewActive();
                }
            }
        }
      
        /// <summary>
        /// Set by TutorialEffectCheck and read by TownTouchOnUI, which leaves the UI touch flag
        /// alone while it is true.
        /// </summary>
        bool MemTutorialOn = false;
        /// <summary>
        /// A two-phase step keyed on MemLevelUpActionWinRequest. First phase: with no max-level
        /// flag it returns true. With the flag, it fills and opens LevelUpTextWin, sets the request
        /// flag, clears the max flag and returns false. Second phase: it returns true, clearing the
        /// request flag, only once the window is active in the hierarchy. The
        /// LevelUpTextWinCloseCheck after it then waits for the window to go inactive.
        /// </summary>
        bool PlayerLevelUpCheck()
        {
            if (!CPlayerManager.GetInstance.MyPlayerData.MemLevelUpActionWinRequest)
            {
				//30레벨 창을 띄운다.
                if (CPlayerManager.GetInstance.MyPlayerData.MemLevelUpActionKeyMax)
                {
                    if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("LevelUpTextWin"))
                    {
                        CGUILevelUpText uiWin = CNGUIMngr.GetInstance.MemGUIList["LevelUpTextWin"] as CGUILevelUpText;

                        CDebug.GetInstance.Yh("영캐랑 30레벨 타서 Check");
                        uiWin.SetTextData(CGUILevelUpText.eTextDataType.LEVEL_UP,
                        COtherGameTextXml.GetInstance.GetGameTextData(633));
                    }

                    CNGUIMngr.GetInstance.OpenGUI("LevelUpTextWin");
                    CPlayerManager.GetInstance.MyPlayerData.MemLevelUpActionWinRequest = true;
                    CPlayerManager.GetInstance.MyPlayerData.MemLevelUpActionKeyMax = false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("LevelUpTextWin"))
                {
                    CGUILevelUpText UIWin = CNGUIMngr.GetInstance.MemGUIList["LevelUpTextWin"] as CGUILevelUpText;
                    if (null != UIWin.MemWin && UIWin.MemWin.activeInHierarchy)
                    {
                        CPlayerManager.GetInstance.MyPlayerData.MemLevelUpActionWinRequest = false;
                        return true;
                    }
                }

                return false; 
            }

            return false;

        }

        /// <summary>
        /// Follows the same two phases as PlayerLevelUpCheck, keyed on MemSoldierLevel30WinRequest
        /// and a non-zero MemSoldierLevel30Count. It registers LevelUpTextWin itself if that window
        /// is missing. The number in the text is the count times 5, so 3 soldiers give 15. The
        /// count is zeroed when the window is requested, so the text is built once per batch.
        /// </summary>
        bool CollectionSoldierLevelUpCheck()
        {
            if(!CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30WinRequest)
            {
                if (CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30Count != 0)
                {
                    if (!CNGUIMngr.GetInstance.MemGUIList.ContainsKey("LevelUpTextWin"))
                    {
                        CNGUIMngr.GetInstance.SetUIClass("LevelUpTextWin", new CGUILevelUpText(), 0, UIAnchor.Side.Center);
                    }

                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("LevelUpTextWin"))
                    {
                        CGUILevelUpText uiWin = CNGUIMngr.GetInstance.MemGUIList["LevelUpTextWin"] as CGUILevelUpText;

                        CDebug.GetInstance.Yh("용병30레벨타서 Check");
                        uiWin.SetTextData(CGUILevelUpText.eTextDataType.SOLDIER_30_LEVEP_UP,
                        COtherGameTextXml.GetInstance.GetGameTextData(932)
                        + CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30Name
                        + COtherGameTextXml.GetInstance.GetGameTextData(657)
                        + (CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30Count * 5).ToString()
                        + COtherGameTextXml.GetInstance.GetGameTextData(705));
                    }

                    CNGUIMngr.GetInstance.OpenGUI("LevelUpTextWin");
                    CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30Count = 0;
                    CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30WinRequest = true;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("LevelUpTextWin"))
                {
                    CGUILevelUpText UIWin = CNGUIMngr.GetInstance.MemGUIList["LevelUpTextWin"] as CGUILevelUpText;
                    if (null != UIWin.MemWin && UIWin.MemWin.activeInHierarchy)
                    {
                        CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30WinRequest = false;
                        return true;
                    }
                }

                return false;
            }
            return false;
        }
      

        /// <summary>
        /// Shows the difficulty-clear text that LoadOpenWorldMap stores on a first clear, then
        /// resets it to NONE so it appears only once. Every path returns true, which leaves the
        /// waiting to the close check that follows.
        /// </summary>
        bool DungeonLevelOfDifficultyCheck()
        {

            if((int)CPlayerManager.GetInstance.MyPlayerData.MemComplateDungeonLevelOfDifficulty != 0)
            {
                if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("LevelUpTextWin"))
                {
                    (CNGUIMngr.GetInstance.MemGUIList["LevelUpTextWin"] as CGUILevelUpText).SetTextData
                    (CPlayerManager.GetInstance.MyPlayerData.MemComplateDungeonLevelOfDifficulty,
                        COtherGameTextXml.GetInstance.GetGameTextData(633));
                }

                CNGUIMngr.GetInstance.OpenGUI("LevelUpTextWin");
                CPlayerManager.GetInstance.MyPlayerData.MemComplateDungeonLevelOfDifficulty = CGUILevelUpText.eTextDataType.NONE;
            }

            return true;
        }

        /// <summary>
        /// Returns true when the window is not registered, has no MemWin, or is inactive. In the
        /// inactive case it also refreshes the mailbox counter on MainBottomRightWin. It returns
        /// false only while the window is active.
        /// </summary>
        bool LevelUpTextWinCloseCheck()
        {
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("LevelUpTextWin"))
            {
                CGUILevelUpText UIWin = CNGUIMngr.GetInstance.MemGUIList["LevelUpTextWin"] as CGUILevelUpText;
                if (null != UIWin.MemWin)
                {
                    if (!UIWin.MemWin.activeInHierarchy)
                    {
                        ((CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"]) as CUI_Controller_Right).SetMailBoxCounter();
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// The (bool) cast uses UnityEngine.Object's existence test, so a window object that was
        /// destroyed but not yet nulled is skipped, the same as a null one. The other lock helpers
        /// use the same guard.
        /// </summary>
        bool LockTowerOff()
        {
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainTopRightWin"))
            {
                CGUIMainTopRight TopRightWin = CNGUIMngr.GetInstance.MemGUIList["MainTopRightWin"] as CGUIMainTopRight;
                if (null != TopRightWin.MemWin && (bool)TopRightWin.MemWin)
                {
                    TopRightWin.LockTowerOff();
                }
            }
            return true;
        }
        /// <summary>
        /// Starts the tower unlock effect only at player level 5 or above. Lower levels leave the
        /// lock untouched and still return true.
        /// </summary>
        bool LockTowerEft()
        {
            if (CPlayerManager.GetInstance.MyPlayerData.MemLevel >= 5)
            {
                if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainTopRightWin"))
                {
                    CGUIMainTopRight TopRightWin = CNGUIMngr.GetInstance.MemGUIList["MainTopRightWin"] as CGUIMainTopRight;
                    if (null != TopRightWin.MemWin && (bool)TopRightWin.MemWin)
                    {
                        TopRightWin.LockTowerEftStart();
                    }
                }
            }
            return true;
        }
        bool LockRequestOff()
        {
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainBottomRightWin"))
            {
                CUI_Controller_Right BotRightWin = CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"] as CUI_Controller_Right;
                if (null != BotRightWin.MemWin && (bool)BotRightWin.MemWin)
                {
                    BotRightWin.LockRequestOff();
                }
            }
            return true;
        }
        /// <summary>
        /// Starts the request unlock effect only at player level 3 or above. The window must be
        /// registered and still exist.
        /// </summary>
        bool LockRequestEft()
        {
            if (CPlayerManager.GetInstance.MyPlayerData.MemLevel >= 3)
            {
                if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainBottomRightWin"))
                {
                    CUI_Controller_Right BotRightWin = CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"] as CUI_Controller_Right;
                    if (null != BotRightWin.MemWin && (bool)BotRightWin.MemWin)
                    {
                        BotRightWin.LockRequestEftStart();
                    }
                }
            }
            return true;
        }
        bool LockPvPOff()
        {
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainTopRightWin"))
            {
                CGUIMainTopRight TopRightWin = CNGUIMngr.GetInstance.MemGUIList["MainTopRightWin"] as CGUIMainTopRight;
                if (null != TopRightWin.MemWin && (bool)TopRightWin.MemWin)
                {
                    TopRightWin.LockPvPOff();
                }
            }

            return true;
        }
        /// <summary>
        /// Starts the PvP unlock effect only at player level 7 or above. The local variable name
        /// aside, the window used is MainTopRightWin.
        /// </summary>
        bool LockPvPEft()
        {
            if (CPlayerManager.GetInstance.MyPlayerData.MemLevel >= 7)
            {
                if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainTopRightWin"))
                {
                    CGUIMainTopRight BotRightWin = CNGUIMngr.GetInstance.MemGUIList["MainTopRightWin"] as CGUIMainTopRight;
                    if (null != BotRightWin.MemWin && (bool)BotRightWin.MemWin)
                    {
                        BotRightWin.LockPvPEftStart();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false until MainStatusWin's player info reports a portrait change, then consumes
        /// that flag and starts the fade-in. MainStatusWin is indexed directly, so it must already
        /// be registered.
        /// </summary>
        bool TownFadeIn()
        {
			// 초상화 변경 감지 대기
            CGUIMainStatus mainStatus = CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus;

            if (!mainStatus.MemMyPlayerInfo.MemIsCharImgChange)
                return false;

            mainStatus.MemMyPlayerInfo.MemIsCharImgChange = false;

            //화이트 페이드인
            CFadeInOutManager.GetInstance.FadeIn();
            return true;
        
        }

		#region FadeLoop

        /// <summary>
        /// When a world boss was found, it returns true without starting the front window lock
        /// animation or setting CLoadCharacterManager.MemMyCharLoadFlag. Otherwise it does both.
        /// </summary>
        bool EndFadePross()
        {
            if (FindWorldBossFlag)
            {
                return true;
            }

            //캐릭터 프론트 실행
            CUIFieldFrontWin FieldFront = CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin;
            FieldFront.StartLockAni();

            //내캐릭터 로딩 시작
            CLoadCharacterManager.GetInstace.MemMyCharLoadFlag = true;
            return true;
        }

        /// <summary>
        /// Adds AutoMove only when FindWorldBoss found no boss. Either way it returns true.
        /// </summary>
        bool WorldBossCheck()
        {
            if (!FindWorldBossFlag)
            {
                MemFucActionList.AddNewFunList(AutoMove);
            }

            return true;
        }

        /// <summary>
        /// With no successful quest pending, it returns true at once. Otherwise it returns false
        /// until the local player's object has an InputSystem with a joystick. It then sets the
        /// auto-move target from the quest's AutoMoveID, closes the small loading window and
        /// returns true. MemSuccessQuestID is set only after checking that MemBaseData holds that
        /// key.
        /// </summary>
        bool AutoMove()
        {
            bool bFlag = false;
            if (!MemIsQuestSuccess)
            {
                bFlag = true;
            }

            if (MemIsQuestSuccess)
            {
                CZoneObject objPlayer = AllObjectManager.GetInstance.Find(CPlayerManager.GetInstance.MyID);

                if (objPlayer != null && null != objPlayer.MemGameObject)
                {
                    InputSystem _MemInputSystem = objPlayer.MemGameObject.GetComponent<InputSystem>();

                    if (null != _MemInputSystem && null != _MemInputSystem.MemMoveJoystic)
                    {
                        CAutoMoveManager.GetInstance.SetDestPointID(CQuestDataManager.GetInstance.MemBaseData[MemSuccessQuestID].AutoMoveID);
                        bFlag = true;
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                    }
                }
            }

            return bFlag;
            
		}

        /// <summary>
        /// Set only by FindWorldBoss and reset in Initialize before that step is queued.
        /// </summary>
        bool FindWorldBossFlag = false;
        /// <summary>
        /// Opens FindWorldBossWin when the boss manager reports a created boss. Every path returns
        /// true.
        /// </summary>
        bool FindWorldBoss()
        {
            if (CWorldBossManager.GetInstance.bosscreate)
            {
                FindWorldBossFlag = true;
                CNGUIMngr.GetInstance.OpenGUI("FindWorldBossWin");
               
            }

            return true;
        }
        #endregion FadeLoop

        #region  Inits
        /// <summary>
        /// Kept as a field so CheckPickingCharacter can fill it with the tapped player's level and
        /// nickname. It is null until SetInits runs, and picking returns early while it is null.
        /// </summary>
        CGUIInfoPopup MemUserInfoPopup = null;
        /// <summary>
        /// Registers each town window class with CNGUIMngr under the string key that lookups in
        /// this class use, such as LevelUpTextWin, FieldFrontWin, MailBoxWin and AttendanceWin. A
        /// key spelled differently here would make those lookups miss. In the four-argument calls
        /// the integer ranges from 0 to 3 and the anchor is always center.
        /// </summary>
        public void SetInits()
        {
            //CashEvent
            CUICashEventWin CashEvent = new CUICashEventWin();
            CNGUIMngr.GetInstance.SetUIClass("CashEventWin", CashEvent, 0, UIAnchor.Side.Center);

			//UserInfoGroup
            CGUI_UserInfoGroupWin UserInfo = new CGUI_UserInfoGroupWin();
            CNGUIMngr.GetInstance.SetUIClass("UserInfoGroupWin", UserInfo, 0, UIAnchor.Side.Center);

			//ETC
            CGUILevelUpText LevelUpText = new CGUILevelUpText();
            CNGUIMngr.GetInstance.SetUIClass("LevelUpTextWin", LevelUpText, 0, UIAnchor.Side.Center);

            CGUICheatkey CheatKey = new CGUICheatkey();
            CNGUIMngr.GetInstance.SetUIClass("CCheatKeyWin", CheatKey, 1, UIAnchor.Side.Center);

            CUIChar_ChangeWin CCWin = new CUIChar_ChangeWin();
            CNGUIMngr.GetInstance.SetUIClass("Char_ChangeWin", CCWin, 1, UIAnchor.Side.Center);

            CUIFieldBackWin FieldBack = new CUIFieldBackWin();
            CNGUIMngr.GetInstance.SetUIClass("FieldBackWin", FieldBack, 3, UIAnchor.Side.Center);

            CUIFieldFrontWin FieldFront = new CUIFieldFrontWin();
            CNGUIMngr.GetInstance.SetUIClass("FieldFrontWin", FieldFront, 2, UIAnchor.Side.Center);

            CUI_HelpPopupWin HelpWin = new CUI_HelpPopupWin();
            CNGUIMngr.GetInstance.SetUIClass("HelpPopupWinJW", HelpWin, 0, UIAnchor.Side.Center);

            //QuestChase
            CUI_QuestChase QuestChase = new CUI_QuestChase();
            CNGUIMngr.GetInstance.SetUIClass("QuestChaseWin", QuestChase, 0, UIAnchor.Side.Center);

            //Request
            CGUIRequest GUIRequestWin = new CGUIRequest();
            CNGUIMngr.GetInstance.SetUIClass("RequestWin", GUIRequestWin, 2, UIAnchor.Side.Center);

            //ToolTip
            CGUIToolTip ToolTip = new CGUIToolTip();
            // The same tooltip instance goes to CToolTipManager and to the window list, so both
            // refer to one object.
            CToolTipManager.GetInstance.ToolTipSetClass(ToolTip);
            CNGUIMngr.GetInstance.SetUIClass("ToolTipWin",ToolTip);

            //NpcTalk
            CNGUI_NpcTalk NpcTalkWin2 = new CNGUI_NpcTalk();
            CNGUIMngr.GetInstance.SetUIClass("NpcTalkWin2", NpcTalkWin2, 2, UIAnchor.Side.Center);

            //CGUIShop
            CGUIShop ShopNormalWin = new CGUIShop();
            CNGUIMngr.GetInstance.SetUIClass("Shop_NormalWin", ShopNormalWin, 1, UIAnchor.Side.Center);

            //CGUICollection
            CGUICollection Collection = new CGUICollection();
            CNGUIMngr.GetInstance.SetUIClass("SoldierCollectionWin2", Collection, 3, UIAnchor.Side.Center);

            //Setting
            CNGUI_Setting Setting = new CNGUI_Setting();
            CNGUIMngr.GetInstance.SetUIClass("GUI_SettingWin", Setting, 0, UIAnchor.Side.Center);
            //CustomerService     
            CNGUICustomerServicePopUpWin CustomerServicePopUpWin = new CNGUICustomerServicePopUpWin();
            CNGUIMngr.GetInstance.SetUIClass("CustomerServicePopUpWin", CustomerServicePopUpWin, 0, UIAnchor.Side.Center);
            //PopUp 
            CGUIPopUp PopupWin = new CGUIPopUp();
            CNGUIMngr.GetInstance.SetUIClass("PopupWin", PopupWin, 0, UIAnchor.Side.Center);

            //GaCha       
            CUI_SoldierGaCha GachaWin_Soldier = new CUI_SoldierGaCha();
            CNGUIMngr.GetInstance.SetUIClass("Gacha_SoldierWin", GachaWin_Soldier, 1, UIAnchor.Side.Center);

            CUI_ItemGaCha GachaWin_Item = new CUI_ItemGaCha();
            CNGUIMngr.GetInstance.SetUIClass("Gacha_ItemWin", GachaWin_Item, 1, UIAnchor.Side.Center);

            CGUIAchievement AchievementWin = new CGUIAchievement();
            CNGUIMngr.GetInstance.SetUIClass("AchievementWin", AchievementWin, 2, UIAnchor.Side.Center);

            CGUITitleInfo TitleInfo = new CGUITitleInfo();
            CNGUIMngr.GetInstance.SetUIClass("TitleInfoWin", TitleInfo, 2, UIAnchor.Side.Center);

            ScrollList.CFameInfoPopUp FameInfoPopup = new ScrollList.CFameInfoPopUp();
            CNGUIMngr.GetInstance.SetUIClass("FameInfoPopUp", FameInfoPopup, 1, UIAnchor.Side.Center);

            //InevntoryWin
            CUI_Inven_Popup InevntoryPopupWin = new CUI_Inven_Popup();
            CNGUIMngr.GetInstance.SetUIClass("Item_PopUps", InevntoryPopupWin, 1, UIAnchor.Side.Center);
            
            //DungeonEnter
            CUI_DungeonEnter DungeonEnter = new CUI_DungeonEnter();
            CNGUIMngr.GetInstance.SetUIClass("DungeonEnterWin", DungeonEnter, 2, UIAnchor.Side.Center);

            CNGUIMngr.GetInstance.SetUIClass("DGSweepRewardWin", new CUI_DGSweepReward(), 1, UIAnchor.Side.Center);


            //DungeonEnter_Poups
            CUI_DungeonEnterPopup DungeondEnterPopup = new CUI_DungeonEnterPopup();
            CNGUIMngr.GetInstance.SetUIClass("DungeonEnter_PopupWin", DungeondEnterPopup, 1, UIAnchor.Side.Center);

            //TowerOfGhosts
            CUITowerOfGhostsMgr.GetInstance.Initialize();

            //Event
            ScrollList.CEventInfoPopUp EventInfoPopup = new ScrollList.CEventInfoPopUp();
            CNGUIMngr.GetInstance.SetUIClass("EventInfoPopUpWin", EventInfoPopup, 1, UIAnchor.Side.Center);

            //Mission
            CNGUIMissionRewardPopUp MissionRewardPopupWin = new CNGUIMissionRewardPopUp();
            CNGUIMngr.GetInstance.SetUIClass("MissionRewardPopUpWin", MissionRewardPopupWin, 1, UIAnchor.Side.Center);

            //Mail
            CNGUIMailBox MailBoxWin = new CNGUIMailBox();
            CNGUIMngr.GetInstance.SetUIClass("MailBoxWin", MailBoxWin, 1, UIAnchor.Side.Center);

            //382Inventory
            CUI_SoldierInventory InevntoryWin = new CUI_SoldierInventory();
            // Registered with the two-argument overload, without a number or anchor, as are
            // ToolTipWin and AchievementPopupWin.
            CNGUIMngr.GetInstance.SetUIClass("InventoryWin", InevntoryWin);

            ScrollList.CUI_SoldierTeamBuffPopUp TeamBuffPopup = new ScrollList.CUI_SoldierTeamBuffPopUp();
            CNGUIMngr.GetInstance.SetUIClass("SoldierTeamBuffPopUp", TeamBuffPopup, 1, UIAnchor.Side.Center);
  
            //ExChange           
            CGUIExChange ExChangeWin = new CGUIExChange();
            CNGUIMngr.GetInstance.SetUIClass("ExChangeWin", ExChangeWin, 3, UIAnchor.Side.Center);

            CGUIExChange_Popup ExChangePopupWin = new CGUIExChange_Popup();
            CNGUIMngr.GetInstance.SetUIClass("ExChange_PopupWin", ExChangePopupWin, 1, UIAnchor.Side.Center);


            CNGUIFriendBox FreindListWin = new CNGUIFriendBox();
            CNGUIMngr.GetInstance.SetUIClass("FreindListWin", FreindListWin, 3, UIAnchor.Side.Center);


            //업적
            CUIAchievementPopupWin Ach = new ObleBex.CUIAchievementPopupWin();
            CNGUIMngr.GetInstance.SetUIClass("AchievementPopupWin", Ach);


            CUIWorldBoss WorldBossWin = new CUIWorldBoss();
            CNGUIMngr.GetInstance.SetUIClass("WorldBossWin", WorldBossWin, 3, UIAnchor.Side.Center);


            CUIWorldBossRecord WorldBossRecordPopUp = new CUIWorldBossRecord();
            CNGUIMngr.GetInstance.SetUIClass("WorldBoss_PopupWin", WorldBossRecordPopUp, 1, UIAnchor.Side.Center);

            CUIFindWorldBoss FindWorldBoss = new CUIFindWorldBoss();
            CNGUIMngr.GetInstance.SetUIClass("FindWorldBossWin", FindWorldBoss, 1, UIAnchor.Side.Center);

            CUIWorldBossReward WorldBossReward = new CUIWorldBossReward();
            CNGUIMngr.GetInstance.SetUIClass("WorldBossRewardWin", WorldBossReward, 1, UIAnchor.Side.Center);

            CGUIWorldBossRentalSoldier WorldBossSoldierRental = new CGUIWorldBossRentalSoldier();
            CNGUIMngr.GetInstance.SetUIClass("WorldBossSoldierRentalWin", WorldBossSoldierRental, 1, UIAnchor.Side.Center);

            //랭킹배틀
            CGUIRankBattle RankBattle = new CGUIRankBattle();
            CNGUIMngr.GetInstance.SetUIClass("RankBattleWin", RankBattle, 3, UIAnchor.Side.Center);

            CUI_SoldierUpGradePopUp Step = new CUI_SoldierUpGradePopUp();
            CNGUIMngr.GetInstance.SetUIClass("SoldierEftPopUpWin", Step, 1, UIAnchor.Side.Center);

            // Stored in MemUserInfoPopup as well as registered as InfoPopupWin.
            // CheckPickingCharacter fills the field and then opens the window by that key.
            MemUserInfoPopup = new CGUIInfoPopup();
            CNGUIMngr.GetInstance.SetUIClass("InfoPopupWin", MemUserInfoPopup, 0, UIAnchor.Side.Center);

            //Rent
            CUI_RentalSoldier RentSoldierPopUp = new CUI_RentalSoldier();
            CNGUIMngr.GetInstance.SetUIClass("DungeonSoldierRentalPopUpWin", RentSoldierPopUp, 1, UIAnchor.Side.Center);

            CUI_SkillChoice_PopUp SkillChoicePopUp = new CUI_SkillChoice_PopUp();
            CNGUIMngr.GetInstance.SetUIClass("SkillChoice_PopUp", SkillChoicePopUp, 1, UIAnchor.Side.Center);

            //Ach
            CUI_Achievement AchievementPopUp = new CUI_Achievement();
            CNGUIMngr.GetInstance.SetUIClass("AchievementNoticeWin", AchievementPopUp, 1, UIAnchor.Side.Center);

            
			//Events

            CUI_FriendInventory FriendInventory = new CUI_FriendInventory();
            CNGUIMngr.GetInstance.SetUIClass("FriendInventoryWin", FriendInventory, 1, UIAnchor.Side.Center);

            CUI_ReConnectWin ReConnectWin = new CUI_ReConnectWin();
            CNGUIMngr.GetInstance.SetUIClass("ReConnectWin", ReConnectWin, 0, UIAnchor.Side.Center);

            CUI_CouponPopup CouponPopupWin = new CUI_CouponPopup();
            CNGUIMngr.GetInstance.SetUIClass("CouPonPopupWin", CouponPopupWin, 0, UIAnchor.Side.Center);


            CNGUIChatPanel_New ChattingWin = new CNGUIChatPanel_New();
            CNGUIMngr.GetInstance.SetUIClass("ChattingWin", ChattingWin, 1, UIAnchor.Side.Center);

            //AttendanceWin
            CGUIAttendance AttendanceWin = new CGUIAttendance();
            CNGUIMngr.GetInstance.SetUIClass("AttendanceWin", AttendanceWin, 0, UIAnchor.Side.Center);
            
			//30Bonus
            CGUI30BonusCard BonusCardWin = new CGUI30BonusCard();
            CNGUIMngr.GetInstance.SetUIClass("30BonusCardWin", BonusCardWin, 1, UIAnchor.Side.Center);

			//Glitterin
            CGUIGlitteringBoxWin GlitteringBoxWin = new CGUIGlitteringBoxWin();
            CNGUIMngr.GetInstance.SetUIClass("GlitteringBoxWin", GlitteringBoxWin, 1, UIAnchor.Side.Center);

            CGUIGlitteringBoxEffectWin GlitteringBoxEffectWin = new CGUIGlitteringBoxEffectWin();
            CNGUIMngr.GetInstance.SetUIClass("GlitteringBoxEffectWin", GlitteringBoxEffectWin, 1, UIAnchor.Side.Center);

            //결재 이벤트 창
            CAccrueCashEventWin AccrueCashEventWin = new CAccrueCashEventWin();
            CNGUIMngr.GetInstance.SetUIClass("AccrueCashEventWin", AccrueCashEventWin, 1, UIAnchor.Side.Center);

            // 언어 설정 창
            CUI_LanguagePopupWin uiLanguagePopupWin = new CUI_LanguagePopupWin();
            CNGUIMngr.GetInstance.SetUIClass("LanguagePopupWin", uiLanguagePopupWin, 0, UIAnchor.Side.Center);
        }
        #endregion

        /// <summary>
        /// Tears the zone down one child per call. While the zone has children, it destroys child 0
        /// and returns false; only an empty zone is destroyed and nulled. Object.Destroy takes
        /// effect at the end of the frame, so a zone with three children makes several calls return
        /// false before a later call destroys the zone. The remaining cleanup and base.Release run
        /// only on that final call.
        /// </summary>
        public override bool Release()
        {
            //지형 제거 (자식이 남아있으면 하나씩 제거)
            if (null != CMapDataManager.GetInstance.MemZone.Zone)
            {
                if (CMapDataManager.GetInstance.MemZone.Zone.transform.childCount == 0)
                {
                    UnityEngine.Object.Destroy(CMapDataManager.GetInstance.MemZone.Zone);
                    CMapDataManager.GetInstance.MemZone.Zone = null;
                }
                else
                {
                    UnityEngine.Object.Destroy(CMapDataManager.GetInstance.MemZone.Zone.transform.GetChild(0).gameObject);
                    return false;
                }
            }

            //UI 터치 가능상태
            CRankBattleManager.GetInstance.MemTownNonTouchUI = true;

            // Clears mercenary assets and drops the loader's character-load flag that EndFadePross
            // had set.
            CLoadCharacterManager.GetInstace.MercenaryAssetClear();

            CLoadCharacterManager.GetInstace.MemMyCharLoadFlag = false;

            // Destroys every map object instance held in MemObjDB and nulls its reference, but
            // keeps the lists themselves.
            foreach (List<IMapObject> obj in CMapDataManager.GetInstance.MemObjDB.Values)
            {
                foreach (IMapObject data in obj)
                {
                    if (null != data.MyObj)
                    {
                        UnityEngine.Object.Destroy(data.MyObj);
                        data.MyObj = null;
                    }
                }
            }

			base.Release();

            return true;
        }

        #region Pickiing charactor
        /// <summary>
        /// Cooldown state for picking. MemPickingTime counts up while MemTimeRun is set, and
        /// MemPickingState false blocks taps on players.
        /// </summary>
        float MemPickingTime = 0.0f;
        bool MemTimeRun = false;
        bool MemPickingState = true;
        /// <summary>
        /// Cool 기본은 false
        /// </summary>
        public void SetPickingState(bool state_)
        {
            // False starts a cooldown from zero and blocks picking. True stops the timer and
            // allows picking. CheckPickingCharacter calls this with true when the cooldown ends.
            if (state_ == false)
            {
                MemTimeRun = true;
                MemPickingTime = 0.0f;
                MemPickingState = state_;
            }
            else
            {
                MemTimeRun = false;
                MemPickingState = state_;
            }
        }
        /// <summary>
        /// Time advances by deltaTime × 5 per frame against a limit of 2.0, so picking comes back
        /// after 2 / 5 = 0.4 seconds of real time.
        /// </summary>
        float MemPickingCoolTime = 2.0f;
        float MemPickingSpeed = 5.0f;
        #endregion

        /// <summary>
        /// The payment timeout. It is armed with a deadline three seconds ahead on
        /// APPLICATION_PAUSE_OFF while the shop waits for a cash result. PAY_OK, PAY_FAIL or the
        /// expiry check in Update disarm it.
        /// </summary>
        bool MemIsOnCheckSDKCashTime = false;
        DateTime MemCheckSDKCashTime;
        /// <summary>
        /// update
        /// </summary>
        public override void Update()
        {
            base.Update();

            // If neither payment event arrives before the deadline, the open shop's cash state is
            // reset to 0 and the small loading window is closed. The flag is cleared even when the
            // shop is no longer open.
            if (MemIsOnCheckSDKCashTime && MemCheckSDKCashTime <= DateTime.Now)
            {
                var cgui = global::CNGUIMngr.GetInstance.GetClassAtOpen<CGUIShop>("Shop_NormalWin");
                if (cgui != null)
                {
                    cgui.SetStateCashOk(0);
                }

                MemIsOnCheckSDKCashTime = false;
                global::CNGUIMngr.GetInstance.CloseSmallLoad();
            }


            CheckPickingCharacter();

            // This is the frame's own flag, separate from CLoadCharacterManager.MemMyCharLoadFlag.
            // Once it is true, this whole block is skipped for the rest of the frame's life.
            if (!MemMyCharLoadFlag)
            {
                if (CLoadCharacterManager.GetInstace.MemEquipDataFlag)
                {
                    // Only equip entries with pk_ 0 are read, and the last armor and last weapon
                    // found win. Each name keeps its previous value, initially empty, when no such
                    // item appears.
                    foreach (_stItemData data in CPlayerManager.GetInstance.MyPlayerData.equipData)
                    {
                        if (data.pk_ != 0) { continue; }
                        CBaseItem Item = COtherXMLParser.GetInstance.GetItemData((int)data.itemcode_);
                        if (null == Item) { continue; }
                        CEquipItem EquItem = Item as CEquipItem;
                        if (null == EquItem) { continue; }
                        switch (EquItem.MemEquipPart)
                        {
                            case CBaseItem.eEquipType.ARMOR: MemArmorName = Item.MemItem3DName; break;
                            case CBaseItem.eEquipType.WEAPON: MemWeaponName = Item.MemItem3DName; break;
                        }
                    }
                    // The progress value is compared with exactly 1.0f, so the model is fetched
                    // only on a call that reports full progress. Until then the block repeats
                    // every frame.
                    if (CLoadCharacterManager.GetInstace.UserCharacterLoad(MemObjCode, MemArmorName, MemWeaponName, eWorldType.TOWN) == 1.0f)
                    {
                        GameObject Player = CLoadCharacterManager.GetInstace.GetUserCharacter(MemObjCode, MemArmorName, MemWeaponName, eWorldType.TOWN);
                        // A missing model or AnimationSupport returns from Update before
                        // AllObjectManager.Update, and the load is tried again on the next frame.
                        if (null == Player) { return; }
                        AnimationSupport Support = Player.GetComponent<AnimationSupport>();
                        if (null == Support) { return; }
                        Support.SetWaitTwoPlay();
                        // The model is attached to every registered object whose data carries the
                        // player's MemID, not only to the one created in Initialize.
                        foreach (CZoneObject obj in AllObjectManager.GetInstance.MemObjectList.Values)
                        {
                            if (obj == null) { continue; }
                            if (obj.MemObjectData == null) { continue; }
                            if (obj.MemObjectData.MemID == CPlayerManager.GetInstance.MyPlayerData.MemID)
                            {
                                obj.SetMyCharacter(Player);
                                obj.CreateObject(Player);
                            }
                        }
                        MemMyCharLoadFlag = true;
                    }
                }
            }
            AllObjectManager.GetInstance.Update();
        }

        /// <summary>
        /// Opens InfoPopupWin for another player the user taps. The gates run in this order:
        /// cooldown, cutscene touch state, touch-start flag, popup present, main camera, an input
        /// event, no open talk, info or quest window, and no open UI at all.
        /// </summary>
        private void CheckPickingCharacter()
        {
			#region Timeout
            if (MemPickingState == false)
            {
                // During cooldown the rest of the method is skipped, even on the frame the timer
                // ends. Picking resumes on the next frame.
                if (MemTimeRun)
                {
                    MemPickingTime += Time.deltaTime * MemPickingSpeed;
                    if (MemPickingTime >= MemPickingCoolTime)
                    {
                        SetPickingState(true);
                    }
                }

                return;
            }
			#endregion Timeout

            // 연출 상태시 패스
            if (CRankBattleManager.GetInstance.MemTouchState)
                return;

			// 진입 준비상태가 되기전에 UI 접근 (고스트탑은 입구에서부터 등장하므로 불가)
            if (!CRankBattleManager.GetInstance.MemTouchStart)
                return;

            if (MemUserInfoPopup == null) { return; } 

			//정보창이 열려있을때는 무시
            if (null != MemUserInfoPopup.MemWin && MemUserInfoPopup.MemWin.activeInHierarchy) { return; }

			// 메인 카메라가 없으면 보일수 없음
            if (null == Camera.main) { return; } 

			//터치인식중이 아니라면 체크 하지 않음
            if (Input.touchCount <= 0)
            {
                // 마우스로도 테스트가능
                if (!Input.GetMouseButtonDown(0)) { return; } 
            }

            // 대사가 지워질때 완전히 닫힐때까지 체크 해서 국가 문제 해결함 (작은 팝업은 바로 지워지니 패스)
            if (CNGUIMngr.GetInstance.GetClassAtOpen<CNGUI_NpcTalk>("NpcTalkWin2") != null) { return; }

            if (CNGUIMngr.GetInstance.GetClassAtOpen<CNGUI_NpcTalk>("InfoPopupWin") != null) { return; }

            // 퀘스트 챠즈창이 열려있다 (완료가 완전히 닫힐때까지 계속 체크 해서 국가 문제 해결했음 (작은 팝업은 바로 지위지니 패스)
            if (CNGUIMngr.GetInstance.GetClassAtOpen<CNGUI_NpcTalk>("QuestChaseWin") != null) { return; }

            // 열려있는 UI가 있다
            if (0 < CNGUIMngr.GetInstance.GetOpenUIListCnt()) { return; }

            Vector2 touch;
            // For touch input, only the first touch counts and only in its Ended phase, so a tap
            // acts on release. With no touches, the earlier gate has already required a mouse
            // press.
            if (Input.touchCount > 0)
            {
                Touch motion = Input.touches[0];
                if (motion.phase != TouchPhase.Ended) { return; }
                touch = motion.position;
            }
            else
            {
                touch = Input.mousePosition;
            }

            // 오브젝트를 들어올리기 위한 카메라 레이 성정후 선택
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The mask keeps only the AnotherPlayer layer. For example, a layer index of 9 becomes
            // 1 << 9 = 512. The world ray reaches 10000 units.
            RaycastHit hit;

            // 플레이어 그림자를 방지하기 위해 포톤 플레이어만 선택 하도록 체크
            int layerMask = 1 << LayerMask.NameToLayer("AnotherPlayer");

            // 애니메이션 선택시 오브젝트에서 선택 되도록
            if (!Physics.Raycast(ray, out hit, 10000.0f, layerMask)) { return; }

            // 오브젝트에 선택상태
            if (null == hit.transform) { return; }

			#region UICheck (7 UI 돌리면서 터치 체크 오버헤드)
            // 제일 우선으로하는건 UI카메라에서 정보를 얻어 오는게 우선이다.

            for (int i = 0; i < 6; i++)
            {
                // UI가 잡혔으니 캐릭터 선택 패스
                Camera uiCam = CNGUIMngr.GetInstance.GetUICamera(i);

                // A hit from any of UI cameras 0 through 5 within 100 units means the tap landed
                // on UI, so the player pick is dropped. Missing cameras are skipped.
                if (uiCam == null) { continue; }
                Ray tempRay = uiCam.ScreenPointToRay(touch);
                RaycastHit[] UIhit = Physics.RaycastAll(tempRay, 100);
                if (UIhit.Length > 0)
                {
                    return;
                }
            }
			#endregion UICheck (7 UI 돌리면서 터치 체크 오버헤드)

            // 타운에서는 타위가 없다.
            foreach (CZoneObject data in AllObjectManager.GetInstance.MemObjectList.Values)
            {
                // Only a hit whose transform is the player's MemGameObject transform itself
                // matches. RaycastHit.transform is the Rigidbody's transform when one exists,
                // otherwise the collider's. The first match sets MemTouchState, which blocks
                // further picks until it is cleared elsewhere.
                if (!(data is CZonePlayer)) { continue; }

                if (data.MemObjectData == null) { continue; }

                if (null == data.MemGameObject) { continue; }

                if (!data.MemGameObject.transform.Equals(hit.transform)) { continue; }

                // 정보창
                CRankBattleManager.GetInstance.MemUserInfoFlag = true;

                CRankBattleManager.GetInstance.MemTouchState = true;
                MemUserInfoPopup.SetUserInfo(data.MemObjectData.MemLevel, data.MemObjectData.MemNickName);
                CNGUIMngr.GetInstance.OpenGUI("InfoPopupWin");
                break;
            }
        }

        /// <summary>
        /// Equipment model names gathered in Update and passed to the character loader together
        /// with MemObjCode.
        /// </summary>
        string MemWeaponName = string.Empty;
        string MemArmorName = string.Empty;
        #region CASE909
        /// <summary>
        /// MemIsQuestSuccess and MemSuccessQuestID are set by the map-open code when a quest is in
        /// the Success state and is found in MemBaseData. AutoMove and ReturnOpenWorldMap consume
        /// them.
        /// </summary>
        bool MemIsQuestSuccess = false;

        int MemSuccessQuestID = 0;

        /// <summary>
        /// The zone id most recently added to MemOpenMapList as a new clear. Clear type 3 uses its
        /// next stage as the highlighted lock.
        /// </summary>
        uint ClearZone = 0;
     
        public bool MemMyCharLoadFlag;
     
		/// <summary>
		/// Each handled case returns true, and unhandled packet ids go to base.NetRecivePacket.
		/// Several cases first call PacketCheckOverItmeEnd with the packet name. When it reports a
		/// timeout, they only show the timeout popup and return.
		/// </summary>
		public override bool NetRecivePacket(ServerModule.CNewMassage message_)
        {
            switch (message_.MemPacket)
            {
			#region D) 필드
                case PACKET.X2G_WD_INFINITY_CREATEDUNGEON_ACK:
                {
                    ServerNet.Protocol.Tcp.X2G_WD_INFINITY_CREATEDUNGEON_ACK Result = message_.GetData<global::ServerNet.Protocol.Tcp.X2G_WD_INFINITY_CREATEDUNGEON_ACK>();
    #region ERROR CHECK
                    // The timeout check runs before the loading window is closed, so a timed-out
                    // reply returns without closing it here.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_WD_INFINITY_CREATEDUNGEON_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                        return true;
                    }
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                    // On failure the ghost tower play flag is cleared. On success nothing else
                    // changes in this frame.
                    if (Result.result != RESULT_T.SUCC)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error",
                        COtherXMLParser.GetInstance.GetErrCodeExplain(Result.result)
                        , COtherGameTextXml.GetInstance.GetGameTextData(1630), null);

                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts = false;
                        return true;
                    }
    #endregion ERROR CHECK
					return true;
                }
                case PACKET.X2G_WD_INIT_INFINITY_DUNGEON_ACK:
                {
                    ServerNet.Protocol.Tcp.X2G_WD_INIT_INFINITY_DUNGEON_ACK Result = message_.GetData<global::ServerNet.Protocol.Tcp.X2G_WD_INIT_INFINITY_DUNGEON_ACK>();
    #region ERROR CHECK
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_WD_INIT_INFINITY_DUNGEON_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                        return true;
                    }
                    // ERR_WRONG_INITFLOOR shows text 1090 followed by the code, and any other
                    // failure shows the packet name and code. Cash is updated only on success.
                    if (Result.result != RESULT_T.SUCC)
                    {
                        if (Result.result == RESULT_T.ERR_WRONG_INITFLOOR)
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error",
                            //층 강제 조작 (Error Code: 
                            COtherGameTextXml.GetInstance.GetGameTextData(1090)
                            + Result.result, COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                            CNGUIMngr.GetInstance.CloseSmallLoad();
                        }
                        else
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_WD_INIT_INFINITY_DUNGEON_ACK = "
                            + Result.result, COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                            CNGUIMngr.GetInstance.CloseSmallLoad();
                        }
                        return true;
                    }
    #endregion ERROR CHECK

                    CPlayerManager.GetInstance.MyPlayerData.SetCashMoney(Result.charcash);
                    return true;
                }

                // Accepted with no action, so it never reaches the base handler.
                case PACKET.X2G_WD_ISINFINIT_FLOORUPDATE_NTF:
                {
                    return true;
                }
			#endregion D) 필드

			#region E) 인벤
                case PACKET.X2G_WD_ADD_MYCHAR_ACK:
                {
                    // 캐릭터 구입 결과
                    ServerNet.Protocol.Tcp.X2G_WD_ADD_MYCHAR_ACK recivePacket = message_.GetData<global::ServerNet.Protocol.Tcp.X2G_WD_ADD_MYCHAR_ACK>();
    #region ERROR CHECK
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_WD_ADD_MYCHAR_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                        return true;
                    }
                    // CharSize goes up by one and is capped at 4, and the new slot is CharSize -
                    // 1. With 2 characters, the new code goes into slot 2. At 4 the count stays 4
                    // and slot 3 is overwritten. Nothing changes unless Char_ChangeWin is
                    // registered.
                    if (recivePacket.result == RESULT_T.SUCC)
                    {
                        if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Char_ChangeWin"))
                        {
                            CPlayerManager.GetInstance.MyPlayerData.SetCashMoney(recivePacket.crrtcash);
                            CPlayerManager.GetInstance.CharSize++;
                            if (CPlayerManager.GetInstance.CharSize >= 4)
                            {
                                CPlayerManager.GetInstance.CharSize = 4;
                            }

                            CPlayerManager.GetInstance.MemCharSlot[CPlayerManager.GetInstance.CharSize - 1] = (CNGUIMngr.GetInstance.MemGUIList["Char_ChangeWin"] as CUIChar_ChangeWin).GetSelletCharCode();
                            (CNGUIMngr.GetInstance.MemGUIList["Char_ChangeWin"] as CUIChar_ChangeWin).OpenSetting();
                            (CNGUIMngr.GetInstance.MemGUIList["Char_ChangeWin"] as CUIChar_ChangeWin).SetButton(CUIChar_ChangeWin.ButtonState.Enter);
                            (CNGUIMngr.GetInstance.MemGUIList["Char_ChangeWin"] as CUIChar_ChangeWin).SetBtnParameter((CNGUIMngr.GetInstance.MemGUIList["Char_ChangeWin"] as CUIChar_ChangeWin).GetSelletCharCode());
                            CPopupManager.GetInstance.PopupClose();
                        }
                    }
                    else
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_WD_ADD_MYCHAR_ACK = " + recivePacket.result, COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                    }
    #endregion ERROR CHECK
                    // Runs for success and failure alike, but not after a timeout.
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                    return true;
                }
                // Swaps the local player's model. The old object's position is saved and its
                // reference nulled, then a new model with empty armor and weapon names is
                // assigned. Only after that is the old object destroyed. The player's id must be a
                // key of MemObjectList.
                case PACKET.X2G_WD_CHANGEMYCHAR_ACK:
                {
                    CNGUIMngr.GetInstance.CloseSmallLoad();

                    ServerNet.Protocol.Tcp.X2G_WD_CHANGEMYCHAR_ACK ack = message_.GetData<global::ServerNet.Protocol.Tcp.X2G_WD_CHANGEMYCHAR_ACK>();

    #region ERROR CHECK
                    if (ack.result != RESULT_T.SUCC)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(ack.result), COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }
    #endregion ERROR CHECK

                    CDebug.GetInstance.JW("캐릭터 교체!");
                    CGUIInventoryMngr.GetInstance.SetUEquipType(2);

                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Char_ChangeWin"))
                    {
                        // Both the job count and the object code take the new charcode.
                        CPlayerManager.GetInstance.MyPlayerData.MemJobCount = ack.charcode;
                        CPlayerManager.GetInstance.MyPlayerData.MemObjectCode = ack.charcode;

                        // 캐릭터의 최종 위치를 저장
                        Vector3 lastposition = new Vector3(0, 0, 0);
                        GameObject prevObj = AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject;
                        lastposition = AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject.transform.position;

                       
                        
                        AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject = null;
                     
                        AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject
                            = CLoadCharacterManager.GetInstace.GetUserCharacter(ack.charcode, string.Empty,string.Empty, eWorldType.TOWN);
                        GameObject.Destroy(prevObj);
                        AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject.GetComponent<AnimationSupport>().SetWaitTwoPlay();

                        // For each object whose data carries the player's MemID, the new model is
                        // attached and the object recreated at the saved position.
                        foreach (KeyValuePair<ulong, CZoneObject> data in AllObjectManager.GetInstance.MemObjectList)
                        {
                            if (data.Value.MemObjectData.MemID == CPlayerManager.GetInstance.MyPlayerData.MemID)
                            {
                                CZoneObject tempObj = data.Value;
                                data.Value.SetMyCharacter(AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject);
                                tempObj.MemCurrentPosition = lastposition;
                                tempObj.CreateObject(AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject);
                            }
                        }

                        // The icon index is charcode - 1, so code 3 uses icon 2.
                        if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainStatusWin"))
                        {
                            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).MemMyPlayerInfo.SetMyCharIcon(ack.charcode - 1);                      
                        }

                        // Takes the first two active and the first two passive skill ids of the
                        // new character and writes them to both the choice and the cancel slots 0
                        // and 1. Each list must hold at least two entries.
                        CCharacterData NewCharData = COtherXMLParser.GetInstance.GetCharacterData(ack.charcode);
                        CSkillData ActiveSkillData1 = COtherXMLParser.GetInstance.GetSkillData(NewCharData.MemSkillList[0]);
                        CSkillData ActiveSkillData2 = COtherXMLParser.GetInstance.GetSkillData(NewCharData.MemSkillList[1]);
                        CGUIInventoryMngr.GetInstance.SetChoiceSkillData(ActiveSkillData1, 0);
                        CGUIInventoryMngr.GetInstance.SetChoiceSkillData(ActiveSkillData2, 1);
                        CGUIInventoryMngr.GetInstance.SetCancelChoiceSkillData(ActiveSkillData1, 0);
                        CGUIInventoryMngr.GetInstance.SetCancelChoiceSkillData(ActiveSkillData2, 1);

                        CPassiveSkill Ch_PassiveSkillData1 = COtherXMLParser.GetInstance.GetPassiveSkill(NewCharData.MemPassiveList[0]);
                        CPassiveSkill Ch_PassiveSkillData2 = COtherXMLParser.GetInstance.GetPassiveSkill(NewCharData.MemPassiveList[1]);
                        CGUIInventoryMngr.GetInstance.SetPs_ChoiceSkillData(Ch_PassiveSkillData1, 0);
                        CGUIInventoryMngr.GetInstance.SetPs_ChoiceSkillData(Ch_PassiveSkillData2, 1);
                        CGUIInventoryMngr.GetInstance.SetPs_CancelChoiceSkillData(Ch_PassiveSkillData1, 0);
                        CGUIInventoryMngr.GetInstance.SetPs_CancelChoiceSkillData(Ch_PassiveSkillData2, 1);

						//인벤 스킬 교체 상황인지 체크
                        if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("InventoryWin") &&
                            CNGUIMngr.GetInstance.MemGUIList["InventoryWin"].MemWin != null &&
                            CNGUIMngr.GetInstance.MemGUIList["InventoryWin"].MemWin.activeInHierarchy)
                        {
                            CGUIInventoryRender.GetInstance.GetItemScrollview().ReSelectDataSavePos(CGUIInventoryRender.GetInstance.GetItmeCount());
                            (CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory).MyCharacterData();
                            CGUIInventoryRender.GetInstance.LoadModel();
                        }

                        (CNGUIMngr.GetInstance.MemGUIList["Char_ChangeWin"] as CUIChar_ChangeWin).OpenSetting((int)ack.charcode);
                        (CNGUIMngr.GetInstance.MemGUIList["Char_ChangeWin"] as CUIChar_ChangeWin).SetButton(CUIChar_ChangeWin.ButtonState.Already);

                        // These refreshes run only for windows that are open: buff text, a pending
                        // info view, and the dungeon entry team buff.
                        CUI_SoldierInventory UIWindow = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_SoldierInventory>("InventoryWin");
                        if (UIWindow != null)
                        {
                            UIWindow.BuffTextSetting();

                            if(CGUIInventoryMngr.GetInstance.MemMyCharInfo)
                            {
                                CGUIInventoryMngr.GetInstance.MemMyCharInfo = false;
                                CGUIInventoryMngr.GetInstance.OpenInfo();
                            }
                        }

                        if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("DungeonEnterWin") &&
                            CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"].MemWin != null &&
                            CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"].MemWin.activeInHierarchy)
                        {
                            (CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter).SetTeamBuff();
                        }
                    }
                    return true;
                }
                // Another player changed character. Only ids present in MemObjectList are handled.
                // The position is kept when a model existed; otherwise the player is recreated at
                // Vector3.zero. Each matching entry is reset to Ready and rebuilt, as a ghost when
                // MemIsGhost is set.
                case PACKET.X2G_WD_CHANGEMYCHAR_NTF:
                {
                    ServerNet.Protocol.Tcp.X2G_WD_CHANGEMYCHAR_NTF ntf = message_.GetData<global::ServerNet.Protocol.Tcp.X2G_WD_CHANGEMYCHAR_NTF>();


                    if (AllObjectManager.GetInstance.MemObjectList.ContainsKey(ntf.charpk))
                    {
                        GameObject prevObj = AllObjectManager.GetInstance.MemObjectList[ntf.charpk].MemGameObject;
                        Vector3 lastPosition = Vector3.zero;
                        if (null != prevObj)
                        {
                            lastPosition = AllObjectManager.GetInstance.MemObjectList[ntf.charpk].MemGameObject.transform.position;
                        }
                        AllObjectManager.GetInstance.MemObjectList[ntf.charpk].MemGameObject = null;
                      
                        GameObject.Destroy(prevObj);
                        foreach (KeyValuePair<ulong, CZoneObject> data in AllObjectManager.GetInstance.MemObjectList)
                        {
                            if (data.Value.MemObjectData.MemID == ntf.charpk)
                            {
                                CZoneObject temp = data.Value;
                                CZonePlayer player = temp as CZonePlayer;

                                // 집전 로비는 오브젝트 리스트가 초기화 되기전에 업데이트 되기때문에 보존되어지는 메모리에 넣는다 D_0069 수정 (콜 체크 필수)
                                player.MemObjectData = AllObjectManager.GetInstance.MemObjectList[ntf.charpk].MemObjectData;

                                // 캐릭터 변환번호 초기화
                                player.MemObjectData.MemObjectCode = ntf.charcode;
                                player.MemCreateObjectState = CZoneObject.eCreatObjectState.Ready;
                                player.MemCurrentPosition = lastPosition;
                                if (player.MemIsGhost)
                                {
                                    player.CreateGhost();
                                }
                                else
                                {
                                    player.CreateObject();
                                }
                            }
                        }
                    }

                    return true;
                }
			#endregion E) 인벤

	   #region F) 렌트
                // On success the NPC rental check value is reset to 0. A failure only shows the
                // error text.
                case PACKET.X2G_FR_NPC_RENT_ACK:
                {
                    // 렌탈 소환 결과
                    ServerNet.Protocol.Tcp.X2G_FR_NPC_RENT_ACK recivePacket = message_.GetData<global::ServerNet.Protocol.Tcp.X2G_FR_NPC_RENT_ACK>();
    #region ERROR CHECK
                    if (recivePacket.result != RESULT_T.SUCC)
                    {

                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(recivePacket.result), COtherGameTextXml.GetInstance.GetGameTextData(1630), null);

                        return true;
                    }
    #endregion ERROR CHECK
                    CPlayerManager.GetInstance.MyPlayerData.SetNpcMerrentCheck(0);
                    return true;
                }
                // Replaces each known friend's mercenary list with the packet's entries. Friends
                // not in MemFriendList, or with a null list, are skipped. Afterwards,
                // DungeonEnterWin's IsWorldBoss decides whether the world-boss rental window or
                // the normal rental popup opens.
                case PACKET.X2G_FR_MERCENARY_ACK:
                {
                    // 용병 임대 결과
                    ServerNet.Protocol.Tcp.X2G_FR_MERCENARY_ACK recivePacket = message_.GetData<global::ServerNet.Protocol.Tcp.X2G_FR_MERCENARY_ACK>();
    #region ERROR CHECK
                    if (recivePacket.result != RESULT_T.SUCC)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(recivePacket.result), COtherGameTextXml.GetInstance.GetGameTextData(1630), null);

                        return true;
                    }
    #endregion ERROR CHECK
                    for (int i = 0; i < recivePacket.vecFriendMercenary.Count; i++)
                    {
                        _stFriendMercenary data = recivePacket.vecFriendMercenary[i];
                        CMyFriendData friend = CMessengerManager.GetInstance.MemFriendList.Find(p => p.MemFriendCharpk == data.friendcharpk);
                        if (friend == null) { continue; }
                        if (friend.MercenaryList == null) { continue; }
                        friend.MercenaryList.Clear();

                        for (int j = 0; j < data.vecFriendMerInfo.Count; j++)
                        {
                            _stFriendMercenaryInfo info = data.vecFriendMerInfo[j];
                            CFriendMercenary Mer = new CFriendMercenary();

                            Mer.DataSetting(info);
                            friend.MercenaryList.Add(Mer);
                        }
                    }

                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("DungeonEnterWin"))
                    {
                        CUI_DungeonEnter DEnter = CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter;

                        if (DEnter != null)
                        {
                            if (DEnter.IsWorldBoss)
                            {
                                DEnter.OpenWorldBossSoldierRentalWin();
                            }
                            else
                            {
                                DEnter.OpenRentalSoldierPopUp();
                            }
                        }
                    }
                    return true;
                }
	#endregion F) 렌트

	   #region G) 필드(Prepare)
                // Loads each friend's equipment, skills and mercenary equipment, then moves the
                // entry forward. When MemWorldBossOn is set, it runs the world-boss entry check;
                // otherwise it requests dungeon creation for MemSelectDunID. A failure clears
                // MemWorldBossOn and stops there.
                case PACKET.X2G_FR_BATTLE_PREPARE_ACK:
                {
                    ServerNet.Protocol.Tcp.X2G_FR_BATTLE_PREPARE_ACK recivePacket = message_.GetData<global::ServerNet.Protocol.Tcp.X2G_FR_BATTLE_PREPARE_ACK>();
    #region ERROR CHECK
                    if (recivePacket.result != RESULT_T.SUCC)
                    {
                        CWorldBossManager.GetInstance.MemWorldBossOn = false;
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(recivePacket.result), COtherGameTextXml.GetInstance.GetGameTextData(1630), null);

                        return true;
                    }
    #endregion ERROR CHECK

                    for (int i = 0; i < recivePacket.vecFriendPrepare.Count; i++)
                    {
                        _stFriendPrepare data = recivePacket.vecFriendPrepare[i];

                        CMyFriendData friend = CMessengerManager.GetInstance.MemFriendList.Find(p => p.MemFriendCharpk == data.friendcharpk);
                        if (friend == null) { continue; }
                        friend.FriendEquipItemList.Clear();

                        for (int j = 0; j < data.vecFriendEquip.Count; j++)
                        {
                            // Item codes not found in the item table are skipped rather than
                            // added.
                            CBaseItem GetItemMyPlayer = COtherXMLParser.GetInstance.GetItemData((int)data.vecFriendEquip[j].itemcode_);
                            if (null == GetItemMyPlayer) { continue; }
                            COwnItem friendequip = new COwnItem(data.friendcharpk, GetItemMyPlayer, data.vecFriendEquip[j]);
                            friendequip.MemEnchantSlot = data.vecFriendEquip[j].enchant_;
                            friend.FriendEquipItemList.Add(friendequip);
                        }
                        // Slots 1 and 2 hold active skills and slots 3 and 4 passive ones, with 0
                        // meaning empty. Both lists are cleared for each skill entry, so with
                        // several entries only the last one's slots remain.
                        for (int j = 0; j < data.vecFriendSkill.Count; j++)
                        {
                            _stSkillInfo skilldata = data.vecFriendSkill[j];
                            friend.MemActiveSkillList.Clear();
                            if (skilldata.skillslot1 != 0)
                                friend.MemActiveSkillList.Add((ushort)skilldata.skillslot1);

                            if(skilldata.skillslot2 != 0)
                                friend.MemActiveSkillList.Add((ushort)skilldata.skillslot2);

                            friend.MemPassiveSkillList.Clear();
                            if (skilldata.skillslot3 != 0)
                                friend.MemPassiveSkillList.Add((ushort)skilldata.skillslot3);

                            if (skilldata.skillslot4 != 0)
                                friend.MemPassiveSkillList.Add((ushort)skilldata.skillslot4);
                        }
                        if (friend.MercenaryList == null) { continue; }
                        for (int j = 0; j < data.vecFriendMerEquip.Count; j++)
                        {
                            _stFriendMercenaryEquip merEquip = data.vecFriendMerEquip[j];
                            CFriendMercenary merInfo = friend.MercenaryList.Find(p => p.MemMerPK == merEquip.merpk);
                            if (merInfo == null) { continue; }
                            merInfo.EquipItemList.Clear();
                            for (int k = 0; k < merEquip.vecMerEquip.Count; k++)
                            {
                                CBaseItem item = COtherXMLParser.GetInstance.GetItemData((int)merEquip.vecMerEquip[k].itemcode_);

                                if (item == null) { continue; }
                                COwnItem own = new COwnItem(merEquip.merpk, item, merEquip.vecMerEquip[k]);
                                merInfo.EquipItemList.Add(own);

                            }

                            // Outside world-boss mode, each mercenary weapon is passed to the
                            // inventory manager with index 0 and each armor with index 1.
                            if (!CWorldBossManager.GetInstance.MemWorldBossOn)
                            {
                                for (int k = 0; k < merInfo.EquipItemList.Count; k++)
                                {
                                    if (merInfo == null) { continue; }
                                    CEquipItem equItem = merInfo.EquipItemList[k].MemBaseItem as CEquipItem;

                                    if (equItem.MemEquipType == CBaseItem.eEquipType.WEAPON)
                                    {
                                        CGUIInventoryMngr.GetInstance.SetFriendSoldierEquipItem(merInfo.EquipItemList[k], 0);
                                    }
                                    else if (equItem.MemEquipType == CBaseItem.eEquipType.ARMOR)
                                    {
                                        CGUIInventoryMngr.GetInstance.SetFriendSoldierEquipItem(merInfo.EquipItemList[k], 1);
                                    }
                                }
                            }
                        }
                    }

                    if (CWorldBossManager.GetInstance.MemWorldBossOn)
                    {
                        if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("WorldBossSoldierRentalWin"))
                        {
                            CGUIWorldBossRentalSoldier WorldBossSoldierRental = CNGUIMngr.GetInstance.MemGUIList["WorldBossSoldierRentalWin"] as CGUIWorldBossRentalSoldier;

                            if (WorldBossSoldierRental != null)
                            {
                                WorldBossSoldierRental.OnSendEnterCheckWorldBoss();
                            }
                        }
                    }
                    else
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OnSendCreateDungeon(CMapDataManager.GetInstance.MemSelectDunID);
                    }
                    return true;
                }
	#endregion G) 필드(Prepare)

	   #region H) 메일
                // On failure, known codes get their own popup text and any other code is shown in
                // the title. The all-receive batch data is reset either way.
                case PACKET.X2G_NEW_MAILBOX_RECEIPT_ACK:
                {
                    ServerNet.Protocol.Tcp.X2G_NEW_MAILBOX_RECEIPT_ACK ack = message_.GetData<global::ServerNet.Protocol.Tcp.X2G_NEW_MAILBOX_RECEIPT_ACK>();

    #region ERROR CHECK
                    if (ack.result != RESULT_T.SUCC)
                    {
                        switch (ack.result)
                        {
                            case RESULT_T.ERR_FULL_INVENTORY:
                            {
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1662),
                                //"아이템을 수령할 인벤토리의 여유 공간이 없습니다.\n인벤토리를 정리 후 수령해주세요.",
                                COtherGameTextXml.GetInstance.GetGameTextData(1003),COtherGameTextXml.GetInstance.GetGameTextData(1940), null);
                            }
                            break;
                            case RESULT_T.ERR_WRONG_SIZE_CARDINVENTORY:
                            {
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1662),
                                //"용병 보유 한도 초과로 수령이 불가능 합니다.",
                                COtherGameTextXml.GetInstance.GetGameTextData(1018), COtherGameTextXml.GetInstance.GetGameTextData(1940), null);
                            }
                            break;
                            case RESULT_T.ERR_NOT_FOUND_MAILBOX_TO_PK:
                            {
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1662),
                                //"메일을 찾을 수 없습니다."
                                COtherGameTextXml.GetInstance.GetGameTextData(1100), COtherGameTextXml.GetInstance.GetGameTextData(1940), null);
                            }
                            break;

                            default:
                            {
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1500) + ack.result + ")",
                                //"메일을 찾을 수 없습니다."
                                COtherGameTextXml.GetInstance.GetGameTextData(1100), COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                            }
                            break;
                        }
                        (CNGUIMngr.GetInstance.MemGUIList["MailBoxWin"] as CNGUIMailBox).MemAllRecievePopupData.ResetData();
                        return true;
                    }
    #endregion ERROR CHECK
                    // 정상적으로 받은경우 pk를 목록에 추가해서 메일 목록에서 삭제 시킨다.
                    (CNGUIMngr.GetInstance.MemGUIList["MailBoxWin"] as CNGUIMailBox).MemAllRecievePopupData.MemSavePkList.Add(ack.pk);

        // 보유한 용병 정보를 더한다
                    for (int i = 0; i < ack.vecCardData.Count; i++)
                    {
                        // Soldier cards attached to the mail are added to SoldierBaseData before
                        // the type-specific reward is applied.
                        SoldierBaseData.GetInstance.Add(ack.vecCardData[i]);
                    }

                    // MONEY and OPERATIONMONEY both set money, CASH and OPERATIONCASH both set
                    // cash, SOULJAM sets honor, and the key types only refresh the top menu.
                    // Convert.ToInt32 throws OverflowException for a value beyond the int range,
                    // while the (int) casts truncate in an unchecked context.
                    switch ((eMailIncludeItemType)ack.type)
                    {
                        case eMailIncludeItemType.ITEM:
                        {
							// 용병 장착으로 받을수 없는 아이템을 장착하도록 보내주는 서버를 위해
                            CInventoryManager.GetInstance.MaillItemDataClear();
                            foreach (_stItemData data in ack.vecItemData)
                            {
                                // Entries with itemindex_ 0 are skipped. The previous mail item
                                // data is cleared before the loop starts.
                                if (data.itemindex_ != 0)
                                {
                                    CInventoryManager.GetInstance.MemInven.AddItem
                                        (COtherXMLParser.GetInstance.GetItemData((int)data.itemcode_), data.equippart_, data.itemindex_, data.itemcount_, data.enchantslot_,
                                        data.itemslot1, data.itemslot2,
                                        data.itemslot3, data.itemslot4,
                                        data.itemslot5, data.itemslotvlue1,
                                        data.itemslotvlue2, data.itemslotvlue3,
                                        data.itemslotvlue4, data.itemslotvlue5,
                                        data.durability, data.grade, data.pk_, true);
                                }
                            }
                        }
                        break;

                        case eMailIncludeItemType.MONEY:
                        {
                            // 영혼은 머니에 넣는다
                            CPlayerManager.GetInstance.MyPlayerData.SetMoney(Convert.ToInt32(ack.value));
                        }
                        break;

                        case eMailIncludeItemType.OPERATIONMONEY:
                        {
                            CPlayerManager.GetInstance.MyPlayerData.SetMoney(Convert.ToInt32(ack.value));
                        }
                        break;


                        case eMailIncludeItemType.SOULJAM:
                        {
                            CPlayerManager.GetInstance.MyPlayerData.SetHonor(Convert.ToInt32(ack.value));
                        }
                        break;

                        case eMailIncludeItemType.D_KEY:
                        {
                            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).TopMenuUpDate();
                        }
                        break;

                        case eMailIncludeItemType.P_KEY:
                        {
                            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).TopMenuUpDate();
                        }
                        break;

                        case eMailIncludeItemType.CASH:
                        {
                            CPlayerManager.GetInstance.MyPlayerData.SetCashMoney((int)ack.value);
                        }
                        break;

                        case eMailIncludeItemType.OPERATIONCASH:
                        {
                            CPlayerManager.GetInstance.MyPlayerData.SetCashMoney((int)ack.value);
                        }
                        break;

                        // The gacha types send a follow-up draw request, using the value as a
                        // ushort, instead of granting anything here.
                        case eMailIncludeItemType.ITEMGATCHA:
                        {
                            // D_0250 잭팟 뿜뿜 아이템용
                            CDebug.GetInstance.ItemGacha("##가챠묶음REQ보냄 =" + CPlayerManager.GetInstance.MyPlayerData.MemID + "/" + (ushort)ack.value);
                            AsyncSocketSampleApp.FrmClient.GetInstance.OnGachaSystem_Item(CPlayerManager.GetInstance.MyPlayerData.MemID, (ushort)ack.value);
                        }
                        break;

                        case eMailIncludeItemType.SOLDIERGATCHA:
                        {
                            // D_0250 잭팟 뿜뿜 용병용
                            AsyncSocketSampleApp.FrmClient.GetInstance.OnGachaSystem_Card(CPlayerManager.GetInstance.MyPlayerData.MemID, (ushort)ack.value);
                        }
                        break;
                        case eMailIncludeItemType.COMSUMEONE:
                        {
                            CBaseItem one = COtherXMLParser.GetInstance.GetItemData(10201);
                            // The value is the new total, so only the difference is added: holding
                            // 3 and receiving a value of 5 adds 2. The same rule holds for all
                            // four consumable types, each with its own item code and an index from
                            // 1 to 4.
                            int count = (int)ack.value - CConSumeManager.GetInstance.GetConSumeOne().MemItemCount;
                            CConSumeManager.GetInstance.ConSumeOneAdd(one, 1, count);
                        }
                        break;

                        case eMailIncludeItemType.COMSUMETWO:
                        {
                            CBaseItem two = COtherXMLParser.GetInstance.GetItemData(10202);
                            int count = (int)ack.value - CConSumeManager.GetInstance.GetConSumeTwo().MemItemCount;
                            CConSumeManager.GetInstance.ConSumeTwoAdd(two, 2, count);
                        }
                        break;

                        case eMailIncludeItemType.COMSUMETHREE:
                        {
                            CBaseItem three = COtherXMLParser.GetInstance.GetItemData(10203);
                            int count = (int)ack.value - CConSumeManager.GetInstance.GetConSumeThree().MemItemCount;
                            CConSumeManager.GetInstance.ConSumeThreeAdd(three, 3, count);
                        }
                        break;

                        case eMailIncludeItemType.COMSUMEFOUR:
                        {
                            CBaseItem four = COtherXMLParser.GetInstance.GetItemData(10204);
                            int count = (int)ack.value - CConSumeManager.GetInstance.GetConSumeFour().MemItemCount;
                            CConSumeManager.GetInstance.ConSumeFourAdd(four, 4, count);
                        }
                        break;
                    }

                    // The mail is removed by pk only if it is still listed, and the count drops
                    // once. MailListUpdate then refreshes the window and drives any all-receive
                    // batch.
                    int idx = CMessengerManager.GetInstance.MemMailList.FindIndex(p => p.MemMailBoxpk == ack.pk);
                    if (-1 < idx)
                    {
                        // 리스트에서 제거
                        CMessengerManager.GetInstance.MemMailList.RemoveAt(idx);
                        CMessengerManager.GetInstance.MemMailCount--;
                    }
                    MailListUpdate();
                    return true;
                }
	#endregion H) 메일

	#region I) 소탕
                // A failure shows a popup chosen by the code and returns before any state changes.
                case PACKET.X2G_BT_SWEEP_ACK:
                {
                    ServerNet.Protocol.Tcp.X2G_BT_SWEEP_ACK ack = message_.GetData<ServerNet.Protocol.Tcp.X2G_BT_SWEEP_ACK>();
    #region ERROR CHECK
                    if (ack.result != RESULT_T.SUCC)
                    {
                        switch (ack.result)
                        {
                            case RESULT_T.ERR_NOT_EXIST_SWEEPTICKET:
                            {
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733), COtherGameTextXml.GetInstance.GetGameTextData(683), COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                            }
                            break;
                            case RESULT_T.ERR_NEED_KEYITEM:
                            {
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733), COtherXMLParser.GetInstance.GetErrCodeExplain(ack.result),
                                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                            }
                            break;

                            default:
                            {
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733), COtherXMLParser.GetInstance.GetErrCodeExplain(ack.result),
                                COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                            }
                            break;
                        }

                        return true;
                    }
    #endregion
                    // 현재 남은 소탕티켓 횟수 갱신
                    if (CMapDataManager.GetInstance.MemOpenMapList.ContainsKey(CMapDataManager.GetInstance.MemSelectDunID))
                        CMapDataManager.GetInstance.MemOpenMapList[CMapDataManager.GetInstance.MemSelectDunID] = ack.sweepcount;

                    // The selected dungeon's sweep count was refreshed just above only if it is an
                    // open map. SetData(1) refreshes the entry window only when that window is
                    // open.
                    CUI_DungeonEnter DEnter = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_DungeonEnter>("DungeonEnterWin");

                    if (DEnter != null)
                    {
                        DEnter.SetData(1);
                    }



                    //초기화
                    CClearItemData.GetInstance.SetMemDungeonClear(false);
                    // The clear data is reset before summing, so the totals reflect only this
                    // sweep.
                    CClearItemData.GetInstance.MemClearExp = 0;
                    CClearItemData.GetInstance.MemClearMoney = 0;
                    CClearItemData.GetInstance.MemSweepClearDataList.Clear();

                    //최종 리턴값 (보상)
                    for (int i = 0; i < ack.lstResult.Count; i++)
                    {
                        // Every run is stored for display, but exp, money and target rewards count
                        // only for runs with success set. Two successful runs with zoneexp 100 and
                        // 120 plus one failed run give MemClearExp 220.
                        CClearItemData.GetInstance.MemSweepClearDataList.Add(new CClearItemData.CSweepClearData(ack.lstResult[i]));

                        // 던전을 클리어한 경우에만 보상
                        if (!ack.lstResult[i].success)
                            continue;

                        CClearItemData.GetInstance.SetMemDungeonClear(true);

                        // 스테이지 클리어 보상 경험치
                        CClearItemData.GetInstance.MemClearExp += ack.lstResult[i].zoneexp;
                        // 스테이지 클리어 보상 머니
                        CClearItemData.GetInstance.MemClearMoney += ack.lstResult[i].zonemoney;

                        // 클리어한 경우에 몬스터 처치 보상
                        if (ack.lstResult[i].rewardTarget != null)
                        {
                            for (int j = 0; j < ack.lstResult[i].rewardTarget.Count; j++)
                            {
                                // 영웅일때의 경험치 
                                // 주인공 경험치 주기 전에 현재 경험치/레벨 업 가능 여부 정보 확인
                                if (ack.lstResult[i].rewardTarget[j].attackerslot == 0)
                                {
                                    // Attacker slot 0 is the player, who gets SetExp. Slots 1 to 3
                                    // overwrite, rather than add to, the exp of the registered
                                    // soldier with the same index.
                                    CPlayerManager.GetInstance.MyPlayerData.SetExp(ack.lstResult[i].rewardTarget[j].exp_);
                                }

                                // 용병일때의 경험치 
                                if (ack.lstResult[i].rewardTarget[j].attackerslot == 1)
                                {
                                    CSoldierDataBase Sol = cRegistSoldier.GetInstance.GetData(1);
                                    Sol.exp = ack.lstResult[i].rewardTarget[j].exp_;
                                }
                                if (ack.lstResult[i].rewardTarget[j].attackerslot == 2)
                                {
                                    CSoldierDataBase Sol = cRegistSoldier.GetInstance.GetData(2);
                                    Sol.exp = ack.lstResult[i].rewardTarget[j].exp_;
                                }
                                if (ack.lstResult[i].rewardTarget[j].attackerslot == 3)
                                {
                                    CSoldierDataBase Sol = cRegistSoldier.GetInstance.GetData(3);
                                    Sol.exp = ack.lstResult[i].rewardTarget[j].exp_;
                                }
                            }
                        }
                    }
                    if (DEnter != null)
                    {
                        DEnter.SetTotalSweepData();
                    }

                    // The reward window opens if it is closed, or refreshes in place if it is
                    // already open.
                    CUI_DGSweepReward SRUI = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_DGSweepReward>("DGSweepRewardWin");
                    if (SRUI == null)
                        CNGUIMngr.GetInstance.OpenGUI("DGSweepRewardWin");
                    else
                        SRUI.UpdateData();

                    return true;
                }

    #endregion
	#region J) 다람쥐 상점

                // Decrements the small-load counter, then closes the loading window and the box
                // window before it looks at the result.
                case PACKET.X2G_IT_TWINKLE_TRY_ACK:
                {
                    ServerNet.Protocol.Tcp.X2G_IT_TWINKLE_TRY_ACK ack = message_.GetData<ServerNet.Protocol.Tcp.X2G_IT_TWINKLE_TRY_ACK>();

                    // 다람쥐 구매시 2개의 신호가 오니 모두 받은 이후에 다람쥐가 죽어도록(NPC)
                    CNGUIMngr.GetInstance.MemCheckSmallLoadWinCount--;
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                    CNGUIMngr.GetInstance.CloseGUI("GlitteringBoxWin");

    #region ERROR CHECK
                    if (ack.result != RESULT_T.SUCC)
                    {
                        switch (ack.result)
                        {
                            case RESULT_T.ERR_ITEM_BUY_FAILED_TO_ALL_ITEM:
                            {
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733), COtherGameTextXml.GetInstance.GetGameTextData(683), COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                            }
                            return true;
                        }
                    }
    #endregion

                    // The effect list is rebuilt from the reply before the effect window opens.
                    // Cash is then set from the reply.
                    CPlayerManager.GetInstance.MemGlitteringBoxEffectDataList.Clear();
                    for (int i = 0; i < ack.twinkleList.Count; i++)
                        CPlayerManager.GetInstance.MemGlitteringBoxEffectDataList.Add(new CGUIGlitteringBoxEffectData(ack.twinkleList[i]));


                    CNGUIMngr.GetInstance.OpenGUI("GlitteringBoxEffectWin");

                    CPlayerManager.GetInstance.MyPlayerData.SetCashMoney(ack.cash);

                    return true;
                }
	#endregion

                // A duplicate link shows a popup whose text has its line breaks removed and whose
                // confirm button logs out. MemIsCanOpen is set to true here, and
                // LogoutForERR_DUPLICATION_INTERLOCK sets it back to false. Success stores the
                // returned account with an empty second value and writes the login file.
                case PACKET.X2G_AC_INTERLOCK_ACK:
                {
                    ServerNet.Protocol.Tcp.X2G_AC_INTERLOCK_ACK ack = message_.GetData<ServerNet.Protocol.Tcp.X2G_AC_INTERLOCK_ACK>();

                    if (ack.result != RESULT_T.SUCC)
                    {
                        switch (ack.result)
                        {
                            case RESULT_T.ERR_DUPLICATION_INTERLOCK:
                            {
                                String str = COtherGameTextXml.GetInstance.GetGameTextData(1231).Replace("\n", string.Empty);

                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                                    COtherGameTextXml.GetInstance.GetGameTextData(1601), str/*"로그인 오류"*/, COtherGameTextXml.GetInstance.GetGameTextData(1630),
                                    COtherGameTextXml.GetInstance.GetGameTextData(1717), ePopUpWhere.NONE, null, LogoutForERR_DUPLICATION_INTERLOCK);

                                CPopupManager.GetInstance.MemIsCanOpen = true;
                            }
                            break;
                        }

                        return true;
                    }

                    // 계정 세팅
                    CReconnectManager.GetInstance.SetLoginInfo(ack.account, string.Empty);
                    CGUILoginManager.Getinstance.SetLoginID(string.Empty, 1);
                    CGUILoginManager.Getinstance.CreateFile();

                    return true;
                }

                case PACKET.X2G_AC_LANGUAGE_CHANGE_ACK:
                {
                    ServerNet.Protocol.Tcp.X2G_AC_LANGUAGE_CHANGE_ACK ack = message_.GetData<ServerNet.Protocol.Tcp.X2G_AC_LANGUAGE_CHANGE_ACK>();

                    if (ack.result != RESULT_T.SUCC)
                    {
                        return true;
                    }

                    // 서버는 값 저장 요청에 대한 응답을 ACK로 보내 주었지만
                    // 응답에 대한 요청은 하지 않기 때문에 처리한 내용 없음

                    return true;
                }

			#region ETC
                default:
                    return base.NetRecivePacket(message_);
			#endregion ETC


			}
        }
        #endregion CASE909

        /// <summary>
        /// A non-zero MemReciveCnt means an all-receive batch is running. Each reply sends the next
        /// request and counts one more item, and the summary popup opens when the count equals the
        /// total. With 3 mails, MemReciveItem goes 1, 2, 3, and the popup opens on the third reply.
        /// </summary>
        void MailListUpdate()
        {
            CNGUIMailBox MailBoxWin = CNGUIMngr.GetInstance.MemGUIList["MailBoxWin"] as CNGUIMailBox;
            MailBoxWin.SetMailCount();

            // 모두 받기 진행 중이면 다음 메일 수령
            if (MailBoxWin.MemAllRecievePopupData.MemReciveCnt != 0)
            {
                MailBoxWin.SendAllMailRecieve();
                MailBoxWin.MemAllRecievePopupData.MemReciveItem++;

                if (MailBoxWin.MemAllRecievePopupData.MemReciveCnt == MailBoxWin.MemAllRecievePopupData.MemReciveItem)
                {
                    MailBoxWin.MemAllRecievePopupData.OpenPopup();
                }
            }
        }

        /// <summary>
        /// Fades in, releases the current frame through LogOutRelease, and clears MemIsCanOpen
        /// again.
        /// </summary>
        void LogoutForERR_DUPLICATION_INTERLOCK(UnityEngine.GameObject obj, System.Object date_)
        {
            CFadeInOutManager.GetInstance.FadeIn();
            CFrameManager.GetInstance.CurrentFrame.LogOutRelease();
            CPopupManager.GetInstance.MemIsCanOpen = false;
        }

        #region PAY
        /// <summary>
        /// 이벤트 수신받아서 처리하는 함수
        /// </summary>
        /// <param name="eventtype_"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public override bool ReciveEvent(eEventFRAME eventtype_, params object[] data)
        {
            // Returns true for the payment, pause and login events it handles, and false for
            // anything else.
            switch (eventtype_)
            {
                // Acts only when the shop is open and its cash state is 2. The state then goes to
                // 0, the loading window closes and the timeout is disarmed.
                case eEventFRAME.PAY_FAIL:
                {
                    CGUIShop fullcash = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIShop>("Shop_NormalWin");


                    if (fullcash == null)
                    {
                        return true;
                    }
                    else
                    {
                        if (fullcash.GetStateCashOk() != 2)
                        {
                            return true;
                        }
                    }

                    fullcash.SetStateCashOk(0);
                    CNGUIMngr.GetInstance.CloseSmallLoad();

                    MemIsOnCheckSDKCashTime = false;

                    return true;
                }
                case eEventFRAME.PAY_OK:
                {
                    MemIsOnCheckSDKCashTime = false;
                    return true;
                }
                // When the app resumes with the shop waiting at cash state 2, it arms the
                // three-second timeout checked in Update and restores timeScale to 1.
                case eEventFRAME.APPLICATION_PAUSE_OFF:
                {
                    CGUIShop fullcash = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIShop>("Shop_NormalWin");

                    if (fullcash == null || fullcash.GetStateCashOk() != 2)
                        return true;

                    MemIsOnCheckSDKCashTime = true;
                    MemCheckSDKCashTime = DateTime.Now.AddSeconds(3);
                    UnityEngine.Time.timeScale = 1.0f;

                    return true;        
                }
                // Requests an account link using the platform user id with arguments 1 and 1. The
                // answer arrives as X2G_AC_INTERLOCK_ACK.
                case eEventFRAME.LOGIN_OK:
                {
                    AsyncSocketSampleApp.FrmClient.GetInstance.SEND_X2G_AC_INTERLOCK_REQ(Social.localUser.id, 1, 1);
                    return true;
                }

                default:
                    return false;
            }

        }
        #endregion PAY
        public override void UpdateEvent(object kind_, object data_)
        {
            base.UpdateEvent(kind_,data_);			 
        }

        /// <summary>
        /// Public counterpart of LoadOpenWorldMap. It records a new clear, picks the page from the
        /// highest NextID among open maps, and handles clear types 1 to 4. It skips the
        /// best-difficulty update, the zone type 3 exit and the world-boss early return.
        /// </summary>
        public void ReturnOpenWorldMap()
        {
            //필드 열기
            if (!MemCheckWMap)
            {
                //마지막 클리어 갱신
                if (CMapDataManager.GetInstance.MemClearZone != 0)
                {
                    // A clear zone not yet in MemOpenMapList is added with value 0 and copied to
                    // ClearZone. A zone already open leaves MemClearZone as it was.
                    bool bLockChk = false;
                    foreach (uint data in CMapDataManager.GetInstance.MemOpenMapList.Keys)
                    {
                        if (data == CMapDataManager.GetInstance.MemClearZone)
                        {
                            bLockChk = true;
                            break;
                        }
                    }
                    //처음 연거라면 보상 수령했기 때문에 목록 갱신
                    if (bLockChk == false)
                    {
                        CMapDataManager.GetInstance.MemOpenMapList.Add(CMapDataManager.GetInstance.MemClearZone, (byte)0);
                        ClearZone = CMapDataManager.GetInstance.MemClearZone;
                        CMapDataManager.GetInstance.MemClearZone = 0;
                    }
                }
                //배틀으로 옵션 2 열었을때?
                int Dungeobn = 0;
                // Every open map id must be a key of MemMiniMapInfo. Dungeobn ends as the largest
                // first NextID among them; for example, next ids 1002 and 1005 give 1005.
                foreach (uint key in CMapDataManager.GetInstance.MemOpenMapList.Keys)
                {
                    if (Dungeobn < CMapDataManager.GetInstance.MemMiniMapInfo[key].NextID[0])
                        Dungeobn = CMapDataManager.GetInstance.MemMiniMapInfo[key].NextID[0];
                }
                //페이지 설정
                for (int i = 0; i < CDungeonIconData.GetInstance.MemDunCntList.Count; i++)
                {
                    // break leaves only the innermost loop. Scanning therefore continues, and
                    // MemNowDunPage ends as the last page whose 3 × 6 grid holds the code. The
                    // other page scans in this class behave the same way.
                    for (int j = 0; j < 3; j++)
                    {
                        for (int k = 0; k < 6; k++)
                        {
                            uint MDcode = (uint)CDungeonIconData.GetInstance.MemDunCntList[i].DunPosList[j][k];

                            if (0 < MDcode)
                            {
                                if (Dungeobn == MDcode)
                                {
                                    CMapDataManager.GetInstance.MemNowDunPage = i;
                                    break;
                                }
                            }
                        }
                    }
                }

                // Type 1 opens the field and dungeon entry windows and consumes the type.
                if (CClearItemData.GetInstance.MemClearType == 1)
                {
                    CNGUIMngr.GetInstance.OpenGUI("FieldFrontWin");
                    CNGUIMngr.GetInstance.OpenGUI("FieldBackWin");
                    CNGUIMngr.GetInstance.OpenGUI("DungeonEnterWin");
                    MemCheckWMap = true;
                    CClearItemData.GetInstance.MemClearType = 0;
                }

                // Type 2 moves the selection to the next stage. With no next stage (NextID 0), it
                // only resets the type and returns.
                if (CClearItemData.GetInstance.MemClearType == 2)
                {
                    // 다음 스테이지가 없으면 처리 안함
                    uint Id = CMapDataManager.GetInstance.MemSelectDunID;
                    if (CMapDataManager.GetInstance.MemMiniMapInfo[Id].NextID[0] == 0)
                    {
                        CClearItemData.GetInstance.MemClearType = 0;
                        return;
                    }

                    CMapDataManager.GetInstance.MemSelectDunID = (uint)CMapDataManager.GetInstance.MemMiniMapInfo[Id].NextID[0];
                    for (int i = 0; i < CDungeonIconData.GetInstance.MemDunCntList.Count; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            for (int k = 0; k < 6; k++)
                            {
                                // Grid entries are offset by difficulty × 10000, so entry 1814 at
                                // difficulty 1 matches dungeon 11814.
                                int MDcode = CDungeonIconData.GetInstance.MemDunCntList[i].DunPosList[j][k] +
                                    (CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty * 10000);

                                if ((long)CMapDataManager.GetInstance.MemSelectDunID == MDcode)
                                {
                                    CMapDataManager.GetInstance.MemNowDunPage = i;
                                    break;
                                }
                            }
                        }
                    }

                    CNGUIMngr.GetInstance.OpenGUI("FieldFrontWin");
                    CNGUIMngr.GetInstance.OpenGUI("FieldBackWin");
                    CNGUIMngr.GetInstance.OpenGUI("DungeonEnterWin");
                    MemCheckWMap = true;
                    CClearItemData.GetInstance.MemClearType = 0;
                }

                // Type 3 highlights the stage after ClearZone unless that stage is already open.
                // It also marks the world boss on the front window when one was found.
                if (CClearItemData.GetInstance.MemClearType == 3)
                {
                    CUIFieldFrontWin front = CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin;

                    if (CMapDataManager.GetInstance.MemMiniMapInfo.ContainsKey(ClearZone))
                    {
                        front.MemClearLockID = CMapDataManager.GetInstance.MemMiniMapInfo[ClearZone].NextID[0];

                        if (CMapDataManager.GetInstance.MemOpenMapList.ContainsKey((uint)front.MemClearLockID))
                        {
                            front.MemClearLockID = 0;
                        }
                    }

                    CNGUIMngr.GetInstance.OpenGUI("FieldFrontWin");
                    CNGUIMngr.GetInstance.OpenGUI("FieldBackWin");
                    MemCheckWMap = true;
                    CClearItemData.GetInstance.MemClearType = 0;

                    if(FindWorldBossFlag)
                    {
                        front.SetFindWorldBoss(true);
                    }
                }

                // Type 4 scans the quests. Complete ones are skipped, and each Success quest with
                // base data becomes the pending quest, so with several the last one enumerated
                // wins. Auto-move starts at once if the player object is ready.
                if (CClearItemData.GetInstance.MemClearType == 4)
                {
                    foreach (KeyValuePair<int, QuestState> data in CQuestDataManager.GetInstance.MemMyQuest)
                    {
                        if (data.Value.state == QuestState.QStateType.Complete)
                        {
                            continue;
                        }
                        else
                        {
                            QuestState.QStateType States = CQuestDataManager.GetInstance.MemMyQuest[data.Key].state;

                            if (States == QuestState.QStateType.Success)
                            {
                                if (CQuestDataManager.GetInstance.MemBaseData.ContainsKey(data.Key))
                                {
                                    MemIsQuestSuccess = true;
                                    MemSuccessQuestID = data.Key;
                                    CNGUIMngr.GetInstance.OpenSmallLoad();
                                    CClearItemData.GetInstance.MemClearType = 0;
                                }
                            }
                        }
                    }

                    if (MemIsQuestSuccess)
                    {
                        CZoneObject Player = AllObjectManager.GetInstance.Find(CPlayerManager.GetInstance.MyID);
                       

                        if (Player != null && null != Player.MemGameObject)
                        {
                            InputSystem _MemInputSystem = Player.MemGameObject.GetComponent<InputSystem>();
                            if (null != _MemInputSystem && null != _MemInputSystem.MemMoveJoystic)
                            {
                                CAutoMoveManager.GetInstance.SetDestPointID(CQuestDataManager.GetInstance.MemBaseData[MemSuccessQuestID].AutoMoveID);
                                CNGUIMngr.GetInstance.CloseSmallLoad();
                            }
                        }
                    }
                }
            }
            // Cleared on every path except the early return for a type 2 stage with no next stage.
            MemCheckWMap = false;
        }

		/// <summary>
		/// Set whenever a window-opening type is handled, and cleared at the end of both map-open
		/// methods.
		/// </summary>
		bool MemCheckWMap = false;
        /// <summary>
        /// Queued on town entry, and every path returns true. It records a first clear and updates
        /// the best difficulty. It stops early when the zone type is 3 or a world boss exists, and
        /// otherwise dispatches on MemClearType.
        /// </summary>
        bool LoadOpenWorldMap()
        {
            //탐색 가능한 UI있는지 체크
            CUIFieldFrontWin front = CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin;

            if (front == null) { return true; }

            // Zone type 3 discards any pending clear and skips all map handling.
            if(CMapDataManager.GetInstance.MemZone.Type == 3)
            {
                CMapDataManager.GetInstance.MemClearZone = 0;
                return true;
            }

            if (CMapDataManager.GetInstance.MemClearZone != 0)
            {
                bool bLockChk = false;
                foreach (uint data in CMapDataManager.GetInstance.MemOpenMapList.Keys)
                {
                    if (data == CMapDataManager.GetInstance.MemClearZone)
                    {
                        bLockChk = true;
                        break;
                    }
                }
                //처음 연거라면 보상 수령했기 때문에 목록 갱신
                if (bLockChk == false)
                {
                    // A first clear of 21814, 11814 or 1814 raises MemDungeonLevelOfDifficultyBest
                    // to 3, 2 or 1 when it was lower, and stores the matching clear text for
                    // DungeonLevelOfDifficultyCheck. For example, best 1 and a first clear of
                    // 11814 give best 2 and DUNGEOUN_CLEAR_NORMAL. Clearing 1814 with best 2
                    // changes nothing.
                    if (21814u == CMapDataManager.GetInstance.MemClearZone //어려움
                        && CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest < 3)
                    {
                        CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest = 3;
                        CPlayerManager.GetInstance.MyPlayerData.MemComplateDungeonLevelOfDifficulty = CGUILevelUpText.eTextDataType.DUNGEOUN_CLEAR_HARD;
                    }
                    else if (11814u == CMapDataManager.GetInstance.MemClearZone// 보통
                        && CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest < 2)
                    {
                        CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest = 2;
                        CPlayerManager.GetInstance.MyPlayerData.MemComplateDungeonLevelOfDifficulty = CGUILevelUpText.eTextDataType.DUNGEOUN_CLEAR_NORMAL;
                    }
                    else if (1814u == CMapDataManager.GetInstance.MemClearZone// 쉬움
                        && CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest < 1)
                    {
                        CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest = 1;
                        CPlayerManager.GetInstance.MyPlayerData.MemComplateDungeonLevelOfDifficulty = CGUILevelUpText.eTextDataType.DUNGEOUN_CLEAR_EASY;
                    }
                    CMapDataManager.GetInstance.MemOpenMapList.Add(CMapDataManager.GetInstance.MemClearZone, (byte)0);
                    ClearZone = CMapDataManager.GetInstance.MemClearZone;
                    CMapDataManager.GetInstance.MemClearZone = 0;

                }
            }

            // With a world boss created, the clear type is left untouched and no window opens.
            if (CWorldBossManager.GetInstance.bosscreate)
            {
                return true;
            }
   

            //필드 열기
            if (!MemCheckWMap)
            {
                //입장후 월드맵 다람쥐 버튼 처러
                if (CClearItemData.GetInstance.MemClearType == 1)
                {
                    // Type 1 highlights the selected dungeon itself and opens the page that holds
                    // it.
                    front.MemClearLockID = (int)CMapDataManager.GetInstance.MemSelectDunID;

                    for (int i = 0; i < CDungeonIconData.GetInstance.MemDunCntList.Count; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            for (int k = 0; k < 6; k++)
                            {
                                int MDcode = CDungeonIconData.GetInstance.MemDunCntList[i].DunPosList[j][k] +
                                    (CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty * 10000);
                                if ((long)CMapDataManager.GetInstance.MemSelectDunID == MDcode)
                                {
                                    CMapDataManager.GetInstance.MemNowDunPage = i;
                                    break;
                                }
                            }
                        }
                    }

                    CNGUIMngr.GetInstance.OpenGUI("FieldFrontWin");
                    CNGUIMngr.GetInstance.OpenGUI("FieldBackWin");
                    CNGUIMngr.GetInstance.OpenGUI("DungeonEnterWin");
                    MemCheckWMap = true;

                    CClearItemData.GetInstance.MemClearType = 0;
                    //닫기버튼 누르면 false
                }

                if (CClearItemData.GetInstance.MemClearType == 2)
                {
                    uint Id = CMapDataManager.GetInstance.MemSelectDunID;
                    // 다음 스테이지가 없으면 처리 안함
                    if (CMapDataManager.GetInstance.MemMiniMapInfo[Id].NextID[0] == 0)
                    {
                        CClearItemData.GetInstance.MemClearType = 0;
                        return true;
                    }

                    // Moves the selection to the next stage. The difficulty switch below is keyed
                    // on the previous id: leaving 1814 sets difficulty 1, leaving 11814 sets 2,
                    // and other ids keep the current value.
                    CMapDataManager.GetInstance.MemSelectDunID = (uint)CMapDataManager.GetInstance.MemMiniMapInfo[Id].NextID[0];

                    for (int i = 0; i < CDungeonIconData.GetInstance.MemDunCntList.Count; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            for (int k = 0; k < 6; k++)
                            {
                                int MDcode = (CDungeonIconData.GetInstance.MemDunCntList[i].DunPosList[j][k]) +
                                    (CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty * 10000);

                                if ((long)CMapDataManager.GetInstance.MemSelectDunID == MDcode)
                                {
                                    CMapDataManager.GetInstance.MemNowDunPage = i;
                                    break;
                                }
                            }
                        }
                    }
                    //nextmapid도 다음 스테이지가 없으면 else문으로
                    switch ((int)Id)
                    {
                        case 1814:
                            CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty = 1;
                            break;
                        case 11814:
                            CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty = 2;
                            break;
                    }
                   
                    CNGUIMngr.GetInstance.OpenGUI("FieldFrontWin");
                    CNGUIMngr.GetInstance.OpenGUI("FieldBackWin");
                    CNGUIMngr.GetInstance.OpenGUI("DungeonEnterWin");
                    MemCheckWMap = true;
                    CClearItemData.GetInstance.MemClearType = 0;
                    //닫기버튼 누르면 false
                }

                if (CClearItemData.GetInstance.MemClearType == 3)
                {
                    if (CMapDataManager.GetInstance.MemMiniMapInfo.ContainsKey(ClearZone))
                    {
                        // MemClearLockID holds the next stage ID. It is kept only when that
                        // stage sits on the page now shown, where Setting looks for it.
                        front.MemClearLockID = CMapDataManager.GetInstance.MemMiniMapInfo[ClearZone].NextID[0];
                        if (CMapDataManager.GetInstance.MemOpenMapList.ContainsKey((uint)front.MemClearLockID))
                        {
                            front.MemClearLockID = 0;
                        }
                    }

                    // TempPage is the page holding the highlighted lock, or -1 if none does. The
                    // inner loop breaks only when the selected dungeon matches and TempPage is
                    // above 0. If the lock is on page 2 and the selection on page 1, the lock is
                    // cleared; on the same page it stays.
                    int TempPage = -1;
                    for (int i = 0; i < CDungeonIconData.GetInstance.MemDunCntList.Count; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            for (int k = 0; k < 6; k++)
                            {
                                int MDcode = CDungeonIconData.GetInstance.MemDunCntList[i].DunPosList[j][k] +
                                    (CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty * 10000);

                                if (front.MemClearLockID == MDcode)
                                {
                                    TempPage = i;
                                }

                                if ((long)CMapDataManager.GetInstance.MemSelectDunID == MDcode)
                                {
                                    CMapDataManager.GetInstance.MemNowDunPage = i;
                                    if (0 < TempPage)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (TempPage == -1 || TempPage != CMapDataManager.GetInstance.MemNowDunPage)
                    {
                        front.MemClearLockID = 0;
                    }

                    CNGUIMngr.GetInstance.OpenGUI("FieldFrontWin");
                    CNGUIMngr.GetInstance.OpenGUI("FieldBackWin");
                    MemCheckWMap = true;
                    CClearItemData.GetInstance.MemClearType = 0;
                }

                //퀘스트창
                if (CClearItemData.GetInstance.MemClearType == 4)
                {
                    // Unlike ReturnOpenWorldMap, this only records the pending quest. AutoMove,
                    // queued later by WorldBossCheck, performs the move.
                    foreach (KeyValuePair<int, QuestState> data in CQuestDataManager.GetInstance.MemMyQuest)
                    {
                        if (data.Value.state == QuestState.QStateType.Complete)
                        {
                            continue;
                        }
                        else
                        {
                            QuestState.QStateType States = CQuestDataManager.GetInstance.MemMyQuest[data.Key].state;

                            if (States == QuestState.QStateType.Success)
                            {
                                if (CQuestDataManager.GetInstance.MemBaseData.ContainsKey(data.Key))
                                {
                                    MemIsQuestSuccess = true;
                                    MemSuccessQuestID = data.Key;
                                    CNGUIMngr.GetInstance.OpenSmallLoad();
                                    CClearItemData.GetInstance.MemClearType = 0;
                                }
                            }
                        }
                    }
                }

                //잭팟샵 버튼
                if (CClearItemData.GetInstance.MemClearType == 5)
                {
                    // Type 5 selects the mercenary equipment tab and opens the shop. The type
                    // value is not reset here.
                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
                    {
                        (CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemData = eShopTabState.MERCENARY_EQUIPMENT;
                    }
                    CNGUIMngr.GetInstance.OpenGUI("Shop_NormalWin");
                }

                //인벤으로결제 필요
                if (CClearItemData.GetInstance.MemClearType == 6)
                {
                    // Type 6 opens the inventory and item popups and also keeps its type value.
                    CNGUIMngr.GetInstance.OpenGUI("InventoryWin");
                    CNGUIMngr.GetInstance.OpenGUI("Item_PopUps");
                }

                // 진입시
                if (CClearItemData.GetInstance.MemClearType == 11)
                {
                    // Types 11 and 12 do the same work: they set the ghost tower play flag and
                    // open the tower UI and dungeon entry. Type 13 opens only the tower UI.
                    CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts = true;
                    CUITowerOfGhostsMgr.GetInstance.Open();
                    CNGUIMngr.GetInstance.OpenGUI("DungeonEnterWin");
                    CClearItemData.GetInstance.MemClearType = 0;
                }

                // 랭킹시
                if (CClearItemData.GetInstance.MemClearType == 12)
                {
                    CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts = true;
                    CUITowerOfGhostsMgr.GetInstance.Open();
                    CNGUIMngr.GetInstance.OpenGUI("DungeonEnterWin");
                    CClearItemData.GetInstance.MemClearType = 0;
                }

                // 단순 오픈용. NPC에롤 인해 
                if (CClearItemData.GetInstance.MemClearType == 13)
                {
                    CUITowerOfGhostsMgr.GetInstance.Open();
                    CClearItemData.GetInstance.MemClearType = 0;
                }

                if(CClearItemData.GetInstance.MemClearType == 21)
                {
                    CNGUIMngr.GetInstance.OpenSmallLoad();
                    // Types 21, 22 and 23 request the world boss list behind a loading window.
                    // Type 22 first sets WorldBossWin's MemData to true.
                    AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldBossList();
                    CClearItemData.GetInstance.MemClearType = 0;
                }

                // 특별 보상 확인 클릭 보스 목록 오픈 리퀘스트
                if (CClearItemData.GetInstance.MemClearType == 22)
                {
                    (CNGUIMngr.GetInstance.MemGUIList["WorldBossWin"] as CUIWorldBoss).MemData = true;

                    CNGUIMngr.GetInstance.OpenSmallLoad();
                    AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldBossList();
                    CClearItemData.GetInstance.MemClearType = 0;
                }

                // 하급 보상 확인 보스 목록 오픈 리퀘스트
                if(CClearItemData.GetInstance.MemClearType == 23)
                {
                     CNGUIMngr.GetInstance.OpenSmallLoad();
                     AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldBossList();
                     CClearItemData.GetInstance.MemClearType = 0;
                }

                if(CClearItemData.GetInstance.MemClearType == 30 || CClearItemData.GetInstance.MemClearType == 31)
                {
                    // Types 30 and 31 ask for a ranking server check and keep their value.
                    AsyncSocketSampleApp.FrmClient.GetInstance.RankingServerCheck();
                }
            }

			MemCheckWMap = false;
            return true;
        }
    }
}
