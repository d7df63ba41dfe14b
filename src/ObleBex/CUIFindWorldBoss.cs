/*
 * Shows the popup that announces a newly found world boss, with the boss's 3D model, its stats, a
 * countdown, and enter/ok buttons. BeforeLoading is polled until the boss data and model are
 * ready. Init then caches the child widgets and hooks their clicks, and Open places the model,
 * fills the labels and hides the fading parts at alpha zero. OpenReal starts the timed sequences,
 * which Update advances every frame: a blinking warning, a fade-in of the info and buttons, a
 * sliding banner effect and a three-stage boss animation. Close destroys the model and clears the
 * flags so the next open loads a new one.
 */
using UnityEngine;
using System;
using AsyncSocketSampleApp;
namespace ObleBex
{
    public class CUIFindWorldBoss : INGUIWin
    {
        /// <summary>
        /// Alpha step applied once per frame, so the blink depth depends on frame rate: at 60 fps a
        /// 0.35 s window is about 21 frames, changing alpha by about 0.21.
        /// </summary>
        private const float alphacount = 0.01f;
        private UISprite MemBossHp;                 //보스 체력 게이지
        private UILabel MemBossHpText;              //보스 체력 수치
        private UILabel MemBubbleText;               //보스 대사 출력 텍스트
        private UIImagesIcon MemBossJobIcon;       //보스 직업 아이콘
        private UILabel MemBossLevel;               //보스레벨
        private UILabel MemBossName;                //보스 명
        private GameObject MemAniObj;               //등장 애니 이미지
        private GameObject MemTimeObj;
        private UILabel MemTimeText;
        private GameObject MemBtnObj;               //등장 UI
        private UIButton MemBtnEnter;               //입장 버튼
        private UIButton MemBtnOk;                  //알겠습니다 버튼
        private Transform MemBossObjcord;           //보스 모델이 붙을 좌표값
        private GameObject MemBossAgainAni;         //다시보기 버튼
        private UITexture MemBG;                    //배경
        private UITexture MemWarring;
        private GameObject MemEffect_Win;           //넘어가는 이펙트
        /// <summary>
        /// Gates update_openbtn; set by OpenReal and cleared once the buttons become clickable.
        /// </summary>
        private bool MemIsStart;
        /// <summary>
        /// Clock for update_openbtn, counted from OpenReal and reset to zero when that sequence
        /// ends.
        /// </summary>
        private float MemTime;
        /// <summary>
        /// Clock for upate_warring's timeline; Open resets it to zero.
        /// </summary>
        private float MemColorTime;
        private float MemColor;
        /// <summary>
        /// Gates update_EffectMove; set when the warning timeline finishes.
        /// </summary>
        private bool MemIsMoveOn;
        private float MemMoveTime;
        /// <summary>
        /// Set by Open and cleared by Close; OpenReal does nothing while it is false.
        /// </summary>
        public bool MemIsOpen;

        /// <summary>
        /// Set once the monster loader reports full progress, so later BeforeLoading calls stop
        /// asking for the model.
        /// </summary>
        private bool MemBossLoadFlag;
        private GameObject MemBossObj;              //보스 모델
        private CMonsterData MemMonData;            //몬스터 데이터
        private eWarringState MemWarringState;
        private Color MemWarringColor = Color.white;

        /// <summary>
        /// Only Play lets upate_warring run its timeline; end is set when the timeline finishes, so
        /// it runs once per Play.
        /// </summary>
        private enum eWarringState
        {
			Wait,
			Play,
			end,
        };

        #region 보스 모델 연출
        private eBossAni MemBossAni;
        private bool MemIsBossAni;
        bool MemSkillAniOn;
        bool MemAppearAniOn;
        bool MemWaitAniOn;

        /// <summary>
        /// Stages of update_bossani in the order they play; Skill02 is the first value and the one
        /// the chain resets to.
        /// </summary>
        private enum eBossAni
        {
            Skill02,
            Appear,
            Wait,
        };
        #endregion
        /// <summary>
        /// Polled until it returns true. Boss data is fetched once per open cycle, because only
        /// Close clears MemMonData. The model is requested on every call until the loader reports
        /// it complete, and the result follows MemBossObj rather than the load flag.
        /// </summary>
        public override bool BeforeLoading()
        {// 비동기 로딩
            if (MemMonData == null)
            {
                int Level = CWorldBossManager.GetInstance.GetBossLevel_create();
				MemMonData = COtherXMLParser.GetInstance.GetMonsterData(Level);
            }
            if (MemBossLoadFlag == false)
            {
                // MonsterLoad is compared to exactly 1.0f, so any lower value leaves the flag
                // false and the next poll asks again.
                if (CLoadCharacterManager.GetInstace.MonsterLoad(MemMonData.MemId) == 1.0f)
                {
                    MemBossObj = CLoadCharacterManager.GetInstace.GetMonster(MemMonData.MemId);
                    MemBossLoadFlag = true;
                }
            }
            
            if (null != MemBossObj)
            {
                return true;
            }
            return false;
        }
        public override void Init()
        {
            base.Init();
            GameObject camera2 = GameObject.Find("Camera_2");

            // All widget paths below are relative to the FindWorldBoss child of the window.
            Transform tr_Warp = MemWin.transform.FindChild("FindWorldBoss");
            MemBG = tr_Warp.FindChild("BackGround/back").GetComponent<UITexture>();
            MemWarring = tr_Warp.FindChild("BackGround/warring").GetComponent<UITexture>();
            // Keeps the authored warning color so later code only changes its alpha.
            MemWarringColor = MemWarring.color;

            #region 보스 HP
            MemBossHp = tr_Warp.FindChild("BossHp/hp").GetComponent<UISprite>();
            MemBossHpText = tr_Warp.FindChild("BossHp/text").GetComponent<UILabel>();
            #endregion

            MemBossJobIcon = tr_Warp.FindChild("Job").GetComponent<UIImagesIcon>();
            MemBossLevel = tr_Warp.FindChild("level").GetComponent<UILabel>();
            MemBossName = tr_Warp.FindChild("name").GetComponent<UILabel>();

            MemAniObj = tr_Warp.FindChild("CharGroup/BossFind").gameObject;
            // GetGameTextData returns a string, since it is assigned to text directly below. Each
            // of the six labels therefore gets one character of entry 2067, in order. The entry
            // must be at least six characters long or the indexer throws.
            MemAniObj.transform.FindChild("name1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2067)[0].ToString();
            MemAniObj.transform.FindChild("name2").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2067)[1].ToString();
            MemAniObj.transform.FindChild("name3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2067)[2].ToString();
            MemAniObj.transform.FindChild("name4").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2067)[3].ToString();
            MemAniObj.transform.FindChild("name5").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2067)[4].ToString();
            MemAniObj.transform.FindChild("name6").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2067)[5].ToString();

            MemTimeObj = tr_Warp.FindChild("CharGroup/BossFind_Time").gameObject;
            MemTimeObj.transform.FindChild("dungeontime").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1934);
            MemTimeText = tr_Warp.FindChild("CharGroup/BossFind_Time/time").GetComponent<UILabel>();

            MemBtnObj = tr_Warp.FindChild("CharGroup/Button").gameObject;
            MemBtnEnter = tr_Warp.FindChild("CharGroup/Button/EnterBtn").GetComponent<UIButton>();
            MemBtnEnter.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1936);
            // Both buttons and the replay object share ClickDelegate, which tells them apart by
            // GameObject name.
            UIEventListener.Get(MemBtnEnter.gameObject).onClick = ClickDelegate;
			MemBtnOk = tr_Warp.FindChild("CharGroup/Button/OkBtn").GetComponent<UIButton>();
			MemBtnOk.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2066);
			UIEventListener.Get(MemBtnOk.gameObject).onClick = ClickDelegate;

            ////보스 좌표값 얻어내기&다시보기
            MemBossObjcord = tr_Warp.FindChild("BossObj");
            MemBossAgainAni = tr_Warp.FindChild("BackGround/ModelRotation").gameObject;
            UIEventListener.Get(MemBossAgainAni).onClick = ClickDelegate;
            // The replay object stays unclickable until the warning timeline ends, when
            // upate_warring turns its collider back on.
            MemBossAgainAni.GetComponent<BoxCollider>().enabled = false;

            MemEffect_Win = tr_Warp.FindChild("CharGroup/hfx-ui-boss-found-out01").gameObject;
        }

        /// <summary>
        /// Needs BeforeLoading to have returned true first, because MemBossObj and MemMonData are
        /// used here without null checks.
        /// </summary>
        public override void Open()
        {
            CNGUIMngr.GetInstance.NotCoercively = false;
            // Registers Close under the window name so the GUI manager can close this window;
            // Close removes the registration.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
            base.Open();

            #region 사운드 BGM 관련
            CSoundPlayerManager.GetInstance.GetSoundManager().ChangeBGMPlay("BGM_0008");
            #endregion
            //보스 셋팅
            MemBossObj.transform.parent = MemBossObjcord.transform;
            // Resets the local transform so the model sits exactly on the anchor at unit scale,
            // whatever transform it had before.
            MemBossObj.transform.localPosition = Vector3.zero;
            MemBossObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            MemBossObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            MemBossObj.AddComponent<AnimationEventKey>();
            MemIsOpen = true;
            // The job code counts from 1 and the icon index from 0, so job code 3 selects icon 2.
            MemBossJobIcon.sellectIconNum = MemMonData.MemJobCode - 1;
            // The level comes from the manager's MemCreateBossLevel, not from the loaded monster
            // data.
            MemBossLevel.text = "Lv." + CWorldBossManager.GetInstance.MemCreateBossLevel.ToString();

            MemBossName.text = MemMonData.MemName;
            MemBossHp.fillAmount = 1.0f;
            // The gauge starts full and the text reads the max HP twice, for example 5000/5000.
            MemBossHpText.text = MemMonData.MemHp.ToString() + "/" + MemMonData.MemHp.ToString();

            // Sets the first countdown value; Update refreshes it every frame.
            MemTimeText.text = PointTimer(CWorldBossManager.GetInstance.MemCurrentServerTime);
            MemAniObj.gameObject.SetActive(false);
            MemEffect_Win.gameObject.SetActive(false);
            // The warning starts fully opaque with its timeline at zero, ready for upate_warring.
            MemWarring.gameObject.SetActive(true);
            MemWarringColor.a = 1.0f;
            MemWarring.color = MemWarringColor;
            MemColorTime = 0.0f;
            
            // Colliders stay off while the buttons are invisible; update_openbtn turns them on
            // after the fade-in.
            MemBtnObj.transform.FindChild("EnterBtn").GetComponent<BoxCollider>().enabled = false;
			MemBtnObj.transform.FindChild("OkBtn").GetComponent<BoxCollider>().enabled = false;
            // Every element that update_openbtn fades in starts at alpha 0 here.
            MemColor = 0.0f;
            ChangeColor(0.0f, MemBtnObj.transform.FindChild("EnterBtn").GetComponent<UIButton>());
            ChangeColor(0.0f, MemBtnObj.transform.FindChild("EnterBtn/Label").GetComponent<UILabel>());

			ChangeColor(0.0f, MemBtnObj.transform.FindChild("OkBtn").GetComponent<UIButton>());
			ChangeColor(0.0f, MemBtnObj.transform.FindChild("OkBtn/Label").GetComponent<UILabel>());

            ChangeColor(0.0f, MemTimeObj.transform.FindChild("dungeontime").GetComponent<UILabel>());
            ChangeColor(0.0f, MemTimeObj.transform.FindChild("time").GetComponent<UILabel>());

            ChangeColor(0.0f, MemBossJobIcon.transform.FindChild("img").GetComponent<UISprite>());
            ChangeColor(0.0f, MemBossLevel);
            ChangeColor(0.0f, MemBossName);
			ChangeColor(0.0f, MemWin.transform.FindChild("FindWorldBoss/BossHp").GetComponent<UISprite>());
            OpenReal();
        }

        /// <summary>
        /// Starts the warning, button fade-in and boss animation only while the window is open and
        /// the manager's MemWorldFade is true. Otherwise the hidden widgets stay hidden until this
        /// is called again with the flag set. It also clears the manager's bosscreate flag.
        /// </summary>
        public void OpenReal()
        {
            if (MemIsOpen == true)
            {
                if(CWorldBossManager.GetInstance.MemWorldFade == true)
                {
                    MemIsBossAni = true;
                    MemWarringState = eWarringState.Play;
                    MemIsStart = true;                    
                    CWorldBossManager.GetInstance.bosscreate = false;
                }
            }
        }

        private void ClickDelegate(GameObject obj_, System.Object data_)
        {
            // The two name checks are independent; an object matching neither name is ignored.
            if (obj_.name == "EnterBtn")
            {
                (CNGUIMngr.GetInstance.MemGUIList["WorldBossWin"] as CUIWorldBoss).MemData = true;
                CNGUIMngr.GetInstance.OpenSmallLoad();
                FrmClient.GetInstance.OnWorldBossList();
            }
            if (obj_.name == "OkBtn")
            {
                #region 사운드 BGM 관련
                // Switches back to BGM_0001 before closing this popup.
                CSoundPlayerManager.GetInstance.GetSoundManager().ChangeBGMPlay("BGM_0001");
                #endregion

				CNGUIMngr.GetInstance.CloseGUI("FindWorldBossWin");
                // After closing, a town frame reopens its world map.
                if (CFrameManager.GetInstance.CurrentFrame is CFrameTown)
                {
                    CFrameTown TF = CFrameManager.GetInstance.CurrentFrame as CFrameTown;
                    if (TF != null)
                    {
                        TF.ReturnOpenWorldMap();
                    }
                }
            }
        }

        /// <summary>
        /// Resets everything Open and BeforeLoading set up. The model is destroyed and the data
        /// cleared so the next BeforeLoading fetches both again. MemWorldFade is cleared so
        /// OpenReal starts nothing until the manager sets it again.
        /// </summary>
        public override void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            UnityEngine.Object.Destroy(MemBossObj);
            MemBossObj = null;
            MemBossLoadFlag = false;
            MemMonData = null;

            MemIsStart = false;
            MemIsOpen = false;
            CWorldBossManager.GetInstance.MemWorldFade = false;

            #region 보스 연출 관련
            // Clears the animation chain flags so a later open starts the boss sequence fresh.
            MemIsBossAni = false;
            MemSkillAniOn = false;
            MemAppearAniOn = false;
            MemWaitAniOn = false;
            #endregion
            base.Close();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Each sequence below returns at once when its own flag is off, so calling all of them
        /// every frame is harmless.
        /// </summary>
        public override void Update()
        {
            upate_warring();
            update_openbtn();
            update_EffectMove();
            update_bossani();
			// MemTimeText is only assigned in Init, hence the null check.
			if (null != MemTimeText)
			{				
				MemTimeText.text = PointTimer(CWorldBossManager.GetInstance.MemCurrentServerTime);
			}
		}

        /// <summary>
        /// 외침 조절
        /// </summary>
        private void upate_warring()
        {
            if (MemWarringState != eWarringState.Play)
            {
                return;
            }
            // The timeline waits 0.35 s and then alternates fade-out and fade-in windows of 0.35 s
            // each until 3.15 s. That makes four dips of about 0.21 alpha at 60 fps, clamped to
            // the 0 to 1 range.
            if (MemColorTime < 0.35f)
            {
                MemColorTime += Time.deltaTime;
                return;
            }
            if (MemColorTime < 0.7f )
            {
                MemColorTime += Time.deltaTime;
                MemWarringColor.a -= alphacount;
                if (MemWarringColor.a <= 0.0f)
                {
                    MemWarringColor.a = 0.0f;
                }
                MemWarring.color = MemWarringColor;
                return;
            }
            if (MemColorTime < 1.05f)
            {
                MemColorTime += Time.deltaTime;
                MemWarringColor.a += alphacount;
                if (1.0f <= MemWarringColor.a)
                {
                    MemWarringColor.a = 1.0f;
                }
                MemWarring.color = MemWarringColor;
                return;
            }
            if (MemColorTime < 1.4f)
            {
                MemColorTime += Time.deltaTime;
                MemWarringColor.a -= alphacount;
                if (MemWarringColor.a <= 0.0f)
                {
                    MemWarringColor.a = 0.0f;
                }
                MemWarring.color = MemWarringColor;
                return;
            }
            if (MemColorTime < 1.75f)
            {
                MemColorTime += Time.deltaTime;
                MemWarringColor.a += alphacount;
                if (1.0f <= MemWarringColor.a)
                {
                    MemWarringColor.a = 1.0f;
                }
                MemWarring.color = MemWarringColor;
                return;
            }
            if (MemColorTime < 2.1f)
            {
                MemColorTime += Time.deltaTime;
                MemWarringColor.a -= alphacount;
                if (MemWarringColor.a <= 0.0f)
                {
                    MemWarringColor.a = 0.0f;
                }
                MemWarring.color = MemWarringColor;
                return;
            }
            if (MemColorTime < 2.45f)
            {
                MemColorTime += Time.deltaTime;
                MemWarringColor.a += alphacount;
                if (1.0f <= MemWarringColor.a)
                {
                    MemWarringColor.a = 1.0f;
                }
                MemWarring.color = MemWarringColor;
                return;
            }
            if (MemColorTime < 2.8f)
            {
                MemColorTime += Time.deltaTime;
                MemWarringColor.a -= alphacount;
                if (MemWarringColor.a <= 0.0f)
                {
                    MemWarringColor.a = 0.0f;
                }
                MemWarring.color = MemWarringColor;
                return;
            }
            if (MemColorTime < 3.15f)
            {
                MemColorTime += Time.deltaTime;
                MemWarringColor.a += alphacount;
                if (1.0f <= MemWarringColor.a)
                {
                    MemWarringColor.a = 1.0f;
                }
                MemWarring.color = MemWarringColor;
                return;
            }
            // Runs once, because the state leaves Play. It hides the warning, enables the replay
            // collider, and starts the banner animation and effect from X = 0, handing over to
            // update_EffectMove.
            if (3.5f < MemColorTime)
            {
                MemWarringState = eWarringState.end;
                MemWarring.gameObject.SetActive(false);
                MemBossAgainAni.GetComponent<BoxCollider>().enabled = true;

                MemAniObj.SetActive(true);
                MemAniObj.GetComponent<Animator>().Play("BossFind_0");
                MemEffect_Win.gameObject.SetActive(true);
                MemEffect_Win.transform.FindChild("boss_found_01").GetComponent<Animation>().Play();
                MemAniObj.transform.localPosition = new Vector3(0.0f, MemAniObj.transform.localPosition.y, MemAniObj.transform.localPosition.z);
                MemEffect_Win.transform.localPosition = new Vector3(0.0f, MemEffect_Win.transform.localPosition.y, MemEffect_Win.transform.localPosition.z);
                MemMoveTime = 0.0f;
                MemIsMoveOn = true;
            }
            else
            {
                MemColorTime += Time.deltaTime;
                // Between 3.15 s and 3.5 s the warning fades three times faster, 0.03 per frame,
                // toward full transparency.
                MemWarringColor.a -= 0.03f;
                if (MemWarringColor.a <= 0.0f)
                {
                    MemWarringColor.a = 0.0f;
                }
                MemWarring.color = MemWarringColor;
            }
        }

        /// <summary>
        /// 버튼쪽 부분 체크
        /// </summary>
        private void update_openbtn()
        {
            if (MemIsStart)
            {
                // Waits 4 s from OpenReal, which is after the 3.5 s warning timeline has finished.
                if (MemTime < 4.0f)
                {
                    MemTime += Time.deltaTime;
                    return;
                }
                if (MemTime < 5.0f)
                {
                    // Alpha grows linearly from 4.0 s. For example, 4.25 s gives 0.5, and it
                    // reaches 1.0 at 4.5 s and keeps rising until the 5.0 s cutoff.
                    MemColor = 0.0f + 1.0f * (MemTime - 4.0f) / 0.5f;
                    ChangeColor(MemColor, MemBtnObj.transform.FindChild("EnterBtn").GetComponent<UIButton>());
                    ChangeColor(MemColor, MemBtnObj.transform.FindChild("EnterBtn/Label").GetComponent<UILabel>());

					ChangeColor(MemColor, MemBtnObj.transform.FindChild("OkBtn").GetComponent<UIButton>());
					ChangeColor(MemColor, MemBtnObj.transform.FindChild("OkBtn/Label").GetComponent<UILabel>());

                    ChangeColor(MemColor, MemTimeObj.transform.FindChild("dungeontime").GetComponent<UILabel>());
                    ChangeColor(MemColor, MemTimeObj.transform.FindChild("time").GetComponent<UILabel>());

                    ChangeColor(MemColor, MemBossJobIcon.transform.FindChild("img").GetComponent<UISprite>());
                    ChangeColor(MemColor, MemBossLevel);
                    ChangeColor(MemColor, MemBossName);
					ChangeColor(MemColor, MemWin.transform.FindChild("FindWorldBoss/BossHp").GetComponent<UISprite>());
                    MemTime += Time.deltaTime;
                    return;
                }
                // After 5 s the buttons become clickable, and the flag and clock reset so this
                // runs once per start.
                MemBtnObj.transform.FindChild("EnterBtn").GetComponent<BoxCollider>().enabled = true;
				MemBtnObj.transform.FindChild("OkBtn").GetComponent<BoxCollider>().enabled = true;
                MemTime = 0.0f;
                MemIsStart = false;
            }
        }

        private void update_EffectMove()
        {
            if (MemIsMoveOn == false)
            {
                return;
            }
            // Holds the banner in place for 2 s after the warning ends.
            if (MemMoveTime < 2.0f)
            {
                MemMoveTime += Time.deltaTime;
                return;
                
            }
            if (MemMoveTime < 3.0f)
            {
                MemMoveTime += Time.deltaTime;
                // Slides right at 5000 units per second. For example, 2.1 s gives 500, and from
                // 2.2 s it is clamped at 1000 and held until 3.0 s.
                float PosX = 0.0f + 1000 * (MemMoveTime - 2.0f) / 0.2f;
                if (1000.0f < PosX)
                {
                    PosX = 1000.0f;
                }
                MemAniObj.transform.localPosition = new Vector3(PosX, MemAniObj.transform.localPosition.y, MemAniObj.transform.localPosition.z);
                MemEffect_Win.transform.localPosition = new Vector3(PosX, MemEffect_Win.transform.localPosition.y, MemEffect_Win.transform.localPosition.z);
                return;
            }
            {
                // Reached once the clock passes 3 s; hides the banner and effect and stops the
                // sequence.
                MemAniObj.gameObject.SetActive(false);
                MemEffect_Win.gameObject.SetActive(false);
                MemIsMoveOn = false;
            }
        }

        /// <summary>
        /// Plays the boss's Skill02, Appear and Wait clips in turn. The three stage checks are
        /// separate ifs, so a stage that finishes starts the next one in the same frame. The Wait
        /// stage resets the chain one frame after its crossfade begins.
        /// </summary>
        private void update_bossani()
        {
            if (MemIsBossAni == false)
            {
                return;
            }
            if (MemBossAni == eBossAni.Skill02)
            {
                if (MemSkillAniOn == false)
                {
                    //skill02 점프음
                    #region 몬스터 효과음
                    string pSound = CWorldBossManager.GetInstance.GetBossSound(CWorldBossManager.GetInstance.MemCreateBossBossTyep, 1);
                    // Plays the first boss sound only when it is non-empty and effect sounds are
                    // enabled in settings.
                    if (string.Empty != pSound)
                    {
                        if (CSettingManager.GetInstance.MemEfcSoundState == true)
                        {
                            CObjectManager.GetInstance.SoundManagerType().OneShotPlay(pSound);
                        }
                    }
                    #endregion
                    // The clip arrays are indexed by boss type minus one, so type 2 uses element
                    // 1.
                    if (CWorldBossManager.GetInstance.MemBossAniFirst.Length > CWorldBossManager.GetInstance.MemCreateBossBossTyep - 1)
                    {
                        MemBossObj.animation.CrossFade(CWorldBossManager.GetInstance.MemBossAniFirst[CWorldBossManager.GetInstance.MemCreateBossBossTyep - 1], 0.3f);
                    }
                    MemSkillAniOn = true;
                }
                else
                {
                    // The stage advances once no clip named Skill02 is playing, whatever name the
                    // crossfaded clip has.
                    if (MemBossObj.animation.IsPlaying("Skill02") == false)
                    {
                        MemBossAni = eBossAni.Appear;
                    }
                }
            }
            if (MemBossAni == eBossAni.Appear)
            {
                if (MemAppearAniOn == false)
                {
                    //appear안개소리
                    #region 몬스터 효과음
                    string pSound = CWorldBossManager.GetInstance.GetBossSound(CWorldBossManager.GetInstance.MemCreateBossBossTyep, 2);
                    if (string.Empty != pSound)
                    {
                        if (CSettingManager.GetInstance.MemEfcSoundState == true)
                        {
                            CObjectManager.GetInstance.SoundManagerType().OneShotPlay(pSound);
                        }
                    }
                    #endregion
                    MemBossObj.animation.CrossFade(CWorldBossManager.GetInstance.MemBossAniSecond[CWorldBossManager.GetInstance.MemCreateBossBossTyep - 1], 0.3f);
                    MemAppearAniOn = true;
                }
                else
                {
                    // Likewise waits on a clip literally named Appear before moving to Wait.
                    if (MemBossObj.animation.IsPlaying("Appear") == false)
                    {
                        MemBossAni = eBossAni.Wait;
                    }
                }
            }
            if (MemBossAni == eBossAni.Wait)
            {
                if (MemWaitAniOn == false)
                {
                    MemBossObj.animation.CrossFade(CWorldBossManager.GetInstance.MemBossAniLast[CWorldBossManager.GetInstance.MemCreateBossBossTyep - 1], 0.3f);
					MemWaitAniOn = true;
                }
                else
                {
					// Resets every stage flag and returns to Skill02 so another OpenReal can
					// replay the whole chain.
					MemIsBossAni = false;					
					MemSkillAniOn = false;
					MemAppearAniOn = false;
					MemWaitAniOn = false;
					MemBossAni = eBossAni.Skill02;
                }
            }
        }        

        /// <summary>
        /// Keeps the button's default tint and replaces only its alpha.
        /// </summary>
        private void ChangeColor(float alpha_, UIButton obj_)
        {
            obj_.defaultColor = new Color(obj_.defaultColor.r, obj_.defaultColor.g, obj_.defaultColor.b, alpha_);
        }
        private void ChangeColor(float alpha_, UISprite obj_)
        {
            obj_.color = new Color(obj_.color.r, obj_.color.g, obj_.color.b, alpha_);
        }
        /// <summary>
        /// Also fades the label's effect color so an outline or shadow fades together with the
        /// text.
        /// </summary>
        private void ChangeColor(float alpha_, UILabel obj_)
        {
            obj_.color = new Color(obj_.color.r, obj_.color.g, obj_.color.b, alpha_);
            obj_.effectColor = new Color(obj_.effectColor.r, obj_.effectColor.g, obj_.effectColor.b, alpha_);
        }

		public string PointTimer(long time_)
		{
			// Remaining time in ticks of 100 ns: the target time minus local now, plus the
			// player's MemCompTick value.
			long tick = time_ - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
			TimeSpan time = TimeSpan.FromTicks(tick);

			// A remaining time of zero or less shows text 1537 instead of a countdown.
			if(time.TotalSeconds <= 0)
			{ return COtherGameTextXml.GetInstance.GetGameTextData(1537);}

			// Hours are total hours, so they are not capped at 23. For example, 1 day 2 h 3 min 4
			// s shows 26, text 1736, 3, text 1746, 4, text 1773.
			int hour = (int)time.TotalHours;
			int min = time.Minutes;
			int sec = time.Seconds;

			return hour + COtherGameTextXml.GetInstance.GetGameTextData(1736) + min + COtherGameTextXml.GetInstance.GetGameTextData(1746) + sec + COtherGameTextXml.GetInstance.GetGameTextData(1773);
		}
    }
}
