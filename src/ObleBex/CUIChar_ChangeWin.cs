namespace ObleBex
{
	using System;
	using AsyncSocketSampleApp;

	using UnityEngine;

	/**
	* @file		CUIChar_ChangeWin.cs
	* @brief		캐릭터 변경 윈도우에 필요한 관리자
	* @remark	캐릭터 변경 윈도우에 필요한 관리자이다.
	*/
	public class CUIChar_ChangeWin : INGUIWin
	{
		/// <summary>
		/// Chooses which action is shown in the info view: Already for the current class, Enter for
		/// an owned class and Buy for a locked one.
		/// </summary>
		public enum ButtonState
		{
			None		= 0,
			Already		= 1,
			Buy			= 2,
			Enter		= 3,
		}
		
		/// 캐릭터 정보
		public struct ChrInfo
		{
			/// 잠금 이미지
			public UnityEngine.GameObject Lock;
			/// 선택 이미지
			public UnityEngine.GameObject Check;
			/// 캐릭터 위치 이미지
			public UnityEngine.GameObject ChrPosObj;
			/// 캐릭터 객체
			public UnityEngine.GameObject ChrObj;
		}
		
		/// 스킬 정보 
		public struct SkillInfo
		{
			/// 액티브 스킬 텍스쳐
			public UITexture ActicveSkilltex;
			/// 패시브 스킬 텍스쳐
			public UITexture PassiveSkilltex;
		}
		
		/// <summary>
		/// The three phases of a rotation gesture: press, drag and release.
		/// </summary>
		public enum eModelRotStart
		{
			OnePonit,
			TwoPonit,
			EndPonit,
		}
		
		/// 버튼 상태
		private ButtonState 	MemBtnState;
		/// 캐릭터 목록 출력 오브젝트
		private GameObject 		MemChrListGroup;
		/// 캐릭터 정보 출력 오브젝트
		private GameObject 		MemChrInfoGroup;
		/// 캐릭터 정보 3D 캐릭터 넣기 오브젝트
		private GameObject 		MemCharInfoDummy;
		/// 캐릭터 정보 3D 캐릭터 오브젝트
		private GameObject 		MemInfoCharObj;
		/// 이미 선택한 캐릭터 이미지
		private GameObject 		Already;
		/// 구입 버튼
		private UIButton 		BuyBtn;
		/// 취소 버튼
		private UIButton 		CancleBtn;
		/// 이동 버튼
		private UIButton 		EnterBtn;
		/// 캐릭터 회전 버튼
		private UIButton[]		MemRotateBtn = new UIButton[5];
		/// 캐릭터 회전 전 상태
		private eModelRotStart[] MemModelRotStart = new eModelRotStart[5];
		/// 대상 캐릭터 정보
		private ChrInfo[]		MemChrInfos = new ChrInfo[4];
		/// 스킬 정보
		private SkillInfo[]		MemSkillInfos = new SkillInfo[4];
		/// 캐릭터 위치 정보
		private Vector3 		charScale = new Vector3(250f, 250f, 250f);
		private Vector3	 		charPosition = new Vector3(0f, -530f, 300f);
		private Vector3 		charRotation = new Vector3(0f, 180f, 0f);
		/// 캐릭터 캐릭터 선택했는지 아닌지
		private bool[]	 		MemCharCheck = new bool[4];
		/// 캐릭터 선택 유무
		private bool[]			soundcheck = new bool[4];
		/// 장비체크
		private bool[]			Equip = new bool[2];
		/// 장비 이름
		private string[]		MemEquipName = new string[2];
		/// 스킬 이름
		private string[]		MemSkillName = new string[8];
		/// 스킬 설명
		private string[]		MemSkillManual = new string[8];
		private Vector3			tooltipPosition = Vector3.zero;
		/// 스킬 적용 아이디
		public int				MemtempIdx = -1;
		/// 캐릭터 모델 회전 속도
		private const float 	ModelRotSpeed = 10.0f;
		/// 대상 캐릭터의 직업 코드
		private int				myJobCode;
		/// 대상 캐릭터의 이름 아이콘
		private UIImagesIcon 	JobIcon;
		/// 대사 텍스트
		private UILabel 		MemDownText;
		/// 캐릭터 설명 텍스트
		private UILabel 		MemInfoText;
		/// 타이틀 텍스트
		private UILabel 		MemTitleText;
		/// MainBG
		private UISprite 		MemResolution;
		/// 사운드 매니저
		private Soundmanager 	MemSoundManager;
		/// 대사 사운드 정보
		private CGameSoundData 	sounddata;
		/// 클릭했는지 아닌지
		public bool				MemclickCheck;
		/// 캐릭터 회전값 정보
		private float			startposition_1;
		/// <summary>
		/// Both values are horizontal screen positions in pixels. They are shared by all five
		/// rotatable models, so only one rotation gesture can be tracked at a time.
		/// </summary>
		private float			startposition_2;

		/**
		 * @brief		로딩 전 처리
		 * @remark	항상 true를 반환합니다.
		 * @param	없음
		 * @return	bool : true
		 */
		public override bool BeforeLoading()
		{
			return true;
		}

		/**
		 * @brief 초기화 함수
		 * @remark 초기화를 실행한다.
		 * @param 없음
		 * @return 없음
		 * @date 2012-jul-23
		 */
		public override void Init()
		{
			UITexture 	TempBG	;
			base.Init();
			TempBG = MemWin.transform.FindChild("Char_Change/BG/GUI_BackGround").GetComponent<UITexture>();
			MemResolution = MemWin.transform.FindChild("Char_Change/BG/BGTop").GetComponent<UISprite>();
			UIEventListener.Get(TempBG.transform.gameObject).onClick = SkillToolTip;
			// The background passes 10, which falls to SkillToolTip's default case, so clicking
			// the background closes any tooltip.
			UIEventListener.Get(TempBG.transform.gameObject).parameter = 10;
			
			MemChrInfoGroup = MemWin.transform.FindChild("Char_Change/Char_Info").gameObject;
			MemChrListGroup = MemWin.transform.FindChild("Char_Change/Char_Sellect").gameObject;	
			MemRotateBtn[0] = MemWin.transform.FindChild("Char_Change/Char_Sellect/Char0").GetComponent<UIButton>();
			MemRotateBtn[0].transform.FindChild("Char0_Text").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1802);
			MemRotateBtn[1] = MemWin.transform.FindChild("Char_Change/Char_Sellect/Char1").GetComponent<UIButton>();
			MemRotateBtn[1].transform.FindChild("Char1_Text").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1803);
			MemRotateBtn[2] = MemWin.transform.FindChild("Char_Change/Char_Sellect/Char2").GetComponent<UIButton>();
			MemRotateBtn[2].transform.FindChild("Char2_Text").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1804);
			MemRotateBtn[3] = MemWin.transform.FindChild("Char_Change/Char_Sellect/Char3").GetComponent<UIButton>();
			MemRotateBtn[3].transform.FindChild("Char3_Text").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1805);
			Already = MemWin.transform.FindChild("Char_Change/Char_Info/Button_Group/Already").gameObject;
			Already.transform.FindChild("Already_Text").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1877);
			MemCharInfoDummy = MemWin.transform.FindChild("Char_Change/Char_Info/InfoDummy").gameObject;
			
			// Index 4 rotates the info dummy, not the model. The info model is parented to the
			// dummy, so it turns with it, and OpenCharViewer resets the dummy's rotation.
			MemRotateBtn[4] = MemWin.transform.FindChild("Char_Change/Char_Info/DummyRotate").GetComponent<UIButton>();
			UIEventListener.Get(MemRotateBtn[4].gameObject).onPress = InfoRotDelegateOne;
			UIEventListener.Get(MemRotateBtn[4].gameObject).onDrag = InfoRotDelegateTwo;
			UIEventListener.Get(MemRotateBtn[4].gameObject).onClick = InfoRotDelegateThree;
						
			BuyBtn = MemWin.transform.FindChild("Char_Change/Char_Info/Button_Group/Char_Buy").GetComponent<UIButton>();
			BuyBtn.transform.FindChild("Cash/Cash_BG3").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1900);
			UIEventListener.Get(BuyBtn.gameObject).onClick = BuyDelegate;
					
			CancleBtn = MemWin.transform.FindChild("Char_Change/Char_Info/Button_Group/Char_Cancle").GetComponent<UIButton>();
			CancleBtn.transform.FindChild("Label").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1901);
			UIEventListener.Get(CancleBtn.gameObject).onClick = CancleDelegate;
			
			EnterBtn = MemWin.transform.FindChild("Char_Change/Char_Info/Button_Group/Char_Enter").GetComponent<UIButton>();
			EnterBtn.transform.FindChild("Label").GetComponent<UILabel>().text
				= COtherGameTextXml.GetInstance.GetGameTextData(1902);
			UIEventListener.Get(EnterBtn.gameObject).onClick = EnterDelegate;
			
			MemWin.transform.FindChild("Char_Change/Char_Info/Skill_1_Title/Label").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1812);
			
			MemWin.transform.FindChild("Char_Change/Char_Info/Skill_2_Title/Label").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1813);
			
			JobIcon = MemWin.transform.FindChild("Char_Change/Char_Info/Job_Icon").GetComponent<UIImagesIcon>();
			
			// Slot objects must be named Char0 to Char3, because both these paths and
			// ChrSelectDelegate depend on that name.
			for(int i = 0; i < 4; i++)
			{
				// 슬롯 이벤트 연결
				UIButton SelectSlot = MemWin.transform.FindChild("Char_Change/Char_Sellect/Char" + i).GetComponent<UIButton>();
				UIEventListener.Get(SelectSlot.gameObject).onClick += ChrSelectDelegate;
				
				MemChrInfos[i].Check = MemWin.transform.FindChild("Char_Change/Char_Sellect/Char" + i + "/Check").gameObject;
				MemChrInfos[i].Lock = MemWin.transform.FindChild("Char_Change/Char_Sellect/Char" + i + "/Lock").gameObject;
				// ChrPosObj is Lock/Lock_Img. CreateChars parents each model to its parent's
				// parent, which is the CharN slot itself.
				MemChrInfos[i].ChrPosObj = MemWin.transform.FindChild("Char_Change/Char_Sellect/Char" + i + "/Lock/Lock_Img").gameObject;	
				
				soundcheck[i] = false;
				
				// 스킬 텍스쳐 
				MemSkillInfos[i].ActicveSkilltex = MemWin.transform.FindChild("Char_Change/Char_Info/Skill_Slot_1/Skill" + i + "/tex").GetComponent<UITexture>();
				MemSkillInfos[i].PassiveSkilltex = MemWin.transform.FindChild("Char_Change/Char_Info/Skill_Slot_2/Skill" + i + "/tex").GetComponent<UITexture>();
			}
			
			MemDownText		= MemWin.transform.FindChild("Char_Change/Char_Info/Text_Gruop/Bubble_Text/Down_Text").GetComponent<UILabel>();
			MemInfoText		= MemWin.transform.FindChild("Char_Change/Char_Info/Text_Gruop/Info_Text").GetComponent<UILabel>();
			MemTitleText	= MemWin.transform.FindChild("Char_Change/Char_Info/Text_Gruop/Title_Text").GetComponent<UILabel>();
			
			// onPress and onDrag are assigned with =, but onClick uses += so the ChrSelectDelegate
			// added to these same slot buttons in the loop above is kept. One click on a slot
			// therefore ends the rotation gesture and also opens the info view. Assigning onClick
			// with = here would drop slot selection.
			UIEventListener.Get(MemRotateBtn[0].gameObject).onPress = MyCharModelRotDelegateOne;
			UIEventListener.Get(MemRotateBtn[0].gameObject).onDrag = MyCharModelRotDelegateTwo;
			UIEventListener.Get(MemRotateBtn[0].gameObject).onClick += MyCharModelRotDelegateThree;
			
			UIEventListener.Get(MemRotateBtn[1].gameObject).onPress = OneSoldierModelRotDelegateOne;
			UIEventListener.Get(MemRotateBtn[1].gameObject).onDrag = OneSoldierModelRotDelegateTwo;
			UIEventListener.Get(MemRotateBtn[1].gameObject).onClick += OneSoldierModelRotDelegateThree;
		
			UIEventListener.Get(MemRotateBtn[2].gameObject).onPress = TwoSoldierModelRotDelegateOne;
			UIEventListener.Get(MemRotateBtn[2].gameObject).onDrag = TwoSoldierModelRotDelegateTwo;
			UIEventListener.Get(MemRotateBtn[2].gameObject).onClick += TwoSoldierModelRotDelegateThree;
		
			UIEventListener.Get(MemRotateBtn[3].gameObject).onPress = ThreeSoldierModelRotDelegateOne;
			UIEventListener.Get(MemRotateBtn[3].gameObject).onDrag = ThreeSoldierModelRotDelegateTwo;
			UIEventListener.Get(MemRotateBtn[3].gameObject).onClick += ThreeSoldierModelRotDelegateThree;
		}

		/// <summary>
		/// Open and DestroyChar use soundcheck and Equip, so neither may run after this.
		/// </summary>
		public override void Destroy()
		{
			soundcheck = null;
			MemSoundManager = null;
			sounddata = null;
			Equip = null;
			base.Destroy();
		}
		
		/**
		 * @brief 윈도우 열림
		 * @remark 윈도우 열림 상태 일때 불리워진다.
		 * @param 없음
		 * @return 없음
		 * @date 2012-07-23
		 */
		public override void	Open()
		{
			base.Open();

			//슬롯 인덱스 정보 가저옴.(서버는 1 ~4, 클라는 0~3 )
			//전사 : 0.
			//법사	: 1.
			//힐러 	: 2.
			//궁사 	: 3.
			myJobCode = CPlayerManager.GetInstance.MyPlayerData.MemObjectCode - 1;
	
			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).OpenPanel(COtherGameTextXml.GetInstance.GetGameTextData(1402), 
			CloseDelegate, 50);
			
			// Lets the GUI manager close this window through Close. Close removes the registration
			// again, so each Open and Close pair leaves the manager as it found it.
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, new INGUICloseType.SubWindowInit(Close));
			
			
			///Equip[0] : 무기 정보, Equip[1] : 아머 정보
			Equip[0] = false;
			Equip[1] = false;
			MemEquipName[0] = string.Empty;
			MemEquipName[1] = string.Empty;
			///장비 리스트에서 데이터를 가저옴
			foreach (_stItemData temdata in CPlayerManager.GetInstance.MyPlayerData.equipData)
			{
				//보유한 아이템 리스트 세팅
				COwnItem myitem = new COwnItem( COtherXMLParser.GetInstance.GetItemData((int)temdata.itemcode_), 
					(byte)0, temdata.itemindex_, temdata.itemcount_, (uint)temdata.enchantslot_, 
					temdata.itemslot1, temdata.itemslot2, temdata.itemslot3, temdata.itemslot4, temdata.itemslot5,
					(uint)temdata.itemslotvlue1, (uint)temdata.itemslotvlue2, (uint)temdata.itemslotvlue3, 
					(uint)temdata.itemslotvlue4, (uint)temdata.itemslotvlue5, 
					temdata.durability, temdata.grade, temdata.pk_, false);
				
				//기본 형태의 아이템을 가져온다
				CBaseItem BaseItem = COtherXMLParser.GetInstance.GetItemData(myitem.MemBaseItem.MemItemCode);
				
				// Every non-ETC item is taken to be a CEquipItem. Otherwise the as-cast yields
				// null and the next check throws.
				if (CBaseItem.eItemType.ETC == BaseItem.MemItemType)
				{
					///기타 아이템일 경우 무처리
					continue;
				}
					
				//장비하기 하기전 장비를 하고 있는 것을 보여줌
				CEquipItem myEquip = BaseItem as CEquipItem;
				// Only items whose MemCharPk is 0 count as worn. If several weapons or several
				// armors match, the last one in equipData wins.
				if (myEquip.MemEquipType == CBaseItem.eEquipType.WEAPON
					&& myitem.MemCharPk == 0)
				{
					Equip[0] = true;
					MemEquipName[0] = myEquip.MemItem3DName;
				}
				//장비하기 하기전 갑옷을 하고 있는 것을 보여줌
				if (myEquip.MemEquipType == CBaseItem.eEquipType.ARMOR
					&& myitem.MemCharPk == 0)
				{
					Equip[1] = true;
					MemEquipName[1] = myEquip.MemItem3DName;
				}
			} //foreach
			
			MemSoundManager = GameObject.Find("SoundManager").GetComponent<Soundmanager>();
			
			// Order matters here. Equipment names must be gathered before CreateChars, and
			// OpenSetting reads ChrObj.renderer, so the models must exist before it runs.
			CreateChars();
			
			OpenSetting();
			
			OpenCharViewer();
		}

		/**
		 * @brief 윈도우 닫힘
		 * @remark 윈도우 닫힘 사앹 일때 불리워진다.
		 * @param 없음
		 * @return 없음
		 * @date 2012-07-23
		 */
		public override void	Close()
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
			DestroyChar();
			CToolTipManager.GetInstance.Close();
			
			base.Close();
			
			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClosePanel();
		}

		/**
		 * @brief 윈도우 업데이트
		 * @remark 윈도우 업데이트를 실행한다.
		 * @param 없음
		 * @return 없음
		 * @date 2012-07-23
		 */
		public override void	Update()
		{
			
		}
		
		/**
		 * @brief 선택한 캐릭터 코드 반환
		 * @remark 선택한 캐릭터 코드 반환함.
		 * @param 없음
		 * @return int : 선택한 캐릭터 코드
		 * @date 2012-07-23
		 */
		public int GetSelletCharCode()
		{
			// Returns the server code 1 to 4 that OpenCharInfo stored on BuyBtn. Unboxing throws
			// if no Buy state has been set since the window was built.
			int temp_;
			temp_ =  (int)UIEventListener.Get(BuyBtn.gameObject).parameter;
			return temp_;
		}
		
		/**
		 * @brief 버튼 매개변수 설정 함수
		 * @remark 이동 버튼에 매개변수를 설정한다.
		 * @param pra_ : 매개변수
		 * @return 없음
		 * @date 2012-07-23
		 */
		public void SetBtnParameter(int pra_)
		{
			// Should be a server code 1 to 4, because SendEnterPacket converts it to a byte.
			UIEventListener.Get(EnterBtn.gameObject).parameter = pra_;
		}
		
		/**
		 * @brief 캐릭터 모델링 파괴
		 * @remark 캐릭터 모델링을 파괴한다.
		 * @param 없음
		 * @return 없음
		 * @date 2012-07-23
		 */
		public void DestroyChar()
		{
			// Clearing soundcheck makes the next opening play each class's first voice line again.
			for(int i = 0; i < 4; ++i)
			{
				soundcheck[i] = false;
				if(null != MemChrInfos[i].ChrObj)
				{
					UnityEngine.Object.Destroy(MemChrInfos[i].ChrObj);
					MemChrInfos[i].ChrObj = null;
				}
			}
			
			if(null != MemInfoCharObj)
			{
				UnityEngine.Object.Destroy(MemInfoCharObj);
			}
		}

		/**
		 * @brief 캐릭터 모델링 생성
		 * @remark 캐릭터 모델링을 생성한다.
		 * @param 없음
		 * @return 없음
		 * @date 2012-07-23
		 */
		public void CreateChars()
		{
			for(int i = 0; i < 4; ++i)
			{
				///처음 캐릭터를 만들때 장비를 하고 있는가 확인하여 모델을 생성해준다
				///대상 캐릭터가 자신의 직업과 매칭될 경우에는 장비 이펙트가 붙게 설정된 함수를 통해 처리
				if(myJobCode == i)
				{
					// GetUserCharacter takes the server code (index + 1), then the armor name,
					// then the weapon name, the reverse of MemEquipName's index order. Only the
					// player's own class gets the gathered equipment names.
					MemChrInfos[i].ChrObj = CLoadCharacterManager.GetInstace.GetUserCharacter((i + 1), 
					MemEquipName[1], MemEquipName[0], eWorldType.LIST);;
				}
				///나머지 캐릭터들끼리 장비가 붙게 하지않아야 됨. 임시적으로 string.Empty를 붙여줌
				else
				{
					MemChrInfos[i].ChrObj = CLoadCharacterManager.GetInstace.GetUserCharacter((i + 1), 
					string.Empty, string.Empty, eWorldType.LIST);;
				}
				
				// 캐릭터 초기 위치 한번 설정해줘야 됨
				MemChrInfos[i].ChrObj.GetComponent<AnimationSupport>().animation.wrapMode = WrapMode.Loop;
				MemChrInfos[i].ChrObj.GetComponent<AnimationSupport>().SetWaitTwoPlay();
				MemChrInfos[i].ChrObj.transform.parent = MemChrInfos[i].ChrPosObj.transform.parent.parent;
				MemChrInfos[i].ChrObj.transform.localPosition = charPosition;
				// Rotate adds to the current rotation, so this gives the intended facing only on a
				// freshly created model.
				MemChrInfos[i].ChrObj.transform.Rotate(charRotation);
				MemChrInfos[i].ChrObj.transform.localScale = charScale;
				// Every model starts dimmed at 0.3, and OpenSetting raises owned classes to 1.5.
				// Because sharedMaterial is changed, every object using that material changes with
				// it.
				MemChrInfos[i].ChrObj.renderer.sharedMaterial.SetFloat("_Intensity", 0.3f);
				SetIntensity(MemChrInfos[i].ChrObj, 0.3f);
			}
		}
		
		/// <summary>
		/// Walks all descendants depth first but skips obj_ itself. Callers set the root renderer
		/// separately before calling this.
		/// </summary>
		private void SetIntensity(GameObject obj_, float light_)
		{
			//재귀함수	
			for(int i = 0; i < obj_.transform.childCount; i++)
			{
				Transform child = obj_.transform.GetChild(i);
				if(null != child.renderer)
					child.renderer.sharedMaterial.SetFloat("_Intensity", light_);
				SetIntensity(child.gameObject, light_);
			}
		}
				
		/**
		 * @brief 캐릭터 뷰어 열기
		 * @remark 캐릭터 뷰어를 연다.
		 * @param 없음
		 * @return 없음
		 * @date 2012-07-23
		 */
		public void OpenCharViewer( )
		{
			CToolTipManager.GetInstance.Close();
			MemChrInfoGroup.SetActive(false);
			MemChrListGroup.SetActive(true);
			
			if(null != MemInfoCharObj)
			{
				UnityEngine.Object.Destroy(MemInfoCharObj);
			}
			
			// 캐릭터 정보 창 전면에 배치시킴
			MemCharInfoDummy.transform.localRotation = Quaternion.identity;
		}
		
		/**
		 * @brief 캐릭터 선택 창 닫히는 부분
		 * @remark 캐릭터 선택 창 닫히는 부분
		 * @param 없음
		 * @return 없음
		 * @date 2012-07-23
		 */
		private void CharSelectPopupClose()
		{
			CToolTipManager.GetInstance.Close();
			MemChrInfoGroup.SetActive(false);
			MemChrListGroup.SetActive(true);
			
			if(null != MemInfoCharObj)
			{
				UnityEngine.Object.Destroy(MemInfoCharObj);
			}
			
			// 캐릭터 정보 창 전면에 배치시킴
			MemCharInfoDummy.transform.localRotation = Quaternion.identity;
		}
		
		/**
		 * @brief 직업 코드 변화 시키기
		 * @remark 직업 코드 변화 시키기 위한 함수
		 * @param 없음
		 * @return 없음
		 * @date 2012-07-23
		 */
		private void ConvertJobCode()
		{
			// MemCharSlot holds 1-based server codes of owned classes. Code c sets MemCharCheck[c
			// - 1], and any other value, such as 0, is ignored. Example: slots {1, 3, 0, 0} give
			// flags {true, false, true, false}. Flags are only ever set here, never cleared.
			int temp_ = 0;
			for(int i = 0; i < 4; ++i)
			{
				temp_ = CPlayerManager.GetInstance.MemCharSlot[i];
				
				switch(temp_)
				{
					case 1:
					{
						MemCharCheck[0] = true;
					} break;
					case 2:
					{
						MemCharCheck[1] = true;
					} break;
					case 3:
					{
						MemCharCheck[2] = true;
					} break;
					case 4:
					{
						MemCharCheck[3] = true;
					} break;
				}//switch
			} //for(int i...)
		} //ConvertJobCode()

		/**
		 * @brief 캐릭터 대상 셋팅 열기
		 * @remark 캐릭터 대상 셋팅한다.
		 * @param chrcode_ : charCode
		 * @return 없음
		 * @date 2012-07-23
		 */
		public void OpenSetting( int charcode_ )
		{
			//서버에서 받은 값을 바로 입력할 수 있도록 형변환. 1을 빼는 건 배열에서 첨자가 0부터 시작이기 때문이고
			myJobCode = charcode_ - 1;
			OpenSetting();
		}

		/**
		 * @brief 캐릭터 대상 셋팅 열기
		 * @remark 캐릭터 대상 셋팅을 연다.
		 * @param 없음
		 * @return 없음
		 * @date 2012-07-23
		 */
		public void OpenSetting( )
		{
			///직업 코드 변환
			ConvertJobCode();
			
			for(int i = 0; i < 4; i++)
			{
				if(myJobCode != i)
				{
					MemChrInfos[i].Check.SetActive(false);
				} else {
					MemChrInfos[i].Check.SetActive(true);
				}
				if(MemCharCheck[i])
				{
					MemChrInfos[i].Lock.SetActive(false);
										
					// Reads ChrObj, so CreateChars must have run first. The lock image is only
					// hidden here, so an unlocked slot stays unlocked until the window is rebuilt.
					if(null != MemChrInfos[i].ChrObj.renderer.sharedMaterial)
					{
						MemChrInfos[i].ChrObj.renderer.sharedMaterial.SetFloat("_Intensity", 1.5f);
						SetIntensity(MemChrInfos[i].ChrObj, 1.5f);
					}
				}
			}
		}
		
		/// <summary>
		/// Shows exactly one of Already, Buy and Enter. None changes nothing.
		/// </summary>
		public void SetButton(ButtonState state_)
		{
			switch(state_)
			{
				case ButtonState.Already:
				{
					Already.SetActive(true);
					BuyBtn.transform.gameObject.SetActive(false);
					EnterBtn.transform.gameObject.SetActive(false);
				}break;
				
				case ButtonState.Buy:
				{
					Already.SetActive(false);
					BuyBtn.transform.gameObject.SetActive(true);
					EnterBtn.transform.gameObject.SetActive(false);
				}break;
				
				case ButtonState.Enter:
				{
					Already.SetActive(false);
					BuyBtn.transform.gameObject.SetActive(false);
					EnterBtn.transform.gameObject.SetActive(true);
				}break;
			}
		}

		/**
		 * @brief 캐릭터 정보 열기
		 * @remark 캐릭터 정보를 연다.
		 * @param chrIdx_ : 캐릭터 아이디
		 * @return 없음
		 * @date 2012-07-23
		 */
		public void OpenCharInfo( int chrIdx_ )
		{
			// The own class is tested first, so it shows Already even though it is also owned.
			// Enter and Buy store the server code chrIdx_ + 1 on their button, so index 2 stores
			// 3.
			if(chrIdx_ == myJobCode)
			{
					MemBtnState = ButtonState.Already;
			} else if(MemCharCheck[chrIdx_])
			{
					MemBtnState = ButtonState.Enter;
					UIEventListener.Get(EnterBtn.gameObject).parameter = chrIdx_ + 1 ;
			} else {
					MemBtnState = ButtonState.Buy;
					UIEventListener.Get(BuyBtn.gameObject).parameter = chrIdx_ + 1;
			}
			
			SetButton(MemBtnState);
			
			MemChrInfoGroup.SetActive(true);
			MemChrListGroup.SetActive(false);
			
			///캐릭터 정보를 눌렀을 때 자신의 캐릭터인가 아닌가를 체크한다
			if(myJobCode == chrIdx_)
			{
				// This replaces the reference without destroying the previous info model.
				// OpenCharViewer or CharSelectPopupClose must have destroyed the old one first.
				MemInfoCharObj = CLoadCharacterManager.GetInstace.GetUserCharacter((chrIdx_ + 1), 
				MemEquipName[1], MemEquipName[0], eWorldType.LIST);
				///자신의 캐릭터이면 무기, 방어구 장착된 모습으로 보여줌
			}
			else
			{
				MemInfoCharObj = CLoadCharacterManager.GetInstace.GetUserCharacter((chrIdx_ + 1), 
				string.Empty, string.Empty, eWorldType.LIST);
				///자신의 캐릭터가 아니면 무기, 방어구 장착하지 않은 상태로 보여줌
			}
			
			MemInfoCharObj.GetComponent<AnimationSupport>().animation.wrapMode = WrapMode.Loop;
			MemInfoCharObj.GetComponent<AnimationSupport>().SetWaitTwoPlay();
			// The position and scale are set after parenting, so they are relative to the dummy,
			// which supplies the on-screen size. The list models instead use charScale.
			MemInfoCharObj.transform.parent = MemCharInfoDummy.transform;
			// 로컬포지션 시켜줘야 됨 ( 원인 : 대화화면과 같이 뜨면서 포지션 안맞음 )
			MemInfoCharObj.transform.localPosition = Vector3.zero;
			MemInfoCharObj.transform.Rotate(charRotation);
			MemInfoCharObj.transform.localScale = Vector3.one;

			string temptext = string.Empty;
			CCharacterData temp = COtherXMLParser.GetInstance.GetCharacterData(chrIdx_ + 1);
			
			// Each class alternates between two voice lines every time its info opens. The first
			// open plays one line, the second the other, and the third the first again.
			// DestroyChar resets the toggles.
			switch(chrIdx_)
			{
				case 0 :
				{
					temptext = COtherGameTextXml.GetInstance.GetGameTextData(1666);
					if(false == soundcheck[0])
					{
						sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2001);
					} else {
						sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2002);
					}
					
					soundcheck[0] = !soundcheck[0];
					
				}
				break;
						
				case 1  :
				{
					temptext = COtherGameTextXml.GetInstance.GetGameTextData(1683);
					if(false == soundcheck[1])
					{
						sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2007);
					} else {
						sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2008);
					}
					
					soundcheck[1] = !soundcheck[1];
				}
				break;
	
				case 2:
				{
					temptext = COtherGameTextXml.GetInstance.GetGameTextData(1668);
					if(false == soundcheck[2])
					{
						sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2003);
					} else {
						sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2004);
					}
					
					soundcheck[2] = !soundcheck[2];
				}
				break;
				
				case 3:
				{
					temptext = COtherGameTextXml.GetInstance.GetGameTextData(1688);
					if(false == soundcheck[3])
					{
						sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2005);
					} else {
						sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(2006);
					}
					
					soundcheck[3] = !soundcheck[3];
				}
				break;
			}

			if(null != sounddata)
			{
				MemSoundManager.OneShotPlay(sounddata.MemUseSoundName);					
			}
				
			MemTitleText.text = temptext;
			MemDownText.text	= temp.MemJobTalk;
			MemInfoText.text 	= temp.MemJobExplain;
			// The icon uses the 0-based index, not the server code.
			JobIcon.sellectIconNum = chrIdx_;
			
			SetActiveSkill(chrIdx_);
			SetPassiveSkill(chrIdx_);
		}
		
		/// <summary>
		/// Indices 0 to 3 are active skills and 4 to 7 are passive skills. Any other index, such as
		/// the background's 10, only closes the tooltip. Clicking the same index twice in a row
		/// sets MemclickCheck, and nothing here resets it.
		/// </summary>
		private void SkillToolTip(GameObject obj_, object data_)
		{
			int index = (int)data_;
			
			if(MemtempIdx == index)
			{
				MemclickCheck = true;
			} else {
				//툴팁 띄운걸 기억함
				MemtempIdx = index;
			}
			
			switch(index)
			{
				case 0:
				case 1:
				case 2:
				case 3:
				{
					// Worked number: for index 2 the tooltip sits at the icon's x - 100 + 200 = x
					// + 100 and at y - 160. Any open tooltip is closed first, so only one is
					// shown.
					tooltipPosition = new Vector3(obj_.transform.localPosition.x - 100f + (index * 100), 
					                              obj_.transform.localPosition.y - 160f, obj_.transform.localPosition.z);
					
					if(true == CToolTipManager.GetInstance.MemTooltipOn)
					{
						CToolTipManager.GetInstance.Close();
					}
										
					CToolTipManager.GetInstance.OpenAutoClose(tooltipPosition, MemSkillName[index], MemSkillManual[index]);
					
				} break;
				
				case 4:
				case 5:
				case 6:
				case 7:
				{
					// Passive icons are offset by (index - 4), so index 6 gives x + 100. Their
					// tooltips sit 310 below instead of 160.
					tooltipPosition = new Vector3(obj_.transform.localPosition.x - 100f + ((index - 4) * 100), 
					                              obj_.transform.localPosition.y - 310f, obj_.transform.localPosition.z);
					
					if(true == CToolTipManager.GetInstance.MemTooltipOn)
					{
						CToolTipManager.GetInstance.Close();
					}
										
					CToolTipManager.GetInstance.OpenAutoClose(tooltipPosition, MemSkillName[index], MemSkillManual[index]);
				} break;
				
				default:
				{
					 CToolTipManager.GetInstance.Close();
				} break;
			}
		} //SkillToolTip()
		
		/**
		 * @brief 특정 캐릭터의 액티브 스킬을 활성화 시키는 함수
		 * @remark 특정 캐릭터의 액티브 스킬을 활성화 시키는 함수(텍스쳐의 파라미터를 활용.)
		 * @param chrIdx_ : 캐릭터 아이디
		 * @return 없음
		 * @date 2012-07-23
		 */
		private void SetActiveSkill(int chrIdx_)
		{
			// Fills MemSkillName and MemSkillManual slots 0 to 3, so MemSkillList needs at least
			// four entries. The description uses the player's own level, whatever class is being
			// viewed. Listeners are assigned with =, so reopening adds no duplicates.
			CCharacterData temp = COtherXMLParser.GetInstance.GetCharacterData(chrIdx_ + 1);
			
			for(int i = 0; i < 4; ++i)
			{
				CSkillData tempdata = COtherXMLParser.GetInstance.GetSkillData(temp.MemSkillList[i]);
				
				MemSkillManual[i] = tempdata.GetSkillAccount(CPlayerManager.GetInstance.MyPlayerData.MemLevel);
				MemSkillName[i] = tempdata.MemSkillName;
				MemSkillInfos[i].ActicveSkilltex.sellectTextureNum = tempdata.MemImageNum;
				UIEventListener.Get(MemSkillInfos[i].ActicveSkilltex.transform.gameObject).onClick = SkillToolTip;
				UIEventListener.Get(MemSkillInfos[i].ActicveSkilltex.transform.gameObject).parameter = i;
			}
		} //SetActiveSkill()
		
		/**
		 * @brief 특정 캐릭터의 패시브 스킬을 활성화 시키는 함수
		 * @remark 특정 캐릭터의 패시브 스킬을 활성화 시키는 함수(텍스쳐의 파라미터를 활용.)
		 * @param chrIdx_ : 캐릭터 아이디
		 * @return 없음
		 * @date 2012-07-23
		 */
		private void SetPassiveSkill(int chrIdx_)
		{
			// Fills slots 4 to 7 and tags the icons with i + 4, which keeps passive skills in
			// SkillToolTip's second range.
			CCharacterData temp = COtherXMLParser.GetInstance.GetCharacterData(chrIdx_ + 1);
		
			for(int i = 0; i < 4; ++i)
			{
				CPassiveSkill tempdata = COtherXMLParser.GetInstance.GetPassiveSkill(temp.MemPassiveList[i]);
				
				MemSkillManual[i + 4] = tempdata.MemPassiveText;
				MemSkillName[i + 4] = tempdata.MemName;
				MemSkillInfos[i].PassiveSkilltex.sellectTextureNum = tempdata.MemImageNum;
				UIEventListener.Get(MemSkillInfos[i].PassiveSkilltex.transform.gameObject).onClick = SkillToolTip;
				UIEventListener.Get(MemSkillInfos[i].PassiveSkilltex.transform.gameObject).parameter = (i+4);

				MemSkillInfos[i].PassiveSkilltex.sellectTextureNum = tempdata.MemImageNum;
			}
		} //SetPassiveSkill()
		
		/**
		 * @brief 캐릭터 선택 델리게이트
		 * @remark 캐릭터 선택 델리게이트
		 * @param obj_, data_
		 * @date 2012-07-23
		 */
		private void ChrSelectDelegate( GameObject obj_, System.Object data_)
		{
			// Slot objects are named Char0 to Char3, so splitting "Char2" on 'r' gives {"Cha",
			// "2"} and the index 2. Renaming a slot or adding another 'r' before the digit makes
			// int.Parse fail.
			string[] tempobjname = obj_.name.Split('r');
			//캐릭터 이름이 Char0, Char1, Char2 이런식으로 저장되어 있기 때문에 Char 잘라내고 
			//첨자 부분만 사용하기 위함
			int index = int.Parse(tempobjname[1]);
			
			OpenCharInfo(index);
		} //ChrSelectDelegate()
		
		/**
		 * @brief 이동하기 델리게이트
		 * @remark 이동하기 델리게이트
		 * @param obj_, data_
		 * @date 2012-07-23
		 */
		private void EnterDelegate(GameObject obj_, System.Object data_)
		{
			// The confirmation popup and SendEnterPacket are reached only when neither a weapon
			// nor an armor was found. Otherwise an OK-only popup opens and nothing is sent.
			CToolTipManager.GetInstance.Close();
			/// 자신의 장비하고 있는 무기의 모델이 없을 경우
			if((false == Equip[0]) 
				&& (false == Equip[1]))
			{
				CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
				COtherGameTextXml.GetInstance.GetGameTextData(1391),
				COtherGameTextXml.GetInstance.GetGameTextData(1023),
				COtherGameTextXml.GetInstance.GetGameTextData(1551),
				COtherGameTextXml.GetInstance.GetGameTextData(1549),
				ePopUpWhere.NONE,	EnterBtn.gameObject.GetComponent<UIEventListener>().parameter,
				SendEnterPacket, PopUpClose);
				return;
			}
			else 
			{
        		CLog.LogB(COtherGameTextXml.GetInstance.GetGameTextData(977));
				CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
				COtherGameTextXml.GetInstance.GetGameTextData(1394),
				COtherGameTextXml.GetInstance.GetGameTextData(799),
				COtherGameTextXml.GetInstance.GetGameTextData(1713),
				string.Empty,
				ePopUpWhere.NONE, null);
				return;
			}
		} //EnterDelegate()
		
		/**
		 * @brief 캐릭터 변경 패킷 전송
		 * @remark 캐릭터를 변경 버튼을 누르면 처리할 UI 관련 델리게이트
		 * @param obj_, data_
		 * @return 없음
		 * @date 2012-07-23
		 */
		private void SendEnterPacket(GameObject obj_, System.Object data_)
		{
			// The parameter is the server code 1 to 4 set by OpenCharInfo or SetBtnParameter.
			// Convert.ToByte throws if it is outside 0 to 255.
			byte btnParameter = Convert.ToByte(global::UIEventListener.Get(EnterBtn.gameObject).parameter);
			FrmClient.GetInstance.OnChangeMyChar(btnParameter);
			CPopupManager.GetInstance.PopupClose();
		}
		
		/**
		 * @brief 구입하기 버튼 델리게이트 처리
		 * @remark 캐릭터 구입 버튼을 눌렀을 때 처리할 UI 관련 델리게이트
		 * @param obj_, data_
		 * @return 없음
		 * @date 2012-07-23
		 */
		private void BuyDelegate(GameObject obj_, System.Object data_)
		{
			string tempstr = string.Empty;
			// data_ is expected to be the server code 1 to 4 from BuyBtn's listener. Subtracting 1
			// gives the 0 to 3 index used by the switch, and any other value leaves tempstr empty.
			int temp = (int)data_ - 1; //서버에 보낼 떄랑 받을 때의 인덱스가 다르기 떄문에 혼란 있을 수 있음. 고로 -=1 해줌.
			switch(temp)
			{
				case 0:
				{
					tempstr = COtherGameTextXml.GetInstance.GetGameTextData(1666);
				} break;
				
				case 1:
				{
					tempstr = COtherGameTextXml.GetInstance.GetGameTextData(1683);
				} break;
				
				case 2:
				{
					tempstr = COtherGameTextXml.GetInstance.GetGameTextData(1668);
				} break;
				
				case 3:
				{
					tempstr = COtherGameTextXml.GetInstance.GetGameTextData(1688);
				} break;
			}
			
			CToolTipManager.GetInstance.Close();
			// Balances under 200 open the CASHMOVE popup instead of the purchase confirmation, and
			// no buy packet is offered.
			if(CPlayerManager.GetInstance.MyPlayerData.GetCashMoney() < 200)
			{
				CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
				COtherGameTextXml.GetInstance.GetGameTextData(1662),
				COtherGameTextXml.GetInstance.GetGameTextData(689),
				COtherGameTextXml.GetInstance.GetGameTextData(1571),
				COtherGameTextXml.GetInstance.GetGameTextData(1549),
				ePopUpWhere.CASHMOVE, null);
				return;
			}
			else 
			{
				CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
				COtherGameTextXml.GetInstance.GetGameTextData(1393),
				tempstr + COtherGameTextXml.GetInstance.GetGameTextData(698),
				COtherGameTextXml.GetInstance.GetGameTextData(1533),
				COtherGameTextXml.GetInstance.GetGameTextData(1549),
				ePopUpWhere.NONE,	BuyBtn.gameObject.GetComponent<UIEventListener>().parameter,
				SendBuyPacket, PopUpClose);
				return;
			}
		} //BuyDelegate()
		
		/** 
		 * @brief 캐릭터 구입 패킷 전송
		 * @remark 캐릭터를 구입 버튼을 누르면 처리할 델리게이트
		 * @param obj_, data_
		 * @date 2012-07-23
		 */
		private void SendBuyPacket(GameObject obj_, System.Object data_)
		{
			byte btnParameter = Convert.ToByte(global::UIEventListener.Get(BuyBtn.gameObject).parameter);
			FrmClient.GetInstance.OnAddMyChar(btnParameter);
		}
		
		/**
		 * @brief 캐릭터 팝업 닫기 
		 * @remark 캐릭터 버튼 팝업 닫기
		 * @param obj_, data_
		 * @date 2012-07-23
		 */
		private void PopUpClose(GameObject obj_, System.Object data_)
		{
			CPopupManager.GetInstance.PopupClose();
		}

		/**
		 * @brief 캐릭터 뷰어 닫기
		 * @remark 캐릭터 취소 버튼을 눌렀을 때 처리할 UI 관련 델리게이트
		 * @param obj_, data_
		 * @date 2012-07-23
		 */
		private void CancleDelegate( GameObject obj_, System.Object data_)
		{
			//닫기로 사용. 닫는 적용은 버튼의 딜리게이트
			CharSelectPopupClose();
		} //CancleDelegate()
		
		/**
		 * @brief 캐릭터 윈도우 닫기
		 * @remark 헤더 닫기 버튼을 누르면 처리할 UI 관련 델리게이트
		 * @param obj_, data_
		 * @date 2012-07-23
		 */
		private void CloseDelegate(		GameObject obj_, System.Object data_)
		{
			Close();
		} //CloseDelegate()
		
		/// <summary>
		/// Drives one press-drag-release rotation. OnePonit stores the pointer's x, TwoPonit
		/// rotates obj_ about its up axis by the x moved since the last sample, and EndPonit ends
		/// the gesture. A null obj_ returns at once, which covers slots whose model is absent.
		/// </summary>
		private void CharModelRotState(eModelRotStart state_, eModelRotStart modelstate_, GameObject obj_, byte number_)
		{
			if(null == obj_)
			{
				return;
			}
			
			switch(number_)
			{
				case 0:
				{
					modelstate_ = MemModelRotStart[0];
				}break;
				
				case 1:
				{
					modelstate_ = MemModelRotStart[1];
				}break;
				
				case 2:
				{
					modelstate_ = MemModelRotStart[2];
				}break;
				
				case 3:
				{
					modelstate_ = MemModelRotStart[3];
				}break;
				
				case 4:
				{
					modelstate_ = MemModelRotStart[4];
				}break;
			}
			
			switch(state_)
			{
				///첫번째 손가락을 갔다 댃을 때
				case eModelRotStart.OnePonit:
				{
					modelstate_ = eModelRotStart.TwoPonit;
					// The touch branch needs more than one touch, yet it reads only touches[0].
					// With a single touch or no touch, the mouse branch is used.
					if(1 < Input.touchCount)
					{
						startposition_1 = Input.touches[0].position.x;
					}
					else if(true == Input.GetMouseButton(0))
					{
						startposition_1 = Input.mousePosition.x;
					}
					
					// Starting a rotation closes any skill tooltip so it does not float over the
					// turning model.
					if(true == CToolTipManager.GetInstance.MemTooltipOn)
					{
						CToolTipManager.GetInstance.Close();
					}
				} break;
				
				///두번째 손가락을 갔다 댃을 때
				case eModelRotStart.TwoPonit:
				{
					///터치 두개면 돌려줌
					if(1 < Input.touchCount)
					{
						startposition_2 = Input.touches[0].position.x;
						// Worked number: start x 300, current x 280, ModelRotSpeed 10 and
						// deltaTime 0.016 give (300 - 280) * 10 * 0.016 = 3.2 degrees. The sign
						// follows the drag direction.
						obj_.transform.Rotate(
							Vector3.up,
							(startposition_1 - startposition_2)
							* ModelRotSpeed 
							* Time.deltaTime );
		
						// Moving the start point forward makes each drag event add only the
						// movement since the previous event. Without it, the rotation would grow
						// every frame while the finger is held still.
						startposition_1 = startposition_2;
					}
					///마우스 버튼이 눌려 있으면 돌려줌
					else if(true == Input.GetMouseButton(0))
					{
						startposition_2 = Input.mousePosition.x;
						obj_.transform.Rotate(
							Vector3.up,
							(startposition_1 - startposition_2)
							* ModelRotSpeed 
							* Time.deltaTime );
		
						startposition_1 = startposition_2;
					}
				} break;
				
				///터치 끝났을 때
				case eModelRotStart.EndPonit:
				{
					modelstate_ = eModelRotStart.OnePonit;
				} break;
			}
		} 
		
		//함수 이해를 돕기 위한 주석
		//InfoRotDelegateOne => onPress : Invoked when the mouse or touchevent is pressed or released.  bool (boolean) - Whether the object is currently pressed.
		private void InfoRotDelegateOne( GameObject ptr_, bool obj_)
		{
			CharModelRotState(eModelRotStart.OnePonit, MemModelRotStart[4], MemCharInfoDummy, 4);
		}//InfoRotDelegateOne()
		
		//함수 이해를 돕기 위한 주석
		//InfoRotDelegateTwo => onDrag : Invoked when the pointer drag occurs. Vector2 (delta) - Delta movement[변동,편차,변화] of the mouse cursor.
		private void InfoRotDelegateTwo(GameObject ptr_, Vector2 delta)
		{
			CharModelRotState(eModelRotStart.TwoPonit, MemModelRotStart[4], MemCharInfoDummy, 4);
		}//InfoRotDelegateTwo()

		//4는 인포 캐릭터를 나타냄.
		private void InfoRotDelegateThree(GameObject ptr_, System.Object obj_)
		{	
			CharModelRotState(eModelRotStart.EndPonit,  MemModelRotStart[4], MemCharInfoDummy, 4);
		}
		
		private void MyCharModelRotDelegateOne(GameObject ptr_, bool obj_)
		{
			// Locked classes ignore rotation input, and the same guard appears in each slot
			// handler.
			if(false == MemCharCheck[0])
			{
				return;
			}
			CharModelRotState(eModelRotStart.OnePonit, MemModelRotStart[0], MemChrInfos[0].ChrObj, 0);
		}//MyCharModelRotDelegateOne()

		//함수 이해를 돕기 위한 주석
		//MyCharModelRotDelegateTwo => onDrag : Invoked when the pointer drag occurs. Vector2 (delta) - Delta movement of the mouse cursor.
		private void MyCharModelRotDelegateTwo(GameObject ptr_, Vector2 delta)
		{
			if(false == MemCharCheck[0])
			{
				return;
			}
			CharModelRotState(eModelRotStart.TwoPonit, MemModelRotStart[0], MemChrInfos[0].ChrObj, 0);
		}//MyCharModelRotDelegateTwo

		private void MyCharModelRotDelegateThree(GameObject ptr_, System.Object obj_)
		{
			if(false == MemCharCheck[0])
			{
				return;
			}
			CharModelRotState(eModelRotStart.EndPonit, MemModelRotStart[0], MemChrInfos[0].ChrObj, 0);
		}

		private void OneSoldierModelRotDelegateOne(GameObject ptr_, bool obj_)
		{
			if(false == MemCharCheck[1])
			{
				return;
			}
			CharModelRotState(eModelRotStart.OnePonit, MemModelRotStart[1], MemChrInfos[1].ChrObj, 1);
		}//OneSoldierModelRotDelegateOne()

		private void OneSoldierModelRotDelegateTwo(GameObject ptr_, Vector2 obj_)
		{
			if(false == MemCharCheck[1])
			{
				return;
			}
			CharModelRotState(eModelRotStart.TwoPonit, MemModelRotStart[1], MemChrInfos[1].ChrObj, 1);
		}

		private void OneSoldierModelRotDelegateThree(GameObject ptr_, System.Object obj_)
		{
			if(false == MemCharCheck[1])
			{
				return;
			}
			CharModelRotState(eModelRotStart.EndPonit, MemModelRotStart[1], MemChrInfos[1].ChrObj, 1);
		}

		private void TwoSoldierModelRotDelegateOne(GameObject ptr_, bool obj_)
		{
			if(false == MemCharCheck[2])
			{
				return;
			}
			CharModelRotState(eModelRotStart.OnePonit, MemModelRotStart[2], MemChrInfos[2].ChrObj, 1);
		}

		private void TwoSoldierModelRotDelegateTwo(GameObject ptr_, Vector2 obj_)
		{
			if(false == MemCharCheck[2])
			{
				return;
			}
			CharModelRotState(eModelRotStart.TwoPonit, MemModelRotStart[2], MemChrInfos[2].ChrObj, 1);
		}//TwoSoldierModelRotDelegateTwo()

		private void TwoSoldierModelRotDelegateThree(GameObject ptr_, System.Object obj_)
		{
			if(false == MemCharCheck[2])
			{
				return;
			}
			CharModelRotState(eModelRotStart.EndPonit, MemModelRotStart[2], MemChrInfos[2].ChrObj, 1);
		}

		private void ThreeSoldierModelRotDelegateOne(GameObject ptr_, bool obj_)
		{
			if(false == MemCharCheck[3])
			{
				return;
			}
			CharModelRotState(eModelRotStart.OnePonit, MemModelRotStart[3], MemChrInfos[3].ChrObj, 1);
		}

		private void ThreeSoldierModelRotDelegateTwo(GameObject ptr_, Vector2 obj_)
		{
			if(false == MemCharCheck[3])
			{
				return;
			}
			CharModelRotState(eModelRotStart.TwoPonit, MemModelRotStart[3], MemChrInfos[3].ChrObj, 1);
		}//ThreeSoldierModelRotDelegateTwo

		private void ThreeSoldierModelRotDelegateThree(GameObject ptr_, System.Object obj_)
		{
			if(false == MemCharCheck[3])
			{
				return;
			}
			CharModelRotState(eModelRotStart.EndPonit, MemModelRotStart[3], MemChrInfos[3].ChrObj, 1);
		}
		
		/// <summary>
		/// Must set the same labels and text IDs as Init. A label added to Init needs a matching
		/// line here.
		/// </summary>
		public override bool SetChangeLanguage()
		{
			base.SetChangeLanguage();
			
			MemRotateBtn[0].transform.FindChild("Char0_Text").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1802);
				
			MemRotateBtn[1].transform.FindChild("Char1_Text").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1803);
				
			MemRotateBtn[2].transform.FindChild("Char2_Text").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1804);
				
			MemRotateBtn[3].transform.FindChild("Char3_Text").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1805);
				
			Already.transform.FindChild("Already_Text").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1877);

			BuyBtn.transform.FindChild("Cash/Cash_BG3").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1900);
			CancleBtn.transform.FindChild("Label").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1901);
			EnterBtn.transform.FindChild("Label").GetComponent<UILabel>().text
				= COtherGameTextXml.GetInstance.GetGameTextData(1902);
			
			MemWin.transform.FindChild("Char_Change/Char_Info/Skill_1_Title/Label").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1812);
			
			MemWin.transform.FindChild("Char_Change/Char_Info/Skill_2_Title/Label").GetComponent<UILabel>().text 
				= COtherGameTextXml.GetInstance.GetGameTextData(1813);
			
			return true;
		}
	}
}
