/*
 * Shows a confirmation popup for breaking down one owned item and, after confirmation, plays an
 * effect, waits for a delay, then sends the decomposition request to the server. Init binds the UI
 * widgets and button handlers once. SetData stores the item. Open then fills the widgets from that
 * item, so Init and SetData must both run before Open. The OK handler starts a timed wait tracked
 * by MemTime and MemUpdate. Each WaitEfc call advances that wait and, once it expires, sends the
 * request and closes the popup.
 */
using System;
using UnityEngine;

namespace ObleBex
{//분해 popup
	public class CNGUIItemDecompositionPopup
	{
		GameObject Memobj;
		UIButton MemCancelBtn;//취소 버튼
		UIButton MemOKBtn;//확인 버튼
		UILabel MemItmeEnchantCount;//인첸트 카운트
		UIImagesIcon MemItemGradeImg;//등급 이미지
		UITexture MemItemTex;//아이템 이미지
		UILabel MemItemGrade;//등급
		UILabel MemItemName;//이름
		COwnItem MemItem;
		GameObject MemEffect;//이펙트
		/// <summary>
		/// Public flag that is true from the OK press until Close or FirstInit. It marks that the
		/// timed wait is running and that the front box was created.
		/// </summary>
		public bool MemUpdate 					= false;
		
		/// <summary>
		/// Seconds accumulated by WaitEfc since OK was pressed. It is reset to 0 whenever the popup
		/// is hidden.
		/// </summary>
		float MemTime			= 0f;//대기시간
		
		//등급 칼라 string.
		string MemNomarlColor 		= "[FFFFFF]";
		/// <summary>
		/// NGUI inline color tags, one per grade. SetItemName prefixes one of them to the name
		/// label text.
		/// </summary>
		string MemMagicColor 		= "[5E9EFF]";
		string MemRareColor 		= "[FFA247]";
		string MemLegendColor 		= "[A63CFF]";
		public CNGUIItemDecompositionPopup (  )
		{
			
		}
		/// <summary>
		/// Caches child widgets by fixed hierarchy paths and wires the two buttons. Any path that
		/// is not found throws, because GetComponent is called directly on the FindChild result.
		/// </summary>
		public void Init ( Transform obj_ )
		{
			Memobj = obj_.gameObject; 
			Memobj.gameObject.SetActive ( true ); 
			
			obj_.FindChild ( "TitleBG/Title_Text" ).GetComponent < UILabel > (  ).text = COtherGameTextXml.GetInstance.GetGameTextData ( 1923 );
			
			obj_.FindChild ( "explain" ).GetComponent < UILabel > (  ).text = COtherGameTextXml.GetInstance.GetGameTextData ( 1924 );
 
			MemItemTex			= Memobj.transform.FindChild ( "Info/tex_Item" ).GetComponent < UITexture > (  );
			MemItemName		= Memobj.transform.FindChild ( "name" ).GetComponent < UILabel > (  );
			MemItemGradeImg		= Memobj.transform.FindChild ( "Info/Grade" ).GetComponent < UIImagesIcon > (  );
			MemItmeEnchantCount= Memobj.transform.FindChild ( "Info/enchant" ).GetComponent < UILabel > (  );
			MemItemGrade		= Memobj.transform.FindChild ( "Info/Grade/Label" ).GetComponent < UILabel > (  );
			
			MemCancelBtn 		= Memobj.transform.FindChild ( "CancelBtn" ).GetComponent < UIButton > (  ); 
			MemCancelBtn.transform.FindChild ( "Label" ).GetComponent < UILabel > (  ).text 
			= COtherGameTextXml.GetInstance.GetGameTextData ( 1901 );
			
			MemOKBtn 			= Memobj.transform.FindChild ( "OkBtn" ).GetComponent < UIButton > (  ); 
			MemOKBtn.transform.FindChild ( "Label" ).GetComponent < UILabel > (  ).text 
			= COtherGameTextXml.GetInstance.GetGameTextData ( 1914 );
			
			// Looks the effect up by an absolute scene path outside the popup, so it depends on
			// that effect object existing when Init runs.
			MemEffect			= GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-equip-decomp01").gameObject;
			
			UIEventListener.Get ( MemCancelBtn.gameObject ).onClick = CancelBtnDelegate;
			UIEventListener.Get ( MemOKBtn.gameObject ).onClick = OkBtnDelegate;
		}
		public void SetData( COwnItem item_ )
		{
			MemItem			= item_;
		}
		/// <summary>
		/// Registers Close with CNGUIMngr under the popup's object name, and Close removes that
		/// same key again. Grade 0 leaves the grade label empty, because the switch only handles
		/// grades 1 to 3.
		/// </summary>
		public void Open (  )
		{
			CNGUIMngr.GetInstance.ADDCloseDelegate ( Memobj.name, Close );
		
			CGUIInventoryMngr.GetInstance.SetItemPopUpOpenState( eInvenItemPopUpsOpen.eItem_dismantle_PopUp );
			Memobj.gameObject.SetActive ( true );
			
			CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(true);
			
			MemItemTex.sellectTextureNum		= MemItem.MemBaseItem.MemUINumber;
			string cString = string.Empty;
			switch ( MemItem.MemGrade )
			{
			case 1: //매직
				cString = COtherGameTextXml.GetInstance.GetGameTextData ( 1709 );
			break;
			case 2: //레어
				cString = COtherGameTextXml.GetInstance.GetGameTextData ( 1731 );
			break;
			case 3: //전설
				cString = COtherGameTextXml.GetInstance.GetGameTextData ( 1723 );
			break;
			}
			MemItemGrade.text = cString;
			if ( MemItem.MemGrade < 1 )
			{
				MemItemGradeImg.gameObject.SetActive ( false );
			}
			else
			{
				MemItemGradeImg.gameObject.SetActive ( true );
				// Icon index is the grade minus one, so grade 1 uses icon 0 and grade 3 uses icon
				// 2.
				MemItemGradeImg.sellectIconNum		= ( MemItem.MemGrade - 1 );
				
				ItemGradeFontColor cGrade = new ItemGradeFontColor (  );
				MemItemGrade.color = cGrade.GetItemGradeColor ( MemItem.MemGrade );
				MemItemGrade.effectColor = cGrade.GetItemGradeOutLineColor ( MemItem.MemGrade );
			}
			if ( MemItem.MemEnchantSlot > 0 )
			{
				MemItmeEnchantCount.text = "+" + MemItem.MemEnchantSlot.ToString (  );
			}
			else
			{
				MemItmeEnchantCount.text = string.Empty;
			}
			SetItemName (  );
		}
		/// <summary>
		/// If Global.GetInstance.Inventory equals the inventory list count, the popup closes and an
		/// OK-only message popup opens, and nothing is decomposed.
		/// </summary>
		public void OkBtnDelegate ( GameObject obj_, object data_ )
		{
			if ( Global.GetInstance.Inventory == CInventoryManager.GetInstance.MemInven.MemInven.Count )
			{
				Close();
				CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(false);
				
				CPopupManager.GetInstance.PopUpOpen ( ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1365), COtherGameTextXml.GetInstance.GetGameTextData(752),
			                                     	COtherGameTextXml.GetInstance.GetGameTextData(1533), COtherGameTextXml.GetInstance.GetGameTextData(1549),ePopUpWhere.NONE);
				return;
			}	
			GameObject cSoundObj = GameObject.Find("SoundManager");
			if( cSoundObj != null ) cSoundObj.GetComponent<Soundmanager>().OneShotPlay("ETC_1109");
			
			MemEffect.SetActive ( true );
			// The wait starts at one frame's delta rather than at 0.
			MemTime = Time.deltaTime; 
			MemUpdate = true;
			
			// Creates a front box and sets NotCoercively. WaitEfc resets NotCoercively after
			// sending the request.
			CNGUIMngr.GetInstance.FrontBoxCreate();
			CNGUIMngr.GetInstance.NotCoercively = true;
			
		}
		public void CancelBtnDelegate ( GameObject obj_, object data_ )
		{
			Close ();
		}
		/// <summary>
		/// Hides the popup like Close, but does not unregister the close delegate. It deletes the
		/// front box only when a wait had started.
		/// </summary>
		public void FirstInit (  )
		{
			MemEffect.SetActive ( false );
			
			Memobj.gameObject.SetActive ( false ); 
			MemTime = 0;
			
			if ( MemUpdate == true) { CNGUIMngr.GetInstance.FrontBoxDelete(); } 
			MemUpdate = false;
		}
		/// <summary>
		/// Clears MemUpdate without deleting the front box.
		/// </summary>
		public void Close ( )     
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate ( Memobj.name );
			CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(false);
			
			MemEffect.SetActive ( false );
			
			Memobj.gameObject.SetActive ( false ); 
			MemTime = 0;
			MemUpdate = false;
		}
		/// <summary>
		/// Advances MemTime by one frame's delta per call, and this class never calls it itself.
		/// The threshold scales with Time.timeScale: at a timeScale of 1 and a delta of 0.02, about
		/// 75 calls reach 1.5. Once reached, the request sends the player ID and the item's index,
		/// and then the popup closes.
		/// </summary>
		public void WaitEfc (  )
		{
			if ( 1.5f * Time.timeScale <= MemTime )
			{	
				AsyncSocketSampleApp.FrmClient.GetInstance.OnDecompositionItem ( CPlayerManager.GetInstance.MyID, MemItem.MemItemIndex );

				CNGUIMngr.GetInstance.NotCoercively = false;
				
				Close (  );
			}
			else
				MemTime += Time.deltaTime;//대기시간
		}
		/// <summary>
		/// Builds the name label from the grade's color tag and the grade text in brackets. For
		/// example, grade 2 with enchant 3 gives MemRareColor + "[" + grade text + "]" + name + "
		/// +3". A grade outside 0 to 3 gives no color and empty brackets.
		/// </summary>
		void SetItemName ( )
		{
			string cGradeColor = string.Empty;
			string cGrade = string.Empty;
			switch ( MemItem.MemGrade )
			{
			case 0: //일반
				cGradeColor = MemNomarlColor;
				cGrade = COtherGameTextXml.GetInstance.GetGameTextData ( 1726 );
			break;
			case 1: //매직
				cGradeColor = MemMagicColor;
				cGrade = COtherGameTextXml.GetInstance.GetGameTextData ( 1709 );
			break;
			case 2: //레어
				cGradeColor = MemRareColor;
				cGrade = COtherGameTextXml.GetInstance.GetGameTextData ( 1731 );
			break;
			case 3: //전설
				cGradeColor = MemLegendColor;
				cGrade = COtherGameTextXml.GetInstance.GetGameTextData ( 1723 );
			break;
			}
			
			if ( MemItem.MemEnchantSlot == 0 )
			{//[FFFFFF]매직 [1111]
				MemItemName.text = cGradeColor + "[" + cGrade + "]" + MemItem.MemBaseItem.MemItemName;
			}
			else
			{//[FFFFFF]매직 [1111] + n 
				MemItemName.text = cGradeColor + "[" + cGrade + "]" + MemItem.MemBaseItem.MemItemName + " +" + MemItem.MemEnchantSlot;
			}
		}
	}
}
