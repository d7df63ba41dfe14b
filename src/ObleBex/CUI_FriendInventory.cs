/*
 * Hosts the friend inventory screen as an INGUIWin made of five sub-panels, and holds the friend
 * mercenary currently selected, which the scroll panel sets. Init gives each panel its child
 * object under Inventory. Open opens the panels and registers the close handlers. Close removes
 * them, closes the center panel and tooltips, and clears the selection.
 */
using UnityEngine;
using ScrollList;

namespace ObleBex
{
	public class CUI_FriendInventory : INGUIWin
	{
		/// <summary>
		/// Null means no mercenary is selected; InfoBtn and Close both set it to null.
		/// </summary>
		CMyFriendMercenary MemMyFriendMercenary;

		public CUI_FriendSoldier_PopUp MemSoldierPopUp = new CUI_FriendSoldier_PopUp();
		public CUI_FriendChar_PopUp MemCharPopup = new CUI_FriendChar_PopUp();
		public CUI_FriendInven_Center MemCenter = new CUI_FriendInven_Center();
		public CUI_FriendInven_Scroll MemScroll = new CUI_FriendInven_Scroll();
		public CUI_FriendItem_PopUp MemItemPopUp = new CUI_FriendItem_PopUp();

		UISprite[] MemBackImg = new UISprite[2];
		public CUI_FriendInventory()
		{

		}

		public override bool BeforeLoading()
		{
			return true;
		}

		public override void Init()
		{
			base.Init();

			// Every panel object is looked up under this Inventory child.
			Transform window = MemWin.transform.FindChild("Inventory");

			GameObject fsg_2d_cam = GameObject.Find("Camera_2");

			MemBackImg[0] = window.FindChild("Images/Images2").GetComponent<UISprite>();
			MemBackImg[1] = window.FindChild("Images/BGTop").GetComponent<UISprite>();

			MemCenter.Init(window.FindChild("Center").gameObject);        

			MemScroll.Init(window.Find("SoldierScroll").gameObject);

			MemCharPopup.Init(window.FindChild("MyPlayerPopUp").gameObject);

			MemSoldierPopUp.Init(window.FindChild("SoldierPopUp").gameObject);

			MemItemPopUp.Init(window.FindChild("ItemPopUp").gameObject);
		}

		public override void Open()
		{
			base.Open();

			// The scroll panel opens first, and its Open looks this window up in MemGUIList under
			// FriendInventoryWin, so the window must be registered there by then.
			MemScroll.Open();
			MemCenter.Open();
			MemCharPopup.Open();
            MemSoldierPopUp.Open();
			MemItemPopUp.Open();
			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).OpenPanel(COtherGameTextXml.GetInstance.GetGameTextData(1395), CloseBtn, 0);

			// Registers Close under the window's name; Close removes it again before closing.
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
		}

		public override void Close()
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);

			base.Close();

			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClosePanel();
			// Clears the selection so the next Open starts with none.
			MemMyFriendMercenary = null;
			MemCenter.Close();
			MemCharPopup.ToolTipClose();
			MemSoldierPopUp.ToolTipClose();
		}

		public override void Update()
		{
			// Passes each Update on to the center panel's character update.
			MemCenter.CharacterUpDate();
		}

		private void CloseBtn(GameObject ptr_, object obj_)
		{
			Close();
		}

		public CMyFriendMercenary GetMyFriendMercenary()
		{
			return MemMyFriendMercenary;
		}

		public void SetMyFriendMercenary(CMyFriendMercenary data_)
		{
			MemMyFriendMercenary = data_;
		}
	}
}
