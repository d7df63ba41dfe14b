/*
 * Drives a fixed, numbered tutorial script of steps 0 to 71, with the current step kept in
 * StartPoint and one CTutorialData built per step. SetStartPoint turns a saved eTutorialState into
 * a resume step and may arm jump flags. PlusPoint then advances one step at a time, skipping
 * ranges when those flags and the start state match. NextDataSetting reads StartPoint to build
 * text, finger-pointer or battle-overlay data, finding live buttons through CNGUIMngr's window
 * list and placing the finger from the manager's ParentVector, and GetNextData returns that object
 * until Relese clears it. NextDataLoadState reads the same step and returns true while the step's
 * window is missing or in the wrong state, a named request is still reported, or a battle check
 * fails; NextDataBeing reports whether any step remains.
 */
using UnityEngine;
using ObleBex;

namespace ObleBex
{
public partial class CTutorialDataBase
{
	/// <summary>
	/// Manager passed to the constructor. This class calls back into it for ParentVector positions,
	/// the battle slot index, the battle action check and the auto-battle toggle, and sets its
	/// MemBattleIng at step 37.
	/// </summary>
	private CTutorialManager 	MemManager;	//  백핸들		

	/// <summary>
	/// Current step index, read by every switch in this class. Steps with data run from 0 to 71,
	/// and once PlusPoint moves it past MaxPoint, NextDataBeing reports the end. A new instance
	/// starts at 0 until SetStartPoint changes it.
	/// </summary>
	private int		StartPoint;												//  시작 포인트
	/// <summary>
	/// Data from the last successful NextDataSetting. Some paths leave the previous object here: a
	/// step whose button lookup fails, steps 35 and 36, and steps past 71. Relese sets it back to
	/// null.
	/// </summary>
	private CTutorialData MemData = null;									//  데이터 가져오기							
	/// <summary>
	/// Saved state given to SetStartPoint. PlusPoint compares against it before applying any jump.
	/// </summary>
	private eTutorialState MemStartState;									// 시작 상태
	/// <summary>
	/// Set only by SetStartPoint, for an INVENTORY_END resume. PlusPoint clears it after its second
	/// jump.
	/// </summary>
	private bool MemJumpOne;												// 점프 상태
	private bool MemJumpTwo;
	/// <summary>
	/// Set by SetStartPoint for a BATTLE_END resume. PlusPoint uses it to jump forward from step
	/// 28.
	/// </summary>
	private bool MemJumpThree;												
	/// <summary>
	/// Latch for step 36 of NextDataLoadState. Step 35 clears it, and step 36 sets it once
	/// MemManager.BattleAutoBackOn returns true, so that call is not made again.
	/// </summary>
	private bool MemAutoBackOn;												

	/// <summary>
	/// Last step index that NextDataSetting builds data for. NextDataBeing compares against it with
	/// &gt;, so StartPoint 71 still counts as having data and 72 does not.
	/// </summary>
	private int MaxPoint = 71;
	private int SavePoint1 = 2;												// 세이브 포인트 
	/// <summary>
	/// The step at which SavePointCheck sends tutorial state 2 through the socket client.
	/// </summary>
	private int SavePoint3 = 17;												
	private int SavePoint4 = 42;															

	public CTutorialDataBase(CTutorialManager mng_)
	{
		MemManager = mng_;
	}

	/// <summary>
	/// Maps a saved tutorial state to the step the script resumes from. OPENING_BATTLE_END and
	/// First both restart at 0. INVENTORY_END and BATTLE_END also arm a jump flag that PlusPoint
	/// reads. A state with no case leaves StartPoint unchanged, which is 0 on a new instance. The
	/// method always returns false, so the result tells the caller nothing.
	/// </summary>
	public bool SetStartPoint(eTutorialState point_)			//  스타트 포인트
	{
		MemStartState = point_;
		switch(MemStartState)
		{
		case eTutorialState.OPENING_BATTLE_END:
		case eTutorialState.First:
			StartPoint = 0;
			break;
		case eTutorialState.FIRST_QUEST_REWARD:
			StartPoint = 5;
			break;
		case eTutorialState.INVENTORY_END:
			// Resuming at 6 with MemJumpOne makes PlusPoint go from 6 to 12 and then from 12 to
			// 19. This skips steps 7 to 11 and 13 to 18.
			MemJumpOne = true;
			StartPoint = 6;
			break;
		case eTutorialState.SOLDIER_ENCHANT_END:
			StartPoint = 27;
			break;
		case eTutorialState.BATTLE_END:
			StartPoint = 28;
			// With MemJumpThree set, the first PlusPoint from step 28 lands on 50, skipping steps
			// 29 to 49.
			MemJumpThree = true;
			break;
		case eTutorialState.SECOND_QUEST_REWARD:
			StartPoint = 53;
			break;
		case eTutorialState.SWEEP_END:
			StartPoint = 62;
			break;
		case eTutorialState.SHOP_GACHA_END:
			// 71 equals MaxPoint, so this resume reaches only the final text step before
			// NextDataBeing turns false.
			StartPoint = 71;
			break;
		}

	
		return false;
	}

	/// <summary>
	/// Returns true while StartPoint is between 0 and 71, including 71, and false once PlusPoint
	/// has moved it past MaxPoint. StartPoint is written only by SetStartPoint and PlusPoint, and
	/// both give non-negative values.
	/// </summary>
	public bool NextDataBeing()												// 다음 데이터가 존재하는지
	{
		if(StartPoint > MaxPoint)											// 튜토리얼 데이터 전부 읽었을 경우
		{
			return false;
		}

		return true;				
	}
	
	
	/// <summary>
	/// Returns the object from the most recent successful NextDataSetting, or null before any build
	/// and after Relese. It does not build data or advance the step.
	/// </summary>
	public CTutorialData GetNextData()
	{
		return MemData;
	}

	/// <summary>
	/// Sends tutorial state 2 through the socket client only when the current step equals
	/// SavePoint3 (17). It does not advance StartPoint, so calling it twice at step 17 sends twice.
	/// It always returns false.
	/// </summary>
	public bool SavePointCheck()
	{
		if(StartPoint == SavePoint3 )
		{
			AsyncSocketSampleApp.FrmClient.GetInstance.TutorialSendState(2);
		}
		return false;
	}

	
	/// <summary>
	/// Moves StartPoint to the next step, first applying any jump that matches the start state and
	/// the flags. Each jump sets StartPoint one below its real target because the increment at the
	/// end still runs. The method always returns false.
	/// </summary>
	public bool PlusPoint()
	{
		if(MemStartState == eTutorialState.INVENTORY_END && MemJumpOne )
		{
			// Step 6 becomes 11 here and 12 after the final increment.
			if(StartPoint == 6)
			{
				StartPoint = 11;
			}
			else if(StartPoint == 12)
			{
				// Step 12 becomes 18 here and 19 after the increment. Clearing the flag ends the
				// inventory-resume jumps.
				StartPoint = 18;
				MemJumpOne = false;
			}
		}

		// MemJumpThree is never cleared here, so the StartPoint == 28 test alone limits this jump
		// to advances made from step 28.
		if(MemStartState == eTutorialState.BATTLE_END && MemJumpThree && StartPoint == 28)
		{
			MemJumpTwo = false;
			// Set to 49 here, which becomes 50 after the increment.
			StartPoint = 49;
		}
		
		if(MemStartState == eTutorialState.SECOND_QUEST_REWARD && MemJumpTwo && StartPoint == 28)
		{
			MemJumpTwo = false;
			StartPoint = 53;
		}

		// No upper bound is checked. Past 71, NextDataBeing returns false and NextDataSetting
		// matches no case.
		StartPoint++;
	
		return false;
	}
	


	/// <summary>
	/// Returns the raw step index, with any jumps already applied.
	/// </summary>
	public int GetPoint()
	{
		return StartPoint;
	}

	/// <summary>
	/// Computes the finger position for a battle slot. It takes the slot child chosen by type_ (see
	/// GetSkillSloat) and asks the manager for that child's parent-space position and the current
	/// battle slot index. It then shifts x left by 105 per slot index and raises y by 71, with z
	/// always 0. Example: position (200, 50) with SlotIndex 2 gives (200 - 210, 50 + 71) = (-10,
	/// 121).
	/// </summary>
	Vector3 GetBattleSlot(int type_)
	{
		Transform tmp = GetSkillSloat(type_);
		Vector3 size = tmp.GetComponent<BoxCollider>().size;
		// The slot index comes from the manager and does not depend on type_.
		int SlotIndex = MemManager.GetBattleSlot();
		Vector3 tmpVector = MemManager.ParentVector(tmp.gameObject);
		float setvalue = tmpVector.x;
		setvalue-=105*SlotIndex;
		// Slot 0 gets an extra 10 on x. For example, x 200 with SlotIndex 0 gives 210.
		if(SlotIndex == 0)
		{
			setvalue+=10;
		}
		float ysetvalue=tmpVector.y;
		ysetvalue+=71;
		return new Vector3(setvalue,ysetvalue,0);
	}

	/// <summary>
	/// Finds a child of the player's battle slot object by type_: 1 is Face, 2 is Skill0 and 3 is
	/// Skill1. Any other type_, a missing child or no slot object gives null.
	/// </summary>
	Transform GetSkillSloat(int type_)
	{
		// Indexes the window list directly, with no ContainsKey check. BattleBottomRightWin must
		// already be registered as a CUIBattle when this runs.
		GameObject tmp = (CNGUIMngr.GetInstance.MemGUIList["BattleBottomRightWin"] as CUIBattle).GetMySlot();
		if(tmp == null) return null;


		Transform MemTake = null;
		
		switch(type_)
		{
		case 1:
			MemTake = tmp.transform.FindChild("Face");
			break;
		case 2:
			MemTake = tmp.transform.FindChild("Skill0");
			break;
		case 3:
			MemTake = tmp.transform.FindChild("Skill1");
			break;
		}
		return MemTake;
	}

	/// <summary>
	/// Builds MemData for the current StartPoint. Text steps get text lines by id from
	/// COtherGameTextXml and a finger at a fixed spot. Finger steps find a live button, place the
	/// finger relative to its ParentVector position, and record the button and its parent as the
	/// target. Battle steps add slot fingers and overlay pairs. If a button lookup returns null,
	/// the method returns false without touching MemData, so the same step can be built again
	/// later.
	/// </summary>
	public bool NextDataSetting()
	{
		Vector3 Team = Vector3.zero;
		Vector3 Monster = Vector3.zero;
		Vector3 vec = Vector3.zero;
		GameObject tmp = null;
		// Steps index MemGUIList directly, without ContainsKey, so each named window must be
		// registered and of the cast type when its step is built. NextDataLoadState checks
		// ContainsKey for the steps it guards.
		switch(StartPoint)
		{
		case 0:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] OpeningText = new string[2];
			OpeningText[0] = COtherGameTextXml.GetInstance.GetGameTextData(641);	//튜토리얼0_0	
			OpeningText[1] = COtherGameTextXml.GetInstance.GetGameTextData(645);	//튜토리얼0_1
			MemData.SetMainText(OpeningText);
			// All text steps use this fixed finger position (570, -230) with zero rotation.
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		case 1:
			// Steps 1 and 28 both point at the MainTopLeftWin tutorial button. With a BATTLE_END
			// resume, step 28 is the first one built.
			tmp = (CNGUIMngr.GetInstance.MemGUIList["MainTopLeftWin"] as CGUIMainLeft).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			// The usual finger offset is 10 right and 71 up from the button's parent-space
			// position. For example, (100, -40, 0) becomes (110, 31, 0).
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			// SetTarget gets the button and its parent GameObject, so the button's transform must
			// have a parent.
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			break;
		case 2:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"] as CNGUI_NpcTalk).GetTutorialBtn(1);
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			// MemLayerChange is set on finger steps 2, 3, 4, 29, 30, 50, 51, 52 and 55, and left
			// unset on the others.
			MemData.MemLayerChange = true;
			break;
		case 3:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["NpcTalkPopupWin"] as CUIQuestRwdPopup).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.MemLayerChange = true;
			break;
		case 4:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"] as CNGUI_NpcTalk).GetTutorialBtn(3);
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			// Step 4 also sets MemLayerAll and deactivates the MainStatusWin window before placing
			// the finger. Step 52 does the same.
			MemData.MemLayerAll = true;
			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).MemWin.SetActive(false);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.MemLayerChange = true;
			break;
		case 5:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] QuestFirstReward = new string[1];
			QuestFirstReward[0] = COtherGameTextXml.GetInstance.GetGameTextData(631);	//튜토리얼5_0
			MemData.SetMainText(QuestFirstReward);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		case 6:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"] as CUI_Controller_Right).GetTutorialBtn(1);
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			// MemCloneTarget is set on steps 6, 7, 9, 12, 21, 29, 54, 57, 59, 63, 65 and 66.
			MemData.MemCloneTarget = true;
			break;
		case 7:
			tmp = CGUIInventoryRender.GetInstance.GetTutorialBtn(3);
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(598));
			MemData.MemCloneTarget = true;
			break;
		case 8:
			// Steps 8 and 10 reach their button through the inventory window's item popup, so
			// MemItemPopup must exist when the step is built.
			tmp = (CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory).MemItemPopup.GetTutorialBtn();	
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(599));
			break;
		case 9:
			tmp = CGUIInventoryRender.GetInstance.GetTutorialBtn(4);
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(600));	//튜토리얼8_0
			MemData.MemCloneTarget = true;
			break;
		case 10:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory).MemItemPopup.GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(601));
			break;
		case 11:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] InventoryEnd = new string[1];
			InventoryEnd[0] = COtherGameTextXml.GetInstance.GetGameTextData(655);	//튜토리얼11_0
			MemData.SetMainText(InventoryEnd);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		case 12:
			tmp = CGUIInventoryRender.GetInstance.GetTutorialBtn(1);
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(1048));	//튜토리얼12_0
			MemData.MemCloneTarget = true;
			break;
		case 13:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory).MemCenter.GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(1213));	//튜토리얼13_0
			break;
		case 14:
			tmp = CGUIInventoryRender.GetInstance.GetTutorialBtn(2);
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			// Step 14 moves the finger 5 left instead of 10 right, keeping the usual +71 on y.
			vec = new Vector3(vec.x-5,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(1049));	//튜토리얼14_0
			break;
		case 15:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] SoldierExp1 = new string[1];
			SoldierExp1[0] = COtherGameTextXml.GetInstance.GetGameTextData(636);	//튜토리얼15_0
			MemData.SetMainText(SoldierExp1);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		case 16:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory).MemParticipate.GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			// Step 16 raises the finger by 101 instead of 71.
			vec = new Vector3(vec.x+10,vec.y+101,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			break;
		case 17:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["TeamBuffWin"] as CGUITeamBuff).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			break;
		case 18:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] SoldierExp2 = new string[1];
			SoldierExp2[0] = COtherGameTextXml.GetInstance.GetGameTextData(507);	//튜토리얼18_0
			MemData.SetMainText(SoldierExp2);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));	
			break;
		case 19:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory).MemCenter.GetStrengthenBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(509));	//튜토리얼19_0
			break;
		case 20:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] EnhanceSoldier = new string[1];
			EnhanceSoldier[0] = COtherGameTextXml.GetInstance.GetGameTextData(508);	//튜토리얼21_0
			MemData.SetMainText(EnhanceSoldier);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		case 21:
			tmp = CGUIInventoryRender.GetInstance.GetTutorialBtn(1);
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(510));	//튜토리얼22_0
			MemData.MemCloneTarget = true;
			break;
		case 22:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory).GetTutorialEnchantBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			// Step 22 raises the finger by 80 instead of 71.
			vec = new Vector3(vec.x+10,vec.y+80,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(511));	//튜토리얼23_0
			break;
		case 23:
			MemData = new CTutorialData(StartPoint);
			// Steps 23 and 24 carry no pointer or text. Their NextDataLoadState checks return true
			// until the soldier upgrade popup is active (23) and then while it is still active
			// (24).
			MemData.SetDataType(eTutorialDataType.None);
			break;
		case 24:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.None);
			break;
		case 25:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] EnhChangeEnd = new string[1];
			EnhChangeEnd[0] = COtherGameTextXml.GetInstance.GetGameTextData(512);	//튜토리얼25_0
			MemData.SetMainText(EnhChangeEnd);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		case 26:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			// Status-window steps (26, 60, 61 and 70) place the finger 75 to the right at the same
			// height and pass a z rotation of 270.
			vec = new Vector3(vec.x+75,vec.y,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,270));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			break;
		case 27:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] SoldierExpEnd = new string[1];
			SoldierExpEnd[0] = COtherGameTextXml.GetInstance.GetGameTextData(513);	//튜토리얼27_0
			MemData.SetMainText(SoldierExpEnd);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		case 28:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["MainTopLeftWin"] as CGUIMainLeft).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			break;
		case 29:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["QuestChaseWin"] as CUI_QuestChase).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			MemData.MemCloneTarget = true;
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.MemLayerChange = true;
			break;
		case 30:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.MemLayerChange = true;
			break;
		case 31:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] DungeonChaseEnd = new string[1];
			DungeonChaseEnd[0] = COtherGameTextXml.GetInstance.GetGameTextData(640);	//튜토리얼31_0
			MemData.SetMainText(DungeonChaseEnd);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		case 32:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			break;
		case 33:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] MercenaryText = new string[1];
			MercenaryText[0] = COtherGameTextXml.GetInstance.GetGameTextData(637);	//튜토리얼33_0
			MemData.SetMainText(MercenaryText);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		case 34:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["DungeonSoldierRentalPopUpWin"] as CUI_RentalSoldier).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			break;
		case 35:
			// Steps 35 and 36 build nothing and return true, leaving the previous MemData in
			// place. Only their NextDataLoadState checks do anything.
			break;

		case 36:
			break;
		case 37:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] BattleText1 = new string[2];
			BattleText1[0] = COtherGameTextXml.GetInstance.GetGameTextData(635);	//튜토리얼37_0
			BattleText1[1] = COtherGameTextXml.GetInstance.GetGameTextData(616);	//튜토리얼37_1
			MemData.SetMainText(BattleText1);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			// Sets the manager's battle flag before steps 38 to 44, whose NextDataLoadState checks
			// call MemManager.GetBattleAction.
			MemManager.MemBattleIng = true;
			break;
		case 38:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.BattleSkill);
			Team = new Vector3();
			Monster = new Vector3();
			// Step 38 fills two overlay pairs from BattleBackTransform, passing 2 for the first
			// and 3 for the second, and points at slot child 1 (Face). Step 40 uses 1 and 3 and
			// points at Skill0.
			BattleBackTransform(2,out Team,out Monster);
			
			MemData.SetBattleBack1(Team,Monster);
			BattleBackTransform(3,out Team,out Monster);
			MemData.SetBattleBack2(Team,Monster);
			MemData.SetFinger(GetBattleSlot(1),new Vector3(0,0,0));
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(1172));	//튜토리얼38_0
			break;
		case 39:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.BattleMonster);
			// Steps 39, 41 and 44 are monster steps that use this fixed overlay pair and share
			// text id 1140. Steps 43 and 46 reuse the same pair.
			MemData.SetBattleBack1(new Vector3(500,300,0),new Vector3(400,-220,0));														
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(1140));	//튜토리얼39_0
			break;
		case 40:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.BattleSkill);
			MemData.SetFinger(GetBattleSlot(2),new Vector3(0,0,0));
			Team = new Vector3();
			Monster = new Vector3();
			BattleBackTransform(1,out Team,out Monster);
			MemData.SetBattleBack1(Team,Monster);
			BattleBackTransform(3,out Team,out Monster);
			MemData.SetBattleBack2(Team,Monster);
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(754));	//튜토리얼40_0
			break;
		case 41:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.BattleMonster);
			MemData.SetBattleBack1(new Vector3(500,300,0),new Vector3(400,-220,0));
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(1140));	//튜토리얼41_0
			break;
		case 42:
			MemData = new CTutorialData(18);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] BattleText2 = new string[1];
			BattleText2[0] = COtherGameTextXml.GetInstance.GetGameTextData(647);	//튜토리얼42_0
			MemData.SetMainText(BattleText2);
			// Unlike the other text steps, step 42 passes a third argument, false, to SetFinger.
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0),false);
			break;
		case 43:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.BattleSpecial);
			// This step points at a fixed spot (-490, -180) instead of a button found at run time.
			MemData.SetFinger(new Vector3(-490,-180,0),new Vector3(0,0,0));
			MemData.SetBattleBack1(new Vector3(500,300,0),new Vector3(400,-220,0));
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(1238));	//튜토리얼43_0
			break;
		case 44:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.BattleMonster);
			MemData.SetBattleBack1(new Vector3(500,300,0),new Vector3(400,-220,0));
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(1140));	//튜토리얼44_0
			break;
		case 45:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] BattleText3 = new string[1];
			BattleText3[0] = COtherGameTextXml.GetInstance.GetGameTextData(642);	//튜토리얼45_0
			MemData.SetMainText(BattleText3);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		case 46:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["BattleBottomRightWin"] as CUIBattle).GetTutorial_Auto();
			if(tmp == null)
			{
				return false;
			}
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.BattleAuto);
			vec = MemManager.ParentVector(tmp);
			// For the auto button, the usual offset is negated (-10, -71) and the finger gets a z
			// rotation of 180.
			vec = new Vector3(vec.x-10,vec.y-71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,180));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.SetBattleBack1(new Vector3(500,300,0),new Vector3(400,-220,0));
			MemData.SetSubText(COtherGameTextXml.GetInstance.GetGameTextData(956));	//튜토리얼46_0
			break;
		case 47:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["ClearWin"] as CUI_DungeonClear).GetTutorialBtn(1);
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			// MemLayerAll is set on steps 4, 47, 48, 49 and 52.
			MemData.MemLayerAll = true;
			break;
		case 48:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] BattleText4 = new string[1];
			BattleText4[0] = COtherGameTextXml.GetInstance.GetGameTextData(649);	//튜토리얼48_0
			MemData.SetMainText(BattleText4);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			MemData.MemLayerAll = true;
			break;
		case 49:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["ClearWin"] as CUI_DungeonClear).GetTutorialBtn(2);
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.MemLayerAll = true;
			break;
		case 50:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"] as CNGUI_NpcTalk).GetTutorialBtn(1);
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.MemLayerChange = true;
			break;
		case 51:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["NpcTalkPopupWin"] as CUIQuestRwdPopup).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.MemLayerChange = true;
			break;
		case 52:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"] as CNGUI_NpcTalk).GetTutorialBtn(3);
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).MemWin.SetActive(false);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.MemLayerChange = true;
			MemData.MemLayerAll = true;
			break;
		case 53:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] ExploreStart = new string[1];
			ExploreStart[0] = COtherGameTextXml.GetInstance.GetGameTextData(514);	//튜토리얼53_0
			MemData.SetMainText(ExploreStart);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		case 54:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["MainTopRightWin"] as CGUIMainTopRight).GetNormalDungeon();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.MemCloneTarget = true;
			break;
		case 55:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.MemLayerChange = true;
			break;
		case 56:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter).GetTurtorialSweepBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			break;
		case 57:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["PopupWin"] as CGUIPopUp).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.MemCloneTarget = true;
			break;
		case 58:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] SweepStart = new string[1];
			SweepStart[0] = COtherGameTextXml.GetInstance.GetGameTextData(515);	//튜토리얼58_0
			MemData.SetMainText(SweepStart);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		case 59:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["DGSweepRewardWin"] as CUI_DGSweepReward).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.MemCloneTarget = true;
			break;
		case 60:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+75,vec.y,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,270));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			break;

		case 61:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+75,vec.y,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,270));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			break;

		case 62:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] ShopStart = new string[1];
			ShopStart[0] = COtherGameTextXml.GetInstance.GetGameTextData(531);	//튜토리얼59_0
			MemData.SetMainText(ShopStart);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		case 63:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"] as CUI_Controller_Right).GetTutorialBtn(2);
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.MemCloneTarget = true;
			break;
		case 64:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] ShopStart2 = new string[2];
			ShopStart2[0] = COtherGameTextXml.GetInstance.GetGameTextData(532);	//튜토리얼63_0
			ShopStart2[1] = COtherGameTextXml.GetInstance.GetGameTextData(533);	//튜토리얼63_1
			MemData.SetMainText(ShopStart2);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		case 65:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.MemCloneTarget = true;
			break;
		case 66:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["PopupWin"] as CGUIPopUp).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+10,vec.y+71,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,0));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			MemData.MemCloneTarget = true;
			break;
		case 67:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.None);
			break;
		case 68:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.None);
			break;
		case 69:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] ShopEnd = new string[2];
			ShopEnd[0] = COtherGameTextXml.GetInstance.GetGameTextData(534);	//튜토리얼67_0
			ShopEnd[1] = COtherGameTextXml.GetInstance.GetGameTextData(535);	//튜토리얼67_1
			MemData.SetMainText(ShopEnd);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		case 70:
			tmp = (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).GetTutorialBtn();
			if(tmp == null) return false;
			
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Finger);
			vec = MemManager.ParentVector(tmp);
			vec = new Vector3(vec.x+75,vec.y,vec.z);
			MemData.SetFinger(vec,new Vector3(0,0,270));
			MemData.SetTarget(tmp,tmp.transform.parent.gameObject);
			break;
		case 71:
			MemData = new CTutorialData(StartPoint);
			MemData.SetDataType(eTutorialDataType.Text);
			string[] TutorialEnd = new string[2];
			TutorialEnd[0] = COtherGameTextXml.GetInstance.GetGameTextData(638);	//튜토리얼69_0
			TutorialEnd[1] = COtherGameTextXml.GetInstance.GetGameTextData(648);	//튜토리얼69_1
			MemData.SetMainText(TutorialEnd);
			MemData.SetFinger(new Vector3(570,-230,0),new Vector3(0,0,0));
			break;
		}
		// Also reached for StartPoint 35, 36 and any value past 71, none of which rebuild MemData.
		return true;
	}


	/// <summary>
	/// Returns true for the current step while any of its conditions fails. A condition fails when
	/// a required window is unregistered, its MemWin is null, or its activeness is wrong. It also
	/// fails when IsCheckREQPacketBackUp still reports a named request, or when a manager battle
	/// check returns false. Steps without a case, and steps that pass all their checks, return
	/// false.
	/// </summary>
	public bool NextDataLoadState()
	{

		// Each window check tests ContainsKey, then MemWin for null, then activeInHierarchy, in
		// that order. Later tests therefore never touch a missing entry or a null MemWin.
		switch(StartPoint)
		{
		case 2:
		{
			GameObject tmp;
			// Step 2 needs NpcTalkWin2 to be registered and active in the hierarchy, with
			// GetMemObjectActive returning true.
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("NpcTalkWin2") == false)
			{
				return true;
			}
			tmp = ((CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"] as CNGUI_NpcTalk).MemWin);
			if(tmp == null) return true;
			if(tmp.activeInHierarchy == false) return true;

			if((CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"] as CNGUI_NpcTalk).GetMemObjectActive() == false )
			{
				return true;
			}
			}
			break;

		case 3:
			// Steps 3, 7, 30, 32, 34, 51, 55, 56, 57, 59, 65, 66 and 67 share this pattern. Each
			// returns true until its named window is registered with a non-null MemWin that is
			// active in the hierarchy.
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("NpcTalkPopupWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["NpcTalkPopupWin"] as CUIQuestRwdPopup).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["NpcTalkPopupWin"] as CUIQuestRwdPopup).MemWin.activeInHierarchy == false) return true;
			break;

		case 7:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("InventoryWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory).MemWin.activeInHierarchy == false) return true;
			break;
		case 9:
			// Step 9 returns true while the client still reports the equipment update request
			// through IsCheckREQPacketBackUp. No window is checked.
			if(AsyncSocketSampleApp.FrmClient.GetInstance.IsCheckREQPacketBackUp("X2G_IT_EQUIP_UPDATE_REQ") == true)
			{
				return true;
			}
			break;
	

		case 23:
		{
			// Step 23 first tests the gacha request, then requires the soldier upgrade popup to be
			// active.
			if(AsyncSocketSampleApp.FrmClient.GetInstance.IsCheckREQPacketBackUp("X2G_CARD_GACHA_TRY_REQ") == true)
			{
				return true;
			}

			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("SoldierEftPopUpWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["SoldierEftPopUpWin"] as CUI_SoldierUpGradePopUp).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["SoldierEftPopUpWin"] as CUI_SoldierUpGradePopUp).MemWin.activeInHierarchy == false) return true;
			break;
		}
		case 24:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("SoldierEftPopUpWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["SoldierEftPopUpWin"] as CUI_SoldierUpGradePopUp).MemWin == null) return true;
			// Step 24 reverses the activeness test: it returns true while the popup is still
			// active and false once it is not. Steps 23 and 24 together cover the popup opening
			// and then closing, and steps 67 and 68 do the same for Gacha_SoldierWin.
			if((CNGUIMngr.GetInstance.MemGUIList["SoldierEftPopUpWin"] as CUI_SoldierUpGradePopUp).MemWin.activeInHierarchy == true) return true;
			break;


		case 30:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("FieldFrontWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin).MemWin.activeInHierarchy == false) return true;
			break;
		case 32:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("DungeonEnterWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter).MemWin.activeInHierarchy == false) return true;
			break;
		case 34:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("DungeonSoldierRentalPopUpWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["DungeonSoldierRentalPopUpWin"] as CUI_RentalSoldier).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["DungeonSoldierRentalPopUpWin"] as CUI_RentalSoldier).MemWin.activeInHierarchy == false) return true;
			break;

		case 35:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("BattleBottomRightWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["BattleBottomRightWin"] as CUIBattle).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["BattleBottomRightWin"] as CUIBattle).MemWin.activeInHierarchy == false) return true;
			// Clears the latch once the battle window is up, so that step 36 calls
			// BattleAutoBackOn afresh. If step 36 ran without step 35 first, a latch left true
			// from an earlier pass would skip that call.
			MemAutoBackOn = false;
			break;
		case 36:
			// BattleAutoBackOn is called on each check until it first returns true, and the latch
			// stops any further calls at this step. Each false result makes this method return
			// true.
			if(MemAutoBackOn == false)
			{
				if(MemManager.BattleAutoBackOn() == true)
				{
					MemAutoBackOn = true;
				}
				else
				{
					return true;
				}
			}

			break;

		case 37:
			// Steps 37 to 44 each return true while MemManager.GetBattleAction() is false.
			if(MemManager.GetBattleAction() == false ) return true;
			break;
		case 38:
			if(MemManager.GetBattleAction() == false ) return true;
			break;
		case 39:
			if(MemManager.GetBattleAction() == false ) return true;
			break;
		case 40:
			if(MemManager.GetBattleAction() == false ) return true;
			break;
		case 41:
			if(MemManager.GetBattleAction() == false ) return true;
			break;
		case 42:
			if(MemManager.GetBattleAction() == false ) return true;
			break;
		case 43:
			if(MemManager.GetBattleAction() == false ) return true;
			break;
		case 44:
			if(MemManager.GetBattleAction() == false ) return true;
			break;

		case 47:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("ClearWin") == false) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["ClearWin"] as CUI_DungeonClear).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["ClearWin"] as CUI_DungeonClear).MemWin.activeInHierarchy == false) return true;
			// Step 47 also requires the clear window's GetBoxClickState to be true.
			if((CNGUIMngr.GetInstance.MemGUIList["ClearWin"] as CUI_DungeonClear).GetBoxClickState() == false ) return true;
			break;


		// Step 50 repeats step 2's checks on NpcTalkWin2, including GetMemObjectActive.
		case 50:
		{
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("NpcTalkWin2") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"] as CNGUI_NpcTalk).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"] as CNGUI_NpcTalk).MemWin.activeInHierarchy == false) return true;

			if((CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"] as CNGUI_NpcTalk).GetMemObjectActive() == false )
			{
				return true;
			}
			break;
			}

		
		case 51:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("NpcTalkPopupWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["NpcTalkPopupWin"] as CUIQuestRwdPopup).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["NpcTalkPopupWin"] as CUIQuestRwdPopup).MemWin.activeInHierarchy == false) return true;
			break;

		case 55:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("FieldFrontWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin).MemWin.activeInHierarchy == false) return true;
			break;
		case 56:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("DungeonEnterWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter).MemWin.activeInHierarchy == false) return true;
			break;

		case 57:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("PopupWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["PopupWin"] as CGUIPopUp).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["PopupWin"] as CGUIPopUp).MemWin.activeInHierarchy == false) return true;
			break;


		case 59:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("DGSweepRewardWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["DGSweepRewardWin"] as CUI_DGSweepReward).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["DGSweepRewardWin"] as CUI_DGSweepReward).MemWin.activeInHierarchy == false) return true;
			break;



		case 65:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("Shop_NormalWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemWin.activeInHierarchy == false) return true;
			break;
		case 66:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("PopupWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["PopupWin"] as CGUIPopUp).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["PopupWin"] as CGUIPopUp).MemWin.activeInHierarchy == false) return true;
			break;
		case 67:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("Gacha_SoldierWin") == false)
			{
				return true;
			}
			if((CNGUIMngr.GetInstance.MemGUIList["Gacha_SoldierWin"] as CUI_SoldierGaCha).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["Gacha_SoldierWin"] as CUI_SoldierGaCha).MemWin.activeInHierarchy == false) return true;
			break;
		case 68:
			if(((CNGUIMngr.GetInstance.MemGUIList)).ContainsKey("Gacha_SoldierWin") == false)
			{
				return true;
			}

			if((CNGUIMngr.GetInstance.MemGUIList["Gacha_SoldierWin"] as CUI_SoldierGaCha).MemWin == null) return true;
			if((CNGUIMngr.GetInstance.MemGUIList["Gacha_SoldierWin"] as CUI_SoldierGaCha).MemWin.activeInHierarchy == true) return true;
			break;
		
		// Any step without a case, including every pure text step, returns false at once.
		default:
			return false;
		}			
		
		// Reached only when a listed step passes all of its checks.
		return false;
	}

	/// <summary>
	/// Drops the built step data so GetNextData returns null. StartPoint, the start state and the
	/// jump flags are left as they are. The method always returns false.
	/// </summary>
	public bool Relese()
	{
		MemData = null;
		return false;
	}
}
}
