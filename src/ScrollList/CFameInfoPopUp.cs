/*
 * Popup window listing fame information entries. Init scans the window's direct children by name,
 * sets their texts, wires the OK button and caches the scroll view and grid. Open registers a
 * close delegate under the window name and sizes the scroll view to the fame list. Its callback
 * fills each row's CFame_Bar from the list entry at that index. Open then resets the layout before
 * base.Open. Close removes the delegate, and ClickClose closes the window through CNGUIMngr by
 * name.
 */
using UnityEngine;
using System.Linq;
using ObleBex;

namespace ScrollList
{
    class CFameInfoPopUp : INGUIWin
    {
        // Data...
        GameObject MemBtnOk;
        UIScrollView2 MemScrollView;
        UIGrid MemScrollGrid;

        /// <summary>
        /// No preloading is needed, so it always reports ready.
        /// </summary>
        public override bool BeforeLoading()
        {
            return true;
        }

        /// <summary>
        /// Only direct children are matched and unknown names are ignored. Open relies on the
        /// "Scroll" child having been found here.
        /// </summary>
        public override void Init()
        {
            base.Init();

            for(int i = 0; i < MemWin.transform.childCount; ++i)
            {
                var TempTrans = MemWin.transform.GetChild(i);
                switch(TempTrans.name)
                {
                    case "OK_Btn":
                        MemBtnOk = TempTrans.gameObject;
                        MemBtnOk.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1533);
                        UIEventListener.Get(MemBtnOk).onClick = ClickClose;
                        break;
                    case "Scroll":
                        MemScrollView = TempTrans.GetComponent<UIScrollView2>();
                        MemScrollGrid = TempTrans.FindChild("Grid").GetComponent<UIGrid>();
                        break;
                    case "TitleBG":
                        TempTrans.FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2125);
                        break;
                    default:
                        break;
                }
            }
        }

        public override void Open()
        {
            // Keyed by MemWin.name, the same key Close removes, so each Open is paired with one
            // Close.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);

            // The scroll view gets the entry count, and for each row it asks about, the lambda
            // fills that row's CFame_Bar from the entry at the same index.
            MemScrollView.Init(COtherXMLParser.GetInstance.GetFameInfoDataList.Count, (n, index) =>
            {
                CFame_Bar TempBar = n.Target.GetComponent<CFame_Bar>();
                TempBar.SetData(COtherXMLParser.GetInstance.GetFameInfoDataList[index]);
            });
            // 사이즈 조정
            MemScrollGrid.Reposition();
            // After the grid repositions, the view is moved back to its start so reopening never
            // shows an old scroll offset.
            MemScrollView.ResetPosition();
            MemScrollView.SetDragAmount(0f, 0f, false);

            // The base Open runs last, after the list content and layout are ready.
            base.Open();
        }

        public override void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);

            base.Close();
        }

        /// <summary>
        /// The cached references are dropped before the base teardown.
        /// </summary>
        public override void Destroy()
        {
            MemBtnOk = null;
            MemScrollGrid = null;
            MemScrollView = null;
            base.Destroy();
        }

        // 창닫기
        public void ClickClose(GameObject obj_, object data_)
        {
            // The name passed here must match the window's registered name for the close to find
            // it.
            CNGUIMngr.GetInstance.CloseGUI("FameInfoPopUp");
        }

        public override void Update()
        {
        }
    }
}
