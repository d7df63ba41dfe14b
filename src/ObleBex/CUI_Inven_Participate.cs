/*
 * Builds and runs a team-overview panel: it shows the player's portrait, level and combined HP,
 * attack, defence and speed for the hero plus up to three registered mercenaries, and lets the
 * player assign the currently loaded mercenary to one of three slots. Init must run first, because
 * it binds the widgets and click handlers that every other method uses. The panel reads state held
 * on singletons: the loaded soldier and slot data on CGUIInventoryMngr, and the slot registry on
 * cRegistSoldier. UI slots 0 to 2 map to registry indices 1 to 3. After a slot changes, the
 * handler pushes the change through SoldierBaseData, refreshes the inventory manager and calls
 * SetMyInfo to recompute the totals.
 */
using System.Linq;
using UnityEngine;
using ObleBex;

namespace ObleBex {

	/// <summary>
	/// This is a plain class, not a component, so it has no Unity lifecycle of its own; its owner
	/// must call Init with the panel root before calling Open, SetMyInfo or SetBuffData.
	/// </summary>
	public class CUI_Inven_Participate {

		/// <summary>
		/// This is the panel root that Init receives. Open activates it and Clase deactivates it.
		/// </summary>
		GameObject MemObj;

		/// <summary>
		/// These value labels receive the team totals that SetMyInfo formats. Init binds them from
		/// the "HpValue" child under each stat caption.
		/// </summary>
		UILabel MemTeamHp;
		UILabel MemTeamAttack;
		UILabel MemTeamDefend;
		UILabel MemTeamSpeed;

		/// <summary>
		/// MemJob takes a zero-based icon index, MemLevel takes "Lv. " plus the player's level, and
		/// MemMyTexture takes the character's large UI texture number. SetMyInfo sets all three.
		/// </summary>
		UIImagesIcon MemJob;
		UILabel MemLevel;
		UITexture MemMyTexture;

		UIButton MemMyInfoBtn;
		UIButton MemBuffHelpBtn;
		UIButton MemClaseBtn;

		/// <summary>
		/// Init fills one arrow per slot index, and ParticipateArrow toggles all of them together.
		/// </summary>
		UISprite[]  MemArrow       = new UISprite[3];

		/// <summary>
		/// These fields hold the slot occupant while SoldierSlotChoiceBtn checks and performs a
		/// swap, and are set to null again after a swap completes. Each one belongs only to its own
		/// slot's case.
		/// </summary>
		CSoldierDataBase SoldierSettingOne;
		CSoldierDataBase SoldierSettingTwo; 
		CSoldierDataBase SoldierSettingThree;

		/// <summary>
		/// The entries are index 0 for the job buff (ButtA), 1 for the attribute buff (ButtB) and 2
		/// for the mercenary buff (ButtC), matching the switch in SetBuffData. Each text label is
		/// the "text" child of its mark.
		/// </summary>
		UIImagesIcon[]	MemBuffMark = new UIImagesIcon[3];
		UILabel[]		MemBuffText = new UILabel[3];

		/// <summary>
		/// These strings are prepended to label text as color tags: the on tag marks an active buff
		/// line and the off tag marks the default line.
		/// </summary>
		string MemTeamBuffOnColor = "[55ff35]";
		string MemTeamBuffOffColor = "[969696]";

		/// <summary>
		/// The method walks only the direct children of the root and matches each one by its exact,
		/// case-sensitive name. A child with any other name is ignored, so the names in the cases
		/// must equal the scene object names as spelled. If a named grandchild is missing,
		/// FindChild yields null and the GetComponent call on it throws.
		/// </summary>
		public void Init(GameObject obj_ ) {
			MemObj = obj_;

			for( int i = 0; i < obj_.transform.childCount; i++ ) {
				Transform child = obj_.transform.GetChild(i);
				switch( child.name ) {
				case "MyInfo" :
					MemMyInfoBtn = child.GetComponent<UIButton>();
					MemJob = child.FindChild("Job").GetComponent<UIImagesIcon>();
					MemLevel = child.FindChild("level").GetComponent<UILabel>();
					MemMyTexture = child.FindChild("tex_Char").GetComponent<UITexture>();
					
					// 나의 팀 디테일 정보
					UIEventListener.Get(MemMyInfoBtn.gameObject).onClick = MyInfoBtn;
					break;

				// The four captions come from the text table at fixed offsets from MyParticipate:
				// +7 for attack, +8 for defence, +10 for HP and +6 for speed.
				case "Info2" :
					// 상태 이름 넣어놓기
					child.FindChild("Attack").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.MyParticipate + 7 );
					child.FindChild("defend").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.MyParticipate + 8 );
					child.FindChild("Hp").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.MyParticipate + 10 );
					child.FindChild("Speed").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.MyParticipate + 6 );

					// Every value label is a child named "HpValue", so the caption path alone
					// decides which stat a label shows.
					MemTeamAttack    = child.FindChild("Attack/HpValue").GetComponent<UILabel>();
					MemTeamDefend  = child.FindChild("defend/HpValue").GetComponent<UILabel>();
					MemTeamHp        = child.FindChild("Hp/HpValue").GetComponent<UILabel>();
					MemTeamSpeed     = child.FindChild("Speed/HpValue").GetComponent<UILabel>();
					break;

				// Each button "Slot0", "Slot1" and so on is registered with the render singleton,
				// and the handler is attached to the button read back from it.
				// SoldierSlotChoiceBtn later tells the slots apart by these same GameObject names.
				case "SoldierInfo" :
					// 용병관련 선택 버튼들
					for( int j = 0; j < CGUIInventoryMngr.MaxParticipateSoldier; j++ ) {
						CGUIInventoryRender.GetInstance.SetSoldierSlot(j, child.FindChild("Slot"+j).GetComponent<UIButton>() );
						UIEventListener.Get(CGUIInventoryRender.GetInstance.GetSoldierSlot(j).gameObject).onClick = SoldierSlotChoiceBtn;

						// The arrow is looked up under the same slot path. MemArrow holds three
						// entries, so this loop writes one arrow per participating slot index.
						MemArrow[j] = (child.FindChild("Slot"+j+"/arrow")).GetComponent<UISprite>();
					}
					break;
				case "CloseBtn" :
					MemClaseBtn = child.GetComponent<UIButton>();
					UIEventListener.Get(MemClaseBtn.gameObject).onClick = ClaseBtn;
					break;
				// The help button opens the team buff window. The three buff marks are looked up
				// by their fixed names, and their labels are filled later by SetBuffData.
				case "BuffBg" :
					// 팀 버프 관련 대문 헬프
					MemBuffHelpBtn = child.FindChild("HelpBtn").GetComponent<UIButton>();

					UIEventListener.Get( MemBuffHelpBtn.gameObject ).onClick = ClickDelegate;

					MemBuffMark[0] = child.FindChild("ButtA").GetComponent<UIImagesIcon>();
					MemBuffText[0] = MemBuffMark[0].transform.FindChild("text").GetComponent<UILabel>();

					MemBuffMark[1] = child.FindChild("ButtB").GetComponent<UIImagesIcon>();
					MemBuffText[1] = MemBuffMark[1].transform.FindChild("text").GetComponent<UILabel>();

					MemBuffMark[2] = child.FindChild("ButtC").GetComponent<UIImagesIcon>();
					MemBuffText[2] = MemBuffMark[2].transform.FindChild("text").GetComponent<UILabel>();

					// The three title captions use the MyButt text offsets +2 for the buff header,
					// +0 for the window title and +1 for the team header.
					child.FindChild("Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.MyButt +2 );
					break;
				case "Titile" :
					child.FindChild("Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.MyButt +0 );
					break;
				case "TaemBg" :
					child.FindChild("Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.MyButt +1 );
					break;						
				}
			}
		}

		/// <summary>
		/// 버프 팀튜토리얼에 넣기위함
		/// </summary>
		/// <returns>The tutorial button.</returns>
		public GameObject GetTutorialBtn() {
			// This reads the button that Init bound under "BuffBg". If Init never saw that child,
			// the field is still null and this access throws.
			return MemBuffHelpBtn.gameObject;	
		}

		/// <summary>
		/// Clicking plays a sound and then opens the "TeamBuffWin" entry. The window object is
		/// created and registered only on the first click; each later click finds the key and
		/// reopens the same instance.
		/// </summary>
		void ClickDelegate( GameObject obj_, object data_ ) {
			CSoundPlayerManager.GetInstance.OneShotPlay( "ETC_0008" );

			if( CNGUIMngr.GetInstance.MemGUIList.ContainsKey("TeamBuffWin") ) {
				CNGUIMngr.GetInstance.OpenGUI("TeamBuffWin");
				return;								
			}
			CGUITeamBuff TeamBuffwin = new CGUITeamBuff();
			CNGUIMngr.GetInstance.SetUIClass( "TeamBuffWin", TeamBuffwin, 1, UIAnchor.Side.Center );
			CNGUIMngr.GetInstance.OpenGUI("TeamBuffWin");
		}

		/// <summary>
		/// First, all three labels are reset to the off color plus text 1450, so a buff type with
		/// no active entry shows the default line. Each active buff is looked up by its MemPK, and
		/// entries with no table data are skipped.
		/// </summary>
		public void SetBuffData() {
			for( int i = 0; i < 3; i++ ) {
				MemBuffText[i].text = MemTeamBuffOffColor + COtherGameTextXml.GetInstance.GetGameTextData( 1450 );
			}

			for( int i = 0; i < CTeamBuffManager.GetInstance.MemMyTeamBuffList.Count; i++ ) {
				CTeamBuff TeamInfoBuffList = COtherXMLParser.GetInstance.GetTeambuff( CTeamBuffManager.GetInstance.MemMyTeamBuffList[i].MemPK);
				if( TeamInfoBuffList == null ) {
					continue;
				}
				// Each type writes one fixed label using the passive text at the same index i.
				// This relies on MemMyPassiveList having an entry for every index in
				// MemMyTeamBuffList. When two active buffs share a type, the later one overwrites
				// the earlier one. A type not listed here leaves its label unchanged.
				switch( TeamInfoBuffList.MemType ) {
				case CTeamBuff.eTeamBuffType.JOB:
					MemBuffText[0].text = MemTeamBuffOnColor + CTeamBuffManager.GetInstance.MemMyPassiveList[i].MemPassiveText;
					break;
				case CTeamBuff.eTeamBuffType.MERCENARY:
					MemBuffText[2].text = MemTeamBuffOnColor +CTeamBuffManager.GetInstance.MemMyPassiveList[i].MemPassiveText;
					break;
				case CTeamBuff.eTeamBuffType.ATTRIBUTE:
					MemBuffText[1].text = MemTeamBuffOnColor +CTeamBuffManager.GetInstance.MemMyPassiveList[i].MemPassiveText;
					break;
				}
			}
		}

		/// <summary>
		/// Equipment setup is refreshed before the panel appears, and the stats are recomputed on
		/// every open, so the totals always reflect current slot and equipment data.
		/// </summary>
		public void Open() {
			CGUIInventoryMngr.GetInstance.SoldierEquipSetting();

			MemObj.SetActive(true);

			SetMyInfo();
		}

		/// <summary>
		/// This only hides the panel; no slot or loaded-soldier state is reset.
		/// </summary>
		public void Clase() {
			MemObj.SetActive(false);
		}

		/// <summary>
		/// The method switches participation OFF and then reads it back. Only when participation is
		/// now false does it hide all arrows, move the center section and clear the flag. The
		/// center moves to view 1 when the loaded soldier is unassigned (slot_ 0) and to the
		/// soldier list otherwise. When nothing is loaded, the center section stays where it is.
		/// </summary>
		void ClaseBtn( GameObject ptr_, object obj_ ) {

			CGUIInventoryMngr.GetInstance.SoldierParticipate((int)CGUIInventoryMngr.eSoldierOnOffState.OFF);
			if( CGUIInventoryMngr.GetInstance.GetParticipate() == false ) {
				CUI_SoldierInventory SoldierWin = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
				CGUIInventoryMngr.GetInstance.ParticipateArrowAllOff();
				if( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() != null ) {
					if( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().slot_ == 0 ) {
						SoldierWin.OnOffCenterBtn( 1 );
					} else {
						SoldierWin.OnOffCenterBtn( (int)CUI_SoldierInventory.SoldierCenterState.SOLDIER_LIST_CENTER );
					}
				}				
				CGUIInventoryMngr.GetInstance.SetParticipate(false);
			}
		}

		/// <summary>
		/// 출전할 Arrow 를 키고 끈다.
		/// </summary>
		/// <param name="bool_">If set to <c>true</c> bool .</param>
		public void ParticipateArrow( bool bool_ ) {
			// This covers every entry of MemArrow, so all slot arrows share one on/off state.
			for( int i = 0; i < MemArrow.Length; i++ ) {
				MemArrow[i].gameObject.SetActive( bool_ );
			}
		}

		/// <summary>
		/// The loaded soldier is set to null, which puts the hero back in the viewer. The loading
		/// indicator is shown, and the render flags are set before ModelInfo is called. The item
		/// center is then refreshed, the center switches to the item list and the slot arrows are
		/// hidden.
		/// </summary>
		void MyInfoBtn( GameObject ptr_, object obj_ ) {
			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");

			CNGUIMngr.GetInstance.OpenSmallLoad();

			// 장착아이콘을 클릭 했을시에
			CGUIInventoryMngr.GetInstance.SetInvenSoldierLoad( null );
			CGUIInventoryRender.GetInstance.MemInvenModelState = false;
			CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.ON;
			CGUIInventoryRender.GetInstance.ModelInfo();

			// 인벤 데이터를 누른거라면, Item 가운데 섹션 위치 초기화
			CUI_SoldierInventory SoldierWin = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
			SoldierWin.MemCenter.ItemEquipUpdate();

			SoldierWin.OnOffCenterBtn( (int)CUI_SoldierInventory.SoldierCenterState.LIST_CENTER );

			ParticipateArrow(false);
		}

		/// <summary>
		/// This returns true only when a loaded soldier exists, participation mode is off and that
		/// soldier's slot_ is 0, meaning it is not yet placed. Only in that case does the caller go
		/// on to assign it. In every other case the method either does nothing or loads the clicked
		/// slot's soldier into the viewer, and then returns false. For example, with an unplaced
		/// soldier loaded, a click on Slot1 returns true and the caller assigns that soldier to
		/// registry slot 2.
		/// </summary>
		bool ParticipateSoldier( int count_ ) {
			// 가운데 용병관련이면서 , 출전여부에서는 장착으로 간다
			if( CGUIInventoryMngr.GetInstance.GetParticipate( ) ) {
				if( cRegistSoldier.GetInstance.GetData( count_ ) == null ) {
					return false;
				}
				// Soldiers are compared by pk_, so clicking the slot of the soldier already loaded
				// does not trigger a reload.
				if( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() != null && cRegistSoldier.GetInstance.GetData( count_ ) != null && CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_ == cRegistSoldier.GetInstance.GetData( count_ ).pk_ ) {
					// 현재 용병과 다른 용병을 클릭 했을시에만 로드
					return false;
				}

				// The clicked slot's soldier becomes the loaded one. This is the same load
				// sequence as in MyInfoBtn, followed by hiding the arrows, showing the soldier
				// list and ending participation mode.
				CNGUIMngr.GetInstance.OpenSmallLoad();
				CGUIInventoryMngr.GetInstance.SetInvenSoldierLoad( cRegistSoldier.GetInstance.GetData( count_ ) );
				CGUIInventoryRender.GetInstance.MemInvenModelState = false;
				CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.ON;
				CGUIInventoryRender.GetInstance.ModelInfo();

				CUI_SoldierInventory SoldierWin = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
				SoldierWin.MemCenter.ItemEquipUpdate();

				CGUIInventoryMngr.GetInstance.ParticipateArrowAllOff();

				SoldierWin.OnOffCenterBtn( (int)CUI_SoldierInventory.SoldierCenterState.SOLDIER_LIST_CENTER );
				CGUIInventoryMngr.GetInstance.SetParticipate(false);
				return false;
			}
			// The loaded soldier already holds a slot (slot_ not 0). Clicking another slot
			// therefore switches the view to that slot's occupant instead of moving the loaded
			// soldier, using the same rules and sequence as the participation branch above.
			if( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() != null && CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().slot_ != 0 ) {
				if( cRegistSoldier.GetInstance.GetData( count_ ) == null ) {
					return false;
				}
				if( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() != null && cRegistSoldier.GetInstance.GetData( count_ ) != null && CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_ == cRegistSoldier.GetInstance.GetData( count_ ).pk_ ) {
					// 현재 용병과 다른 용병을 클릭 했을시에만 로드
					return false;
				}

				CNGUIMngr.GetInstance.OpenSmallLoad();
				CGUIInventoryMngr.GetInstance.SetInvenSoldierLoad( cRegistSoldier.GetInstance.GetData( count_ ) );
				CGUIInventoryRender.GetInstance.MemInvenModelState = false;
				CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.ON;
				CGUIInventoryRender.GetInstance.ModelInfo();

				CUI_SoldierInventory SoldierWin = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
				SoldierWin.MemCenter.ItemEquipUpdate();

				CGUIInventoryMngr.GetInstance.ParticipateArrowAllOff();

				SoldierWin.OnOffCenterBtn( (int)CUI_SoldierInventory.SoldierCenterState.SOLDIER_LIST_CENTER );
				CGUIInventoryMngr.GetInstance.SetParticipate(false);
				return false;
			}
			// An unplaced soldier is loaded, so the caller may assign it to the clicked slot.
			if( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() != null ) {
				return true;
			}
			// Nothing is loaded: a filled slot loads its occupant for viewing, and an empty slot
			// does nothing.
			if( cRegistSoldier.GetInstance.GetData( count_ ) == null ) {
				return false;
			}
			CNGUIMngr.GetInstance.OpenSmallLoad();
			CGUIInventoryMngr.GetInstance.SetInvenSoldierLoad( cRegistSoldier.GetInstance.GetData( count_ ) );
			CGUIInventoryRender.GetInstance.MemInvenModelState = false;
			CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.ON;
			CGUIInventoryRender.GetInstance.ModelInfo();

			CUI_SoldierInventory SoldierInven = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
			SoldierInven.MemCenter.ItemEquipUpdate();

			CGUIInventoryMngr.GetInstance.ParticipateArrowAllOff();

			SoldierInven.OnOffCenterBtn( (int)CUI_SoldierInventory.SoldierCenterState.SOLDIER_LIST_CENTER );
			CGUIInventoryMngr.GetInstance.SetParticipate(false);
			return false;
		}

		/// <summary>
		/// The popup load state is set to Equip before the switch, so it stays set even when a case
		/// returns early. Button names map to registry indices: "Slot0" to 1, "Slot1" to 2 and
		/// "Slot2" to 3. An early return skips the refresh steps and the closing sound.
		/// </summary>
		void SoldierSlotChoiceBtn( GameObject ptr_, object obj_ ) {

			CPopupManager.GetInstance.MemPopUpCharLoadState = CPopupManager.ePopUpCharLoadState.Equip;
			switch( ptr_.name ) {
			case "Slot0" :
				if(  ParticipateSoldier(1) == false ) {
					return;
				}
				// When the registry slot is empty, the loaded soldier is written into slot data
				// one before any check runs, so it remains there even if a notice then stops the
				// assignment. The soldier is placed only if it holds no slot yet and its code_
				// differs from the codes in the other two slots. It is then applied locally with
				// EquipSlotChange and sent to the server.
				if( cRegistSoldier.GetInstance.GetData(1) == null ) {
					CGUIInventoryMngr.GetInstance.SetSoldierSlotDataOne( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() );
					if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataOne() == null ) {
						return;
					}
					SoldierSettingOne = CGUIInventoryMngr.GetInstance.GetSoldierSlotDataOne();

					if( SoldierSettingOne.slot_ != 0 ) {
						CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.Five_Soldier ) );
						return;
					}
					// In this slot, a duplicate code shows the Five_soldier2 notice, while a
					// soldier that already holds a slot shows Five_Soldier.
					if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataTwo() != null && SoldierSettingOne.code_ == CGUIInventoryMngr.GetInstance.GetSoldierSlotDataTwo().code_ ) {
						CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.Five_soldier2 ) );
						return;
					}
					if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataThree() != null && SoldierSettingOne.code_ == CGUIInventoryMngr.GetInstance.GetSoldierSlotDataThree().code_ ) {
						CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.Five_soldier2 ) );
						return;
					}
					SoldierBaseData.GetInstance.EquipSlotChange( SoldierSettingOne.pk_, 1 );
			        SoldierBaseData.GetInstance.SendSoldierDatatypeTwo( SoldierSettingOne.pk_, 1 );
				} else {
					if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataOne() != null ) {
						SoldierSettingOne = CGUIInventoryMngr.GetInstance.GetSoldierSlotDataOne(); 
						
						if( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_ == cRegistSoldier.GetInstance.GetData(1).pk_ ) {
							return;
						}
						// Here the loaded soldier's code_ is compared with the other slots'
						// mercenaryBase_.MemId, not with their code_.
						if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataTwo() != null && CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().code_ == CGUIInventoryMngr.GetInstance.GetSoldierSlotDataTwo().mercenaryBase_.MemId ) {
							CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.Five_Soldier ) );
							return;
						}
						if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataThree() != null && CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().code_ == CGUIInventoryMngr.GetInstance.GetSoldierSlotDataThree().mercenaryBase_.MemId ) {
							CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.Five_Soldier ) );
							return;
						}
						if( SoldierSettingOne == null )	return;

						// To swap, the occupant first goes to slot 0, meaning unassigned, and the
						// loaded soldier then takes slot 1. Only the new occupant's change is
						// sent.
						SoldierBaseData.GetInstance.SlotChange( SoldierSettingOne.pk_, 0 );
						SoldierBaseData.GetInstance.SlotChange( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_, 1 );
			            SoldierBaseData.GetInstance.SendSoldierDatatypeTwo( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_, 1 );

						SoldierSettingOne = null;
					}
				}
				// In this case equipment setup runs before the equip update, and the soldier group
				// buttons are reset. The other two cases call the two methods in the reverse order
				// and do not reset the buttons. All three cases then recompute the stats and reset
				// the left list filter to All.
				CGUIInventoryMngr.GetInstance.SoldierEquipSetting();
				CGUIInventoryMngr.GetInstance.SoldierUpdataEquip();
				SetMyInfo();

				CGUIInventoryMngr.GetInstance.SetLeftScrollSort( eInventorySort.LeftFilter_All );

				CGUIInventoryMngr.GetInstance.SoldierGroupAllBtnSetting();
				break;

			// The steps mirror "Slot0", using registry index 2 and slot data two. Both kinds of
			// check failure here show the Five_Soldier notice.
			case "Slot1" :
				if( ParticipateSoldier(2) == false ) {
					return;
				}
				if( cRegistSoldier.GetInstance.GetData(2) == null ) {
					CGUIInventoryMngr.GetInstance.SetSoldierSlotDataTwo( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() );
					if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataTwo() == null ) {
						return;
					}
					SoldierSettingTwo = CGUIInventoryMngr.GetInstance.GetSoldierSlotDataTwo();

					if( SoldierSettingTwo.slot_ != 0 ) {
						CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.Five_Soldier ) );
						return;
					}
					if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataOne() != null && SoldierSettingTwo.code_ == CGUIInventoryMngr.GetInstance.GetSoldierSlotDataOne().code_ ) {
						CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.Five_Soldier ) );
						return;
					}
					if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataThree() != null && SoldierSettingTwo.code_ == CGUIInventoryMngr.GetInstance.GetSoldierSlotDataThree().code_ ) {
						CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.Five_Soldier ) );
						return;
					}
					SoldierBaseData.GetInstance.EquipSlotChange( SoldierSettingTwo.pk_, 2 );
			        SoldierBaseData.GetInstance.SendSoldierDatatypeTwo( SoldierSettingTwo.pk_, 2 );
				} else {
					if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataTwo() != null ) {

						// In this case the same-soldier check runs before the occupant is read
						// into SoldierSettingTwo, and the duplicate checks compare code_ with
						// code_.
						if( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_ == cRegistSoldier.GetInstance.GetData(2).pk_ ) {
							return;
						}
						SoldierSettingTwo = CGUIInventoryMngr.GetInstance.GetSoldierSlotDataTwo();
						if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataOne() != null && CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().code_ == CGUIInventoryMngr.GetInstance.GetSoldierSlotDataOne().code_ ) {
							CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.Five_Soldier ) );
							return;
						}
						if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataThree() != null && CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().code_ == CGUIInventoryMngr.GetInstance.GetSoldierSlotDataThree().code_ ) {
							CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.Five_Soldier ) );
							return;
						}
						if( SoldierSettingTwo == null )	return;

						SoldierBaseData.GetInstance.SlotChange( SoldierSettingTwo.pk_, 0 );
						SoldierBaseData.GetInstance.SlotChange( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_, 2 );
						SoldierBaseData.GetInstance.SendSoldierDatatypeTwo( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_, 2 );

						SoldierSettingTwo = null;
					}
				}
				CGUIInventoryMngr.GetInstance.SoldierUpdataEquip();
				CGUIInventoryMngr.GetInstance.SoldierEquipSetting();
				SetMyInfo();

				CGUIInventoryMngr.GetInstance.SetLeftScrollSort( eInventorySort.LeftFilter_All );

				break;

			// The steps mirror "Slot1", using registry index 3 and slot data three.
			case "Slot2" :
				if( ParticipateSoldier(3) == false ) {
					return;
				}
				if( cRegistSoldier.GetInstance.GetData(3) == null ) {
					CGUIInventoryMngr.GetInstance.SetSoldierSlotDataThree( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() );
					if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataThree() == null ) {
						return;
					}
					SoldierSettingThree = CGUIInventoryMngr.GetInstance.GetSoldierSlotDataThree();

					if( SoldierSettingThree.slot_ != 0 ) {
						CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.Five_Soldier ) );
						return;
					}
					if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataOne() != null && SoldierSettingThree.code_ == CGUIInventoryMngr.GetInstance.GetSoldierSlotDataOne().code_ ) {
						CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.Five_Soldier ) );
						return;
					}
					if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataTwo() != null && SoldierSettingThree.code_ == CGUIInventoryMngr.GetInstance.GetSoldierSlotDataTwo().code_ ) {
						CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.Five_Soldier ) );
						return;
					}
					SoldierBaseData.GetInstance.EquipSlotChange( SoldierSettingThree.pk_, 3 );
			        SoldierBaseData.GetInstance.SendSoldierDatatypeTwo( SoldierSettingThree.pk_, 3 );
				} else {
					if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataThree() != null ) {
						if( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_ == cRegistSoldier.GetInstance.GetData(3).pk_ ) {
							return;
						}
						if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataThree() == null )	return;
						SoldierSettingThree = CGUIInventoryMngr.GetInstance.GetSoldierSlotDataThree();
						if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataOne() != null && CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().code_ == CGUIInventoryMngr.GetInstance.GetSoldierSlotDataOne().code_ ) {
							CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.Five_Soldier ) );
							return;
						}
						if( CGUIInventoryMngr.GetInstance.GetSoldierSlotDataTwo() != null && CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().code_ == CGUIInventoryMngr.GetInstance.GetSoldierSlotDataTwo().code_ ) {
							CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.Five_Soldier ) );
							return;
						}
						if( SoldierSettingThree == null )	return;
						SoldierBaseData.GetInstance.SlotChange( SoldierSettingThree.pk_, 0 );
						SoldierBaseData.GetInstance.SlotChange( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_, 3 );
						SoldierBaseData.GetInstance.SendSoldierDatatypeTwo( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_, 3 );

						SoldierSettingThree = null;
					}
				}
				CGUIInventoryMngr.GetInstance.SoldierUpdataEquip();
				CGUIInventoryMngr.GetInstance.SoldierEquipSetting();
				SetMyInfo();	

				CGUIInventoryMngr.GetInstance.SetLeftScrollSort( eInventorySort.LeftFilter_All );
				break;
			}
			// The sound plays only after a case reaches its break, or when the name matches no
			// case.
			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0003");
		} 

		/// <summary>
		/// The portrait and job icon come from the character table entry for the player's object
		/// code. The icon index is the character code minus one, so character code 1 selects icon
		/// 0.
		/// </summary>
		public void SetMyInfo() {
			CMyCharacter mydata_ = CPlayerManager.GetInstance.MyPlayerData;
			CCharacterData userdata = COtherXMLParser.GetInstance.GetCharacterData( mydata_.MemObjectCode );
			MemMyTexture.sellectTextureNum = userdata.MemBigUINumber;
			MemJob.sellectIconNum = userdata.MemCharacterCode -1;
			MemLevel.text = "Lv. " + mydata_.GetLevel();

			// Index i holds the registry entry i + 1. An empty registry slot stays null, and the
			// stat arrays below leave that slot at zero.
			CSoldierDataBase[] slotdata_ = new CSoldierDataBase[CGUIInventoryMngr.MaxParticipateSoldier];
			if( cRegistSoldier.GetInstance.GetData( 1 ) != null ) {
				slotdata_[0] = cRegistSoldier.GetInstance.GetData( 1 );
			}
			if( cRegistSoldier.GetInstance.GetData( 2 ) != null ) {
				slotdata_[1] = cRegistSoldier.GetInstance.GetData( 2 );
			}
			if( cRegistSoldier.GetInstance.GetData( 3 ) != null ) {
				slotdata_[2] = cRegistSoldier.GetInstance.GetData( 3 );
			}

			// These hold the hero's own weapon and armor. They are taken from equipped items whose
			// pk_ is 0 and whose MemCharPk is 0. If several such items exist, the last one wins.
			COwnItem tempData  = null;  // 무기
			COwnItem tempData2 = null;	// 방어구

			COwnItem[] tempDataWeapon = new COwnItem[3];
			COwnItem[] tempDataArmor = new COwnItem[3];

			// Each equipped entry is rebuilt as a COwnItem so that the option and total helpers
			// can read it, and ETC-type items are skipped.
			foreach (_stItemData item_ in CPlayerManager.GetInstance.MyPlayerData.equipData) {
				COwnItem temp_ = new COwnItem(COtherXMLParser.GetInstance.GetItemData((int)item_.itemcode_), (byte)COwnItem.ItemSlotType.EQUIP, item_.itemindex_, item_.itemcount_, (uint)item_.enchantslot_, item_.itemslot1, item_.itemslot2, item_.itemslot3, item_.itemslot4, item_.itemslot5, (uint)item_.itemslotvlue1, (uint)item_.itemslotvlue2, (uint)item_.itemslotvlue3, (uint)item_.itemslotvlue4, (uint)item_.itemslotvlue5, item_.durability, item_.grade, item_.pk_, false);
				
				
				CBaseItem check = COtherXMLParser.GetInstance.GetItemData(temp_.MemBaseItem.MemItemCode);
				if (check.MemItemType == CBaseItem.eItemType.ETC) {
					continue;
				}
				
				CEquipItem WeaponOrArmor = check as CEquipItem;
				// A nonzero pk_ names the soldier wearing the item. The item goes to the weapon or
				// armor array at the index of the slot soldier with the same pk_, and is not used
				// if no slot soldier matches.
				if (item_.pk_ != 0) {
					if( WeaponOrArmor.MemEquipType == CBaseItem.eEquipType.WEAPON )	{
						if( slotdata_[0] != null && item_.pk_ == slotdata_[0].pk_ ) {
							tempDataWeapon[0] = temp_;
						}					
						if( slotdata_[1] != null && item_.pk_ == slotdata_[1].pk_ ) {
							tempDataWeapon[1] = temp_;
						}
						if( slotdata_[2] != null && item_.pk_ == slotdata_[2].pk_ ) {
							tempDataWeapon[2] = temp_;
						}
					}
					if( WeaponOrArmor.MemEquipType == CBaseItem.eEquipType.ARMOR ) {
						if( slotdata_[0] != null && item_.pk_ == slotdata_[0].pk_ ) {
							tempDataArmor[0] = temp_;
						}
						if( slotdata_[1] != null && item_.pk_ == slotdata_[1].pk_ ) {
							tempDataArmor[1] = temp_;
						}
						if( slotdata_[2] != null && item_.pk_ == slotdata_[2].pk_ ) {
							tempDataArmor[2] = temp_;
						}
					}
				} else if (item_.pk_ == 0) {
					if (WeaponOrArmor.MemEquipType == CBaseItem.eEquipType.WEAPON && temp_.MemCharPk == 0) {
						tempData = temp_;
					}
					
					if (WeaponOrArmor.MemEquipType == CBaseItem.eEquipType.ARMOR && temp_.MemCharPk == 0) {
						tempData2 = temp_;
					}
				}
			}
			// Each base stat grows by its per-level amount times (level - 1). For example, HP 100
			// with LevelHp 10 at level 5 gives 100 + 10 * 4 = 140.
			int MyCharHp = userdata.MemHP + userdata.MemLevelHp * (mydata_.GetLevel() - 1);
			int MyCharAttack = userdata.MemAttack + userdata.MemLevelAttack * (mydata_.GetLevel() - 1);
			int MyCharDef = userdata.MemDefense + userdata.MemLevelDefense * (mydata_.GetLevel() - 1);
			float MyCharSpeed = userdata.MemPuIncreaseAct;
			
			float multiMySpeed = 0;
			float MyOptionSpeed = 0.0f;
			
			// The armor adds its option value, its base stat and its plus stat. Enchant bonuses
			// are the enchant slot times the per-enchant value, truncated to int. The armor's
			// speed option is kept apart and applied below.
			if (tempData2 != null) {
				CEquipItem tempItem = tempData2.MemBaseItem as CEquipItem;
				MyCharHp +=  CInventoryManager.GetInstance.OptionHpData(tempData2) + tempItem.MemEquipStats.MemHp;
				MyCharDef =  MyCharDef + CInventoryManager.GetInstance.OptionDefaultData(tempData2) + (int)tempItem.MemEquipStats.MemDefence + (int)(tempData2.MemEnchantSlot * tempItem.MemEquipStats.MemEnchanDefence) + (int)tempItem.MemEquipStats.MemPlusDefence;
				MyCharAttack = MyCharAttack + CInventoryManager.GetInstance.OptionAttackData(tempData2) + tempItem.MemEquipStats.MemAttack + (int)(tempData2.MemEnchantSlot * tempItem.MemEquipStats.MemEnchantAttack)  + tempItem.MemEquipStats.MemPlusAttack;
				MyOptionSpeed = (float)CInventoryManager.GetInstance.OptionAtSpeedData(tempData2);
			}
			
			// The weapon uses the same sums as the armor. Its speed option goes to multiMySpeed,
			// so both options are added together when speed is computed.
			if (tempData != null) {
				CEquipItem tempItem = tempData.MemBaseItem as CEquipItem;
				MyCharHp +=  CInventoryManager.GetInstance.OptionHpData(tempData) + tempItem.MemEquipStats.MemHp;
				MyCharDef =  MyCharDef + CInventoryManager.GetInstance.OptionDefaultData(tempData) + (int)tempItem.MemEquipStats.MemDefence + (int)(tempData.MemEnchantSlot * tempItem.MemEquipStats.MemEnchanDefence ) + (int)tempItem.MemEquipStats.MemPlusDefence;
				MyCharAttack = MyCharAttack + CInventoryManager.GetInstance.OptionAttackData(tempData) + tempItem.MemEquipStats.MemAttack + (int)(tempData.MemEnchantSlot * tempItem.MemEquipStats.MemEnchantAttack) + tempItem.MemEquipStats.MemPlusAttack;
				multiMySpeed = (float)CInventoryManager.GetInstance.OptionAtSpeedData(tempData);
			}
			
			// Speed drops by the summed option percentages. For example, speed 2.0 with options 10
			// and 5 gives 2.0 - 2.0 * 15 * 0.01 = 1.7. With both options at 0, speed stays
			// unchanged.
			if (multiMySpeed != 0 || MyOptionSpeed != 0) {
				MyCharSpeed = MyCharSpeed - MyCharSpeed * (MyOptionSpeed + multiMySpeed) * 0.01f;
			}


			// The arrays are indexed by UI slot. HaveSoldier counts the filled slots and is used
			// only to average speed.
			int[] SoldierCharHp		 	= new int[CGUIInventoryMngr.MaxParticipateSoldier];
			int[] SoldierCharAttack	 	= new int[CGUIInventoryMngr.MaxParticipateSoldier];
			int[] SoldierCharDf		 	= new int[CGUIInventoryMngr.MaxParticipateSoldier];

			float[] SolSpeed 				= new float[CGUIInventoryMngr.MaxParticipateSoldier];
			float[] OptionColorSpeed 		= new float[CGUIInventoryMngr.MaxParticipateSoldier];
			float[] multicolorSpeed 		= new float[CGUIInventoryMngr.MaxParticipateSoldier];
			int HaveSoldier = 0;
			for( int i = 0; i < CGUIInventoryMngr.MaxParticipateSoldier; i++ ) {
				if( slotdata_[i] != null ) {
					HaveSoldier++;
					// A soldier's stats come from its base data, level and enchant level. Its
					// armor and weapon then add their ItemTotal values to every stat, whichever
					// item type it is.
					SoldierCharHp[i] = SoldierBaseData.GetInstance.SoldierEnchantHp(slotdata_[i].mercenaryBase_, slotdata_[i].level,slotdata_[i].enchant_ );
					SoldierCharAttack[i] = SoldierBaseData.GetInstance.SoldierEnchantAttack(slotdata_[i].mercenaryBase_, slotdata_[i].level,slotdata_[i].enchant_ );
					SoldierCharDf[i] = SoldierBaseData.GetInstance.SoldierEnchantDefense(slotdata_[i].mercenaryBase_, slotdata_[i].level,slotdata_[i].enchant_ );

					SolSpeed[i] = slotdata_[i].mercenaryBase_.MemIncreaseAct;
					
					if( tempDataArmor[i] != null ) {
						SoldierCharHp[i] = SoldierCharHp[i] + CInventoryManager.GetInstance.ItemTotalHp( tempDataArmor[i] );
						SoldierCharAttack[i] = SoldierCharAttack[i] + CInventoryManager.GetInstance.ItemTotalAttack( tempDataArmor[i] );
						SoldierCharDf[i] = SoldierCharDf[i] +CInventoryManager.GetInstance.ItemTotalDefault( tempDataArmor[i] );
						
						// The armor's speed option goes to OptionColorSpeed and the weapon's to
						// multicolorSpeed. They are combined with the same percentage rule used
						// for the hero.
						OptionColorSpeed[i] = CInventoryManager.GetInstance.OptionAtSpeedData( tempDataArmor[i] );
					}
					
					if( tempDataWeapon[i] != null ) {
						
						SoldierCharHp[i] = SoldierCharHp[i] + CInventoryManager.GetInstance.ItemTotalHp( tempDataWeapon[i] );
						SoldierCharAttack[i] = SoldierCharAttack[i] + CInventoryManager.GetInstance.ItemTotalAttack( tempDataWeapon[i] );
						SoldierCharDf[i] = SoldierCharDf[i] + CInventoryManager.GetInstance.ItemTotalDefault( tempDataWeapon[i] );
						
						multicolorSpeed[i] = CInventoryManager.GetInstance.OptionAtSpeedData( tempDataWeapon[i] );
					}
					
					if (multicolorSpeed[i] != 0 || OptionColorSpeed[i] != 0) {

						SolSpeed[i] = SolSpeed[i] - SolSpeed[i] * (OptionColorSpeed[i] + multicolorSpeed[i]) * 0.01f;
					}
				}
			}

			// Both buff refresh calls run before the buff multipliers are read in the totals
			// below.
			CTeamBuffManager.GetInstance.CheckData();
			CTeamBuffManager.GetInstance.TeamInfoSetting();

			// Each total is the sum of the hero and the three slots, with empty slots counting 0,
			// multiplied by 1 plus that stat's buff plus MemAllUp. "N0" rounds to a whole number
			// with group separators. For example, a sum of 1000 with buff 0.1 and all-up 0.05
			// gives 1150.
			MemTeamHp.text = ( ( MyCharHp + SoldierCharHp[0] + SoldierCharHp[1] + SoldierCharHp[2] ) * ( 1.0f + (CTeamBuffManager.GetInstance.MemBuffHp + CTeamBuffManager.GetInstance.MemAllUp) ) ).ToString( "N0" );
			MemTeamAttack.text = ( ( MyCharAttack + SoldierCharAttack[0] + SoldierCharAttack[1] + SoldierCharAttack[2] ) * ( 1.0f + (CTeamBuffManager.GetInstance.MemBuffAt + CTeamBuffManager.GetInstance.MemAllUp) ) ).ToString( "N0" );
			MemTeamDefend.text = ( ( MyCharDef + SoldierCharDf[0] + SoldierCharDf[1] + SoldierCharDf[2] ) * ( 1.0f + (CTeamBuffManager.GetInstance.MemBuffDf + CTeamBuffManager.GetInstance.MemAllUp) ) ).ToString( "N0" );
			// Speed shows the mean of the hero and the filled slots, minus that same mean times
			// MemBuffSp. Example: hero 1.0, one mercenary 1.0, buff 0.2
			// gives 2.0 / 2 - 2.0 / 2 * 0.2 = 0.8. It is printed with one decimal, followed by a
			// unit text.
			MemTeamSpeed.text = ( ( MyCharSpeed + SolSpeed[0] + SolSpeed[1]+ SolSpeed[2] ) / ( (float)HaveSoldier + 1 ) - (  MyCharSpeed + SolSpeed[0] + SolSpeed[1]+ SolSpeed[2] ) / ( (float)HaveSoldier + 1 ) * ( CTeamBuffManager.GetInstance.MemBuffSp )).ToString( "N1") + COtherGameTextXml.GetInstance.GetGameTextData( (int)COtherGameTextXml.eOtherStringType.SolLevelGrade +9 );
		}
	}
}
