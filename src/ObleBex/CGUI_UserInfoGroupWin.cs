/*
 * Shows a popup listing only the friends whose MemConnect is 1. Init caches the window's widgets,
 * sets their fixed texts and hooks the close button, so it must run before Open. Open rebuilds
 * MemConnectList from the messenger manager's friend list, toggles the empty text, shows the count
 * and binds one scroll row per entry. Rows read the list when they are drawn, so it stays filled
 * while the window is open. Close empties the list and, when the chatting window is open, calls
 * its SetDropBoxBtn with null and 0.
 */
using UnityEngine;
using ObleBex;
using System.Collections.Generic;
using System;

namespace ObleBex
{
    public class CGUI_UserInfoGroupWin : INGUIWin
    {
        UIScrollView2 MemScroll;
        GameObject MemEmptyText;

        UILabel MemFriendCount;
        UIButton MemCloseBtn;

        /// <summary>
        /// Refilled on every Open and emptied on Close. Destroy sets it to null, so Open cannot run
        /// again after Destroy.
        /// </summary>
        List<CMyFriendData> MemConnectList = new List<CMyFriendData>();

        public override void Init()
        {
            base.Init();
            MemWin.transform.FindChild("UserInfoGroup/Title/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2126);

            MemScroll = MemWin.transform.FindChild("UserInfoGroup/Scroll").GetComponent<UIScrollView2>();

            MemFriendCount = MemWin.transform.FindChild("UserInfoGroup/Count/Count_Text").GetComponent<UILabel>();

            MemEmptyText = MemWin.transform.FindChild("UserInfoGroup/EmptyText").gameObject;
            MemEmptyText.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2127);

            MemCloseBtn = MemWin.transform.FindChild("UserInfoGroup/CloseBtn").GetComponent<UIButton>();
            MemCloseBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2066);
            UIEventListener.Get(MemCloseBtn.gameObject).onClick = CloseDelegate;

        }

        public override void Open()
        {
            base.Open();

            // Cleared first so that reopening does not append duplicates of friends already
            // listed.
            MemConnectList.Clear();
            foreach (CMyFriendData element in CMessengerManager.GetInstance.MemFriendList)
            {
                if (element.MemConnect == 1)
                    MemConnectList.Add(element);
            }

            if (MemConnectList.Count > 0)
            {
                MemEmptyText.SetActive(false);
            }
            else
            {
                MemEmptyText.SetActive(true);
            }

            // The count is shown against a fixed 50. For example, 7 connected friends gives "7 /
            // 50".
            MemFriendCount.text = MemConnectList.Count.ToString() + " / 50";
            // Each row callback indexes MemConnectList with item.Index, which stays in range
            // because the scroll is given exactly MemConnectList.Count rows.
            MemScroll.Init(MemConnectList.Count, (UIListItem item, int index) =>
            {
                ScrollList.UserInfoBar script = item.Target.GetComponent<ScrollList.UserInfoBar>();
                script.SetData(MemConnectList[item.Index].MemFriendLevel, MemConnectList[item.Index].MemFriendNick);
            });

            MemScroll.ResetPosition();

        }

        public override void Update()
        {

        }

        public override void Close()
        {
            base.Close();

            MemConnectList.Clear();
            CNGUIChatPanel_New script = CNGUIMngr.GetInstance.GetClassAtOpen<CNGUIChatPanel_New>("ChattingWin");
            if (script != null)
            {
                script.SetDropBoxBtn(null, 0);
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            MemConnectList = null;
        }

        void CloseDelegate(GameObject obj, object data_)
        {
            Close();

            eCurrentChat currentChat = CChatManager.GetInstance.GetCurrentChat();
        }
    }
}
