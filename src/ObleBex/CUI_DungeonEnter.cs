/*
 * Drives the dungeon-entry window, which serves four modes: world boss, ghost tower, rank battle
 * and normal dungeon. Init finds every widget by path and wires the click handlers, so it must run
 * before Open. Open reads global manager flags and calls SetDungeonData, SetData and SetTeamBuff
 * to pick a mode and fill dungeon info, buff slots, team stats and team buffs. Buff clicks go
 * through SetItemCick, which toggles CBuffManager flags and keeps a gold preview in MemSetMoney.
 * The enter button runs ActDelegate, which checks inventory room before SendCreateDungeon sends
 * requests through FrmClient. The nested CUISweepGroup handles sweep tickets, sweep counts and the
 * success-chance estimate.
 */
using UnityEngine;


using System.Collections.Generic;

using System.Linq;

using AsyncSocketSampleApp;



namespace ObleBex
{
	/// <summary>
	/// Holds references to widgets found once in Init and per-visit state: the mode flag, the gold
	/// preview and the enter guard. Open and Close set and reset this state on each visit, and
	/// manager singletons supply all game data.
	/// </summary>
	public class CUI_DungeonEnter : INGUIWin
	{
		/// <summary>
		/// True from the end of Open until Close. SetItemCick case 0 shows its not-enough-gold
		/// popup only while this is true, so the buff clicks made during Open never raise that
		/// popup.
		/// </summary>
		bool MemIsopen			=	false;

		/// <summary>
		/// Backing field for IsWorldBoss. SetDungeonData, Update, OpenRentalSoldierPopUp,
		/// ActDelegate and SendCreateDungeon branch on it, and Close clears it.
		/// </summary>
		bool MemIsWorldBoss		=	false;

		UIButton MemDungeonBtn;

		Transform MemInfoGroup;
		UILabel	MemInfoName;
		UILabel MemInfoCount;
		/// <summary>
		/// Four icon slots for the distinct monsters of the dungeon. SetDungeonData fills the first
		/// ones in the order the monsters are first met and hides the rest.
		/// </summary>
		UITexture[] MemInfoMoster	=	new UITexture[4];
		GameObject MemInfoClear;
		
		Transform MemWorldBossGroup;
		UISprite MemBossHp;
		UILabel MemBossHptext;
		UILabel MemBossLevel;
		UILabel MemBossname;
		UITexture MemBossTexture;
		UILabel MemBossTime;

		Transform MemItemGroup;
		/// <summary>
		/// Three buff slots, index 0 to 2, matching SetItemCick cases 0 to 2. Init creates them
		/// with only a slot index, and SetBuffData replaces them with objects that carry passive
		/// data and a price.
		/// </summary>
		public CEnterBuffInfo[] MemBuffInfo	=	new CEnterBuffInfo[3];
		UILabel MemItemOrBuffName;
		UILabel MemItemOrBuffDetail;
		
		public UIButton MemRandomPickBtn;
		UITexture MemRandomPickTex;
		UILabel MemRandomPickName;
		/// <summary>
		/// Four bubble icons. SetItemCick hides all four and then shows the one for the clicked
		/// case: 0 to 2 for the buff slots and 3 for the random buff. ChangeRandomTex also shows
		/// index 3.
		/// </summary>
		UISprite[] MemRandomPickType	=	new UISprite[4];

		Transform MemCharGroup;
		/// <summary>
		/// Slot 0 shows the player's hero, and slots 1 to 3 show the soldiers that cRegistSoldier
		/// returns for 1 to 3, as filled in SetData.
		/// </summary>
		CEnterCharInfo[] MemCharInfo	=	new CEnterCharInfo[4];

		Transform MemAbilityGroup;
		/// <summary>
		/// Both arrays use the order HP, attack, defense, speed. SetTeamInfo writes the computed
		/// team values into MemAblility_values in that order.
		/// </summary>
		UILabel[] MemAblilitys		=	new UILabel[4];
		UILabel[] MemAblility_values	=	new UILabel[4];

		Transform MemTeamBuffGroup;
		/// <summary>
		/// Label 0 shows JOB buffs, label 1 ATTRIBUTE buffs and label 2 MERCENARY buffs, as
		/// assigned in SetTeamBuff.
		/// </summary>
		UILabel[] MemTeamBuffName	=	new UILabel[3];
		/// <summary>
		/// NGUI color tags put in front of team-buff label text: the first marks an active buff,
		/// the next marks the default text of a slot with no buff.
		/// </summary>
		string MemTeamBuffOnColor	=	"[55ff35]";
		string MemTeamBuffOffColor	=	"[969696]";
		UIButton MemTeamBuffHelp;
		
		UIButton MemToCashBtn;
		UIButton MemToSoldierBtn;
		UISprite MemesolutionSpr;

		/// <summary>
		/// Init fills this from the same four background textures it later also stores in
		/// MemNormalBg, MemRankBattleBg, MemWorldBossBg and MemGhostBg.
		/// </summary>
		UITexture[] MemResolutionTex	=	new UITexture[4];

		/// <summary>
		/// Gold preview: the player's money minus the cost of buffs currently checked. Open seeds
		/// it from GetMoney, SetItemCick subtracts 500 or 1000 per purchase and refunds on uncheck,
		/// ChangeRandomTex and ResetMoney rebuild it, and DungeonTopMenuGold displays it.
		/// </summary>
		public int MemSetMoney	=	0;
		
		/// <summary>
		/// PointTimer overwrites this on every call with the whole seconds left, which can be
		/// negative after expiry. GetSaveTime exposes the value.
		/// </summary>
		long MemReturnTime		=	0;

		/// <summary>
		/// Monster data for the current world-boss room, looked up in Open in every mode. The
		/// world-boss branch of SetDungeonData reads its HP, name and icon.
		/// </summary>
		CMonsterData MemMonData;

		GameObject MemRankBattleGroup;
		UITexture MemNormalBg;
		UITexture MemGhostBg;
		UITexture MemRankBattleBg;
		UITexture MemWorldBossBg;
		UILabel MemRankbattleTitleText;
		UILabel MemRankBattleLevelText;
		UILabel MemRankBattleNameText;
		/// <summary>
		/// Slot 0 is the rank-battle opponent's hero and slots 1 to 3 are their mercenaries. The
		/// four parallel arrays below use the same indexing.
		/// </summary>
		GameObject[] MemRankBattleSlot	=	new GameObject[4];
		UILabel[] MemRankBattleEnchantText	=	new UILabel[4];
		UILabel[] MemRankBattleLvText	=	new UILabel[4];
		UISprite[] MemRankBattleQuestionTex	=	new UISprite[4];
		UITexture[] MemRankBattleTexture	=	new UITexture[4];
		UILabel MemRankBattleBtnText;
		UILabel MemRankBattleBtnCountText;
		GameObject MemRankBattleReadyBtn;

		UISprite MemInvenItemNew;
		GameObject MemRandomGroup;

		// 소탕 그룹
		private CUISweepGroup MemSweepGroup;
		
		public bool MemGoBtn = false;
		
		/// <summary>
		/// Guard against entering twice. ActDelegate returns at once while it is true. The
		/// rental-window paths and the ghost-tower path of SendCreateDungeon set it, and Close
		/// clears it.
		/// </summary>
		public bool MemEnterClick = false;

		public CUI_DungeonEnter()
		{
		}

		/// <summary>
		/// Must be set before Open, since SetDungeonData picks the world-boss layout from it on
		/// open. Close resets it to false.
		/// </summary>
		public bool IsWorldBoss
		{
			get 
			{
				return MemIsWorldBoss;
			}
			
			set 
			{
				MemIsWorldBoss=value;
			}
		}

		public override bool BeforeLoading()
		{
			return true;
		}

		/// <summary>
		/// Resolves every widget under the "DungeonEnter" child of MemWin and attaches the click
		/// handlers. Every FindChild path must exist: a missing child returns null and the chained
		/// GetComponent throws. base.Init runs last, after all fields are set.
		/// </summary>
		public override void Init()
		{
			Transform tempTrans	=	MemWin.transform.FindChild("DungeonEnter");

            // Fills the static captions with localized strings looked up by text id. The dynamic
            // labels are written later by Open and its helpers.
            tempTrans.transform.FindChild("Dungeon_Info/Battle_Count/BG2").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1987);
            tempTrans.transform.FindChild("Soldier_Info/name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1870);
            tempTrans.transform.FindChild("Team_Ability/Ablility_Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1871);
            tempTrans.transform.FindChild("Team_Ability/Ablility_Hp").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1989);
            tempTrans.transform.FindChild("Team_Ability/Ablility_Attack").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1807);
            tempTrans.transform.FindChild("Team_Ability/Ablility_Defense").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1808);
            tempTrans.transform.FindChild("Team_Ability/Ablility_Speed").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1806);
            tempTrans.transform.FindChild("Team_Buff/Buff_Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1872);
            tempTrans.transform.FindChild("ToCash_Btn/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1990);
            tempTrans.transform.FindChild("ToShop_Btn/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1991);
            tempTrans.transform.FindChild("Item_Info/Item_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1992);
            tempTrans.transform.FindChild("Item_Info/RandomGroup/Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1947);
            tempTrans.transform.FindChild("Item_Info/RandomGroup/Btn/Background/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1993);

            GameObject cam_dungeon				=	GameObject.Find("Camera_3");
			MemDungeonBtn				=	tempTrans.FindChild("Dungeon").GetComponent<UIButton>();

			// The main enter button calls ActDelegate, which checks inventory room before any
			// dungeon request is sent.
			UIEventListener.Get(MemDungeonBtn.gameObject).onClick	=	ActDelegate;

			// The four background textures are stored here by index, and the same objects are
			// stored again under mode names further down.
			MemResolutionTex[0]			=	tempTrans.FindChild("BackGround/back").GetComponent<UITexture>();

			MemResolutionTex[1]			=	tempTrans.FindChild("BackGround/back2").GetComponent<UITexture>();

			MemResolutionTex[2]			=	tempTrans.FindChild("BackGround/back3").GetComponent<UITexture>();

			MemResolutionTex[3]			=	tempTrans.FindChild("BackGround/back4").GetComponent<UITexture>();

			MemesolutionSpr				=	tempTrans.FindChild("BackGround/BGTop").GetComponent<UISprite>();

			MemInfoGroup				=	tempTrans.FindChild("Dungeon_Info");
			MemInfoName					=	MemInfoGroup.FindChild("Dungeon_Title").GetComponent<UILabel>();
			MemInfoCount				=	MemInfoGroup.FindChild("Battle_Count").GetComponent<UILabel>();
			MemInfoClear				=	MemInfoGroup.FindChild("Dungeon_Clear").gameObject;

			MemInfoMoster[0]			=	MemInfoGroup.FindChild("Monster_Slot0").GetComponent<UITexture>();

			MemInfoMoster[1]			=	MemInfoGroup.FindChild("Monster_Slot1").GetComponent<UITexture>();

			MemInfoMoster[2]			=	MemInfoGroup.FindChild("Monster_Slot2").GetComponent<UITexture>();

			MemInfoMoster[3]			=	MemInfoGroup.FindChild("Monster_Slot3").GetComponent<UITexture>();

			MemWorldBossGroup			=	tempTrans.FindChild("WorldBoss_Info");
			MemBossHp					=	MemWorldBossGroup.FindChild("BossHp/hp").GetComponent<UISprite>();
			MemBossHptext				=	MemWorldBossGroup.FindChild("BossHp/text").GetComponent<UILabel>();
			MemBossLevel				=	MemWorldBossGroup.FindChild("BossLevel").GetComponent<UILabel>();
			MemBossname					=	MemWorldBossGroup.FindChild("BossName").GetComponent<UILabel>();
			MemBossTexture				=	MemWorldBossGroup.FindChild("Monster_Slot0").GetComponent<UITexture>();
			MemBossTime					=	MemWorldBossGroup.FindChild("time").GetComponent<UILabel>();
			MemWorldBossGroup.FindChild("text").GetComponent<UILabel>().text				=	COtherGameTextXml.GetInstance.GetGameTextData(1934);

			MemItemGroup				=	tempTrans.FindChild("Item_Info");
			MemRandomGroup				= MemItemGroup.transform.FindChild("RandomGroup").gameObject;
			// The sweep group gets EnterSoldierDelegate as the confirm action for its
			// full-inventory popup, so that confirm opens the inventory windows.
			MemSweepGroup				=	new CUISweepGroup(MemItemGroup.transform.FindChild("SweepGroup"), EnterSoldierDelegate);
			// Placeholder slots bound only to an index. SetBuffData replaces them with slots that
			// hold passive data and a price before they are used for buying.
			MemBuffInfo[0]				=	new CEnterBuffInfo(MemItemGroup.FindChild("Item_Slot0"), 0);
			MemBuffInfo[1]				=	new CEnterBuffInfo(MemItemGroup.FindChild("Item_Slot1"), 1);
			MemBuffInfo[2]				=	new CEnterBuffInfo(MemItemGroup.FindChild("Item_Slot2"), 2);

			MemRandomPickBtn			=	MemItemGroup.FindChild("RandomGroup/Btn").GetComponent<UIButton>();

			// The button and the slot texture share RandomPickDelegate, which tells them apart by
			// GameObject name, "Btn" or "Slot", matching the paths found here.
			UIEventListener.Get(MemRandomPickBtn.gameObject).onClick	=	RandomPickDelegate;

			MemRandomPickTex			=	MemItemGroup.FindChild("RandomGroup/Slot").GetComponent<UITexture>();

			UIEventListener.Get(MemRandomPickTex.gameObject).onClick	=	RandomPickDelegate;

			MemRandomPickName			=	MemItemGroup.FindChild("RandomGroup/Slot/Name").GetComponent<UILabel>();

			MemItemOrBuffName			=	MemItemGroup.FindChild("Bubble/ItemName_Text").GetComponent<UILabel>();
			MemItemOrBuffDetail			=	MemItemGroup.FindChild("Bubble/ItemManual_Text").GetComponent<UILabel>();

			MemRandomPickType[0]		=	MemItemGroup.FindChild("Bubble/Type1").GetComponent<UISprite>();
			MemRandomPickType[1]		=	MemItemGroup.FindChild("Bubble/Type2").GetComponent<UISprite>();
			MemRandomPickType[2]		=	MemItemGroup.FindChild("Bubble/Type3").GetComponent<UISprite>();
			MemRandomPickType[3]		=	MemItemGroup.FindChild("Bubble/Type4").GetComponent<UISprite>();

			MemCharGroup				=	tempTrans.FindChild("Soldier_Info");
			// Character slots start with null data. SetData fills them on each Open and each team
			// change.
			MemCharInfo[0]				=	new CEnterCharInfo(MemCharGroup.FindChild("Soldier_Slot0"), null);
			MemCharInfo[1]				=	new CEnterCharInfo(MemCharGroup.FindChild("Soldier_Slot1"), null);
			MemCharInfo[2]				=	new CEnterCharInfo(MemCharGroup.FindChild("Soldier_Slot2"), null);
			MemCharInfo[3]				=	new CEnterCharInfo(MemCharGroup.FindChild("Soldier_Slot3"), null);

			MemAbilityGroup				=	tempTrans.FindChild("Team_Ability");
			MemAblilitys[0]				=	MemAbilityGroup.FindChild("Ablility_Hp").GetComponent<UILabel>();
			MemAblility_values[0]			=	MemAbilityGroup.FindChild("Ablility_Hp/Value").GetComponent<UILabel>();
			MemAblilitys[1]				=	MemAbilityGroup.FindChild("Ablility_Attack").GetComponent<UILabel>();
			MemAblility_values[1]			=	MemAbilityGroup.FindChild("Ablility_Attack/Value").GetComponent<UILabel>();
			MemAblilitys[2]				=	MemAbilityGroup.FindChild("Ablility_Defense").GetComponent<UILabel>();
			MemAblility_values[2]			=	MemAbilityGroup.FindChild("Ablility_Defense/Value").GetComponent<UILabel>();
			MemAblilitys[3]				=	MemAbilityGroup.FindChild("Ablility_Speed").GetComponent<UILabel>();
			MemAblility_values[3]			=	MemAbilityGroup.FindChild("Ablility_Speed/Value").GetComponent<UILabel>();

			MemTeamBuffGroup			=	tempTrans.FindChild("Team_Buff");
			MemTeamBuffName[0]			=	MemTeamBuffGroup.FindChild("ButtA/text").GetComponent<UILabel>();
			MemTeamBuffName[1]			=	MemTeamBuffGroup.FindChild("ButtB/text").GetComponent<UILabel>();
			MemTeamBuffName[2]			=	MemTeamBuffGroup.FindChild("ButtC/text").GetComponent<UILabel>();
			MemTeamBuffHelp				=	MemTeamBuffGroup.FindChild("HelpBtn").GetComponent<UIButton>();

			// The help button opens the team-buff window, creating it on first use in
			// ClickTemBuff.
			UIEventListener.Get(MemTeamBuffHelp.gameObject).onClick	=	ClickTemBuff;

			MemToCashBtn				=	tempTrans.FindChild("ToCash_Btn").GetComponent<UIButton>();

			// ToCash_Btn opens the inventory windows through EnterSoldierDelegate, and ToShop_Btn
			// below opens the shop through EnterCashDelegate.
			UIEventListener.Get(MemToCashBtn.gameObject).onClick	=	EnterSoldierDelegate;

			MemToSoldierBtn				=	tempTrans.FindChild("ToShop_Btn").GetComponent<UIButton>();

			UIEventListener.Get(MemToSoldierBtn.gameObject).onClick	=	EnterCashDelegate;
			MemInvenItemNew				=	MemToCashBtn.transform.FindChild("New").GetComponent<UISprite>();
			// The "New" marker on ToCash_Btn starts from the inventory manager's flag, and
			// EnterSoldierDelegate hides it when the inventory is opened.
			InvenNewItemActive(CGUIInventoryMngr.GetInstance.GetInventoryNewHide());

			MemRankBattleGroup			=	tempTrans.FindChild("RankBattle_Info").gameObject;
			// These are the same four textures stored in MemResolutionTex. SetDungeonData shows
			// only the one that matches the mode.
			MemNormalBg					=	tempTrans.FindChild("BackGround/back").GetComponent<UITexture>();
			MemRankBattleBg				=	tempTrans.FindChild("BackGround/back2").GetComponent<UITexture>();
			MemWorldBossBg				=	tempTrans.FindChild("BackGround/back3").GetComponent<UITexture>();
			MemGhostBg		=	tempTrans.FindChild("BackGround/back4").GetComponent<UITexture>();

			MemRankbattleTitleText		=	MemRankBattleGroup.transform.FindChild("Dungeon_Title").GetComponent<UILabel>();
			MemRankBattleLevelText		=	MemRankBattleGroup.transform.FindChild("UserLevelText").GetComponent<UILabel>();
			MemRankBattleNameText		=	MemRankBattleGroup.transform.FindChild("UserNameText").GetComponent<UILabel>();

			string[] slotString	=	{"Soldier_Slot0", "Soldier_Slot1", "Soldier_Slot2", "Soldier_Slot3"};

			// Each of the four rank-battle slots has the same child layout: enchant label, level
			// label, question sprite and character texture.
			for(int i=0;i<4;++i)
			{
				MemRankBattleSlot[i]			=	MemRankBattleGroup.transform.FindChild(slotString[i]).gameObject;
				MemRankBattleEnchantText[i]		=	MemRankBattleSlot[i].transform.FindChild("enchant").GetComponent<UILabel>();
				MemRankBattleLvText[i]			=	MemRankBattleSlot[i].transform.FindChild("level").GetComponent<UILabel>();
				MemRankBattleQuestionTex[i]		=	MemRankBattleSlot[i].transform.FindChild("question").GetComponent<UISprite>();
				MemRankBattleTexture[i]			=	MemRankBattleSlot[i].transform.FindChild("tex_Char").GetComponent<UITexture>();
			}
			MemRankBattleReadyBtn			=	MemRankBattleGroup.transform.FindChild("ReadtBtn").gameObject;
			MemRankBattleBtnText			=	MemRankBattleReadyBtn.transform.FindChild("Background/Label").GetComponent<UILabel>();
			MemRankBattleBtnCountText		=	MemRankBattleReadyBtn.transform.FindChild("Background/Gold").GetComponent<UILabel>();

			// The rank-battle ready button is wired separately from the dungeon button, because
			// rank-battle mode hides MemDungeonBtn.
			UIEventListener.Get(MemRankBattleReadyBtn).onClick	=	RankBattleInDelegate;
			
			// Runs after all lookups, so nothing in base.Init can meet unset widget fields.
			base.Init();
		}

		/// <summary>
		/// Returns the seconds left as last stored by PointTimer.
		/// </summary>
		public long GetSaveTime()
		{
			return MemReturnTime;
		}
		
		/// <summary>
		/// In world-boss mode, recomputes the countdown label every frame from the room end time.
		/// This also refreshes MemReturnTime.
		/// </summary>
		public override void Update()
		{
			if(MemIsWorldBoss == true)
			{
				if(null != MemBossTime)
				{
					MemBossTime.text				=	PointTimer(CWorldBossManager.GetInstance.MemNowRoomEndTime);
				}
				
			}
		}

		public void InvenNewItemActive(bool active_)
		{
			MemInvenItemNew.gameObject.SetActive(active_);
		}

		/// <summary>
		/// Formats the time left until time_ as HH:MM:SS and stores the whole seconds left in
		/// MemReturnTime.
		/// </summary>
		string PointTimer(long time_)
		{
			// Ticks left are the end time minus the local clock plus the ticks of the player's
			// MemCompTick.
			long				remainTime				=	time_ - System.DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
			
			System.TimeSpan		remaintimespa			=	System.TimeSpan.FromTicks(remainTime);
			
			// Stored before the zero check, so callers can see a negative number once time has run
			// out.
			MemReturnTime									=	(long)remaintimespa.TotalSeconds;

			if (remaintimespa.TotalSeconds <= 0)
			{
				return "00:00:00";
			}
			else
			{
				// TotalHours is not taken modulo 24, so the hour field can pass 23. Example:
				// 93,725 seconds left gives 26 hours, 2 minutes and 5 seconds, shown as
				// "26:02:05".
				int				Temphours				=	(int)remaintimespa.TotalHours;
				int				Tempmin					=	(int)remaintimespa.Minutes;
				int				Tempsec					=	(int)remaintimespa.Seconds;
				
				return Temphours.ToString("D2") + ":" + Tempmin.ToString("D2") + ":" + Tempsec.ToString("D2");
			}
		}

		public override void Destroy()
		{
			base.Destroy();
		}

		/// <summary>
		/// Sets up one visit to the window. It closes the world-boss front window, registers
		/// CloseDelegate as the close action, opens the top status panel, and then fills all
		/// sections from current manager state.
		/// </summary>
		public override void Open()
		{
            CNGUIMngr.GetInstance.CloseGUI("WorldBossFrontWin");

            // Registers this window's close action under its own name. Close removes it again with
            // RemoveSoloCloseDelegate.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, CloseDelegate);
			
			((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).OpenPanel(COtherGameTextXml.GetInstance.GetGameTextData(1477), CloseDelegate, 0);
			
			base.Open();

			// The gold preview starts at the player's real money. Buff clicks in SetDungeonData
			// adjust it from here.
			MemSetMoney													=	CPlayerManager.GetInstance.MyPlayerData.GetMoney();
			MemRandomPickTex.sellectTextureNum							=	CBuffManager.GetInstance.GetRanTex();
			MemRandomPickName.text										=	CBuffManager.GetInstance.GetRanName();

			// The boss monster is looked up from the current world-boss room's type and level even
			// in other modes. Only the world-boss branch reads MemMonData.
			int monid = CWorldBossManager.GetInstance.GetBossLevel(CWorldBossManager.GetInstance.MemNowRoom.bosstype, CWorldBossManager.GetInstance.MemNowRoom.level);
			MemMonData = COtherXMLParser.GetInstance.GetMonsterData(monid);
			// SetDungeonData runs first because it picks the mode and rebuilds the buff slots.
			// SetData(0) then fills characters and team stats, and SetTeamBuff fills the buff
			// labels.
			SetDungeonData();
			SetData(0);
			SetTeamBuff();

			// Set only after the setup calls, so SetItemCick case 0 skips its gold popup while the
			// window is being filled.
			MemIsopen = true;

			// Clears any friend mercenary chosen on an earlier visit.
			SoldierBaseData.GetInstance.SetRentalFriendMercenary(null);
		}

		/// <summary>
		/// Tears down the window and resets per-visit flags. It does not clear the CBuffManager
		/// buff flags; the CloseDelegate overloads do that before they call Close.
		/// </summary>
		public override void Close()
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);

			// Case -1 clears the bubble text and the slot highlights, and resets the top-menu gold
			// to the player's real money, which drops the preview.
			SetItemCick(-1, 0);

			((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).ClosePanel();
			
			base.Close();
			
			CToolTipManager.GetInstance.Close();

			// Clearing these flags means the next Open starts in non-world-boss mode with entry
			// allowed, unless the caller sets IsWorldBoss again.
			MemIsWorldBoss														=	false;
			
			MemIsopen															=	false;
			
			MemEnterClick														=	false;
		}
		
		public void OpenRentalSoldierPopUp()
		{
			if(CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts == false)
			{
				if(MemIsWorldBoss == false)
				{
					// 웜드보스는 던전용병이 아닌 팀배정창에서 용병정하므로
                    CNGUIMngr.GetInstance.OpenGUI("DungeonSoldierRentalPopUpWin");
				}
			}
			
			MemEnterClick														=	true;
		}

		public void OpenWorldBossSoldierRentalWin()
		{
			CNGUIMngr.GetInstance.OpenGUI("WorldBossSoldierRentalWin");
			
			MemEnterClick														=	true;
		}

		/// <summary>
		/// Close action given to the status panel. It unchecks each checked buff slot and clears
		/// the matching CBuffManager flag, so no paid buff carries into the next visit. It then
		/// resets the slots, the ghost-tower flag and the world-boss room before calling Close.
		/// </summary>
		void CloseDelegate(GameObject obj_, object data_)
		{
			if(MemBuffInfo[0].GetCheck() == true)
			{
				MemBuffInfo[0].SetCheck(false);
				
				CBuffManager.GetInstance.AtkBuff								=	false;
			}
			if(MemBuffInfo[1].GetCheck() == true)
			{
				MemBuffInfo[1].SetCheck(false);
				
				CBuffManager.GetInstance.DefBuff								=	false;
			}
			if(MemBuffInfo[2].GetCheck() == true)
			{
				MemBuffInfo[2].SetCheck(false);
				
				CBuffManager.GetInstance.ExpBombBuff							=	false;
			}

			// Restores each slot's default display after the checks have been cleared.
			MemBuffInfo[0].DefaultData();
			MemBuffInfo[1].DefaultData();
			MemBuffInfo[2].DefaultData();

			// Leaving the window also leaves ghost-tower mode and empties the current world-boss
			// room. Both are read on the next Open.
			CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts		=	false;
			
			CWorldBossManager.GetInstance.MemNowRoom							=	new stRoomData();

			Close();
		}

		/// <summary>
		/// Parameterless overload with the same body as the delegate version, for callers that have
		/// no sender or data.
		/// </summary>
		public void CloseDelegate()
		{
			if(MemBuffInfo[0].GetCheck() == true)
			{
				MemBuffInfo[0].SetCheck(false);
				
				CBuffManager.GetInstance.AtkBuff								=	false;
			}
			if(MemBuffInfo[1].GetCheck() == true)
			{
				MemBuffInfo[1].SetCheck(false);
				
				CBuffManager.GetInstance.DefBuff								=	false;
			}
			if(MemBuffInfo[2].GetCheck() == true)
			{
				MemBuffInfo[2].SetCheck(false);
				
				CBuffManager.GetInstance.ExpBombBuff							=	false;
			}

			MemBuffInfo[0].DefaultData();
			MemBuffInfo[1].DefaultData();
			MemBuffInfo[2].DefaultData();

			CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts		=	false;
			
			CWorldBossManager.GetInstance.MemNowRoom							=	new stRoomData();
			
			Close();
		}
		
		/// <summary>
		/// Picks the mode and fills the upper half of the window. World boss comes first, then
		/// ghost tower, then rank battle, then normal. Every branch except world boss then shares
		/// the map-name, battle-count and monster-icon code, keyed by dungeonCode.
		/// </summary>
		void SetDungeonData()
		{
			bool isGhost_template = CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts;
			bool ranBattleFlag_template = CRankBattleManager.GetInstance.MemRankBattleFlag;

			uint dungeonCode	=	0;
			
			// Defaults for the non-world-boss modes: the dungeon info shown, the boss panel
			// hidden, and the button icon and text set for a normal dungeon.
			MemInfoGroup.gameObject.SetActive(true);

			MemWorldBossGroup.gameObject.SetActive(false);

			// 탑텍스트 변경
			MemDungeonBtn.transform.FindChild("Background/Texture").GetComponent<UISprite>().spriteName = "Main_Icon_Dun";
            MemDungeonBtn.transform.FindChild("Background/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2155);

			// The world-boss check comes before the ghost and rank-battle flags, so it wins when
			// several flags are set.
			if (MemIsWorldBoss == true)
			{
				CGUIHelpMngr.DungeonState = eDungeonEnterState.WorldBoss;

				MemRankBattleGroup.SetActive(false);
				MemDungeonBtn.gameObject.SetActive(true);

				// 배경텍스쳐 관련
				MemGhostBg.gameObject.SetActive(false);
				MemRankBattleBg.gameObject.SetActive(false);
				MemNormalBg.gameObject.SetActive(false);
				MemWorldBossBg.gameObject.SetActive(true);

				CBuffManager.GetInstance.MemRandomType			=	eDungeonType.WORLDBOSS;
				SetBuffData(eDungeonType.WORLDBOSS);

				// Case -1 resets the slots. The two identical case-0 calls toggle the attack check
				// on and then off, refunding what the first charged. The check state and
				// MemSetMoney end where they started, slot 0 is highlighted, and passive 1 is
				// described.
				SetItemCick(-1, 0);
				SetItemCick(0, 1);
				SetItemCick(0, 1);

				MemInfoGroup.gameObject.SetActive(false);
				MemWorldBossGroup.gameObject.SetActive(true);

				MemDungeonBtn.transform.FindChild("Background/Texture").GetComponent<UISprite>().spriteName = "Main_Icon_WorldBoss";
				MemDungeonBtn.transform.FindChild("Background/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1591);

				// The HP bar fill is the room's HP over the monster's maximum. Example: ihp 2500
				// and MemHp 10000 give 0.25 and the text "2500/10000".
				MemBossHp.fillAmount					=	(float)CWorldBossManager.GetInstance.MemNowRoom.ihp / (float)MemMonData.MemHp;
				MemBossHptext.text						=	CWorldBossManager.GetInstance.MemNowRoom.ihp + "/" + MemMonData.MemHp;
				MemBossLevel.text						=	"Lv." + CWorldBossManager.GetInstance.MemNowRoom.level.ToString();
				MemBossname.text						=	MemMonData.MemName;
				MemBossTexture.sellectTextureNum		=	MemMonData.MemIconNum;

				// Overwritten at once by the PointTimer call on the next line, which stores
				// seconds left instead of the end time.
				MemReturnTime							=	CWorldBossManager.GetInstance.MemNowRoomEndTime;
				MemBossTime.text						=	PointTimer(CWorldBossManager.GetInstance.MemNowRoomEndTime);

				MemRandomGroup.SetActive(true);
				MemSweepGroup.SetActive(false);

				// World boss returns here and skips the dungeon-code lookup, so the info group,
				// hidden above, is never filled in this mode.
				return;
			}

			// Ghost tower uses the same buff set and random type as normal dungeons, but a dungeon
			// code built from the best floor reached.
			if (isGhost_template == true)
			{
                CGUIHelpMngr.DungeonState = eDungeonEnterState.Ghost;

				CBuffManager.GetInstance.MemRandomType = eDungeonType.NORMAL_AND_GHOST;
				SetBuffData(eDungeonType.NORMAL_AND_GHOST);

				SetItemCick(-1, 0);
				SetItemCick(0, 1);
				SetItemCick(0, 1);

				MemDungeonBtn.gameObject.SetActive(true);
				MemRankBattleGroup.SetActive(false);

				// 배경텍스쳐 관련
				MemGhostBg.gameObject.SetActive(true);
				MemNormalBg.gameObject.SetActive(false);
				MemRankBattleBg.gameObject.SetActive(false);
				MemWorldBossBg.gameObject.SetActive(false);

				// Example: MemBestFloorTowerOfGhosts 12 gives dungeon code 8012, which is then
				// looked up in the map and monster tables below.
				dungeonCode	=	(uint)(8000 + CPlayerManager.GetInstance.MyPlayerData.MemBestFloorTowerOfGhosts);

				MemRandomGroup.SetActive(true);
				MemSweepGroup.SetActive(false);
			}
			else if(ranBattleFlag_template == true)
			{
				// Rank battle leaves dungeonCode at 0 and hides MemDungeonBtn. Entry goes through
				// the separate ready button instead.
				CGUIHelpMngr.DungeonState = eDungeonEnterState.RankBattle;

				// 랭크배틀값 설정
				MemRankBattleGroup.SetActive(true);
				MemRankBattleBg.gameObject.SetActive(true);

				// 던전 인포 끄기.
				MemInfoGroup.gameObject.SetActive(false);
				MemWorldBossGroup.gameObject.SetActive(false);
				MemNormalBg.gameObject.SetActive(false);
				MemGhostBg.gameObject.SetActive(false);
				MemDungeonBtn.gameObject.SetActive(false);
				MemWorldBossBg.gameObject.SetActive(false);

				CBuffManager.GetInstance.MemRandomType			=	eDungeonType.RANKBATTLE;
				SetBuffData(eDungeonType.RANKBATTLE);

				SetItemCick(-1, 0);
				SetItemCick(0, 1);
				SetItemCick(0, 1);

				// Revenge mode shows the stored opponent, and the other mode shows four unknown
				// slots.
				SetRankBattleInfo(CRankBattleManager.GetInstance.MemRevengeFlag); 

				MemRandomGroup.SetActive(true);
				MemSweepGroup.SetActive(false);
			}
			else
			{
				// Normal dungeon: the only mode that shows the sweep group and hides the
				// random-buff group.
				CGUIHelpMngr.DungeonState = eDungeonEnterState.Normal;

				MemDungeonBtn.gameObject.SetActive(true);
				MemRankBattleGroup.SetActive(false);

				// 배경텍스쳐 관련
				MemNormalBg.gameObject.SetActive(true);
				MemGhostBg.gameObject.SetActive(false);
				MemRankBattleBg.gameObject.SetActive(false);
				MemWorldBossBg.gameObject.SetActive(false);

				// Normal Deung
				CBuffManager.GetInstance.MemRandomType								=	eDungeonType.NORMAL_AND_GHOST;
				SetBuffData(eDungeonType.NORMAL_AND_GHOST);
				
				SetItemCick(-1, 0);
				SetItemCick(0, 1);
				SetItemCick(0, 1);
				
				// The selected dungeon id drives the name, battle count and monster icons, and is
				// what the sweep group sweeps.
				dungeonCode	=	CMapDataManager.GetInstance.MemSelectDunID;

				MemRandomGroup.SetActive(false);
				MemSweepGroup.SetActive(true);
			}

			// Takes the zone name of the first map with a matching ID. With no match the title
			// stays empty.
			string	mapName	=	string.Empty;
			
			foreach(var mapInfo in CMapDataManager.GetInstance.MemMapList)
			{
				if(dungeonCode == mapInfo.ID)
				{
					mapName			=	mapInfo.ZoneName;
					
					break;
				}
			}
			
			// battleCount is the number of monster entries for the dungeon. monsterIDList keeps
			// each monster ID once, in the order first seen.
			int		battleCount		=	0;
			List<int> monsterIDList		=	new List<int>();
			
			if(CBattleMapDataManager.GetInstance.BattleMapMonsterData.ContainsKey((int)dungeonCode) == true)
			{
				List<CBattleMapMonsterData>	battleMapMonsterDataList	=	CBattleMapDataManager.GetInstance.BattleMapMonsterData[(int)dungeonCode];
				
				battleCount						=	battleMapMonsterDataList.Count;
				
				foreach(CBattleMapMonsterData monsterData in battleMapMonsterDataList)
				{
					if(monsterIDList.Contains(monsterData.MonsterID) == false)
						monsterIDList.Add(monsterData.MonsterID);
				}
			}


			MemInfoName.text											=	mapName;

			// Integer division by 4. Example: 10 monster entries show "2", and 3 entries show "0".
			MemInfoCount.text											=	(battleCount / 4).ToString();

			// A dungeon present in MemOpenMapList gets one title gradient color and the clear
			// marker. Otherwise it gets the other color and no marker.
			if(CMapDataManager.GetInstance.MemOpenMapList.ContainsKey(dungeonCode) == true)
			{
				System.Byte[] byteColor	=	new System.Byte[4] {0, 255, 55, 255};
				MemInfoName.gradientTop	=	new Color32(byteColor[0], byteColor[1], byteColor[2], byteColor[3]);

				MemInfoClear.SetActive(true);
			}
			else
			{
				System.Byte[] byteColor	=	new System.Byte[4] {255, 90, 0, 255};
				MemInfoName.gradientTop	=	new Color32(byteColor[0], byteColor[1], byteColor[2], byteColor[3]);

				MemInfoClear.SetActive(false);
			}

			// Shows up to four distinct monsters. With more than four, only the first four seen
			// get icons; slots past the list's end are hidden.
			for(int i=0;i<MemInfoMoster.Length;++i)
			{
				if(i < monsterIDList.Count)
				{
					CMonsterData monData											=	COtherXMLParser.GetInstance.GetMonsterData(monsterIDList[i]);

					MemInfoMoster[i].sellectTextureNum								=	monData.MemIconNum;

					MemInfoMoster[i].gameObject.SetActive(true);
				}
				else
				{
					MemInfoMoster[i].gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Chooses three item-buff ids for the mode and rebuilds the three buff slots from them. If
		/// the mode's random skill exists, it also copies that skill into the bubble and the random
		/// slot.
		/// </summary>
		void SetBuffData(eDungeonType type_)
		{
			uint[]			buffID		=	new uint[3];

			switch(type_)
			{
			case eDungeonType.NORMAL_AND_GHOST:
				{
					// Normal and ghost modes use ids 1, 4 and 10. World boss uses 11, 14 and 20,
					// and rank battle uses 11, 14 and 21. Rank battle also reads
					// MemWorldRandomSkill.
					buffID																=	new uint[3] { 1, 4, 10 };
					
					if(CBuffManager.GetInstance.MemNormalRandomSkill != null)
					{
						MemItemOrBuffName.text									=	CBuffManager.GetInstance.MemNormalRandomSkill.MemName;
						
						MemItemOrBuffDetail.text								=	CBuffManager.GetInstance.MemNormalRandomSkill.MemPassiveText;
						
						MemRandomPickTex.sellectTextureNum						=	CBuffManager.GetInstance.MemNormalRandomSkill.MemImageNum;
						
						MemRandomPickName.text									=	CBuffManager.GetInstance.MemNormalRandomSkill.MemName;
					}
				}
				break;
			case eDungeonType.WORLDBOSS:
				{
					buffID																=	new uint[3] { 11, 14, 20 };
					
					if(CBuffManager.GetInstance.MemWorldRandomSkill != null)
					{
						MemItemOrBuffName.text									=	CBuffManager.GetInstance.MemWorldRandomSkill.MemName;
						
						MemItemOrBuffDetail.text								=	CBuffManager.GetInstance.MemWorldRandomSkill.MemPassiveText;
						
						MemRandomPickTex.sellectTextureNum						=	CBuffManager.GetInstance.MemWorldRandomSkill.MemImageNum;
						
						MemRandomPickName.text									=	CBuffManager.GetInstance.MemWorldRandomSkill.MemName;
					}
				}
				break;
			case eDungeonType.RANKBATTLE:
				{
					buffID																=	new uint[3] { 11, 14, 21 };
					
					if(CBuffManager.GetInstance.MemWorldRandomSkill != null)
					{
						MemItemOrBuffName.text									=	CBuffManager.GetInstance.MemWorldRandomSkill.MemName;
						
						MemItemOrBuffDetail.text								=	CBuffManager.GetInstance.MemWorldRandomSkill.MemPassiveText;
						
						MemRandomPickTex.sellectTextureNum						=	CBuffManager.GetInstance.MemWorldRandomSkill.MemImageNum;
						
						MemRandomPickName.text									=	CBuffManager.GetInstance.MemWorldRandomSkill.MemName;
					}
				}
				break;
			}
			

			// Stops at the first missing buff or passive skill. Later slots keep the
			// CEnterBuffInfo objects they held before.
			for(int i=0;i<3;++i)
			{
				CItemBuff	itembuff	=	COtherXMLParser.GetInstance.GetItemBuff(buffID[i]);
				
				if(itembuff == null)
				{
					return;
				}
				
				CPassiveSkill	passiveData	=	COtherXMLParser.GetInstance.GetPassiveSkill(itembuff.MemCode);
				
				if(passiveData == null)
				{
					return;
				}
				
				// Replaces the slot object, binding it again to "Item_Slot" plus the index, with
				// the passive skill and the buff's price.
				MemBuffInfo[i]													=	new CEnterBuffInfo(MemItemGroup.FindChild("Item_Slot" + i.ToString()), i, passiveData, itembuff.MemPrice);
			}
		}

		/// <summary>
		/// Fills the hero and soldier slots and records each member's entry level and experience in
		/// CClearItemData. With type_ 0 it also recomputes team stats; SendCreateDungeon passes 1
		/// to take only the snapshot before entering.
		/// </summary>
		public void SetData(int type_)
		{
			CMyCharacter		myCharData	=	CPlayerManager.GetInstance.MyPlayerData;

			CCharacterData		charData	=	COtherXMLParser.GetInstance.GetCharacterData(myCharData.MemObjectCode);
			
			CSoldierDataBase	soldier0	=	cRegistSoldier.GetInstance.GetData(1);

			CSoldierDataBase	soldier1	=	cRegistSoldier.GetInstance.GetData(2);

			CSoldierDataBase	soldier2	=	cRegistSoldier.GetInstance.GetData(3);
			
			// The hero's job index passed is the object code minus 1, and -1 is passed where
			// soldiers pass their rank.
			MemCharInfo[0].SetData(0, myCharData.MemObjectCode - 1, myCharData.MemLevel, -1, charData.MemBigUINumber, true);
            CClearItemData.GetInstance.SetEnterData(0, myCharData.GetLevel(), myCharData.GetExp());//SaveEXP(Hero)
			// An empty soldier slot is drawn blank with its active flag false, and its entry
			// snapshot records level 1 and zero experience.
			if(soldier0 == null)
			{
				MemCharInfo[1].SetData(0, 0, 0, 0, 0, false);
                CClearItemData.GetInstance.SetEnterData(1, (int)1, 0);
			}
			else
			{
				MemCharInfo[1].SetData(soldier0.enchant_, (int)soldier0.mercenaryBase_.MemJobCode - 1, soldier0.level, (int)soldier0.mercenaryBase_.MemRank, (int)soldier0.mercenaryBase_.MemTextureNumber, true);
                CClearItemData.GetInstance.SetEnterData(1, (int)soldier0.level, (ulong)soldier0.exp);//SaveEXP(solider1)
			}

			if(soldier1 == null)
			{
				MemCharInfo[2].SetData(0, 0, 0, 0, 0, false);
                CClearItemData.GetInstance.SetEnterData(2, (int)1, 0);
			}
			else
			{
				MemCharInfo[2].SetData(soldier1.enchant_, (int)soldier1.mercenaryBase_.MemJobCode - 1, soldier1.level, (int)soldier1.mercenaryBase_.MemRank, (int)soldier1.mercenaryBase_.MemTextureNumber, true);
                CClearItemData.GetInstance.SetEnterData(2, (int)soldier1.level, (ulong)soldier1.exp);//SaveEXP(solider2)
			}
			
			if(soldier2 == null)
			{
				MemCharInfo[3].SetData(0, 0, 0, 0, 0, false);
                CClearItemData.GetInstance.SetEnterData(3, (int)1, 0);
			}
			else
			{
				MemCharInfo[3].SetData(soldier2.enchant_, (int)soldier2.mercenaryBase_.MemJobCode - 1, soldier2.level, (int)soldier2.mercenaryBase_.MemRank, (int)soldier2.mercenaryBase_.MemTextureNumber, true);
                CClearItemData.GetInstance.SetEnterData(3, (int)soldier2.level, (ulong)soldier2.exp);//SaveEXP(solider3)
			}

			// Only type_ 0 runs the full stat calculation. Other values update slots and snapshots
			// only.
			if(type_ == 0)
				SetTeamInfo(myCharData, charData, soldier0, soldier1, soldier2);
		}
		
		/// <summary>
		/// Computes the team's HP, attack, defense and average speed from the hero, up to three
		/// soldiers and their equipped weapon and armor. It also registers each member's equipped
		/// items with CGUIInventoryMngr. The first two parameters are not read: player and
		/// character data are fetched again here.
		/// </summary>
		public void SetTeamInfo(CMyCharacter mydata_, CCharacterData chardata_, CSoldierDataBase soldier0_, CSoldierDataBase soldier1_, CSoldierDataBase soldier2_)
		{
			// Re-fetched from the player manager rather than taken from mydata_ and chardata_.
			CMyCharacter		myCharData	=	CPlayerManager.GetInstance.MyPlayerData;
			
			CCharacterData		charData	=	COtherXMLParser.GetInstance.GetCharacterData(myCharData.MemObjectCode);

			CSoldierDataBase[]	solderArray	=	new CSoldierDataBase[3];
			
			if(soldier0_ != null)
			{
				solderArray[0]				=	soldier0_;
			}
			
			if(soldier1_ != null)
			{
				solderArray[1]				=	soldier1_;
			}
			
			if(soldier2_ != null)
			{
				solderArray[2]				=	soldier2_;
			}

			COwnItem[]	itemWeapon			=	new COwnItem[3];
			COwnItem[]	itemArmor			=	new COwnItem[3];
			COwnItem	myWeapon			=	null;
			COwnItem	myArmor				=	null;
			
			// Clears inventory-manager equip slots 0 and 1 for the hero and all three soldiers
			// before the items are assigned again. Slot 0 holds the weapon and slot 1 the armor.
			for(int i=0;i<2;++i)
			{
				CGUIInventoryMngr.GetInstance.SetSoldierOneEquipItem(null, (byte)i);

				CGUIInventoryMngr.GetInstance.SetSoldierTwoEquipItem(null, (byte)i);
				
				CGUIInventoryMngr.GetInstance.SetSoldierThreeEquipItem(null, (byte)i);
				
				CGUIInventoryMngr.GetInstance.SetMyEquipItem(null, (byte)i);
			}

			// Each equipped entry becomes a COwnItem, and ETC items are skipped. When several
			// items match the same member and slot, the last one in equipData wins.
			foreach(_stItemData item in CPlayerManager.GetInstance.MyPlayerData.equipData)
			{
				COwnItem		ownItem		=	new COwnItem(COtherXMLParser.GetInstance.GetItemData((int)item.itemcode_), item.equippart_, item.itemindex_, item.itemcount_, (uint)item.enchantslot_, item.itemslot1, item.itemslot2, item.itemslot3, item.itemslot4, item.itemslot5, (uint)item.itemslotvlue1, (uint)item.itemslotvlue2, (uint)item.itemslotvlue3, (uint)item.itemslotvlue4, (uint)item.itemslotvlue5, item.durability, item.grade, item.pk_, false);
				
				CBaseItem	itemData	=	COtherXMLParser.GetInstance.GetItemData(ownItem.MemBaseItem.MemItemCode);

				if(itemData.MemItemType == CBaseItem.eItemType.ETC)
				{
					continue;
				}
				
				CEquipItem	equipItem	=	itemData as CEquipItem;
				
				// A nonzero pk_ ties the item to the soldier with the same pk_. A copy of the item
				// is registered with the inventory manager, and the original is kept for the stat
				// sums.
				if(item.pk_ != 0)
				{
					if(equipItem.MemEquipType == CBaseItem.eEquipType.WEAPON)
					{
						if(solderArray[0] != null)
							if(item.pk_ == solderArray[0].pk_)
						{
							itemWeapon[0]			=	ownItem;
							
							CGUIInventoryMngr.GetInstance.SetSoldierOneEquipItem(new COwnItem(ownItem), 0);
						}
						
						if(solderArray[1] != null)
							if(item.pk_ == solderArray[1].pk_)
						{
							itemWeapon[1]			=	ownItem;
							
							CGUIInventoryMngr.GetInstance.SetSoldierTwoEquipItem(new COwnItem(ownItem), 0);
						}
						
						if(solderArray[2] != null)
							if(item.pk_ == solderArray[2].pk_)
						{
							itemWeapon[2]			=	ownItem;
							
							CGUIInventoryMngr.GetInstance.SetSoldierThreeEquipItem(new COwnItem(ownItem), 0);
						}
					}
					
					if(equipItem.MemEquipType == CBaseItem.eEquipType.ARMOR)
					{
						if(solderArray[0] != null)
							if(item.pk_ == solderArray[0].pk_)
						{
							itemArmor[0]			=	ownItem;
							
							CGUIInventoryMngr.GetInstance.SetSoldierOneEquipItem(new COwnItem(ownItem), 1);
						}
						
						if(solderArray[1] != null)
							if(item.pk_ == solderArray[1].pk_)
						{
							itemArmor[1]			=	ownItem;
							
							CGUIInventoryMngr.GetInstance.SetSoldierTwoEquipItem(new COwnItem(ownItem), 1);
						}
						
						if(solderArray[2] != null)
							if(item.pk_ == solderArray[2].pk_)
						{
							itemArmor[2]			=	ownItem;
							
							CGUIInventoryMngr.GetInstance.SetSoldierThreeEquipItem(new COwnItem(ownItem), 1);
						}
					}
					
				}
				else if(item.pk_ == 0)
				{
					// Items with pk_ 0 go to the hero, but only when the COwnItem's MemCharPk is
					// also 0.
					if(equipItem.MemEquipType == CBaseItem.eEquipType.WEAPON)
					{
						if(ownItem.MemCharPk == 0)
						{
							myWeapon				=	ownItem;

							CGUIInventoryMngr.GetInstance.SetMyEquipItem(ownItem, 0);
						}
					}
					
					if(equipItem.MemEquipType == CBaseItem.eEquipType.ARMOR)
					{
						if(ownItem.MemCharPk == 0)
						{
							myArmor				=	ownItem;

							CGUIInventoryMngr.GetInstance.SetMyEquipItem(ownItem, 1);
						}
					}
				}
			}
			
			// Hero base stats grow linearly with level. Example: MemHP 100, MemLevelHp 10 and
			// level 5 give 100 + 10 × 4 = 140.
			int		heroHp				=	charData.MemHP + (charData.MemLevelHp * (myCharData.GetLevel() - 1));

			int		heroAttack			=	charData.MemAttack + (charData.MemLevelAttack * (myCharData.GetLevel() - 1));

			int		heroDefense			=	charData.MemDefense + (charData.MemLevelDefense * (myCharData.GetLevel() - 1));

			float	atSpeed				=	charData.MemPuIncreaseAct;

			float	heroAddAtSpeed		=	0f;

			float	heroMinusAtSpeed	=	0f;
			
			if(myArmor != null)
			{
				CEquipItem equipShoes	=	myArmor.MemBaseItem as CEquipItem;

				heroHp					+=	CInventoryManager.GetInstance.OptionHpData(myArmor) + equipShoes.MemEquipStats.MemHp;
				// Each equipment piece adds its option bonus, its base stat, the enchant level
				// times the per-enchant stat, and a flat plus stat.
				heroDefense				=	heroDefense + (CInventoryManager.GetInstance.OptionDefaultData(myArmor) + (int)equipShoes.MemEquipStats.MemDefence) + ((int)myArmor.MemEnchantSlot * (int)equipShoes.MemEquipStats.MemEnchanDefence) + (int)equipShoes.MemEquipStats.MemPlusDefence;
				heroAttack				=	heroAttack + (CInventoryManager.GetInstance.OptionAttackData(myArmor) + equipShoes.MemEquipStats.MemAttack) + ((int)myArmor.MemEnchantSlot * (int)equipShoes.MemEquipStats.MemEnchantAttack) + equipShoes.MemEquipStats.MemPlusAttack;

				heroAddAtSpeed			=	CInventoryManager.GetInstance.OptionAtSpeedData(myArmor);
			}
			
			if(myWeapon != null)
			{
				CEquipItem equipWeapon	=	myWeapon.MemBaseItem as CEquipItem;
				
				heroHp					+=	CInventoryManager.GetInstance.OptionHpData(myWeapon) + equipWeapon.MemEquipStats.MemHp;
				heroDefense				=	heroDefense + (CInventoryManager.GetInstance.OptionDefaultData(myWeapon) + (int)equipWeapon.MemEquipStats.MemDefence) + ((int)myWeapon.MemEnchantSlot * (int)equipWeapon.MemEquipStats.MemEnchanDefence) + (int)equipWeapon.MemEquipStats.MemPlusDefence;
				heroAttack				=	heroAttack + (CInventoryManager.GetInstance.OptionAttackData(myWeapon) + equipWeapon.MemEquipStats.MemAttack) + ((int)myWeapon.MemEnchantSlot * (int)equipWeapon.MemEquipStats.MemEnchantAttack) + equipWeapon.MemEquipStats.MemPlusAttack;

				heroMinusAtSpeed		=	CInventoryManager.GetInstance.OptionAtSpeedData(myWeapon);
			}

			// Both speed options are summed and taken off as a percentage. Example: base 2.0 with
			// armor option 5 and weapon option 5 gives 2.0 − 2.0 × 10 × 0.01 = 1.8.
			if (heroMinusAtSpeed != 0 || heroAddAtSpeed != 0)
			{
				atSpeed -= (atSpeed * (heroAddAtSpeed + heroMinusAtSpeed) * 0.01f);
			}
			
			int[]	solderHp				=	new int[3];
			
			int[]	solderAttack			=	new int[3];
			
			int[]	solderDefense			=	new int[3];

			float[]	solderSpeed				=	new float[3];

			float[]	solderAddSpeed			=	new float[3];

			float[]	solderMinusSpeed		=	new float[3];

			int	teamCount	=	0;

			// teamCount counts only the soldiers present, and the speed average below divides by
			// it plus one for the hero. An empty slot keeps zeros in every array.
			for(int i=0;i<3;++i)
			{
				if(solderArray[i] != null)
				{
					teamCount++;

					solderHp[i]				=	SoldierBaseData.GetInstance.SoldierEnchantHp(solderArray[i].mercenaryBase_, solderArray[i].level, solderArray[i].enchant_);
					
					solderAttack[i]			=	SoldierBaseData.GetInstance.SoldierEnchantAttack(solderArray[i].mercenaryBase_, solderArray[i].level, solderArray[i].enchant_);
					
					solderDefense[i]		=	SoldierBaseData.GetInstance.SoldierEnchantDefense(solderArray[i].mercenaryBase_, solderArray[i].level, solderArray[i].enchant_);

					solderSpeed[i]			=	solderArray[i].mercenaryBase_.MemIncreaseAct;

						// Soldier items use the inventory manager's total helpers, while the
						// hero's items are summed field by field above.
						if(itemArmor[i] != null)
						{
							solderHp[i]			=	solderHp[i] + CInventoryManager.GetInstance.ItemTotalHp(itemArmor[i]);
							
							solderAttack[i]		=	solderAttack[i] + CInventoryManager.GetInstance.ItemTotalAttack(itemArmor[i]);
							
							solderDefense[i]	=	solderDefense[i] + CInventoryManager.GetInstance.ItemTotalDefault(itemArmor[i]);
							
							solderAddSpeed[i]	=	CInventoryManager.GetInstance.OptionAtSpeedData(itemArmor[i]);
						}
						if(itemWeapon[i] != null)
						{
							solderHp[i]			=	solderHp[i] + CInventoryManager.GetInstance.ItemTotalHp(itemWeapon[i]);
							
							solderAttack[i]		=	solderAttack[i] + CInventoryManager.GetInstance.ItemTotalAttack(itemWeapon[i]);
							
							solderDefense[i]	=	solderDefense[i] + CInventoryManager.GetInstance.ItemTotalDefault(itemWeapon[i]);

							solderMinusSpeed[i]	=	CInventoryManager.GetInstance.OptionAtSpeedData(itemWeapon[i]);
						}
					// Same percentage reduction as the hero. Example: speed 1.5 with options
					// totalling 20 gives 1.5 − 1.5 × 20 × 0.01 = 1.2.
					if(solderMinusSpeed[i] != 0 || solderAddSpeed[i] != 0)
					{
						solderSpeed[i]			-=	(solderSpeed[i] * ((solderAddSpeed[i] + solderMinusSpeed[i])) * 0.01f);
					}
				}
			}

			// The team-buff manager is refreshed before its MemBuffAt, MemBuffDf, MemAllUp and
			// MemBuffSp values are read below.
			CTeamBuffManager.GetInstance.CheckData();
			CTeamBuffManager.GetInstance.TeamInfoSetting();

			MemAblility_values[0].text									=	(heroHp + solderHp[0] + solderHp[1] + solderHp[2]).ToString("N0");
			// Attack and defense sums are scaled by one plus the matching team buff plus MemAllUp.
			// Example: attack sum 1000 with MemBuffAt 0.1 and MemAllUp 0.05 gives 1150, shown with
			// N0 group separators.
			MemAblility_values[1].text									=	((heroAttack + solderAttack[0] + solderAttack[1] + solderAttack[2]) * (1f + (CTeamBuffManager.GetInstance.MemBuffAt + CTeamBuffManager.GetInstance.MemAllUp))).ToString("N0");
			MemAblility_values[2].text									=	((heroDefense + solderDefense[0] + solderDefense[1] + solderDefense[2]) * (1f + (CTeamBuffManager.GetInstance.MemBuffDf + CTeamBuffManager.GetInstance.MemAllUp))).ToString("N0");
			// Average speed is the team sum divided by the hero plus the soldiers present, minus
			// that same average times MemBuffSp. Example: hero 2.0, soldiers 1.8 and 1.6, MemBuffSp
			// 0.2 give 5.4 / 3 - 5.4 / 3 × 0.2 = 1.8 - 0.36 = 1.44. That shows as "1.4" followed by
			// text 1769.
			MemAblility_values[3].text									=	((atSpeed + solderSpeed[0] + solderSpeed[1] + solderSpeed[2]) / (teamCount + 1) - (atSpeed + solderSpeed[0] + solderSpeed[1] + solderSpeed[2]) / (teamCount + 1) * CTeamBuffManager.GetInstance.MemBuffSp).ToString("N1") + COtherGameTextXml.GetInstance.GetGameTextData(1769);
		}
		
		/// <summary>
		/// Opens the inventory and item popup windows and hides the new-item marker. The closing
		/// PopupClose also dismisses the sweep group's full-inventory popup when this runs as that
		/// popup's confirm action.
		/// </summary>
		void EnterSoldierDelegate(GameObject obj_, object data_)
		{
				CNGUIMngr.GetInstance.OpenGUI("InventoryWin");

				CNGUIMngr.GetInstance.OpenGUI("Item_PopUps");

				InvenNewItemActive(false);
			
			// Closes whichever popup is open, so this handler works both from the window button
			// and from a popup.
			CPopupManager.GetInstance.PopupClose();
		}

		/// <summary>
		/// If the shop window is already registered, its tab is preset to mercenary equipment
		/// before it opens. Otherwise the shop opens on its own default tab.
		/// </summary>
		void EnterCashDelegate(GameObject obj_, object data_)
		{
				if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin") == true)
				{
					((CGUIShop)CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"]).MemData		=	eShopTabState.MERCENARY_EQUIPMENT;
				}
			
				CNGUIMngr.GetInstance.OpenGUI("Shop_NormalWin");
		}

		/// <summary>
		/// One handler for the random-buff button ("Btn") and the random slot ("Slot"). The button
		/// asks to roll a random buff, and the slot shows the current random buff or opens the
		/// random-buff popup window.
		/// </summary>
		void RandomPickDelegate(GameObject obj_, object data_)
		{
			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");

			if("Btn" == obj_.name)
			{
				// The 500 check uses the gold preview, which already has checked buff costs taken
				// off, not the player's full money. At 500 or more, a confirm popup leads to
				// RandomPopup, with different text when RanBuff is already true.
				if(MemSetMoney < 500)
				{
					CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                        COtherGameTextXml.GetInstance.GetGameTextData(1662),
                        COtherGameTextXml.GetInstance.GetGameTextData(672),
                        COtherGameTextXml.GetInstance.GetGameTextData(1571),
                        COtherGameTextXml.GetInstance.GetGameTextData(1549),
                        ePopUpWhere.GOLDMOVE, 0
					);
				}
				else if(CBuffManager.GetInstance.RanBuff == true)
				{
					CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                        COtherGameTextXml.GetInstance.GetGameTextData(1662),
                        COtherGameTextXml.GetInstance.GetGameTextData(700),
                        COtherGameTextXml.GetInstance.GetGameTextData(1533),
                        COtherGameTextXml.GetInstance.GetGameTextData(1549),
                        ePopUpWhere.NONE, 0, RandomPopup, null
					);
				}
				else
				{
					CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                        COtherGameTextXml.GetInstance.GetGameTextData(1662),
                        COtherGameTextXml.GetInstance.GetGameTextData(660),
                        COtherGameTextXml.GetInstance.GetGameTextData(1533),
                        COtherGameTextXml.GetInstance.GetGameTextData(1549),
                        ePopUpWhere.NONE, 0, RandomPopup, null
					);
				}
			}
			
			// If a random buff is already held, case 3 shows its text in the bubble. Otherwise the
			// random-buff popup window opens.
			if("Slot" == obj_.name)
			{
				if(CBuffManager.GetInstance.RanBuff == true)
				{
					SetItemCick(3, 0);
				}
				else
				{
					CNGUIMngr.GetInstance.OpenGUI("DungeonEnter_PopupWin");
				}
			}
		}

		/// <summary>
		/// Confirm action for the random roll. It requires at least 1000 gold as shown in the top
		/// menu, then sends the roll request with a type matching the mode and shows the small
		/// loading indicator.
		/// </summary>
		void RandomPopup(GameObject obj_, object data_)
		{
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainStatusWin") == true && ((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).MemWin != null)
			{
				string sG		=	((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).GetTopMenuGold();
				if(sG != string.Empty)
				{
					// Strips the commas of the formatted gold before parsing. Example: "1,250"
					// becomes "1250", parses to 1250, and passes the 1000 check. If the status
					// window or its text is missing, the check is skipped.
					string[] goldParts	=	sG.Split(',');
					sG	=	string.Empty;
					for(int i=0; i<goldParts.Length; i++)
						sG	+=	goldParts[i];
					if(int.Parse(sG) < 1000)
					{
						CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                            COtherGameTextXml.GetInstance.GetGameTextData(1662),
                            COtherGameTextXml.GetInstance.GetGameTextData(690),
                            COtherGameTextXml.GetInstance.GetGameTextData(1571),
                            COtherGameTextXml.GetInstance.GetGameTextData(1549),
                            ePopUpWhere.GOLDMOVE, 0
						);
						return;
					}
				}
			}
			
			// saveType 1 is sent for normal and ghost modes and 2 for world boss and rank battle.
			// ChangeRandomTex takes the same 1 or 2 to pick which random skill to show.
			byte	saveType	=	0;
			if(CBuffManager.GetInstance.MemRandomType == eDungeonType.NORMAL_AND_GHOST)
			{
				saveType		=	1;
			}
			else if(CBuffManager.GetInstance.MemRandomType == eDungeonType.WORLDBOSS || CBuffManager.GetInstance.MemRandomType == eDungeonType.RANKBATTLE)
			{
				saveType		=	2;
			}
					
			// Only sends the request here. The popup is closed and a loading indicator shown until
			// the reply arrives.
			FrmClient.GetInstance.OnSendRandomBuff(saveType);

			CPopupManager.GetInstance.PopupClose();
			
			CNGUIMngr.GetInstance.OpenSmallLoad();
		}
		
		/// <summary>
		/// Shows the new random skill for savetype_ 1 (normal) or 2 (world), sets the player's
		/// money to money_, and rebuilds the gold preview with the pending buff costs taken off.
		/// </summary>
		public void ChangeRandomTex(int money_, byte savetype_)
		{
			if(savetype_ == 1)
			{
				if(CBuffManager.GetInstance.MemNormalRandomSkill != null)
				{
					MemItemOrBuffName.text			=	CBuffManager.GetInstance.MemNormalRandomSkill.MemName;
					
					MemItemOrBuffDetail.text		=	CBuffManager.GetInstance.MemNormalRandomSkill.MemPassiveText;
					
					MemRandomPickTex.sellectTextureNum							=	CBuffManager.GetInstance.MemNormalRandomSkill.MemImageNum;
					
					MemRandomPickName.text			=	CBuffManager.GetInstance.MemNormalRandomSkill.MemName;
				}
			}
			else if(savetype_ == 2)
			{
				if(CBuffManager.GetInstance.MemWorldRandomSkill != null)
				{
					MemItemOrBuffName.text			=	CBuffManager.GetInstance.MemWorldRandomSkill.MemName;
					
					MemItemOrBuffDetail.text		=	CBuffManager.GetInstance.MemWorldRandomSkill.MemPassiveText;
					
					MemRandomPickTex.sellectTextureNum							=	CBuffManager.GetInstance.MemWorldRandomSkill.MemImageNum;
					
					MemRandomPickName.text			=	CBuffManager.GetInstance.MemWorldRandomSkill.MemName;
				}
			}
			
			// Leaves only the random-buff icon visible in the bubble.
			MemRandomPickType[0].gameObject.SetActive(false);
			MemRandomPickType[1].gameObject.SetActive(false);
			MemRandomPickType[2].gameObject.SetActive(false);
			MemRandomPickType[3].gameObject.SetActive(true);
			
			// money_ becomes the player's real money before the preview is derived from it.
			CPlayerManager.GetInstance.MyPlayerData.SetMoney(money_);
			
			// Example: money_ 5000 with the attack and exp-bomb buffs checked and savetype_ 2
			// gives 5000 − 500 − 1000 = 3500. With savetype_ 1 the exp-bomb cost would be 500.
			MemSetMoney																	=	money_;
			if(CBuffManager.GetInstance.AtkBuff == true)
			{
				MemSetMoney																=	MemSetMoney - 500;
			}
			if(CBuffManager.GetInstance.DefBuff == true)
			{
				MemSetMoney																=	MemSetMoney - 500;
			}
			if(CBuffManager.GetInstance.ExpBombBuff == true)
			{
				if(savetype_ == 1)
				{
					MemSetMoney															=	MemSetMoney - 500;
				}
				else if(savetype_ == 2)
				{
					MemSetMoney															=	MemSetMoney - 1000;
				}
			}
			ChangeMoney();
		}
		
		/// <summary>
		/// Pushes the current gold preview to the status window's top-menu gold.
		/// </summary>
		public void ChangeMoney()
		{
			((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).DungeonTopMenuGold(MemSetMoney);
		}
		
		/// <summary>
		/// Rebuilds the gold preview from the player's money minus checked buff costs, then
		/// displays it.
		/// </summary>
		public void ResetMoney()
		{
			MemSetMoney																	=	CPlayerManager.GetInstance.MyPlayerData.GetMoney();

			if(CBuffManager.GetInstance.AtkBuff == true)
			{
				MemSetMoney															=	MemSetMoney - 500;
			}
			if(CBuffManager.GetInstance.DefBuff == true)
			{
				MemSetMoney															=	MemSetMoney - 500;
			}
			// Here the exp-bomb cost is chosen by MemRandomType: 500 for normal and ghost, and
			// 1000 for world boss and rank battle.
			if(CBuffManager.GetInstance.ExpBombBuff == true)
			{
				if(CBuffManager.GetInstance.MemRandomType == eDungeonType.NORMAL_AND_GHOST)
				{
					MemSetMoney														=	MemSetMoney - 500;
				}
				else
				{
					MemSetMoney														=	MemSetMoney - 1000;
				}
			}
			ChangeMoney();
		}
		
		/// <summary>
		/// The three soldiers passed in are not read. SetData(0) fetches the registered soldiers
		/// again and recomputes team stats.
		/// </summary>
		public void ChangeSoldier(	CSoldierDataBase one_,	CSoldierDataBase two_,	CSoldierDataBase three_)
		{
			SetData(0);
		}

		public void ChangeItem()
		{
		}

		/// <summary>
		/// The dungeon enter button, which the tutorial uses as its target.
		/// </summary>
		public GameObject GetTutorialBtn()
		{
			return MemDungeonBtn.gameObject;
		}

		/// <summary>
		/// The sweep group's "BtnAll" object, or null when the constructor found no such child.
		/// </summary>
		public GameObject GetTurtorialSweepBtn()
		{
			return MemSweepGroup.GetTutorialBtn();
		}

		public void FrameMove()
		{
		}
		
		/// <summary>
		/// Central handler for the bubble and buff slots. Case -1 resets everything, cases 0 to 2
		/// highlight a slot and toggle its buff with gold charged or refunded, and case 3 shows the
		/// random buff. passivecode_ is the passive skill described in the bubble.
		/// </summary>
		public void SetItemCick(int num_, uint passivecode_)
		{
			// All four bubble icons are hidden first, and each case then shows at most one.
			MemRandomPickType[0].gameObject.SetActive(false);
			MemRandomPickType[1].gameObject.SetActive(false);
			MemRandomPickType[2].gameObject.SetActive(false);
			MemRandomPickType[3].gameObject.SetActive(false);
			
			CPassiveSkill passiveData	=	null;

			switch(num_)
			{
			// Full reset: empty bubble, default slot data, no highlight, and the top-menu gold set
			// to the player's real money. MemSetMoney itself is not changed here.
			case -1:
				MemItemOrBuffName.text									=	string.Empty;
				
				MemItemOrBuffDetail.text								=	string.Empty;

				MemBuffInfo[0].DefaultData();
				MemBuffInfo[1].DefaultData();
				MemBuffInfo[2].DefaultData();
				MemBuffInfo[0].SetValue(false);
				MemBuffInfo[1].SetValue(false);
				MemBuffInfo[2].SetValue(false);

				((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).DungeonTopMenuGold(CPlayerManager.GetInstance.MyPlayerData.GetMoney());

				break;
			// Attack buff. Example: with the preview at 800, an unchecked click checks it and
			// shows 300; a second click unchecks it and refunds back to 800.
			case 0:

				MemBuffInfo[0].SetValue(true);
				MemBuffInfo[1].SetValue(false);
				MemBuffInfo[2].SetValue(false);

				passiveData	=	COtherXMLParser.GetInstance.GetPassiveSkill(passivecode_);

				if (passiveData != null)
				{
					MemItemOrBuffName.text								=	passiveData.MemName;
					
					MemItemOrBuffDetail.text							=	passiveData.MemPassiveText;
				}

				// A checked slot is unchecked and refunded before any gold check, so an uncheck
				// always succeeds.
				if(MemBuffInfo[0].GetCheck() == true)
				{
					MemBuffInfo[0].SetCheck(false);

					CBuffManager.GetInstance.AtkBuff				=	false;

					MemSetMoney										=	MemSetMoney + 500;

					((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).DungeonTopMenuGold(MemSetMoney);
				}
				else if((MemSetMoney < 500) && (MemIsopen == true))
				{
					// Only case 0 also requires MemIsopen, so during Open the purchase goes
					// through even below 500 and the gold preview can drop below zero.
					CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                        COtherGameTextXml.GetInstance.GetGameTextData(1662),
                        COtherGameTextXml.GetInstance.GetGameTextData(690),
                        COtherGameTextXml.GetInstance.GetGameTextData(1571),
                        COtherGameTextXml.GetInstance.GetGameTextData(1549),
                        ePopUpWhere.GOLDMOVE, 0);
				}
				else
				{
					// Purchase path: check the slot, set the CBuffManager flag, and take 500 from
					// the preview.
					MemBuffInfo[0].SetCheck(true);

					CBuffManager.GetInstance.AtkBuff				=	true;

					MemSetMoney										=	MemSetMoney - 500;
					
					((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).DungeonTopMenuGold(MemSetMoney);
				}
				
				MemRandomPickType[0].gameObject.SetActive(true);
				break;
			// Defense buff. Same toggle as case 0 at 500 gold, but its not-enough-gold popup has
			// no MemIsopen condition.
			case 1:

				MemBuffInfo[0].SetValue(false);
				MemBuffInfo[1].SetValue(true);
				MemBuffInfo[2].SetValue(false);

				passiveData	=	COtherXMLParser.GetInstance.GetPassiveSkill(passivecode_);

				if (passiveData != null)
				{
					MemItemOrBuffName.text									=	passiveData.MemName;
					
					MemItemOrBuffDetail.text								=	passiveData.MemPassiveText;
				}

				if(MemBuffInfo[1].GetCheck() == true)
				{
					MemBuffInfo[1].SetCheck(false);
					
					CBuffManager.GetInstance.DefBuff						=	false;

					MemSetMoney												=	MemSetMoney + 500;
					
					((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).DungeonTopMenuGold(MemSetMoney);
				}
				else if(MemSetMoney < 500)
				{
					CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                        COtherGameTextXml.GetInstance.GetGameTextData(1662),
                        COtherGameTextXml.GetInstance.GetGameTextData(690),
                        COtherGameTextXml.GetInstance.GetGameTextData(1571),
                        COtherGameTextXml.GetInstance.GetGameTextData(1549),
                        ePopUpWhere.GOLDMOVE, 0);
				}
				else
				{
					MemBuffInfo[1].SetCheck(true);

					CBuffManager.GetInstance.DefBuff						=	true;

					MemSetMoney												=	MemSetMoney - 500;
					
					((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).DungeonTopMenuGold(MemSetMoney);
				}
				
				MemRandomPickType[1].gameObject.SetActive(true);

				break;
			// Exp-bomb buff. Its price is 1000 when the passive skill's name contains text 1714
			// and 500 otherwise. The same test sets both the refund and the charge, so they match.
			case 2:
				
				MemBuffInfo[0].SetValue(false);
				MemBuffInfo[1].SetValue(false);
				MemBuffInfo[2].SetValue(true);

				passiveData	=	COtherXMLParser.GetInstance.GetPassiveSkill(passivecode_);

				if (passiveData != null)
				{
					MemItemOrBuffName.text									=	passiveData.MemName;
					
					MemItemOrBuffDetail.text								=	passiveData.MemPassiveText;
				}

				if(MemBuffInfo[2].GetCheck() == true)
				{
					MemBuffInfo[2].SetCheck(false);
					CBuffManager.GetInstance.ExpBombBuff					=	false;

					// The refund amount follows the same name test as the charge, so unchecking
					// returns exactly what checking took.
					int		moneyMinus								=	500;

					if(passiveData.MemName.Contains(COtherGameTextXml.GetInstance.GetGameTextData(1714)) == true)
					{
						moneyMinus											=	1000;
					}
					
					MemSetMoney												=	MemSetMoney + moneyMinus;
					
					((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).DungeonTopMenuGold(MemSetMoney);
				}
				else
				{
					// Required gold uses the same name rule, and the purchase is refused when the
					// preview is below it.
					int		moneyNeed								=	500;
					
					if(passiveData.MemName.Contains(COtherGameTextXml.GetInstance.GetGameTextData(1714)) == true)
					{
						moneyNeed											=	1000;
					}

					if(MemSetMoney < moneyNeed)
					{
						CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                            COtherGameTextXml.GetInstance.GetGameTextData(1662),
                            COtherGameTextXml.GetInstance.GetGameTextData(690),
                            COtherGameTextXml.GetInstance.GetGameTextData(1571),
                            COtherGameTextXml.GetInstance.GetGameTextData(1549),
                            ePopUpWhere.GOLDMOVE, 0);
					}
					else
					{
						MemBuffInfo[2].SetCheck(true);
						CBuffManager.GetInstance.ExpBombBuff				=	true;
						int		moneyMinus									=	500;

						if(passiveData.MemName.Contains(COtherGameTextXml.GetInstance.GetGameTextData(1714)) == true)
						{
							moneyMinus										=	1000;
						}
						
						MemSetMoney											=	MemSetMoney - moneyMinus;
						
						((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).DungeonTopMenuGold(MemSetMoney);
					}
				}
				
				MemRandomPickType[2].gameObject.SetActive(true);
				
				break;
			// Random-buff display. No slot is highlighted, and the text comes from the world or
			// normal random skill.
			case 3:
				MemBuffInfo[0].SetValue(false);
				MemBuffInfo[1].SetValue(false);
				MemBuffInfo[2].SetValue(false);

				// The world random skill is used in rank battle or when the random type is world
				// boss, matching the skill SetBuffData chose for those modes.
				if(CRankBattleManager.GetInstance.MemRankBattleFlag == true ||
				   CBuffManager.GetInstance.MemRandomType == eDungeonType.WORLDBOSS)
				{
					MemItemOrBuffName.text							=	CBuffManager.GetInstance.MemWorldRandomSkill.MemName;
					MemItemOrBuffDetail.text						=	CBuffManager.GetInstance.MemWorldRandomSkill.MemPassiveText;
				}
				else
				{
					MemItemOrBuffName.text							=	CBuffManager.GetInstance.MemNormalRandomSkill.MemName;
					MemItemOrBuffDetail.text						=	CBuffManager.GetInstance.MemNormalRandomSkill.MemPassiveText;
				}
				MemRandomPickType[3].gameObject.SetActive(true);
				
				break;
			}
		}

		/// <summary>
		/// "Open inventory" choice of the full-inventory popup: closes it and opens the inventory
		/// windows.
		/// </summary>
		void FullInventory(GameObject obj_, object data_)
		{
			CPopupManager.GetInstance.PopupClose();
			
			CNGUIMngr.GetInstance.OpenGUI("InventoryWin");

			CNGUIMngr.GetInstance.OpenGUI("Item_PopUps");
		}

		/// <summary>
		/// "Enter anyway" choice of the full-inventory popup: closes it and goes straight to
		/// SendCreateDungeon, skipping the room check.
		/// </summary>
		void FullInventoryButGo(GameObject obj_, object data_)
		{
			CPopupManager.GetInstance.PopupClose();

			SendCreateDungeon();
		}

		/// <summary>
		/// Enter button handler. It frees the equipped items' slots from the inventory count,
		/// returns if entry is already under way, and checks item and card room. It then sends the
		/// entry or shows the full-inventory popup.
		/// </summary>
		public void ActDelegate(GameObject obj_, object data_)
		{
			{
				// Removes every inventory entry whose key is an equipped item's index, so equipped
				// gear does not count toward the room check below. This runs before the
				// MemEnterClick guard, so it happens on every click.
				int inven	=	CPlayerManager.GetInstance.MyPlayerData.equipData.Count;
				
				for(int i=0;i<inven;++i)
				{
					if(CInventoryManager.GetInstance.MemInven.MemInven.ContainsKey(CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_) == true)
						CInventoryManager.GetInstance.MemInven.MemInven.Remove(CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_);
				}
			}
			int		InvenSpace														=	Global.GetInstance.Inventory;
			int		CardSpace														=	Global.GetInstance.CardInventory;
			int		countInven														=	CInventoryManager.GetInstance.MemInven.MemInven.Count;
			int		countCard														=	SoldierBaseData.GetInstance.MemMercenaryData.Count;
			
			// Entry already started or its rental window is already open: repeated clicks do
			// nothing.
			if(MemEnterClick == true)
			{
				return;
			}

			if(IsWorldBoss == true)
			{
				// World boss needs two free slots in both the card and item inventories. Example:
				// CardSpace 50 with 48 cards gives 48 <= 48 and shows the popup; with 47 cards
				// entry goes ahead.
				if(CardSpace - 2 <= countCard || InvenSpace - 2 <= countInven)
				{
					CDebug.GetInstance.Sm("CUI_DungeonEnter_1 아이템수량 == " + CInventoryManager.GetInstance.MemInven.MemInven.Count + " 인벤 == " + (Global.GetInstance.Inventory - 2));
					CDebug.GetInstance.Sm("CUI_DungeonEnter_1 용병수량 == " + SoldierBaseData.GetInstance.MemMercenaryData.Count + " 인벤 == " + (Global.GetInstance.CardInventory - 2));
					CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                        COtherGameTextXml.GetInstance.GetGameTextData(1662),
                        COtherGameTextXml.GetInstance.GetGameTextData(661),
                        COtherGameTextXml.GetInstance.GetGameTextData(1570),
                        COtherGameTextXml.GetInstance.GetGameTextData(1554),
                        ePopUpWhere.NONE, null, FullInventory, FullInventoryButGo
					);

					return;
				}
			}
			else
			{
				// Other modes need one free slot. Example: Inventory 100 with 99 items is refused,
				// and 98 items is allowed.
				if(CardSpace - 1 <= countCard || InvenSpace - 1 <= countInven)
				{
					CDebug.GetInstance.Sm("CUI_DungeonEnter_2 아이템수량 == " + CInventoryManager.GetInstance.MemInven.MemInven.Count + " 인벤 == " + (Global.GetInstance.Inventory - 1));
					CDebug.GetInstance.Sm("CUI_DungeonEnter_2 용병수량 == " + SoldierBaseData.GetInstance.MemMercenaryData.Count + " 인벤 == " + (Global.GetInstance.CardInventory - 1));
					CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                        COtherGameTextXml.GetInstance.GetGameTextData(1662),
                        COtherGameTextXml.GetInstance.GetGameTextData(665),
                        COtherGameTextXml.GetInstance.GetGameTextData(1570),
                        COtherGameTextXml.GetInstance.GetGameTextData(1554),
                        ePopUpWhere.NONE, null, FullInventory, FullInventoryButGo
					);

					return;
				}
			}

			// Reached only when there is enough room. The popup path reaches SendCreateDungeon
			// through FullInventoryButGo.
			SendCreateDungeon();
		}

		/// <summary>
		/// Sends the entry for the current mode. Ghost tower creates the dungeon directly. World
		/// boss and normal dungeons first ask for friend mercenaries when the friend list is not
		/// empty, and otherwise open a rental window.
		/// </summary>
		void SendCreateDungeon()
		{
			// Takes the entry level and experience snapshot for all members without recomputing
			// team stats.
			SetData(1);

			// Ghost tower costs one satiation, and nothing is sent when SetSatiationDown(1)
			// returns false. The method returns here in both cases.
			if(CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts == true)
			{
				if(CPlayerManager.GetInstance.MyPlayerData.SetSatiationDown(1) == true)
				{
					int	skillCode				=	0;
					
					// A random buff clicked for this run is sent as a battle option before the
					// dungeon is created. Zero means none.
					if((skillCode = CBuffManager.GetInstance.GetClickRandom()) != 0)
					{
						FrmClient.GetInstance.OnBattleOption(skillCode);
					}

					FrmClient.GetInstance.OnCreateTownOfGhostsDG(CPlayerManager.GetInstance.MyPlayerData.MemBestFloorTowerOfGhosts);
					
					CFadeInOutManager.GetInstance.Init();

					CFadeInOutManager.GetInstance.FadeOut();

					// After the fade-out starts, the close list is cleared and the entry guard
					// set, so the window cannot be closed or entered again during the transition.
					CNGUIMngr.GetInstance.NotCoercively					=	true;
					CNGUIMngr.GetInstance.MemCloseUIList.Clear();
					MemEnterClick										=	true;
				}
				
				return;
			}
			// World boss: friend mercenaries are requested when friends exist. Otherwise the
			// world-boss rental window opens and the entry guard is set.
			if (IsWorldBoss == true)
			{
				if (CMessengerManager.GetInstance.MemFriendList != null && CMessengerManager.GetInstance.MemFriendList.Count > 0)
				{
					FrmClient.GetInstance.OnSendRequestFriendMercenary();
				}
				else
				{
					CNGUIMngr.GetInstance.OpenGUI("WorldBossSoldierRentalWin");
					MemEnterClick = true;
				}
				return;
			}
			uint		dungeonTemplateId					=	CMapDataManager.GetInstance.MemSelectDunID;

			// Nothing is sent when the selected dungeon is the zone the player is already in.
			if(dungeonTemplateId == CMapDataManager.GetInstance.MemZone.ID)
				return;
            
            // With friends present a friend-mercenary request is sent. Otherwise
            // OpenRentalSoldierPopUp opens the dungeon rental popup and sets the entry guard.
            if(CMessengerManager.GetInstance.MemFriendList != null && CMessengerManager.GetInstance.MemFriendList.Count > 0)
			{
				FrmClient.GetInstance.OnSendRequestFriendMercenary();
			}
			else
			{
				OpenRentalSoldierPopUp();
			}
		}

		/// <summary>
		/// Resets the three team-buff labels to the default text in the off color, then writes each
		/// active buff's passive text in the on color into the label for its buff type.
		/// </summary>
		public void SetTeamBuff()
		{
			// Every label starts in the off state, so a type with no active buff keeps the default
			// text.
			for(int i=0;i<3;++i)
			{
                MemTeamBuffName[i].text = MemTeamBuffOffColor + COtherGameTextXml.GetInstance.GetGameTextData(1450);
			}

			CTeamBuffManager.GetInstance.CheckData();
			
			// The loop runs over MemMyPassiveList and reads MemMyTeamBuffList at the same index,
			// so the two lists must line up entry by entry and the second must be at least as
			// long.
			for(int i=0;i<CTeamBuffManager.GetInstance.MemMyPassiveList.Count;++i)
			{
				CTeamBuff		teamData	=	COtherXMLParser.GetInstance.GetTeambuff(CTeamBuffManager.GetInstance.MemMyTeamBuffList[i].MemPK);
				
				if(teamData == null)
				{
					continue;
				}
				
				// When two active buffs share a type, the later one overwrites the label.
				switch(teamData.MemType)
				{
				case CTeamBuff.eTeamBuffType.JOB:
					MemTeamBuffName[0].text								=	MemTeamBuffOnColor + CTeamBuffManager.GetInstance.MemMyPassiveList[i].MemPassiveText;
					
					break;
				case CTeamBuff.eTeamBuffType.ATTRIBUTE:
					MemTeamBuffName[1].text								=	MemTeamBuffOnColor + CTeamBuffManager.GetInstance.MemMyPassiveList[i].MemPassiveText;
					
					break;
					
				case CTeamBuff.eTeamBuffType.MERCENARY:
					MemTeamBuffName[2].text								=	MemTeamBuffOnColor + CTeamBuffManager.GetInstance.MemMyPassiveList[i].MemPassiveText;
					
					break;
				}
			}
		}

		/// <summary>
		/// Plays the click sound and opens the team-buff window. On first use it creates a
		/// CGUITeamBuff and registers it under "TeamBuffWin".
		/// </summary>
		void ClickTemBuff(GameObject obj_, object data_)
		{
			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");

			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("TeamBuffWin") == true)
			{
				CNGUIMngr.GetInstance.OpenGUI("TeamBuffWin");
			}
			else
			{
				CGUITeamBuff				teamBuff	=	new CGUITeamBuff();
				
				CNGUIMngr.GetInstance.SetUIClass("TeamBuffWin", teamBuff, 1, UIAnchor.Side.Center);
				
				CNGUIMngr.GetInstance.OpenGUI("TeamBuffWin");
			}
		}

		/// <summary>
		/// Sets up the rank-battle panel. tf_ true shows the revenge opponent with its levels and
		/// enchants. false shows four slots with question marks and no character textures.
		/// </summary>
		public void SetRankBattleInfo(bool tf_)
		{
			// The shared level and name labels are set on each of the four passes, which changes
			// nothing. Every character texture is reset to index 0.
			for(int i=0;i<4;++i)
			{
				MemRankBattleEnchantText[i].gameObject.SetActive(tf_);
				MemRankBattleLvText[i].gameObject.SetActive(tf_);
				MemRankBattleLevelText.gameObject.SetActive(tf_);
				MemRankBattleNameText.gameObject.SetActive(tf_);

				MemRankBattleQuestionTex[i].gameObject.SetActive(!tf_);
				MemRankBattleTexture[i].gameObject.SetActive(!tf_);

				MemRankBattleTexture[i].sellectTextureNum	=	0;
			}

			if(tf_ == true)
			{
				MemRankbattleTitleText.text					=	COtherGameTextXml.GetInstance.GetGameTextData(1590);
				MemRankBattleBtnText.text					=	COtherGameTextXml.GetInstance.GetGameTextData(1589);
				// The cost texts "-2" and "-1" match the SetCheckBattleKeyDown(2) and (1) calls in
				// RankBattleInDelegate.
				MemRankBattleBtnCountText.text				=	"-2";

				SetRevengeInfo(CRankBattleManager.GetInstance.MemRevengeUser);
			}
			else
			{
				MemRankbattleTitleText.text					=	COtherGameTextXml.GetInstance.GetGameTextData(1611);
				MemRankBattleBtnText.text					=	COtherGameTextXml.GetInstance.GetGameTextData(1610);
				MemRankBattleBtnCountText.text				=	"-1";

				// In non-revenge mode all four slots are shown, undoing any slots SetRevengeInfo
				// hid on an earlier visit.
				for(int i=0;i<4;++i)
				{
					MemRankBattleSlot[i].SetActive(true);
				}
			}
		}

		/// <summary>
		/// Fills the rank-battle slots from the revenge opponent: slot 0 shows their hero and slots
		/// 1 to 3 their mercenaries. Slots without a mercenary are hidden.
		/// </summary>
		public void SetRevengeInfo(_stUserInformation data_)
		{
			MemRankBattleEnchantText[0].gameObject.SetActive(false);
			MemRankBattleTexture[0].gameObject.SetActive(true);
			int jobChange = data_.job_;
			// Remaps the opponent's job before using it as the texture index: 2 becomes 4, 4
			// becomes 3, 3 becomes 2, and other values are used unchanged. Example: job 4 selects
			// texture 3.
			if(jobChange == 2)
			{
				jobChange = 4;
			}
			else if(jobChange == 4)
			{
				jobChange = 3;
			}
			else if(jobChange == 3)
			{
				jobChange = 2;
			}
			MemRankBattleTexture[0].sellectTextureNum	=	jobChange;
			MemRankBattleLvText[0].text					=	"Lv" + data_.level_.ToString();

			MemRankBattleLevelText.text					=	"Lv." + data_.level_.ToString();
			MemRankBattleNameText.text					=	data_.nickname_.ToString();

			// Mercenary i goes to slot i + 1, so the opponent may have at most three or the array
			// indexing overflows.
			int	battleSlotCount							=	data_.mercenary.Count;

			// An opponent with no mercenaries shows only the hero slot.
			if(battleSlotCount <= 0)
			{
				for(int i=1;i<4;++i)
				{
					MemRankBattleSlot[i].SetActive(false);
				}
			}
			else
			{
				CMercenaryBase		mercenaryData;
				
				for(int i=0;i<battleSlotCount;++i)
				{
					mercenaryData						=	COtherXMLParser.GetInstance.GetMercenaryData(data_.mercenary[i].mercode_);
					
					// A mercenary with no data is skipped, and its slot keeps the state set in
					// SetRankBattleInfo.
					if(mercenaryData != null)
					{
						MemRankBattleSlot[i + 1].SetActive(true);
						MemRankBattleTexture[i + 1].gameObject.SetActive(true);
						MemRankBattleTexture[i + 1].sellectTextureNum			=	(int)mercenaryData.MemTextureNumber;

						if(data_.mercenary[i].enchant_ == 0)
						{
							MemRankBattleEnchantText[i+1].gameObject.SetActive(false);
						}
						else
						{
							MemRankBattleEnchantText[i+1].gameObject.SetActive(true);
							MemRankBattleEnchantText[i+1].text				=	"+" + data_.mercenary[i].enchant_.ToString();
						}

						MemRankBattleLvText[i+1].gameObject.SetActive(true);
						MemRankBattleLvText[i+1].text						=	"Lv" + data_.mercenary[i].level_.ToString();
					}
				}
				
				// Hides the slots past the last mercenary. Example: two mercenaries fill slots 1
				// and 2 and hide slot 3.
				if(battleSlotCount < 3)
				{
					for(int i=battleSlotCount;i<3;++i)
					{
						MemRankBattleSlot[i + 1].SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Starts rank-battle matching, which costs 2 keys in revenge mode and 1 otherwise. The
		/// loading indicator and the match request are sent only when the key check succeeds;
		/// revenge mode passes the opponent's pk.
		/// </summary>
		public void RankBattleInDelegate(GameObject obj_, object data_)
		{
			if(CRankBattleManager.GetInstance.MemRevengeFlag == true)
			{
				if(CPlayerManager.GetInstance.MyPlayerData.SetCheckBattleKeyDown(2) == true)
				{
					CNGUIMngr.GetInstance.OpenSmallLoad();
					FrmClient.GetInstance.MatchingRankBattle(2, CRankBattleManager.GetInstance.MemRevengePk);
				}
			}
			else
			{
				if(CPlayerManager.GetInstance.MyPlayerData.SetCheckBattleKeyDown(1) == true)
				{
					CNGUIMngr.GetInstance.OpenSmallLoad();
					FrmClient.GetInstance.MatchingRankBattle(1, 0);
				}
			}
		}

		#region 소탕
		/// <summary>
		/// Refreshes all sweep labels. The null check covers calls made before Init has built the
		/// sweep group.
		/// </summary>
		public void SetTotalSweepData()
		{
			if(null == MemSweepGroup)
			{
				return;
			}

			// Tickets are refreshed first, so the button-all text that comes after uses the
			// current ticket count.
			MemSweepGroup.SetTicketCountData();
			MemSweepGroup.SetBtnAllTextData();
			MemSweepGroup.SetSweepedCountData();
		}

        #region 나눠짐

        private enum eItemNum
        {
            None = 0,
            First,
            Second,
            Third,
            Fourth,
        }

        /// <summary>
        /// Mode value stored in CBuffManager.MemRandomType. It picks the buff ids in SetBuffData,
        /// the random skill shown, the roll type sent, and the exp-bomb price in ResetMoney.
        /// </summary>
        public enum eDungeonType
        {
            NORMAL_AND_GHOST = 0,
            WORLDBOSS,
            RANKBATTLE,
        }

        #endregion 나눠짐

        /// <summary>
        /// Controls the sweep panel: ticket and remaining-sweep labels, a one-sweep button and a
        /// sweep-all button. A click runs a chain of checks, computes the sweep count and a success
        /// chance, and on confirm sends them in a sweep request.
        /// </summary>
        private class CUISweepGroup
        {
            #region 멤버 변수

            private GameObject MemRoot;

            private UILabel MemCount;

            private GameObject MemBtnAll;

            private UILabel MemBtnAllText;

            /// <summary>
            /// Ticket count cached by SetTicketCountData. CheckforCanSweepDelegate and
            /// SetBtnAllTextData both read this copy, not the inventory.
            /// </summary>
            private int MemTicketCount;

            private UILabel MemTicketCountText;

            private UIEventListener.VoidDelegate MemMoveInventoryDelegate_;

            /// <summary>
            /// Success chance from CompSucessProb, in steps of 1000 from 0 to 10000. It is sent
            /// with the sweep request.
            /// </summary>
            private int MemProbSucessDungeon;

            /// <summary>
            /// Sweep count worked out at the last click. SendSweepDelegate sends the values set by
            /// the most recent check.
            /// </summary>
            private byte MemTotalSweepCount;

            #endregion 멤버 변수

            #region 생성자

            /// <summary>
            /// Binds to the direct children of root_ by name. Children with other names are
            /// ignored, and a missing child leaves its field null, which the Set* methods check
            /// for.
            /// </summary>
            public CUISweepGroup(Transform root_, UIEventListener.VoidDelegate moveInventoryDelegate_)
            {
                this.MemRoot = root_.gameObject;
                this.MemMoveInventoryDelegate_ = moveInventoryDelegate_;
                this.MemTicketCount = 0;
                this.MemProbSucessDungeon = 0;
                this.MemTotalSweepCount = 0;
                for (int num = 0; num < root_.childCount; num++)
                {
                    Transform transforms = root_.GetChild(num);
                    string childName = transforms.name;
                    switch (childName)
                    {
                        case "Name":
                            {
                                transforms.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(236);
                                
                                break;
                            }
                        case "Count":
                            {
                                this.MemCount = transforms.GetComponent<UILabel>();
                                break;
                            }
                        // Both buttons share CheckforCanSweepDelegate, which tells them apart by
                        // the name "BtnOne".
                        case "BtnOne":
                            {
                                UIEventListener.Get(transforms.gameObject).onClick = new UIEventListener.VoidDelegate(this.CheckforCanSweepDelegate);
                                transforms.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(234);
                                break;
                            }
                        case "BtnAll":
                            {
                                this.MemBtnAll = transforms.gameObject;
                                UIEventListener.Get(this.MemBtnAll).onClick = new UIEventListener.VoidDelegate(this.CheckforCanSweepDelegate);
                                transforms.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(244);
                                this.MemBtnAllText = transforms.FindChild("Label1").GetComponent<UILabel>();
                                break;
                            }
                        case "TicketCnt":
                            {
                                this.MemTicketCountText = transforms.GetComponent<UILabel>();
                                break;
                            }
                    }
                }
            }

            #endregion 생성자

            /// <summary>
            /// Runs the sweep checks in order: dungeon present in MemOpenMapList, sweeps left,
            /// tickets, satiation, then inventory room. Each failure shows its own popup. If all
            /// pass, it computes the count and success chance and shows a confirm popup that calls
            /// SendSweepDelegate.
            /// </summary>
            public void CheckforCanSweepDelegate(GameObject obj_, object data_)
            {
                // true for the one-sweep button. Any other sender, here "BtnAll", sweeps as many
                // as allowed.
                bool flag = (obj_.name != "BtnOne" ? false : true);
                // A dungeon missing from MemOpenMapList cannot be swept.
                if (false == CMapDataManager.GetInstance.MemOpenMapList.ContainsKey(CMapDataManager.GetInstance.MemSelectDunID))
                {
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733), COtherGameTextXml.GetInstance.GetGameTextData(229), COtherGameTextXml.GetInstance.GetGameTextData(1713), null, ePopUpWhere.NONE, null);
                }
                else
                {
                    BattleMapInfoData battleMapInfoData = CBattleMapDataManager.GetInstance.BattleMapInfo.Find((BattleMapInfoData p) => p.MemZoneCode == CMapDataManager.GetInstance.MemSelectDunID);
                    // A MemMaxSweep of 100 or more means no limit. Below 100, sweeping stops once
                    // the dungeon's MemOpenMapList value reaches MemMaxSweep. A dungeon with no
                    // map info is refused too.
                    if (null == battleMapInfoData || (battleMapInfoData.MemMaxSweep < 100 && battleMapInfoData.MemMaxSweep <= CMapDataManager.GetInstance.MemOpenMapList[CMapDataManager.GetInstance.MemSelectDunID]))
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733), COtherGameTextXml.GetInstance.GetGameTextData(230), COtherGameTextXml.GetInstance.GetGameTextData(1713), null, ePopUpWhere.NONE, null);
                    }
                    else if (this.MemTicketCount <= 0)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1733), COtherGameTextXml.GetInstance.GetGameTextData(231), COtherGameTextXml.GetInstance.GetGameTextData(1571), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.HONORLMOVE, null);
                    }
                    else
                    {
                        // One sweep by default. Sweep-all takes MemMaxSweep minus the
                        // MemOpenMapList value for a limited dungeon, or 3 for an unlimited one.
                        this.MemTotalSweepCount = 1;
                        if (!flag)
                        {
                            if (battleMapInfoData.MemMaxSweep < 100)
                            {
                                this.MemTotalSweepCount = battleMapInfoData.MemMaxSweep;
                                this.MemTotalSweepCount = (byte)(this.MemTotalSweepCount - CMapDataManager.GetInstance.MemOpenMapList[CMapDataManager.GetInstance.MemSelectDunID]);
                            }
                            else
                            {
                                this.MemTotalSweepCount = 3;
                            }
                        }
                        // The count is capped by tickets. Example: MemMaxSweep 5, value 2 and 2
                        // tickets give 3, capped to 2.
                        if (this.MemTicketCount < this.MemTotalSweepCount)
                        {
                            this.MemTotalSweepCount = (byte)this.MemTicketCount;
                        }
                        // Each sweep needs one satiation, so satiation below the count is refused.
                        if (CPlayerManager.GetInstance.MyPlayerData.GetSatiation() < (int)this.MemTotalSweepCount)
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1733), COtherGameTextXml.GetInstance.GetGameTextData(682), COtherGameTextXml.GetInstance.GetGameTextData(1571), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.SATIATION, null);
                        }
                        else if (Global.GetInstance.CardInventory - this.MemTotalSweepCount < SoldierBaseData.GetInstance.MemMercenaryData.Count || Global.GetInstance.Inventory - this.MemTotalSweepCount < CInventoryManager.GetInstance.MemInven.MemInven.Count)
                        {
                            // Both inventories need room for one new entry per sweep. Example:
                            // capacity 100, count 3 and 98 items gives 97 < 98, which is refused.
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1733), COtherGameTextXml.GetInstance.GetGameTextData(859), COtherGameTextXml.GetInstance.GetGameTextData(1571), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE, null, this.MemMoveInventoryDelegate_, null);
                        }
                        else
                        {
                            // The chance is worked out from the team's current gear and the
                            // dungeon's MemTotalBattlePower.
                            this.MemProbSucessDungeon = this.CompSucessProb(battleMapInfoData.MemTotalBattlePower);
                            // A chance below 10000 uses confirm text 232, and a chance of 10000
                            // uses text 233. Both are formatted with the sweep count.
                            if (this.MemProbSucessDungeon < 10000)
                            {
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1733), string.Format(COtherGameTextXml.GetInstance.GetGameTextData(232), this.MemTotalSweepCount), COtherGameTextXml.GetInstance.GetGameTextData(1713), COtherGameTextXml.GetInstance.GetGameTextData(1717), ePopUpWhere.NONE, null, new UIEventListener.VoidDelegate(this.SendSweepDelegate), null);
                            }
                            else
                            {
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1733), string.Format(COtherGameTextXml.GetInstance.GetGameTextData(233), this.MemTotalSweepCount), COtherGameTextXml.GetInstance.GetGameTextData(1713), COtherGameTextXml.GetInstance.GetGameTextData(1717), ePopUpWhere.NONE, null, new UIEventListener.VoidDelegate(this.SendSweepDelegate), null);
                            }
                        }
                    }
                }

            }

            /// <summary>
            /// Sends the selected dungeon, count and chance stored by the last check, then closes
            /// the confirm popup.
            /// </summary>
            public void SendSweepDelegate(GameObject obj_, object data_)
            {
                FrmClient.GetInstance.SEND_X2G_BT_SWEEP_REQ(CMapDataManager.GetInstance.MemSelectDunID, this.MemTotalSweepCount, this.MemProbSucessDungeon);
                CPopupManager.GetInstance.PopupClose();
            }

            /// <summary>
            /// Shows or hides the panel. Showing it refreshes tickets first, so the button-all cap
            /// uses the current count.
            /// </summary>
            public void SetActive(bool isActive_)
            {
                if (null == this.MemRoot)
                {
                    return;
                }
                this.MemRoot.SetActive(isActive_);
                if (false == isActive_)
                {
                    return;
                }
                this.SetTicketCountData();
                this.SetSweepedCountData();
                this.SetBtnAllTextData();
            }

            /// <summary>
            /// Caches the total sweep tickets from the inventory manager and shows them with text
            /// 240.
            /// </summary>
            public void SetTicketCountData()
            {
                if (null == this.MemTicketCountText)
                {
                    return;
                }
                this.MemTicketCount = CInventoryManager.GetInstance.GetTotalSweepCount;
                this.MemTicketCountText.text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(240), this.MemTicketCount);
            }

            /// <summary>
            /// Shows how many sweeps are left for the selected dungeon: text 237 plus text 239 when
            /// unlimited, otherwise remaining and maximum formatted with text 238.
            /// </summary>
            public void SetSweepedCountData()
            {
                if (null == this.MemCount)
                {
                    return;
                }
                BattleMapInfoData battleMapInfoData = CBattleMapDataManager.GetInstance.BattleMapInfo.Find((BattleMapInfoData p) => p.MemZoneCode == CMapDataManager.GetInstance.MemSelectDunID);
                if (null == battleMapInfoData)
                {
                    return;
                }
                // A value of 100 or more is treated as unlimited, the same threshold used in
                // CheckforCanSweepDelegate.
                if (battleMapInfoData.MemMaxSweep >= 100)
                {
                    this.MemCount.text = string.Concat(COtherGameTextXml.GetInstance.GetGameTextData(237), COtherGameTextXml.GetInstance.GetGameTextData(239));
                    return;
                }
                // Example: MemMaxSweep 3 with a MemOpenMapList value of 1 shows 2 remaining out of
                // 3. A dungeon missing from the list shows the full maximum.
                byte item = battleMapInfoData.MemMaxSweep;
                if (CMapDataManager.GetInstance.MemOpenMapList.ContainsKey(CMapDataManager.GetInstance.MemSelectDunID))
                {
                    item = (byte)(item - CMapDataManager.GetInstance.MemOpenMapList[CMapDataManager.GetInstance.MemSelectDunID]);
                }
                this.MemCount.text = string.Concat(COtherGameTextXml.GetInstance.GetGameTextData(237), string.Format(COtherGameTextXml.GetInstance.GetGameTextData(238), item, battleMapInfoData.MemMaxSweep));
            }

            public void SetBtnAllTextData()
            {
                if (null == this.MemBtnAllText)
                {
                    return;
                }
                BattleMapInfoData battleMapInfoData = CBattleMapDataManager.GetInstance.BattleMapInfo.Find((BattleMapInfoData p) => p.MemZoneCode == CMapDataManager.GetInstance.MemSelectDunID);
                if (null == battleMapInfoData)
                {
                    return;
                }
                // The BtnAll label starts from MemMaxSweep for a limited dungeon (3 when unlimited)
                // and, for a limited dungeon, subtracts its MemOpenMapList value, then caps the
                // result by MemTicketCount. SetTicketCountData must run first so the cap uses the
                // current ticket count.
                int memSweepMaxCount = (battleMapInfoData.MemMaxSweep < 100) ? (int)battleMapInfoData.MemMaxSweep : 3;
                if (battleMapInfoData.MemMaxSweep < 100 && CMapDataManager.GetInstance.MemOpenMapList.ContainsKey(CMapDataManager.GetInstance.MemSelectDunID))
                {
                    memSweepMaxCount -= (int)CMapDataManager.GetInstance.MemOpenMapList[CMapDataManager.GetInstance.MemSelectDunID];
                }
                // Example: MemMaxSweep 5, value 4 and 3 tickets give min(3, 1) = 1.
                memSweepMaxCount = System.Math.Min(this.MemTicketCount, memSweepMaxCount);
                this.MemBtnAllText.text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(245), memSweepMaxCount);
            }

            /// <summary>
            /// Estimates sweep success from team strength against the dungeon's battle power. It
            /// redoes the hero and soldier stat sums of SetTeamInfo, with the same side effect of
            /// registering equip items with CGUIInventoryMngr, and then steps through multipliers.
            /// </summary>
            public int CompSucessProb(uint dungeonBattlePower_)
            {
                CMyCharacter myPlayerData = CPlayerManager.GetInstance.MyPlayerData;
                CCharacterData characterData = COtherXMLParser.GetInstance.GetCharacterData(myPlayerData.MemObjectCode);
                CSoldierDataBase[] dataBase = new CSoldierDataBase[] { cRegistSoldier.GetInstance.GetData(1), cRegistSoldier.GetInstance.GetData(2), cRegistSoldier.GetInstance.GetData(3) };
                COwnItem myWeapon = null;
                COwnItem myArmor = null;
                COwnItem[] itemWeapon = new COwnItem[3];
                COwnItem[] itemArmor = new COwnItem[3];
                // Clears and registers again the weapon (0) and armor (1) equip slots, exactly as
                // SetTeamInfo does.
                for (int i = 0; i < 2; i++)
                {
                    CGUIInventoryMngr.GetInstance.SetSoldierOneEquipItem(null, (byte)i);
                    CGUIInventoryMngr.GetInstance.SetSoldierTwoEquipItem(null, (byte)i);
                    CGUIInventoryMngr.GetInstance.SetSoldierThreeEquipItem(null, (byte)i);
                    CGUIInventoryMngr.GetInstance.SetMyEquipItem(null, (byte)i);
                }
                // Items are assigned to the hero or soldiers by pk_ with the same rules as
                // SetTeamInfo. Here the enchant products are computed in long before being cast
                // back to int.
                foreach (_stItemData equipData in CPlayerManager.GetInstance.MyPlayerData.equipData)
                {
                    COwnItem ownItem = new COwnItem(COtherXMLParser.GetInstance.GetItemData((int)equipData.itemcode_), equipData.equippart_, equipData.itemindex_, equipData.itemcount_, (uint)equipData.enchantslot_, equipData.itemslot1, equipData.itemslot2, equipData.itemslot3, equipData.itemslot4, equipData.itemslot5, (uint)equipData.itemslotvlue1, (uint)equipData.itemslotvlue2, (uint)equipData.itemslotvlue3, (uint)equipData.itemslotvlue4, (uint)equipData.itemslotvlue5, equipData.durability, equipData.grade, equipData.pk_, false);
                    CBaseItem itemData = COtherXMLParser.GetInstance.GetItemData(ownItem.MemBaseItem.MemItemCode);
                    if (itemData.MemItemType != CBaseItem.eItemType.ETC)
                    {
                        CEquipItem equipItem = itemData as CEquipItem;
                        if (equipData.pk_ != 0)
                        {
                            if (equipItem.MemEquipType == CBaseItem.eEquipType.WEAPON)
                            {
                                if (dataBase[0] != null && equipData.pk_ == dataBase[0].pk_)
                                {
                                    itemWeapon[0] = ownItem;
                                    CGUIInventoryMngr.GetInstance.SetSoldierOneEquipItem(new COwnItem(ownItem), 0);
                                }
                                if (dataBase[1] != null && equipData.pk_ == dataBase[1].pk_)
                                {
                                    itemWeapon[1] = ownItem;
                                    CGUIInventoryMngr.GetInstance.SetSoldierTwoEquipItem(new COwnItem(ownItem), 0);
                                }
                                if (dataBase[2] != null && equipData.pk_ == dataBase[2].pk_)
                                {
                                    itemWeapon[2] = ownItem;
                                    CGUIInventoryMngr.GetInstance.SetSoldierThreeEquipItem(new COwnItem(ownItem), 0);
                                }
                            }
                            if (equipItem.MemEquipType == CBaseItem.eEquipType.ARMOR)
                            {
                                if (dataBase[0] != null && equipData.pk_ == dataBase[0].pk_)
                                {
                                    itemArmor[0] = ownItem;
                                    CGUIInventoryMngr.GetInstance.SetSoldierOneEquipItem(new COwnItem(ownItem), 1);
                                }
                                if (dataBase[1] != null && equipData.pk_ == dataBase[1].pk_)
                                {
                                    itemArmor[1] = ownItem;
                                    CGUIInventoryMngr.GetInstance.SetSoldierTwoEquipItem(new COwnItem(ownItem), 1);
                                }
                                if (dataBase[2] != null && equipData.pk_ == dataBase[2].pk_)
                                {
                                    itemArmor[2] = ownItem;
                                    CGUIInventoryMngr.GetInstance.SetSoldierThreeEquipItem(new COwnItem(ownItem), 1);
                                }
                            }
                        }
                        else if (equipData.pk_ == 0)
                        {
                            if (equipItem.MemEquipType == CBaseItem.eEquipType.WEAPON && ownItem.MemCharPk == 0)
                            {
                                myWeapon = ownItem;
                                CGUIInventoryMngr.GetInstance.SetMyEquipItem(ownItem, 0);
                            }
                            if (equipItem.MemEquipType == CBaseItem.eEquipType.ARMOR && ownItem.MemCharPk == 0)
                            {
                                myArmor = ownItem;
                                CGUIInventoryMngr.GetInstance.SetMyEquipItem(ownItem, 1);
                            }
                        }
                    }
                }
                // Hero stats grow by the per-level amounts for each level above 1, as in
                // SetTeamInfo.
                int heroHp = characterData.MemHP + characterData.MemLevelHp * (myPlayerData.GetLevel() - 1);
                int heroAttack = characterData.MemAttack + characterData.MemLevelAttack * (myPlayerData.GetLevel() - 1);
                int heroDefense = characterData.MemDefense + characterData.MemLevelDefense * (myPlayerData.GetLevel() - 1);
                float atSpeed = characterData.MemPuIncreaseAct;
                float heroMinusAtSpeed = 0f;
                float heroAddAtSpeed = 0f;
                if (myArmor != null)
                {
                    CEquipItem armorItem = myArmor.MemBaseItem as CEquipItem;
                    heroHp = heroHp + (CInventoryManager.GetInstance.OptionHpData(myArmor) + armorItem.MemEquipStats.MemHp);
                    heroDefense = heroDefense + (CInventoryManager.GetInstance.OptionDefaultData(myArmor) + (int)armorItem.MemEquipStats.MemDefence + (int)((long)myArmor.MemEnchantSlot * armorItem.MemEquipStats.MemEnchanDefence) + (int)armorItem.MemEquipStats.MemPlusDefence);
                    heroAttack = heroAttack + (CInventoryManager.GetInstance.OptionAttackData(myArmor) + (int)armorItem.MemEquipStats.MemAttack + (int)((long)myArmor.MemEnchantSlot * armorItem.MemEquipStats.MemEnchantAttack) + (int)armorItem.MemEquipStats.MemPlusAttack);
                    heroAddAtSpeed = (float)CInventoryManager.GetInstance.OptionAtSpeedData(myArmor);
                }
                if (myWeapon != null)
                {
                    CEquipItem weaponItem = myWeapon.MemBaseItem as CEquipItem;
                    heroHp = heroHp + (CInventoryManager.GetInstance.OptionHpData(myWeapon) + weaponItem.MemEquipStats.MemHp);
                    heroDefense = heroDefense + (CInventoryManager.GetInstance.OptionDefaultData(myWeapon) + (int)weaponItem.MemEquipStats.MemDefence + (int)((long)myWeapon.MemEnchantSlot * weaponItem.MemEquipStats.MemEnchanDefence) + (int)weaponItem.MemEquipStats.MemPlusDefence);
                    heroAttack = heroAttack + (CInventoryManager.GetInstance.OptionAttackData(myWeapon) + (int)weaponItem.MemEquipStats.MemAttack + (int)((long)myWeapon.MemEnchantSlot * weaponItem.MemEquipStats.MemEnchantAttack) + (int)weaponItem.MemEquipStats.MemPlusAttack);
                    heroMinusAtSpeed = (float)CInventoryManager.GetInstance.OptionAtSpeedData(myWeapon);
                }
                if (heroMinusAtSpeed != 0f || heroAddAtSpeed != 0f)
                {
                    atSpeed = atSpeed - atSpeed * (heroAddAtSpeed + heroMinusAtSpeed) * 0.01f;
                }
                int[] solderHp = new int[3];
                int[] solderAttack = new int[3];
                int[] solderDefense = new int[3];
                float[] solderSpeed = new float[3];
                float[] solderAddSpeed = new float[3];
                float[] solderMinusSpeed = new float[3];
                int teamCount = 0;
                for (int j = 0; j < 3; j++)
                {
                    if (dataBase[j] != null)
                    {
                        teamCount++;
                        solderHp[j] = SoldierBaseData.GetInstance.SoldierEnchantHp(dataBase[j].mercenaryBase_, dataBase[j].level, dataBase[j].enchant_);
                        solderAttack[j] = SoldierBaseData.GetInstance.SoldierEnchantAttack(dataBase[j].mercenaryBase_, dataBase[j].level, dataBase[j].enchant_);
                        solderDefense[j] = SoldierBaseData.GetInstance.SoldierEnchantDefense(dataBase[j].mercenaryBase_, dataBase[j].level, dataBase[j].enchant_);
                        solderSpeed[j] = dataBase[j].mercenaryBase_.MemIncreaseAct;
                        if (itemArmor[j] != null)
                        {
                            solderHp[j] = solderHp[j] + CInventoryManager.GetInstance.ItemTotalHp(itemArmor[j]);
                            solderAttack[j] = solderAttack[j] + CInventoryManager.GetInstance.ItemTotalAttack(itemArmor[j]);
                            solderDefense[j] = solderDefense[j] + CInventoryManager.GetInstance.ItemTotalDefault(itemArmor[j]);
                            solderAddSpeed[j] = (float)CInventoryManager.GetInstance.OptionAtSpeedData(itemArmor[j]);
                        }
                        if (itemWeapon[j] != null)
                        {
                            solderHp[j] = solderHp[j] + CInventoryManager.GetInstance.ItemTotalHp(itemWeapon[j]);
                            solderAttack[j] = solderAttack[j] + CInventoryManager.GetInstance.ItemTotalAttack(itemWeapon[j]);
                            solderDefense[j] = solderDefense[j] + CInventoryManager.GetInstance.ItemTotalDefault(itemWeapon[j]);
                            solderMinusSpeed[j] = (float)CInventoryManager.GetInstance.OptionAtSpeedData(itemWeapon[j]);
                        }
                        if (solderMinusSpeed[j] != 0f || solderAddSpeed[j] != 0f)
                        {
                            solderSpeed[j] = solderSpeed[j] - solderSpeed[j] * (solderAddSpeed[j] + solderMinusSpeed[j]) * 0.01f;
                        }
                    }
                }
                CTeamBuffManager.GetInstance.CheckData();
                CTeamBuffManager.GetInstance.TeamInfoSetting();
                // Attack and defense get the same team-buff scaling as the labels in SetTeamInfo.
                int totalHp = heroHp + solderHp[0] + solderHp[1] + solderHp[2];
                float totalAttack = (float)(heroAttack + solderAttack[0] + solderAttack[1] + solderAttack[2]) * (CTeamBuffManager.GetInstance.MemBuffAt + CTeamBuffManager.GetInstance.MemAllUp + 1f);
                float totalDefense = (float)(heroDefense + solderDefense[0] + solderDefense[1] + solderDefense[2]) * (CTeamBuffManager.GetInstance.MemBuffDf + CTeamBuffManager.GetInstance.MemAllUp + 1f);
                // Battle power weights HP by 0.05, attack by 1.7 and defense by 2.
                float battlePower = (float)totalHp * 0.05f + totalAttack * 1.7f + totalDefense * 2f;
                // Tries multipliers from 100% to 200% in steps of 10 and returns 10000 minus 1000
                // per step at the first one that beats the dungeon. Example: power 900 against
                // 1000 fails at 100% (900) and 110% (990) and passes at 120% (1080), giving 8000.
                for (int k = 0; k < 11; k++)
                {
                    if (battlePower * (float)(100 + k * 10) * 0.01f > (float)dungeonBattlePower_)
                    {
                        return 10000 - k * 1000;
                    }
                }
                // Zero when even twice the team's power does not beat the dungeon.
                return 0;
            }

            /// <summary>
            /// The sweep-all button object, or null when the constructor found no "BtnAll" child.
            /// </summary>
            public GameObject GetTutorialBtn()
            {
                return this.MemBtnAll;
            }
        }

        #endregion 소탕

       
    }
}
