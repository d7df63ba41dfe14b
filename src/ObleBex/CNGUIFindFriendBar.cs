/*
 * Shows one friend-search result as a row that lets the player view that user's info or send them
 * a friend request. Init shows the second bar variant, hides the "New" marker and wires the two
 * buttons. SetData stores the row's CFindFriendData and calls Open, which fills the level, name
 * and portrait. The button handlers read MemFriendData, so SetData must have run before a click.
 */
using UnityEngine;
using AsyncSocketSampleApp;

namespace ObleBex
{
    public class CNGUIFindFriendBar : CFriendBar
    {
        private UIButton    MemRequsetBtn;
        private UIButton    MemInfoBtn;
        private UIEventListener info;
        private UIEventListener request;
        public CFindFriendData MemFriendData;
        
        public override void Init(GameObject SelectObject)
        {
            base.Init(SelectObject);
            // Only the second of the base bar variants is visible for search results.
            MemBarType[0].SetActive(false);
            MemBarType[1].SetActive(true);
            MemBarType[2].SetActive(false);
            MemRequsetBtn = MemWin.transform.FindChild("bar1/Btn_Request").GetComponent<UIButton>();
            MemRequsetBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1823);
            MemInfoBtn = MemWin.transform.FindChild("bar1/InfoBtn").GetComponent<UIButton>();
            // Click handlers are attached here, so clicks are handled only after Init has run.
            UIEventListener.Get(MemInfoBtn.gameObject).onClick = InfoBtnDelegate;
            UIEventListener.Get(MemRequsetBtn.gameObject).onClick = RequestBtnDelegate;
            MemWin.transform.FindChild("New").gameObject.SetActive(false);
        }

        public override void SetData(object data)
        {
            // With `as`, data of any other type leaves MemFriendData null, and Open then
            // dereferences it.
            MemFriendData = data as CFindFriendData;
            Open();
        }

        void InfoBtnDelegate(GameObject obj_, object data_)
        {
            CNGUIMngr.GetInstance.FrontBoxCreate();
            // Shows the front box first, then requests this user's data by nickname with mode 1.
            CMyFriendDataBase.GetInstance.FrindDataRequest(MemFriendData.MemNickName, 1);
        }

        void RequestBtnDelegate(GameObject obj_, object data_)
        {
            // The confirm popup routes the confirm button to RequestDelegate and cancel to
            // PopupCancleDelegate.
            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1462), string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1011), MemFriendData.MemNickName), COtherGameTextXml.GetInstance.GetGameTextData(1584), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE, null, RequestDelegate, PopupCancleDelegate);
        }
        private void RequestDelegate(GameObject obj_, object data_)
        {
            // A request aimed at the player's own nickname returns without changing the list or
            // sending anything.
            if (MemFriendData.MemNickName.Equals(CPlayerManager.GetInstance.MyPlayerData.MemNickName))
            {
                return;
            }
            // The entry is removed before the friend list window is rebuilt, so the redraw no
            // longer shows this user.
            CMessengerManager.GetInstance.MemFindFriendList.RemoveAt(CMessengerManager.GetInstance.ReturnFindIndex(CMessengerManager.CheckType.FINDLIST, MemFriendData.MemNickName));
            (CNGUIMngr.GetInstance.MemGUIList["FreindListWin"] as CNGUIFriendBox).CreateFriendList(true);

            // The request is sent only after the local list has been updated.
            FrmClient.GetInstance.SendAskFriend(MemFriendData.MemNickName);
        }
        private void PopupCancleDelegate(GameObject obj_, object data_)
        {
            CPopupManager.GetInstance.PopupClose();
        }

        public override void Open()
        {
            MemFriendLevel.text = "LV." + MemFriendData.MemLevel.ToString();
            MemFriendName.text = MemFriendData.MemNickName;
            // Remaps job to portrait index: 3 gives 2, 2 gives 4, 4 gives 3, and any other job is
            // used as is, so 1 stays 1.
            if (MemFriendData.MemJob == 3)
            {
                MemFriendTex.sellectTextureNum = 2;
            }
            else if(MemFriendData.MemJob == 2)
            {
                MemFriendTex.sellectTextureNum = 4;
            }
            else if(MemFriendData.MemJob == 4)
            {
                MemFriendTex.sellectTextureNum = 3;
            }
            else
            {
                MemFriendTex.sellectTextureNum = MemFriendData.MemJob;
            }
            
        }
    }
}
