/*
 * Shows one incoming friend request as a list bar and lets the player view the requester, accept
 * it or decline it. Init switches the bar to its third layout, wires the three buttons and sets
 * their captions from the game text table. SetData stores a CRequestFriendData and calls Open to
 * fill in level, name, portrait and the new marker. Accept and decline each open a confirmation
 * popup first, and only its confirm callback sends the request through FrmClient and then closes
 * the popup. Init must run before SetData, because Open and the handlers use the components that
 * Init looks up.
 */
namespace ObleBex
{
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class CNGUIAskFriendBar : CFriendBar
    {
        private UIButton MemAcceptBtn;
        private UIButton MemCancelBtn;
        /// <summary>
        /// The request this bar shows. Open and every handler read its nick, PK, level, job or new
        /// flag, so SetData has to set it first.
        /// </summary>
        public CRequestFriendData MemFriendData;
        private UIButton MemInfo;
        private UISprite MemNew;

        public override void Init(GameObject SelectObject)
        {
            base.Init(SelectObject);
            // Of the three layouts in MemBarType, only index 2 stays active.
            this.MemBarType[0].SetActive(false);
            this.MemBarType[1].SetActive(false);
            this.MemBarType[2].SetActive(true);
            this.MemAcceptBtn = base.MemWin.transform.FindChild("bar2/Btn_Accept").GetComponent<UIButton>();
            this.MemAcceptBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(0x87d);
            this.MemCancelBtn = base.MemWin.transform.FindChild("bar2/Btn_Cancel").GetComponent<UIButton>();
            this.MemCancelBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(0x721);
            this.MemInfo = base.MemWin.transform.FindChild("bar2/InfoBtn").GetComponent<UIButton>();
            this.MemNew = base.MemWin.transform.FindChild("New").GetComponent<UISprite>();
            UIEventListener.Get(this.MemInfo.gameObject).onClick = new UIEventListener.VoidDelegate(this.InfoBtnDelegate);
            UIEventListener.Get(this.MemAcceptBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.AcceptBtnDelegate);
            UIEventListener.Get(this.MemCancelBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.CancelBtnDelegate);
        }

        public override void SetData(object data)
        {
            // The as cast gives null for any other type, and Open then runs at once on whatever
            // was stored.
            this.MemFriendData = data as CRequestFriendData;
            this.Open();
        }

        private void InfoBtnDelegate(GameObject obj_, object data_)
        {
            CNGUIMngr.GetInstance.FrontBoxCreate();
            // The requester's details are requested by nick, not by PK, after FrontBoxCreate is
            // called on the GUI manager.
            CMyFriendDataBase.GetInstance.FrindDataRequest(this.MemFriendData.MemRequestCharNick, 1);
        }

        private void AcceptBtnDelegate(GameObject obj_, object data_)
        {
            // Nothing is sent here. The popup's first callback, AcceptDelegate, sends the accept,
            // and the second, PopupCancleDelegate, only closes the popup. The message is formatted
            // with the requester's nick.
            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(0x5b7), string.Format(COtherGameTextXml.GetInstance.GetGameTextData(0x3e2), this.MemFriendData.MemRequestCharNick), COtherGameTextXml.GetInstance.GetGameTextData(0x5fd), COtherGameTextXml.GetInstance.GetGameTextData(0x60d), ePopUpWhere.NONE, null, new UIEventListener.VoidDelegate(this.AcceptDelegate), new UIEventListener.VoidDelegate(this.PopupCancleDelegate));
        }

        private void AcceptDelegate(GameObject obj_, object data_)
        {
            // The requester's PK is stored on the messenger manager before the accept goes out.
            // The decline path in CancelDelegate does not set it.
            CMessengerManager.GetInstance.MemDeletePK = this.MemFriendData.MemRequestCharPK;
            AsyncSocketSampleApp.FrmClient.GetInstance.SendRequestAccept(this.MemFriendData.MemRequestCharPK);
            CPopupManager.GetInstance.PopupClose();
        }

        private void PopupCancleDelegate(GameObject obj_, object data_)
        {
            CPopupManager.GetInstance.PopupClose();
        }

        private void CancelBtnDelegate(GameObject obj_, object data_)
        {
            // This is the same confirmation as for accepting, with a different message. Confirming
            // runs CancelDelegate, which sends a delete for the requester's PK.
            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(0x5b7), string.Format(COtherGameTextXml.GetInstance.GetGameTextData(0x3e3), this.MemFriendData.MemRequestCharNick), COtherGameTextXml.GetInstance.GetGameTextData(0x5fd), COtherGameTextXml.GetInstance.GetGameTextData(0x60d), ePopUpWhere.NONE, null, new UIEventListener.VoidDelegate(this.CancelDelegate), new UIEventListener.VoidDelegate(this.PopupCancleDelegate));
        }

        private void CancelDelegate(GameObject obj_, object data_)
        {
            AsyncSocketSampleApp.FrmClient.GetInstance.SendRequestDelete(this.MemFriendData.MemRequestCharPK);
            CPopupManager.GetInstance.PopupClose();
        }

        public override void Open()
        {
            this.MemFriendLevel.text = "LV." + this.MemFriendData.MemRequestCharLevel.ToString();
            this.MemFriendName.text = this.MemFriendData.MemRequestCharNick;
            // The job value is remapped to a portrait texture index: 3 gives 2, 2 gives 4, 4 gives
            // 3, and any other job is used as is, so job 1 shows texture 1.
            if (this.MemFriendData.MemRequestCharJob == 3)
            {
                this.MemFriendTex.sellectTextureNum = 2;
            }
            else if (this.MemFriendData.MemRequestCharJob == 2)
            {
                this.MemFriendTex.sellectTextureNum = 4;
            }
            else if (this.MemFriendData.MemRequestCharJob == 4)
            {
                this.MemFriendTex.sellectTextureNum = 3;
            }
            else
            {
                this.MemFriendTex.sellectTextureNum = this.MemFriendData.MemRequestCharJob;
            }
            // Only a flag of exactly 1 shows the new marker, and any other value hides it.
            if (this.MemFriendData.MemIsNew == 1)
            {
                this.MemNew.gameObject.SetActive(true);
            }
            else
            {
                this.MemNew.gameObject.SetActive(false);
            }
        }
    }
}
