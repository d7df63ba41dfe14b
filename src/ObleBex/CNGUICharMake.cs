/*
 * Builds and drives a character-creation window with four playable classes. Init looks up the
 * window's NGUI children and wires their event handlers. SettingMake then places four preview
 * models on the selection list, records which class codes the player's slots already hold, and
 * shows the list. Clicking a class opens an info panel with its own model, voice line,
 * descriptions and skill icons, and sets MemState. Confirming opens the name popup, and
 * CharacterCreate later turns MemState, the slot number and the chosen nickname into a create
 * request. Each preview model can be spun by press-and-drag through one shared rotation routine.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using AsyncSocketSampleApp;

namespace ObleBex
{
	public class CNGUICharMake : INGUIWin
	{
		/// <summary>
		/// Selected class; values 1 to 4 match the character codes that OpenCharInfo loads (index +
		/// 1) and that CharacterCreate sends, while 0 (set by OpenCharViewer) means no class is
		/// selected.
		/// </summary>
		public enum eCharSelectState
		{
			WA	= 1,
			MA,
			AR,
			TH}

		;

		/// <summary>
		/// Multiplier applied to the horizontal pointer movement per frame when spinning a model;
		/// see CharModelRotState for a worked value.
		/// </summary>
		private const float ModelRotSpeed = 10f;

		/// <summary>
		/// Phase of a press-drag-release rotation gesture, passed by the press, drag and click
		/// handlers respectively.
		/// </summary>
		public enum eModelRotStart
		{
			OnePonit = 0,
			TwoPonit,
			EndPonit}

		;

		/// <summary>
		/// ChrPosObj is the lock image inside a selection button, used only to find that button
		/// through its grandparent; ChrObj is the preview model CreateChars places there.
		/// </summary>
		public struct ChrInfo
		{
			public GameObject ChrPosObj;
			public GameObject ChrObj;
		};

		/// <summary>
		/// Active and passive skill icon textures for one of the four skill columns on the info
		/// panel.
		/// </summary>
		public struct SkillInfo
		{
			public UITexture ActicveSkilltex;
			public UITexture PassiveSkilltex;
		};

		/// <summary>
		/// Set by OpenCharInfo and reset to 0 by OpenCharViewer; CharacterCreate reads it to pick
		/// the character code, so a create call made after returning to the list sets no code.
		/// </summary>
		public eCharSelectState MemState;

		/// <summary>
		/// Transform values for the list preview models; the info-panel model uses charRotation but
		/// keeps unit scale and zero offset under its dummy.
		/// </summary>
		private Vector3 charScale = new Vector3 (250f, 250f, 250f);
		private Vector3 charPosition = new Vector3 (0f, -530f, 300f);
		private Vector3 charRotation = new Vector3 (0f, 180f, 0f);

		//char Model RotStart 플래그 체크
		private eModelRotStart[] MemModelRotStart = new eModelRotStart[5];

		/// <summary>
		/// One start/current pair of pointer x positions is shared by all five rotation buttons, so
		/// only one drag gesture is tracked at a time.
		/// </summary>
		private float startposition_1;
		private float startposition_2;

		//정보과 캐릭터 플레이를 위한 캐릭터 캐싱
		private Dictionary <uint, CZoneObject > LoadCharInfo;

		private UITexture MemBackGruond;

		private GameObject MemChrListGroup;

		private GameObject MemChrInfoGroup;

		private GameObject MemCharInfoDummy;

		private GameObject MemInfoCharObj;

		public string MemRecommendNick 	= string.Empty;

		/// <summary>
		/// Indexed 0 to 3 in the same order as the Char0 to Char3 buttons and skill columns.
		/// </summary>
		private ChrInfo[] MemChrInfos	= new ChrInfo[4];
		private SkillInfo[] MemSkillInfos	= new SkillInfo[4];
		private bool[] MemCharCheck		= new bool[4];

		private UIButton CancleBtn;
		private UIButton EnterBtn;
		private UIButton[] MemRotateBtn 	= new UIButton[5];

		//Label Num
		private UIImagesIcon JobIcon;
		private GameObject MemGradationTitle;
		private UILabel MemDownText;
		private UILabel MemInfoText;
		private UILabel MemTitleText;
		private UILabel MemGraText;

		//Sound
		private Soundmanager MemSoundManager;
		private CGameSoundData sounddata;
		/// <summary>
		/// Per-class flag flipped on every OpenCharInfo call so the two voice lines of a class
		/// alternate.
		/// </summary>
		private bool[] soundcheck = new bool[4];

		private string jobname = string.Empty;
		/// <summary>
		/// Slots 0 to 3 hold active skills and 4 to 7 passive skills; the index equals the
		/// parameter the icon passes to SkillToolTip.
		/// </summary>
		private string[] MemSkillName = new string[8];
		private string[] MemSkillManual	= new string[8];		

		public CNGUICharMake () : base()
		{

		}

		public override bool BeforeLoading ()
		{
			return true;
		}

		/// <summary>
		/// Must run before SettingMake or any handler, since every UI reference used later is
		/// looked up here from the window hierarchy by fixed path.
		/// </summary>
		public override void Init ()
		{
			base.Init ();

			//사운드매니져 연결.
			MemSoundManager 	= GameObject.Find("SoundManager").GetComponent<Soundmanager>();

			// The background passes parameter 10 to SkillToolTip, which falls to its default case
			// and closes any open tooltip when the empty area is clicked.
			UITexture MemBackGruond		= MemWin.transform.FindChild ("GUI_CharMake/BG/GUI_BackGround").GetComponent<UITexture>();
			UIEventListener.Get(MemBackGruond.transform.gameObject).onClick	= SkillToolTip;
			UIEventListener.Get(MemBackGruond.transform.gameObject).parameter = 10;			
			// -- 인포 & 캐릭터 버튼 할당 -- //
			MemChrInfoGroup 							= MemWin.transform.FindChild ("GUI_CharMake/Char_Info").gameObject;
			MemChrListGroup 							= MemWin.transform.FindChild ("GUI_CharMake/Char_Sellect").gameObject;
			MemCharInfoDummy							= MemWin.transform.FindChild ("GUI_CharMake/Char_Info/InfoDummy").gameObject;
			CancleBtn 									= MemWin.transform.FindChild ("GUI_CharMake/Char_Info/Button_Group/Char_Cancle").GetComponent<UIButton> ();
			CancleBtn.transform.FindChild ("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData (1640);
			UIEventListener.Get (CancleBtn.gameObject).onClick			= CancleDelegate;
			EnterBtn 									= MemWin.transform.FindChild ("GUI_CharMake/Char_Info/Button_Group/Char_Enter").GetComponent<UIButton> ();
			EnterBtn.transform.FindChild ("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData (1401);
			UIEventListener.Get (EnterBtn.gameObject).onClick			= CharactetSelect;
				
			// -- Act & Ppa Skill Title Label -- //
			MemWin.transform.FindChild ("GUI_CharMake/Char_Info/Skill_1_Title/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData (1812);
			MemWin.transform.FindChild ("GUI_CharMake/Char_Info/Skill_2_Title/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData (1813);

			// -- Gradation Title UI 할당 -- //
            MemGradationTitle                            = MemWin.transform.FindChild("GUI_CharMake/Gradation_Title").gameObject;
            MemGraText = MemWin.transform.FindChild("GUI_CharMake/Gradation_Title/Label").GetComponent<UILabel>();

            JobIcon 										= MemWin.transform.FindChild ("GUI_CharMake/Char_Info/Job_Icon").GetComponent<UIImagesIcon>();

			// -- 캐릭터 로테이션 버튼 할당 -- //
			MemRotateBtn[0]		= MemWin.transform.FindChild ("GUI_CharMake/Char_Sellect/Char0").GetComponent<UIButton>();
			MemRotateBtn[0].transform.FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData (1802);
			MemRotateBtn[1]		= MemWin.transform.FindChild ("GUI_CharMake/Char_Sellect/Char1").GetComponent<UIButton>();
			MemRotateBtn[1].transform.FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData (1803);
			MemRotateBtn[2]		= MemWin.transform.FindChild ("GUI_CharMake/Char_Sellect/Char2").GetComponent<UIButton>();
			MemRotateBtn[2].transform.FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData (1804);
			MemRotateBtn[3]		= MemWin.transform.FindChild ("GUI_CharMake/Char_Sellect/Char3").GetComponent<UIButton>();
			MemRotateBtn[3].transform.FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData (1805);
			// Index 4 is the rotate area on the info panel; it turns the InfoDummy parent, and
			// with it whatever model OpenCharInfo attached.
			MemRotateBtn[4]		= MemWin.transform.FindChild ("GUI_CharMake/Char_Info/DummyRotate").GetComponent<UIButton>();

			//로테이션 버튼 질러넣기
			UIEventListener.Get (MemRotateBtn[0].gameObject).onPress	= MyCharModelRotDelegateOne;
			// Each button gets press, drag and click handlers so one gesture runs through the
			// three phases of CharModelRotState.
			UIEventListener.Get (MemRotateBtn[0].gameObject).onDrag		= MyCharModelRotDelegateTwo;
			UIEventListener.Get (MemRotateBtn[0].gameObject).onClick	= MyCharModelRotDelegateThree;

			UIEventListener.Get (MemRotateBtn[1].gameObject).onPress	= OneSoldierModelRotDelegateOne;
			UIEventListener.Get (MemRotateBtn[1].gameObject).onDrag		= OneSoldierModelRotDelegateTwo;
			UIEventListener.Get (MemRotateBtn[1].gameObject).onClick	= OneSoldierModelRotDelegateThree;

			UIEventListener.Get (MemRotateBtn[2].gameObject).onPress	= TwoSoldierModelRotDelegateOne;
			UIEventListener.Get (MemRotateBtn[2].gameObject).onDrag 	= TwoSoldierModelRotDelegateTwo;
			UIEventListener.Get (MemRotateBtn[2].gameObject).onClick	= TwoSoldierModelRotDelegateThree;

			UIEventListener.Get (MemRotateBtn[3].gameObject).onPress	= ThreeSoldierModelRotDelegateOne;
			UIEventListener.Get (MemRotateBtn[3].gameObject).onDrag 	= ThreeSoldierModelRotDelegateTwo;
			UIEventListener.Get (MemRotateBtn[3].gameObject).onClick	= ThreeSoldierModelRotDelegateThree;

			UIEventListener.Get (MemRotateBtn[4].gameObject).onPress	= InfoRotDelegateOne;
			UIEventListener.Get (MemRotateBtn[4].gameObject).onDrag 	= InfoRotDelegateTwo;
			UIEventListener.Get (MemRotateBtn[4].gameObject).onClick	= InfoRotDelegateThree;

						//캐릭터 버튼 할당
			for (int i=0; i<4; i++)
			{
				// -- Sellect Create Char Btn -- //
				UIButton charBtn			= MemWin.transform.FindChild ("GUI_CharMake/Char_Sellect/Char"+i).GetComponent<UIButton>();
				// The same Char0 to Char3 buttons also carry rotation handlers; this click opens
				// the info panel, and ChrSelectDelegate reads the index back from the object name.
				UIEventListener.Get (charBtn.gameObject).onClick			= ChrSelectDelegate;

				//사운드를 위한 체크
				soundcheck[i] = false;

				// Stored only so CreateChars can reach the CharN button two levels up from
				// Lock/Lock_Img.
				MemChrInfos[i].ChrPosObj	= MemWin.transform.FindChild ("GUI_CharMake/Char_Sellect/Char"+i+"/Lock/Lock_Img").gameObject;

				// -- 스킬를 위한 할당 -- //
				MemSkillInfos[i].ActicveSkilltex	= MemWin.transform.FindChild ("GUI_CharMake/Char_Info/Skill_Slot_1/Skill"+i+"/tex").GetComponent<UITexture>();
				MemSkillInfos[i].PassiveSkilltex	= MemWin.transform.FindChild ("GUI_CharMake/Char_Info/Skill_Slot_2/Skill"+i+"/tex").GetComponent<UITexture>();
			}

			//텍스트 박스
			MemDownText		= MemWin.transform.FindChild ("GUI_CharMake/Char_Info/Text_Gruop/Bubble_Text/Down_Text").GetComponent<UILabel>();
			MemInfoText		= MemWin.transform.FindChild ("GUI_CharMake/Char_Info/Text_Gruop/Info_Text").GetComponent<UILabel>();
			MemTitleText	= MemWin.transform.FindChild ("GUI_CharMake/Char_Info/Text_Gruop/Title_Text").GetComponent<UILabel>();
			
			// Registers the small loading window class with the UI manager under its prefab name.
			CNGUIMngr.GetInstance.SetUIClass ("GUI_SmallLoadWin", new CNGUIPrefab ());
		}

		/// <summary>
		/// Spins obj_ around its up axis from pointer x movement. The phase comes from state_:
		/// OnePonit records the start x and closes any tooltip, TwoPonit rotates by (start -
		/// current) * ModelRotSpeed * deltaTime and makes current the new start, EndPonit does no
		/// rotation. Example: start 400, current 380, deltaTime 0.016 gives 20 * 10 * 0.016 = 3.2
		/// degrees. A null obj_ returns before anything is read.
		/// </summary>
		private void CharModelRotState(eModelRotStart state_, eModelRotStart modelstate_, GameObject obj_, byte number_)
		{
			if (null == obj_)
				return;

			// modelstate_ is a by-value parameter, so this switch and the later assignments to it
			// change only the local copy; the rotation itself depends solely on state_.
			switch (number_)
			{
			case 0:
				modelstate_	= MemModelRotStart[0];
				break;
			case 1:
				modelstate_	= MemModelRotStart[1];
				break;
			case 2:
				modelstate_	= MemModelRotStart[2];
				break;
			case 3:
				modelstate_	= MemModelRotStart[3];
				break;
			}
			
			
			switch( state_ )
			{
			case eModelRotStart.OnePonit:
			{
				modelstate_ = eModelRotStart.TwoPonit;
				
				// With two or more touches the first touch's x is used; otherwise the mouse x is
				// used only while the left button is held, and with neither the start value stays
				// as it was.
				if (1 < Input.touchCount)
				{
					startposition_1 = Input.touches[0].position.x;
				}
				else if( true == Input.GetMouseButton(0) )
				{
					startposition_1 = Input.mousePosition.x;	
				}
				
				//툴팁이 켜져있을경우 꺼줍니다.
				if( true == CToolTipManager.GetInstance.MemTooltipOn )
					CToolTipManager.GetInstance.Close();
			}
				break;
			// Both branches apply the same formula; moving the pointer left (current smaller than
			// start) gives a positive angle.
			case eModelRotStart.TwoPonit:
			{
				if( 1 < Input.touchCount )
				{
					startposition_2 = Input.touches[0].position.x;
					// Rotate with an axis and no space argument turns in the object's local space.
					obj_.transform.Rotate(Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);
					startposition_1 = startposition_2;
				}
				else if( true == Input.GetMouseButton(0) )
				{
					startposition_2 = Input.mousePosition.x;
					obj_.transform.Rotate(Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);
					startposition_1 = startposition_2;
				}
			}
				break;
			// A click ends the gesture; nothing is reset here, and the next press records a fresh
			// start x.
			case eModelRotStart.EndPonit:
			{
				modelstate_ = eModelRotStart.OnePonit;
			}
				break;
			}
		}

		/// <summary>
		/// The press handler ignores the pressed/released flag, so releasing also re-records the
		/// start x.
		/// </summary>
		private void MyCharModelRotDelegateOne(GameObject ptr_, bool obj_)
		{	
			CharModelRotState(eModelRotStart.OnePonit, MemModelRotStart[0], MemChrInfos[0].ChrObj, 0);
		}
		private void MyCharModelRotDelegateTwo(GameObject ptr_, Vector2 delta)
		{
			CharModelRotState(eModelRotStart.TwoPonit, MemModelRotStart[0], MemChrInfos[0].ChrObj, 0);
		}
		private void MyCharModelRotDelegateThree(GameObject ptr_, object obj_)
		{
			CharModelRotState(eModelRotStart.EndPonit, MemModelRotStart[0], MemChrInfos[0].ChrObj, 0);
		}
		
		private void OneSoldierModelRotDelegateOne(GameObject ptr_, bool obj_)
		{	
			CharModelRotState(eModelRotStart.OnePonit, MemModelRotStart[1], MemChrInfos[1].ChrObj, 1);
		}
		private void OneSoldierModelRotDelegateTwo(GameObject ptr_, Vector2 obj_)
		{
			CharModelRotState(eModelRotStart.TwoPonit, MemModelRotStart[1], MemChrInfos[1].ChrObj, 1);
		}
		private void OneSoldierModelRotDelegateThree(GameObject ptr_, object obj_)
		{
			CharModelRotState(eModelRotStart.EndPonit, MemModelRotStart[1], MemChrInfos[1].ChrObj, 1);
		}
		
		private void TwoSoldierModelRotDelegateOne(GameObject ptr_, bool obj_)
		{	
			CharModelRotState(eModelRotStart.OnePonit, MemModelRotStart[2], MemChrInfos[2].ChrObj, 1);
		}
		private void TwoSoldierModelRotDelegateTwo(GameObject ptr_, Vector2 obj_)
		{
			CharModelRotState(eModelRotStart.TwoPonit, MemModelRotStart[2], MemChrInfos[2].ChrObj, 1);
		}
		private void TwoSoldierModelRotDelegateThree(GameObject ptr_, object obj_)
		{
			CharModelRotState(eModelRotStart.EndPonit, MemModelRotStart[2], MemChrInfos[2].ChrObj, 1);
		}
		
		private void ThreeSoldierModelRotDelegateOne(GameObject ptr_, bool obj_)
		{	
			CharModelRotState(eModelRotStart.OnePonit, MemModelRotStart[3], MemChrInfos[3].ChrObj, 1);
		}
		private void ThreeSoldierModelRotDelegateTwo(GameObject ptr_, Vector2 obj_)
		{
			CharModelRotState(eModelRotStart.TwoPonit, MemModelRotStart[3], MemChrInfos[3].ChrObj, 1);
		}
		private void ThreeSoldierModelRotDelegateThree(GameObject ptr_, object obj_)
		{
			CharModelRotState(eModelRotStart.EndPonit, MemModelRotStart[3], MemChrInfos[3].ChrObj, 1);
		}

		private void InfoRotDelegateOne(GameObject ptr_, bool obj_)
		{	
			CharModelRotState(eModelRotStart.OnePonit, MemModelRotStart[4], MemCharInfoDummy, 4);
		}
		private void InfoRotDelegateTwo(GameObject ptr_, Vector2 delta)
		{
			CharModelRotState(eModelRotStart.TwoPonit, MemModelRotStart[4], MemCharInfoDummy, 4);
		}
		private void InfoRotDelegateThree(GameObject ptr_, object obj_)
		{
			CharModelRotState(eModelRotStart.EndPonit, MemModelRotStart[4], MemCharInfoDummy, 4);
		}

		/// <summary>
		/// Order matters: preview models are created first, slot codes are recorded next, and the
		/// list view is shown last.
		/// </summary>
		public void SettingMake()
		{
			//캐릭터 생성
			CreateChars ();

			//셋팅
			OpenSetting ();

			//로드 뷰어 오픈
			OpenCharViewer ();
		}

		/// <summary>
		/// True while the info panel is active in the hierarchy, meaning a class is being viewed
		/// rather than the list.
		/// </summary>
		public bool CheckCharInfo ()
		{
			if (MemChrInfoGroup.activeInHierarchy == true)
				return true;
			else
				return false;
		}

		//@캐릭터 정보창 입니다.
		public void OpenCharInfo(int chrIdx_)
		{
			// The info panel and the class list are shown one at a time; OpenCharViewer reverses
			// these two calls.
			MemChrInfoGroup.SetActive (true);
			MemChrListGroup.SetActive (false);

			// -- Gradation 타이틀 텍스트를 세팅 합니다. -- //
			MemGradationTitle.SetActive (true);
			MemGraText.text = COtherGameTextXml.GetInstance.GetGameTextData (1133);

			//캐릭터 생성
			MemInfoCharObj = CLoadCharacterManager.GetInstace.GetUserCharacter (chrIdx_ + 1, string.Empty, string.Empty, eWorldType.LIST);

			// -- 생성된 캐릭터의 애니메이션 컴포넌트가 없거나 캐릭터가 없다면 캐릭터 선택창으로 리턴합니다. -- //
			if ( MemInfoCharObj == null || MemInfoCharObj.GetComponent<AnimationSupport>() == null ||  MemInfoCharObj.GetComponent<AnimationSupport>().animation == null)
			{
				// If the model or its animation cannot be obtained, the panel falls back to the
				// list, which also resets MemState so nothing can be created for that class.
				OpenCharViewer();
				return;
			}

			// The loop wrap mode is set before SetWaitTwoPlay starts the idle playback.
			MemInfoCharObj.GetComponent<AnimationSupport>().animation.wrapMode = WrapMode.Loop;
			MemInfoCharObj.GetComponent<AnimationSupport>().SetWaitTwoPlay();
			// Attached to InfoDummy at its origin with unit scale, so rotating the dummy through
			// button 4 spins the model.
			MemInfoCharObj.transform.parent			= MemCharInfoDummy.transform;
			MemInfoCharObj.transform.localPosition	= Vector3.zero;
			MemInfoCharObj.transform.Rotate(charRotation);
			MemInfoCharObj.transform.localScale		= Vector3.one;

			jobname = string.Empty;
			// chrIdx_ 0 to 3 maps to data id 1 to 4; the same id is used for the model above and
			// for both skill lists.
			CCharacterData chrdata 				= COtherXMLParser.GetInstance.GetCharacterData(chrIdx_+1);
			
			// An index outside 0 to 3 leaves jobname empty, MemState unchanged and sounddata
			// holding whatever the previous call loaded.
			switch( chrIdx_ )
			{
			case 0:
				jobname	= COtherGameTextXml.GetInstance.GetGameTextData (1666);
				MemState = eCharSelectState.WA;
				// Example: the first view of index 0 plays sound 2001, the second 2002, the third
				// 2001 again, because the flag flips after every selection.
				if( soundcheck[0] == false )
				{
					sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2001);
				}
				else
				{
					sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2002);
				}
				soundcheck[0] = !soundcheck[0];
				break;
			case 1:
				jobname	= COtherGameTextXml.GetInstance.GetGameTextData (1683);
				MemState = eCharSelectState.MA;
				if( soundcheck[1] == false )
				{
					sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2007);
				}
				else
				{
					sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2008);
				}
				soundcheck[1] = !soundcheck[1]; 
				break;
			case 2:
				jobname	= COtherGameTextXml.GetInstance.GetGameTextData (1668);
				MemState = eCharSelectState.AR;
				if( soundcheck[2] == false )
				{
					sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2003);
				}
				else
				{
					sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2004);
				}
				soundcheck[2] = !soundcheck[2]; 
				break;
			case 3:
				jobname	= COtherGameTextXml.GetInstance.GetGameTextData (1688);
				MemState = eCharSelectState.TH;
				if( soundcheck[3] == false )
				{
					sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2005);
				}
				else
				{
					sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2006);
				}
				soundcheck[3] = !soundcheck[3]; 
				break;
			}

            //@ 선택 하기전 대사 사운드 재생
			if(sounddata != null)
				MemSoundManager.OneShotPlay(sounddata.MemUseSoundName);
			
			// Title, speech bubble and description come from the class data loaded above.
			MemTitleText.text	= jobname;
			MemDownText.text	= chrdata.MemJobTalk;
			MemInfoText.text	= chrdata.MemJobExplain;

			// The icon number is the 0-based class index, not the data id.
			JobIcon.sellectIconNum	= chrIdx_;

			SetActiveSkill(chrIdx_);
			SetPassiveSkill(chrIdx_);
		}

		/// <summary>
		/// Fills skill slots 0 to 3 from the first four entries of the class's skill list, using
		/// the description at level 1, and gives each icon parameter i so the tooltip reads the
		/// matching name and text.
		/// </summary>
		private void SetActiveSkill(int chrIdx_)
		{
			CCharacterData chrdata = COtherXMLParser.GetInstance.GetCharacterData (chrIdx_+1);
			
			for( int i=0; i<4; i++)
			{
				// Assumes the class data has at least four skill ids; the lookup result is used
				// without a null check.
				CSkillData skilldata = COtherXMLParser.GetInstance.GetSkillData(chrdata.MemSkillList[i]);
				
				MemSkillManual[i] = skilldata.GetSkillAccount(1);
				MemSkillName[i] = skilldata.MemSkillName;
				
				MemSkillInfos[i].ActicveSkilltex.sellectTextureNum	= skilldata.MemImageNum;
				
				//이벤트 설정
				UIEventListener.Get(MemSkillInfos[i].ActicveSkilltex.transform.gameObject).onClick	= SkillToolTip;
				UIEventListener.Get(MemSkillInfos[i].ActicveSkilltex.transform.gameObject).parameter = i;
			}
		}

		/// <summary>
		/// Same layout as SetActiveSkill but for passives, stored at i + 4 so tooltip parameters 4
		/// to 7 never overlap the active ones.
		/// </summary>
		private void SetPassiveSkill(int chrIdx_)
		{
			CCharacterData chrdata = COtherXMLParser.GetInstance.GetCharacterData (chrIdx_+1);
			
			for( int i=0; i<4; i++)
			{
				CPassiveSkill passivedata = COtherXMLParser.GetInstance.GetPassiveSkill (chrdata.MemPassiveList[i]);
				MemSkillManual[i+4] = passivedata.MemPassiveText;
				MemSkillName[i+4] = passivedata.MemName;
				
				MemSkillInfos[i].PassiveSkilltex.sellectTextureNum	= passivedata.MemImageNum;
				
				//이벤트 설정
				UIEventListener.Get(MemSkillInfos[i].PassiveSkilltex.transform.gameObject).onClick	= SkillToolTip;
				// Handlers are reassigned on every open; UIEventListener.Get returns the same
				// listener, so handlers are replaced rather than stacked.
				UIEventListener.Get(MemSkillInfos[i].PassiveSkilltex.transform.gameObject).parameter = i+4;
				MemSkillInfos[i].PassiveSkilltex.sellectTextureNum	= passivedata.MemImageNum;
			}
		}

		//@캐릭터 선택창 델레게이트
		private void ChrSelectDelegate(GameObject obj_, object data_)
		{
			//@ 버튼이 가지고 있는 심볼로 4개파트중 어떤 버튼을 선택했는지 확인합니다.
			string[] names = obj_.name.Split(new char[]{'r'});
			
			// Button names are Char0 to Char3, so splitting on 'r' gives for example "Char2" ->
			// ["Cha", "2"] and index 2; a name with another 'r' or no digit would break this
			// parse.
			int btnnum = int.Parse (names[1]);

			OpenCharInfo (btnnum);
		}

		//@ 캐릭터 선택창 열기
		private void CancleDelegate(GameObject obj_, object data_)
		{
			OpenCharViewer ();
		}

		//@ Open함수와 비슷한 성격 (단순 State State, Board 초기화용)
		public void OpenCharViewer()
		{
			// -- Gradation 타이틀 텍스트를 세팅 합니다. -- //
			MemGraText.text = COtherGameTextXml.GetInstance.GetGameTextData (1043);

			//팅기질 못 하게 함수 초기화!
			MemState = (eCharSelectState)0;
			// Closing the tooltip here keeps it from staying over the list after leaving the info
			// panel.
			CToolTipManager.GetInstance.Close ();
			
			MemChrInfoGroup.SetActive (false);
			MemChrListGroup.SetActive (true);
			
			//캐릭터 못골랐을시 GradationBar On
			MemGradationTitle.SetActive (true);
			// Only the info-panel model is destroyed; the four list previews from CreateChars stay
			// in place.
			if (null != MemInfoCharObj)
				UnityEngine.Object.Destroy (MemInfoCharObj);
		}

		//@ 스킬 툴팁
		private int MemtempIdx			= -1;					//스킬 중복 방지 플래그

		//@스킬팁 포지션
		private Vector3 tooltipPosition = Vector3.zero;
        /// <summary>
        /// Together with MemtempIdx this makes a second click on the same icon close its tooltip
        /// instead of reopening it.
        /// </summary>
        private bool MemclickCheck = false;

		/// <summary>
		/// Opens or closes a skill tooltip from the icon's parameter. Clicking a new index opens
		/// it; clicking the same index again closes it and resets the index to -1, so a third click
		/// opens it again.
		/// </summary>
		private void SkillToolTip(GameObject obj_, object data_)
		{
			int number 	= (int)data_;

            // MemtempIdx is updated before the switch, so any parameter, including the
            // background's 10, becomes the one compared on the next click.
            if (MemtempIdx == number)
            {
                MemclickCheck = true;
            }
            else
            {
                MemtempIdx = number;
            }
				
			switch (number)
			{
			case 0:
			case 1:
			case 2:
			case 3:
			{
				// Active tooltips sit 160 below the icon and shift 100 per column; for example
				// index 2 on an icon at local x 50 gives 50 - 100 + 200 = 150.
				tooltipPosition = new Vector3 (obj_.transform.localPosition.x - 100f + (number * 100), 
				                               obj_.transform.localPosition.y - 160f, 
				                               obj_.transform.localPosition.z);

                    // The repeat-click branch closes and clears both flags, so the next click on
                    // any icon counts as new.
                    if (MemclickCheck == true)
                    {
                        CToolTipManager.GetInstance.Close();
                        MemtempIdx = -1;
                        MemclickCheck = false;
                    }
                    else
                    {
                        CToolTipManager.GetInstance.OpenAutoClose(tooltipPosition, MemSkillName[number], MemSkillManual[number]);
                    }
			}
				break;
				
			case 4:
			case 5:
			case 6:
			case 7:
			{

                    // Passive tooltips use the column as number - 4 and sit 310 below the icon,
                    // further down than the active row.
                    tooltipPosition = new Vector3(obj_.transform.localPosition.x - 100f + ((number - 4) * 100),
                                       obj_.transform.localPosition.y - 310f,
                                       obj_.transform.localPosition.z);

                    if (MemclickCheck == true)
                    {
                        CToolTipManager.GetInstance.Close();
                        MemtempIdx = -1;
                        MemclickCheck = false;
                    }
                    else
                    {
                        CToolTipManager.GetInstance.OpenAutoClose(tooltipPosition, MemSkillName[number], MemSkillManual[number]);
                    }

				}
				break;
				
			// Any other parameter, such as the background's 10, only closes the tooltip.
			default:
				CToolTipManager.GetInstance.Close();
				break;
			}

		}

		public override void Destroy ()
		{
			base.Destroy ();
		}

		public override void Open ()
		{
			base.Open ();
		}

		/// <summary>
		/// Marks MemCharCheck[code - 1] true for each of the four player slots holding code 1 to 4;
		/// other codes are ignored, and entries already true are never cleared.
		/// </summary>
		private void ConvertJobCode()
		{
			int temp = 0;
			for (int i=0; i<4; ++i)
			{
				// Reads exactly four slots, so MemCharSlot must have at least four entries.
				temp = CPlayerManager.GetInstance.MemCharSlot [i];
				switch (temp)
				{
				case 1:
					MemCharCheck [0] = true;
					break;
				case 2:
					MemCharCheck [1] = true;
					break;
				case 3:
					MemCharCheck [2] = true;
					break;
				case 4:
					MemCharCheck [3] = true;
					break;
				}
			}
		}

		/// <summary>
		/// Only records which class codes exist in the player's slots; it does not change the
		/// visible UI.
		/// </summary>
		public void OpenSetting()
		{
			//@ Job 코드 Int를 HCCharCreateType Enum값에 맞게 변환
			ConvertJobCode ();
		}

		/// <summary>
		/// Loaded character assets are deleted before the base window closes.
		/// </summary>
		public override void Close ()
		{
			//@동적할당된 캐릭터를 제거합니다.
			CLoaderCharacter.GetInstance.CharacterAssetDelete();

			base.Close ();
		}

		public override void Update ()
		{

		}

		//@캐릭터 생성
		public void CreateChars()
		{
			// Creates one preview model per class code 1 to 4, without the null check OpenCharInfo
			// performs, so a failed load throws here.
			for (int i=0; i<4; ++i)
			{
				MemChrInfos[i].ChrObj = CLoadCharacterManager.GetInstace.GetUserCharacter (i+1, string.Empty, string.Empty, eWorldType.LIST);
				MemChrInfos[i].ChrObj.GetComponent<AnimationSupport>().animation.wrapMode = WrapMode.Loop;
				MemChrInfos[i].ChrObj.GetComponent<AnimationSupport>().SetWaitTwoPlay();
				// Parented to the CharN button (grandparent of Lock_Img), so each model moves with
				// its button and is spun by that button's rotation handlers.
				MemChrInfos[i].ChrObj.transform.parent			= MemChrInfos[i].ChrPosObj.transform.parent.parent.transform;
				// The large scale and offset are needed because the model lives in the button's UI
				// coordinate space rather than under a unit-scale dummy.
				MemChrInfos[i].ChrObj.transform.localPosition	= charPosition;
				MemChrInfos[i].ChrObj.transform.Rotate(charRotation);
				MemChrInfos[i].ChrObj.transform.localScale		= charScale;
			}
		}

		//@캐릭터 선택 버튼 눌렸을 때 입력창 On!
		public void CharactetSelect(GameObject obj, object data_)
		{
			// Any open skill tooltip is closed before the name popup appears.
			CToolTipManager.GetInstance.Close ();
			
			INGUIWin tempNGUI = CNGUIMngr.GetInstance.MemGUIList ["GUI_InputNamePopupWin"];
			// The popup is moved to z -1150 before opening, placing it in front of this window's
			// elements.
			tempNGUI.MemWin.transform.localPosition	= new Vector3 (0f, 0f, -1150);

            // When the current job name equals text 1607 the popup receives text 1754 instead;
            // otherwise it gets the name chosen in OpenCharInfo.
            if (jobname == COtherGameTextXml.GetInstance.GetGameTextData(1607))
                (tempNGUI as CNGUIInputName).JobName = COtherGameTextXml.GetInstance.GetGameTextData(1754);
            else
                (tempNGUI as CNGUIInputName).JobName = jobname;

            // Creation itself is not sent here; CharacterCreate reads the nickname from this popup
            // afterwards.
            tempNGUI.Open();
		}

		/// <summary>
		/// Builds the create request from the current slot, the nickname typed in the name popup
		/// and the code for MemState, and sends it along with the recommend value.
		/// </summary>
		public void CharacterCreate( string recommend )
		{
			//@값으로 비교하기에 캐릭터 크리에이트에서 값을 추가해도 향후 인식문제 발생 없음(방어코드)
			//@실수 유발 제거
			_stCreateCharInfo data;
			data = new _stCreateCharInfo ();
            // Convert.ToByte throws rather than wrapping when the slot number is out of byte
            // range.
            data.slot_ = Convert.ToByte(CFrameCharMake.slotnum);

			INGUIWin tempNGUI = CNGUIMngr.GetInstance.MemGUIList["GUI_InputNamePopupWin"];
            // The popup must already be registered and typed as CNGUIInputName, or the cast yields
            // null and reading MemMyNick throws.
            data.nickname_ = (CNGUIMngr.GetInstance.MemGUIList["GUI_InputNamePopupWin"] as CNGUIInputName).MemMyNick;
			
			// Codes 1 to 4 mirror the enum values; when MemState is 0 no case matches and
			// charcode_ is left unassigned.
			switch (MemState) 
			{
			case eCharSelectState.WA :
				data.charcode_ = 1;
				break;

			case eCharSelectState.MA :
				data.charcode_ = 2;
				break;

			case eCharSelectState.AR :
				data.charcode_ = 3;
				break;

			case eCharSelectState.TH :
				data.charcode_ = 4;
				break;
			}
			// The request is handed to the network client; this window does not wait for or handle
			// the reply.
			FrmClient.GetInstance.OnCreateChar (data, recommend);
		}

		/// <summary>
		/// Same request as the overload above, sent without a recommend value.
		/// </summary>
		public void CharacterCreate()
		{
			//@값으로 비교하기에 캐릭터 크리에이트에서 값을 추가해도 향후 인식문제 발생 없음(방어코드)
			//@실수 유발 제거
			_stCreateCharInfo data;
			data = new _stCreateCharInfo ();
            data.slot_ = Convert.ToByte(CFrameCharMake.slotnum);
			
			INGUIWin tempNGUI = CNGUIMngr.GetInstance.MemGUIList["GUI_InputNamePopupWin"];
            data.nickname_ = (CNGUIMngr.GetInstance.MemGUIList["GUI_InputNamePopupWin"] as CNGUIInputName).MemMyNick;
			
			switch (MemState) 
			{
			case eCharSelectState.WA :
				data.charcode_ = 1;
				break;
				
			case eCharSelectState.MA :
				data.charcode_ = 2;
				break;
				
			case eCharSelectState.AR :
				data.charcode_ = 3;
				break;
				
			case eCharSelectState.TH :
				data.charcode_ = 4;
				break;
			}
			// The only difference from the other overload is that no recommend string is passed to
			// the client.
			FrmClient.GetInstance.OnCreateChar (data);
		}
	}
}
