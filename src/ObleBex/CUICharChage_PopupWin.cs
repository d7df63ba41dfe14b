/*
 * Wires the cancel and OK buttons under CharChage_Popup/Popup to click handlers in Init, and every
 * other override only defers to the window base class. Unlike the other popups here, BeforeLoading
 * returns false.
 */
using UnityEngine;

namespace ObleBex
{
    public class CUICharChage_PopupWin : INGUIWin
    {
        public override bool BeforeLoading()
        {
            return false;
        }

        /// <summary>
        /// Both buttons are found relative to MemWin after base.Init has run.
        /// </summary>
        public override void Init()
        {
            base.Init();
            UIButton CancleBtn = MemWin.transform.FindChild("CharChage_Popup/Popup/Cancle_Btn").GetComponent<UIButton>();
            UIEventListener.Get(CancleBtn.gameObject).onClick = CancleDelegate;

            UIButton OkBtn = MemWin.transform.FindChild("CharChage_Popup/Popup/OK_Btn").GetComponent<UIButton>();
            UIEventListener.Get(OkBtn.gameObject).onClick = OKDelegate;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Open()
        {
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void Update()
        {

        }

        void OKDelegate(GameObject obj_, object data_)
        {

        }

        void CancleDelegate(GameObject obj_, object data_)
        {

        }
    }
}
