/*
 * Drives the loading screen shown between zones. It fills the loading window with random info and
 * a tip, waits in the START state for the world-enter acknowledgement, then queues a zone-specific
 * chain of steps on MemFucActionList. Each step is a bool method that returns false while its work
 * is unfinished and true once done, and most steps move MemProgBar to a fixed share of the bar.
 * Steps hand data to each other through shared fields: a collect step fills MemCodeInfo (or
 * MemLoadData, or the friend arrays), and a matching "On" step loads one entry per completion,
 * then empties the array and resets the index. Each chain ends with a fade-out, a wait on the
 * fade, and an end step that switches CFrameManager to the frame for the loaded zone and closes
 * the loading window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AsyncSocketSampleApp;
using ServerModule;
using ServerNet.Protocol.Tcp;
using UnityEngine;

namespace ObleBex
{
    /// <summary>
    /// Initialize must run before Update, because Update reads MemTipText and MemProgBar, which
    /// only Initialize assigns.
    /// </summary>
    public class CFrameLoad : CFrameBase
    {
        /// <summary>
        /// Load kind chosen by whoever opens the frame; the second constructor stores it in
        /// MemKind, while the chain that actually runs is picked from the map's zone type in
        /// NetRecivePacket.
        /// </summary>
        public enum eLOAD_KIND
        {
            DEFAULT = 0,
            TOWN,
            DUNGEON,
            WORLDBOSS,
            RANKBATTLE,
        }

        /// <summary>
        /// NONE until Initialize, START while waiting for the server's acknowledgements, ING once a
        /// load chain is queued; NetRecivePacket handles packets only in START, so a second
        /// world-enter ack cannot queue a second chain.
        /// </summary>
        private enum LOAD_STATE
        {
            NONE = 0,
            START,
            ING,
        }

        /// <summary>
        /// Index into MemTipList picked once in Initialize and reused by Update, so the tip text
        /// stays fixed while the percentage in front of it changes.
        /// </summary>
        private int randomvalue = 0;

        /// <summary>
        /// Tip texts fetched from the game text table when the frame is constructed; there are 49
        /// entries, and an id that appears twice makes that text twice as likely to be picked.
        /// </summary>
        private List<string> MemTipList = new List<string>
        {
            COtherGameTextXml.GetInstance.GetGameTextData(842),
            COtherGameTextXml.GetInstance.GetGameTextData(720),
            COtherGameTextXml.GetInstance.GetGameTextData(821),
            COtherGameTextXml.GetInstance.GetGameTextData(877),
            COtherGameTextXml.GetInstance.GetGameTextData(844),
            COtherGameTextXml.GetInstance.GetGameTextData(850),
            COtherGameTextXml.GetInstance.GetGameTextData(712),
            COtherGameTextXml.GetInstance.GetGameTextData(721),
            COtherGameTextXml.GetInstance.GetGameTextData(769),
            COtherGameTextXml.GetInstance.GetGameTextData(841),
            COtherGameTextXml.GetInstance.GetGameTextData(939),
            COtherGameTextXml.GetInstance.GetGameTextData(925),
            COtherGameTextXml.GetInstance.GetGameTextData(881),
            COtherGameTextXml.GetInstance.GetGameTextData(861),
            COtherGameTextXml.GetInstance.GetGameTextData(713),
            COtherGameTextXml.GetInstance.GetGameTextData(862),
            COtherGameTextXml.GetInstance.GetGameTextData(764),
            COtherGameTextXml.GetInstance.GetGameTextData(847),
            COtherGameTextXml.GetInstance.GetGameTextData(902),
            COtherGameTextXml.GetInstance.GetGameTextData(911),
            COtherGameTextXml.GetInstance.GetGameTextData(937),
            COtherGameTextXml.GetInstance.GetGameTextData(879),
            COtherGameTextXml.GetInstance.GetGameTextData(860),
            COtherGameTextXml.GetInstance.GetGameTextData(873),
            COtherGameTextXml.GetInstance.GetGameTextData(928),
            COtherGameTextXml.GetInstance.GetGameTextData(739),
            COtherGameTextXml.GetInstance.GetGameTextData(909),
            COtherGameTextXml.GetInstance.GetGameTextData(849),
            COtherGameTextXml.GetInstance.GetGameTextData(823),
            COtherGameTextXml.GetInstance.GetGameTextData(864),
            COtherGameTextXml.GetInstance.GetGameTextData(900),
            COtherGameTextXml.GetInstance.GetGameTextData(885),
            COtherGameTextXml.GetInstance.GetGameTextData(805),
            COtherGameTextXml.GetInstance.GetGameTextData(793),
            COtherGameTextXml.GetInstance.GetGameTextData(870),
            COtherGameTextXml.GetInstance.GetGameTextData(831),
            COtherGameTextXml.GetInstance.GetGameTextData(810),
            COtherGameTextXml.GetInstance.GetGameTextData(792),
            COtherGameTextXml.GetInstance.GetGameTextData(872),
            COtherGameTextXml.GetInstance.GetGameTextData(858),
            COtherGameTextXml.GetInstance.GetGameTextData(743),
            COtherGameTextXml.GetInstance.GetGameTextData(803),
            COtherGameTextXml.GetInstance.GetGameTextData(772),
            COtherGameTextXml.GetInstance.GetGameTextData(796),
            COtherGameTextXml.GetInstance.GetGameTextData(915),
            COtherGameTextXml.GetInstance.GetGameTextData(894),
            COtherGameTextXml.GetInstance.GetGameTextData(857),
            COtherGameTextXml.GetInstance.GetGameTextData(712),
            COtherGameTextXml.GetInstance.GetGameTextData(817),
        };

        /// <summary>
        /// Zone to load; null until a world-enter ack supplies one, and LoadNormalZoneOne and the
        /// end steps cannot finish while it is null. The world boss, rank battle and prologue paths
        /// replace the server's value with fixed codes.
        /// </summary>
        private uint? MemLoadedZoneCode;

        private LOAD_STATE MemState = LOAD_STATE.NONE;
        private eLOAD_KIND MemKind = eLOAD_KIND.DEFAULT;

        /// <summary>
        /// Next town character code for CharacterLoad; it starts at 1 and the step finishes when it
        /// reaches 5, after four loads.
        /// </summary>
        private int MemCharacterCode = 1;
        /// <summary>
        /// NPCs fetched by NpcLoad and walked one by one by NpcLoadOn through MemNpcIndex.
        /// </summary>
        private List<IMapObject> MemNpcDB = new List<IMapObject>();

        /// <summary>
        /// Model names resolved from equipment and passed to UserCharacterLoad;
        /// TutorialMyCharacterLoad, MyCharacterLoad and EnemyCharacterLoad all share them, so a
        /// name left by one step is seen by the next unless that step resets it.
        /// </summary>
        private string MemArmorName = string.Empty;
        private string MemWeaponName = string.Empty;

        private UILabel MemTipText;
        private UITexture MemLodingImg;
        private GameObject MemLoadPanel;
        /// <summary>
        /// UI root kept alive across scene loads by Initialize and destroyed by LoadNormalZoneEnd.
        /// </summary>
        private GameObject MemUIroot;
        /// <summary>
        /// Set by the dungeon, world boss and rank battle chains; LoadNormalZoneEnd clears it when
        /// the loaded zone is a town.
        /// </summary>
        private bool MemClearFlag;
        /// <summary>
        /// Bar found by its object name in Initialize; every step writes its progress here, and
        /// Update turns the value into a percentage.
        /// </summary>
        private UISlider MemProgBar;

        /// <summary>
        /// Set by MemoryCheck when the reported memory is under its limit; MemoryLack returns false
        /// for as long as it is set.
        /// </summary>
        private bool MemoryCeck = false;

        /// <summary>
        /// Keeps LoadPathMemory from opening its retry popup more than once, until ReStartLoad
        /// clears it.
        /// </summary>
        private bool MemReStart = false;

        private GameObject TestMemory = null;

        /// <summary>
        /// Two-phase state shared by BattleFriendDataLoad and BattleSoldierRentalDataLoad: false
        /// means the next call builds MemLoadData, and true means it loads the entry at
        /// MemLoadCount. Because the two steps share this state, one must finish before the other
        /// starts.
        /// </summary>
        private bool MemLoadStartFlag;
        private int MemLoadCount;
        private List<LoadData> MemLoadData = new List<LoadData>();
        private int MemNpcIndex;

        /// <summary>
        /// Index 0 to 3 into TutorialMyCharacterLoad's item table; the character code loaded is
        /// this value plus one.
        /// </summary>
        private int MemTutorialCharCnt = 0;

        /// <summary>
        /// Ids queued by a collect step and consumed by its matching On step through
        /// MemCodeInfoIndex. The array starts null, grows one slot at a time through Array.Resize,
        /// and is resized to length 0 once an On step finishes, so collect and On steps must
        /// alternate.
        /// </summary>
        private int[] MemCodeInfo;
        private int MemCodeInfoIndex;
        /// <summary>
        /// Write position used by AnotherCharacterLoad and EnemyMercenaryLoad when appending to
        /// MemCodeInfo; only EnemyCharacterLoad resets it to 0.
        /// </summary>
        private int MemAnotherCount;

        /// <summary>
        /// Two-slot job, armor and weapon tables filled by FriendEquipLoad; MemFriendEquipCount
        /// counts the filled slots and MemFriendLoadCount counts how many FriendEquipLoadOn has
        /// loaded, so at most two friends fit.
        /// </summary>
        private int[] MemFriendJob = new int[2];
        private string[] MemFriendArmor = new string[2];
        private string[] MemFriendWeapon = new string[2];
        private int MemFriendEquipCount;
        private int MemFriendLoadCount;

        private bool MemStartOpen = false;

        /// <summary>
        /// One model to load: a name, a material number and a type string, passed to
        /// CLoaderAnotherCharacter.LoadData; both callers in this class pass type "dg".
        /// </summary>
        private struct LoadData
        {
            public string monname;
            public int matnum;
            public string type;

            public LoadData(string name_, int matnum_, string type_)
            {
                monname = name_;
                matnum = matnum_;
                type = type_;
            }

            /// <summary>
            /// Same assignments as the constructor, for a value created with the default
            /// constructor.
            /// </summary>
            public void Set(string name_, int matnum_, string type_)
            {
                monname = name_;
                matnum = matnum_;
                type = type_;
            }
        }

        /// <summary>
        /// Uses the default kind; MemLoadedZoneCode starts null, so no zone loads before the server
        /// names one.
        /// </summary>
        public CFrameLoad()
        {
            MemName = "Frame_Load";
            MemLoadedZoneCode = null;
            MemState = LOAD_STATE.NONE;
            MemKind = eLOAD_KIND.DEFAULT;
        }

        /// <summary>
        /// Same as the default constructor, but records the given kind.
        /// </summary>
        public CFrameLoad(eLOAD_KIND kind_)
        {
            MemName = "Frame_Load";
            MemLoadedZoneCode = null;
            MemState = LOAD_STATE.NONE;
            MemKind = kind_;
        }

        public override bool PrevLoading()
        {
            return true;
        }

        /// <summary>
        /// Prepares the loading screen and the first queued step: the fade-in starts here,
        /// FadeStart is queued to wait on it, and the state moves to START so NetRecivePacket
        /// begins accepting the acknowledgements.
        /// </summary>
        public override void Initialize()
        {
            CGameCameraManager.GetInstance.MemCurrentCamera.enabled = true;

            CFadeInOutManager.GetInstance.FadeIn();

            MemFucActionList.AddNewFunList(FadeStart);

            MemState = LOAD_STATE.START;

            base.Initialize();

            CNGUIMngr.GetInstance.InitGUILoading();

            // Marked DontDestroyOnLoad so the loading window survives scene changes during the
            // load; LoadNormalZoneEnd destroys it.
            MemUIroot = GameObject.Find("UI Root");
            GameObject.DontDestroyOnLoad(MemUIroot);

            CNpcSignManager.GetInstance.ClearALL();

            GameObject.Find("SoundManager").GetComponent<Soundmanager>().Stop("BGM_0005");
            GameObject.Find("SoundManager").GetComponent<Soundmanager>().Stop("BGM_0004");

            var loadWin = CNGUIMngr.GetInstance.MemGUIList["GUI_LoadWin"];

            MemLoadPanel = loadWin.MemWin.transform.FindChild("GUI_Load").gameObject;

            // Unity's int Random.Range excludes the maximum, so this picks loading info 0 to 10.
            var indexValue = UnityEngine.Random.Range(0, 11);

            var loadingInfo = COtherGameTextXml.GetInstance.GetLoadingInfoTextData(indexValue);

            loadWin.MemWin.transform.FindChild("GUI_Load/Name").GetComponent<UILabel>().text = loadingInfo.MemName;
            loadWin.MemWin.transform.FindChild("GUI_Load/Text").GetComponent<UILabel>().text = loadingInfo.MemText;

            loadWin.MemWin.transform.FindChild("GUI_Load/Job").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(28);
            loadWin.MemWin.transform.FindChild("GUI_Load/Job/Value").GetComponent<UILabel>().text = loadingInfo.MemJob;

            loadWin.MemWin.transform.FindChild("GUI_Load/Hp").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(29);
            loadWin.MemWin.transform.FindChild("GUI_Load/Hp/Value").GetComponent<UILabel>().text = loadingInfo.MemHp;

            loadWin.MemWin.transform.FindChild("GUI_Load/Attack").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(30);
            loadWin.MemWin.transform.FindChild("GUI_Load/Attack/Value").GetComponent<UILabel>().text = loadingInfo.MemAttack;

            loadWin.MemWin.transform.FindChild("GUI_Load/Defance").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(31);
            loadWin.MemWin.transform.FindChild("GUI_Load/Defance/Value").GetComponent<UILabel>().text = loadingInfo.MemDefance;

            loadWin.MemWin.transform.FindChild("GUI_Load/AttSpeed").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(32);
            loadWin.MemWin.transform.FindChild("GUI_Load/AttSpeed/Value").GetComponent<UILabel>().text = loadingInfo.MemAttSpeed;

            loadWin.MemWin.transform.FindChild("GUI_Load/Attribute").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(33);
            loadWin.MemWin.transform.FindChild("GUI_Load/Attribute/Value").GetComponent<UILabel>().text = loadingInfo.MemAttribute;

            var img = loadWin.MemWin.transform.FindChild("GUI_Load/Backimg2").gameObject;
            MemLodingImg = img.GetComponent<UITexture>();
            // Resources.Load combined with "as Texture" gives null when the asset is missing or is
            // not a texture.
            MemLodingImg.mainTexture = Resources.Load("Texture/LodingScene/" + loadingInfo.MemImgName) as Texture;

            var txt = loadWin.MemWin.transform.FindChild("GUI_Load/TipText").gameObject;
            // With 49 tips this picks 0 to 47, because the int overload excludes the maximum; the
            // check below keeps the index inside the list.
            randomvalue = UnityEngine.Random.Range(0, MemTipList.Count - 1);

            MemTipText = txt.GetComponent<UILabel>();

            if (MemTipList.Count <= randomvalue)
            {
                randomvalue = MemTipList.Count - 1;
            }

            MemTipText.text = "Tip! " + MemTipList[randomvalue];

            MemLoadPanel.SetActive(true);

            txt = GameObject.Find("Progress Bar");
            MemProgBar = txt.GetComponent<UISlider>();
            MemProgBar.value = 0.0f;

            loadWin.Open();

            // Set while the frame waits for the server; NetRecivePacket clears it only after
            // queuing a non-tutorial chain.
            FrmClient.GetInstance.MemBreakMessage = true;

            CGUIPopUp ppGUI = new CGUIPopUp();
            CNGUIMngr.GetInstance.SetUIClass("PopupWin", ppGUI, 0, UIAnchor.Side.Center);
        }

        /// <summary>
        /// Advances the fade through CFadeInOutManager.Update and returns that result, so the step
        /// finishes when the call returns true; it follows both the fade-in from Initialize and
        /// each LoadFadeOut.
        /// </summary>
        private bool FadeStart()
        {
            bool result = CFadeInOutManager.GetInstance.Update();

            if (result == true)
                return result;

            return result;
        }

        /// <summary>
        /// Runs the base update first. Only on Windows players and the editor does the tip line
        /// show the bar as a percentage; for example, a bar at 0.985 shows "98%" because the cast
        /// truncates. Other platforms keep the "Tip! " text set in Initialize.
        /// </summary>
        public override void Update()
        {
            base.Update();


            if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                MemTipText.text = (int)(MemProgBar.value * 100) + "% - " + MemTipList[randomvalue];
            }
        }

        // 월드보스 스킬 데이터 로드
        private bool ProgressWorldBossSkillData()
        {
            // Empties EffectManager's asset DB, then returns whatever the world boss effect load
            // returns; unlike the other skill-data steps, it leaves the bar unchanged.
            CBaseSingleTon<EffectManager>.GetInstance.MemAssetbundle.MemAssetDB.Clear();
            return CBaseSingleTon<EffectManager>.GetInstance.EfxWorldBossDataLoad();
        }

        // 배틀랭킹 스킬 데이터 로드
        private bool ProgressBattleRankSkillData()
        {
            // Same as ProgressBattleSkillData but with the rank battle effect set; on success the
            // bar jumps to 0.85.
            CBaseSingleTon<EffectManager>.GetInstance.MemAssetbundle.MemAssetDB.Clear();
            bool result = CBaseSingleTon<EffectManager>.GetInstance.EfxRankBattleDataLoad();
            if (result == true)
            {
                MemProgBar.value = 0.85f;
            }
            return result;
        }

        private bool ProgressBattleSkillData()
        {
            // Empties the effect asset DB before loading the standard battle effect data; on
            // success the bar jumps to 0.85, the start of ProgressBattleSkillAsset's range.
            CBaseSingleTon<EffectManager>.GetInstance.MemAssetbundle.MemAssetDB.Clear();
            bool result = CBaseSingleTon<EffectManager>.GetInstance.EfxDataLoad();
            if (result == true)
            {
                MemProgBar.value = 0.85f;
            }
            return result;
        }

        private bool ProgressBattleSkillAsset()
        {
            // Maps asset progress 0 to 1 onto 0.85 to 0.90; for example, 0.6 gives 0.88. At 1.0 it
            // returns true and leaves the bar where the last partial call put it.
            var efxAssetLoadResult = CBaseSingleTon<EffectManager>.GetInstance.EfxAssetLoad();
            if (1.0f > efxAssetLoadResult)
            {
                MemProgBar.value = efxAssetLoadResult * 0.05f + 0.85f;
                return false;
            }
            else
            {
                return true;
            }
        }

        private bool LoadFadeOut()
        {
            // Starts the fade-out and finishes at once; the FadeStart queued after it waits for
            // the fade to end.
            CFadeInOutManager.GetInstance.FadeOut();
            return true;
        }

        private bool CheckLoadingCharacter()
        {
            // Clears the character manager before a zone load. When players are listed, it empties
            // the player, id, delete and equip-change lists and the town model count, then returns
            // false. Once the list is empty, the next call runs CharacterRelease and returns true,
            // so a populated list takes two calls. DungeonMoveFlag is set on every call.
            CLoadAssetBundle.GetInstance.DungeonMoveFlag = true;

            if (0 < CLoadCharacterManager.GetInstace.MemPlayerList.Count)
            {
                CLoadCharacterManager.GetInstace.MemPlayerList.Clear();
                CLoadCharacterManager.GetInstace.MemPlayerID.Clear();
                CLoadCharacterManager.GetInstace.MemDeleteList.Clear();
                CLoadCharacterManager.GetInstace.MemEquipChangeList.Clear();
                AllObjectManager.GetInstance.SetTownModelCount(0);
            }
            else if (CLoadCharacterManager.GetInstace.MemPlayerList.Count == 0)
            {
                CLoadCharacterManager.GetInstace.CharacterRelease();
                return true;
            }

            return false;
        }

        public override bool NetRecivePacket(CNewMassage message_)
        {
            // Handles login and world-enter acks only while in START. After the world-enter ack
            // moves the state to ING, every later packet returns false here without reaching the
            // base class.
            if (MemState != LOAD_STATE.START)
                return false;

            var packet = message_.MemPacket;
            switch (packet)
            {
                case PACKET.X2G_AC_LOGIN_ACK:
                    {
                        var recvPacket = message_.GetData<X2G_AC_LOGIN_ACK>();
                        // Any result other than OK ends here: a blocked user gets an OK-only
                        // popup, and other errors post their explanation to chat. A successful
                        // login just returns true.
                        if (RESULT_T.OK != recvPacket.result)
                        {
                            // 차단된 유저입니다.
                            if (RESULT_T.ERR_BLOCK_USER == recvPacket.result)
                            {
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(100), COtherGameTextXml.GetInstance.GetGameTextData(101), COtherGameTextXml.GetInstance.GetGameTextData(1533), null, ePopUpWhere.NONE, null, OkDelegate);
                                return true;
                            }

                            CChatManager.GetInstance.AddNotice(string.Empty + COtherXMLParser.GetInstance.GetErrCodeExplain(recvPacket.result));
                            return true;
                        }

                        if (RESULT_T.OK != recvPacket.result)
                        {
                            if (RESULT_T.ERR_BALANCE_PROTOCOL_CRC_DISCORDANCE == recvPacket.result)
                            {
                                var login = CNGUIMngr.GetInstance.MemGUIList["GUI_LoginWin"] as CNGUILogin;
                                login.OpenOnePopUp(COtherGameTextXml.GetInstance.GetGameTextData(832), COtherGameTextXml.GetInstance.GetGameTextData(1583), QuitPopup);
                            }
                            else
                            {
                                CChatManager.GetInstance.AddNotice(string.Empty + COtherXMLParser.GetInstance.GetErrCodeExplain(recvPacket.result));
                            }

                            return true;
                        }
                    }
                    return true;
                case PACKET.X2G_WD_WORLD_ENTER_ACK:
                    {
                        var recvPacket = message_.GetData<X2G_WD_WORLD_ENTER_ACK>();

                        CNGUIMngr.GetInstance.NotCoercively = false;

                        // A failed enter leaves the state at START, so a later ack can still be
                        // handled.
                        if (recvPacket.result != RESULT_T.OK)
                            return true;

                        // Each entry overwrites the start position and zone code, so the last
                        // entry wins; with no entries the code stays null and LoadNormalZoneOne
                        // returns false on every call.
                        for (int i = 0; i < recvPacket.enterdata.Count; ++i)
                        {
                            var enterObj = recvPacket.enterdata[i];

                            var sendmove = CConvertVector.VectorToServer(enterObj.currentpos_.x_, enterObj.currentpos_.y_, enterObj.currentpos_.z_);
                            CPlayerManager.GetInstance.MemStartPosition = sendmove;

                            MemLoadedZoneCode = enterObj.zonecode_;
                        }

                        // Stays 0 when no listed map matches the zone code.
                        var zoneType = 0;
                        foreach (MapListInfo map in CMapDataManager.GetInstance.MemMapList)
                        {
                            if (MemLoadedZoneCode == map.ID)
                            {
                                zoneType = map.Type;
                                break;
                            }
                        }

                        // Queued ahead of every chain below, so the map bundle is initialised and
                        // the bar set to 0.1 before LoadNormalZoneOne starts.
                        MemFucActionList.AddNewFunList(ClearGUI);

                        CSoundPlayerManager.GetInstance.GetSoundManager().OffBGMSnd();

                        // During the prologue, the server zone is replaced with a fixed zone and
                        // with the tutorial chain, which loads four preset characters instead of
                        // the player's equipment. This branch returns false, skipping
                        // BattleFlagSetting and the clearing of MemBreakMessage.
                        if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial == eTutorialState.PROLOGUE_START)
                        {
                            zoneType = 3;
                            MemLoadedZoneCode = 21514;
                            MemFucActionList.AddNewFunList(LoadNormalZoneOne);

                            MemFucActionList.AddNewFunList(ProgressBattleSkillData);
                            MemFucActionList.AddNewFunList(ProgressBattleSkillAsset);

                            MemFucActionList.AddNewFunList(TutorialMyCharacterLoad);
                            MemFucActionList.AddNewFunList(MonsterLoad);
                            MemFucActionList.AddNewFunList(MonsterLoadOn);
                            MemFucActionList.AddNewFunList(CheckLoadCharacterNormalDungeon);

                            MemClearFlag = true;
                            MemState = LOAD_STATE.ING;

                            return false;
                        }

                        switch (zoneType)
                        {
                            // Dungeon chain: map, skill data, player, mercenaries, monsters and
                            // the rented friend mercenary, then CheckLoadCharacterNormalDungeon
                            // queues the fade and the end step. Each collect step precedes its On
                            // step, because the On step empties MemCodeInfo for the next collect
                            // step.
                            case (int)eZoneType.TUTORIAL_DUNGEON:
                            case (int)eZoneType.NORMAL_DUNGEON:
                            case (int)eZoneType.SPECIAL_DUNGEON:
                                MemFucActionList.AddNewFunList(LoadNormalZoneOne);
                                MemFucActionList.AddNewFunList(ProgressBattleSkillData);
                                MemFucActionList.AddNewFunList(ProgressBattleSkillAsset);
                                MemFucActionList.AddNewFunList(MyCharacterLoad);
                                MemFucActionList.AddNewFunList(AnotherCharacterLoad);
                                MemFucActionList.AddNewFunList(AnotherCharacterLoadOn);
                                MemFucActionList.AddNewFunList(MonsterLoad);
                                MemFucActionList.AddNewFunList(MonsterLoadOn);
                                MemFucActionList.AddNewFunList(FriendMercenaryLoadOn);
                                MemFucActionList.AddNewFunList(CheckLoadCharacterNormalDungeon);
                                MemClearFlag = true;
                                break;
                            case (int)eZoneType.WORLD_BOSS:
                                // 월드보스 구현
                                MemClearFlag = true;
                                MemLoadedZoneCode = 9001;
                                CMapDataManager.GetInstance.MemDunID = 0; // 월드보스는 던전아이디 0, 월보는 던전 아니다

                                // World boss and rank battle start with CheckLoadingCharacter to
                                // clear characters left from the previous zone before the map
                                // loads.
                                MemFucActionList.AddNewFunList(CheckLoadingCharacter);
                                MemFucActionList.AddNewFunList(LoadNormalZoneOne);

                                MemFucActionList.AddNewFunList(ProgressWorldBossSkillData);
                                MemFucActionList.AddNewFunList(ProgressBattleSkillAsset);

                                // The boss goes into MemCodeInfo as its only entry, and
                                // WorldBossLoadOn empties the array before the mercenary collect
                                // step reuses it.
                                MemFucActionList.AddNewFunList(BattleWorldBossDataLoad);
                                MemFucActionList.AddNewFunList(WorldBossLoadOn);

                                MemFucActionList.AddNewFunList(MyCharacterLoad);
                                MemFucActionList.AddNewFunList(AnotherCharacterLoad);
                                MemFucActionList.AddNewFunList(AnotherCharacterLoadOn);

                                // 친구 장비 & 용병
                                MemFucActionList.AddNewFunList(FriendEquipLoad);
                                // Friends' models load from FriendEquipLoad's two-slot tables,
                                // then their mercenaries pass through MemCodeInfo.
                                MemFucActionList.AddNewFunList(FriendEquipLoadOn);
                                MemFucActionList.AddNewFunList(WorldBossFriendLoad);
                                MemFucActionList.AddNewFunList(WorldBossFriendLoadOn);

                                MemFucActionList.AddNewFunList(CheckLoadCharacterWorldBoss);
                                break;
                            case (int)eZoneType.RANK_BATTLE: // 배틀랭킹
                                MemLoadedZoneCode = 9501;
                                CMapDataManager.GetInstance.MemDunID = 0; // 배틀랭킹은 던전아이디 0

                                MemFucActionList.AddNewFunList(CheckLoadingCharacter);
                                MemFucActionList.AddNewFunList(LoadNormalZoneOne);

                                MemFucActionList.AddNewFunList(ProgressBattleRankSkillData);
                                MemFucActionList.AddNewFunList(ProgressBattleSkillAsset);

                                MemFucActionList.AddNewFunList(MyCharacterLoad);
                                MemFucActionList.AddNewFunList(AnotherCharacterLoad);
                                MemFucActionList.AddNewFunList(AnotherCharacterLoadOn);

                                // EnemyCharacterLoad resets MemAnotherCount, so the enemy
                                // mercenaries are written from slot 0 into the array that
                                // AnotherCharacterLoadOn has already emptied.
                                MemFucActionList.AddNewFunList(EnemyCharacterLoad);
                                MemFucActionList.AddNewFunList(EnemyMercenaryLoad);
                                MemFucActionList.AddNewFunList(EnemyMercenaryLoadOn);

                                MemFucActionList.AddNewFunList(CheckLoadCharacterRankBattle);

                                MemClearFlag = true;
                                MemState = LOAD_STATE.ING;
                                break;
                            // Any zone type not listed above loads the map, the quest prefabs and
                            // four town characters, and queues the fade and LoadNormalZoneEnd
                            // directly instead of through a check step.
                            default:

                                MemFucActionList.AddNewFunList(CheckLoadingCharacter);
                                MemFucActionList.AddNewFunList(LoadNormalZoneOne);
                                MemFucActionList.AddNewFunList(LoadPrefabQuest);
                                MemFucActionList.AddNewFunList(CharacterLoad);
                                MemFucActionList.AddNewFunList(LoadFadeOut);
                                MemFucActionList.AddNewFunList(FadeStart);
                                MemFucActionList.AddNewFunList(LoadNormalZoneEnd);

                                break;
                        }

                        // Receives the map's zone type; the prologue path returns before reaching
                        // this call.
                        CNGUIMngr.GetInstance.BattleFlagSetting(zoneType);

                        MemState = LOAD_STATE.ING;

                        FrmClient.GetInstance.MemBreakMessage = false;
                    }
                    return true;
                default:
                    return base.NetRecivePacket(message_);
            }
        }

        /// <summary>
        /// Identical to CheckLoadCharacterNormalDungeon, including re-queuing that method, not
        /// itself, when the player's model is not ready.
        /// </summary>
        public bool CheckLoadCharacterTutorialDungeon()
        {
            if (CLoadCharacterManager.GetInstace.CheckLoadMyCharacter())
            {
                MemFucActionList.AddNewFunList(LoadFadeOut);
                MemFucActionList.AddNewFunList(FadeStart);
                MemFucActionList.AddNewFunList(LoadNormalZoneEnd);
                return true;
            }
            else
            {
                MemFucActionList.AddNewFunList(MyCharacterLoad);
                MemFucActionList.AddNewFunList(CheckLoadCharacterNormalDungeon);
                return true;
            }
        }

        /// <summary>
        /// Closes the dungeon chain. If the player's model reports loaded, it queues the fade-out,
        /// the fade wait and LoadNormalZoneEnd. Otherwise it queues another MyCharacterLoad
        /// followed by itself, so the check repeats until the model is loaded. It returns true
        /// either way, so this step itself always completes.
        /// </summary>
        public bool CheckLoadCharacterNormalDungeon()
        {
            if (CLoadCharacterManager.GetInstace.CheckLoadMyCharacter())
            {
                MemFucActionList.AddNewFunList(LoadFadeOut);
                MemFucActionList.AddNewFunList(FadeStart);
                MemFucActionList.AddNewFunList(LoadNormalZoneEnd);
                return true;
            }
            else
            {
                MemFucActionList.AddNewFunList(MyCharacterLoad);
                MemFucActionList.AddNewFunList(CheckLoadCharacterNormalDungeon);
                return true;
            }
        }

        /// <summary>
        /// Same retry pattern as the dungeon check, ending in LoadWorldBossEnd.
        /// </summary>
        public bool CheckLoadCharacterWorldBoss()
        {
            if (CLoadCharacterManager.GetInstace.CheckLoadMyCharacter())
            {
                MemFucActionList.AddNewFunList(LoadFadeOut);
                MemFucActionList.AddNewFunList(FadeStart);
                MemFucActionList.AddNewFunList(LoadWorldBossEnd);

                return true;
            }
            else
            {
                MemFucActionList.AddNewFunList(MyCharacterLoad);
                MemFucActionList.AddNewFunList(CheckLoadCharacterWorldBoss);
            }

            return true;
        }

        /// <summary>
        /// Same retry pattern as the dungeon check, ending in LoadRankBattleEnd.
        /// </summary>
        public bool CheckLoadCharacterRankBattle()
        {
            if (CLoadCharacterManager.GetInstace.CheckLoadMyCharacter())
            {
                MemFucActionList.AddNewFunList(LoadFadeOut);
                MemFucActionList.AddNewFunList(FadeStart);
                MemFucActionList.AddNewFunList(LoadRankBattleEnd);

                return true;
            }
            else
            {
                MemFucActionList.AddNewFunList(MyCharacterLoad);
                MemFucActionList.AddNewFunList(CheckLoadCharacterRankBattle);
            }

            return true;
        }

        public override bool Release()
        {
            base.Release();

            return true;
        }


        private bool ClearGUI()
        {
            // First step of every world-enter chain. It returns false until InitMapBundle
            // succeeds, then closes the dungeon-enter window and the main GUI, forces a garbage
            // collection and sets the bar to 0.1, the base of LoadNormalZoneOne's range.
            if (false == CMapLoadManager.GetInstance.InitMapBundle())
            {
                return false;
            }

            CNGUIMngr.GetInstance.CloseGUI("DungeonEnterWin");

            CNGUIMngr.GetInstance.CloseMainGUI();

            System.GC.Collect();

            MemProgBar.value = 0.1f;
            return true;
        }

        private bool LoadPathMemory()
        {
            // Polls CPath's memory load. A negative value opens the restart popup once (guarded by
            // MemReStart) and returns false; values from 0 up to just under 1 also return false,
            // and only 1 or more returns true.
            float per_ = CPath.GetInstance.MemoryLoad();
            if (0.0f > per_)
            {
                if (MemReStart == false)
                {
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(709), COtherGameTextXml.GetInstance.GetGameTextData(1651), string.Empty, ePopUpWhere.NONE, null, ReStartLoad, null);
                    MemReStart = true;
                }
            }

            if (per_ < 0.0f)
            {
                return false;
            }

            if (1.0f > per_)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Popup callback: closes the popup, resets CPath's memory request and clears MemReStart,
        /// so a later failure can open the popup again.
        /// </summary>
        private void ReStartLoad(GameObject obj, object data_)
        {
            CPopupManager.GetInstance.PopupClose();

            CPath.GetInstance.ResetMemoryWWW();

            MemReStart = false;
        }

        private bool LoadMyMemory()
        {
            // Only triggers the check and finishes; MemoryCheck reads the result later.
            CMemoryCheck.GetInstance.CallMemoryCheck();

            return true;
        }

        private bool MemoryCheck()
        {

            // When CMemoryCheck has a result, Memvalue is parsed with long.Parse, which throws on
            // non-numeric text; a value below 20971520 opens a quit popup and sets MemoryCeck. The
            // step returns true whether or not a result was ready.
            if (CMemoryCheck.GetInstance.MemResult == true)
            {
                CPath.GetInstance.MemAndroidMemorySize = long.Parse(CMemoryCheck.GetInstance.Memvalue);

                // 리미트 값 임시적으로 20M로 해둠
                if (CPath.GetInstance.MemAndroidMemorySize < 20971520)
                {
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(671), COtherGameTextXml.GetInstance.GetGameTextData(1630), string.Empty, ePopUpWhere.NONE, null, QuitPopup, null);

                    MemoryCeck = true;
                }
            }

            return true;
        }

        private bool MemoryLack()
        {
            // Holds the chain: returns false for as long as MemoryCheck has flagged low memory,
            // and true otherwise.
            if (false == MemoryCeck)
                return true;
            else
                return false;
        }

        private bool LoadNormalZoneOne()
        {
            // Returns false while MemLoadedZoneCode is null. Otherwise it maps bundle progress 0
            // to 1 onto the bar's 0.1 to 0.8, so 0.5 gives 0.45; on completion it resets
            // MemMapLoadIndex to 0 and starts a fade-out.
            if (MemLoadedZoneCode == null)
            {
                return false;
            }

            float per = CMapLoadManager.GetInstance.LoadBundle((uint)MemLoadedZoneCode);
            if (1.0f > per)
            {
                MemProgBar.value = (per * 0.7f) + 0.1f;

                return false;
            }
            else
            {
                CMapLoadManager.GetInstance.MemMapLoadIndex = 0;

                CFadeInOutManager.GetInstance.FadeOut();

                return true;
            }
        }

        bool LoadEfxAsset()
        {
            // Maps effect asset progress onto 0.87 to 0.92, so 0.4 gives 0.89, and logs once
            // complete.
            float per = CBaseSingleTon<EffectManager>.GetInstance.EfxAssetLoad();
            if (1.0f > per)
            {
                MemProgBar.value = (per * 0.05f) + 0.87f;

                return false;
            }
            else
            {
                CLog.LogB("LoadEfxAsset OK");

                return true;
            }
        }

        bool LoadMiniMap()
        {
            string mapname = null;
            int zonetype = 0;

            // Looks up the current zone's map entry, then sets the bar to 0.45 and finishes in one
            // call.
            foreach (MapListInfo map in CMapDataManager.GetInstance.MemMapList)
            {
                if (CMapDataManager.GetInstance.MemZone.ID.Equals(map.ID))
                {
                    mapname = map.Name;
                    zonetype = map.Type;
                    break;
                }
            }

            MemProgBar.value = 0.45f;

            return true;
        }

        private bool LoadPrefabQuest()
        {
            // Maps prefab progress onto 0.80 to 0.85; once complete, it loads the quest data bytes
            // and finishes.
            float per = CGUIPrefabManager.GetInstance.Load();
            if (1.0f > per)
            {
                MemProgBar.value = (per * 0.05f) + 0.8f;

                return false;
            }

            CQuestDataManager.GetInstance.LoadByte();

            CLog.LogB("LoadPrefabQuest OK");

            return true;
        }

        public bool BattleFriendDataLoad()
        {
            const bool LOAD_ON = true;

            // On the first call (flag false), MemLoadData is rebuilt from every friend's non-null
            // mercenaries and the step returns false. Later calls load the entry at MemLoadCount,
            // and the step returns true once every entry is loaded, clearing the flag. With no
            // entries it returns true at once and leaves the flag set.
            bool flag = MemLoadStartFlag;
            if (flag == false)
            {
                MemLoadData.Clear();
                MemLoadCount = 0;

                foreach (CMyFriendData data in CWorldBossManager.GetInstance.MemFriendList)
                {
                    foreach (CFriendMercenary mecc in data.MercenaryList)
                    {
                        if (null == mecc)
                        {
                            continue;
                        }

                        if (null == mecc.MemMercenary)
                        {
                            continue;
                        }

                        MemLoadData.Add(new LoadData(mecc.MemMercenary.MemCreateName, mecc.MemMercenary.MemMaterial, "dg"));
                    }
                }
                MemLoadStartFlag = true;
            }
            else if (flag == LOAD_ON)
            {
                if (0 == MemLoadData.Count)
                {
                    return true;
                }

                // A load that returns false leaves MemLoadCount unchanged, so the same entry is
                // tried again on the next call.
                if (true == CLoaderAnotherCharacter.GetInstance.LoadData(MemLoadData[MemLoadCount].monname, MemLoadData[MemLoadCount].matnum, MemLoadData[MemLoadCount].type))
                {
                    MemLoadCount++;
                }

                if (MemLoadData.Count == MemLoadCount)
                {
                    MemLoadStartFlag = false;
                }
                return MemLoadData.Count == MemLoadCount;
            }
            return false;
        }

        public bool CharacterLoad()
        {
            // Loads town character codes 1 to 4 in turn, retrying each until UserCharacterLoad
            // returns exactly 1.0; after code 4 completes, MemCharacterCode becomes 5, the bar
            // goes to 1.0 and the step finishes.
            float load = CLoadCharacterManager.GetInstace.UserCharacterLoad(MemCharacterCode, string.Empty, string.Empty, eWorldType.TOWN);

            if (1.0f == load)
            {
                ++MemCharacterCode;

                if (MemCharacterCode == 5)
                {
                    MemProgBar.value = 1.0f;
                    return true;
                }
            }

            return false;
        }

        public bool NpcLoad()
        {
            // Fetches the NPC list and finishes at once.
            MemNpcDB = CMapDataManager.GetInstance.FindNpc();

            return true;
        }

        public bool NpcLoadOn()
        {
            // Loads one NPC by name per completion and returns true when the index reaches the
            // list count; with a null or empty list it returns false on every call.
            if (MemNpcDB != null && MemNpcIndex < MemNpcDB.Count)
            {
                float result = CLoadCharacterManager.GetInstace.NpcLoad(MemNpcDB[MemNpcIndex].Name);
                if (1.0f == result)
                {
                    ++MemNpcIndex;

                    if (MemNpcIndex == MemNpcDB.Count)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public bool BattleSoldierRentalDataLoad()
        {
            const bool LOAD_ON = true;

            // Same two-phase scheme as BattleFriendDataLoad, but the entries come from the rental
            // user's mercenary list, and only when that user's nickname is not empty; codes with
            // no mercenary data are skipped.
            bool flag = MemLoadStartFlag;
            if (flag == false)
            {
                MemLoadData.Clear();
                MemLoadCount = 0;

                if(CSoldierRentalManager.GetInstance.MemUserData.nickname != string.Empty)
                {
                    if(CSoldierRentalManager.GetInstance.MemUserData.listallmercenary != null)
                    {
                         List<ServerModule._stMercenaryRantalData> LeaderMercenaryDataList = CSoldierRentalManager.GetInstance.MemUserData.listallmercenary;

                         for (int i = 0; i < LeaderMercenaryDataList.Count; i++)
                         {
                            CMercenaryBase MercenaryData = COtherXMLParser.GetInstance.GetMercenaryData(LeaderMercenaryDataList[i].code_);

                            if(MercenaryData == null)
                            {
                                continue;
                            }

                             LoadData SaveData = new LoadData();
                             SaveData.Set(MercenaryData.MemCreateName, MercenaryData.MemMaterial, "dg");
                             MemLoadData.Add(SaveData);
                         }
                    }
                }

                MemLoadStartFlag = true;
            }
            else if (flag == LOAD_ON)
            {
                if (0 == MemLoadData.Count)
                {
                    return true;
                }

                if (true == CLoaderAnotherCharacter.GetInstance.LoadData(MemLoadData[MemLoadCount].monname, MemLoadData[MemLoadCount].matnum, MemLoadData[MemLoadCount].type))
                {
                    MemLoadCount++;
                }

                if (MemLoadData.Count == MemLoadCount)
                {
                    MemLoadStartFlag = false;
                }
                return MemLoadData.Count == MemLoadCount;
            }
            return false;
        }

        private bool TutorialMyCharacterLoad()
        {
            // Loads the four preset prologue characters, codes 1 to 4. While both names are empty,
            // it resolves armor and weapon model names from the item pair at MemTutorialCharCnt.
            // After each character completes, the names are cleared so the next index resolves its
            // own pair, and after the fourth the bar goes to 0.95.
            if (string.IsNullOrEmpty(MemArmorName) && string.IsNullOrEmpty(MemWeaponName))
            {
                List<ushort[]> itemCodeList = new List<ushort[]>
                {
                    new ushort[] {1105, 1160},
                    new ushort[] {2110, 2160},
                    new ushort[] {3110, 3160},
                    new ushort[] {4112, 4159},
                };

                for (int i = 0; i < itemCodeList[MemTutorialCharCnt].Length; ++i)
                {
                    var itemData = COtherXMLParser.GetInstance.GetItemData(itemCodeList[MemTutorialCharCnt][i]);
                    if (itemData != null)
                    {
                        if ((itemData as CEquipItem).MemEquipPart == CBaseItem.eEquipType.ARMOR)
                        {
                            MemArmorName = itemData.MemItem3DName;
                        }
                        else if ((itemData as CEquipItem).MemEquipPart == CBaseItem.eEquipType.WEAPON)
                        {
                            MemWeaponName = itemData.MemItem3DName;
                        }
                    }
                }
            }
            float load = CLoadCharacterManager.GetInstace.UserCharacterLoad(MemTutorialCharCnt + 1, MemArmorName, MemWeaponName, eWorldType.DUNGEON);

            if (1.0f == load)
            {
                MemArmorName = string.Empty;
                MemWeaponName = string.Empty;
                MemTutorialCharCnt++;
                if (MemTutorialCharCnt == 4)
                {
                    MemProgBar.value = 0.95f;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 국왕 캐릭터로 장비 로드
        /// </summary>
        private bool MyCharacterLoad()
        {
            // Resolves the player's armor and weapon model names from the equip data, taking only
            // entries whose pk_ is 0 and letting later matches overwrite earlier ones; names set
            // by an earlier step stay when nothing matches. The step finishes, with the bar at
            // 0.95, once the player's object code loads fully.
            foreach (_stItemData stItemData in CPlayerManager.GetInstance.MyPlayerData.equipData)
            {
                if (stItemData.pk_ != 0)
                {
                    continue;
                }

                var itemData = COtherXMLParser.GetInstance.GetItemData(stItemData.itemcode_);
                if (null == itemData)
                {
                    continue;
                }

                if ((itemData as CEquipItem).MemEquipPart == CBaseItem.eEquipType.ARMOR)
                {
                    MemArmorName = itemData.MemItem3DName;
                }
                else if ((itemData as CEquipItem).MemEquipPart == CBaseItem.eEquipType.WEAPON)
                {
                    MemWeaponName = itemData.MemItem3DName;
                }
            }

            float load = CLoadCharacterManager.GetInstace.UserCharacterLoad(CPlayerManager.GetInstance.MyPlayerData.MemObjectCode, MemArmorName, MemWeaponName, eWorldType.DUNGEON);
            if (1.0f == load)
            {
                MemProgBar.value = 0.95f;

                return true;
            }

            return false;
        }

        /// <summary>
        /// 용병용 캐릭터로 로드
        /// </summary>
        /// <returns></returns>
        private bool AnotherCharacterLoad()
        {
            // Appends ids for registered soldier slots 1 to 3 to MemCodeInfo at MemAnotherCount,
            // growing the array one slot per id; slots with no soldier or no mercenary data are
            // skipped. The step finishes in one call.
            for (int i = 0; i < 3; ++i)
            {
                var regist_soldier = cRegistSoldier.GetInstance.GetData(i + 1);
                if (null == regist_soldier)
                {
                    continue;
                }
                var mercenaryData = COtherXMLParser.GetInstance.GetMercenaryData(regist_soldier.code_);
                if (mercenaryData != null)
                {
                    Array.Resize(ref MemCodeInfo, MemAnotherCount + 1);
                    MemCodeInfo[MemAnotherCount] = mercenaryData.MemId;
                    ++MemAnotherCount;
                }
            }

            // After the soldier enchant tutorial, three job-specific tutorial mercenaries are
            // appended as well, so up to six ids can be queued.
            if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial == eTutorialState.SOLDIER_ENCHANT_END)
            {
                var arr = CTempDataGather.GET_TUTORIAL_MERCENARY_BY_JOB(CPlayerManager.GetInstance.MyPlayerData.MemObjectCode);
                for (int j = 0; j < 3; ++j)
                {
                    var mercenaryData = COtherXMLParser.GetInstance.GetMercenaryData(arr[j]);
                    if (mercenaryData != null)
                    {
                        Array.Resize(ref MemCodeInfo, MemAnotherCount + 1);
                        MemCodeInfo[MemAnotherCount] = mercenaryData.MemId;
                        ++MemAnotherCount;
                    }
                }
            }

            MemProgBar.value = 0.96f;
            return true;
        }

        private bool AnotherCharacterLoadOn()
        {
            // Loads MemCodeInfo entries one at a time and finishes at once on a null or empty
            // array. After the last entry, the array is emptied and the index reset so the next
            // collect step starts from slot 0.
            if (MemCodeInfo == null)
            {
                return true;
            }

            if (MemCodeInfo.Length == 0)
            {
                return true;
            }

            float load = CLoadCharacterManager.GetInstace.AnotherCharacterLoad(MemCodeInfo[MemCodeInfoIndex], eWorldType.DUNGEON);
            // The index advances only when a load returns exactly 1.0, so a partial load retries
            // the same id on the next call.
            if (1.0f == load)
            {
                if (MemCodeInfo.Length - 1 == MemCodeInfoIndex)
                {
                    Array.Resize(ref MemCodeInfo, 0);
                    MemCodeInfoIndex = 0;
                    MemProgBar.value = 0.97f;

                    return true;
                }

                ++MemCodeInfoIndex;
            }

            return false;
        }

        private bool MonsterLoad()
        {
            // Collects the distinct monsters placed in the battle map settings, stopping at the
            // first setting missing from MemObjDB. ArryMonster is read from index 0 up to
            // vPlayerPos.Length, and the dictionary keyed by MemId drops repeats. After each
            // setting, MemCodeInfo is rewritten from slot 0 with every id gathered so far; for
            // example, settings holding {A,B} and {B,C} end as three ids.
            Dictionary<int, CMonsterData> monsterTable = new Dictionary<int, CMonsterData>();

            for (int raidSetting = 0; raidSetting < CMapDataManager.GetInstance.MemBattleMapSettingCount; ++raidSetting)
            {
                if (false == CMapDataManager.GetInstance.MemObjDB.ContainsKey("BattleMapData" + raidSetting))
                {
                    break;
                }
                var objectList = CMapDataManager.GetInstance.MemObjDB["BattleMapData" + raidSetting];

                for (int iObject = 0; iObject < objectList.Count; ++iObject)
                {
                    var battle = objectList[iObject] as BattleMapData;
                    if (null == battle)
                    {
                        continue;
                    }

                    for (ushort k = 0; k < battle.vPlayerPos.Length; ++k)
                    {
                        CMonsterData monsterData = COtherXMLParser.GetInstance.GetMonsterData(battle.ArryMonster[k]);
                        if (null != monsterData &&
                            false == monsterTable.ContainsKey(monsterData.MemId))
                        {
                            monsterTable.Add(monsterData.MemId, monsterData);
                        }
                    }
                }

                var j = 0;
                foreach (KeyValuePair<int, CMonsterData> value in monsterTable)
                {
                    Array.Resize(ref MemCodeInfo, j + 1);
                    MemCodeInfo[j] = value.Value.MemId;
                    ++j;
                }
            }

            MemProgBar.value = 0.98f;
            return true;
        }

        private bool MonsterLoadOn()
        {
            // Same one-at-a-time loader as AnotherCharacterLoadOn but through MonsterLoad; it ends
            // with the bar at 0.985.
            if (MemCodeInfo.Length == 0)
            {
                return true;
            }

            float load = CLoadCharacterManager.GetInstace.MonsterLoad(MemCodeInfo[MemCodeInfoIndex]);
            if (load == 1.0f)
            {
                if (MemCodeInfo.Length - 1 == MemCodeInfoIndex)
                {
                    Array.Resize(ref MemCodeInfo, 0);
                    MemCodeInfoIndex = 0;
                    MemProgBar.value = 0.985f;

                    return true;
                }

                ++MemCodeInfoIndex;
            }

            return false;
        }

        private bool FriendMercenaryLoad()
        {
            // Writes each rental mercenary's id at its own list position, resizing MemCodeInfo to
            // i + 1 for every entry that has data; it sets the bar to 0.99 and finishes in one
            // call.
            if (CSoldierRentalManager.GetInstance.MemUserData.nickname != string.Empty)
            {
                if (CSoldierRentalManager.GetInstance.MemUserData.listallmercenary != null)
                {
                    List<ServerModule._stMercenaryRantalData> LeaderMercenaryDataList = CSoldierRentalManager.GetInstance.MemUserData.listallmercenary;

                    for (int i = 0; i < LeaderMercenaryDataList.Count; i++)
                    {
                        CMercenaryBase MercenaryData = COtherXMLParser.GetInstance.GetMercenaryData(LeaderMercenaryDataList[i].code_);

                        if (MercenaryData == null)
                        {
                            continue;
                        }

                        Array.Resize(ref MemCodeInfo, i + 1);
                        MemCodeInfo[i] = MercenaryData.MemId;
                    }
                }
            }

            MemProgBar.value = 0.99f;
            return true;
        }

        private bool FriendMercenaryLoadOn()
        {
            // With no rented friend mercenary it fills the bar and finishes; otherwise it retries
            // loading that mercenary until the load returns 1.0.
            if (SoldierBaseData.GetInstance.GetRentalFriendMercenary() == null)
            {
                MemProgBar.value = 1.0f;

                return true;
            }

            float load = CLoadCharacterManager.GetInstace.AnotherCharacterLoad(SoldierBaseData.GetInstance.GetRentalFriendMercenary().MemMercenary.MemId, eWorldType.DUNGEON);
            if (1.0f == load)
            {
                MemProgBar.value = 1.0f;

                return true;
            }

            return false;
        }

        private bool FriendEquipLoad()
        {
            // For each world boss friend, resolves armor and weapon model names from the friend's
            // equipment, the last matching item winning, and stores them with the friend's job in
            // the next free slot. MemFriendEquipCount is not reset here, and only two slots exist.
            foreach (CMyFriendData friend in CWorldBossManager.GetInstance.MemFriendList)
            {
                string armor = string.Empty;
                string weapon = string.Empty;
                foreach (COwnItem newOwnItem in friend.FriendEquipItemList)
                {
                    CBaseItem keyval = newOwnItem.MemBaseItem as CBaseItem;
                    if ((keyval as CEquipItem).MemEquipPart == CBaseItem.eEquipType.ARMOR)
                    {
                        armor = keyval.MemItem3DName;
                    }
                    else if ((keyval as CEquipItem).MemEquipPart == CBaseItem.eEquipType.WEAPON)
                    {
                        weapon = keyval.MemItem3DName;
                    }
                }

                MemFriendJob[MemFriendEquipCount] = friend.MemFriendJob;
                MemFriendArmor[MemFriendEquipCount] = armor;
                MemFriendWeapon[MemFriendEquipCount] = weapon;
                MemFriendEquipCount++;
            }

            return true;
        }

        private bool FriendEquipLoadOn()
        {
            // Loads one friend per completion. True comes only on the call after the last load,
            // when the two counts are equal on entry; with no friends, that is the first call.
            if (MemFriendLoadCount == MemFriendEquipCount)
            {
                return true;
            }

            float load = CLoadCharacterManager.GetInstace.UserCharacterLoad(MemFriendJob[MemFriendLoadCount], MemFriendArmor[MemFriendLoadCount],
                                                                            MemFriendWeapon[MemFriendLoadCount], eWorldType.DUNGEON);
            if (1.0f == load)
            {
                MemFriendLoadCount++;
            }

            return false;
        }

        private bool WorldBossFriendLoad()
        {
            // Collects every friend's non-null mercenary ids into MemCodeInfo from slot 0 and sets
            // the bar to 0.98; WorldBossFriendLoadOn then loads them.
            int friendAssetCount = 0;
            foreach (CMyFriendData data in CWorldBossManager.GetInstance.MemFriendList)
            {
                foreach (CFriendMercenary mecc in data.MercenaryList)
                {
                    if (null == mecc)
                    {
                        continue;
                    }

                    if (null == mecc.MemMercenary)
                    {
                        continue;
                    }

                    Array.Resize(ref MemCodeInfo, friendAssetCount + 1);
                    MemCodeInfo[friendAssetCount] = mecc.MemMercenary.MemId;
                    ++friendAssetCount;
                }
            }
            MemProgBar.value = 0.98f;
            return true;
        }

        private bool WorldBossFriendLoadOn()
        {
            // One-at-a-time loader for the friends' mercenaries; after the last one, the array is
            // emptied and the bar filled.
            if (MemCodeInfo.Length == 0)
            {
                return true;
            }

            float load = CLoadCharacterManager.GetInstace.AnotherCharacterLoad(MemCodeInfo[MemCodeInfoIndex], eWorldType.DUNGEON);

            if (1.0f == load)
            {
                if (MemCodeInfo.Length - 1 == MemCodeInfoIndex)
                {
                    Array.Resize(ref MemCodeInfo, 0);
                    MemCodeInfoIndex = 0;
                    MemProgBar.value = 1.0f;

                    return true;
                }

                ++MemCodeInfoIndex;
            }

            return false;
        }

        public bool BattleWorldBossDataLoad()
        {
            // Finds the boss monster for the current room's boss type and level and queues its id
            // as the only entry of MemCodeInfo; if no data is found, the array is left as it was.
            CMonsterData MonsterData = COtherXMLParser.GetInstance.GetMonsterData(CWorldBossManager.GetInstance.GetBossLevel(CWorldBossManager.GetInstance.MemNowRoom.bosstype, CWorldBossManager.GetInstance.MemNowRoom.level));

            if (MonsterData != null)
            {
                Array.Resize(ref MemCodeInfo, 1);
                MemCodeInfo[0] = MonsterData.MemId;
            }

            MemProgBar.value = 0.91f;

            return true;
        }

        private bool WorldBossLoadOn()
        {
            // Loads the queued boss through MonsterLoad and ends with the bar at 0.92.
            if (MemCodeInfo.Length == 0)
            {
                return true;
            }

            float load = CLoadCharacterManager.GetInstace.MonsterLoad(MemCodeInfo[MemCodeInfoIndex]);
            if (load == 1.0f)
            {
                if (MemCodeInfo.Length - 1 == MemCodeInfoIndex)
                {
                    Array.Resize(ref MemCodeInfo, 0);
                    MemCodeInfoIndex = 0;
                    MemProgBar.value = 0.92f;

                    return true;
                }

                ++MemCodeInfoIndex;
            }

            return false;
        }

        private bool LoadNormalZoneEnd()
        {
            // Final step of the dungeon and default chains. It returns false while the map list is
            // null or holds no entry for MemLoadedZoneCode. Otherwise it records the zone as
            // current, switches to the frame for the zone type (the prologue gets the tutorial
            // dungeon frame), resets the bar, closes the loading window, destroys the UI root kept
            // alive by Initialize and initialises triggers.
            CLog.LogB("LoadNormalZoneEnd()_Start");

            if (!MemStartOpen)
            {
                MemStartOpen = true;
            }

            if (null == CMapDataManager.GetInstance.MemMapList)
                return false;

            // Comparing against a null code matches no entry, so a missing code also ends in
            // false.
            var zone = CMapDataManager.GetInstance.MemMapList.
                FirstOrDefault(p => p.ID == MemLoadedZoneCode);
            if (null == zone)
                return false;

            CFrameBase.MemCurrentZoneCode = (uint)MemLoadedZoneCode;

            CRankBattleManager.GetInstance.MemTouchStart = false;


            switch (zone.Type)
            {
                case (int)eZoneType.TOWN:
                    if (MemClearFlag == true)
                    {
                        MemClearFlag = false;
                    }
                    CFrameManager.GetInstance.ChangeFrame(new CFrameTown());

                    break;
                case (int)eZoneType.FIELD:
                    CFrameManager.GetInstance.ChangeFrame(new CFrameFiled());
                    break;
                case (int)eZoneType.TUTORIAL_DUNGEON:
                case (int)eZoneType.NORMAL_DUNGEON:
                case (int)eZoneType.SPECIAL_DUNGEON:
                    if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial == eTutorialState.PROLOGUE_START)
                    {
                        CFrameManager.GetInstance.ChangeFrame(new CFrameTutorialDungeon());
                    }
                    else
                    {
                        CFrameManager.GetInstance.ChangeFrame(new CFrameNormalDungeon());
                    }
                    break;
                default:
                    CFrameManager.GetInstance.ChangeFrame(new CFrameGame());
                    break;
            }

            MemProgBar.value = 0.0f;
            var loadWin = CNGUIMngr.GetInstance.MemGUIList["GUI_LoadWin"];
            loadWin.Close();

            GameObject.Destroy(MemUIroot);

            CTriggerManager.GetInstance.Init();

            return true;
        }

        private bool LoadWorldBossEnd()
        {
            // Final world boss step: applies the same zone checks as LoadNormalZoneEnd, then
            // switches to the world boss frame before recording the zone code; it closes the
            // loading window but leaves the UI root in place.
            if (!MemStartOpen)
            {
                MemStartOpen = true;
            }

            if (null == CMapDataManager.GetInstance.MemMapList)
                return false;

            var zone = CMapDataManager.GetInstance.MemMapList.
                FirstOrDefault(p => p.ID == MemLoadedZoneCode);
            if (null == zone)
                return false;

            CFrameManager.GetInstance.ChangeFrame(new CFrameWorldBoss());

            CFrameBase.MemCurrentZoneCode = (uint)MemLoadedZoneCode;

            var loadWin = CNGUIMngr.GetInstance.MemGUIList["GUI_LoadWin"];
            loadWin.Close();

            CTriggerManager.GetInstance.Init();
            MemProgBar.value = 0.0f;
            return true;
        }

        private bool LoadRankBattleEnd()
        {
            // Final rank battle step, in the same order as LoadWorldBossEnd but with the rank
            // battle frame.
            if (!MemStartOpen)
            {
                MemStartOpen = true;
            }

            if (null == CMapDataManager.GetInstance.MemMapList)
            {
                return false;
            }

            var zone = CMapDataManager.GetInstance.MemMapList.FirstOrDefault(p => p.ID == MemLoadedZoneCode);
            if (null == zone)
            {
                return false;
            }

            CFrameManager.GetInstance.ChangeFrame(new CFrameRankBattle());

            CFrameBase.MemCurrentZoneCode = (uint)MemLoadedZoneCode;

            var gui = CNGUIMngr.GetInstance.MemGUIList["GUI_LoadWin"];
            gui.Close();

            CTriggerManager.GetInstance.Init();
            MemProgBar.value = 0.0f;
            return true;
        }

        bool testwait()
        {
            return false;
        }

        private bool EnemyCharacterLoad()
        {
            // Clears the model names, then resolves them from the ranked opponent's equipment and
            // loads the opponent's job with them. On a full load it also resets MemAnotherCount,
            // so EnemyMercenaryLoad writes the opponent's mercenaries from slot 0.
            MemArmorName = string.Empty;
            MemWeaponName = string.Empty;

            foreach (_stEquipData data in CRankBattleManager.GetInstance.MemBattleUser.equip_)
            {
                var itemData = COtherXMLParser.GetInstance.GetItemData(data.itemcode_);
                if (null == itemData)
                {
                    continue;
                }

                if ((itemData as CEquipItem).MemEquipPart == CBaseItem.eEquipType.ARMOR)
                {
                    MemArmorName = itemData.MemItem3DName;
                }
                else if ((itemData as CEquipItem).MemEquipPart == CBaseItem.eEquipType.WEAPON)
                {
                    MemWeaponName = itemData.MemItem3DName;
                }
            }

            if (CLoadCharacterManager.GetInstace.UserCharacterLoad(CRankBattleManager.GetInstance.MemBattleUser.job_, MemArmorName, MemWeaponName, eWorldType.DUNGEON) == 1.0f)
            {
                MemAnotherCount = 0;
                return true;
            }

            return false;
        }

        private bool EnemyMercenaryLoad()
        {
            // Appends the opponent's mercenary ids at MemAnotherCount, skipping codes with no
            // data; it sets the bar to 0.98 and finishes in one call.
            for (int i = 0; i < CRankBattleManager.GetInstance.MemBattleUser.battlemer_.Count; i++)
            {
                var mercenaryData = COtherXMLParser.GetInstance.GetMercenaryData(CRankBattleManager.GetInstance.MemBattleUser.battlemer_[i].mercode_);
                if (mercenaryData != null)
                {
                    Array.Resize(ref MemCodeInfo, MemAnotherCount + 1);
                    MemCodeInfo[MemAnotherCount] = mercenaryData.MemId;
                    ++MemAnotherCount;
                }
            }

            MemProgBar.value = 0.98f;
            return true;
        }

        private bool EnemyMercenaryLoadOn()
        {
            // One-at-a-time loader for the opponent's mercenaries; a null or empty array finishes
            // at once, and the last load fills the bar.
            if (MemCodeInfo == null)
            {
                return true;
            }

            if (MemCodeInfo.Length == 0)
            {
                return true;
            }

            float load = CLoadCharacterManager.GetInstace.AnotherCharacterLoad(MemCodeInfo[MemCodeInfoIndex], eWorldType.DUNGEON);
            if (1.0f == load)
            {
                if (MemCodeInfo.Length - 1 == MemCodeInfoIndex)
                {
                    Array.Resize(ref MemCodeInfo, 0);
                    MemCodeInfoIndex = 0;
                    MemProgBar.value = 1.0f;

                    return true;
                }

                ++MemCodeInfoIndex;
            }

            return false;
        }
    }
}
