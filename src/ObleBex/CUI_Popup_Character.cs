/*
 * Shows the character popup: a 3D model, stats, equipped items and skill icons for either the
 * player's own hero or one soldier (mercenary). Init walks the window hierarchy once, caching
 * widgets by name and wiring click, press and drag handlers. BeforeLoading returns false until it
 * has picked the setting data, then the model, and finally scales and places the model and loads a
 * camera. Open fills the labels through SetCharaterData, SoidierDataSetting or EquipDataSetting,
 * chosen by CPopupManager's popup state; these set the load state to ON so that CharacterUpDate
 * binds the model once for animation and drag rotation. The compete, enchant, sale and close
 * buttons each disable the camera, destroy the model and close the popup, and Close resets the
 * state that the next BeforeLoading checks.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Xml.Serialization;

namespace ObleBex
{
	/// <summary>
	/// Derives from INGUIWin, which supplies MemWin (the root searched in Init) and the Init, Open,
	/// Close, Update and BeforeLoading hooks overridden here.
	/// </summary>
	public class CUI_Popup_Character : INGUIWin
	{
		//-----------------------------------------------------------------------------------
		// [ 변수 ]
		//-----------------------------------------------------------------------------------
		// Character 모델 캐릭터	
		public UILabel MemEnchantName = null;
		
		/// <summary>
		/// Passed to CharModelRotState as its modelstate_ argument by each of the three rotation
		/// delegates; it starts at EndPonit.
		/// </summary>
		private CSoldierData.eModelRotStart  MemModelRotStart = CSoldierData.eModelRotStart.EndPonit;
		/// <summary>
		/// Scale from horizontal pointer movement to degrees of yaw per second: a 100 pixel drag
		/// step at a 0.02 s frame turns the model 100 × 0.2 × 0.02 = 0.4 degrees.
		/// </summary>
		private const float 				ModelRotSpeed = 0.2f;
		private bool		MemModelUpdateState = false;					//Character Update			
		/// <summary>
		/// The model bound by CharacterUpDate and rotated by the drag handlers;
		/// DestroyMyCharacterModel destroys it and clears it together with MemModel.
		/// </summary>
		private GameObject  MemMyCharacterModel  =  null;					//Character Model 

		//마이캐릭터 장비
		public int MemWeaponEquip = 0;  									//무기장비상태  
		/// <summary>
		/// Set by CharacterModelLoad to the equipped armor's item code, or to 0 when the armor slot
		/// is empty.
		/// </summary>
		public int MemArmorEquip = 0;   									//갑옷장비상태

		// Skill
		private UIToggle[] MemSkill_A = new UIToggle[4];
		/// <summary>
		/// Icon texture per active slot, set through sellectTextureNum; 0 is written when a slot is
		/// hidden.
		/// </summary>
		private UITexture[] MemSkill_A_tex = new UITexture[4];
		private UISprite[] MemSkill_A_cover = new UISprite[4];
		private UISprite[] MemSkill_A_lock = new UISprite[4];
		/// <summary>
		/// Init fills the check sprites only for row A, so only this row has check children looked
		/// up.
		/// </summary>
		private UISprite[] MemSkill_A_check = new UISprite[4];
		
		/// <summary>
		/// Passive skill row, found as skill_B_0 to skill_B_3.
		/// </summary>
		private UIToggle[] MemSkill_B = new UIToggle[4];
		private UITexture[] MemSkill_B_tex = new UITexture[4];
		private UISprite[] MemSkill_B_cover = new UISprite[4];
		private UISprite[] MemSkill_B_lock = new UISprite[4];
		/// <summary>
		/// Init never assigns entries here, so they stay null; EquipDataSetting tests each entry
		/// for null before using it.
		/// </summary>
		private UISprite[] MemSkill_B_check = new UISprite[4];
		
		// buttons
		private UIButton MemCompete = null;
		private UILabel MemCompeteText = null;

        private UIButton MemEnchant = null;
		private UILabel MemEnchantText = null;

		private UIButton MemSale = null;
		private UILabel MemSaleText = null;
		
		/// <summary>
		/// Close (X) button; Init wires it to ClaseBtn.
		/// </summary>
		private UIButton MemClase = null;

        //Info
        private GameObject MemInfoObj = null;
        private UILabel MemHpText = null;
        private UILabel MemHpValueText = null;
        private UILabel MemHpValueUp = null;

        private UILabel MemArmorText = null;
        private UILabel MemArmorValueText = null;
        private UILabel MemArmorValueUp = null;

        private UILabel MemAtSpeedText = null;
        private UILabel MemAtSpeedValueText = null;
        private UILabel MemAtSpeedValueUp = null;

        private UILabel MemPowerText = null;
        private UILabel MemPowerValueText = null;
        private UILabel MemPowerValueUp = null;

        /// <summary>
        /// Two local x positions for the stat value labels: SetCharaterData uses this one for any
        /// non-zero type, leaving room for the "up" labels.
        /// </summary>
        private Vector3 MemSmeltValue = new Vector3(222f, 0f, 0f);
        /// <summary>
        /// Used for type 0 and by SoidierDataSetting, where the "up" labels are emptied.
        /// </summary>
        private Vector3 MemNSmeltValue = new Vector3(282f, 0f, 0f);

        private UILabel MemSkillChoiceText = null;

		// information
		//캐릭터
		private UILabel MemCharacterEnchant = null;
        private UISprite MemCharacterExp = null;
		private UILabel MemCharacterExpText = null;
		/// <summary>
		/// Public so other code can reach the "Gradation" button whose press, drag and click events
		/// rotate the model.
		/// </summary>
		public UIButton MemCharacterRotation;
		private UILabel MemCharacterLevel = null;
		private UILabel MemCharacterName = null;
		private UISprite MemCharacterRank = null;

		//아이콘
		private UISprite MemMaxLevel = null;
        /// <summary>
        /// The "back" sprite; a click goes to SkillToolTipBtn, which closes the tooltip for that
        /// name.
        /// </summary>
        private UISprite MemBackBtn = null;

        /// <summary>
        /// Weapon (tex0) and armor (tex1) slots; empty slots show texture numbers 1 and 2 and carry
        /// a null tooltip parameter.
        /// </summary>
        private GameObject MemItemObj = null;
		private UITexture MemItemOneTex = null;
        private UITexture MemItemTwoTex = null;

        private UILabel MemItemOneEnchant = null;
        private UILabel MemItemTwoEnchant = null;

        private GameObject MemSkillObj = null;

		//--------------------------------
		// Player Open 변수
		//--------------------------------
		
		private int    MemCurrentType = 0;
        /// <summary>
        /// Local position of the enchant label captured in Init; CloseEnchantName moves the label
        /// back here after OpenEnchantname has lifted it to y 345.
        /// </summary>
        private Vector3 MemEnchantNamePos =  Vector3.zero;
		/// <summary>
		/// Inventory window taken from MemGUIList by BeforeLoading; the sale and enchant handlers
		/// call Clase on its MemParticipate.
		/// </summary>
		private CUI_SoldierInventory MemInventory_MyUpper = null; 		//상위 이너벤토리 

		/// <summary>
		/// Camera object made by CameraSetting on each data setup and destroyed by CameraOff.
		/// </summary>
		private GameObject MemMyCamera = null;
		/// <summary>
		/// The "Popup_Character" child; its local y is put back to 0 by SetCharaterData and Close.
		/// </summary>
		private GameObject MemObj = null;
       	/// <summary>
       	/// Model object from CLoaderCharacterManager; while it is null BeforeLoading stays in its
       	/// loading step.
       	/// </summary>
       	private GameObject MemModel = null;

		/// <summary>
		/// The first gate in BeforeLoading: while it is null, that method only selects data and
		/// returns false. Close clears it so the next opening starts over.
		/// </summary>
		private CSoldierDataBase MemEquipSettingData = null;
		/// <summary>
		/// Set by EquipDataSetting and cleared by CompeteBtn.
		/// </summary>
		private CSoldierDataBase MemSoltSettingData = null;
		/// <summary>
		/// Soldier data for the scroll view; BeforeLoading reads its mercenaryBase_ to load the
		/// model.
		/// </summary>
		private CSoldierDataBase MemScollSettingData = null;

		/// <summary>
		/// Ambient light saved before each setup forces a gray of 0.412; ClaseBtn restores it.
		/// Every setup call overwrites the saved value with whatever is current at that moment.
		/// </summary>
		private Color MemAmbientLight = Color.black;
		
		/// <summary>
		/// ON is set by the three data setters and LOAD by CharacterUpDate after it binds a model;
		/// CharacterUpDate acts only in ON, so it binds once per setup.
		/// </summary>
		public enum eCharacterLoadState
		{
			NONE = 0,
			ON = 1,
			LOAD = 2,
			
		}
        public eCharacterLoadState MemCharLoadState
        {
            get;
            set;
        }
        public enum eSoldierLoadState
        {
            NONE = 0,
            ON = 1,
            LOAD = 2,
        }
        public eSoldierLoadState MemSoldierLoadState
        {
            get;
            set;
        }

		/// <summary>
		/// Handle returned by the character loader; 0 means no load has been requested, which makes
		/// BeforeLoading ask for one.
		/// </summary>
		private int MemModelNumber = 0;

		/// <summary>
		/// Mercenary base of the model being shown: null for the hero, otherwise it supplies the
		/// town scale and the camera id.
		/// </summary>
		private CMercenaryBase  BeforeLoadData = null;

		/// <summary>
		/// Pointer x from the previous drag event and the current one; their difference drives the
		/// rotation.
		/// </summary>
		private float  startposition_1 = 0.0f;
		private float  startposition_2 = 0.0f;	

		//-----------------------------------------------------------------------------------
		// [ 메소드 ]
		//-----------------------------------------------------------------------------------
		// GameObject Push
		List<GameObject> MemEZGUI = new List<GameObject>();
		/// <summary>
		/// Adds every descendant of t_ to MemEZGUI in depth-first pre-order, without t_ itself: a
		/// root with child A, and A with child B, yields [A, B]. Results append to the list, so
		/// Init clears it before each walk to avoid duplicates.
		/// </summary>
		private void SetChildGameObject( Transform t_ )
		{
			for( int i = 0 ; i < t_.childCount; i++ )
			{
				Transform tCur = t_.GetChild(i);
				
				// add list
				MemEZGUI.Add( tCur.gameObject );
				
				SetChildGameObject(tCur);
			}
		}

		/// <summary>
		/// Returns the compete button cached by Init; it is null if Init has only ever run in the
		/// collection popup state.
		/// </summary>
		public UIButton GetCompeteObj()
		{
			return MemCompete;
		}
		//--------------------------------
		// 초기화
		//--------------------------------
		public override void Init ()
		{						
            // FindChild returns null for a missing path, so reading .gameObject then throws; the
            // window must contain a "Popup_Character" child.
            MemObj = MemWin.transform.FindChild("Popup_Character").gameObject;

			// Clearing first keeps a repeated Init from holding objects from an earlier walk.
			MemEZGUI.Clear();
			SetChildGameObject( MemWin.transform );

			// In the collection popup state no widgets are cached and no handlers are wired, so
			// the widget fields keep whatever they held before, which is null if this is the first
			// Init.
			if( CPopupManager.GetInstance.MemCharPopUpState != CPopupManager.CharPopUpState.CollectionPopUp )
			{
				foreach( GameObject tCur in MemEZGUI )
				{
					// Matching is by GameObject name across the whole tree; if two descendants
					// share a name, the one later in walk order overwrites the earlier.
					switch( tCur.name )
					{
                        case "Botton_Compete":
                            {
                                MemCompete = tCur.GetComponent<UIButton>();
                                MemCompeteText = MemCompete.transform.FindChild("text").GetComponent<UILabel>();
                                // Each UIEventListener.Get returns the listener on that object,
                                // and assigning onClick replaces any earlier handler rather than
                                // adding to it.
                                UIEventListener.Get(MemCompete.gameObject).onClick = CompeteBtn;
                            }break;
                        case "Botton_Enchant":
						    {
								MemEnchant = tCur.GetComponent<UIButton>();
                                MemEnchantText = MemEnchant.transform.FindChild("text").GetComponent<UILabel>();
								UIEventListener.Get(MemEnchant.gameObject).onClick = ToEnchantBtn;

                            }break;
						case "Botton_Sale":
						    {
						        MemSale = tCur.GetComponent<UIButton>();
                                MemSaleText = MemSale.transform.FindChild("text").GetComponent<UILabel>();
								UIEventListener.Get(MemSale.gameObject).onClick = ToSaleBtn;
						    }break;
						
						case "Botton_X":
                            {
   							    MemClase = tCur.GetComponent<UIButton>();
							    UIEventListener.Get(MemClase.gameObject).onClick = ClaseBtn;
						    }break;

					    #region Info
					    // All four stat rows follow one layout: name label, then "value" and "up"
					    // children under it.
					    case "Info":
						    {
							    MemInfoObj = tCur.gameObject;
                                MemHpText = MemInfoObj.transform.FindChild("hp").GetComponent<UILabel>();
                                MemHpValueText = MemHpText.transform.FindChild("value").GetComponent<UILabel>();
                                MemHpValueUp = MemHpText.transform.FindChild("up").GetComponent<UILabel>();

                                MemArmorText = MemInfoObj.transform.FindChild("armor").GetComponent<UILabel>();
                                MemArmorValueText = MemArmorText.transform.FindChild("value").GetComponent<UILabel>();
                                MemArmorValueUp = MemArmorText.transform.FindChild("up").GetComponent<UILabel>();

                                MemAtSpeedText = MemInfoObj.transform.FindChild("attackspeed").GetComponent<UILabel>();
                                MemAtSpeedValueText = MemAtSpeedText.transform.FindChild("value").GetComponent<UILabel>();
                                MemAtSpeedValueUp = MemAtSpeedText.transform.FindChild("up").GetComponent<UILabel>();

                                MemPowerText = MemInfoObj.transform.FindChild("power").GetComponent<UILabel>();
                                MemPowerValueText = MemPowerText.transform.FindChild("value").GetComponent<UILabel>();
                                MemPowerValueUp = MemPowerText.transform.FindChild("up").GetComponent<UILabel>();
						    }break;
					    #endregion

                        #region Item
                        case "Item":
                            {
                                MemItemObj = tCur.gameObject;
                                MemItemOneTex = MemItemObj.transform.FindChild("tex0").GetComponent<UITexture>();
                                // The "tex0/up" path finds the "up" label nested under tex0 in a
                                // single lookup.
                                MemItemOneEnchant = MemItemObj.transform.FindChild("tex0/up").GetComponent<UILabel>();

                                MemItemTwoTex = MemItemObj.transform.FindChild("tex1").GetComponent<UITexture>();
                                MemItemTwoEnchant = MemItemObj.transform.FindChild("tex1/up").GetComponent<UILabel>();
                                
                            }break;
 					    #endregion

						#region Skill
						case "Skill":
						    {
							    MemSkillObj = tCur.gameObject;
								
                                MemSkill_A[0] = MemSkillObj.transform.FindChild("skill_A_0").GetComponent<UIToggle>();
                                MemSkill_A[1] = MemSkillObj.transform.FindChild("skill_A_1").GetComponent<UIToggle>();
                                MemSkill_A[2] = MemSkillObj.transform.FindChild("skill_A_2").GetComponent<UIToggle>();
                                MemSkill_A[3] = MemSkillObj.transform.FindChild("skill_A_3").GetComponent<UIToggle>();
                                
								// Count() on the array is 4, so all four active slots get their
								// check, cover, lock and icon children.
								for( int cur = 0; cur < MemSkill_A.Count(); cur++ )
								{
									MemSkill_A_check[cur] = MemSkill_A[cur].transform.FindChild("check").GetComponent<UISprite>();
									MemSkill_A_cover[cur] = MemSkill_A[cur].transform.FindChild("cover").GetComponent<UISprite>();
									MemSkill_A_lock[cur] = MemSkill_A[cur].transform.FindChild("lock").GetComponent<UISprite>();
									MemSkill_A_tex[cur] = MemSkill_A[cur].transform.FindChild("tex").GetComponent<UITexture>();
								}

                                MemSkill_B[0] = MemSkillObj.transform.FindChild("skill_B_0").GetComponent<UIToggle>();
                                MemSkill_B[1] = MemSkillObj.transform.FindChild("skill_B_1").GetComponent<UIToggle>();
                                MemSkill_B[2] = MemSkillObj.transform.FindChild("skill_B_2").GetComponent<UIToggle>();
                                MemSkill_B[3] = MemSkillObj.transform.FindChild("skill_B_3").GetComponent<UIToggle>();
								
								// The bound is row A's length, which is also 4; row B has no
								// "check" lookup.
								for( int cur = 0; cur < MemSkill_A.Count(); cur++ )
								{
                                    MemSkill_B_cover[cur] = MemSkill_B[cur].transform.FindChild("cover").GetComponent<UISprite>();
                                    MemSkill_B_lock[cur] = MemSkill_B[cur].transform.FindChild("lock").GetComponent<UISprite>();
                                    MemSkill_B_tex[cur] = MemSkill_B[cur].transform.FindChild("tex").GetComponent<UITexture>();
								}
						    }break;
						#endregion
                        
                        #region Enchant
						
						case "text_Enchant":
						    {
							    MemEnchantName = tCur.GetComponent<UILabel>();
							    // Captured here so CloseEnchantName can undo the move done by
							    // OpenEnchantname.
							    MemEnchantNamePos = MemEnchantName.transform.localPosition;
						    }break;

                        #endregion

                        #region Icon

                        case "Icon_Level30":
						    {
							    MemMaxLevel = tCur.GetComponent<UISprite>();
						    }break;
                        case "back":
                            {
                                MemBackBtn = tCur.GetComponent<UISprite>();
                                // The click carries no parameter, so SkillToolTipBtn sees null and
                                // takes its "back" case, which closes the tooltip.
                                UIEventListener.Get(MemBackBtn.gameObject).onClick = SkillToolTipBtn;
                            }break;
						#endregion

						#region Info_Chr
						case "Info_Character":
						    {
							    MemCharacterEnchant = tCur.transform.FindChild( "enchant" ).GetComponent<UILabel>();
							    MemCharacterExp = tCur.transform.FindChild( "exp" ).GetComponent<UISprite>();
							    MemCharacterExpText = tCur.transform.FindChild( "exp_text" ).GetComponent<UILabel>();
						
							    // Press starts a drag at OnePonit, drag rotates at TwoPonit, and
							    // click ends it at EndPonit, all through CharModelRotState.
							    MemCharacterRotation = tCur.transform.FindChild ("Gradation").GetComponent <UIButton>();
							    UIEventListener.Get(MemCharacterRotation.gameObject).onPress = CharModelRotDelegateOne;
								UIEventListener.Get(MemCharacterRotation.gameObject).onDrag = CharModelRotDelegateTwo;
								UIEventListener.Get(MemCharacterRotation.gameObject).onClick = CharModelRotDelegateThree;
							
							    MemCharacterLevel = tCur.transform.FindChild( "level" ).GetComponent<UILabel>();
							    MemCharacterName = tCur.transform.FindChild( "name" ).GetComponent<UILabel>();
							    MemCharacterRank = tCur.transform.FindChild( "rank" ).GetComponent<UISprite>();
						    }break;
						#endregion
					}
				}
			}
		}

		//--------------------------------
		// 열기
		//--------------------------------
		public	override void Open()
		{
			//캐릭터							
			CCharacterPopUpData Data = CPopupManager.GetInstance.GetCharPopData();

			//마이캐릭터
			if( CPopupManager.GetInstance.MemCharPopUpState == CPopupManager.CharPopUpState.MyCharaterPopUp )
			{
				// The hero view is filled only in MyCharaterPopUp; the state is a single value, so
				// at most one of the three setup calls runs, and none runs in the collection
				// state.
				SetCharaterData(Data.MemType);
			}

			if( CPopupManager.GetInstance.MemCharPopUpState == CPopupManager.CharPopUpState.SoldierScrollPopUp )
			{
                SoidierDataSetting( Data.MemScrollData );
			}
			else if( CPopupManager.GetInstance.MemCharPopUpState == CPopupManager.CharPopUpState.SoldierEquipPopUp )
			{
                EquipDataSetting( Data.MemEquipData );
			}
			
			// The base Open runs after the labels are filled.
			base.Open();
		}

		
		/// <summary>
		/// Works in three steps over repeated calls, returning false until it is done: first it
		/// selects setting data, then it obtains a model, then it scales and places the model and
		/// loads a camera before returning true. In the collection state the second step returns
		/// true without a model. In the equip state a null MemEquipData keeps MemEquipSettingData
		/// null, so the first step repeats.
		/// </summary>
		public override bool BeforeLoading()
		{
			//인벤토리
			if( MemInventory_MyUpper == null && CPopupManager.GetInstance.MemCharPopUpState != CPopupManager.CharPopUpState.CollectionPopUp )
			{
				// The dictionary indexer throws if "InventoryWin" is missing; the as cast gives
				// null if the entry is another window type.
				MemInventory_MyUpper = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
			}
			
			//캐릭터셋팅
			if( MemEquipSettingData == null )
			{
				CCharacterPopUpData Data = CPopupManager.GetInstance.GetCharPopData();

				if( CPopupManager.GetInstance.MemCharPopUpState == CPopupManager.CharPopUpState.MyCharaterPopUp )
				{
					MemCurrentType = Data.MemType;
                    // A new empty CSoldierDataBase is assigned only so the null test above passes
                    // on the next call; the hero view takes no data from it.
                    MemEquipSettingData = new CSoldierDataBase();
				}
					
				if( CPopupManager.GetInstance.MemCharPopUpState == CPopupManager.CharPopUpState.SoldierScrollPopUp )
				{
					MemScollSettingData = Data.MemScrollData;
                    MemEquipSettingData = new CSoldierDataBase();
				}
					
				if( CPopupManager.GetInstance.MemCharPopUpState == CPopupManager.CharPopUpState.SoldierEquipPopUp )
				{
					MemEquipSettingData = Data.MemEquipData;
				}
				
				// Returns false even after assigning data, so the model step runs on a later call.
				return false;
			}
			
			if( null == MemModel )
			{
				switch( CPopupManager.GetInstance.MemCharPopUpState )
				{
				   case CPopupManager.CharPopUpState.MyCharaterPopUp:
			       {
						// Type 0 asks the loader for the player's own object code only when no
						// handle exists yet; types 1, 5 and 2 reuse the current handle, and any
						// other type leaves MemModel null, so this step repeats on the next call.
						if (MemCurrentType == 0)
						{
							BeforeLoadData = null;

							if( MemModelNumber == 0 )
							{
							MemModelNumber = CLoaderCharacterManager.GetInstance.CharacterLoad( CPlayerManager.GetInstance.MyPlayerData.MemObjectCode, CharacterLoadType.Town ,CPlayerManager.GetInstance.MyPlayerData.MemID);
							}
							MemModel =  CLoaderCharacterManager.GetInstance.GetCharacterObject(MemModelNumber);
						}
						else if ( MemCurrentType == 1 )
						{
							MemModel = CLoaderCharacterManager.GetInstance.GetCharacterObject(MemModelNumber);
						}
						else if ( MemCurrentType == 5 )
						{
							MemModel =  CLoaderCharacterManager.GetInstance.GetCharacterObject(MemModelNumber);
						}
						else if (MemCurrentType == 2)
						{
							MemModel =  CLoaderCharacterManager.GetInstance.GetCharacterObject(MemModelNumber);
							
						}
						
				   }break;

				   case CPopupManager.CharPopUpState.SoldierScrollPopUp:
					{
                        // The cast to ushort keeps only the low 16 bits of MemId, so an id of
                        // 70000 would load 70000 − 65536 = 4464.
                        BeforeLoadData = MemScollSettingData.mercenaryBase_;

						if( MemModelNumber == 0 )
						{
							MemModelNumber = CLoaderCharacterManager.GetInstance.AnotherCharacterLoad((ushort)MemScollSettingData.mercenaryBase_.MemId,CharacterLoadType.Town);
						}

						MemModel =   CLoaderCharacterManager.GetInstance.GetCharacterObject(MemModelNumber);
					}break;
						
				   case CPopupManager.CharPopUpState.SoldierEquipPopUp:
				   {
                        // Records the base so the scale and the camera id below come from this
                        // mercenary.
                        BeforeLoadData = MemEquipSettingData.mercenaryBase_;
						if( MemModelNumber == 0 )
						{
							MemModelNumber = CLoaderCharacterManager.GetInstance.AnotherCharacterLoad((ushort)MemEquipSettingData.mercenaryBase_.MemId,CharacterLoadType.Town);
						}
						MemModel =  CLoaderCharacterManager.GetInstance.GetCharacterObject(MemModelNumber);

                    }break;
							
				   // Collection mode reports ready at once, so no model is placed and no camera is
				   // loaded.
				   case CPopupManager.CharPopUpState.CollectionPopUp:
						return true;
					        				   
				}
				// Returns false after requesting the model, so placement happens on the next call;
				// if GetCharacterObject yields null, the method keeps returning false.
				return false;
			}
            
                // The hero uses a fixed scale of 1.3 on every axis; a mercenary with MemTownScale
                // 0.8 gets (0.8, 0.8, 0.8).
                if( BeforeLoadData == null )
            MemModel.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                else
                    MemModel.transform.localScale = new Vector3(1f * (BeforeLoadData.MemTownScale), 1f * (BeforeLoadData.MemTownScale), 1f * (BeforeLoadData.MemTownScale));

			// The model is placed at world (-2000, 0, 900) and turned 180 degrees about the
			// vertical axis.
			MemModel.transform.position = new Vector3(-2000f,0f,  900f);
			MemModel.transform.eulerAngles = new Vector3(0f, 180f, 0f);
						

			// Every type falls back to id 0 when there is no mercenary base, which only the scroll
			// and equip states set.
			switch( MemCurrentType )
				{
				// Type 0 and any type not listed (such as 2) use the CharacterPopup camera; types
				// 1, 3, 4 and 5 use CharacterEnchant.
				case 0:
                    if (BeforeLoadData == null)
                        CLoaderCameraManager.GetInstance.CameraLoad(CLoaderCameraManager.CAMERA_LOAD_TYPE.CharacterPopup, MemModel, 0);
                    else
                        CLoaderCameraManager.GetInstance.CameraLoad(CLoaderCameraManager.CAMERA_LOAD_TYPE.CharacterPopup, MemModel,BeforeLoadData.MemId);
				   break;
				case 1:
				case 3:
				case 4:
				case 5:
                    if (BeforeLoadData == null)
                        CLoaderCameraManager.GetInstance.CameraLoad(CLoaderCameraManager.CAMERA_LOAD_TYPE.CharacterEnchant, MemModel, 0);
                    else
					CLoaderCameraManager.GetInstance.CameraLoad(CLoaderCameraManager.CAMERA_LOAD_TYPE.CharacterEnchant, MemModel,BeforeLoadData.MemId);
				   break;
				default:
                    if (BeforeLoadData == null)
                        CLoaderCameraManager.GetInstance.CameraLoad(CLoaderCameraManager.CAMERA_LOAD_TYPE.CharacterPopup, MemModel, 0);
                    else
					CLoaderCameraManager.GetInstance.CameraLoad(CLoaderCameraManager.CAMERA_LOAD_TYPE.CharacterPopup, MemModel,BeforeLoadData.MemId);
					break;
				}
			
			// Returned only after scale, position and camera are set.
			return true;
		}

		/// <summary>
		/// The per-frame hook has an empty body, so binding and rotation happen only through
		/// CharacterUpDate and the input events.
		/// </summary>
		public override void Update()
		{
		
		}

		/// <summary>
		/// Forwards to CharacterUpDate and adds nothing.
		/// </summary>
		public void CharUpData()
		{
			CharacterUpDate();
		}
        
		//--------------------------------
		// 닫기
		//--------------------------------
		public override void Close()
		{			
			//Member Clear------------------------
            BeforeLoadData = null;

			// Removes the cameras created through CLoaderCameraManager; the MemMyCamera made by
			// CameraSetting is handled separately by CameraOff.
			CLoaderCameraManager.GetInstance.CameraAllDelete();

			// Puts the panel back to local y 0, undoing the -50 shift used by the non-zero-type
			// path of SetCharaterData.
			MemObj.transform.localPosition = new Vector3(MemObj.transform.localPosition.x, 0f, MemObj.transform.localPosition.z);
			// Only the object reference is dropped; MemModelNumber is kept, so a later
			// BeforeLoading fetches the same handle again unless DestroyMyCharacterModel has reset
			// it.
			MemModel = null;

			// Clearing this makes the next BeforeLoading restart at its data step.
			MemEquipSettingData = null;
			//--------------------------------	

			base.Close();
		}

		/// <summary>
		/// true activates the compete, enchant and sale buttons together with their labels; false
		/// deactivates all six.
		/// </summary>
		private void PopBtn(bool hide_)
		{
            MemCompete.gameObject.SetActive(hide_);
            MemCompeteText.gameObject.SetActive(hide_);

			MemEnchant.gameObject.SetActive(hide_);
			MemEnchantText.gameObject.SetActive(hide_);

			MemSale.gameObject.SetActive(hide_);
			MemSaleText.gameObject.SetActive(hide_);

		}

		//--------------------------------
		// Set Data
		//--------------------------------
		public void SetCharaterData( byte type_ )
		{
			// The current ambient light is saved first, so ClaseBtn can restore it after the gray
			// override.
			MemAmbientLight = RenderSettings.ambientLight;
			RenderSettings.ambientLight = new Color(0.412f, 0.412f, 0.412f);

			// Creates a fresh camera object on every call; CameraOff destroys it.
			CameraSetting();
			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).SetPosition_Status(new Vector3(0f, 0f, 0f));
		
			// Clears the highlight left by earlier tooltip clicks on the first two active slots.
			MemSkill_A[0].value = false;
			MemSkill_A[1].value = false;
			MemEquipSettingData = null;
			// ON lets the next CharacterUpDate bind the model once.
			MemCharLoadState = eCharacterLoadState.ON;

			// The hero view never shows the compete, enchant or sale buttons.
			PopBtn( false );
			
            MemObj.transform.localPosition = new Vector3(MemObj.transform.localPosition.x, 0f, MemObj.transform.localPosition.z);
			
			MemEnchantName.gameObject.SetActive( false );

			CMyCharacter Data = null;

			CCharacterData MemCharecterData = null;
			CEquipData MemEquipData = null;

			// Five entries: in the type 0 path index 0 holds the general skill and indexes 1 to 4
			// the skill list entries, one per UI slot.
			CSkillData[] MemSkillData = new CSkillData[5];

			float MemHpData = 0f;
			float MemPowerData = 0f;
			float MemArmorPointData = 0f;

			MemCurrentType = type_;
			// Type 0 is the player's own hero; every other value takes the else branch.
			if( MemCurrentType == 0 )
			{
                ////Enchant
                MemHpValueText.transform.localPosition = MemNSmeltValue;
                MemArmorValueText.transform.localPosition = MemNSmeltValue;
                MemAtSpeedValueText.transform.localPosition = MemNSmeltValue;
                MemPowerValueText.transform.localPosition = MemNSmeltValue;
                //Enchant

				Data = CPlayerManager.GetInstance.MyPlayerData;
				MemCharecterData =	COtherXMLParser.GetInstance.GetCharacterData( Data.MemObjectCode );
				MemEquipData = CInventoryManager.GetInstance.MemEquip;

				CExpData DaTa = COtherXMLParser.GetInstance.GetExpData((short)CPlayerManager.GetInstance.MyPlayerData.GetLevel());
				CExpData NextData = COtherXMLParser.GetInstance.GetExpData((short)(CPlayerManager.GetInstance.MyPlayerData.GetLevel()+1));

				// Progress inside the current level: with level exp 1000, next level 1500 and
				// current exp 1200, the fraction is 200 / 500 = 0.4.
				float EXPData =(float)( Data.GetExp() - DaTa.MemCharacterExp )/ (float)(NextData.MemCharacterExp - DaTa.MemCharacterExp);
				
				MemCharacterEnchant.text = string.Empty;	MemCharacterExp.fillAmount = EXPData;
				// Floor(0.4 × 100) = 40 gives the text "40%".
				MemCharacterExpText.text = Mathf.Floor(EXPData*100f).ToString("F0") + "%";
			
				MemCharacterLevel.text = "LV." + Data.GetLevel();
				MemCharacterName.text = Data.MemNickName;

				// The max-level icon follows MemLevel, while the level label uses GetLevel().
				if( Data.MemLevel == 20 )
					MemMaxLevel.gameObject.SetActive( true );
				else
					MemMaxLevel.gameObject.SetActive( false );

                // The power label shows the general skill's MemDamageMin, and the HP label is the
                // fixed text "1000".
                CSkillData Skilldata = COtherXMLParser.GetInstance.GetSkillData(MemCharecterData.MemGeneralSkill);

				MemHpValueText.text = "1000";	MemArmorValueText.text= MemCharecterData.MemDefense.ToString();
				MemPowerValueText.text = Skilldata.MemDamageMin.ToString() ; 

				MemAtSpeedValueText.text = MemCharecterData.MemPuIncreaseAct.ToString();

				MemHpValueUp.text = string.Empty; MemArmorValueUp.text = string.Empty; MemAtSpeedValueUp.text = string.Empty; MemPowerValueUp.text = string.Empty; 

				// Starts from the empty-slot textures 1 and 2; an equipped item replaces them
				// below.
				MemItemOneTex.sellectTextureNum = 1; MemItemTwoTex.sellectTextureNum = 2;
		
				COwnItem Weapon = MemEquipData.GetEquipItem(CBaseItem.eEquipType.WEAPON);
				COwnItem Armor = MemEquipData.GetEquipItem(CBaseItem.eEquipType.ARMOR);

                // An equipped weapon shows its UI texture, an enchant number only when
                // MemEnchantSlot is non-zero, and passes its base item as the tooltip parameter;
                // an empty slot sets the parameter to null, which makes ItemToolTipBtn return
                // early.
                if (Weapon != null)
                {
                    MemItemOneTex.sellectTextureNum = Weapon.MemBaseItem.MemUINumber;

                    if (Weapon.MemEnchantSlot != 0)
                    {
                        MemItemOneEnchant.text = Weapon.MemEnchantSlot.ToString();
                    }
                    else
                    {
                        MemItemOneEnchant.text = string.Empty;
                    }
                    UIEventListener.Get(MemItemOneTex.gameObject).onClick = ItemToolTipBtn;
                    UIEventListener.Get(MemItemOneTex.gameObject).parameter = Weapon.MemBaseItem;
                }
                else
                {
                    MemItemOneEnchant.text = string.Empty;
                    MemItemOneTex.sellectTextureNum = 1;
                    UIEventListener.Get(MemItemOneTex.gameObject).parameter = null;
                }

				// The armor slot follows the same rules as the weapon slot, using texture 2 when
				// empty.
				if (Armor != null )
				{
                    MemItemTwoTex.sellectTextureNum = Armor.MemBaseItem.MemUINumber;

                    if (Armor.MemEnchantSlot != 0)
                    {
                        MemItemTwoEnchant.text = Armor.MemEnchantSlot.ToString();
                    }
                    else
                    {
                        MemItemTwoEnchant.text = string.Empty;
                    }
                    UIEventListener.Get(MemItemTwoTex.gameObject).onClick = ItemToolTipBtn;
                    UIEventListener.Get(MemItemTwoTex.gameObject).parameter = Armor.MemBaseItem;
				}
                else
                {
                    MemItemTwoEnchant.text = string.Empty;
                    MemItemTwoTex.sellectTextureNum = 2;
                    UIEventListener.Get(MemItemTwoTex.gameObject).parameter = null;
                }

                // Skill list entry i goes to MemSkillData[i + 1] and UI slot i, so the list can
                // hold at most four entries, matching the four slots.
                MemSkillData[0] = COtherXMLParser.GetInstance.GetSkillData(MemCharecterData.MemGeneralSkill);

				for( int i = 0 ; i < MemCharecterData.MemSkillList.Count ; i++ )
                    {
					MemSkillData[i+1] =	COtherXMLParser.GetInstance.GetSkillData(MemCharecterData.MemSkillList[i]);
							
                    // Each slot carries its own CSkillData, which PlayerSkillToolTipBtn casts back
                    // when clicked.
                    UIEventListener.Get(MemSkill_A[i].gameObject).parameter = MemSkillData[i + 1];
                    UIEventListener.Get(MemSkill_A[i].gameObject).onClick = PlayerSkillToolTipBtn;
                    MemSkill_A_tex[i].sellectTextureNum = MemSkillData[i + 1].MemImageNum;
                }

				// The passive row gets fixed texture numbers for object codes 1 and 3 only; other
				// codes keep whatever textures the row already had.
				if( Data.MemObjectCode == 1 )
				{
					MemSkill_B_tex[0].sellectTextureNum = 224;	MemSkill_B_tex[1].sellectTextureNum = 225; MemSkill_B_tex[2].sellectTextureNum = 226; MemSkill_B_tex[3].sellectTextureNum = 229;
				}
				else if( Data.MemObjectCode == 3 )
				{
					MemSkill_B_tex[0].sellectTextureNum = 225;	MemSkill_B_tex[1].sellectTextureNum = 227; MemSkill_B_tex[2].sellectTextureNum = 229; MemSkill_B_tex[3].sellectTextureNum = 233;
				}
                // Slots 0 and 1 show with no cover or lock; slots 2 and 3 hide the check and
                // disable the toggle component, and every passive toggle is disabled so clicks do
                // not flip it.
                for( int i = 0 ; i < 4; i++ )
                {
					if( i == 0 || i == 1 )
					{	MemSkill_A_cover[i].gameObject.SetActive( false ); MemSkill_A_lock[i].gameObject.SetActive( false );	}
					else
					{ 	MemSkill_A_check[i].gameObject.SetActive( false ); MemSkill_A[i].enabled = false;	}
					
					MemSkill_B[i].enabled = false;
				}
			}
			else
			{
				Data = CPlayerManager.GetInstance.MyPlayerData;

                ////Enchant
                MemHpValueText.transform.localPosition = MemSmeltValue;
                MemArmorValueText.transform.localPosition = MemSmeltValue;
                MemAtSpeedValueText.transform.localPosition = MemSmeltValue;
                MemPowerValueText.transform.localPosition = MemSmeltValue;
                //Enchant
								
				CSoldierDataBase MemSoldierData = null;
                
				MemEquipSettingData = MemSoldierData;

				//없으면 리턴
				if( null == MemSoldierData )
				{return;}
                
                // Shifts the panel down by 50 local units, the offset that Close resets.
                MemObj.transform.localPosition = new Vector3(MemObj.transform.localPosition.x, -50, MemObj.transform.localPosition.z);
                MemEnchantName.gameObject.SetActive( true );

				for( int i = 0 ; i < MemSoldierData.mercenaryBase_.MemSkillList.Count ; i++ )
				{
					MemSkillData[i] =	COtherXMLParser.GetInstance.GetSkillData(MemSoldierData.mercenaryBase_.MemSkillList[i]);
				}
                
				MemHpData = 0f;

				MemArmorPointData = 0f;
				MemPowerData = 0f;

				// HP is base + per-level × (level − 1) + per-enchant × enchant: with 500, 20 per
				// level at level 5 and 30 per enchant at +2, that is 500 + 80 + 60 = 640.
				MemHpData = (float)(MemSoldierData.mercenaryBase_.MemHp + MemSoldierData.mercenaryBase_.MemLevelHP*(MemSoldierData.level - 1) + ( MemSoldierData.mercenaryBase_.MemEnchantHP * MemSoldierData.enchant_ ));	
				// Power starts from the first listed skill's MemDamageMin and grows by its
				// MemLevelMultiple per level past 1, plus MemEnchantAttack per enchant.
				MemPowerData =(float)(COtherXMLParser.GetInstance.GetSkillData(MemSoldierData.mercenaryBase_.MemSkillList[0]).MemDamageMin + COtherXMLParser.GetInstance.GetSkillData(MemSoldierData.mercenaryBase_.MemSkillList[0]).MemLevelMultiple*(MemSoldierData.level - 1) + ( MemSoldierData.mercenaryBase_.MemEnchantAttack * MemSoldierData.enchant_ ));
				MemArmorPointData =(float)(MemSoldierData.mercenaryBase_.MemDefense+ MemSoldierData.mercenaryBase_.MemLevelDefense*(MemSoldierData.level - 1) + ( MemSoldierData.mercenaryBase_.MemEnchantDefense * MemSoldierData.enchant_ ));

				MemPowerValueText.text = string.Empty + MemPowerData;
				MemArmorValueText.text = string.Empty +  MemArmorPointData;
				MemHpValueText.text = string.Empty + MemHpData; 

				MemAtSpeedValueText.text = MemSoldierData.mercenaryBase_.MemIncreaseAct.ToString();

				UIEventListener.Get(MemSkill_A[0].gameObject).parameter = MemSoldierData;
				UIEventListener.Get(MemSkill_A[0].gameObject).onClick = SkillToolTipBtn;

				UIEventListener.Get(MemSkill_A[1].gameObject).parameter = MemSoldierData;
				UIEventListener.Get(MemSkill_A[1].gameObject).onClick = SkillToolTipBtn;
				
				UIEventListener.Get(MemSkill_B[0].gameObject).parameter = MemSoldierData;
				UIEventListener.Get(MemSkill_B[0].gameObject).onClick = SkillToolTipBtn;

				for( int i = 0 ; i < MemSkill_A_lock.Length ; i++ )
				{
					MemSkill_A_lock[i].gameObject.SetActive(false);	MemSkill_A_cover[i].gameObject.SetActive(false);	MemSkill_A_check[i].gameObject.SetActive(false);
					MemSkill_B_lock[i].gameObject.SetActive(false);	MemSkill_B_cover[i].gameObject.SetActive(false);
				}

				for( int i = 0 ; i < MemSoldierData.mercenaryBase_.MemSkillList.Count ; i++ )
				{
					MemSkill_A_tex[i].sellectTextureNum = MemSkillData[i].MemImageNum;					
				}
				// Slots from the list count up to 1 are hidden: a list of one skill hides slot 1,
				// and an empty list hides slots 0 and 1.
				for( int i = MemSoldierData.mercenaryBase_.MemSkillList.Count ; i < 2 ; i++ )
				{
					MemSkill_A_tex[i].gameObject.SetActive(false);	MemSkill_A_tex[i].sellectTextureNum = 0;
					MemSkill_A[i].gameObject.SetActive(false);	MemSkill_A_cover[i].gameObject.SetActive(false);	MemSkill_A_lock[i].gameObject.SetActive(false);
				}

				for( int i = 0 ; i < MemSoldierData.mercenaryBase_.MemPassiveSkill.Count; i++ )
				{ 	
					MemSkill_B_tex[i].sellectTextureNum = MemSkillData[i].MemImageNum;
				}
				
				for( int i = MemSoldierData.mercenaryBase_.MemPassiveSkill.Count ; i < 2 ; i++ )
				{ 	MemSkill_B_tex[i].gameObject.SetActive(false);	MemSkill_B_tex[i].sellectTextureNum = 0;
					MemSkill_B[i].gameObject.SetActive(false);	MemSkill_B_cover[i].gameObject.SetActive(false);	MemSkill_B_lock[i].gameObject.SetActive(false);}
				
				if( MemSkillData[3] == null )
				{ 	MemSkill_B_tex[1].sellectTextureNum = 0;	MemSkill_B_tex[0].gameObject.SetActive(false);	MemSkill_B[0].gameObject.SetActive(false); }
				else
				{
					MemSkill_B_tex[1].sellectTextureNum = MemSkillData[3].MemImageNum;
				}
					
				if( MemSkillData[4] == null )
				{ 	MemSkill_B_tex[1].sellectTextureNum = 0;	MemSkill_B_tex[1].gameObject.SetActive(false);	MemSkill_B[1].gameObject.SetActive(false); }
				else
				{
					MemSkill_B_tex[1].sellectTextureNum = MemSkillData[4].MemImageNum;
				}
					
				MemSkill_A_tex[2].gameObject.SetActive(false);	MemSkill_A_tex[3].gameObject.SetActive(false);
				MemSkill_B_tex[2].gameObject.SetActive(false);	MemSkill_B_tex[3].gameObject.SetActive(false);

				MemSkill_A[2].gameObject.SetActive(false);	MemSkill_A[3].gameObject.SetActive(false);
				MemSkill_B[2].gameObject.SetActive(false);	MemSkill_B[3].gameObject.SetActive(false);				


				CExpData DaTa = COtherXMLParser.GetInstance.GetExpData((short)MemSoldierData.level);
				CExpData NextData = COtherXMLParser.GetInstance.GetExpData((short)(MemSoldierData.level+1));
				// Mathf.Min over a one-element array returns that element unchanged.
				float EXPData = Mathf.Min( new float[] {( (float)MemSoldierData.exp - DaTa.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank) ) / (float)(NextData.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank) - DaTa.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank))  });

				if( MemSoldierData.enchant_ == 0 )
					MemCharacterEnchant.text = string.Empty;
				else
					MemCharacterEnchant.text = "+" + MemSoldierData.enchant_;
				MemCharacterExp.fillAmount = EXPData;

				MemCharacterExpText.text = Mathf.Floor(((float)(MemSoldierData.exp*100))).ToString("F0") + "%";
				MemCharacterLevel.text = "LV."+(MemSoldierData.level);
				MemCharacterName.text = MemSoldierData.mercenaryBase_.MemName;

				if( MemCurrentType == 1 )
				{
					// Type 1 shows each per-enchant bonus in parentheses, for example "(+30)",
					// while the attack-speed bonus stays empty.
					MemHpValueUp.text = "(+" + MemSoldierData.mercenaryBase_.MemEnchantHP + ")"; MemArmorValueUp.text = "(+" + MemSoldierData.mercenaryBase_.MemEnchantDefense + ")"; MemAtSpeedValueUp.text = string.Empty; MemPowerValueUp.text = "(+"+ MemSoldierData.mercenaryBase_.MemEnchantAttack +")"; 
				}
				else if( MemCurrentType == 2 )
				{
					MemHpValueUp.text = string.Empty; MemArmorValueUp.text = string.Empty;	MemAtSpeedValueUp.text = string.Empty;	MemPowerValueUp.text = string.Empty; 
				}
				else
				{					
					MemHpValueUp.text = string.Empty; MemArmorValueUp.text = string.Empty; MemAtSpeedValueUp.text = string.Empty; MemPowerValueUp.text = string.Empty; 
				}

				MemItemOneTex.sellectTextureNum = 1;
				MemItemTwoTex.sellectTextureNum = 2;

				// Ranks 1 to 6 fill the rank sprite in steps of about one sixth; rank 3 fills
				// half, and other values leave the previous fill.
				int MercenaryRank = (int)MemSoldierData.mercenaryBase_.MemRank;
				switch( MercenaryRank )
				{
				case 1: MemCharacterRank.fillAmount = 0.17f; break;
				case 2: MemCharacterRank.fillAmount = 0.34f; break;
				case 3: MemCharacterRank.fillAmount = 0.5f; break;
				case 4: MemCharacterRank.fillAmount = 0.67f; break;
				case 5: MemCharacterRank.fillAmount = 0.84f; break;
				case 6: MemCharacterRank.fillAmount = 1f; break;
				}
				

				if( MemSoldierData.level == 20 )
					MemMaxLevel.gameObject.SetActive( true );
				else
					MemMaxLevel.gameObject.SetActive( false );
			}
		}
	
		/// <summary>
		/// With null data, builds the hero of class objcode_ from the equipped items and records
		/// their codes in MemWeaponEquip and MemArmorEquip, or 0 for an empty slot. Otherwise builds
		/// the mercenary from its create name and material, scaled by MemScale.
		/// </summary>
		public GameObject CharacterModelLoad( ushort objcode_, CSoldierDataBase data_ )
		{
			string FilePath = string.Empty;
			string MaterialPath = string.Empty;
			string BodyPath = string.Empty;
			
			GameObject res = null;

			if( data_ == null )
			{
				// The class prefix names the model and the class digit is the first digit of the
				// class's item codes, as in CZoneObject.
				switch( objcode_ )
				{
				// For example, class 3 uses prefix "ar" and class digit "3", so only item codes
				// starting with 3 match.
				case 2: FilePath = "ma"; MaterialPath = "2"; break;
				case 3: FilePath = "ar"; MaterialPath = "3"; break;
				case 4: FilePath = "th"; MaterialPath = "4"; break;
				// Any code other than 2, 3 or 4, 0 included, takes the default prefix and class
				// digit "1".
				default: FilePath = "wa"; MaterialPath = "1"; break;
				}

				CEquipData MemEquipData = CInventoryManager.GetInstance.MemEquip;
				COwnItem WeaponData = MemEquipData.GetEquipItem(CBaseItem.eEquipType.WEAPON);
				COwnItem ArmorData = MemEquipData.GetEquipItem(CBaseItem.eEquipType.ARMOR);
									
				if( WeaponData != null )
				{								
					// Compares the first decimal digit of the item code with the class digit: code
					// 30512 matches class "3". On a mismatch MemWeaponEquip keeps its previous
					// value.
					if( WeaponData.MemBaseItem.MemItemCode.ToString()[0] == MaterialPath[0]) 
					{
						MemWeaponEquip	= WeaponData.MemBaseItem.MemItemCode;
					}
				}
				else
				{	MemWeaponEquip	= 0;	}


				if( ArmorData != null )
				{
					// The armor's 3D body name is used only when its class digit matches, but the
					// armor code is recorded in MemArmorEquip either way.
					if( ArmorData.MemBaseItem.MemItemCode.ToString()[0] == MaterialPath[0]) 
					{
						BodyPath = ArmorData.MemBaseItem.MemItem3DName;
					}

					MemArmorEquip	= ArmorData.MemBaseItem.MemItemCode;
				}
				else
				{	MemArmorEquip = 0;	}						


				// Builds the config from the prefix plus "-tw" and the body name; the body part is
				// empty when no matching armor is worn.
				string strConfigPath = CLoaderCharacter.GetInstance.MixConfigCharacter(FilePath + "-tw", string.Empty, "character", BodyPath,string.Empty);
				res = CLoaderCharacter.GetInstance.ProcGameObjConfig(strConfigPath);
			
			}
			else
			{
				// A soldier model uses its own create name and material with a uniform scale:
				// MemScale 1.2 gives (1.2, 1.2, 1.2).
				res = CLoaderAnotherCharacter.GetInstance.ProcGameObjConfig(data_.mercenaryBase_.MemCreateName ,data_.mercenaryBase_.MemMaterial  , (Vector3.one * data_.mercenaryBase_.MemScale), "tw");
			}

			return res;
		}

		/// <summary>
		/// The loader caches are cleared on every call, which forgets every handle, so
		/// MemModelNumber goes back to 0 and BeforeLoading requests a new load.
		/// </summary>
		public void DestroyMyCharacterModel()
		{
            // Both loader caches are cleared before the local handle is reset, keeping the two in
            // step.
            CLoaderCharacterManager.GetInstance.CloneCharacterClear();
            CLoaderCharacterManager.GetInstance.AnotherCharacterMemoryClear();
            MemModelNumber = 0;

            // MemModel is cleared here only when a model was bound by CharacterUpDate; otherwise
            // it keeps its reference.
            if (null != MemMyCharacterModel)
			{
				// DestroyImmediate removes the object at once rather than at the end of the frame,
				// and its second argument allows asset objects to be destroyed too.
				UnityEngine.Object.DestroyImmediate(MemMyCharacterModel, true);
				MemMyCharacterModel = null;
                MemModel = null;
			}
		}
        
        /// <summary>
        /// Acts only in the ON state and moves to LOAD once a model is bound, so repeated calls do
        /// nothing until a setup method sets ON again. If no model object is found, the state stays
        /// ON and a later call tries again.
        /// </summary>
        public void CharacterUpDate()
        {
            if (MemCharLoadState == eCharacterLoadState.ON)
            {
                GameObject objdata = null;

                cSoldierEnchantData data = null;

                CSoldierDataBase DelaySoldierData = null;
                CSoldierDataBase DelayEnchantData = null;
                
				// The default label colour (0.18, 1, 0.33) equals Color32(46, 255, 85) used by
				// OpenEnchantname, since 46 / 255 ≈ 0.18 and 85 / 255 ≈ 0.33.
				MemEnchantName.color = new Color (0.18f, 1f, 0.33f, 1f);

				// Type 1 keeps the green colour with text 1526; type 5 switches to red with text
				// 1525.
				if( MemCurrentType == 1 )
				{
					MemEnchantName.text =  COtherGameTextXml.GetInstance.GetGameTextData(1526);
				}
				else if( MemCurrentType == 5 )
				{
					MemEnchantName.color = Color.red;
					MemEnchantName.text =  COtherGameTextXml.GetInstance.GetGameTextData(1525);
				}

				// Outside the collection state and for types other than 2 and 3, the equip setting
				// data becomes the value the Equip branch requires.
				if( MemCurrentType != 3 && MemCurrentType != 2 )
				{
					if( CPopupManager.GetInstance.MemCharPopUpState != CPopupManager.CharPopUpState.CollectionPopUp )
					{
						DelayEnchantData = MemEquipSettingData;
					}
				}
                
                // In the Char load state the current model is bound directly, whatever the type.
                if (CPopupManager.GetInstance.MemPopUpCharLoadState == CPopupManager.ePopUpCharLoadState.Char)
				{
                    objdata = MemModel;
                }
                else if (CPopupManager.GetInstance.MemPopUpCharLoadState == CPopupManager.ePopUpCharLoadState.Scroll)
				{

                    if (DelaySoldierData == null)
                        return;

                    objdata = MemModel;

				    CSoldierDataBase enchantdata;
					enchantdata = new CSoldierDataBase();
                    
				    if (data != null)
					{
						enchantdata = SoldierBaseData.GetInstance.LoadCardData(data.MemPk);
					}
				}
				else if( CPopupManager.GetInstance.MemPopUpCharLoadState == CPopupManager.ePopUpCharLoadState.Equip )
				{
					// The Equip load state binds nothing unless the equip setting data was taken
					// above, so for types 2 and 3 it returns with the state still ON.
					if( DelayEnchantData == null )
                        return;


					if( null != MemModel )
					{
						objdata = MemModel;
					}
				}
				else
				{
					CMercenaryBase xmlmercenary = COtherXMLParser.GetInstance.GetMercenaryData(data.MemID);					
					
					if (xmlmercenary == null)
					{
						if (DelaySoldierData != null)
						{
							xmlmercenary = DelaySoldierData.mercenaryBase_;

							if (xmlmercenary == null)
								return;
						}
						else
							return;
					}

                    objdata = MemModel;
				}
                // Binding starts the idle animation with no cross-fade and renames the object
                // "ModelCharacter".
                if ((GameObject)null != objdata)
                {
					MemMyCharacterModel = objdata;
					
					// anim
					MemMyCharacterModel.GetComponent<AnimationSupport> ().NoCrossFadeWaitPlay();
					MemMyCharacterModel.name = "ModelCharacter";
					
                    // LOAD stops later calls from binding again until a setup method sets ON.
                    MemCharLoadState = eCharacterLoadState.LOAD;
					
					// The viewport rect moves with the height ratio r: for type 0, y = 0.165 +
					// 0.035r and height = 0.555 − 0.05r, so r = 1 gives y 0.2 and height 0.505.
					// The other types sit 0.07 lower.
					if( MemCurrentType == 0 )
					{
						if( null != MemMyCamera )
							MemMyCamera.camera.rect = new Rect(0.2f , 0.165f + 0.035f * cResolution.GetInstance.GetCurrentRadio_Height2() , 0.219f , 0.555f - 0.05f * cResolution.GetInstance.GetCurrentRadio_Height2());
					}
					else if( MemCurrentType == 1  || MemCurrentType == 2  || MemCurrentType == 3  || MemCurrentType == 4 || MemCurrentType == 5 )
					{
						if( null != MemMyCamera )
							MemMyCamera.camera.rect = new Rect(0.2f , 0.095f + 0.035f * cResolution.GetInstance.GetCurrentRadio_Height2() , 0.219f , 0.555f - 0.05f * cResolution.GetInstance.GetCurrentRadio_Height2());
					}

                }
			}
		}
	
		/// <summary>
		/// Refuses when the shown soldier's pk matches any of the three registered soldiers,
		/// posting notice text 984; otherwise it runs the same teardown as the enchant button.
		/// </summary>
		private void ToSaleBtn( GameObject ptr_, System.Object obj_ )
		{
			switch( ptr_.name )
			{
			case "Botton_Sale":
			{
				uint SoldierPk1 = 0;
				uint SoldierPk2 = 0;
				uint SoldierPk3 = 0;

				SoldierPk1 = cRegistSoldier.GetInstance.GetPK(1);
				SoldierPk2 = cRegistSoldier.GetInstance.GetPK(2);
				SoldierPk3 = cRegistSoldier.GetInstance.GetPK(3);

				// The pk comes from the manager's setting data when set, else from
				// MemEquipSettingData.
				if( CPopupManager.GetInstance.MemPopSettingData == null )
				{
					if( MemEquipSettingData.pk_ == SoldierPk1 || MemEquipSettingData.pk_ == SoldierPk2 || MemEquipSettingData.pk_ == SoldierPk3)
					{
						CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData(984) );
						return;
					}
				}
				else
				{
					if( CPopupManager.GetInstance.MemPopSettingData.pk_ == SoldierPk1|| CPopupManager.GetInstance.MemPopSettingData.pk_ == SoldierPk2 || CPopupManager.GetInstance.MemPopSettingData.pk_ == SoldierPk3)
					{
						CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData(984) );
						return;
					}
				}
				
				// The teardown order is camera, model, popup, tooltip, participant panel, then
				// setting data.
				CameraOff();
				DestroyMyCharacterModel();

				CPopupManager.GetInstance.CharPopUpClose();
				CToolTipManager.GetInstance.Close();

				MemInventory_MyUpper.MemParticipate.Clase();
				CPopupManager.GetInstance.SettingDataDelete();				  
			}break;
			}
		}

		/// <summary>
		/// Runs the same teardown as the sale button with no registration check.
		/// </summary>
		private void ToEnchantBtn( GameObject ptr_, System.Object obj_ )
		{
			switch( ptr_.name )
			{
			case "Botton_Enchant":
				{
					CameraOff();
					DestroyMyCharacterModel();

					CPopupManager.GetInstance.CharPopUpClose();
					CToolTipManager.GetInstance.Close();

					MemInventory_MyUpper.MemParticipate.Clase();
					CPopupManager.GetInstance.SettingDataDelete();
				    
				}break;
			}
		}

		/// <summary>
		/// Also restores the ambient light saved at setup and resets the view type to 0, so the
		/// next opening starts in the hero view unless a setup method sets another type.
		/// </summary>
		private void ClaseBtn( GameObject ptr_, System.Object obj_ )
		{
			if( null == ptr_) return;

			switch( ptr_.name )
			{
			case "Botton_X":
				{
					// Restores the light saved by the most recent setup call.
					RenderSettings.ambientLight = MemAmbientLight;

					CameraOff();
				    
				    DestroyMyCharacterModel();				
			        CPopupManager.GetInstance.SettingDataDelete();
				    MemCurrentType = 0 ;


					CPopupManager.GetInstance.CharPopUpClose();
					CToolTipManager.GetInstance.Close();
				}break;
			}
		}
		
		/// <summary>
		/// Hands the data to the popup manager, which Open and BeforeLoading later read, and forces
		/// the gray ambient light after saving the current value.
		/// </summary>
		public void SetSettingData( CSoldierDataBase data_ )
		{
			CPopupManager.GetInstance.MemPopSettingData = data_;
		
			// 앰비언트 라이트
			MemAmbientLight = RenderSettings.ambientLight;
			RenderSettings.ambientLight = new Color(0.412f, 0.412f, 0.412f);
		}

		/// <summary>
		/// Closes the popup first, then the camera, the model and the tooltip.
		/// </summary>
		private void CompeteBtn( GameObject ptr_, System.Object obj_ )
		{
			if( null == ptr_ ) return;

			switch( ptr_.name )
			{
			case "Botton_Compete":
			{
				CPopupManager.GetInstance.CharPopUpClose();
				CameraOff();
		        DestroyMyCharacterModel();
				CToolTipManager.GetInstance.Close();

				// When setting data exists, it and the slot data are cleared only if its slot_ is
				// non-zero; with slot 0 both are kept. Without setting data only the slot data is
				// cleared.
				if( CPopupManager.GetInstance.MemPopSettingData != null )
				{
					if( CPopupManager.GetInstance.MemPopSettingData.slot_ != 0 )
					{
						CPopupManager.GetInstance.SettingDataDelete();
						MemSoltSettingData = null;
					}
				}
				else
				{
					if( MemSoltSettingData != null  )
					{
						MemSoltSettingData = null;
					}
				}
					
			}break;
			}					
		}

		//--------------------------------
		//
		//--------------------------------
		#region CharModel Rot
		void CharModelRotDelegateOne( GameObject ptr_, bool obj_ )
		{CharModelRotState( CSoldierData.eModelRotStart.OnePonit, MemModelRotStart, MemMyCharacterModel );}
		
		/// <summary>
		/// Forwards each drag event as TwoPonit; the drag delta in obj_ is ignored and positions
		/// are read from Input instead.
		/// </summary>
		void CharModelRotDelegateTwo( GameObject ptr_,  Vector2  obj_ )
		{CharModelRotState( CSoldierData.eModelRotStart.TwoPonit, MemModelRotStart, MemMyCharacterModel  );}

		/// <summary>
		/// Forwards the click that ends a press as EndPonit.
		/// </summary>
		void CharModelRotDelegateThree( GameObject ptr_, System.Object obj_ )
		{CharModelRotState( CSoldierData.eModelRotStart.EndPonit, MemModelRotStart, MemMyCharacterModel );}
								
		/// <summary>
		/// Ignores input when no model is bound. OnePonit records the pointer x; TwoPonit rotates
		/// about the up axis by (previous − current) × 0.2 × deltaTime degrees and then takes the
		/// current x as the new start, so dragging from 500 to 480 at 0.016 s turns 20 × 0.2 ×
		/// 0.016 = 0.064 degrees.
		/// </summary>
		private void CharModelRotState( CSoldierData.eModelRotStart state_, CSoldierData.eModelRotStart modelstate_, GameObject obj_ )
		{
			if( null == obj_ )
				return;

			modelstate_ = MemModelRotStart;

			switch ( state_ )
			{
			
			case CSoldierData.eModelRotStart.OnePonit:
			{modelstate_ = CSoldierData.eModelRotStart.TwoPonit;
                    // With more than one touch the first touch's x is used; otherwise the left
                    // mouse button's position is used, and if neither is active nothing is
                    // recorded.
                    if (1 < Input.touchCount) {
                        startposition_1 = Input.touches[0].position.x;
				    }
				    else if (Input.GetMouseButton (0)) {
						startposition_1 = Input.mousePosition.x;
					}
		    }break;
			
			case CSoldierData.eModelRotStart.TwoPonit:
			    {
				    if (1 < Input.touchCount) {
						startposition_2 = Input.touches[0].position.x;
						obj_.transform.Rotate (Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);
                        startposition_1 = startposition_2;
				    }
					else if (Input.GetMouseButton (0)) {
						startposition_2 = Input.mousePosition.x;
						obj_.transform.Rotate (Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);
						startposition_1 = startposition_2;
					}
			    }break;

			case  CSoldierData.eModelRotStart.EndPonit:{modelstate_ = CSoldierData.eModelRotStart.OnePonit;}break;
			}
		}
		#endregion

		/// <summary>
		/// Fills the popup for a soldier from a scroll: stores data_ in the manager and in
		/// MemScollSettingData, creates the camera, shows the trade buttons, computes the stats,
		/// matches the player's equipment by pk and fills the skill rows, then registers the data
		/// with SoldierBaseData. data_ and its mercenaryBase_ must not be null.
		/// </summary>
		public void SoidierDataSetting( CSoldierDataBase data_ )
		{
			// 앰비언트 라이트
			MemAmbientLight = RenderSettings.ambientLight;
			RenderSettings.ambientLight = new Color(0.412f, 0.412f, 0.412f);

			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).SetPosition_Status(new Vector3(0f, 0f, 0f));

			// Clears all three tooltip highlights left by an earlier opening.
			MemSkill_A[0].value = false;
			MemSkill_A[1].value = false;
			MemSkill_B[0].value = false;
            MemCharLoadState = eCharacterLoadState.ON;
			
			//참조 
			CPopupManager.GetInstance.MemPopSettingData = data_;
			MemScollSettingData = data_;
			// Clearing the equip data keeps CharacterUpDate from using an earlier soldier's equip
			// data.
			MemEquipSettingData = null;
			
			CameraSetting();
			
			CExpData DaTa = COtherXMLParser.GetInstance.GetExpData((short)data_.level);
			CExpData NextData = COtherXMLParser.GetInstance.GetExpData((short)(data_.level+1));

			float EXPData = 0;
			// In the collection state the exp bar stays at 0 and the text reads "0%".
			if( CPopupManager.GetInstance.MemCharPopUpState != CPopupManager.CharPopUpState.CollectionPopUp )
			{
				EXPData = Mathf.Min( new float[] { (((float)(data_.exp - (int)(DaTa.GetMercenaryExp(data_.mercenaryBase_.MemRank)))) / (float)(NextData.GetMercenaryExp(data_.mercenaryBase_.MemRank) - DaTa.GetMercenaryExp(data_.mercenaryBase_.MemRank)))});
			}

            ////Enchant
            MemHpValueText.transform.localPosition = MemNSmeltValue;
            MemArmorValueText.transform.localPosition = MemNSmeltValue;
            MemAtSpeedValueText.transform.localPosition = MemNSmeltValue;
            MemPowerValueText.transform.localPosition = MemNSmeltValue;

            MemHpValueUp.text = string.Empty; MemArmorValueUp.text = string.Empty; MemAtSpeedValueUp.text = string.Empty; MemPowerValueUp.text = string.Empty; 
            //Enchant

            MemEnchantName.gameObject.SetActive(false);

            CSoldierDataBase DelaySoldierData = data_;
            
			
            PopBtn( true );

            // The compete label text depends on whether the soldier occupies a slot: text 1536
            // when slot_ is non-zero, otherwise text 1551.
            if (data_.slot_ != 0)
            {
                MemCompeteText.text = COtherGameTextXml.GetInstance.GetGameTextData(1536);
            }
            else
            {
                MemCompeteText.text = COtherGameTextXml.GetInstance.GetGameTextData(1551);
            }
            
			if( data_.enchant_ != 0 )
				MemCharacterEnchant.text = "+" + data_.enchant_;
			else
				MemCharacterEnchant.text = string.Empty;
		
			MemCharacterExp.fillAmount = EXPData;
			MemCharacterExpText.text = (Mathf.Floor(EXPData * 100)).ToString("F0") + "%";
			MemCharacterName.text = data_.mercenaryBase_.MemName;
			MemCharacterLevel.text = "LV." + data_.level;
			if( data_.level == 20 ) 
				MemMaxLevel.gameObject.SetActive( true );
			else
				MemMaxLevel.gameObject.SetActive( false );

			
			int MercenaryRank = (int)DelaySoldierData.mercenaryBase_.MemRank;
			// Rank × 0.166 fills the rank sprite: rank 3 gives 0.498 and rank 6 gives 0.996.
			MemCharacterRank.fillAmount = MercenaryRank*0.166f;

            // Life is base HP + MemLevelHP × (level − 1) + MemEnchantHP × enchant; a level 1
            // soldier at +0 shows just its base HP.
            float lifeData = DelaySoldierData.mercenaryBase_.MemHp + (DelaySoldierData.mercenaryBase_.MemLevelHP * (DelaySoldierData.level - 1)) + (DelaySoldierData.mercenaryBase_.MemEnchantHP * DelaySoldierData.enchant_);
            // Power starts from MemAttack and grows by the general attack skill's MemLevelMultiple
            // per level past 1, plus MemEnchantAttack per enchant.
            float powerData = DelaySoldierData.mercenaryBase_.MemAttack + COtherXMLParser.GetInstance.GetSkillData(DelaySoldierData.mercenaryBase_.MemGeneralAttack).MemLevelMultiple * (DelaySoldierData.level - 1) + (DelaySoldierData.mercenaryBase_.MemEnchantAttack * DelaySoldierData.enchant_);
            float armorpointData = DelaySoldierData.mercenaryBase_.MemDefense + (DelaySoldierData.mercenaryBase_.MemLevelDefense * (DelaySoldierData.level - 1)) + (DelaySoldierData.mercenaryBase_.MemEnchantDefense * DelaySoldierData.enchant_);

			MemHpValueText.text = lifeData.ToString();
			MemPowerValueText.text = powerData.ToString();
			MemArmorValueText.text = armorpointData.ToString();

			MemAtSpeedValueText.text = DelaySoldierData.mercenaryBase_.MemIncreaseAct.ToString();
			
			MemItemOneEnchant.text = string.Empty;
			MemItemTwoEnchant.text = string.Empty;

			// Both slots start empty; only equipment whose pk matches the soldier's replaces them.
			MemItemOneTex.sellectTextureNum = 1;
			MemItemTwoTex.sellectTextureNum = 2;

			UIEventListener.Get(MemItemOneTex.gameObject).parameter = null;
			UIEventListener.Get(MemItemTwoTex.gameObject).parameter = null;
			
			// Scans all of the player's equipped item records: unknown item codes and records with
			// pk 0 are skipped, and a matching weapon or armor sets that slot's icon and tooltip
			// parameter.
			foreach( _stItemData temp in CPlayerManager.GetInstance.MyPlayerData.equipData )
			{
				CBaseItem baseitem = COtherXMLParser.GetInstance.GetItemData((int)temp.itemcode_);
				CEquipItem equipitem = baseitem as CEquipItem;
				
				if( baseitem == null )
					continue;

				if( temp.pk_ != 0 )
				{
					if( data_ != null )
					{
						if( data_.pk_ == temp.pk_ )
						{
							if (equipitem.MemEquipType == CBaseItem.eEquipType.WEAPON)
							{
								MemItemOneTex.sellectTextureNum = baseitem.MemUINumber;
								UIEventListener.Get(MemItemOneTex.gameObject).parameter = baseitem;
							}
							else if (equipitem.MemEquipType == CBaseItem.eEquipType.ARMOR)
							{
								MemItemTwoTex.sellectTextureNum = baseitem.MemUINumber;
								UIEventListener.Get(MemItemTwoTex.gameObject).parameter = baseitem;
							}		
						}
					}
					else
					{
						MemItemOneEnchant.text = string.Empty;
						MemItemTwoEnchant.text = string.Empty;
						
						MemItemOneTex.sellectTextureNum = 1;
						MemItemTwoTex.sellectTextureNum = 2;
					}
				}
			}

			// Skill ids of 0 leave their slot as it was; non-zero ids show the icon, clear cover,
			// lock and check, and attach data_ for SkillToolTipBtn.
			for( int i = 0 ; i < data_.mercenaryBase_.MemSkillList.Count ; i++ )
            {
                if (data_.mercenaryBase_.MemSkillList[i] != 0)
                {
                    MemSkill_A_tex[i].gameObject.SetActive(true);
                    MemSkill_A_tex[i].sellectTextureNum = COtherXMLParser.GetInstance.GetSkillData(data_.mercenaryBase_.MemSkillList[i]).MemImageNum;
                                      
                    MemSkill_A_cover[i].gameObject.SetActive(false);
                    MemSkill_A_lock[i].gameObject.SetActive(false);
                    MemSkill_A_check[i].gameObject.SetActive(false);

                    UIEventListener.Get(MemSkill_A[i].gameObject).parameter = data_;
                    UIEventListener.Get(MemSkill_A[i].gameObject).onClick = SkillToolTipBtn;      
                }
			}

            // Slots from the list count up to 1 are hidden and their texture reset to 0.
            for (int i = data_.mercenaryBase_.MemSkillList.Count; i < 2; i++)
            {
                MemSkill_A_tex[i].gameObject.SetActive(false);  MemSkill_A_tex[i].sellectTextureNum = 0;
                MemSkill_A[i].gameObject.SetActive(false);  MemSkill_A_cover[i].gameObject.SetActive(false);  MemSkill_A_lock[i].gameObject.SetActive(false);
            }
			
			// Passive slots follow the same rules, and here the toggle itself is activated too.
			for( int i = 0 ; i < data_.mercenaryBase_.MemPassiveSkill.Count; i++ )
			{ 
                if (data_.mercenaryBase_.MemPassiveSkill[i] != 0)
                {
					MemSkill_B_tex[i].gameObject.SetActive(true);
                    MemSkill_B_tex[i].sellectTextureNum = COtherXMLParser.GetInstance.GetSkillData(data_.mercenaryBase_.MemPassiveSkill[i]).MemImageNum;
                    
                    MemSkill_B[i].gameObject.SetActive(true);  MemSkill_B_cover[i].gameObject.SetActive(false);  MemSkill_B_lock[i].gameObject.SetActive(false);

                    UIEventListener.Get(MemSkill_B[i].gameObject).parameter = data_;
                    UIEventListener.Get(MemSkill_B[i].gameObject).onClick = SkillToolTipBtn;      
				}
			}
			for( int i = data_.mercenaryBase_.MemPassiveSkill.Count ; i < 2 ; i++ )
			{	MemSkill_B_tex[i].gameObject.SetActive(false);	MemSkill_B_tex[i].sellectTextureNum = 0;
                MemSkill_B[i].gameObject.SetActive(false);  MemSkill_B_cover[i].gameObject.SetActive(false);  MemSkill_B_lock[i].gameObject.SetActive(false);
			}
			
			
			// Slots 2 and 3 of both rows are always hidden in the soldier views.
			MemSkill_A[2].gameObject.SetActive(false);	MemSkill_A[3].gameObject.SetActive(false);	
			
			MemSkill_B[2].gameObject.SetActive(false);	MemSkill_B[3].gameObject.SetActive(false);
			
            // Runs last, after every widget has been filled from data_.
            SoldierBaseData.GetInstance.SetSoldierData(data_);
		}

        /// <summary>
        /// Fills the popup for an equipped soldier in the same way as SoidierDataSetting, with
        /// these differences: it returns at once on null, stores data_ as the equip and slot data
        /// too, uses compete text 1536 always, shows the max icon at level 30, wires item tooltips,
        /// and always computes exp.
        /// </summary>
        public void EquipDataSetting( CSoldierDataBase data_ )
		{ 
			if( data_ == null )
				return;
			{
				// 앰비언트 라이트
				MemAmbientLight = RenderSettings.ambientLight;
				RenderSettings.ambientLight = new Color(0.412f, 0.412f, 0.412f);

				(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).SetPosition_Status(new Vector3(0f, 0f, 0f));

				MemSkill_A[0].value = false;
				MemSkill_A[1].value = false;
				MemSkill_B[0].value = false;
	            MemCharLoadState = eCharacterLoadState.ON;
				
				CameraSetting();
				
				//참조 
				CPopupManager.GetInstance.MemPopSettingData = data_;
				// Storing it here gives CharacterUpDate the data its Equip load branch requires.
				MemEquipSettingData = data_;
				MemSoltSettingData = data_;
				
				MemEnchantName.gameObject.SetActive(false);
				
				PopBtn( true );
				
                MemCompeteText.text = COtherGameTextXml.GetInstance.GetGameTextData(1536);

				CExpData DaTa = COtherXMLParser.GetInstance.GetExpData((short)data_.level);
				CExpData NextData = COtherXMLParser.GetInstance.GetExpData((short)(data_.level+1));
			
				// No collection-state check here, so exp is always computed: 1200 exp between 1000
				// and 1500 gives 0.4.
				float EXPData = ( (float)data_.exp - DaTa.GetMercenaryExp(data_.mercenaryBase_.MemRank) )/ (float)(NextData.GetMercenaryExp(data_.mercenaryBase_.MemRank) - DaTa.GetMercenaryExp(data_.mercenaryBase_.MemRank));
				
				if( data_.enchant_ != 0 )
					MemCharacterEnchant.text = "+" + data_.enchant_;
				else
					MemCharacterEnchant.text = string.Empty;
				
				MemCharacterExp.fillAmount = EXPData;
				MemCharacterExpText.text = (Mathf.Floor(EXPData*100)).ToString("F0") + "%";
				MemCharacterName.text = data_.mercenaryBase_.MemName;
				MemCharacterLevel.text = "LV."+data_.level;

				MemHpValueUp.text = string.Empty; MemArmorValueUp.text = string.Empty; MemAtSpeedValueUp.text = string.Empty; MemPowerValueUp.text = string.Empty; 

				// The max icon appears at level 30 in this view, where the other views use 20.
				if( data_.level == 30 )
					MemMaxLevel.gameObject.SetActive( true );
				else
					MemMaxLevel.gameObject.SetActive( false );
				
				int MercenaryRank = (int)data_.mercenaryBase_.MemRank;
				MemCharacterRank.fillAmount = MercenaryRank*0.166f;
                
                float lifeValue = data_.mercenaryBase_.MemHp + (data_.mercenaryBase_.MemLevelHP * (data_.level - 1)) + (data_.mercenaryBase_.MemEnchantHP * data_.enchant_);
                MemHpValueText.text = lifeValue.ToString();

                float powerValue = data_.mercenaryBase_.MemAttack + COtherXMLParser.GetInstance.GetSkillData(data_.mercenaryBase_.MemGeneralAttack).MemLevelMultiple * (data_.level - 1) + (data_.mercenaryBase_.MemEnchantAttack * data_.enchant_);
                MemPowerValueText.text = powerValue.ToString();

                float armorValue = data_.mercenaryBase_.MemDefense + (data_.mercenaryBase_.MemLevelDefense * (data_.level - 1)) + (data_.mercenaryBase_.MemEnchantDefense * data_.enchant_);
                MemArmorValueText.text = armorValue.ToString();

                MemAtSpeedValueText.text = data_.mercenaryBase_.MemIncreaseAct.ToString();

				MemItemOneTex.sellectTextureNum = 1;	MemItemOneEnchant.text = string.Empty;
				MemItemTwoTex.sellectTextureNum = 2;	MemItemTwoEnchant.text = string.Empty;
				
				// Clearing the parameters makes a click on an empty slot return early in
				// ItemToolTipBtn.
				UIEventListener.Get(MemItemOneTex.gameObject).parameter = null;	UIEventListener.Get(MemItemTwoTex.gameObject).parameter = null;

				foreach( _stItemData temp in CPlayerManager.GetInstance.MyPlayerData.equipData )
				{
					CBaseItem baseitem = COtherXMLParser.GetInstance.GetItemData((int)temp.itemcode_);
					CEquipItem equipitem = baseitem as CEquipItem;
					
					if( baseitem == null )
						continue;
					// The three nested ifs require a non-zero pk equal to the soldier's pk before
					// a slot is filled.
					if( temp.pk_ != 0 )
					if( data_ != null )
					if(data_.pk_ == temp.pk_ )
					{
						if (equipitem.MemEquipType == CBaseItem.eEquipType.WEAPON)
						{

							MemItemOneTex.sellectTextureNum = baseitem.MemUINumber;
							UIEventListener.Get(MemItemOneTex.gameObject).parameter = baseitem;
							// The click handler is wired only when a matching item is found; a
							// slot with no match keeps any handler from before, but its null
							// parameter stops the tooltip.
							UIEventListener.Get(MemItemOneTex.gameObject).onClick = ItemToolTipBtn;
						}
						else if (equipitem.MemEquipType == CBaseItem.eEquipType.ARMOR)
						{
							MemItemTwoTex.sellectTextureNum = baseitem.MemUINumber;
							UIEventListener.Get(MemItemTwoTex.gameObject).parameter = baseitem;
							UIEventListener.Get(MemItemTwoTex.gameObject).onClick = ItemToolTipBtn;
						}
					}
				}
				
				for( int i = 0 ; i < data_.mercenaryBase_.MemSkillList.Count ; i++ )
				{
                    if (data_.mercenaryBase_.MemSkillList[i] != 0)
                    {
					    MemSkill_A_tex[i].gameObject.SetActive(true); MemSkill_A_tex[i].sellectTextureNum = COtherXMLParser.GetInstance.GetSkillData(data_.mercenaryBase_.MemSkillList[i]).MemImageNum;
					    MemSkill_A_cover[i].gameObject.SetActive(false);	MemSkill_A_lock[i].gameObject.SetActive(false);	MemSkill_A_check[i].gameObject.SetActive(false);
					
					    UIEventListener.Get(MemSkill_A[i].gameObject).parameter = data_;
					    UIEventListener.Get(MemSkill_A[i].gameObject).onClick = SkillToolTipBtn;
                    }
				}
				for( int i = data_.mercenaryBase_.MemSkillList.Count ; i < 2 ; i++ )
				{	MemSkill_A_tex[i].gameObject.SetActive(false);	MemSkill_A_tex[i].sellectTextureNum = 0;	
					MemSkill_A[i].gameObject.SetActive(false);	MemSkill_A_cover[i].gameObject.SetActive(false);	MemSkill_A_lock[i].gameObject.SetActive(false);	}
				
				for( int i = 0 ; i < data_.mercenaryBase_.MemPassiveSkill.Count; i++ )
				{ 
                    if (data_.mercenaryBase_.MemPassiveSkill[i] != 0)
                    {
					    MemSkill_B_tex[i].gameObject.SetActive(true);	MemSkill_B_tex[i].sellectTextureNum =COtherXMLParser.GetInstance.GetSkillData(data_.mercenaryBase_.MemPassiveSkill[i]).MemImageNum;
					    MemSkill_B_cover[i].gameObject.SetActive(false);	MemSkill_B_lock[i].gameObject.SetActive(false);
					    // Init never fills the passive check sprites, hence the null test.
					    if( MemSkill_B_check[i] != null )
					        MemSkill_B_check[i].gameObject.SetActive(false);

					    UIEventListener.Get(MemSkill_B[i].gameObject).parameter = data_;
					    UIEventListener.Get(MemSkill_B[i].gameObject).onClick = SkillToolTipBtn;
                    }
				}

				for( int i = data_.mercenaryBase_.MemPassiveSkill.Count ; i < 2 ; i++ )
				{ 	MemSkill_B_tex[i].gameObject.SetActive(false);	MemSkill_B_tex[i].sellectTextureNum = 0;
					MemSkill_B[i].gameObject.SetActive(false);	MemSkill_B_cover[i].gameObject.SetActive(false);	MemSkill_B_lock[i].gameObject.SetActive(false);	}
				
				MemSkill_A[2].gameObject.SetActive(false);	MemSkill_A[3].gameObject.SetActive(false);
				MemSkill_B[2].gameObject.SetActive(false);	MemSkill_B[3].gameObject.SetActive(false);
				
                // Registers data_ after every widget is filled, as SoidierDataSetting does.
                SoldierBaseData.GetInstance.SetSoldierData(data_);
            }
		}
		public void Release()
		{
		}

		/// <summary>
		/// Maps exact screen widths to a size: 1280 gives 0.165, 800 or 1196 give 0.17, 480 gives
		/// 0.2, and any other width gives 0.
		/// </summary>
		private float CamSize()
		{
			float Size = 0;

			switch( Screen.width )
			{
				case 1280: Size = 0.165f;break;
				case 800:
                case 1196: Size = 0.17f;break;
				case 480: Size = 0.2f;break;
			}
			return Size;
		}

		private void AddComponentCamera( GameObject obj_ )
		{
			obj_.AddComponent<Camera>();
		}

		private void CameraSetting()
		{
			// Each call makes a new "CharCamera" object and overwrites the reference, so CameraOff
			// only reaches the latest one.
			MemMyCamera = new GameObject("CharCamera");

			AddComponentCamera( MemMyCamera );

			// Depth clearing keeps the frame already drawn and clears only depth, so this view
			// draws on top of it.
			MemMyCamera.camera.clearFlags = CameraClearFlags.Depth;
			MemMyCamera.camera.cullingMask = 1 << (LayerMask.NameToLayer("MyCharModel"));
			MemMyCamera.camera.orthographic = true;
			MemMyCamera.camera.nearClipPlane = 0;
			MemMyCamera.camera.farClipPlane  = 2000;
			// Depth 101 makes it render after cameras with lower depth.
			MemMyCamera.camera.depth =  101;
			MemMyCamera.camera.orthographicSize = 250f;
			// The viewport is a normalized strip on the left: x 0.03, y 0.15, width 0.22, height
			// 0.68; CharacterUpDate later replaces it.
			MemMyCamera.camera.rect = new Rect( 0.03f , 0.15f , 0.22f, 0.68f );
            MemMyCamera.transform.localPosition = new Vector3(-1444f, 2268f, -100f);
			// This last assignment leaves the mask at 1, so only layer 0 is drawn.
			MemMyCamera.camera.cullingMask = 1;
			MemMyCamera.camera.enabled = true;
		}
        
        /// <summary>
        /// Disabling stops rendering at once, since Destroy only removes the object at the end of
        /// the frame. The reference is not cleared.
        /// </summary>
        private void CameraOff()
        {
            MemMyCamera.camera.enabled = false;

            UnityEngine.Object.Destroy(MemMyCamera);
        }

		/// <summary>
		/// Types 0 to 2 lift the enchant label to y 345 and set its text: 0 red with text 1525, 1
		/// and 2 green with texts 1526 and 1356. Other types change nothing.
		/// </summary>
		public void OpenEnchantname( byte type_ )
		{
            if (type_ == 0 || type_ == 1 || type_ == 2)
            {

                MemEnchantName.transform.localPosition = new Vector3(MemEnchantNamePos.x, 345f, MemEnchantNamePos.z);
                if (type_ == 0)
                {
                    MemEnchantName.color = Color.red;
                    MemEnchantName.text = COtherGameTextXml.GetInstance.GetGameTextData(1525);
                }
                else if (type_ == 1)
                {
                    MemEnchantName.color = new Color32(46, 255, 85, 255);
                    MemEnchantName.text = COtherGameTextXml.GetInstance.GetGameTextData(1526);
                }
                else if (type_ == 2)
                {
                    MemEnchantName.color = new Color32(46, 255, 85, 255);
                    MemEnchantName.text = COtherGameTextXml.GetInstance.GetGameTextData(1356);
                }
            }
		}

		/// <summary>
		/// Restores the green text 1526, puts the label back at the position captured in Init, and
		/// hides it.
		/// </summary>
		public void CloseEnchantName()
		{
			MemEnchantName.color = new Color32 (46, 255, 85, 255);
            MemEnchantName.text = COtherGameTextXml.GetInstance.GetGameTextData(1526);
                
			MemEnchantName.transform.localPosition = MemEnchantNamePos;
			MemEnchantName.gameObject.SetActive (false);
		}
		/// <summary>
		/// Reads the item from the click parameter: "back" and "Tooltip" close the tooltip, tex0
		/// and tex1 open it at their own fixed positions, and a null item opens nothing.
		/// </summary>
		private void ItemToolTipBtn( GameObject ptr_, System.Object obj_ )
		{
			// The cast fails if another type is passed; a null parameter casts to null.
			CBaseItem data = (CBaseItem)obj_;

			switch( ptr_.name )
			{
			case "back":
			case "Tooltip":
				CToolTipManager.GetInstance.Close();
				break;
				
			case "tex0":
				Vector3 oneTooltipPos = new Vector3(252f, 50f, -435f);

				if( data == null )
					return;

				CToolTipManager.GetInstance.Open( oneTooltipPos, data.MemItemName.ToString(), data.MemExplan );

				break;
			case "tex1":
				Vector3 otherTooltipPos1 = new Vector3(345f, 50f, -435f);
				
				if( data == null )
					return;
				
				CToolTipManager.GetInstance.Open( otherTooltipPos1, data.MemItemName.ToString(), data.MemExplan );		
				break;
			}
		}
		
		/// <summary>
		/// Used only by the hero view, where each active slot carries a CSkillData; the description
		/// is built for the player's MemLevel. Opening a tooltip highlights exactly one of the
		/// three toggles and clears the other two.
		/// </summary>
		private void PlayerSkillToolTipBtn( GameObject ptr_, System.Object obj_ )
		{
			switch( ptr_.name )
			{
			case "back":
			case "Tooltip":
				CToolTipManager.GetInstance.Close();
				break;
				
			case "skill_A_0":
				CSkillData oneSkillData = (CSkillData)obj_;
				Vector3 oneTooltipPos = new Vector3(252f, 50f, -435f);

				if( oneSkillData == null )
					return;

				CToolTipManager.GetInstance.Open( oneTooltipPos, oneSkillData.MemSkillName.ToString(), oneSkillData.GetSkillAccount(CPlayerManager.GetInstance.MyPlayerData.MemLevel));
				MemSkill_A[0].value = true;
				MemSkill_A[1].value = false;
				MemSkill_B[0].value = false;

				break;
			case "skill_A_1":
				CSkillData otherSkillData = (CSkillData)obj_;
				Vector3 otherTooltipPos = new Vector3(344f, 50f, -409f);

				if( otherSkillData == null )
					return;
				
				CToolTipManager.GetInstance.Open( otherTooltipPos, otherSkillData.MemSkillName.ToString(), otherSkillData.GetSkillAccount(CPlayerManager.GetInstance.MyPlayerData.MemLevel));		
				MemSkill_A[0].value = false;
				MemSkill_A[1].value = true;
				MemSkill_B[0].value = false;
				break;
			case "skill_B_0":
				CSkillData passiveSkillData = (CSkillData)obj_;
				Vector3 passiveTooltipPos = new Vector3(270f, -50f, -443f);

				if( passiveSkillData == null )
					return;
				
				CToolTipManager.GetInstance.Open( passiveTooltipPos, passiveSkillData.MemSkillName.ToString(), passiveSkillData.GetSkillAccount(CPlayerManager.GetInstance.MyPlayerData.MemLevel));
				MemSkill_A[0].value = false;
				MemSkill_A[1].value = false;
				MemSkill_B[0].value = true;
				break;
			}
		}
		
		/// <summary>
		/// Used by the soldier views, where the parameter is the soldier data: slot A0 shows skill
		/// list entry 0, A1 entry 1 and B0 passive entry 0, each described for the soldier's level.
		/// The lists must hold those entries.
		/// </summary>
		private void SkillToolTipBtn( GameObject ptr_, System.Object obj_ )
		{
			CSoldierDataBase Data = (CSoldierDataBase)obj_;

			switch( ptr_.name )
			{
			case "back":
			case "Tooltip":
				CToolTipManager.GetInstance.Close();
				break;
				
			case "skill_A_0":
				Vector3 oneTooltipPos = new Vector3(252f, 50f, -435f);

				if( Data == null )
					return;

				// The skill lookup runs twice, once for the name and once for the description
				// text.
				CToolTipManager.GetInstance.Open( oneTooltipPos, COtherXMLParser.GetInstance.GetSkillData(Data.mercenaryBase_.MemSkillList[0]).MemSkillName.ToString(), COtherXMLParser.GetInstance.GetSkillData(Data.mercenaryBase_.MemSkillList[0]).GetSkillAccount(Data.level) );

				MemSkill_A[0].value = true;
				MemSkill_A[1].value = false;
				MemSkill_B[0].value = false;

				break;
			case "skill_A_1":
				Vector3 otherTooltipPos = new Vector3(344f, 50f, -409f);

				if( Data == null )
					return;
				
				CToolTipManager.GetInstance.Open( otherTooltipPos, COtherXMLParser.GetInstance.GetSkillData(Data.mercenaryBase_.MemSkillList[1]).MemSkillName.ToString(), COtherXMLParser.GetInstance.GetSkillData(Data.mercenaryBase_.MemSkillList[1]).GetSkillAccount(Data.level));
				
				MemSkill_A[0].value = false;
				MemSkill_A[1].value = true;
				MemSkill_B[0].value = false;
				break;
			case "skill_B_0":
				Vector3 passiveTooltipPos = new Vector3(270f, -50f, -443f);

				if( Data == null )
					return;
				
				CToolTipManager.GetInstance.Open( passiveTooltipPos, COtherXMLParser.GetInstance.GetSkillData(Data.mercenaryBase_.MemPassiveSkill[0]).MemSkillName.ToString(), COtherXMLParser.GetInstance.GetSkillData(Data.mercenaryBase_.MemPassiveSkill[0]).GetSkillAccount(Data.level));
				
				MemSkill_A[0].value = false;
				MemSkill_A[1].value = false;
				MemSkill_B[0].value = true;
				break;
			}
		}
				
		// Clase 
		private void PopClose()
		{
			
		}
		
	}
}
