/*
 * Drives the result window shown after a dungeon, world-boss or rank battle. Init caches every
 * widget under the "Clear" node and wires the clicks, Open picks the victory or defeat opening,
 * and Update calls each update_ method every frame; only the one matching MemState acts. An
 * ordinary victory runs a reward-box sequence, with three boxes and an optional paid second pick,
 * before the gold and experience tally, while world-boss and rank results branch to their own
 * panels. MemTime, MemPosition and MemState_EffectPlay are shared by all phases, so each phase
 * resets them on entry. Buttons write a CClearItemData.MemClearType code and end the window, and
 * Close settles money and sends the matching server request.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;

using ObleBex;

namespace ObleBex
{
    /// <summary>
    /// MemData must hold an SDungeonClearInputData. Init and Open cast it without a type check, so
    /// a null or different object makes them throw before any widget is touched.
    /// </summary>
    public class CUI_DungeonClear : INGUIWin
    {
        /// <summary>
        /// Top-level phase of the window, held in MemState and tested by every update_ method. The
        /// values from BattleFail on carry explicit numbers (20 to 23, then 30). The code only
        /// compares them for equality, never by order or arithmetic.
        /// </summary>
        public enum eDungeonClearState
        {
            None = 0,
            Start_First,
            Start_Box,
            Start_BoxClick,
            Start_BoxAnother,
            Start_BoxAnotherClick,
            Start_Reward,
            /// <summary>
            /// End only hides the dungeon panels in SetData; no update_ method handles it, so
            /// nothing advances from it.
            /// </summary>
            End,
            /// <summary>
            /// BattleFail only hides every panel in SetData; the defeat animation runs under
            /// BattleFailEffect instead, which Open and BattleEnd select.
            /// </summary>
            BattleFail = 20,
            BattleFailEffect,
            /// <summary>
            /// Holding state for a world-boss result. Only OpenReal leaves it, and no update_
            /// method runs while MemState has this value.
            /// </summary>
            Before_WorldBoss,
            Start_WorldBoss,
            Show_RankBattle = 30,

        }

        /// <summary>
        /// Sub-phases for the opening of a victory; no field in this class is declared with this
        /// type.
        /// </summary>
        private enum eDungeonClearState_StartFirst
        {
            StayLeft = 0,
            StayCenter,
            StayRight,
        }

        /// <summary>
        /// Sub-phases kept in MemState_StartBox. The first box sequence uses Stay, BeforeMove, Move
        /// and End; the second-pick sequence uses Move, MoveWait, Move2 and End.
        /// </summary>
        private enum eDungeonClearState_StartBox
        {
            Stay = 0,
            BeforeMove,
            Move,
            MoveWait,
            Move2,
            End,
        }

        /// <summary>
        /// Sub-phase of the tally in MemState_Reward. During Exp, gold and experience count up for
        /// MemRewardExpTime seconds; in End the labels stay as they are.
        /// </summary>
        public enum eDungeonClearStart_Reward
        {
            Stay = 0,
            Exp,
            End,
        }

        /// <summary>
        /// Shared effect sub-phase in MemState_EffectPlay. Each update_ method that uses it turns
        /// Wait into Play1 on its first frame, mostly with MemTime = -1 so the one-shot effects
        /// fire while MemTime &lt; 0. Only the two box-click phases pass through Play2.
        /// </summary>
        private enum eDungeonClearEffectPlay
        {
            Wait = 0,
            Play1,
            Play2,
            End,
        }

        const float MemStartFistWaitTime = 0.2f;
        /// <summary>
        /// Duration in seconds of every slide in the box sequences. Positions are interpolated as
        /// distance * MemTime / 0.2, so a 300-unit slide stands at 150 when MemTime is 0.1.
        /// </summary>
        const float MemStartFirstMoveTime = 0.2f;
        /// <summary>
        /// Divisor for the rise speed of revealed previews. The picked preview climbs 140 units per
        /// 0.6 s, about 233 per second, and the others climb 100 per 0.6 s, about 167 per second.
        /// </summary>
        const float MemStartFirstStayTime = 0.6f;
        /// <summary>
        /// Seconds over which update_Start_Reward counts gold and experience up from zero to the
        /// totals in CClearItemData.
        /// </summary>
        const float MemRewardExpTime = 3.0f;

        //	PRIVATE	:
        private bool MemisRankBattle;
        /// <summary>
        /// Together with MemisRankBattle above, these flags are copied from SDungeonClearInputData
        /// by Init and Open and reset to false by Close. They choose the branch taken by every
        /// later step: world boss, rank battle or ordinary dungeon, victory or defeat.
        /// </summary>
        private bool MemIsWorldBoss;
        private bool MemIsBattleWin;
        /// <summary>
        /// When set, the retry, next and OK buttons write clear codes 11 to 13 instead of 1 to 3.
        /// The tally layout also hides Retry and checks the tower floor before it offers Next.
        /// </summary>
        private bool MemIsImmediately;

        /// <summary>
        /// Set by the Retry button of the box panel. From then on ClickItem records into
        /// MemAnotherClickBoxNum, and SetItemData, ClickItem_Inner and SetRewardData use the
        /// two-box layout. Close clears it only after a victory.
        /// </summary>
        private bool MemIsBoxClickAnother;
        /// <summary>
        /// Filled by SetRewardData from the quest list. When a quest is in the Success state,
        /// SetData shows its name in the bubble over the home button.
        /// </summary>
        private bool MemIsQuestSuccess;
        private string MemSuccessQuestName;
        private bool MemLoadEffect_hfx_ui_treasure_chest_01;
        private bool MemLoadEffect_hfx_ui_sword_line01;

        /// <summary>
        /// Random 0 or 1 drawn on a defeat in SetData(Start_Reward). It selects the help texture
        /// and captions, and ClickBtn_Reward turns it into clear code 5 or 6.
        /// </summary>
        private int MemLoseMoveNumber;
        /// <summary>
        /// Effect instances created once in Init from prefabs and destroyed in Close; each stays
        /// null if its prefab cannot be loaded. Win and Fail sit at the camera centre, while Win2
        /// and Fail2 sit at the offset (-480, 275).
        /// </summary>
        private GameObject MemEffect_Win;
        private GameObject MemEffect_Win2;
        private GameObject MemEffect_Fail;
        private GameObject MemEffect_Fail2;

        //순위전
        private GameObject MemRankbattleWinTitle;
        private GameObject MemRankbattleLoseTitle;
        /// <summary>
        /// Rank-battle buttons. BattleReady and Home are handled by ClickBtn_Reward, and OK by
        /// RankClickBtn_Reward.
        /// </summary>
        private UIButton MemRBBattleReady;
        private UIButton MemRBOk;
        private UIButton MemRBHome;

        /// <summary>
        /// Whole rank-battle result panel. It is hidden for every other result and shown by
        /// SetData(Show_RankBattle).
        /// </summary>
        private GameObject MemRankBattleWin;//순위전 보상 창

        private Transform MemBoxGroup;//신상자 오픈 창
        /// <summary>
        /// The three clickable boxes. Their sellectIconNum switches between 1 and 0 to change the
        /// icon shown, and their BoxColliders decide whether a click can reach ClickItem.
        /// </summary>
        private UIImagesIcon MemBox_Left;
        private UIImagesIcon MemBox_Center;
        private UIImagesIcon MemBox_Right;
        private UIButton MemBoxGroup_OkBtn;
        /// <summary>
        /// Buys a second pick. It is shown only while MemIsPlayTowerOfGhosts is false, and it is
        /// greyed with its collider off when cash is below MemBoxBuyMoney.
        /// </summary>
        private UIButton MemBoxGroup_RetryBtn;
        private UILabel MemBoxGroup_RetryText;

        private UILabel MemRankBattleResultLv;//순위전 승리 창
        private UILabel MemRankBattleResultName;
        private UILabel MemRankBattleScore;
        private UILabel MemRankBattleTime;
        private UITexture MemRankBattleRankTexture;

        /// <summary>
        /// Rank result rows: the win group has three label/score pairs and the lose group two.
        /// Index 0 shows the point change and index 1 the streak.
        /// </summary>
        private UILabel[] MemRankBattleWinTexts = new UILabel[3];
        private UILabel[] MemRankBattleWinResultTexts = new UILabel[3];
        private UILabel[] MemRankBattleLoseTexts = new UILabel[2];
        private UILabel[] MemRankBattleLoseResultTexts = new UILabel[2];

        /// <summary>
        /// Win and lose text groups of the rank panel; Show_RankBattle shows one of them according
        /// to MemIsBattleWin.
        /// </summary>
        private GameObject MemRankBattleWinTextGroup;
        private GameObject MemRankBattleLoseTextGroup;

        /// <summary>
        /// Level and texture arrays have four entries, the player plus three soldiers, but the
        /// enchant array has three. MemRankBattleSlotEnchant[i] therefore belongs to slot i + 1.
        /// </summary>
        private UILabel[] MemRankBattleSlotLv = new UILabel[4];
        private UILabel[] MemRankBattleSlotEnchant = new UILabel[3];
        private UITexture[] MemRankBattleTexture = new UITexture[4];

        /// <summary>
        /// Tally panel holding the titles, portraits, reward slots, dungeon buttons and the
        /// world-boss widgets; the dungeon and boss layouts toggle different parts of it.
        /// </summary>
        private Transform MemCharGroup;//승리창
        private GameObject MemCharGroup_Btn;
        private UIButton MemCharGroup_HomeBtn;
        private GameObject MemCharGroup_HomeBtn_quest;
        private UILabel MemCharGroup_HomeBtn_questtext;
        private UIButton MemCharGroup_NextBtn;
        private UIButton MemCharGroup_OkBtn;
        private UIButton MemCharGroup_RetryBtn;
        private UIImagesIcon MemCharGroup_NextIcon;
        /// <summary>
        /// One CClearCharacterInfo per portrait. Index 0 is the player, and indexes 1 to 3 are the
        /// soldiers with the same numbers passed to cRegistSoldier.GetData.
        /// </summary>
        private CClearCharacterInfo[] MemCharData = new CClearCharacterInfo[4];

        /// <summary>
        /// Title and world-boss nodes inside CharGroup. SetData shows the dungeon parts or the boss
        /// parts, never both.
        /// </summary>
        private Transform MemCharGroup_WinTitle;
        private Transform MemCharGroup_LoseTitle;
        private Transform MemCharGroup_WorldBossInfo;
        private Transform MemCharGroup_WorldBossBtn;
        private UIButton MemCharGroup_WorldBossOkBtn;
        private UIButton MemCharGroup_WorldBossRedungeonBtn;
        private UIButton MemCharGroup_WorldBossRewardBtn;
        private UIButton MemCharGroup_WorldBossRecordBtn;

        /// <summary>
        /// Gold and experience labels rewritten every frame of the tally count-up.
        /// </summary>
        private UILabel MemRewardExp;//보상 창
        private UILabel MemRewardGold;

        private Transform MemRewardWingroup;
        private Transform MemRewardLosegroup;
        private UIButton MemRewardLoseGoTown;
        private UITexture MemRewardLoseTex;
        private UILabel MemRewardLoseName;
        private UILabel MemRewardLoseBtnText;

        /// <summary>
        /// Two slots for the final reward summary. Slot 0 always shows MemUpClick, and slot 1 shows
        /// the second-pick reward only when a second box was bought.
        /// </summary>
        private Transform[] MemRewardSlot = new Transform[2];
        private UILabel[] MemRewardCount = new UILabel[2];
        private UILabel[] MemRewardEnchant = new UILabel[2];
        private UILabel[] MemRewardName = new UILabel[2];
        private UITexture[] MemRewardTexture = new UITexture[2];

        /// <summary>
        /// Banners and the preview popup. Their name and name2 children are toggled so that only
        /// the victory or the defeat caption plays.
        /// </summary>
        private Transform MemResultObj;//승리-텍스트
        private Transform MemResultObj2;//승리-사운드
        private Transform MemResultPopup;//전리품 획득

        /// <summary>
        /// Item previews under the boxes: index 0 is left, 1 centre and 2 right. These are the same
        /// box numbers that ClickItem stores.
        /// </summary>
        private Transform[] MemItemGroup = new Transform[3];
        private UILabel[] MemItemName = new UILabel[3];
        private UILabel[] MemItemCount = new UILabel[3];
        private UITexture[] MemItemTexture = new UITexture[3];

        /// <summary>
        /// Index of the box picked first (0 left, 1 centre, 2 right), or -1 while none is picked.
        /// It indexes MemItemGroup in the click phase, so ClickItem must set it before that phase
        /// runs.
        /// </summary>
        private int MemFirstClickBoxNum = -1;
        /// <summary>
        /// Index of the box picked in the paid second round, 0 or 1 only because just two boxes
        /// remain clickable; -1 while none is picked. Close turns it into the byte sent with
        /// OnSendDungeonOut.
        /// </summary>
        private int MemAnotherClickBoxNum = -1;
        /// <summary>
        /// Guard that lets ClickBtn_Reward act on the first press only; only Init sets it back to
        /// false.
        /// </summary>
        private bool MemIsClickRewardBtn = false;

        //	PUBLIC	:
        public eDungeonClearState MemState;
        /// <summary>
        /// Sub-phase fields for the box sequences, the reward tally and the shared effect timing.
        /// The phase entries in SetData and the update_ methods reset them.
        /// </summary>
        private eDungeonClearState_StartBox MemState_StartBox;
        private eDungeonClearStart_Reward MemState_Reward;
        private eDungeonClearEffectPlay MemState_EffectPlay;

        /// <summary>
        /// Set by ClickItem on any box click and exposed through GetBoxClickState; no method here
        /// sets it back to false.
        /// </summary>
        private bool MemBoxClickState;
        /// <summary>
        /// Transform of the box clicked last. The sword and flash effects are positioned from it.
        /// </summary>
        private Transform MemClickBox;
        /// <summary>
        /// The single flash effect instance. BoxOpenEffectFlash creates it only while it is null,
        /// and ClickBtn_Box destroys it.
        /// </summary>
        private GameObject MemEffect;

        /// <summary>
        /// Shared phase timer in seconds. A negative value means "fire this phase's start effects
        /// now" in several phases, so each phase entry sets it (to -1, -0.5 or 0) before it counts
        /// up with Time.deltaTime.
        /// </summary>
        private float MemTime;
        /// <summary>
        /// Rise timers for revealed previews. OpenBox runs for the picked preview from the first
        /// reveal frame, and NOpenBox runs for the others from the second reveal (Play2).
        /// </summary>
        private float MemTime_OpenBox;
        private float MemTime_NOpenBox;

        /// <summary>
        /// Scratch vector reused for almost every local position written here. Each use sets all
        /// three components before the assignment, so no value carries over between uses.
        /// </summary>
        private Vector3 MemPosition;

        /// <summary>
        /// Interpolated coordinates for the slide animations. The centre x values stay 0 through
        /// the first sequence, so the centre box and preview move only vertically until Move2
        /// writes CenterBox_x.
        /// </summary>
        private float MemCurrentPointValue_LeftBox_x;
        private float MemCurrentPointValue_CenterBox_x;
        private float MemCurrentPointValue_RightBox_x;
        private float MemCurrentPointValue_LeftBox_y;
        private float MemCurrentPointValue_CenterBox_y;
        private float MemCurrentPointValue_RightBox_y;

        /// <summary>
        /// Height of the rising preview computed for the current frame.
        /// </summary>
        private float MemBoxClickValue;

        /// <summary>
        /// Step counter for the Stay sub-phase of the first box sequence. Step 0 starts the right
        /// preview's tween, steps 1 to 3 slide the right, centre and left previews into the middle,
        /// and step 4 waits for the centre preview to reach y = -400.
        /// </summary>
        private int Memboxcount;
        /// <summary>
        /// Gold and experience values currently shown by the tally count-up.
        /// </summary>
        private int MemGetGoldValue;
        private int MemGetExpValue;
        /// <summary>
        /// True from a box click until the revealed previews settle or a box-panel button is
        /// pressed. The click phases animate only while it is set.
        /// </summary>
        private bool MemIsBoxClick;
        /// <summary>
        /// Keeps update_Start_First from rebuilding its waiting layout every frame while the
        /// dungeon-clear data has not arrived.
        /// </summary>
        private bool MemWaitChange;

        /// <summary>
        /// Remaining seconds of the world-boss room, as last computed by PointTimer. Zero or below
        /// means the time is up.
        /// </summary>
        private long MemReturnTime;

        /// <summary>
        /// Seeds the scratch vector only; widget references are cached in Init.
        /// </summary>
        public CUI_DungeonClear()
        {
            MemPosition = Vector3.zero;
        }

        public override bool BeforeLoading()
        {
            return (true);
        }

        /// <summary>
        /// Caches widgets under MemWin's "Clear" child, fills the fixed captions from the game-text
        /// table, wires the click handlers and prepares the effect instances. Every FindChild path
        /// must exist in the prefab: a missing node makes the following .gameObject or GetComponent
        /// call throw, and Init stops before base.Init().
        /// </summary>
        public override void Init()
        {
            // Resets the one-shot guard of ClickBtn_Reward. Open does not reset it, so once set it
            // stays set until Init runs again.
            MemIsClickRewardBtn = false;

            SDungeonClearInputData data =(SDungeonClearInputData)MemData;

            MemIsWorldBoss = data.MemIsWorldBoss;
            MemIsBattleWin = data.MemIsBattleWin;
            MemIsImmediately = data.MemIsImmediately;
            MemisRankBattle = data.MemisRankBattle;

            // All lookups below are relative to this node.
            Transform tempWin = MemWin.transform.FindChild("Clear");
            //순위전 
            MemRankBattleWin = tempWin.FindChild("RankBattleGroup").gameObject;
            // The rank panel has separate win and lose titles that get the same captions;
            // Show_RankBattle decides which one is visible.
            MemRankbattleWinTitle = MemRankBattleWin.transform.FindChild("Title").gameObject;
            MemRankbattleWinTitle.transform.FindChild("name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2055);
            MemRankbattleWinTitle.transform.FindChild("rankbattletext").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1792);
            MemRankbattleLoseTitle = MemRankBattleWin.transform.FindChild("LoseTitle").gameObject;
            MemRankbattleLoseTitle.transform.FindChild("name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2055);
            MemRankbattleLoseTitle.transform.FindChild("rankbattletext").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1792);

            MemRankBattleResultLv = MemRankBattleWin.transform.FindChild("RankBattle_Info/Left/Titles/LevelText").GetComponent<UILabel>();
            MemRankBattleResultName = MemRankBattleWin.transform.FindChild("RankBattle_Info/Left/Titles/NameText").GetComponent<UILabel>();
            MemRankBattleScore = MemRankBattleWin.transform.FindChild("RankBattle_Info/Right/ScoreGroup/ScoreText").GetComponent<UILabel>();
            MemRankBattleTime = MemRankBattleWin.transform.FindChild("RankBattle_Info/Left/BattleTime/value").GetComponent<UILabel>();

            MemRankBattleWin.transform.FindChild("RankBattle_Info/Left/BattleTime").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2044);
            MemRankBattleWin.transform.FindChild("RankBattle_Info/Right/TitleText").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2057);

            MemRankBattleWinTextGroup = MemRankBattleWin.transform.FindChild("RankBattle_Info/Right/ScoreGroup/win").gameObject;
            MemRankBattleWinTextGroup.transform.FindChild("ResultText1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2058);
            MemRankBattleWinTextGroup.transform.FindChild("ResultText3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2059);

            MemRankBattleLoseTextGroup = MemRankBattleWin.transform.FindChild("RankBattle_Info/Right/ScoreGroup/lose").gameObject;
            MemRankBattleLoseTextGroup.transform.FindChild("ResultText1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2062);

            // Fills ResultText1 to 3 and ResultScoreText1 to 3 of the win group. The node names
            // are 1-based while the arrays are 0-based.
            for (int i = 0; i < 3; ++i)
            {
                MemRankBattleWinTexts[i] = MemRankBattleWin.transform.FindChild("RankBattle_Info/Right/ScoreGroup/win/ResultText" + (i + 1)).GetComponent<UILabel>();
                MemRankBattleWinResultTexts[i] = MemRankBattleWin.transform.FindChild("RankBattle_Info/Right/ScoreGroup/win/ResultScoreText" + (i + 1)).GetComponent<UILabel>();
            }

            // The lose group has only two rows, so its arrays have two entries.
            for (int i = 0; i < 2; ++i)
            {
                MemRankBattleLoseTexts[i] = MemRankBattleWin.transform.FindChild("RankBattle_Info/Right/ScoreGroup/lose/ResultText" + (i + 1)).GetComponent<UILabel>();
                MemRankBattleLoseResultTexts[i] = MemRankBattleWin.transform.FindChild("RankBattle_Info/Right/ScoreGroup/lose/ResultScoreText" + (i + 1)).GetComponent<UILabel>();
            }

            MemRankBattleRankTexture = MemRankBattleWin.transform.FindChild("RankBattle_Info/Left/Titles/RankTexture/RankingTexture").GetComponent<UITexture>();

            // Slot names are 1-based, and index 0 (Slot01) is the player's portrait.
            string[] slotname = { "Slot01", "Slot02", "Slot03", "Slot04" };

            for (int i = 0; i < 4; ++i)
            {
                MemRankBattleSlotLv[i] = MemRankBattleWin.transform.FindChild("RankBattle_Info/Left/CharSlots/" + slotname[i] + "/level").GetComponent<UILabel>();
                MemRankBattleTexture[i] = MemRankBattleWin.transform.FindChild("RankBattle_Info/Left/CharSlots/" + slotname[i] + "/tex_Char").GetComponent<UITexture>();
            }
            
            // Enchant labels exist only under Slot02 to Slot04, hence slotname[i + 1]; enchant
            // index 0 is the first soldier's slot.
            for (int i = 0; i < 3; ++i)
            {
                MemRankBattleSlotEnchant[i] = MemRankBattleWin.transform.FindChild("RankBattle_Info/Left/CharSlots/" + slotname[i+1] + "/enchant").GetComponent<UILabel>();
            }

            MemRBBattleReady = MemRankBattleWin.transform.FindChild("Button/BattleReadyBtn").GetComponent<UIButton>();
            MemRBBattleReady.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2060);
            MemRBOk = MemRankBattleWin.transform.FindChild("Button/OkBtn").GetComponent<UIButton>();
            MemRBOk.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1940);
            MemRBHome = MemRankBattleWin.transform.FindChild("Button/HomeBtn").GetComponent<UIButton>();
            MemRBHome.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2061);
            // BattleReady and Home share ClickBtn_Reward, which writes codes 31 and 4. OK goes to
            // RankClickBtn_Reward, which writes code 30.
            UIEventListener.Get(MemRBBattleReady.gameObject).onClick = ClickBtn_Reward;
            UIEventListener.Get(MemRBOk.gameObject).onClick = RankClickBtn_Reward;
            UIEventListener.Get(MemRBHome.gameObject).onClick = ClickBtn_Reward;
            

            //신 보상 상자
            MemBoxGroup = tempWin.FindChild("BoxGroup");
            MemBoxGroup.FindChild("Sellect_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2027);
            // All three boxes share ClickItem, which tells them apart by GameObject name:
            // Box_Left, Box_Mid or Box_Right.
            MemBox_Left = MemBoxGroup.FindChild("Box/Box_Left").GetComponent<UIImagesIcon>(); UIEventListener.Get(MemBox_Left.gameObject).onClick = ClickItem;
            MemBox_Center = MemBoxGroup.FindChild("Box/Box_Mid").GetComponent<UIImagesIcon>(); UIEventListener.Get(MemBox_Center.gameObject).onClick = ClickItem;
            MemBox_Right = MemBoxGroup.FindChild("Box/Box_Right").GetComponent<UIImagesIcon>(); UIEventListener.Get(MemBox_Right.gameObject).onClick = ClickItem;

            MemBoxGroup_OkBtn = MemBoxGroup.FindChild("Button/OK_Btn").GetComponent<UIButton>();
            MemBoxGroup_OkBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1940);
            // OK and Retry share ClickBtn_Box, which also dispatches on the GameObject name.
            UIEventListener.Get(MemBoxGroup_OkBtn.gameObject).onClick = ClickBtn_Box;

            MemBoxGroup_RetryBtn = MemBoxGroup.FindChild("Button/Retry_Btn").GetComponent<UIButton>();
            MemBoxGroup_RetryBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2028);
            UIEventListener.Get(MemBoxGroup_RetryBtn.gameObject).onClick = ClickBtn_Box;

            // Price label on the Retry button, rewritten from MemBoxBuyMoney each time the boxes
            // finish opening.
            MemBoxGroup_RetryText = MemBoxGroup.FindChild("Button/Retry_Btn/Gold/Gold_Text").GetComponent<UILabel>();
            
            //슬롯
            MemCharGroup = tempWin.FindChild("CharGroup");
            // Parent of the dungeon buttons. The world-boss layouts hide it as a whole and show
            // the boss buttons instead.
            MemCharGroup_Btn = MemCharGroup.FindChild("Button").gameObject;
            MemCharGroup_HomeBtn = MemCharGroup.FindChild("Button/HomeBtn").GetComponent<UIButton>();
            MemCharGroup_HomeBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2035);
            UIEventListener.Get(MemCharGroup_HomeBtn.gameObject).onClick = ClickBtn_Reward;

            // Quest bubble over the home button. SetData(Start_Reward) shows it only when
            // SetRewardData found a completed quest.
            MemCharGroup_HomeBtn_quest = MemCharGroup.FindChild("Button/HomeBtn/Bubble").gameObject;
            MemCharGroup_HomeBtn_quest.transform.FindChild("Up_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2035);
            MemCharGroup_HomeBtn_questtext = MemCharGroup.FindChild("Button/HomeBtn/Bubble/Down_Text").GetComponent<UILabel>();

            MemCharGroup_NextBtn = MemCharGroup.FindChild("Button/NextDungeonBtn").GetComponent<UIButton>();
            MemCharGroup_NextIcon = MemCharGroup.FindChild("Button/NextDungeonBtn/Background").GetComponent<UIImagesIcon>();
            // Next, OK and Retry go to ClickBtn_Reward, which keys off the names NextDungeonBtn,
            // OkBtn and ReDungeonBtn. Renaming one of these nodes in the prefab leaves its button
            // without an effect.
            UIEventListener.Get(MemCharGroup_NextBtn.gameObject).onClick = ClickBtn_Reward;

            MemCharGroup_OkBtn = MemCharGroup.FindChild("Button/OkBtn").GetComponent<UIButton>();
            MemCharGroup_OkBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1933);
            UIEventListener.Get(MemCharGroup_OkBtn.gameObject).onClick = ClickBtn_Reward;

            MemCharGroup_RetryBtn = MemCharGroup.FindChild("Button/ReDungeonBtn").GetComponent<UIButton>();
            MemCharGroup_RetryBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2034);
            UIEventListener.Get(MemCharGroup_RetryBtn.gameObject).onClick = ClickBtn_Reward;

            // Each CharGroupN node holds one portrait; N matches MemCharData[N] and the soldier
            // number N.
            Transform groupTransform = MemCharGroup.FindChild("Char_Info/CharGroup0");
            MemCharData[0] = new CClearCharacterInfo(groupTransform);
            groupTransform = MemCharGroup.FindChild("Char_Info/CharGroup1");
            MemCharData[1] = new CClearCharacterInfo(groupTransform);
            groupTransform = MemCharGroup.FindChild("Char_Info/CharGroup2");
            MemCharData[2] = new CClearCharacterInfo(groupTransform);
            groupTransform = MemCharGroup.FindChild("Char_Info/CharGroup3");
            MemCharData[3] = new CClearCharacterInfo(groupTransform);

            //슬롯-타이틀
            MemCharGroup_WinTitle = MemCharGroup.FindChild("Title");
            MemCharGroup_WinTitle.FindChild("name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2029);
            MemCharGroup_LoseTitle = MemCharGroup.FindChild("LoseTitle");
            MemCharGroup_LoseTitle.FindChild("name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2029);



            //세계수 정보
            MemCharGroup_WorldBossInfo = MemCharGroup.FindChild("WorldBoss_Info");
            MemCharGroup_WorldBossInfo.FindChild("BossInfo/dungeontime").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1934);
            MemCharGroup_WorldBossInfo.FindChild("BossInfo/battlecount").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2042);
            MemCharGroup_WorldBossInfo.FindChild("BossInfo/accountdamage").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2043);
            MemCharGroup_WorldBossInfo.FindChild("BossInfo/battletime").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2044);



            MemCharGroup_WorldBossRecordBtn = MemCharGroup_WorldBossInfo.FindChild("BossInfo/Recordbtn").GetComponent<UIButton>();
            MemCharGroup_WorldBossRecordBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2041);
            // Opens the world-boss record popup that is registered at the end of Init.
            UIEventListener.Get(MemCharGroup_WorldBossRecordBtn.gameObject).onClick = RecordDelegate;

            MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/Back/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2030);
            MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/findreward/name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2049);
            MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/joinreward/name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2050);
            MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/mvpreward/name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2051);
            MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/lastreward/name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2052);

            MemCharGroup_WorldBossInfo.FindChild("Reward/losegroup/name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2040);
            MemCharGroup_WorldBossInfo.FindChild("Reward/losegroup/Bg_name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2046);
            MemCharGroup_WorldBossInfo.FindChild("Reward/losegroup/LoseOkbtn/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2047);

            // The world-boss buttons also go through ClickBtn_Reward, under the names
            // WorldBossOkBtn, WorldBossReDungeonBtn and WorldBossRewardBtn, for codes 21 to 23.
            MemCharGroup_WorldBossBtn = MemCharGroup.FindChild("WorldBossButton");
            MemCharGroup_WorldBossOkBtn = MemCharGroup_WorldBossBtn.FindChild("WorldBossOkBtn").GetComponent<UIButton>();
            MemCharGroup_WorldBossOkBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1933);
            UIEventListener.Get(MemCharGroup_WorldBossOkBtn.gameObject).onClick = ClickBtn_Reward;

            MemCharGroup_WorldBossRedungeonBtn = MemCharGroup_WorldBossBtn.FindChild("WorldBossReDungeonBtn").GetComponent<UIButton>();
            MemCharGroup_WorldBossRedungeonBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2045);
            UIEventListener.Get(MemCharGroup_WorldBossRedungeonBtn.gameObject).onClick = ClickBtn_Reward;

            

            MemCharGroup_WorldBossRewardBtn = MemCharGroup_WorldBossBtn.FindChild("WorldBossRewardBtn").GetComponent<UIButton>();
            MemCharGroup_WorldBossRewardBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1937);
            UIEventListener.Get(MemCharGroup_WorldBossRewardBtn.gameObject).onClick = ClickBtn_Reward;

            // MemNowRoom is read on every Init, whatever kind of battle ended. A boss HP of 0
            // builds the record data with true, and any other HP with false. RecordDelegate
            // repeats the test at click time and does not read the parameter stored here.
            if (0 == CWorldBossManager.GetInstance.MemNowRoom.bosshp)
            {
                CWorldBossData tempdata = new CWorldBossData(true, CWorldBossManager.GetInstance.MemNowRoom);
                UIEventListener.Get(MemCharGroup_WorldBossRecordBtn.gameObject).parameter = tempdata;
            }
            else
            {
                CWorldBossData tempdata = new CWorldBossData(false, CWorldBossManager.GetInstance.MemNowRoom);
                UIEventListener.Get(MemCharGroup_WorldBossRecordBtn.gameObject).parameter = tempdata;
            }


            //슬롯-보상

            MemRewardExp = MemCharGroup.FindChild("Compensation/wingroup/Exp_Text").GetComponent<UILabel>();
            MemRewardGold = MemCharGroup.FindChild("Compensation/wingroup/Gold_Text").GetComponent<UILabel>();

            // Reward summary slots. SetRewardData shows slot 1 only after a second pick and
            // otherwise centres slot 0.
            MemRewardSlot[0] = MemCharGroup.FindChild("Compensation/wingroup/Slot0");
            MemRewardEnchant[0] = MemCharGroup.FindChild("Compensation/wingroup/Slot0/enchant").GetComponent<UILabel>();
            MemRewardCount[0] = MemCharGroup.FindChild("Compensation/wingroup/Slot0/Count").GetComponent<UILabel>();
            MemRewardName[0] = MemCharGroup.FindChild("Compensation/wingroup/Slot0/name").GetComponent<UILabel>();
            MemRewardTexture[0] = MemCharGroup.FindChild("Compensation/wingroup/Slot0/tex_Item").GetComponent<UITexture>();
            MemRewardSlot[1] = MemCharGroup.FindChild("Compensation/wingroup/Slot1");
            MemRewardCount[1] = MemCharGroup.FindChild("Compensation/wingroup/Slot1/Count").GetComponent<UILabel>();
            MemRewardEnchant[1] = MemCharGroup.FindChild("Compensation/wingroup/Slot1/enchant").GetComponent<UILabel>();
            MemRewardName[1] = MemCharGroup.FindChild("Compensation/wingroup/Slot1/name").GetComponent<UILabel>();
            MemRewardTexture[1] = MemCharGroup.FindChild("Compensation/wingroup/Slot1/tex_Item").GetComponent<UITexture>();

            MemRewardWingroup = MemCharGroup.FindChild("Compensation/wingroup");
            // Captions of the victory reward group; the defeat group below gets its own.
            MemRewardWingroup.FindChild("Back/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1479);

            MemRewardWingroup.FindChild("Back/Title_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2031);
            MemRewardWingroup.FindChild("Back/Title_Text2").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2032);

            // Defeat panel. Its texture, name and button caption are chosen for each defeat in
            // SetData(Start_Reward).
            MemRewardLosegroup = MemCharGroup.FindChild("Compensation/losegroup");
            MemRewardLosegroup.FindChild("name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2040);

            MemRewardLoseTex = MemRewardLosegroup.FindChild("Bg/tex_Help").GetComponent<UITexture>();
            MemRewardLoseName = MemRewardLosegroup.FindChild("Bg/name").GetComponent<UILabel>();
            MemRewardLoseBtnText = MemRewardLosegroup.FindChild("LoseOkbtn/Label").GetComponent<UILabel>();
            MemRewardLoseGoTown = MemRewardLosegroup.FindChild("LoseOkbtn").GetComponent<UIButton>();

            // LoseOkbtn is dispatched by name in ClickBtn_Reward, which maps MemLoseMoveNumber to
            // code 5 or 6.
            UIEventListener.Get(MemRewardLoseGoTown.gameObject).onClick = ClickBtn_Reward;


            //area0-승리텍스트
            MemResultObj = tempWin.FindChild("Result");
            // Result holds the first-stage victory caption ("name") and defeat caption ("name2");
            // the opening phases hide one and animate the other.
            MemResultObj.FindChild("name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2023);
            MemResultObj.FindChild("name2").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2024);

            //area0-승리사운드
            MemResultObj2 = tempWin.FindChild("Result2");
            // Result2 is the second-stage banner with the same name/name2 split. The tally,
            // world-boss and rank phases play it.
            MemResultObj2.FindChild("name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2025);
            MemResultObj2.FindChild("name2").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2026);

            //area0-전리품 획득
            MemResultPopup = tempWin.FindChild("Result_Popup");
            // Previews under the boxes, indexed by box number throughout: 0 left, 1 middle, 2
            // right.
            MemItemGroup[0] = MemResultPopup.FindChild("bg_item_L");
            MemItemCount[0] = MemResultPopup.FindChild("bg_item_L/Count").GetComponent<UILabel>();
            MemItemName[0] = MemResultPopup.FindChild("bg_item_L/name").GetComponent<UILabel>();
            MemItemTexture[0] = MemResultPopup.FindChild("bg_item_L/Slot/tex_Item").GetComponent<UITexture>();
            MemItemGroup[1] = MemResultPopup.FindChild("bg_item_M");
            MemItemCount[1] = MemResultPopup.FindChild("bg_item_M/Count").GetComponent<UILabel>();
            MemItemName[1] = MemResultPopup.FindChild("bg_item_M/name").GetComponent<UILabel>();
            MemItemTexture[1] = MemResultPopup.FindChild("bg_item_M/Slot/tex_Item").GetComponent<UITexture>();
            MemItemGroup[2] = MemResultPopup.FindChild("bg_item_R");
            MemItemCount[2] = MemResultPopup.FindChild("bg_item_R/Count").GetComponent<UILabel>();
            MemItemName[2] = MemResultPopup.FindChild("bg_item_R/name").GetComponent<UILabel>();
            MemItemTexture[2] = MemResultPopup.FindChild("bg_item_R/Slot/tex_Item").GetComponent<UITexture>();
            
            // The effect prefabs are instantiated once here, parented to UI cameras, scaled to 360
            // and left inactive. The phases switch them off and on and then call Animation.Play to
            // replay them. A prefab that cannot be loaded leaves its field null.
            GameObject tempObj = (GameObject)Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-win01");
            if (null != tempObj)
            {
                MemEffect_Win = UnityEngine.Object.Instantiate(tempObj) as GameObject;
                MemEffect_Win.transform.parent = CNGUIMngr.GetInstance.GetUICamera(1).transform;
                MemEffect_Win.transform.localPosition = Vector3.zero;
                MemEffect_Win.transform.localScale = new Vector3(360.0f, 360.0f, 360.0f);
                MemEffect_Win.SetActive(false);
            }

            tempObj = (GameObject)Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-win02");
            if (null != tempObj)
            {
                MemEffect_Win2 = UnityEngine.Object.Instantiate(tempObj) as GameObject;
                // Win2 alone is parented to UI camera 2; the other three effects go under camera
                // 1.
                MemEffect_Win2.transform.parent = CNGUIMngr.GetInstance.GetUICamera(2).transform;
                MemEffect_Win2.transform.localPosition = new Vector3(-480, 275, 0);
                MemEffect_Win2.transform.localScale = new Vector3(360.0f, 360.0f, 360.0f);
                MemEffect_Win2.SetActive(false);
            }

            tempObj = (GameObject)Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-lose01");
            if (null != tempObj)
            {
                MemEffect_Fail = UnityEngine.Object.Instantiate(tempObj) as GameObject;
                MemEffect_Fail.transform.parent = CNGUIMngr.GetInstance.GetUICamera(1).transform;
                MemEffect_Fail.transform.localPosition = Vector3.zero;
                MemEffect_Fail.transform.localScale = new Vector3(360.0f, 360.0f, 360.0f);
                MemEffect_Fail.SetActive(false);
            }

            tempObj = (GameObject)Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-lose02");
            if (null != tempObj)
            {
                MemEffect_Fail2 = UnityEngine.Object.Instantiate(tempObj) as GameObject;
                MemEffect_Fail2.transform.parent = CNGUIMngr.GetInstance.GetUICamera(1).transform;
                MemEffect_Fail2.transform.localPosition = new Vector3(-480, 275, 0);
                MemEffect_Fail2.transform.localScale = new Vector3(360.0f, 360.0f, 360.0f);
                MemEffect_Fail2.SetActive(false);
            }

            // Registers the record popup class under "WorldBoss_PopupWin". RecordDelegate looks it
            // up in CNGUIMngr.MemGUIList by that key, so this registration must happen before the
            // record button can be used.
            CUIWorldBossRecord windata = new CUIWorldBossRecord();
            CNGUIMngr.GetInstance.SetUIClass("WorldBoss_PopupWin", (INGUIWin)windata);

            // Base initialisation runs last, after every reference above is cached.
            base.Init();
        }

        /// <summary>
        /// Reloads the result flags from MemData, resets the time scale and closes the chat and
        /// top-left windows if they are open. It then starts either the victory opening
        /// (Start_First) or the defeat effect (BattleFailEffect).
        /// </summary>
        public override void Open()
        {
            SDungeonClearInputData data = (SDungeonClearInputData)MemData;

            MemIsWorldBoss = data.MemIsWorldBoss;
            MemIsBattleWin = data.MemIsBattleWin;
            MemIsImmediately = data.MemIsImmediately;
            MemisRankBattle = data.MemisRankBattle;

            // The phases advance with Time.deltaTime, which Unity scales by timeScale. Resetting
            // it to 1 makes every duration here run in real seconds, even if the battle had
            // changed the scale.
            Time.timeScale = 1.0f;
            base.Open();

            // A non-null result from GetClassAtOpen is taken to mean the window is open, and only
            // then is CloseGUI called.
            CNGUIChatPanel_New chatwin = CNGUIMngr.GetInstance.GetClassAtOpen<CNGUIChatPanel_New>("ChattingWin");
            if (null != chatwin)
            {
                CNGUIMngr.GetInstance.CloseGUI("ChattingWin");
            }

            CGUIMainLeft mainleftwin = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIMainLeft>("MainTopLeftWin");
            if (null != mainleftwin)
            {
                CNGUIMngr.GetInstance.CloseGUI("MainTopLeftWin");
            }

            // Victory: SetData(Start_First) shows only the Result banner, and update_Start_First
            // plays it on the next Update.
            if (true == MemIsBattleWin)
            {
                MemState = eDungeonClearState.Start_First;
                SetData();
            }
            else
            {
                if (false == MemIsBattleWin)
                {
                    // Defeat: every panel is hidden, then Result is shown again with its victory
                    // caption off, so only name2 remains for update_BattleFail to animate.
                    MemRankBattleWin.SetActive(false);

                    MemBoxGroup.gameObject.SetActive(false);
                    MemCharGroup.gameObject.SetActive(false);
                    MemResultObj.gameObject.SetActive(false);
                    MemResultObj2.gameObject.SetActive(false);
                    MemResultPopup.gameObject.SetActive(false);

                    MemState = eDungeonClearState.BattleFailEffect;
                    MemState_EffectPlay = eDungeonClearEffectPlay.Wait;
                    MemResultObj.gameObject.SetActive(true);
                    MemResultObj.FindChild("name").gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Second stage of a world-boss result, entered from Before_WorldBoss. It switches
        /// CharGroup to the boss layout, then moves to Start_WorldBoss only when the manager flags
        /// report the needed data: MemGetBossReward and MemGetBossDamage on a win, MemGetBossDamage
        /// alone on a loss. Otherwise the state stays Before_WorldBoss, which no update_ method
        /// handles, so a later call is what moves it on.
        /// </summary>
        public void OpenReal()
        {
            // In any other state the call does nothing, so repeated calls after the switch are
            // harmless.
            if (MemState != eDungeonClearState.Before_WorldBoss)
            {
                return;
            }

            MemBoxGroup.gameObject.SetActive(false);
            MemCharGroup.gameObject.SetActive(false);
            MemResultObj.gameObject.SetActive(false);
            MemResultObj2.gameObject.SetActive(false);
            MemResultPopup.gameObject.SetActive(false);

            // Hides the dungeon portraits and reward area so that only the boss info and the boss
            // buttons remain under CharGroup.
            MemCharGroup_Btn.SetActive(false);
            MemCharGroup.FindChild("Char_Info").gameObject.SetActive(false);
            MemCharGroup.FindChild("Compensation").gameObject.SetActive(false);
            MemCharGroup_WorldBossInfo.gameObject.SetActive(true);
            MemCharGroup_WorldBossBtn.gameObject.SetActive(true);

            MemState_EffectPlay = eDungeonClearEffectPlay.Wait;

            if (CWorldBossManager.GetInstance.MemGetBossReward && CWorldBossManager.GetInstance.MemGetBossDamage && MemIsBattleWin)
            {
                MemState = eDungeonClearState.Start_WorldBoss;
                SetData();
            }
            else if (CWorldBossManager.GetInstance.MemGetBossDamage && MemIsBattleWin == false)
            {
                MemState = eDungeonClearState.Start_WorldBoss;
                SetData();
            }
        }

        /// <summary>
        /// Lays out the panels and resets the per-phase counters for the state already stored in
        /// MemState; callers set MemState first and then call this. It animates nothing itself. The
        /// matching update_ method does that on the next Update, or in the same frame when that
        /// method comes later in Update's fixed order.
        /// </summary>
        private void SetData()
        {
            switch (MemState)
            {
                case eDungeonClearState.None:
                    break;
                // Victory opening: only the Result banner is visible, with its defeat caption
                // hidden. MemRewardBoxFlag is raised on the GUI manager at the start of every
                // victory.
                case eDungeonClearState.Start_First:
                    //보물상자 들어갈수있다
                    CNGUIMngr.GetInstance.MemRewardBoxFlag = true;

                    MemRankBattleWin.gameObject.SetActive(false);

                    MemBoxGroup.gameObject.SetActive(false);
                    MemCharGroup.gameObject.SetActive(false);
                    MemResultObj.gameObject.SetActive(true);
                    MemResultObj2.gameObject.SetActive(false);
                    MemResultPopup.gameObject.SetActive(false);

                    MemState_EffectPlay = eDungeonClearEffectPlay.Wait;
                    MemResultObj.FindChild("name2").gameObject.SetActive(false);
                    break;
                // First box sequence: three closed boxes stacked at x = 0 with clicks disabled,
                // and three previews at (-300, -200), (0, -200) and (300, -200), ready to be
                // gathered under the boxes.
                case eDungeonClearState.Start_Box:

                    MemBoxGroup.gameObject.SetActive(true);
                    MemCharGroup.gameObject.SetActive(false);
                    MemResultObj.gameObject.SetActive(false);
                    MemResultObj2.gameObject.SetActive(false);
                    MemResultPopup.gameObject.SetActive(true);

                    MemItemGroup[0].gameObject.SetActive(true);
                    MemItemGroup[1].gameObject.SetActive(true);
                    MemItemGroup[2].gameObject.SetActive(true);

                    MemBox_Left.gameObject.SetActive(true);
                    MemBox_Center.gameObject.SetActive(true);
                    MemBox_Right.gameObject.SetActive(true);

                    MemBox_Left.sellectIconNum = 1;
                    MemBox_Center.sellectIconNum = 1;
                    MemBox_Right.sellectIconNum = 1;

                    MemBoxGroup_OkBtn.gameObject.SetActive(false);
                    MemBoxGroup_RetryBtn.gameObject.SetActive(false);
                    MemBoxGroup.FindChild("Sellect_Text").gameObject.SetActive(false);

                    MemBox_Left.GetComponent<BoxCollider>().enabled = false;
                    MemBox_Center.GetComponent<BoxCollider>().enabled = false;
                    MemBox_Right.GetComponent<BoxCollider>().enabled = false;

                    MemPosition.Set(-300, -200, MemItemGroup[0].localPosition.z);
                    MemItemGroup[0].transform.localPosition = MemPosition;
                    MemPosition.Set(0, -200, MemItemGroup[1].localPosition.z);
                    MemItemGroup[1].transform.localPosition = MemPosition;
                    MemPosition.Set(300, -200, MemItemGroup[2].localPosition.z);
                    MemItemGroup[2].transform.localPosition = MemPosition;

                    MemPosition.Set(0, MemBox_Left.transform.localPosition.y, MemBox_Left.transform.localPosition.z);
                    MemBox_Left.transform.localPosition = MemPosition;
                    MemPosition.Set(0, MemBox_Center.transform.localPosition.y, MemBox_Center.transform.localPosition.z);
                    MemBox_Center.transform.localPosition = MemPosition;
                    MemPosition.Set(0, MemBox_Right.transform.localPosition.y, MemBox_Right.transform.localPosition.z);
                    MemBox_Right.transform.localPosition = MemPosition;

                    // The "back" child marks a revealed preview. It stays hidden until
                    // ClickItem_Inner shows it for the picked box.
                    MemItemGroup[0].FindChild("back").gameObject.SetActive(false);
                    MemItemGroup[1].FindChild("back").gameObject.SetActive(false);
                    MemItemGroup[2].FindChild("back").gameObject.SetActive(false);

                    // With no box clicked yet, this assigns the three rewards to the previews in a
                    // random order through SetItemFirstRandom.
                    SetItemData(-1);

                    MemState_StartBox = eDungeonClearState_StartBox.Stay;
                    // Starting below zero gives a half-second pause before update_Start_Box starts
                    // the first tween.
                    MemTime = -0.5f;
                    MemCurrentPointValue_LeftBox_x = 0.0f;
                    MemCurrentPointValue_CenterBox_x = 0.0f;
                    MemCurrentPointValue_RightBox_x = 0.0f;
                    MemCurrentPointValue_LeftBox_y = 0.0f;
                    MemCurrentPointValue_CenterBox_y = 0.0f;
                    MemCurrentPointValue_RightBox_y = 0.0f;
                    break;
                // Waiting for the first pick: the effect phase goes back to Wait and both rise
                // timers are cleared, so the click phase starts fresh when ClickItem fires.
                case eDungeonClearState.Start_BoxClick:
                    MemBoxGroup.gameObject.SetActive(true);
                    MemCharGroup.gameObject.SetActive(false);
                    MemResultObj.gameObject.SetActive(false);
                    MemResultObj2.gameObject.SetActive(false);
                    MemResultPopup.gameObject.SetActive(true);

                    MemState_EffectPlay = eDungeonClearEffectPlay.Wait;
                    MemTime_OpenBox = 0.0f;
                    MemTime_NOpenBox = 0.0f;
                    break;
                // Second-pick setup: previews and buttons are hidden, the boxes show icon 0 with
                // full white tint, and the box sub-phase goes straight to Move so that
                // update_Start_BoxAnother slides the boxes together.
                case eDungeonClearState.Start_BoxAnother:
                    MemBoxGroup.gameObject.SetActive(true);
                    MemCharGroup.gameObject.SetActive(false);
                    MemResultObj.gameObject.SetActive(false);
                    MemResultObj2.gameObject.SetActive(false);
                    MemResultPopup.gameObject.SetActive(true);

                    MemItemGroup[0].gameObject.SetActive(false);
                    MemItemGroup[1].gameObject.SetActive(false);
                    MemItemGroup[2].gameObject.SetActive(false);

                    MemBoxGroup_OkBtn.gameObject.SetActive(false);
                    MemBoxGroup_RetryBtn.gameObject.SetActive(false);

                    MemBox_Left.sellectIconNum = 0;
                    MemBox_Center.sellectIconNum = 0;
                    MemBox_Right.sellectIconNum = 0;

                    MemBox_Left.target.color = new Color(1, 1, 1);
                    MemBox_Center.target.color = new Color(1, 1, 1);
                    MemBox_Right.target.color = new Color(1, 1, 1);

                    MemItemGroup[0].FindChild("back").gameObject.SetActive(false);
                    MemItemGroup[1].FindChild("back").gameObject.SetActive(false);
                    MemItemGroup[2].FindChild("back").gameObject.SetActive(false);

                    // In second-round mode, while MemAnotherClickBoxNum is still -1 (as it is at
                    // the start of the round), this call changes nothing.
                    SetItemData(-1);

                    Memboxcount = 0;

                    MemState_StartBox = eDungeonClearState_StartBox.Move;
                    MemTime = 0.0f;
                    break;
                // Waiting for the second pick. The two previews' alpha tweens are parked at value
                // 0, factor 1 and disabled, ready for ClickItem_Inner to play them in reverse.
                case eDungeonClearState.Start_BoxAnotherClick:
                    MemBoxGroup.gameObject.SetActive(true);
                    MemCharGroup.gameObject.SetActive(false);
                    MemResultObj.gameObject.SetActive(false);
                    MemResultObj2.gameObject.SetActive(false);
                    MemResultPopup.gameObject.SetActive(true);

                    MemItemGroup[0].gameObject.SetActive(true);
                    MemItemGroup[1].gameObject.SetActive(true);

                    MemState_EffectPlay = eDungeonClearEffectPlay.Wait;
                    MemTime_OpenBox = 0.0f;
                    MemTime_NOpenBox = 0.0f;

                    TweenAlpha temptweenAlpha;

                    temptweenAlpha = ((GameObject)MemItemGroup[0].gameObject).GetComponent<TweenAlpha>();
                    temptweenAlpha.value = 0.0f;
                    temptweenAlpha.tweenFactor = 1.0f;
                    temptweenAlpha.enabled = false;

                    temptweenAlpha = ((GameObject)MemItemGroup[1].gameObject).GetComponent<TweenAlpha>();
                    temptweenAlpha.value = 0.0f;
                    temptweenAlpha.tweenFactor = 1.0f;
                    temptweenAlpha.enabled = false;
                    break;
                // Tally screen: CharGroup with the dungeon portraits and rewards and the Result2
                // banner, with the boss widgets hidden. SetRewardData fills the data and first
                // hides the four dungeon buttons, and the code below turns them back on as the
                // layout needs.
                case eDungeonClearState.Start_Reward:
                    MemBoxGroup.gameObject.SetActive(false);
                    MemCharGroup.gameObject.SetActive(true);
                    MemResultObj.gameObject.SetActive(false);
                    MemResultObj2.gameObject.SetActive(true);
                    MemResultPopup.gameObject.SetActive(false);

                    MemCharGroup_WorldBossInfo.gameObject.SetActive(false);
                    MemCharGroup_WorldBossBtn.gameObject.SetActive(false);

                    SetRewardData();
                    MemState_Reward = eDungeonClearStart_Reward.Exp;
                    MemState_EffectPlay = eDungeonClearEffectPlay.Wait;


                    // A victory shows the reward group and win title and hides Result2's defeat
                    // caption. A defeat does the opposite and shows one of two help panels instead
                    // of rewards.
                    if (MemIsBattleWin)
                    {
                        CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0016");
                        MemResultObj2.FindChild("name2").gameObject.SetActive(false);

                        MemRewardWingroup.gameObject.SetActive(true);
                        MemRewardLosegroup.gameObject.SetActive(false);
                        MemCharGroup_WinTitle.gameObject.SetActive(true);
                        MemCharGroup_LoseTitle.gameObject.SetActive(false);
                    }
                    else
                    {
                        MemResultObj2.FindChild("name").gameObject.SetActive(false);
                        MemRewardWingroup.gameObject.SetActive(false);
                        MemRewardLosegroup.gameObject.SetActive(true);
                        MemCharGroup_WinTitle.gameObject.SetActive(false);
                        MemCharGroup_LoseTitle.gameObject.SetActive(true);
                        // Random.Range with int bounds excludes the upper bound, so this is 0 or
                        // 1. The value picks Texture/clear_help0 or clear_help1 and the matching
                        // captions below.
                        MemLoseMoveNumber = UnityEngine.Random.Range(0, 2);

                        string strloadread = "Texture/clear_help" + MemLoseMoveNumber.ToString();
                        MemRewardLoseTex.mainTexture = (Texture)Resources.Load(strloadread);


                        switch (MemLoseMoveNumber)
                        {
                            case 0:
                                MemRewardLoseName.text = COtherGameTextXml.GetInstance.GetGameTextData(1028);
                                MemRewardLoseBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(1744);
                                break;
                            default:
                                MemRewardLoseName.text = COtherGameTextXml.GetInstance.GetGameTextData(1101);
                                MemRewardLoseBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(1760);
                                break;
                        }                        
                    }

                    // All four buttons start visible; the branches below hide them and place them.
                    MemCharGroup_RetryBtn.gameObject.SetActive(true);
                    MemCharGroup_OkBtn.gameObject.SetActive(true);
                    MemCharGroup_HomeBtn.gameObject.SetActive(true);
                    MemCharGroup_HomeBtn_quest.SetActive(false);

                    MemCharGroup_NextIcon.sellectIconNum = 0;

                    if (MemIsQuestSuccess)
                    {
                        MemCharGroup_HomeBtn_quest.SetActive(true);
                        MemCharGroup_HomeBtn_questtext.text = MemSuccessQuestName;
                    }
                

                    // In MemIsImmediately mode, Retry is never offered here, and Next is offered
                    // only while MemBestFloorTowerOfGhosts is below GetTowerOfGhostCount. A best
                    // of 9 out of 10 shows Next; 10 out of 10 hides it.
                    if (MemIsImmediately)
                    {
                        MemCharGroup_RetryBtn.gameObject.SetActive(false);
                        if (CPlayerManager.GetInstance.MyPlayerData.MemBestFloorTowerOfGhosts < COtherXMLParser.GetInstance.GetTowerOfGhostCount())
                        {
                            MemCharGroup_NextBtn.gameObject.SetActive(true);
                            MemCharGroup_NextBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1613);
                        }
                        else
                        {
                            MemCharGroup_NextBtn.gameObject.SetActive(false);
                        }
                        
                    }
                    else
                    {
                        // Outside MemIsImmediately mode, Next gets a different caption; whether it
                        // is visible is decided below.
                        MemCharGroup_NextBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1515);
                    }

                    // When the current zone has no next zone (NextID[0] is 0), or after a defeat,
                    // Next is hidden and Retry moves to x = -120. OK and Home keep the positions
                    // they already have.
                    if (0 == (int)CMapDataManager.GetInstance.MemMiniMapInfo[CMapDataManager.GetInstance.MemZone.ID].NextID[0] || MemIsBattleWin == false)
                    {
                        MemCharGroup_NextBtn.gameObject.SetActive(false);
                        MemPosition.Set(-120, -300, 0);
                        MemCharGroup_RetryBtn.transform.localPosition = MemPosition;

                        // In MemIsImmediately mode after a defeat, Retry comes back as long as the
                        // best floor does not exceed the tower count.
                        if (MemIsImmediately
                            && CPlayerManager.GetInstance.MyPlayerData.MemBestFloorTowerOfGhosts <= COtherXMLParser.GetInstance.GetTowerOfGhostCount()
                            && MemIsBattleWin == false)
                        {
                            MemCharGroup_RetryBtn.gameObject.SetActive(true);
                        }

                    }
                    else
                    {
                        // Otherwise the four buttons are spaced 240 apart: Retry at -360, Next at
                        // -120, OK at 120 and Home at 360.
                        MemPosition.Set(-360, -300, 0);
                        MemCharGroup_RetryBtn.transform.localPosition = MemPosition;
                        MemPosition.Set(-120, -300, 0);
                        MemCharGroup_NextBtn.transform.localPosition = MemPosition;
                        MemPosition.Set(120, -300, 0);
                        MemCharGroup_OkBtn.transform.localPosition = MemPosition;
                        MemPosition.Set(360, -300, 0);
                        MemCharGroup_HomeBtn.transform.localPosition = MemPosition;

                        // MemIsImmediately mode has Retry hidden, so the three remaining buttons
                        // are re-spaced to -240, 0 and 240, and the Next icon switches to 1.
                        if (MemIsImmediately)
                        {
                            if (CPlayerManager.GetInstance.MyPlayerData.MemBestFloorTowerOfGhosts < COtherXMLParser.GetInstance.GetTowerOfGhostCount())
                            {
                                MemCharGroup_NextBtn.gameObject.SetActive(true);
                            }
                            MemCharGroup_NextIcon.sellectIconNum = 1;
                            MemPosition.Set(-240, -300, 0);
                            MemCharGroup_NextBtn.transform.localPosition = MemPosition;
                            MemPosition.Set(0, -300, 0);
                            MemCharGroup_OkBtn.transform.localPosition = MemPosition;
                            MemPosition.Set(240, -300, 0);
                            MemCharGroup_HomeBtn.transform.localPosition = MemPosition;

                            MemCharGroup_NextBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1613);
                        }
                        else
                        {
                            MemCharGroup_NextBtn.gameObject.SetActive(true);
                            MemCharGroup_NextBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1515);
                        }
                    }

                    break;
                // Hides the dungeon panels; nothing advances from this state.
                case eDungeonClearState.End:
                    MemBoxGroup.gameObject.SetActive(false);
                    MemCharGroup.gameObject.SetActive(false);
                    MemResultObj.gameObject.SetActive(false);
                    MemResultObj2.gameObject.SetActive(false);
                    MemResultPopup.gameObject.SetActive(false);
                    break;
                // Hides every panel, including the rank panel.
                case eDungeonClearState.BattleFail:
                    MemRankBattleWin.SetActive(false);
                    MemBoxGroup.gameObject.SetActive(false);
                    MemCharGroup.gameObject.SetActive(false);
                    MemResultObj.gameObject.SetActive(false);
                    MemResultObj2.gameObject.SetActive(false);
                    MemResultPopup.gameObject.SetActive(false);
                    break;
                // World-boss result layout: the boss info and boss buttons replace the portraits
                // and rewards, and both titles get the same caption.
                case eDungeonClearState.Start_WorldBoss:
                    
                    MemRankBattleWin.gameObject.SetActive(false);
                    MemBoxGroup.gameObject.SetActive(false);
                    MemCharGroup.gameObject.SetActive(true);
                    MemResultObj.gameObject.SetActive(false);
                    MemResultObj2.gameObject.SetActive(true);
                    MemResultPopup.gameObject.SetActive(false);

                    MemCharGroup_Btn.SetActive(false);
                    MemCharGroup.FindChild("Char_Info").gameObject.SetActive(false);
                    MemCharGroup.FindChild("Compensation").gameObject.SetActive(false);
                    MemCharGroup_WorldBossInfo.gameObject.SetActive(true);
                    MemCharGroup_WorldBossBtn.gameObject.SetActive(true);
                    MemCharGroup_WinTitle.FindChild("dungeonname").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1488);
                    MemCharGroup_LoseTitle.FindChild("dungeonname").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1488);

                    MemState_EffectPlay = eDungeonClearEffectPlay.Wait;

                    // On a win only the reward button is shown, and CheckPositionWorldBossReward
                    // stacks the reward rows.
                    if (MemIsBattleWin)
                    {
                        MemResultObj2.FindChild("name2").gameObject.SetActive(false);
                        MemCharGroup_WorldBossInfo.gameObject.SetActive(true);
                        MemCharGroup_WorldBossBtn.gameObject.SetActive(true);
                        MemCharGroup_WinTitle.gameObject.SetActive(true);
                        MemCharGroup_LoseTitle.gameObject.SetActive(false);
                        MemCharGroup_WorldBossOkBtn.gameObject.SetActive(false);
                        MemCharGroup_WorldBossRedungeonBtn.gameObject.SetActive(false);
                        MemCharGroup_WorldBossRewardBtn.gameObject.SetActive(true);
                        MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup").gameObject.SetActive(true);
                        MemCharGroup_WorldBossInfo.FindChild("Reward/losegroup").gameObject.SetActive(false);
                        CheckPositionWorldBossReward();
                    }
                    else
                    {
                        MemResultObj2.FindChild("name").gameObject.SetActive(false);
                        MemCharGroup_WorldBossInfo.gameObject.SetActive(true);
                        MemCharGroup_WorldBossBtn.gameObject.SetActive(true);
                        MemCharGroup_WinTitle.gameObject.SetActive(false);
                        MemCharGroup_LoseTitle.gameObject.SetActive(true);
                        // With MemWorldBossTimeOut, only OK remains, centred at x = 0. Otherwise
                        // OK moves to x = 120 beside the re-enter button.
                        if (CWorldBossManager.GetInstance.MemWorldBossTimeOut)
                        {
                            MemCharGroup_WorldBossOkBtn.transform.localPosition = new Vector3(0,
                                MemCharGroup_WorldBossOkBtn.transform.localPosition.y, 
                                MemCharGroup_WorldBossOkBtn.transform.localPosition.z);
                            MemCharGroup_WorldBossOkBtn.gameObject.SetActive(true);
                            MemCharGroup_WorldBossRedungeonBtn.gameObject.SetActive(false);
                            MemCharGroup_WorldBossRewardBtn.gameObject.SetActive(false);
                        }
                        else
                        {
                            MemCharGroup_WorldBossOkBtn.transform.localPosition = new Vector3(120,
                                MemCharGroup_WorldBossOkBtn.transform.localPosition.y,
                                MemCharGroup_WorldBossOkBtn.transform.localPosition.z);
                            MemCharGroup_WorldBossOkBtn.gameObject.SetActive(true);
                            MemCharGroup_WorldBossRedungeonBtn.gameObject.SetActive(true);
                            MemCharGroup_WorldBossRewardBtn.gameObject.SetActive(false);
                        }
                        MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup").gameObject.SetActive(false);
                        MemCharGroup_WorldBossInfo.FindChild("Reward/losegroup").gameObject.SetActive(true);
                        GameObject gameob = MemCharGroup_WorldBossInfo.FindChild("Reward/losegroup/LoseOkbtn").gameObject;
                        // The boss defeat panel's LoseOkbtn is also routed to ClickBtn_Reward,
                        // under the same name as the dungeon defeat button.
                        UIEventListener.Get(gameob).onClick = ClickBtn_Reward;

                    }
                    //보스 피통
                    float worldbosshp = CWorldBossManager.GetInstance.MemLastBossHP;
                    // A negative last HP is clamped to 0. The bar and text then never go below
                    // empty, and the killed-boss branch below (hp == 0) is taken.
                    if (worldbosshp < 0)
                    {
                        worldbosshp = 0;
                    }

                    CMonsterData bossmonster = null;

                    // Maximum HP comes from the monster entry for the current room's boss type and
                    // level. The bar fill is hp / max, so 2500 of 10000 gives 0.25.
                    int tempnursery = CWorldBossManager.GetInstance.GetBossLevel(CWorldBossManager.GetInstance.MemNowRoom.bosstype, CWorldBossManager.GetInstance.MemNowRoom.level);
                    bossmonster = COtherXMLParser.GetInstance.GetMonsterData(tempnursery);

                    MemCharGroup_WorldBossInfo.FindChild("BossInfo/BossHp/hp").GetComponent<UISprite>().fillAmount = worldbosshp / bossmonster.MemHp;
                    MemCharGroup_WorldBossInfo.FindChild("BossInfo/BossHp/text").GetComponent<UILabel>().text = worldbosshp + "/" + bossmonster.MemHp;
                    MemCharGroup_WorldBossInfo.FindChild("BossInfo/bosslevel").GetComponent<UILabel>().text = "Lv." + CWorldBossManager.GetInstance.MemNowRoom.level.ToString();
                    MemCharGroup_WorldBossInfo.FindChild("BossInfo/bossname").GetComponent<UILabel>().text = bossmonster.MemName;
                    MemCharGroup_WorldBossInfo.FindChild("BossInfo/Char_info/tex_Char").GetComponent<UITexture>().sellectTextureNum = bossmonster.MemIconNum;
                    MemReturnTime = CWorldBossManager.GetInstance.MemNowRoomEndTime;
                    // A dead boss shows the killer's nickname with NUL padding stripped. A live
                    // boss shows the countdown from PointTimer, or the time-up text once the
                    // room's end has passed.
                    if (worldbosshp == 0)
                    {
                        string tempstr = CWorldBossManager.GetInstance.MemNowRoom.killnick.Replace("\0", string.Empty);
                        MemCharGroup_WorldBossInfo.FindChild("BossInfo/finished").GetComponent<UILabel>().text = tempstr + COtherGameTextXml.GetInstance.GetGameTextData(1272);
                        MemCharGroup_WorldBossInfo.FindChild("BossInfo/dungeontime").gameObject.SetActive(false);
                        MemCharGroup_WorldBossInfo.FindChild("BossInfo/time").GetComponent<UILabel>().text = string.Empty;
                    }
                    else
                    {
                        // PointTimer also writes MemReturnTime, which the following test reads, so
                        // the call must stay before that test.
                        string timer = PointTimer(CWorldBossManager.GetInstance.MemNowRoomEndTime);
                        if (0 < MemReturnTime)
                        {
                            MemCharGroup_WorldBossInfo.FindChild("BossInfo/finished").GetComponent<UILabel>().text = string.Empty;
                            MemCharGroup_WorldBossInfo.FindChild("BossInfo/dungeontime").gameObject.SetActive(true);
                            MemCharGroup_WorldBossInfo.FindChild("BossInfo/time").GetComponent<UILabel>().text = timer;
                        }

                        else
                        {
                            MemCharGroup_WorldBossInfo.FindChild("BossInfo/finished").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1042);
                            MemCharGroup_WorldBossInfo.FindChild("BossInfo/dungeontime").gameObject.SetActive(false);
                            MemCharGroup_WorldBossInfo.FindChild("BossInfo/time").GetComponent<UILabel>().text = string.Empty;
                        }
                            
                    }


                    // Counts only the battle-list entries whose nickname, with NUL padding
                    // removed, equals the player's, and sums their damage. Two entries of 1500 and
                    // 2500 give a count of 2 and damage of 4000.
                    int battlecount = 0;
                    int accdamage = 0;
                    foreach (stDamageInfo tempinfo in CWorldBossManager.GetInstance.MemNowRoom.battlelist)
                    {
                        string tempstrname = tempinfo.nick.Replace("\0", string.Empty);
                        if (tempstrname == CPlayerManager.GetInstance.MyPlayerData.MemNickName)
                        {
                            battlecount++;
                            accdamage += tempinfo.damage;
                        }
                    }
                    MemCharGroup_WorldBossInfo.FindChild("BossInfo/battlecount/value").GetComponent<UILabel>().text = battlecount.ToString();
                    MemCharGroup_WorldBossInfo.FindChild("BossInfo/accountdamage/value").GetComponent<UILabel>().text = ComputeMoney.GetInstance.Getmoney(accdamage);

                    
                    // Dungeon time is rounded up to whole seconds and split into HH:MM:SS; 3725.2
                    // s becomes 3726, shown as 01:02:06.
                    int realtimetemp = Mathf.CeilToInt(CWorldBossManager.GetInstance.MemDungeonTime);

                    string strtime = (realtimetemp / 60 / 60).ToString("D2") + ":"
                        + ((realtimetemp / 60) % 60).ToString("D2") + ":"
                        + ((realtimetemp % 60)).ToString("D2");

                    MemCharGroup_WorldBossInfo.FindChild("BossInfo/battletime/value").GetComponent<UILabel>().text = strtime;

                    break;
                // Rank-battle result: win or lose title and text group, the rank emblem for the
                // new score, then the score changes, the battle time and the four team slots.
                case eDungeonClearState.Show_RankBattle:
                    if (MemIsBattleWin)
                    {
                        MemRankbattleWinTitle.SetActive(true);
                        MemRankbattleLoseTitle.SetActive(false);

                        MemRankBattleWinTextGroup.SetActive(true);
                        MemRankBattleLoseTextGroup.SetActive(false);
                    }
                    else
                    {
                        MemRankbattleWinTitle.SetActive(false);
                        MemRankbattleLoseTitle.SetActive(true);

                        MemRankBattleWinTextGroup.SetActive(false);
                        MemRankBattleLoseTextGroup.SetActive(true);
                    }
                    MemResultObj.gameObject.SetActive(false);
                    MemResultObj2.gameObject.SetActive(false);
                    MemRankBattleWin.SetActive(true);
                    
                    MemState_EffectPlay = eDungeonClearEffectPlay.Wait;

                    SetRanking(MemRankBattleRankTexture, CRankBattleManager.GetInstance.MemMyScore);


                    MemRankBattleResultLv.text = "Lv." + CPlayerManager.GetInstance.MyPlayerData.MemLevel;
                    MemRankBattleResultName.text = CPlayerManager.GetInstance.MyPlayerData.MemNickName;
                    MemRankBattleScore.text = CRankBattleManager.GetInstance.MemMyScore + COtherGameTextXml.GetInstance.GetGameTextData(1770);





                    // A score above the one saved from the previous result takes the gain branch,
                    // whatever MemIsBattleWin says. The point changes shown are fixed strings (+30
                    // on a revenge match, +10 otherwise, -10 in the other branch) and are not
                    // computed from the two scores.
                    if (CRankBattleManager.GetInstance.MemMyScore > CRankBattleManager.GetInstance.MemBattleBeforeScore)
                    {
                        if (CRankBattleManager.GetInstance.MemRevengeFlag)
                        {
                            MemRankBattleWinResultTexts[0].text = "+30";
                        }
                        else
                        {
                            MemRankBattleWinResultTexts[0].text = "+10";
                        }
                        MemRankBattleWinResultTexts[0].color = new Color(0/255f,  255/255f, 23/255f);

                        MemRankBattleWinTexts[1].text = CRankBattleManager.GetInstance.MemMyRankingInfo.MemWinningCount + COtherGameTextXml.GetInstance.GetGameTextData(1497);

                        // A streak score of zero shows "-" at x = 100; a non-zero one shows "+n"
                        // at x = 79.
                        if (0 == CRankBattleManager.GetInstance.MemContinueScore)
                        {
                            MemRankBattleWinResultTexts[1].text = "-";
                            MemRankBattleWinResultTexts[1].transform.localPosition = new Vector3(100,
                                MemRankBattleWinResultTexts[1].transform.localPosition.y,
                                MemRankBattleWinResultTexts[1].transform.localPosition.z);
                        }
                        else
                        {
                            MemRankBattleWinResultTexts[1].text = "+" + CRankBattleManager.GetInstance.MemContinueScore;
                            MemRankBattleWinResultTexts[1].transform.localPosition = new Vector3(79,
                                MemRankBattleWinResultTexts[1].transform.localPosition.y,
                                MemRankBattleWinResultTexts[1].transform.localPosition.z);
                        }

                        MemRankBattleWinResultTexts[2].text = "+" + CRankBattleManager.GetInstance.MemWinHpBonus;
                    }
                    else
                    {
                        MemRankBattleLoseResultTexts[0].text = "-10";
                        MemRankBattleLoseResultTexts[0].color = new Color(221 / 255f, 53 / 255f, 45 / 255f);

                        MemRankBattleLoseTexts[1].text = CRankBattleManager.GetInstance.MemMyRankingInfo.MemLoseingCount + COtherGameTextXml.GetInstance.GetGameTextData(1496);

                        if (0 == CRankBattleManager.GetInstance.MemContinueScore)
                        {
                            MemRankBattleLoseResultTexts[1].text = "-";
                            MemRankBattleLoseResultTexts[1].transform.localPosition = new Vector3(100,
                                MemRankBattleLoseResultTexts[1].transform.localPosition.y,
                                MemRankBattleLoseResultTexts[1].transform.localPosition.z);
                        }
                        else
                        {
                            // The loss branch prints the streak score without a "+" prefix and
                            // colours it red.
                            MemRankBattleLoseResultTexts[1].text = CRankBattleManager.GetInstance.MemContinueScore.ToString();
                            MemRankBattleLoseResultTexts[1].transform.localPosition = new Vector3(79,
                                MemRankBattleLoseResultTexts[1].transform.localPosition.y,
                                MemRankBattleLoseResultTexts[1].transform.localPosition.z);
                        }
                        MemRankBattleLoseResultTexts[1].color = new Color(221/255f, 53 / 255f, 45 / 255f);

                    }
                    // Stores the current score as the baseline for the next result. This must come
                    // after the comparison above, or the comparison would always see equal scores.
                    CRankBattleManager.GetInstance.MemBattleBeforeScore = CRankBattleManager.GetInstance.MemMyScore;


                    string strAPChalTime = string.Empty;
                    string strAPChalTime2 = string.Empty;
                    string strAPChalTime3 = string.Empty;
                    // Hours and minutes are built from whole minutes, each prefixed with "0", and
                    // seconds from the remainder, padded only below 10. For 75.5 s this gives "00
                    // : 01 : 15".
                    strAPChalTime = "0" +(int)(CRankBattleManager.GetInstance.MemBattleTime / 60) / 60 + "";
                    strAPChalTime2 = "0" + (int)(CRankBattleManager.GetInstance.MemBattleTime / 60) % 60 + "";
                    if ((int)(CRankBattleManager.GetInstance.MemBattleTime % 60) >= 10)
                    {
                        strAPChalTime3 = (int)(CRankBattleManager.GetInstance.MemBattleTime % 60) + "";
                    }
                    else
                    {
                        strAPChalTime3 = "0" + (int)(CRankBattleManager.GetInstance.MemBattleTime % 60);
                    }
                    MemRankBattleTime.text = strAPChalTime + " : " + strAPChalTime2 + " : " + strAPChalTime3;



                    // Slot 0 is the player: current level and the character's big UI texture.
                    MemRankBattleSlotLv[0].text = "Lv" + CPlayerManager.GetInstance.MyPlayerData.MemLevel;
                    CCharacterData tempChardata = COtherXMLParser.GetInstance.GetCharacterData(CPlayerManager.GetInstance.MyPlayerData.MemObjectCode);
                    MemRankBattleTexture[0].sellectTextureNum = tempChardata.MemBigUINumber;

                    // Soldiers 1 to 3 fill slots 1 to 3, and their enchant labels sit one index
                    // lower. A present soldier whose mercenary data cannot be found leaves its
                    // slot unchanged. A missing soldier gets texture 0, with level and enchant
                    // hidden.
                    CSoldierDataBase softdata1 = cRegistSoldier.GetInstance.GetData(1);
                    CSoldierDataBase softdata2 = cRegistSoldier.GetInstance.GetData(2);
                    CSoldierDataBase softdata3 = cRegistSoldier.GetInstance.GetData(3);

                    if (null != softdata1)
                    {
                        CMercenaryBase realdata = COtherXMLParser.GetInstance.GetMercenaryData(softdata1.code_);
                        if (null != realdata)
                        {
                            MemRankBattleTexture[1].sellectTextureNum = (int)realdata.MemTextureNumber;

                            MemRankBattleSlotLv[1].text = "Lv" + softdata1.level;
                            // An enchant of 0 hides the label; any other value shows it as "+n".
                            if (softdata1.enchant_ == 0)
                            {
                                MemRankBattleSlotEnchant[0].gameObject.SetActive(false);
                                
                            }
                            else
                            {
                                MemRankBattleSlotEnchant[0].gameObject.SetActive(true);
                                MemRankBattleSlotEnchant[0].text = "+" + softdata1.enchant_;
                            }
                        }
                    }
                    else
                    {
                        MemRankBattleTexture[1].sellectTextureNum = 0;
                        MemRankBattleSlotLv[1].gameObject.SetActive(false);
                        MemRankBattleSlotEnchant[0].gameObject.SetActive(false);
                    }

                    if (null != softdata2)
                    {
                        CMercenaryBase realdata = COtherXMLParser.GetInstance.GetMercenaryData(softdata2.code_);
                        if (null != realdata)
                        {
                            MemRankBattleTexture[2].sellectTextureNum = (int)realdata.MemTextureNumber;

                            MemRankBattleSlotLv[2].text = "Lv" + softdata2.level;
                            if (softdata2.enchant_ == 0)
                            {
                                MemRankBattleSlotEnchant[1].gameObject.SetActive(false);
                            }
                            else
                            {
                                MemRankBattleSlotEnchant[1].gameObject.SetActive(true);
                                MemRankBattleSlotEnchant[1].text = "+" + softdata2.enchant_;
                            }
                            
                        }
                    }
                    else
                    {
                        MemRankBattleTexture[2].sellectTextureNum = 0;
                        MemRankBattleSlotLv[2].gameObject.SetActive(false);
                        MemRankBattleSlotEnchant[1].gameObject.SetActive(false);
                    }

                    if (null != softdata3)
                    {
                        CMercenaryBase realdata = COtherXMLParser.GetInstance.GetMercenaryData(softdata3.code_);
                        if (null != realdata)
                        {
                            MemRankBattleTexture[3].sellectTextureNum = (int)realdata.MemTextureNumber;

                            MemRankBattleSlotLv[3].text = "Lv" + softdata3.level;
                            if (softdata3.enchant_ == 0)
                            {
                                MemRankBattleSlotEnchant[2].gameObject.SetActive(false);
                            }
                            else
                            {
                                MemRankBattleSlotEnchant[2].gameObject.SetActive(true);
                                MemRankBattleSlotEnchant[2].text = "+" + softdata3.enchant_;
                            }
                            
                        }
                    }
                    else
                    {
                        MemRankBattleTexture[3].sellectTextureNum = 0;
                        MemRankBattleSlotLv[3].gameObject.SetActive(false);
                        MemRankBattleSlotEnchant[2].gameObject.SetActive(false);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Chooses the rank emblem texture by 500-point bands with inclusive upper bounds: 1 to 500
        /// gives 286, 501 to 1000 gives 287, and so on up to 3501 to 4000 for 293, with anything
        /// above 4000 giving 294. A score of 0 or below matches no band and leaves the texture
        /// unchanged. A score of 1200 gives 288.
        /// </summary>
        public void SetRanking(UITexture texture_, int score_)
        {
            if (score_ > 0 && score_ <= 500)
            {
                texture_.sellectTextureNum = 286;
            }
            else if (score_ > 500 && score_ <= 1000)
            {
                texture_.sellectTextureNum = 287;
            }
            else if (score_ > 1000 && score_ <= 1500)
            {
                texture_.sellectTextureNum = 288;
            }
            else if (score_ > 1500 && score_ <= 2000)
            {
                texture_.sellectTextureNum = 289;
            }
            else if (score_ > 2000 && score_ <= 2500)
            {
                texture_.sellectTextureNum = 290;
            }
            else if (score_ > 2500 && score_ <= 3000)
            {
                texture_.sellectTextureNum = 291;
            }
            else if (score_ > 3000 && score_ <= 3500)
            {
                texture_.sellectTextureNum = 292;
            }
            else if (score_ > 3500 && score_ <= 4000)
            {
                texture_.sellectTextureNum = 293;
            }
            else if (score_ > 4000)
            {
                texture_.sellectTextureNum = 294;
            }
        }

        /// <summary>
        /// Hides the four boss reward rows, then shows each row whose reward entry (ids 1 to 4)
        /// exists and stacks the shown rows from the top at y = 75, -5, -85 and -165 in that fixed
        /// order, so absent rows leave no gaps. With only entries 2 and 4, the join row goes to 75
        /// and the last row to -5.
        /// </summary>
        public void CheckPositionWorldBossReward()
        {
            Vector3[] temp = { new Vector3(0,75,0), new Vector3(0,-5,0), new Vector3(0, -85, 0), new Vector3(0, -165, 0) };
            int vectorcnt = 0;
            MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/findreward").gameObject.SetActive(false);
            MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/joinreward").gameObject.SetActive(false);
            MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/mvpreward").gameObject.SetActive(false);
            MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/lastreward").gameObject.SetActive(false);
            if (null != CWorldBossRewardData.GetInstance.GetData(1))
            {
                MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/findreward").gameObject.SetActive(true);
                MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/findreward").transform.localPosition = temp[vectorcnt];
                ++vectorcnt;
            }

            if (null != CWorldBossRewardData.GetInstance.GetData(2))
            {
                MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/joinreward").gameObject.SetActive(true);
                MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/joinreward").transform.localPosition = temp[vectorcnt];
                ++vectorcnt;
            }

            if (null != CWorldBossRewardData.GetInstance.GetData(3))
            {
                MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/mvpreward").gameObject.SetActive(true);
                MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/mvpreward").transform.localPosition = temp[vectorcnt];
                ++vectorcnt;
            }

            if (null != CWorldBossRewardData.GetInstance.GetData(4))
            {
                MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/lastreward").gameObject.SetActive(true);
                // The last row needs no increment; with four rows at most, vectorcnt never goes
                // past 3 here.
                MemCharGroup_WorldBossInfo.FindChild("Reward/wingroup/lastreward").transform.localPosition = temp[vectorcnt];
            }

        }

        /// <summary>
        /// Opens the record popup registered in Init. The data is rebuilt on each click from the
        /// live room, with true when the boss HP is 0; the listener's data_ argument is not read.
        /// </summary>
        private void RecordDelegate(GameObject obj_, object data_)
        {
            CWorldBossData data = null;
            if (0 == CWorldBossManager.GetInstance.MemNowRoom.bosshp)
            {
                data = new CWorldBossData(true, CWorldBossManager.GetInstance.MemNowRoom);
            }
            else
            {
                data = new CWorldBossData(false, CWorldBossManager.GetInstance.MemNowRoom);
            }

            // The popup is found under the key registered in Init, and its data is assigned before
            // OpenGUI is called.
            CNGUIMngr.GetInstance.MemGUIList["WorldBoss_PopupWin"].MemData = data;
            CNGUIMngr.GetInstance.OpenGUI("WorldBoss_PopupWin");
        }

        /// <summary>
        /// Closes the open popup and shows the Result banner in its defeat form, switching MemState
        /// to BattleFailEffect. MemState_EffectPlay is left unchanged.
        /// </summary>
        private void BattleEnd(GameObject obj_, object data_)
        {
            CPopupManager.GetInstance.PopupClose();
            MemState = eDungeonClearState.BattleFailEffect;
            MemResultObj.gameObject.SetActive(true);
            MemResultObj.FindChild("name").gameObject.SetActive(false);
        }

        /// <summary>
        /// Assigns rewards to the previews and tints the boxes for the current pick. With a box
        /// clicked, type_ 0 writes the picked box's reward (and, in the first round, random rewards
        /// for the other two), while any other type_ only re-tints. With no box clicked, any type_
        /// draws a fresh random order. Picked boxes stay white and the rest are dimmed to 0.6.
        /// </summary>
        private void SetItemData(int type_)
        {
            // Second round: only boxes 0 and 1 can be picked, so those are the only cases. The
            // picked box gets MemUpAnotherClick and the other one MemUpNotClick.
            if (MemIsBoxClickAnother)
            {
                if (0 == MemAnotherClickBoxNum)
                {
                    if (0 == type_)
                    {
                        SetItemData(0, CClearItemData.GetInstance.MemUpAnotherClick);
                        SetItemData(1, CClearItemData.GetInstance.MemUpNotClick);
                    }
                    MemBox_Left.target.color = new Color(1, 1, 1);
                    MemBox_Center.target.color = new Color(0.6f, 0.6f, 0.6f);
                }

                if (1 == MemAnotherClickBoxNum)
                {
                    if (0 == type_)
                    {
                        SetItemData(1, CClearItemData.GetInstance.MemUpAnotherClick);
                        SetItemData(0, CClearItemData.GetInstance.MemUpNotClick);
                    }
                    MemBox_Left.target.color = new Color(0.6f, 0.6f, 0.6f);
                    MemBox_Center.target.color = new Color(1, 1, 1);
                }
            }
            else
            {
                // First round: the picked box always receives MemUpClick, whatever
                // SetItemFirstRandom showed in that place before. SetItemClickRandom then shares
                // the other two rewards between the remaining boxes.
                if (MemIsBoxClick)
                {
                    if (0 == MemFirstClickBoxNum)
                    {
                        if (0 == type_)
                        {
                            SetItemData(0, CClearItemData.GetInstance.MemUpClick);
                            SetItemClickRandom(0);
                        }
                        MemBox_Left.target.color = new Color(1, 1, 1);
                        MemBox_Center.target.color = new Color(0.6f, 0.6f, 0.6f);
                        MemBox_Right.target.color = new Color(0.6f, 0.6f, 0.6f);
                    }

                    if (1 == MemFirstClickBoxNum)
                    {
                        if (0 == type_)
                        {
                            SetItemData(1, CClearItemData.GetInstance.MemUpClick);
                            SetItemClickRandom(1);
                        }
                        MemBox_Left.target.color = new Color(0.6f, 0.6f, 0.6f);
                        MemBox_Center.target.color = new Color(1, 1, 1);
                        MemBox_Right.target.color = new Color(0.6f, 0.6f, 0.6f);
                    }

                    if (2 == MemFirstClickBoxNum)
                    {
                        if (0 == type_)
                        {
                            SetItemData(2, CClearItemData.GetInstance.MemUpClick);
                            SetItemClickRandom(2);
                        }
                        MemBox_Left.target.color = new Color(0.6f, 0.6f, 0.6f);
                        MemBox_Center.target.color = new Color(0.6f, 0.6f, 0.6f);
                        MemBox_Right.target.color = new Color(1, 1, 1);
                    }
                }
                else
                {
                    SetItemFirstRandom();
                }
            }
        }

        /// <summary>
        /// Random.Range(0, 6) yields 0 to 5, one value for each ordering of the three rewards
        /// (Click, AnotherClick, NotClick) across left, centre and right, so all six orders are
        /// equally likely. A draw of 4 gives NotClick, Click, AnotherClick.
        /// </summary>
        private void SetItemFirstRandom()
        {
            int itemtype = UnityEngine.Random.Range(0, 6);

            if (0 == itemtype)
            {
                SetItemData(0, CClearItemData.GetInstance.MemUpClick);
                SetItemData(1, CClearItemData.GetInstance.MemUpAnotherClick);
                SetItemData(2, CClearItemData.GetInstance.MemUpNotClick);
            }
            if (1 == itemtype)
            {
                SetItemData(0, CClearItemData.GetInstance.MemUpClick);
                SetItemData(1, CClearItemData.GetInstance.MemUpNotClick);
                SetItemData(2, CClearItemData.GetInstance.MemUpAnotherClick);
            }
            if (2 == itemtype)
            {
                SetItemData(0, CClearItemData.GetInstance.MemUpAnotherClick);
                SetItemData(1, CClearItemData.GetInstance.MemUpClick);
                SetItemData(2, CClearItemData.GetInstance.MemUpNotClick);
            }
            if (3 == itemtype)
            {
                SetItemData(0, CClearItemData.GetInstance.MemUpAnotherClick);
                SetItemData(1, CClearItemData.GetInstance.MemUpNotClick);
                SetItemData(2, CClearItemData.GetInstance.MemUpClick);
            }
            if (4 == itemtype)
            {
                SetItemData(0, CClearItemData.GetInstance.MemUpNotClick);
                SetItemData(1, CClearItemData.GetInstance.MemUpClick);
                SetItemData(2, CClearItemData.GetInstance.MemUpAnotherClick);
            }
            if (5 == itemtype)
            {
                SetItemData(0, CClearItemData.GetInstance.MemUpNotClick);
                SetItemData(1, CClearItemData.GetInstance.MemUpAnotherClick);
                SetItemData(2, CClearItemData.GetInstance.MemUpClick);
            }
        }

        /// <summary>
        /// Shares AnotherClick and NotClick between the two boxes that were not picked; type_ is
        /// the picked index. A draw of 0 to 9 takes the first order on an even value, so each order
        /// has a 5-in-10 chance. With type_ 1 and an even draw, AnotherClick goes left and NotClick
        /// right.
        /// </summary>
        private void SetItemClickRandom(int type_)
        {
            int itemtype = UnityEngine.Random.Range(0, 10);
            bool itemsecond = (0 == (itemtype % 2)) ? true : false;

            if (0 == type_)
            {
                if (itemsecond)
                {
                    SetItemData(1, CClearItemData.GetInstance.MemUpAnotherClick);
                    SetItemData(2, CClearItemData.GetInstance.MemUpNotClick);
                }
                else
                {
                    SetItemData(1, CClearItemData.GetInstance.MemUpNotClick);
                    SetItemData(2, CClearItemData.GetInstance.MemUpAnotherClick);
                }
            }
            if (1 == type_)
            {
                if (itemsecond)
                {
                    SetItemData(0, CClearItemData.GetInstance.MemUpAnotherClick);
                    SetItemData(2, CClearItemData.GetInstance.MemUpNotClick);
                }
                else
                {
                    SetItemData(0, CClearItemData.GetInstance.MemUpNotClick);
                    SetItemData(2, CClearItemData.GetInstance.MemUpAnotherClick);
                }
            }
            if (2 == type_)
            {
                if (itemsecond)
                {
                    SetItemData(0, CClearItemData.GetInstance.MemUpAnotherClick);
                    SetItemData(1, CClearItemData.GetInstance.MemUpNotClick);
                }
                else
                {
                    SetItemData(0, CClearItemData.GetInstance.MemUpNotClick);
                    SetItemData(1, CClearItemData.GetInstance.MemUpAnotherClick);
                }
            }
        }

        /// <summary>
        /// direction_(0:Left/1:center/2:Right)
        /// </summary>
        /// <param name="direction_"></param>
        /// <param name="data_"></param>
        private void SetItemData(int direction_, CClearItemData_Data data_)
        {
            // direction_ indexes the three-entry preview arrays, so only 0 to 2 are valid. The
            // count label is hidden first and shown again only for the code range checked below.
            MemItemName[direction_].text = data_.MemName;

            MemItemCount[direction_].transform.gameObject.SetActive(false);

            // Only drop codes from 10601 to 10705 inclusive show a count; every other code leaves
            // the count label hidden.
            if (data_.MemClearData.dropitemcode >= 10601 && data_.MemClearData.dropitemcode <= 10705)
            {
                MemItemCount[direction_].transform.gameObject.SetActive(true);
                MemItemCount[direction_].text = data_.MemClearData.count.ToString();
            }

            SetMaterial(MemItemTexture[direction_], data_.MemClearData.droptype);
            MemItemTexture[direction_].sellectTextureNum = data_.MemTexNum;
        }

        /// <summary>
        /// Drop type 2 uses the character icon material and any other type the item icon material.
        /// If Resources.Load finds nothing, the texture keeps its current material.
        /// </summary>
        private void SetMaterial(UITexture texture_, byte type_)
        {
            if (type_ == 2)
            {
                UnityEngine.Object tempMaterial = Resources.Load("Material/Char_IconMaterial");
                if (null != tempMaterial)
                {
                    texture_.material = tempMaterial as Material;
                }
            }
            else
            {
                UnityEngine.Object tempMaterial = Resources.Load("Material/Item_IconMaterial");
                if (null != tempMaterial)
                {
                    texture_.material = tempMaterial as Material;
                }
            }
        }

        /// <summary>
        /// Fills the tally screen. It hides the four dungeon buttons, looks for a completed quest
        /// for the home-button bubble, writes the zone name into both titles, prepares the four
        /// portraits and fills the reward slots.
        /// </summary>
        private void SetRewardData()
        {
            MemCharGroup_HomeBtn.gameObject.SetActive(false);
            MemCharGroup_NextBtn.gameObject.SetActive(false);
            MemCharGroup_OkBtn.gameObject.SetActive(false);
            MemCharGroup_RetryBtn.gameObject.SetActive(false);

            MemIsQuestSuccess = false;
            int questtemp = 0;
            // If several quests are in the Success state, the one enumerated last supplies the
            // name.
            foreach (KeyValuePair<int, QuestState> kvp in CQuestDataManager.GetInstance.MemMyQuest)
            {
                if (kvp.Value.state == QuestState.QStateType.Success)
                {
                    MemIsQuestSuccess = true;
                    questtemp = kvp.Key;
                }
            }

            if (MemIsQuestSuccess)
            {
                MemSuccessQuestName = CQuestDataManager.GetInstance.MemBaseData[questtemp].Name;
            }

            MemCharGroup_WinTitle.FindChild("dungeonname").GetComponent<UILabel>().text = CMapDataManager.GetInstance.GetZoneName(CMapDataManager.GetInstance.MemZone.ID);
            MemCharGroup_LoseTitle.FindChild("dungeonname").GetComponent<UILabel>().text = CMapDataManager.GetInstance.GetZoneName(CMapDataManager.GetInstance.MemZone.ID);
            SetData_My();
            SetData_Soldier(1);
            SetData_Soldier(2);
            SetData_Soldier(3);

            // After a second pick, slot 0 is moved to mirror slot 1 across x = 0 (slot 1 at 120
            // puts slot 0 at -120) and slot 1 receives the second reward. Otherwise slot 0 is
            // centred and slot 1 hidden.
            if (MemIsBoxClickAnother)
            {
                MemRewardSlot[1].gameObject.SetActive(true);
                SetRewardItemData(0, CClearItemData.GetInstance.MemUpClick);
                MemPosition.Set(-MemRewardSlot[1].localPosition.x, MemRewardSlot[0].localPosition.y, MemRewardSlot[0].localPosition.z);
                MemRewardSlot[0].localPosition = MemPosition;

                if (MemAnotherClickBoxNum == 0 || MemAnotherClickBoxNum == 1)
                {
                    SetRewardItemData(1, CClearItemData.GetInstance.MemUpAnotherClick);
                }
            }

            else
            {
                SetRewardItemData(0, CClearItemData.GetInstance.MemUpClick);
                MemPosition.Set(0, MemRewardSlot[0].localPosition.y, MemRewardSlot[0].localPosition.z);
                MemRewardSlot[0].localPosition = MemPosition;
                MemRewardSlot[1].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same as the preview version, but for the two summary slots; it also clears the enchant
        /// label.
        /// </summary>
        private void SetRewardItemData(int direction_, CClearItemData_Data data_)
        {
            MemRewardEnchant[direction_].text = string.Empty;
            MemRewardName[direction_].text = data_.MemName;

            MemRewardCount[direction_].transform.gameObject.SetActive(false);

            if (data_.MemClearData.dropitemcode >= 10601 && data_.MemClearData.dropitemcode <= 10705)
            {
                MemRewardCount[direction_].transform.gameObject.SetActive(true);
                MemRewardCount[direction_].text = data_.MemClearData.count.ToString();
            }

            SetMaterial(MemRewardTexture[direction_], data_.MemClearData.droptype);
            MemRewardTexture[direction_].sellectTextureNum = data_.MemTexNum;
        }

        /// <summary>
        /// Computes the player's experience-bar positions: the fraction within the level at entry,
        /// from CClearItemData's entry level and experience, and the fraction now. Each is (exp -
        /// levelStart) / (nextLevelStart - levelStart), so a level start of 1000, next start of
        /// 2000 and exp of 1500 give 0.5.
        /// </summary>
        private void SetData_My()
        {
            int enterlevel = CClearItemData.GetInstance.GetEnterLevel(0);
            float enterexp = CClearItemData.GetInstance.GetEnterExp(0);

            CMyCharacter rd = CPlayerManager.GetInstance.MyPlayerData;
            CCharacterData data = COtherXMLParser.GetInstance.GetCharacterData(rd.MemObjectCode);
            CExpData curdata = COtherXMLParser.GetInstance.GetExpData(CPlayerManager.GetInstance.MyPlayerData.GetLevel());
            CExpData nextdata = COtherXMLParser.GetInstance.GetExpData(CPlayerManager.GetInstance.MyPlayerData.GetLevel() + 1);

            float temp = ((float)(rd.GetExp() - curdata.MemCharacterExp) / (float)(nextdata.MemCharacterExp - curdata.MemCharacterExp));

            curdata = COtherXMLParser.GetInstance.GetExpData(enterlevel);
            nextdata = COtherXMLParser.GetInstance.GetExpData(enterlevel + 1);

            float temp2 = (enterexp - curdata.MemCharacterExp) / (float)(nextdata.MemCharacterExp - curdata.MemCharacterExp);

            // isup is the number of levels gained. Without a level-up, the portrait gets the
            // current level and goes from temp2 to temp. With one, it starts at the entry level
            // and the target adds the levels gained: entry level 5 at 0.8 and now level 6 at 0.3
            // give a target of 1.3.
            float isup = rd.MemLevel - enterlevel;
            if (0 == isup)
            {
                MemCharData[0].SetData(0, rd.MemObjectCode - 1, rd.MemLevel, -1, data.MemBigUINumber, rd.MemNickName, temp2, temp, false, isup, 100);
            }
            else
            {
                MemCharData[0].SetData(0, rd.MemObjectCode - 1, enterlevel, -1, data.MemBigUINumber, rd.MemNickName, temp2, temp + rd.MemLevel - enterlevel, true, isup, 100);
            }
        }

        /// <summary>
        /// Same calculation for soldier number soldiernum_ (1 to 3), using the rank-specific
        /// mercenary experience from the level table. An empty registry slot resets its portrait
        /// with DefaultSet and returns.
        /// </summary>
        private void SetData_Soldier(int soldiernum_)
        {
            CSoldierDataBase swd = cRegistSoldier.GetInstance.GetData(soldiernum_);

            if (null == swd)
            {
                MemCharData[soldiernum_].DefaultSet();
                return;
            }

            int enterlevel = CClearItemData.GetInstance.GetEnterLevel(soldiernum_);
            float enterexp = CClearItemData.GetInstance.GetEnterExp(soldiernum_);

            CMercenaryBase swd2 = swd.mercenaryBase_;
            CExpData curdata = COtherXMLParser.GetInstance.GetExpData(swd.level);
            CExpData nextdata = COtherXMLParser.GetInstance.GetExpData(swd.level + 1);

            float temp = ((float)(ulong)(swd.exp - (long)curdata.GetMercenaryExp(swd.mercenaryBase_.MemRank)) / (float)(nextdata.GetMercenaryExp(swd.mercenaryBase_.MemRank) - curdata.GetMercenaryExp(swd.mercenaryBase_.MemRank)));

            curdata = COtherXMLParser.GetInstance.GetExpData(enterlevel);
            nextdata = COtherXMLParser.GetInstance.GetExpData(enterlevel + 1);

            float temp2 = (enterexp - curdata.GetMercenaryExp(swd.mercenaryBase_.MemRank)) / (float)(nextdata.GetMercenaryExp(swd.mercenaryBase_.MemRank) - curdata.GetMercenaryExp(swd.mercenaryBase_.MemRank));

            float isup = swd.level - enterlevel;
            if (0 == isup)
            {
                MemCharData[soldiernum_].SetData(swd.enchant_, (int)swd2.MemJobCode - 1, swd.level, (int)swd2.MemRank, (int)swd2.MemTextureNumber, swd2.MemName, temp2, temp, false, isup, swd.overbreak);
            }
            else
            {
                MemCharData[soldiernum_].SetData(swd.enchant_, (int)swd2.MemJobCode - 1, enterlevel, (int)swd2.MemRank, (int)swd2.MemTextureNumber, swd2.MemName, temp2, temp + swd.level - enterlevel, true, isup, swd.overbreak);
            }
        }

        /// <summary>
        /// True once any box has been clicked in this window; ClickItem sets it.
        /// </summary>
        public bool GetBoxClickState()
        {
            return (MemBoxClickState);
        }

        /// <summary>
        /// Exposes buttons by number: 1 gives the box panel's OK button, 2 the home button of the
        /// tally screen, and anything else null.
        /// </summary>
        public GameObject GetTutorialBtn(int type_)
        {
            if (type_ == 1)
            {
                return MemBoxGroup_OkBtn.gameObject;
            }
            else if (type_ == 2)
            {
                return MemCharGroup_HomeBtn.gameObject;
            }

            return null;
        }

        /// <summary>
        /// Handles a click on any of the three boxes. It turns off all box colliders, so no second
        /// box can be clicked mid-reveal, and stores the box index in the first-round or
        /// second-round field according to MemIsBoxClickAnother. It also keeps the box transform
        /// for placing effects and sets MemIsBoxClick, which the click phase waits for.
        /// </summary>
        private void ClickItem(GameObject obj_, object ptr_)
        {
            MemBoxClickState = true;
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0014");
            // Boxes are told apart by GameObject name; an object with any other name only sets the
            // flags and plays the sound.
            if ("Box_Left" == obj_.name)
            {
                MemBox_Left.GetComponent<BoxCollider>().enabled = false;
                MemBox_Center.GetComponent<BoxCollider>().enabled = false;
                MemBox_Right.GetComponent<BoxCollider>().enabled = false;

                if (MemIsBoxClickAnother)
                {
                    MemAnotherClickBoxNum = 0;
                }
                else
                {
                    MemFirstClickBoxNum = 0;
                }

                MemClickBox = MemBox_Left.transform;
            }
            if ("Box_Mid" == obj_.name)
            {
                MemBox_Left.GetComponent<BoxCollider>().enabled = false;
                MemBox_Center.GetComponent<BoxCollider>().enabled = false;
                MemBox_Right.GetComponent<BoxCollider>().enabled = false;

                if (MemIsBoxClickAnother)
                {
                    MemAnotherClickBoxNum = 1;
                }
                else
                {
                    MemFirstClickBoxNum = 1;
                }

                MemClickBox = MemBox_Center.transform;
            }
            if ("Box_Right" == obj_.name)
            {
                MemBox_Left.GetComponent<BoxCollider>().enabled = false;
                MemBox_Center.GetComponent<BoxCollider>().enabled = false;
                MemBox_Right.GetComponent<BoxCollider>().enabled = false;

                if (MemIsBoxClickAnother)
                {
                    MemAnotherClickBoxNum = 2;
                }
                else
                {
                    MemFirstClickBoxNum = 2;
                }

                MemClickBox = MemBox_Right.transform;
            }

            // Setting this flag starts the reveal in the matching click phase on the next Update.
            MemIsBoxClick = true;
        }

        /// <summary>
        /// Reveal step, called twice per pick by the click phases. With type_ 0, on the first
        /// frame, only the picked preview is shown at y = -400 and its alpha tween is played in
        /// reverse. With type_ 1, after half a second, the other previews are shown the same way.
        /// It also shows the OK button and, in the first round, the Retry button when that is
        /// allowed.
        /// </summary>
        private void ClickItem_Inner(int type_)
        {
            if (MemIsBoxClickAnother)
            {
                MemItemGroup[MemAnotherClickBoxNum].FindChild("back").gameObject.SetActive(true);
                MemBoxGroup_OkBtn.gameObject.SetActive(true);
                MemBoxGroup_RetryBtn.gameObject.SetActive(false);
                MemBoxGroup.FindChild("Sellect_Text").gameObject.SetActive(false);

                // type_ 0 writes the second-round rewards and tint; type_ 1 only re-tints.
                SetItemData(type_);

                MemBoxGroup_RetryText.text = CClearItemData.GetInstance.MemBoxBuyMoney.ToString();

                TweenAlpha temptweenAlpha = null;

                if (0 == type_)
                {
                    MemItemGroup[0].gameObject.SetActive(false);
                    MemItemGroup[1].gameObject.SetActive(false);

                    // The picked preview is placed under its box: x = -150 for the left box and
                    // 150 for the centre box, matching the box positions after Move2.
                    if (MemAnotherClickBoxNum == 0)
                    {
                        MemPosition.Set(-150, -400, MemItemGroup[MemAnotherClickBoxNum].localPosition.z);
                        MemItemGroup[MemAnotherClickBoxNum].localPosition = MemPosition;
                        MemBox_Left.sellectIconNum = 1;
                        MemItemGroup[0].gameObject.SetActive(true);
                    }
                    if (MemAnotherClickBoxNum == 1)
                    {
                        MemPosition.Set(150, -400, MemItemGroup[MemAnotherClickBoxNum].localPosition.z);
                        MemItemGroup[MemAnotherClickBoxNum].localPosition = MemPosition;
                        MemBox_Center.sellectIconNum = 1;
                        MemItemGroup[1].gameObject.SetActive(true);
                    }

                    temptweenAlpha = ((GameObject)MemItemGroup[MemAnotherClickBoxNum].gameObject).GetComponent<TweenAlpha>();
                    temptweenAlpha.PlayReverse();
                }
                else
                {
                    // type_ 1 shows the preview of the box that was not picked, at that box's x
                    // position.
                    if (MemAnotherClickBoxNum == 1)
                    {
                        MemPosition.Set(-150, -400, MemItemGroup[0].localPosition.z);
                        MemItemGroup[0].localPosition = MemPosition;
                        MemBox_Left.sellectIconNum = 1;
                        MemItemGroup[0].gameObject.SetActive(true);

                        temptweenAlpha = ((GameObject)MemItemGroup[0].gameObject).GetComponent<TweenAlpha>();
                        temptweenAlpha.PlayReverse();
                    }
                    if (MemAnotherClickBoxNum == 0)
                    {
                        MemPosition.Set(150, -400, MemItemGroup[1].localPosition.z);
                        MemItemGroup[1].localPosition = MemPosition;
                        MemBox_Center.sellectIconNum = 1;
                        MemItemGroup[1].gameObject.SetActive(true);

                        temptweenAlpha = ((GameObject)MemItemGroup[1].gameObject).GetComponent<TweenAlpha>();
                        temptweenAlpha.PlayReverse();
                    }
                }

                // With Retry hidden in this round, OK is centred.
                MemPosition.Set(0, MemBoxGroup_OkBtn.transform.localPosition.y, MemBoxGroup_OkBtn.transform.localPosition.z);
                MemBoxGroup_OkBtn.transform.localPosition = MemPosition;
            }
            else
            {
                MemItemGroup[MemFirstClickBoxNum].FindChild("back").gameObject.SetActive(true);
                MemBoxGroup_OkBtn.gameObject.SetActive(true);

                // Retry is offered only while MemIsPlayTowerOfGhosts is false. With Retry visible,
                // OK moves to x = 255 beside it; otherwise OK is centred.
                if (false == CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts)
                {
                    MemBoxGroup_RetryBtn.gameObject.SetActive(true);

                    MemPosition.Set(255, MemBoxGroup_OkBtn.transform.localPosition.y, MemBoxGroup_OkBtn.transform.localPosition.z);
                    MemBoxGroup_OkBtn.transform.localPosition = MemPosition;
                }
                else
                {
                    MemPosition.Set(0, MemBoxGroup_OkBtn.transform.localPosition.y, MemBoxGroup_OkBtn.transform.localPosition.z);
                    MemBoxGroup_OkBtn.transform.localPosition = MemPosition;
                }

                MemBoxGroup.FindChild("Sellect_Text").gameObject.SetActive(false);
                SetItemData(type_);

                TweenAlpha temptweenAlpha = null;

                // type_ 0: only the picked preview stays, at x = -300, 0 or 300 under its box and
                // y = -400. The others stay hidden until type_ 1.
                if (0 == type_)
                {
                    for (int i = 0; i < 3; ++i)
                    {
                        if (i == MemFirstClickBoxNum)
                        {
                            if (0 == i)
                            {
                                MemPosition.Set(-300, -400, MemItemGroup[i].localPosition.z);
                                MemItemGroup[i].localPosition = MemPosition;
                                MemBox_Left.sellectIconNum = 1;
                            }

                            if (1 == i)
                            {
                                MemPosition.Set(0, -400, MemItemGroup[i].localPosition.z);
                                MemItemGroup[i].localPosition = MemPosition;
                                MemBox_Center.sellectIconNum = 1;
                            }

                            if (2 == i)
                            {
                                MemPosition.Set(300, -400, MemItemGroup[i].localPosition.z);
                                MemItemGroup[i].localPosition = MemPosition;
                                MemBox_Right.sellectIconNum = 1;
                            }

                            temptweenAlpha = ((GameObject)MemItemGroup[MemFirstClickBoxNum].gameObject).GetComponent<TweenAlpha>();
                            temptweenAlpha.PlayReverse();
                        }
                        else
                        {
                            MemItemGroup[i].gameObject.SetActive(false);                            
                        }
                    }
                }
                else
                {
                    // type_ 1: the other two previews are shown at their x positions with y = -400
                    // and their tweens reversed, while the picked one is already rising.
                    for (int i = 0; i < 3; ++i)
                    {
                        if (i != MemFirstClickBoxNum)
                        {
                            MemItemGroup[i].gameObject.SetActive(true);

                            if (0 == i)
                            {
                                MemPosition.Set(-300, -400, MemItemGroup[i].localPosition.z);
                                MemItemGroup[i].localPosition = MemPosition;
                                MemBox_Left.sellectIconNum = 1;
                            }

                            if (1 == i)
                            {
                                MemPosition.Set(0, -400, MemItemGroup[i].localPosition.z);
                                MemItemGroup[i].localPosition = MemPosition;
                                MemBox_Center.sellectIconNum = 1;
                            }

                            if (2 == i)
                            {
                                MemPosition.Set(300, -400, MemItemGroup[i].localPosition.z);
                                MemItemGroup[i].localPosition = MemPosition;
                                MemBox_Right.sellectIconNum = 1;
                            }

                            temptweenAlpha = ((GameObject)MemItemGroup[i].gameObject).GetComponent<TweenAlpha>();
                            temptweenAlpha.PlayReverse();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// OK leads to the tally (Start_Reward), and Retry starts the paid second round
        /// (Start_BoxAnother). Either way the click flag is cleared and the flash effect destroyed,
        /// so BoxOpenEffectFlash creates a new one at the next reveal.
        /// </summary>
        private void ClickBtn_Box(GameObject obj_, object ptr_)
        {
            if ("OK_Btn" == obj_.name)
            {
                MemState = eDungeonClearState.Start_Reward;
                SetData();
            }
            if ("Retry_Btn" == obj_.name)
            {
                // Must be set before SetData, so that the Start_BoxAnother layout and every later
                // SetItemData call run in second-round mode.
                MemIsBoxClickAnother = true;

                MemState = eDungeonClearState.Start_BoxAnother;
                SetData();
            }

            MemIsBoxClick = false;

            UnityEngine.Object.Destroy(MemEffect);
            MemEffect = null;
        }

        /// <summary>
        /// OK on the rank panel: writes clear code 30 and closes "ClearWin" directly, without going
        /// through CloseCheckWorldBossCreate.
        /// </summary>
        private void RankClickBtn_Reward(GameObject obj_, object ptr_)
        {
            if ("OkBtn" == obj_.name)
            {
                CClearItemData.GetInstance.MemClearType = 30;
                CNGUIMngr.GetInstance.CloseGUI("ClearWin");
            }
        }

        /// <summary>
        /// Shared handler for the tally, world-boss and rank buttons. It writes into
        /// CClearItemData.MemClearType a code chosen by the clicked object's name, then ends
        /// through CloseCheckWorldBossCreate. MemIsImmediately adds 10 to the retry, next and OK
        /// codes, giving 11 to 13 instead of 1 to 3.
        /// </summary>
        private void ClickBtn_Reward(GameObject obj_, object ptr_)
        {
            // Only the first press acts; later presses return here until Init clears the flag.
            if (MemIsClickRewardBtn)
            {
                return;
            }

            MemIsClickRewardBtn = true;

            MemCharGroup_HomeBtn.gameObject.SetActive(true);
            MemCharGroup_NextBtn.gameObject.SetActive(true);
            MemCharGroup_OkBtn.gameObject.SetActive(true);
            MemCharGroup_RetryBtn.gameObject.SetActive(true);

            if ("ReDungeonBtn" == obj_.name)
            {
                if (MemIsImmediately)
                {
                    CClearItemData.GetInstance.MemClearType = 11;
                }
                else
                {
                    CClearItemData.GetInstance.MemClearType = 1;
                }

                CloseCheckWorldBossCreate();
            }
            if ("NextDungeonBtn" == obj_.name)
            {
                if (MemIsImmediately)
                {
                    CClearItemData.GetInstance.MemClearType = 12;
                }
                else
                {
                    CClearItemData.GetInstance.MemClearType = 2;
                }

                CloseCheckWorldBossCreate();
            }
            if ("OkBtn" == obj_.name)
            {
                if (MemIsImmediately)
                {
                    CClearItemData.GetInstance.MemClearType = 13;
                }
                else
                {
                    CClearItemData.GetInstance.MemClearType = 3;
                }

                CloseCheckWorldBossCreate();
            }
            // HomeBtn also names the rank panel's home button, so both paths clear
            // MemRankBattleFlag and write code 4.
            if ("HomeBtn" == obj_.name)
            {
                CRankBattleManager.GetInstance.MemRankBattleFlag = false;
                CClearItemData.GetInstance.MemClearType = 4;
                CloseCheckWorldBossCreate();
            }
            if ("LoseOkbtn" == obj_.name)
            {
                // Uses the same random number that chose the defeat help texture: 0 gives code 5,
                // and 1 gives code 6.
                switch (MemLoseMoveNumber)
                {
                    case 0:
                        CClearItemData.GetInstance.MemClearType = 5;
                        break;
                    default:
                        CClearItemData.GetInstance.MemClearType = 6;
                        break;
                }                
                CloseCheckWorldBossCreate();

            }
            if ("WorldBossOkBtn" == obj_.name)
            {
                CClearItemData.GetInstance.MemClearType = 21;
                CloseCheckWorldBossCreate();
            }
            if ("WorldBossReDungeonBtn" == obj_.name)
            {
                CClearItemData.GetInstance.MemClearType = 22;
                CloseCheckWorldBossCreate();
            }
            // Code 23 is written first. With reward entries, the reward window is registered and
            // opened and the result window ends. With none, a one-button popup is shown instead.
            if ("WorldBossRewardBtn" == obj_.name)
            {
                CClearItemData.GetInstance.MemClearType = 23;
                if (0 != CWorldBossRewardData.GetInstance.GetCount())
                {
                    CUIWorldBossReward realwin = new CUIWorldBossReward();
                    CNGUIMngr.GetInstance.SetUIClass("WorldBossRewardWin", (INGUIWin)realwin);
                    CNGUIMngr.GetInstance.OpenGUI("WorldBossRewardWin");
                    CloseCheckWorldBossCreate();
                }
                else
                {
                    // The popup's button runs CloseDelegate, which closes the result window
                    // itself.
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, string.Empty, COtherGameTextXml.GetInstance.GetGameTextData(1309), COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null, CloseDelegate);
                }
               
            }

            // The rank panel's battle-ready button writes code 31.
            if ("BattleReadyBtn" == obj_.name)
            {
                CClearItemData.GetInstance.MemClearType = 31;
                CloseCheckWorldBossCreate();
            }
        }

        /// <summary>
        /// Callback for the no-reward popup: its OK closes the popup and the result window, and
        /// leaves the boss zone for the town as the reward window's OK does.
        /// </summary>
        private void CloseDelegate(GameObject obj_, object ptr_)
        {
            CPopupManager.GetInstance.PopupClose();
            CNGUIMngr.GetInstance.CloseGUI("ClearWin");
            if (CFrameManager.GetInstance.CurrentFrame is CFrameWorldBoss)
            {
                CNGUIMngr.GetInstance.OpenSmallLoad();
                AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldLeave();
            }
        }

        /// <summary>
        /// Decides how the result window ends after a button press. Only an ordinary dungeon (not
        /// world boss, not rank) with MemIsPlayTowerOfGhosts false, MemTutorial at 10 or more and a
        /// victory sends OnCreateWorldBoss instead of closing ClearWin here. Every other case
        /// closes ClearWin at once.
        /// </summary>
        private void CloseCheckWorldBossCreate()
        {
            if (false == MemIsWorldBoss && false == MemisRankBattle)
            {
                if (false == CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts)
                {
                    if ((int)CPlayerManager.GetInstance.MyPlayerData.MemTutorial >= 10)
                    {
                        if (MemIsBattleWin)
                        {
                            AsyncSocketSampleApp.FrmClient.GetInstance.OnCreateWorldBoss();
                        }
                        else
                        {
                            CNGUIMngr.GetInstance.CloseGUI("ClearWin");
                        }
                    }
                    else
                    {
                        CNGUIMngr.GetInstance.CloseGUI("ClearWin");
                    }
                }
                else
                {
                    CNGUIMngr.GetInstance.CloseGUI("ClearWin");
                }
            }
            else
            {
                CNGUIMngr.GetInstance.CloseGUI("ClearWin");
            }
            
        }

        /// <summary>
        /// Settles the result when ClearWin closes. It credits money locally for ordinary dungeons,
        /// sends the leave request that fits the kind of battle and the outcome, clears the box and
        /// result state, destroys the effect instances, and resets the tower and world-boss flags
        /// before base.Close().
        /// </summary>
        public override void Close()
        {
            if (false == MemIsWorldBoss && false == MemisRankBattle)
            {
                // Local money update for ordinary dungeons: the clear money is added, and after a
                // second pick its buy price is subtracted and its game money added. For example,
                // 5000 + 300 - 100 + 50 = 5250.
                int tempmoney = CPlayerManager.GetInstance.MyPlayerData.GetMoney();
                tempmoney += CClearItemData.GetInstance.MemClearMoney;
                if (MemAnotherClickBoxNum == 0 || MemAnotherClickBoxNum == 1)
                {
                    tempmoney = (tempmoney - CClearItemData.GetInstance.MemUpAnotherClick.MemClearData.buymoney) + CClearItemData.GetInstance.MemUpAnotherClick.MemClearData.gamemoney_;
                }
                
                CPlayerManager.GetInstance.MyPlayerData.SetMoney(tempmoney);

            }

            // On a victory, the second-pick index becomes the byte sent to the server: either
            // remaining box (0 or 1) becomes 1, and no second pick (-1) becomes 0.
            if (MemIsBattleWin)
            {
                if (MemAnotherClickBoxNum == 0 || MemAnotherClickBoxNum == 1)
                {
                    MemAnotherClickBoxNum = 1;
                }

                if (MemAnotherClickBoxNum == -1)
                {
                    MemAnotherClickBoxNum = 0;
                }

                // Ordinary dungeons report the exit with OnSendDungeonOut, and rank battles call
                // RankBattleEnter(2). A world-boss victory sends neither here.
                if (false == MemIsWorldBoss && false == MemisRankBattle)
                {
                    AsyncSocketSampleApp.FrmClient.GetInstance.OnSendDungeonOut((byte)MemAnotherClickBoxNum);
                }

                if (MemisRankBattle)
                {
                    AsyncSocketSampleApp.FrmClient.GetInstance.RankBattleEnter(2);
                }

                // Box state is reset only after a victory, because only victories run the box
                // sequence.
                MemBox_Left.sellectIconNum = 0;
                MemBox_Center.sellectIconNum = 0;
                MemBox_Right.sellectIconNum = 0;

                MemFirstClickBoxNum = -1;
                MemAnotherClickBoxNum = -1;
                Memboxcount = 0;
                MemIsBoxClickAnother = false;
                MemIsBoxClick = false;
                CClearItemData.GetInstance.ClearData();

                // Tower progress advances by one floor on a victory while MemIsPlayTowerOfGhosts
                // is set.
                if (CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts && MemIsBattleWin)
                {
                    CPlayerManager.GetInstance.MyPlayerData.MemBestFloorTowerOfGhosts++;
                }
            }
            else
            {
                // Defeat: rank battles call RankBattleEnter(2). Otherwise a world-boss defeat
                // first sends OnOutWorldBoss for the room's charpk, and every non-rank defeat
                // sends OnWorldLeave.
                if (MemisRankBattle)
                {
                    AsyncSocketSampleApp.FrmClient.GetInstance.RankBattleEnter(2);
                }
                else
                {
                    if (MemIsWorldBoss)
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OnOutWorldBoss(CWorldBossManager.GetInstance.MemNowRoom.charpk);
                    }
                    AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldLeave();
                }
                
            }
            // The flags are cleared only after the branches above have used them.
            MemisRankBattle = false;
            MemIsWorldBoss = false;
            MemIsBattleWin = false;
            MemIsImmediately = false;
            MemState = eDungeonClearState.None;

            
            // Destroys the four effect instances created in Init.
            UnityEngine.Object.Destroy(MemEffect_Win);
            UnityEngine.Object.Destroy(MemEffect_Win2);
            UnityEngine.Object.Destroy(MemEffect_Fail);
            UnityEngine.Object.Destroy(MemEffect_Fail2);

            CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts = false;
            CWorldBossManager.GetInstance.MemWorldBossTimeOut = false;
            CWorldBossManager.GetInstance.MemGetBossReward = false;
            CWorldBossManager.GetInstance.MemGetBossDamage = false;

            base.Close();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Spawns a sword effect over the clicked box. It is instantiated under UI camera 0 and
        /// placed at the box's parent-plus-local position, offset by (-90, -150) at z = -450. It
        /// gets a SelfDestructer with a 1-second timer, then its animation and the click sound
        /// play. The final scale is (4, 4, 4), because the resolution-scaled value set just before
        /// is overwritten.
        /// </summary>
        private void BoxOpenEffect_Sword(Transform tartgetobj_)
        {
            GameObject tempEffect = (GameObject)Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-sword-line01") as GameObject;
            GameObject effcet = null;

            tempEffect.transform.localPosition = new Vector3(tartgetobj_.localPosition.x,
                tartgetobj_.localPosition.y,
                -850);

            effcet = (GameObject)UnityEngine.Object.Instantiate(tempEffect);
            effcet.transform.parent = CNGUIMngr.GetInstance.GetUICamera(0).transform;
            effcet.SetActive(true);

            effcet.transform.localScale = new Vector3(tempEffect.transform.localScale.x * cResolution.GetInstance.GetComputRadio(),
                                                        tempEffect.transform.localScale.y * cResolution.GetInstance.GetComputRadio(),
                                                        tempEffect.transform.localScale.z);


            float realPosX = tartgetobj_.parent.localPosition.x + tartgetobj_.localPosition.x - 90;
            float realPosY = tartgetobj_.parent.localPosition.y + tartgetobj_.localPosition.y - 150;
            float realPosZ = -450;

            effcet.transform.localPosition = new Vector3(realPosX, realPosY, realPosZ);




            effcet.transform.localScale = new Vector3(4, 4, 4);
            AddComponentSelf(effcet);
            effcet.GetComponent<SelfDestructer>().selfDestructTime = 1;
            effcet.transform.FindChild("sword_line_01").animation.Play();

            // Needs a scene object named SoundManager that carries a Soundmanager component; if
            // none exists, GameObject.Find returns null and the next line throws.
            UnityEngine.GameObject tempSound = UnityEngine.GameObject.Find("SoundManager") as UnityEngine.GameObject;
            tempSound.GetComponent<Soundmanager>().OneShotPlay("ETC_0014");
        }

        /// <summary>
        /// Adds a SelfDestructer; the caller sets its selfDestructTime afterwards.
        /// </summary>
        public void AddComponentSelf(UnityEngine.GameObject obj_)
        {
            obj_.AddComponent<SelfDestructer>();
        }

        /// <summary>
        /// Creates the single flash effect over the clicked box by cloning the
        /// hfx-ui-treasure-chest01 object found under "UI Root/Camera_1/Anchor-Center/Effect". The
        /// template's own position and rotation are adjusted first. The clone goes under UI camera
        /// 0 at the box's parent-plus-local position offset by (5, -54), with scale 1, and its
        /// animation plays. It does nothing while MemEffect exists.
        /// </summary>
        private void BoxOpenEffectFlash(Transform tartgetobj_)
        {
            if(null == MemEffect)
            {
                GameObject tempEffect = (GameObject)GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-treasure-chest01").gameObject as GameObject;
                MemEffect = null;
                tempEffect.transform.localPosition = new Vector3(tartgetobj_.localPosition.x + 91.2f, tartgetobj_.localPosition.y - 82.7f, 0);
                tempEffect.transform.localRotation = new Quaternion(tempEffect.transform.localRotation.x, 0, tempEffect.transform.localRotation.z, tempEffect.transform.localRotation.w);
                MemEffect = (GameObject)UnityEngine.Object.Instantiate(tempEffect);
                MemEffect.transform.parent = CNGUIMngr.GetInstance.GetUICamera(0).transform;
                MemEffect.transform.localScale = new Vector3(tempEffect.transform.localScale.x * cResolution.GetInstance.GetComputRadio(),
                                                            tempEffect.transform.localScale.y * cResolution.GetInstance.GetComputRadio(),
                                                            tempEffect.transform.localScale.z);

                float realPosX = tartgetobj_.parent.localPosition.x + tartgetobj_.localPosition.x + 5f;
                float realPosY = tartgetobj_.parent.localPosition.y + tartgetobj_.localPosition.y - 54f;
                float realPosZ = tartgetobj_.parent.localPosition.z + tartgetobj_.localPosition.z + 0f;
                MemEffect.transform.localPosition = new Vector3(realPosX, realPosY, realPosZ);

                MemEffect.transform.localScale = new Vector3(1, 1, 1);
                MemEffect.SetActive(true);
                MemEffect.transform.FindChild("treasure_chest_01").animation.Play();
            }
        }

        /// <summary>
        /// Calls every phase method in a fixed order each frame, and each one returns unless
        /// MemState is its state. A phase that switches to a state whose method comes later in this
        /// list lets that method run in the same frame, as Start_Box does with Start_BoxClick. A
        /// switch to an earlier one waits for the next frame, as BattleFailEffect does with
        /// Start_Reward.
        /// </summary>
        public override void Update()
        {
            update_Start_First();
            update_Start_Box();
            update_Start_BoxClick();
            update_Start_BoxAnother();
            update_Start_BoxAnotherClick();
            update_Start_Reward();
            update_BattleFail();
            update_WorldBoss();
            update_RankBattle();
        }

        /// <summary>
        /// Victory opening. On its first frame it restarts the victory caption tweens, replays the
        /// win effect and changes the music. For about a second it then either just waits (tower,
        /// rank or world-boss results) or turns the living team around and plays their attack, then
        /// wait, animations. After that it hands over to the world-boss, rank or box stage.
        /// </summary>
        private void update_Start_First()
        {
            if (MemState != eDungeonClearState.Start_First)
            {
                return;
            }

            if (eDungeonClearEffectPlay.Wait == MemState_EffectPlay)
            {
                MemTime = -1.0f;
                MemState_EffectPlay = eDungeonClearEffectPlay.Play1;
            }

            if (MemState_EffectPlay == eDungeonClearEffectPlay.Play1)
            {
                // Tower, rank and world-boss results skip the character turn and only wait until
                // MemTime reaches 1.
                if (CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts || MemisRankBattle || MemIsWorldBoss)
                {
                    if (MemTime < 0.0f)
                    {
                        MemResultObj.FindChild("name").GetComponent<TweenAlpha>().ResetToBeginning();
                        MemResultObj.FindChild("name").GetComponent<TweenScale>().ResetToBeginning();
                        MemResultObj.FindChild("name").GetComponent<TweenAlpha>().PlayForward();
                        MemResultObj.FindChild("name").GetComponent<TweenScale>().PlayForward();

                        MemEffect_Win.SetActive(false);
                        MemEffect_Win.SetActive(true);
                        MemEffect_Win.transform.FindChild("win_01").GetComponent<Animation>().Play();
                        MemTime = 0.0f;


                        Soundmanager tempSound = CSoundPlayerManager.GetInstance.GetSoundManager();
                        if (null != tempSound)
                        {
                            tempSound.OneShotPlay("Ef_Win");
                            tempSound.ChangeBGMPlayNonLoop("BGM_0009");
                        }

                    }
                    else if (MemTime < 1.0f)
                    {
                        MemTime += Time.deltaTime;
                    }
                    else
                    {
                        MemState_EffectPlay = eDungeonClearEffectPlay.End;
                    }
                }
                else
                {
                    if (MemTime < 0.0f)
                    {
                        MemResultObj.FindChild("name").GetComponent<TweenAlpha>().ResetToBeginning();
                        MemResultObj.FindChild("name").GetComponent<TweenScale>().ResetToBeginning();
                        MemResultObj.FindChild("name").GetComponent<TweenAlpha>().PlayForward();
                        MemResultObj.FindChild("name").GetComponent<TweenScale>().PlayForward();

                        MemEffect_Win.SetActive(false);
                        MemEffect_Win.SetActive(true);
                        MemEffect_Win.transform.FindChild("win_01").GetComponent<Animation>().Play();
                        MemTime = 0.0f;

                        Soundmanager tempSound = CSoundPlayerManager.GetInstance.GetSoundManager();
                        if (null != tempSound)
                        {
                            tempSound.OneShotPlay("Ef_Win");
                            tempSound.ChangeBGMPlayNonLoop("BGM_0009");
                        }
                    }
                    else if (0.0f <= MemTime && MemTime < 0.4f)
                    {
                        MemTime += Time.deltaTime;

                        ArrayList tempResult = AllObjectManager.GetInstance.FindForTeam(eBattleTeam.MY);

                        for (int i = 0; i < tempResult.Count; ++i)
                        {
                            CZoneBattle tempchar = tempResult[i] as CZoneBattle;
                            if (null == tempchar)
                            {
                                continue;
                            }

                            if (0 >= tempchar.GetTotalHP())
                            {
                                continue;
                            }

                            Vector3 tempVec = tempchar.MemGameObject.transform.localEulerAngles;
                            tempVec.y = (180 - 180 * (MemTime / 0.4f));
                            tempchar.MemGameObject.transform.localEulerAngles = tempVec;

                            if (0.4f <= MemTime)
                            {
                                tempVec.y = 0.0f;
                                tempchar.MemGameObject.transform.localEulerAngles = tempVec;
                                tempchar.PlayAnimation("Attack01");
                            }
                        }
                    }
                    else if (0.4f <= MemTime && MemTime < 1.0f)
                    {
                        MemTime += Time.deltaTime;

                        if (1.0f <= MemTime)
                        {
                            ArrayList tempResult = AllObjectManager.GetInstance.FindForTeam(eBattleTeam.MY);

                            for (int i = 0; i < tempResult.Count; ++i)
                            {
                                CZoneBattle tempchar = tempResult[i] as CZoneBattle;
                                if (null == tempchar)
                                {
                                    continue;
                                }

                                if (0 >= tempchar.GetTotalHP())
                                {
                                    continue;
                                }

                                tempchar.PlayAnimation("Wait");
                            }
                        }
                    }
                    else
                    {
                        MemState_EffectPlay = eDungeonClearEffectPlay.End;
                    }
                }
            }
            else if (MemState_EffectPlay == eDungeonClearEffectPlay.End)
            {
                // Hand-over: a world boss goes to Before_WorldBoss through OpenReal, a rank battle
                // to Show_RankBattle, and an ordinary dungeon to the box sequence.
                if (MemIsWorldBoss)
                {
                    MemState = eDungeonClearState.Before_WorldBoss;
                    OpenReal();
                }
                else if (MemisRankBattle)
                {
                    MemState = eDungeonClearState.Show_RankBattle;
                    SetData();
                }
                else
                {
                    // Until CClearItemData reports the dungeon-clear data, the window holds with
                    // the three closed boxes at x = 0 and clicks off, and MemWaitChange makes that
                    // layout be built only once. When the data arrives, Start_Box begins and the
                    // flag is cleared for the next result.
                    if (false == CClearItemData.GetInstance.GetMemDungeonClear())
                    {
                        if (false == MemWaitChange)
                        {
                            MemBoxGroup.gameObject.SetActive(true);
                            MemCharGroup.gameObject.SetActive(false);
                            MemResultObj.gameObject.SetActive(false);
                            MemResultObj2.gameObject.SetActive(false);
                            MemResultPopup.gameObject.SetActive(true);

                            MemItemGroup[0].gameObject.SetActive(false);
                            MemItemGroup[1].gameObject.SetActive(false);
                            MemItemGroup[2].gameObject.SetActive(false);

                            MemBox_Left.gameObject.SetActive(true);
                            MemBox_Center.gameObject.SetActive(true);
                            MemBox_Right.gameObject.SetActive(true);

                            MemBox_Left.sellectIconNum = 1;
                            MemBox_Center.sellectIconNum = 1;
                            MemBox_Right.sellectIconNum = 1;

                            MemBoxGroup_OkBtn.gameObject.SetActive(false);
                            MemBoxGroup_RetryBtn.gameObject.SetActive(false);
                            MemBoxGroup.FindChild("Sellect_Text").gameObject.SetActive(false);

                            MemBox_Left.GetComponent<BoxCollider>().enabled = false;
                            MemBox_Center.GetComponent<BoxCollider>().enabled = false;
                            MemBox_Right.GetComponent<BoxCollider>().enabled = false;

                            MemPosition.Set(0, MemBox_Left.transform.localPosition.y, MemBox_Left.transform.localPosition.z);
                            MemBox_Left.transform.localPosition = MemPosition;
                            MemPosition.Set(0, MemBox_Center.transform.localPosition.y, MemBox_Center.transform.localPosition.z);
                            MemBox_Center.transform.localPosition = MemPosition;
                            MemPosition.Set(0, MemBox_Right.transform.localPosition.y, MemBox_Right.transform.localPosition.z);
                            MemBox_Right.transform.localPosition = MemPosition;

                            MemWaitChange = true;
                        }
                    }
                    else
                    {
                        MemTime = 0.0f;
                        MemState = eDungeonClearState.Start_Box;
                        SetData();
                        MemWaitChange = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the first box sequence. The three reward previews are shown and gathered under the
        /// boxes, then the boxes slide apart to x = -300, 0 and 300. Finally the select prompt
        /// appears, the Retry button is priced and enabled or greyed by the player's cash, and
        /// Start_BoxClick takes over with box clicks enabled.
        /// </summary>
        private void update_Start_Box()
        {
            if (MemState != eDungeonClearState.Start_Box)
            {
                return;
            }

            if (MemState_StartBox == eDungeonClearState_StartBox.Stay)
            {
                // The -0.5 s start set by SetData gives a half-second pause here.
                if (MemTime < 0.0f)
                {
                    MemTime += Time.deltaTime;
                }
                else
                {
                    // Step 0 restarts the right preview's alpha tween from its beginning and plays
                    // a sound.
                    if (0 == Memboxcount)
                    {
                        TweenAlpha tempTweenAlpha = ((GameObject)MemItemGroup[2].gameObject).GetComponent<TweenAlpha>();
                        tempTweenAlpha.value = 1.0f;
                        tempTweenAlpha.tweenFactor = 0.0f;
                        tempTweenAlpha.enabled = false;
                        tempTweenAlpha.PlayForward();

                        CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0017");
                        
                        ++Memboxcount;
                        MemTime = 0.0f;
                    }
                    // Step 1 slides the right preview from (300, -200) toward (150, -300) over 0.2
                    // s; at 0.1 s it is at (225, -250). The frame after that, it jumps to (0,
                    // -400) and the centre preview's tween starts. The return ends the frame so
                    // that the next step starts its own timing.
                    if (1 == Memboxcount)
                    {
                        if (MemStartFirstMoveTime < MemTime)
                        {
                            ++Memboxcount;
                            MemTime = 0.0f;

                            TweenAlpha tempTweenAlpha = ((GameObject)MemItemGroup[1].gameObject).GetComponent<TweenAlpha>();
                            tempTweenAlpha.value = 1.0f;
                            tempTweenAlpha.tweenFactor = 0.0f;
                            tempTweenAlpha.enabled = false;
                            tempTweenAlpha.PlayForward();

                            MemPosition.Set(0, -400, MemItemGroup[2].localPosition.z);
                            MemItemGroup[2].localPosition = MemPosition;
                            return;
                        }
                        else
                        {
                            MemTime += Time.deltaTime;

                            MemCurrentPointValue_RightBox_x = 300 - (150 * MemTime / MemStartFirstMoveTime);
                            MemCurrentPointValue_RightBox_y = -200 - (100 * MemTime / MemStartFirstMoveTime);
                            MemPosition.Set(MemCurrentPointValue_RightBox_x, MemCurrentPointValue_RightBox_y, MemItemGroup[2].localPosition.z);
                            MemItemGroup[2].localPosition = MemPosition;
                        }
                    }
                    // Step 2 moves the centre preview straight down from -200 toward -300, with
                    // its x held at CenterBox_x (0 here). It then jumps the preview to -400 and
                    // starts the left preview's tween.
                    if (2 == Memboxcount)
                    {
                        if (MemStartFirstMoveTime < MemTime)
                        {
                            ++Memboxcount;
                            MemTime = 0.0f;

                            TweenAlpha tempTweenAlpha = ((GameObject)MemItemGroup[0].gameObject).GetComponent<TweenAlpha>();
                            tempTweenAlpha.value = 1.0f;
                            tempTweenAlpha.tweenFactor = 0.0f;
                            tempTweenAlpha.enabled = false;
                            tempTweenAlpha.PlayForward();

                            MemPosition.Set(0, -400, MemItemGroup[1].localPosition.z);
                            MemItemGroup[1].localPosition = MemPosition;
                            return;
                        }
                        else
                        {
                            MemTime += Time.deltaTime;

                            MemCurrentPointValue_CenterBox_y = -200 - (100 * MemTime / MemStartFirstMoveTime);
                            MemPosition.Set(MemCurrentPointValue_CenterBox_x, MemCurrentPointValue_CenterBox_y, MemItemGroup[1].localPosition.z);
                            MemItemGroup[1].localPosition = MemPosition;
                        }
                    }
                    // Step 3 mirrors step 1 for the left preview, from (-300, -200) toward (-150,
                    // -300) and then to (0, -400).
                    if (3 == Memboxcount)
                    {
                        if (MemStartFirstMoveTime < MemTime)
                        {
                            ++Memboxcount;

                            MemPosition.Set(0, -400, MemItemGroup[0].localPosition.z);
                            MemItemGroup[0].localPosition = MemPosition;
                            return;
                        }
                        else
                        {
                            MemTime += Time.deltaTime;

                            MemCurrentPointValue_LeftBox_x = -300 + (150 * MemTime / MemStartFirstMoveTime);
                            MemCurrentPointValue_LeftBox_y = -200 - ((100 * MemTime) / MemStartFirstMoveTime);
                            MemPosition.Set(MemCurrentPointValue_LeftBox_x, MemCurrentPointValue_LeftBox_y, MemItemGroup[0].localPosition.z);
                            MemItemGroup[0].localPosition = MemPosition;
                        }
                    }
                    // Step 4 waits until the centre preview is at or below y = -400, then switches
                    // the box icons and moves to BeforeMove.
                    if (4 == Memboxcount)
                    {
                        if (-400 >= MemItemGroup[1].localPosition.y)
                        {
                            MemTime = 0.0f;
                            MemState_StartBox = eDungeonClearState_StartBox.BeforeMove;
                            MemBox_Left.sellectIconNum = 0;
                            MemBox_Center.sellectIconNum = 0;
                            MemBox_Right.sellectIconNum = 0;
                        }
                    }
                }
            }
            else if (MemState_StartBox == eDungeonClearState_StartBox.BeforeMove)
            {
                // Half-second pause before the boxes open out.
                if (MemTime < 0.5f)
                {
                    MemTime += Time.deltaTime;
                }
                else
                {
                    MemTime = 0.0f;
                    MemState_StartBox = eDungeonClearState_StartBox.Move;
                }
            }
            else if (MemState_StartBox == eDungeonClearState_StartBox.Move)
            {
                // The left and right boxes slide from x = 0 to -300 and 300 over 0.2 s, standing
                // at -150 and 150 after 0.1 s. The first frame past -300 snaps both to their end
                // positions with y = 0, while the centre box stays at x = 0.
                if (-300 > MemBox_Left.transform.localPosition.x)
                {
                    MemPosition.Set(-300, 0, MemBox_Left.transform.localPosition.z);
                    MemBox_Left.transform.localPosition = MemPosition;
                    MemPosition.Set(300, 0, MemBox_Right.transform.localPosition.z);
                    MemBox_Right.transform.localPosition = MemPosition;

                    MemTime = 0.0f;
                    MemState_StartBox = eDungeonClearState_StartBox.End;
                }
                else
                {
                    MemTime += Time.deltaTime;

                    MemCurrentPointValue_LeftBox_x = 0 - (300 * MemTime / MemStartFirstMoveTime);
                    MemPosition.Set(MemCurrentPointValue_LeftBox_x, 0, MemBox_Left.transform.localPosition.z);
                    MemBox_Left.transform.localPosition = MemPosition;
                    MemPosition.Set(MemCurrentPointValue_CenterBox_x, 0, MemBox_Center.transform.localPosition.z);
                    MemBox_Center.transform.localPosition = MemPosition;
                    MemCurrentPointValue_RightBox_x = 0 + (300 * MemTime / MemStartFirstMoveTime);
                    MemPosition.Set(MemCurrentPointValue_RightBox_x, 0, MemBox_Right.transform.localPosition.z);
                    MemBox_Right.transform.localPosition = MemPosition;
                }
            }
            else if (MemState_StartBox == eDungeonClearState_StartBox.End)
            {
                // End: shows the select prompt and prices the Retry button from MemBoxBuyMoney.
                MemBoxGroup.FindChild("Sellect_Text").gameObject.SetActive(true);
                TweenAlpha tempTweenAlpha = MemBoxGroup.FindChild("Sellect_Text").GetComponent<TweenAlpha>();
                tempTweenAlpha.PlayForward();

                MemBoxGroup_RetryText.text = CClearItemData.GetInstance.MemBoxBuyMoney.ToString();
                CMyCharacter tempChar = CPlayerManager.GetInstance.MyPlayerData;
                // Cash below the price greys the Retry button's background, price and caption to
                // 148/255 and turns its collider off. Otherwise they are set back to white and the
                // collider is turned on.
                if (tempChar.GetCashMoney() < CClearItemData.GetInstance.MemBoxBuyMoney)
                {
                    MemBoxGroup_RetryBtn.transform.FindChild("Background").GetComponent<UISprite>().color = new Color(148 / 255f, 148 / 255f, 148 / 255f);
                    MemBoxGroup_RetryBtn.transform.FindChild("Gold/Gold_BG").GetComponent<UITexture>().color = new Color(148 / 255f, 148 / 255f, 148 / 255f);
                    MemBoxGroup_RetryBtn.transform.FindChild("Gold/Gold_Text").GetComponent<UILabel>().color = new Color(148 / 255f, 148 / 255f, 148 / 255f);
                    MemBoxGroup_RetryBtn.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(148 / 255f, 148 / 255f, 148 / 255f);
                    MemBoxGroup_RetryBtn.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    MemBoxGroup_RetryBtn.transform.FindChild("Background").GetComponent<UISprite>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    MemBoxGroup_RetryBtn.transform.FindChild("Gold/Gold_BG").GetComponent<UITexture>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    MemBoxGroup_RetryBtn.transform.FindChild("Gold/Gold_Text").GetComponent<UILabel>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    MemBoxGroup_RetryBtn.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    MemBoxGroup_RetryBtn.GetComponent<BoxCollider>().enabled = true;
                }

                // The box colliders are enabled only after the boxes have finished sliding, so no
                // click can arrive during the animation.
                MemState = eDungeonClearState.Start_BoxClick;
                SetData();
                MemBox_Left.GetComponent<BoxCollider>().enabled = true;
                MemBox_Center.GetComponent<BoxCollider>().enabled = true;
                MemBox_Right.GetComponent<BoxCollider>().enabled = true;
            }
        }

        /// <summary>
        /// First-pick reveal, active only while MemIsBoxClick is set. The first frame fires the
        /// sword effect and reveals the picked preview, which rises from -400 for 0.5 s. Then the
        /// flash effect fires and the other previews are revealed. After that all of them rise, the
        /// picked one faster, until the picked one passes -200, when they snap to -200 and -260 and
        /// the flag clears.
        /// </summary>
        private void update_Start_BoxClick()
        {
            if (MemState != eDungeonClearState.Start_BoxClick)
            {
                return;
            }

            if (MemIsBoxClick)
            {
                if (eDungeonClearEffectPlay.Wait == MemState_EffectPlay)
                {
                    MemTime = -1.0f;
                    MemTime_OpenBox = 0.0f;
                    MemState_EffectPlay = eDungeonClearEffectPlay.Play1;
                }

                if (MemState_EffectPlay == eDungeonClearEffectPlay.Play1)
                {
                    if (MemTime < 0.0f)
                    {
                        BoxOpenEffect_Sword(MemClickBox);
                        ClickItem_Inner(0);
                        MemTime = 0.0f;
                    }

                    if (MemTime < 0.5f)
                    {
                        MemTime += Time.deltaTime;
                        MemTime_OpenBox += Time.deltaTime;
                    }
                    else
                    {
                        MemState_EffectPlay = eDungeonClearEffectPlay.Play2;
                    }

                    // Height of the picked preview from its own timer; after 0.5 s it is at -400 +
                    // 140 * 0.5 / 0.6, about -283.
                    MemBoxClickValue = -400.0f + (140.0f * MemTime_OpenBox / MemStartFirstStayTime);
                    MemPosition.Set(MemItemGroup[MemFirstClickBoxNum].localPosition.x, MemBoxClickValue, MemItemGroup[MemFirstClickBoxNum].localPosition.z);
                    MemItemGroup[MemFirstClickBoxNum].localPosition = MemPosition;
                    return;
                }
                else if (MemState_EffectPlay == eDungeonClearEffectPlay.Play2)
                {
                    BoxOpenEffectFlash(MemClickBox);
                    ClickItem_Inner(1);

                    MemTime = 0.0f;
                    MemTime_NOpenBox = 0.0f;
                    MemTime_OpenBox += Time.deltaTime;

                    MemState_EffectPlay = eDungeonClearEffectPlay.End;

                    MemBoxClickValue = -400.0f + (140.0f * MemTime_OpenBox / MemStartFirstStayTime);
                    MemPosition.Set(MemItemGroup[MemFirstClickBoxNum].localPosition.x, MemBoxClickValue, MemItemGroup[MemFirstClickBoxNum].localPosition.z);
                    MemItemGroup[MemFirstClickBoxNum].localPosition = MemPosition;
                    return;
                }
                else if (MemState_EffectPlay == eDungeonClearEffectPlay.End)
                {
                    MemTime_OpenBox += Time.deltaTime;
                    MemTime_NOpenBox += Time.deltaTime;

                    // The picked preview keeps its faster rise, while the others start from -400
                    // at 100 per 0.6 s.
                    for (int i = 0; i < 3; ++i)
                    {
                        if (i == MemFirstClickBoxNum)
                        {
                            MemBoxClickValue = -400.0f + (140.0f * MemTime_OpenBox / MemStartFirstStayTime);
                            MemPosition.Set(MemItemGroup[MemFirstClickBoxNum].localPosition.x, MemBoxClickValue, MemItemGroup[MemFirstClickBoxNum].localPosition.z);
                            MemItemGroup[MemFirstClickBoxNum].localPosition = MemPosition;
                        }
                        else
                        {
                            MemBoxClickValue = -400.0f + (100.0f * MemTime_NOpenBox / MemStartFirstStayTime);
                            MemPosition.Set(MemItemGroup[i].localPosition.x, MemBoxClickValue, MemItemGroup[i].localPosition.z);
                            MemItemGroup[i].localPosition = MemPosition;
                        }
                    }
                }

                // Once the picked preview passes -200, it is held there until the reference
                // neighbour (the centre one if the left was picked, otherwise the left one) has
                // risen past -260. Then all are snapped to their final heights and MemIsBoxClick
                // is cleared, which stops this phase. The picked preview gets there about 0.86 s
                // after the click, and the others about 0.84 s after Play2.
                if (-200.0f < MemItemGroup[MemFirstClickBoxNum].localPosition.y)
                {
                    //위치조정용
                    if (0 == MemFirstClickBoxNum)
                    {
                        if (-260 > MemItemGroup[1].localPosition.y)
                        {
                            MemPosition.Set(MemItemGroup[MemFirstClickBoxNum].localPosition.x, -200, MemItemGroup[MemFirstClickBoxNum].localPosition.z);
                            MemItemGroup[MemFirstClickBoxNum].localPosition = MemPosition;
                            return;
                        }
                    }
                    else
                    {
                        if (-260 > MemItemGroup[0].localPosition.y)
                        {
                            MemPosition.Set(MemItemGroup[MemFirstClickBoxNum].localPosition.x, -200, MemItemGroup[MemFirstClickBoxNum].localPosition.z);
                            MemItemGroup[MemFirstClickBoxNum].localPosition = MemPosition;
                            return;
                        }
                    }


                    for (int i = 0; i < 3; ++i)
                    {
                        if (i == MemFirstClickBoxNum)
                        {
                            MemPosition.Set(MemItemGroup[MemFirstClickBoxNum].localPosition.x, -200, MemItemGroup[MemFirstClickBoxNum].localPosition.z);
                            MemItemGroup[MemFirstClickBoxNum].localPosition = MemPosition;
                        }
                        else
                        {
                            MemPosition.Set(MemItemGroup[i].localPosition.x, -260, MemItemGroup[i].localPosition.z);
                            MemItemGroup[i].localPosition = MemPosition;
                        }
                    }
                    MemIsBoxClick = false;
                }
            }
        }

        /// <summary>
        /// Second-round box shuffle. The left and right boxes slide in from ±300 to 0 over 0.2 s,
        /// then the right box and its preview are hidden and a half-second pause follows. The left
        /// and centre boxes then slide apart to -150 and 150, and the two previews move to the same
        /// x. It ends by showing the select prompt and enabling clicks on the two remaining boxes
        /// only.
        /// </summary>
        private void update_Start_BoxAnother()
        {
            if (MemState != eDungeonClearState.Start_BoxAnother)
            {
                return;
            }

            if (MemState_StartBox == eDungeonClearState_StartBox.Move)
            {
                // The slide ends on the first frame the left box passes 0, and both outer boxes
                // are snapped to 0.
                if (0 < MemBox_Left.transform.localPosition.x)
                {
                    MemPosition.Set(0, 0, MemBox_Left.transform.localPosition.z);
                    MemBox_Left.transform.localPosition = MemPosition;
                    MemPosition.Set(0, 0, MemBox_Right.transform.localPosition.z);
                    MemBox_Right.transform.localPosition = MemPosition;

                    MemTime = 0.0f;
                    MemState_StartBox = eDungeonClearState_StartBox.MoveWait;
                    MemBox_Right.gameObject.SetActive(false);
                    MemItemGroup[2].gameObject.SetActive(false);
                    return;
                }
                else
                {
                    MemTime += Time.deltaTime;

                    MemCurrentPointValue_LeftBox_x = -300 + (300 * MemTime / MemStartFirstMoveTime);
                    MemPosition.Set(MemCurrentPointValue_LeftBox_x, 0, MemBox_Left.transform.localPosition.z);
                    MemBox_Left.transform.localPosition = MemPosition;
                    MemPosition.Set(MemCurrentPointValue_CenterBox_x, 0, MemBox_Center.transform.localPosition.z);
                    MemBox_Center.transform.localPosition = MemPosition;
                    MemCurrentPointValue_RightBox_x = 300 - (300 * MemTime / MemStartFirstMoveTime);
                    MemPosition.Set(MemCurrentPointValue_RightBox_x, 0, MemBox_Right.transform.localPosition.z);
                    MemBox_Right.transform.localPosition = MemPosition;
                }
            }

            if (MemState_StartBox == eDungeonClearState_StartBox.MoveWait)
            {
                if (MemTime < 0.5f)
                {
                    MemTime += Time.deltaTime;
                }
                else
                {
                    MemTime = 0.0f;
                    MemState_StartBox = eDungeonClearState_StartBox.Move2;
                }
                return;
            }

            if (MemState_StartBox == eDungeonClearState_StartBox.Move2)
            {
                // Move2 ends when the left box passes -150; the previews are moved under the boxes
                // at the same time.
                if (-150 > MemBox_Left.transform.localPosition.x)
                {
                    MemPosition.Set(-150, 0, MemBox_Left.transform.localPosition.z);
                    MemBox_Left.transform.localPosition = MemPosition;
                    MemPosition.Set(150, 0, MemBox_Center.transform.localPosition.z);
                    MemBox_Center.transform.localPosition = MemPosition;

                    MemPosition.Set(-150, MemItemGroup[0].transform.localPosition.y, MemItemGroup[0].transform.localPosition.z);
                    MemItemGroup[0].transform.localPosition = MemPosition;
                    MemPosition.Set(150, MemItemGroup[1].transform.localPosition.y, MemItemGroup[1].transform.localPosition.z);
                    MemItemGroup[1].transform.localPosition = MemPosition;

                    MemTime = 0.0f;
                    MemState_StartBox = eDungeonClearState_StartBox.End;
                    return;
                }
                else
                {
                    MemTime += Time.deltaTime;

                    MemCurrentPointValue_LeftBox_x = 0 - (150 * MemTime / MemStartFirstMoveTime);
                    MemPosition.Set(MemCurrentPointValue_LeftBox_x, 0, MemBox_Left.transform.localPosition.z);
                    MemBox_Left.transform.localPosition = MemPosition;
                    MemCurrentPointValue_CenterBox_x = 0 + (150 * MemTime / MemStartFirstMoveTime);
                    MemPosition.Set(MemCurrentPointValue_CenterBox_x, 0, MemBox_Center.transform.localPosition.z);
                    MemBox_Center.transform.localPosition = MemPosition;
                }
            }

            if (MemState_StartBox == eDungeonClearState_StartBox.End)
            {
                MemBoxGroup.FindChild("Sellect_Text").gameObject.SetActive(true);
                TweenAlpha tempTweenAlpha = MemBoxGroup.FindChild("Sellect_Text").GetComponent<TweenAlpha>();
                tempTweenAlpha.PlayForward();


                MemState = eDungeonClearState.Start_BoxAnotherClick;
                SetData();
                // The right box's collider stays off, so MemAnotherClickBoxNum can only become 0
                // or 1.
                MemBox_Left.GetComponent<BoxCollider>().enabled = true;
                MemBox_Center.GetComponent<BoxCollider>().enabled = true;
            }
        }

        /// <summary>
        /// Same reveal as update_Start_BoxClick, keyed on MemAnotherClickBoxNum. The sword effect
        /// and picked preview come first, the flash and the other preview after 0.5 s, and then the
        /// previews rise until the picked one passes -200.
        /// </summary>
        private void update_Start_BoxAnotherClick()
        {
            if (MemState != eDungeonClearState.Start_BoxAnotherClick)
            {
                return;
            }

            if (MemIsBoxClick)
            {
                if (eDungeonClearEffectPlay.Wait == MemState_EffectPlay)
                {
                    MemTime = -1.0f;
                    MemTime_OpenBox = 0.0f;
                    MemState_EffectPlay = eDungeonClearEffectPlay.Play1;
                }

                if (MemState_EffectPlay == eDungeonClearEffectPlay.Play1)
                {
                    if (MemTime < 0.0f)
                    {
                        BoxOpenEffect_Sword(MemClickBox);
                        ClickItem_Inner(0);
                        MemTime = 0.0f;
                    }

                    if (MemTime < 0.5f)
                    {
                        MemTime += Time.deltaTime;
                        MemTime_OpenBox += Time.deltaTime;
                    }
                    else
                    {
                        MemState_EffectPlay = eDungeonClearEffectPlay.Play2;
                    }

                    MemBoxClickValue = -400.0f + (140.0f * MemTime_OpenBox / MemStartFirstStayTime);
                    MemPosition.Set(MemItemGroup[MemAnotherClickBoxNum].localPosition.x, MemBoxClickValue, MemItemGroup[MemAnotherClickBoxNum].localPosition.z);
                    MemItemGroup[MemAnotherClickBoxNum].localPosition = MemPosition;
                    return;
                }
                else if (MemState_EffectPlay == eDungeonClearEffectPlay.Play2)
                {
                    BoxOpenEffectFlash(MemClickBox);
                    ClickItem_Inner(1);

                    MemTime = 0.0f;
                    MemTime_NOpenBox = 0.0f;
                    MemTime_OpenBox += Time.deltaTime;

                    MemState_EffectPlay = eDungeonClearEffectPlay.End;

                    MemBoxClickValue = -400.0f + (140.0f * MemTime_OpenBox / MemStartFirstStayTime);
                    MemPosition.Set(MemItemGroup[MemAnotherClickBoxNum].localPosition.x, MemBoxClickValue, MemItemGroup[MemAnotherClickBoxNum].localPosition.z);
                    MemItemGroup[MemAnotherClickBoxNum].localPosition = MemPosition;
                    return;
                }
                else if (MemState_EffectPlay == eDungeonClearEffectPlay.End)
                {
                    MemTime_OpenBox += Time.deltaTime;
                    MemTime_NOpenBox += Time.deltaTime;

                    // The loop also moves the hidden right preview (index 2); only indexes 0 and 1
                    // are visible in this round.
                    for (int i = 0; i < 3; ++i)
                    {
                        if (i == MemAnotherClickBoxNum)
                        {
                            MemBoxClickValue = -400.0f + (140.0f * MemTime_OpenBox / MemStartFirstStayTime);
                            MemPosition.Set(MemItemGroup[MemAnotherClickBoxNum].localPosition.x, MemBoxClickValue, MemItemGroup[MemAnotherClickBoxNum].localPosition.z);
                            MemItemGroup[MemAnotherClickBoxNum].localPosition = MemPosition;
                        }
                        else
                        {
                            MemBoxClickValue = -400.0f + (100.0f * MemTime_NOpenBox / MemStartFirstStayTime);
                            MemPosition.Set(MemItemGroup[i].localPosition.x, MemBoxClickValue, MemItemGroup[i].localPosition.z);
                            MemItemGroup[i].localPosition = MemPosition;
                        }
                    }
                }

                // Same hold as in the first round: the picked preview waits at -200 until the
                // other remaining preview passes -260.
                if (-200.0f < MemItemGroup[MemAnotherClickBoxNum].localPosition.y)
                {
                    //위치조정용
                    if (0 == MemAnotherClickBoxNum)
                    {
                        if (-260 > MemItemGroup[1].localPosition.y)
                        {
                            MemPosition.Set(MemItemGroup[MemAnotherClickBoxNum].localPosition.x, -200, MemItemGroup[MemAnotherClickBoxNum].localPosition.z);
                            MemItemGroup[MemAnotherClickBoxNum].localPosition = MemPosition;
                            return;
                        }
                    }
                    else
                    {
                        if (-260 > MemItemGroup[0].localPosition.y)
                        {
                            MemPosition.Set(MemItemGroup[MemAnotherClickBoxNum].localPosition.x, -200, MemItemGroup[MemAnotherClickBoxNum].localPosition.z);
                            MemItemGroup[MemAnotherClickBoxNum].localPosition = MemPosition;
                            return;
                        }
                    }


                    for (int i = 0; i < 3; ++i)
                    {
                        if (i == MemAnotherClickBoxNum)
                        {
                            MemPosition.Set(MemItemGroup[MemAnotherClickBoxNum].localPosition.x, -200, MemItemGroup[MemAnotherClickBoxNum].localPosition.z);
                            MemItemGroup[MemAnotherClickBoxNum].localPosition = MemPosition;
                        }
                        else
                        {
                            MemPosition.Set(MemItemGroup[i].localPosition.x, -260, MemItemGroup[i].localPosition.z);
                            MemItemGroup[i].localPosition = MemPosition;
                        }
                    }
                    MemIsBoxClick = false;
                }
            }
        }

        /// <summary>
        /// Tally phase. The first frame replays the second-stage win or lose banner and effect.
        /// Then, for MemRewardExpTime seconds, it steps the four portraits and counts gold and
        /// experience up toward CClearItemData's totals.
        /// </summary>
        private void update_Start_Reward()
        {
            if (MemState != eDungeonClearState.Start_Reward)
            {
                return;
            }

            if (eDungeonClearEffectPlay.Wait == MemState_EffectPlay)
            {
                MemState_EffectPlay = eDungeonClearEffectPlay.Play1;
            }

            if (MemState_EffectPlay == eDungeonClearEffectPlay.Play1)
            {
                if (MemIsBattleWin)
                {
                    MemResultObj2.FindChild("name").gameObject.SetActive(false);
                    MemResultObj2.FindChild("name").gameObject.SetActive(true);
                    MemResultObj2.FindChild("name").GetComponent<Animator>().Play("BattleEndWin");

                    MemEffect_Win2.SetActive(false);
                    MemEffect_Win2.SetActive(true);
                    MemEffect_Win2.transform.FindChild("win_02").GetComponent<Animation>().Play();

                    CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0018");
                }
                else
                {
                    MemResultObj2.FindChild("name2").gameObject.SetActive(false);
                    MemResultObj2.FindChild("name2").gameObject.SetActive(true);
                    MemResultObj2.FindChild("name2").GetComponent<Animator>().Play("BattleEndLose");

                    MemEffect_Fail2.SetActive(false);
                    MemEffect_Fail2.SetActive(true);
                    MemEffect_Fail2.transform.FindChild("lose_02").GetComponent<Animation>().Play();
                }
                MemState_EffectPlay = eDungeonClearEffectPlay.End;
            }

            if (MemState_Reward == eDungeonClearStart_Reward.Exp)
            {
                if (MemTime < MemRewardExpTime)
                {
                    MemTime += Time.deltaTime;

                    MemCharData[0].Update();
                    MemCharData[1].Update();
                    MemCharData[2].Update();
                    MemCharData[3].Update();

                    // Values count up linearly, are rounded up, and are then capped at the total;
                    // with 1000 gold, t = 1.5 s of 3 shows 500.
                    MemGetGoldValue = Mathf.CeilToInt(0 + (CClearItemData.GetInstance.MemClearMoney * MemTime / MemRewardExpTime));
                    MemGetExpValue = Mathf.CeilToInt(0 + (CClearItemData.GetInstance.MemClearExp * MemTime / MemRewardExpTime));


                    if (CClearItemData.GetInstance.MemClearMoney < MemGetGoldValue)
                    {
                        MemGetGoldValue = CClearItemData.GetInstance.MemClearMoney;
                    }
                    if (CClearItemData.GetInstance.MemClearExp < MemGetExpValue)
                    {
                        MemGetExpValue = CClearItemData.GetInstance.MemClearExp;
                    }

                    MemRewardExp.text = ComputeMoney.GetInstance.Getmoney(MemGetExpValue);
                    MemRewardGold.text = ComputeMoney.GetInstance.Getmoney(MemGetGoldValue);
                }
                else
                {
                    // After 3 s the labels keep their last values and the phase idles in End.
                    MemTime = 0.0f;
                    MemState_Reward = eDungeonClearStart_Reward.End;
                }
            }
        }

        /// <summary>
        /// Defeat opening. The first frame restarts the defeat caption tweens, replays the fail
        /// effect and changes the music. After 3 s it hands over to the world-boss, rank or tally
        /// stage.
        /// </summary>
        private void update_BattleFail()
        {
            if (MemState != eDungeonClearState.BattleFailEffect)
            {
                return;
            }

            if (eDungeonClearEffectPlay.Wait == MemState_EffectPlay)
            {
                MemTime = -1.0f;
                MemState_EffectPlay = eDungeonClearEffectPlay.Play1;
            }

            if (MemState_EffectPlay == eDungeonClearEffectPlay.Play1)
            {
                if (MemTime < 0.0f)
                {
                    MemResultObj.FindChild("name2").GetComponent<TweenAlpha>().ResetToBeginning();
                    MemResultObj.FindChild("name2").GetComponent<TweenScale>().ResetToBeginning();
                    MemResultObj.FindChild("name2").GetComponent<TweenAlpha>().PlayForward();
                    MemResultObj.FindChild("name2").GetComponent<TweenScale>().PlayForward();

                    MemEffect_Fail.SetActive(false);
                    MemEffect_Fail.SetActive(true);
                    MemEffect_Fail.transform.FindChild("lose_01").GetComponent<Animation>().Play();
                    MemTime = 0.0f;

                    Soundmanager tempSound = CSoundPlayerManager.GetInstance.GetSoundManager();
                    if (null != tempSound)
                    {
                        tempSound.OneShotPlay("ETC_1114");
                        tempSound.ChangeBGMPlayNonLoop("BGM_0010");
                    }


                }

                if (MemTime < 3.0f)
                {
                    MemTime += Time.deltaTime;
                }
                else
                {
                    MemState_EffectPlay = eDungeonClearEffectPlay.End;
                }
            }
            else if (MemState_EffectPlay == eDungeonClearEffectPlay.End)
            {
                if (MemIsWorldBoss)
                {
                    MemState = eDungeonClearState.Before_WorldBoss;
                    OpenReal();
                }
                else if (MemisRankBattle)
                {
                    MemState = eDungeonClearState.Show_RankBattle;
                    SetData();
                }
                else
                {

                    // The tally starts with MemTime at 0, so its 3-second count-up is measured
                    // from this hand-over.
                    MemTime = 0.0f;
                    MemState = eDungeonClearState.Start_Reward;
                    SetData();
                }
                
            }
        }

        /// <summary>
        /// World-boss result phase. While the boss is alive, the countdown label is refreshed every
        /// frame, and the win or lose banner plays once. After 3 s the phase stays in End with
        /// MemTime held at 0, and the buttons decide what follows.
        /// </summary>
        private void update_WorldBoss()
        {
            if (MemState != eDungeonClearState.Start_WorldBoss)
            {
                return;
            }

            if (MemIsWorldBoss)
            {
                if (0 < CWorldBossManager.GetInstance.MemLastBossHP)
                {
                    if (null != MemCharGroup_WorldBossInfo.FindChild("BossInfo/time").GetComponent<UILabel>())
                    {
                        // PointTimer refreshes MemReturnTime before it is tested; at zero or
                        // below, the finished text replaces the countdown.
                        string timer = PointTimer(CWorldBossManager.GetInstance.MemNowRoomEndTime);
                        if (0 < MemReturnTime)
                        {
                            MemCharGroup_WorldBossInfo.FindChild("BossInfo/time").GetComponent<UILabel>().text = timer;
                        }
                        else
                        {
                            MemCharGroup_WorldBossInfo.FindChild("BossInfo/finished").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1042);
                        }
                    }
                }
            }


            if (eDungeonClearEffectPlay.Wait == MemState_EffectPlay)
            {
                MemTime = -1.0f;
                MemState_EffectPlay = eDungeonClearEffectPlay.Play1;
            }

            if (MemState_EffectPlay == eDungeonClearEffectPlay.Play1)
            {
                if (MemTime < 0.0f)
                {
                    if (MemIsBattleWin)
                    {
                        MemResultObj2.FindChild("name").gameObject.SetActive(false);
                        MemResultObj2.FindChild("name").gameObject.SetActive(true);
                        MemResultObj2.FindChild("name").GetComponent<Animator>().Play("BattleEndWin");

                        MemEffect_Win2.SetActive(false);
                        MemEffect_Win2.SetActive(true);
                        MemEffect_Win2.transform.FindChild("win_02").GetComponent<Animation>().Play();

                        CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0018");
                    }
                    else
                    {
                        MemResultObj2.FindChild("name2").gameObject.SetActive(false);
                        MemResultObj2.FindChild("name2").gameObject.SetActive(true);
                        MemResultObj2.FindChild("name2").GetComponent<Animator>().Play("BattleEndLose");

                        MemEffect_Fail2.SetActive(false);
                        MemEffect_Fail2.SetActive(true);
                        MemEffect_Fail2.transform.FindChild("lose_02").GetComponent<Animation>().Play();
                    }
                    MemTime = 0.0f;
                }

                if (MemTime < 3.0f)
                {
                    MemTime += Time.deltaTime;
                }
                else
                {
                    MemState_EffectPlay = eDungeonClearEffectPlay.End;
                }
            }
            else if (MemState_EffectPlay == eDungeonClearEffectPlay.End)
            {
                MemTime = 0.0f;
            }
        }

        /// <summary>
        /// Rank result phase: plays the second-stage win or lose banner and effect once, waits 3 s,
        /// then idles while the buttons end the window.
        /// </summary>
        private void update_RankBattle()
        {
            if (MemState != eDungeonClearState.Show_RankBattle)
            {
                return;
            }

            if (eDungeonClearEffectPlay.Wait == MemState_EffectPlay)
            {
                MemTime = -1.0f;
                MemState_EffectPlay = eDungeonClearEffectPlay.Play1;
            }

            if (MemState_EffectPlay == eDungeonClearEffectPlay.Play1)
            {
                if (MemTime < 0.0f)
                {
                    if (MemIsBattleWin)
                    {
                        MemResultObj2.FindChild("name").gameObject.SetActive(false);
                        MemResultObj2.FindChild("name").gameObject.SetActive(true);
                        MemResultObj2.FindChild("name").GetComponent<Animator>().Play("BattleEndWin");

                        MemEffect_Win2.SetActive(false);
                        MemEffect_Win2.SetActive(true);
                        MemEffect_Win2.transform.FindChild("win_02").GetComponent<Animation>().Play();

                        CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0018");
                    }
                    else
                    {
                        MemResultObj2.FindChild("name2").gameObject.SetActive(false);
                        MemResultObj2.FindChild("name2").gameObject.SetActive(true);
                        MemResultObj2.FindChild("name2").GetComponent<Animator>().Play("BattleEndLose");

                        MemEffect_Fail2.SetActive(false);
                        MemEffect_Fail2.SetActive(true);
                        MemEffect_Fail2.transform.FindChild("lose_02").GetComponent<Animation>().Play();
                    }
                    MemTime = 0.0f;
                }

                if (MemTime < 3.0f)
                {
                    MemTime += Time.deltaTime;
                }
                else
                {
                    MemState_EffectPlay = eDungeonClearEffectPlay.End;
                }
            }
            else if (MemState_EffectPlay == eDungeonClearEffectPlay.End)
            {
                MemTime = 0.0f;
            }
        }

        /// <summary>
        /// Formats the time left until time_, a tick count, as "HH : MM : SS", and stores the whole
        /// seconds left in MemReturnTime. The remainder is time_ minus now, plus the player's
        /// MemCompTick offset, and zero or less gives "00 : 00 : 00". Hours come from TotalHours,
        /// so they can exceed 23; 3725 s left gives "01 : 02 : 05".
        /// </summary>
        public string PointTimer(long time_)  
        {
            long tempTicks = time_ - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
            TimeSpan realData = TimeSpan.FromTicks(tempTicks);
            MemReturnTime = (long)realData.TotalSeconds;

            if (0 >= realData.TotalSeconds)
            {
                return "00 : 00 : 00";
            }
            else
            {
                int hour = (int)realData.TotalHours;
                int min = (int)realData.Minutes;
                int sec = (int)realData.Seconds;

                return hour.ToString("D2") + " : " + min.ToString("D2") + " : " + sec.ToString("D2");
            }
        }
    }
}
