/*
 * Groups the inventory sub-popups (sale, multi-sale, alarm, smelt, material, result,
 * decomposition, option) and a shared background image under one window, and forwards calls to
 * them. Init binds each popup to a named child transform of MemWin, Open resets most of them, and
 * the rest of the methods pass data straight to one popup. Init must run before Open or any other
 * call, because they use the bound popups and MemBackImg.
 */
namespace ObleBex
{
	using UnityEngine;

	public class CUI_Inven_Popup : INGUIWin
	{
		/// <summary>
		/// Each popup object exists from construction but has no UI bound until Init passes it its
		/// child transform.
		/// </summary>
		CGUIInventorySale MemSalePopup = new CGUIInventorySale();
		CGUIInventoryMultiSale MemMultiSalePopup = new CGUIInventoryMultiSale();
		CGUIInventoryAlarmPopup MemAlarmPopup = new CGUIInventoryAlarmPopup();

		CNGUISmeltPopup MemSmeltPopup = new CNGUISmeltPopup();
		CGUIInventoryMaterialPopup MemMaterialPopup = new CGUIInventoryMaterialPopup();

		CGUIInventoryResultPopup MemResultPopup = new CGUIInventoryResultPopup();
		CNGUIItemDecompositionPopup MemDecompositionPopup = new CNGUIItemDecompositionPopup();
		CUI_Option_PopUp MemOptionPopUp = new CUI_Option_PopUp();

		GameObject MemBackImg;

		public CUI_Inven_Popup()
		{
		}

		// 로딩 시작 하기 전에 한번만 호출한다.
		public override bool BeforeLoading() { return true; }

		// 로딩이 끝나고 초기화 할때 한번만 호출한다.
		public override void Init()
		{
			// 일단 기본 초기화를 한다.
			MemSalePopup.Init( MemWin.transform.FindChild( "Item_sale_PopUp" ) );
			MemMultiSalePopup.Init( MemWin.transform.FindChild( "Item_multisale_PopUp" ) );
			MemAlarmPopup.Init( MemWin.transform.FindChild( "Item_alarm_PopUp" ) );

			MemSmeltPopup.Init( MemWin.transform.FindChild( "Item_buildup_PopUp" ) );
			MemMaterialPopup.Init( MemWin.transform.FindChild( "Item_material_PopUp" ) );

			MemResultPopup.Init( MemWin.transform.FindChild( "Item_dismantle_result_PopUp" ) );
			MemDecompositionPopup.Init( MemWin.transform.FindChild( "Item_dismantle_PopUp" ) );
			MemOptionPopUp.Init( MemWin.transform.FindChild( "Item_Option_PopUp" ) );
			// If no child named "BackBg" exists, FindChild returns null and reading gameObject
			// throws, so this child is required.
			MemBackImg = MemWin.transform.FindChild( "BackBg" ).gameObject;

			base.Init();
		}

		// UI 윈도우를 최초로 열때만 호출한다.
		public override void Open()
		{
			MemSalePopup.FirstInit();
			MemMultiSalePopup.FirstInit();
			MemAlarmPopup.FirstInit();
			MemSmeltPopup.FirstInit();
			MemMaterialPopup.FirstInit();
			MemResultPopup.FirstInit();
			MemDecompositionPopup.FirstInit();
			// A negative NGUI depth draws the background beneath default-depth widgets in the same
			// panel.
			MemBackImg.GetComponent<UISprite>().depth = -1;
			base.Open();
		}

		public void OpenSalePopup(int type_)
		{
			// No separate open call follows, so any showing of the popup is left to SetData.
			MemSalePopup.SetData( type_ );
		}

		public void OpenMultiSalePopup( int type_ )
		{
			MemMultiSalePopup.SetData( type_ );
		}

		public void OpenAlarmPopup(string text_)
		{
			MemAlarmPopup.SetData(text_);
		}

		// 제조팝업 데이터 세팅.
		public void SetDataSmeltPopup(COwnItem item)
		{
			// The smelt popup takes data and opening as two calls, so callers run
			// SetDataSmeltPopup before OpenSmeltPopup.
			MemSmeltPopup.SetData(item);
		}

		// 제조 팝업 오픈.
		public void OpenSmeltPopup()
		{
			MemSmeltPopup.Open();
		}

		// 분해팝업 데이터 세팅.
		public void SetDataDecomposition( COwnItem item_ )
		{
			// The decomposition popup follows the same order as the smelt popup:
			// SetDataDecomposition, then OpenDecompositionPopup.
			MemDecompositionPopup.SetData( item_ );
		}

		// 분해 팝업 오픈.
		public void OpenDecompositionPopup()
		{
			MemDecompositionPopup.Open();
		}

		/// <summary>
		/// These getters return the instances created with the window, so callers change the same
		/// popups this class drives.
		/// </summary>
		public CNGUISmeltPopup GetSmeltPopup() { return MemSmeltPopup; }
		public CNGUIItemDecompositionPopup GetItemDecPopup() { return MemDecompositionPopup; }
		public CGUIInventoryResultPopup GetResultPopup() { return MemResultPopup; }
		public CGUIInventoryMaterialPopup GetMaterialPopup() { return MemMaterialPopup; }
		public CUI_Option_PopUp GetOptionPopUp() { return MemOptionPopUp; }
		public CGUIInventorySale GetSalePopup() { return MemSalePopup; }
		public CGUIInventoryAlarmPopup GetAlarmPopup() { return MemAlarmPopup; }

		public void OpenOptionPopUp( COwnItem data_ )
		{
			MemOptionPopUp.Open( data_ );
		}

		public void OpenMaterialPopup( int type_, COwnItem data_ )
		{
			MemMaterialPopup.SetData(type_, data_);
		}

		public void OpenResultPopup( string nametext_, COwnItem data_, int type_ )
		{
			MemResultPopup.SetData(nametext_, data_, type_);
		}

		public void SetActivePopupBackImg( bool active_ )
		{
			MemBackImg.SetActive(active_);
		}

		public override void Close()
		{
			// The multi-sale popup is the only one given an end call before the window closes.
			MemMultiSalePopup.CloseEnd();
			base.Close();
		}

		// 윈도우가 열릴때마다 매프레임마다 호출된다.
		public override void Update()
		{

		}
	}
}
