/*
 * Lists the mercenary-type team buffs that apply to the soldier currently loaded in the inventory
 * manager. Init binds the OK button, scroll view, grid and labels by matching child names. Open
 * filters the XML team buff list by type and by whether the soldier's code appears in each buff's
 * value list. It then hands the result to the scroll view, whose item callback fills one bar per
 * buff.
 */
using UnityEngine;
using ObleBex;
using System.Collections.Generic;

namespace ScrollList
{
	class CUI_SoldierTeamBuffPopUp : INGUIWin
	{

		#region         Private멤버
		private GameObject		MemBtnOk;

        private UIScrollView2   MemScrollView;
        private UIGrid          MemScrollGrid;
	   #endregion
		
		#region         Public 모드
        public override bool BeforeLoading()
        {
            return true;
        }

        public override void Init()
        {
			base.Init();
			// Only the window's direct children are matched by name, and any other name is
			// ignored.
			for(int i = 0; i < MemWin.transform.childCount; i++)
			{
				Transform StWin = MemWin.transform.GetChild(i);
				switch(StWin.name)
				{
				case "Ok_Btn":
					MemBtnOk = StWin.gameObject;
					MemBtnOk.transform.FindChild("Label").GetComponent<UILabel>().text		= COtherGameTextXml.GetInstance.GetGameTextData(1533);//확인
					UIEventListener.Get(MemBtnOk).onClick								= new UIEventListener.VoidDelegate(ClickClose);
					break;
                case "Scroll":
                    MemScrollView = StWin.GetComponent<UIScrollView2>();
                    MemScrollGrid = StWin.FindChild("Grid").GetComponent<UIGrid>();
                    break;
				case "Title":
					StWin.GetComponent<UILabel>().text	= COtherGameTextXml.GetInstance.GetGameTextData(1493);//효과 목록
					break;
				case "Text":
					StWin.GetComponent<UILabel>().text	= COtherGameTextXml.GetInstance.GetGameTextData(298);//사용중인 목록
					break;
				}
			}
        }

        public override void Open()
        {

			// A new list is built on each Open, and the item callback below captures it.
			List<CTeamBuff>	soldierBuffList = new List<CTeamBuff>();
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name,Close);
			// When no soldier is loaded, the scroll view is not initialised again, but the window
			// still opens.
			if(CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() != null)
			{
				for(int i = 0; i < COtherXMLParser.GetInstance.GetTeamBuffList().Count; i++)
				{
					CTeamBuff StBuff = COtherXMLParser.GetInstance.GetTeamBuffList()[i];
					if(StBuff.MemType != CTeamBuff.eTeamBuffType.MERCENARY)
						continue;
					bool StOk = false;
					// A buff is kept if any entry in its value list equals the soldier code. For
					// example, values {101, 205} with code 205 keep it.
					for(int j = 0; j < StBuff.MemValueList.Count; j++)
					{
						if(StBuff.MemValueList[j] != CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().code_)
							continue;
						StOk = true;
					   break;
					}
					if(!StOk)
						continue;
					soldierBuffList.Add(StBuff);
				}

                
                // The callback reads the loaded soldier again each time it fills an item, rather
                // than using a copy taken here.
                MemScrollView.Init(soldierBuffList.Count, delegate (UIListItem item, int index)
                {
                    CUI_SoldierTeamBuff_Bar StBar         = item.Target.GetComponent<CUI_SoldierTeamBuff_Bar>();
                    StBar.SetData(soldierBuffList[index], CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().code_);
                });
                // After the rebuild, the grid is laid out again and the view is returned to its
                // start position.
                MemScrollGrid.Reposition();
                MemScrollView.ResetPosition();
                MemScrollView.SetDragAmount(0f, 0f, false);
			}
			base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void Destroy()
        {
            MemBtnOk            = null;
            MemScrollView       = null;
            base.Destroy();
        }

		public void ClickClose(GameObject obj_, object data_)
		{
            // Closes through the GUI manager by window name, so this string has to match the name
            // the manager uses for this window.
            CNGUIMngr.GetInstance.CloseGUI("SoldierTeamBuffPopUp");
		}

        public override void Update()
        {
        }
		#endregion
	}
}
