/*
 * Drives the mailbox window: it shows the loaded mail list in a scroll view with paging, opens a
 * detail popup for a mail, and runs receive-all. Paging follows the mail count held by
 * CMessengerManager. SetMailCount and MovePage go through PageSetting, which works out the page
 * count and asks the server for the current page's list. CreateItem rebuilds the scroll view from
 * whatever list is loaded. Receive-all gathers the qualifying mails of the loaded list into
 * MemMailNum and the summary data object, and SendAllMailRecieve then sends one receive request
 * per call. MemAlldelegateCheck blocks a second receive-all until Open, the summary's ResetData or
 * a press with an empty list clears it.
 */
namespace ObleBex
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// ////////////////////////////////////////////////
    /// <summary>
    /// 메일 상자
    /// </summary>
    public class CNGUIMailBox : INGUIWin
    {   
        /// <summary>
        /// Widget references that Init fills in from fixed child paths under MemWin; they stay null
        /// until Init has run.
        /// </summary>
        private UIButton MemAllMailRecieveBtn;
        private UIScrollView3 MemScroll;
        private UIPanel MemScorllPanel;
        /// <summary>
        /// 메일 개수
        /// </summary>
        private UILabel MemMailCount;
        /// <summary>
        /// 넘어가는 페이지
        /// </summary>
        private GameObject MemPageObj;
        /// <summary>
        /// 우편함이 비어있을시 나오는 텍스트 
        /// </summary>
        private GameObject MemNullText;
        /// <summary>
        /// 페이지 표시
        /// </summary>
        private UILabel MemPageValue;
        /// <summary>
        /// 페이지 업 버튼
        /// </summary>
        private UIButton MemPageUpBtn;
        /// <summary>
        /// 페이지 다운 버튼
        /// </summary>
        private UIButton MemPageDownBtn;
        /// <summary>
        /// 긴급기 해상도
        /// </summary>
        private UISprite[] MemResolution = new UISprite[2];
        /// <summary>
        /// 우편 상세보기 팝업
        /// </summary>
        private CNGUIMailDetailPopup MemDetailPopup;
        /// <summary>
        /// 전체수령시 팝업창 출력을 위한 정보
        /// </summary>
        public CAllRecieveMailPopupData MemAllRecievePopupData = new CAllRecieveMailPopupData();
        /// <summary>
        /// 우편 상세보기 수령확인 팝업창 통합시 수령불가!
        /// </summary>
        public CNGUIMailRecivePopup MemMailRecivePopup = new CNGUIMailRecivePopup();
        /// <summary>
        /// 중복 받기 방지
        /// </summary>
        public bool MemAlldelegateCheck = false;
            
        /// <summary>
        /// 현재 페이지
        /// </summary>
        public byte MemNowPage = 1;
        /// <summary>
        /// 맥스 페이지
        /// </summary>
        private byte MemMaxpage = 1;
        /// <summary>
        /// 메일박스 전체 수령시 처리될 탑재물의 메일번호
        /// </summary>
        private List<long> MemMailNum = new List<long>();
        /// <summary>
        /// Cursor into MemMailNum, pointing at the next mail number SendAllMailRecieve will send;
        /// it is reset to 0 when a receive-all starts.
        /// </summary>
        private int MemMailIndex = 0;

       
        /// <summary>
        /// 전 로딩 
        /// </summary>
        public override bool BeforeLoading()
        {
            // Pre-loading succeeds only when the prefab named MainBox_Bar loads.
            if (null != CNGUIMngr.GetInstance.LoadPrefab("MainBox_Bar"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 초기화 
        /// </summary>
        public override void Init()
        {
            GameObject MemCamera = GameObject.Find("Camera_2");
            
            // Every lookup below walks a fixed path under MemWin, so Init depends on that
            // hierarchy; label texts come from the game-text table by id.
            this.MemResolution[0] = this.MemWin.transform.FindChild("MailBox/Images/Images2").GetComponent<UISprite>();

            this.MemResolution[1] = this.MemWin.transform.FindChild("MailBox/Images/BGTop").GetComponent<UISprite>();

            this.MemAllMailRecieveBtn = this.MemWin.transform.FindChild("MailBox/AllReciveBtn").GetComponent<UIButton>();
            this.MemAllMailRecieveBtn.transform.FindChild("Background/text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1851);

            // The receive-all button and both page buttons get their click handlers here; PageUp
            // and PageDown share MovePage, which tells them apart by GameObject name.
            UIEventListener.Get(this.MemAllMailRecieveBtn.gameObject).onClick = AllMailRecieveBtnDelegate;

            this.MemScroll = this.MemWin.transform.FindChild("MailBox/Mail_Scroll View/Mail_Scroll").GetComponent<UIScrollView3>();

            this.MemNullText = this.MemWin.transform.FindChild("MailBox/NullText").gameObject;
            this.MemNullText.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1852);

            this.MemScorllPanel = this.MemWin.transform.FindChild("MailBox/Mail_Scroll View/Mail_Scroll").GetComponent<UIPanel>();

            this.MemWin.transform.FindChild("MailBox/MailCntBG/MailCnt").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1849);
            this.MemMailCount = this.MemWin.transform.FindChild("MailBox/MailCntBG/Value").GetComponent<UILabel>();

            this.MemPageObj = this.MemWin.transform.FindChild("MailBox/Page").gameObject;

            this.MemPageValue = this.MemWin.transform.FindChild("MailBox/Page/PageValue").GetComponent<UILabel>();
            this.MemPageUpBtn = this.MemWin.transform.FindChild("MailBox/Page/PageUp").GetComponent<UIButton>();
            UIEventListener.Get(this.MemPageUpBtn.gameObject).onClick = this.MovePage;

            this.MemPageDownBtn = this.MemWin.transform.FindChild("MailBox/Page/PageDown").GetComponent<UIButton>();
            UIEventListener.Get(this.MemPageDownBtn.gameObject).onClick = this.MovePage;

            // The receive popup and the detail popup are both built from children of this window
            // before base.Init runs.
            this.MemMailRecivePopup.PopupInit(this.MemWin.transform.FindChild("MailBox/ReceivePopup").gameObject);
            this.MemWin.transform.FindChild("MailBox/Info_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1850);
            this.MemDetailPopup = new CNGUIMailDetailPopup(this.MemWin.transform.FindChild("MailBox/DetailPopUp"));

            base.Init();
        }

        /// <summary>
        /// 창이 열릴때 
        /// </summary>
        public override void Open()
        {
            // Opening clears the receive-all guard, so a pass left marked earlier does not keep
            // the button blocked.
            this.MemAlldelegateCheck = false;
            base.Open();
            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).OpenPanel(COtherGameTextXml.GetInstance.GetGameTextData(1658), this.CloseDelegate, 20);
            this.MemScorllPanel.depth = 15;

            // SetMailCount also sends the load request for the current page, which Close set back
            // to 1.
            this.SetMailCount();
            // Registering with CNGUIMngr lets it close this window by name; Close removes the
            // entry again.
            CNGUIMngr.GetInstance.ADDCloseDelegate(this.MemWin.name, this.Close);
        }

        /// <summary>
        /// 메일 개수 갱신
        /// </summary>
        public void SetMailCount()
        {
            if (CMessengerManager.GetInstance.MemMailCount == 0)
            {
                this.MemNullText.SetActive(true);
            }
            else
            {
                this.MemNullText.SetActive(false);
            }

            // The label shows the count against a fixed 200; for example, 45 mails give "45/ 200".
            this.MemMailCount.text = CMessengerManager.GetInstance.MemMailCount.ToString() + "/ 200";

            this.PageSetting();
        }

        /// <summary>
        /// 표시될 페이지 개수 갱신
        /// </summary>
        private void PageSetting()
        {
            // The page count is the mail count divided by 20, rounded up only when there are more
            // than 20 mails: 45 gives 2, plus 1 for the remainder, so 3 pages. 20 mails give 1 and
            // 15 give 0, and in that case the page bar is hidden when the current page equals that
            // value or the value is 0.
            this.MemMaxpage = (byte)(CMessengerManager.GetInstance.MemMailCount / 20);

            if (CMessengerManager.GetInstance.MemMailCount > 20)
            {
                if (CMessengerManager.GetInstance.MemMailCount % 20 != 0)
                    this.MemMaxpage++;

                if (this.MemMaxpage == 0)
                    this.MemMaxpage++;

                this.MemPageObj.SetActive(true);
                // With 45 mails on page 2 this shows "2 / 3".
                this.MemPageValue.text = this.MemNowPage.ToString() + " / " + this.MemMaxpage.ToString();
            }
            else
            {
                if (this.MemNowPage == this.MemMaxpage || this.MemMaxpage == 0)
                {
                    this.MemPageObj.SetActive(false);
                }
            }

            // This runs on every call whatever the branch, so each SetMailCount or page move
            // requests the list for MemNowPage from the server.
            AsyncSocketSampleApp.FrmClient.GetInstance.SendMailListLoad((byte)(this.MemNowPage));
        }

        /// <summary>
        /// 메일 바 생성
        /// </summary>
        public void CreateItem()
        {
            int szIndex = 0;
           
            szIndex = CMessengerManager.GetInstance.MemMailList.Count;
            // On a page past 1 with nothing loaded, MovePage with no button checks the page
            // against the maximum. For example, on page 2 with 15 mails left, the maximum is 0, so
            // the page drops to 1 and page 1 is requested.
            if (this.MemNowPage > 1 && szIndex == 0)
            {
                this.MovePage(null, 0);
                return;
            }

            // The scroll view is cleared even when the list is empty, so an empty page shows no
            // bars from the previous list.
            this.MemScroll.RemoveAll();
            if (szIndex > 0)
            {
                // The callback binds the bar for each index to the mail at that index in
                // MemMailList, with ClickOpenDetailPopup as its click handler.
                this.MemScroll.Init(szIndex, (item,index) => {
                    ScrollList.CNGUIMailBar mSetting = item.Target.GetComponent<ScrollList.CNGUIMailBar>();
                    mSetting.MailBarSetting(CMessengerManager.GetInstance.MemMailList[index], this.ClickOpenDetailPopup);
                });
                this.MemScroll.ReSelectData(szIndex);
                this.MemScroll.SetDragAmount(0, 0, false);
            }

            // This repeats the null-text and count update of SetMailCount but not PageSetting, so
            // rebuilding the list sends no new load request.
            if (CMessengerManager.GetInstance.MemMailCount == 0)
            {
                this.MemNullText.SetActive(true);
            }
            else
            {
                this.MemNullText.SetActive(false);
            }

            this.MemMailCount.text = CMessengerManager.GetInstance.MemMailCount.ToString() + "/ 200";
        }
        
        /// <summary>
        /// 페이지 넘기기
        /// </summary>
        /// <param name="obj_"></param>
        /// <param name="data_"></param>
        private void MovePage(GameObject obj_, object data_)
        {
            // A null obj_ is the no-button recheck from CreateItem and leaves MemNowPage
            // unchanged; a button with any other name changes nothing either.
            if (obj_ != null)
            {
                if (obj_.name.Equals("PageUp"))
                {
                    this.MemNowPage++;
                }
                else if (obj_.name.Equals("PageDown"))
                {
                    this.MemNowPage--;
                }
            }

            // PageDown on page 1 gives 0, which is reset here. Pressing past either end does
            // nothing, while a check with no button past the maximum reloads the last page.
            if (this.MemNowPage < 1)
            {
                this.MemNowPage = 1;
                return;
            }

            if (this.MemNowPage > this.MemMaxpage)
            {
                // Math.Max keeps the page at 1 when MemMaxpage is 0, which PageSetting gives when
                // there are fewer than 20 mails.
                this.MemNowPage = (byte)Math.Max((int)this.MemMaxpage, 1);
                if (obj_ == null)
                {
                    this.PageSetting();
                }
                return;
            }

            this.PageSetting();
        }

        /// <summary>
        /// 전체수령 버튼 델리게이트
        /// </summary>
        private void AllMailRecieveBtnDelegate(GameObject obj_, object data_)
        {
            // While a pass is marked as running, a press does nothing except clear the mark once
            // the loaded list is empty; that press still returns, so receive-all only starts on
            // the next press.
            if (MemAlldelegateCheck)
            {
                if(CMessengerManager.GetInstance.MemMailList.Count == 0)
                {
                    MemAlldelegateCheck = false;
                }
                return;
            }
            // Only the mails in the loaded MemMailList are gathered, which is the current page and
            // not the whole box.
            this.MemAlldelegateCheck = true;
            this.MemMailNum.Clear();

            MemMailIndex = 0;
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
            for (int i = 0; i < CMessengerManager.GetInstance.MemMailList.Count; i++)
            {
                // Gacha mails are skipped, so they stay in the box.
                if (CMessengerManager.GetInstance.MemMailList[i].MemIncludeType == eMailIncludeItemType.SOLDIERGATCHA
                    || CMessengerManager.GetInstance.MemMailList[i].MemIncludeType == eMailIncludeItemType.ITEMGATCHA
                    || CMessengerManager.GetInstance.MemMailList[i].MemIncludeType == eMailIncludeItemType.MAILBOX_INCLUDE_GACHA_HONOR)
                {
                    continue;
                }

                // Only mails with empty detail text are queued; each queued mail's number goes
                // into MemMailNum, and its reward goes into the summary totals.
                if (CMessengerManager.GetInstance.MemMailList[i].MemDetailText.Equals(string.Empty))
                {
                    this.MemMailNum.Add(CMessengerManager.GetInstance.MemMailList[i].MemMailBoxpk);
                    this.MemAllRecievePopupData.MemReciveCnt++;
                    this.MemAllRecievePopupData.SetData(CMessengerManager.GetInstance.MemMailList[i].MemIncludeType, CMessengerManager.GetInstance.MemMailList[i].MemItemvalue, CMessengerManager.GetInstance.MemMailList[i].MemItemcount);
                }
            }

            // Only the first request goes out here; if nothing was queued, nothing is sent and
            // MemAlldelegateCheck stays set.
            this.SendAllMailRecieve();
        }
        
        /// <summary>
        /// 서버와 처리될 리스트 쪼개서 요청하기
        /// </summary>
        public void SendAllMailRecieve()
        {
            // Each call sends one receive request for the mail at MemMailIndex and moves the
            // cursor on, so it has to be called once per queued mail; after the last one, further
            // calls do nothing.
            if (this.MemMailNum.Count <= this.MemMailIndex)
            {
                return;
            }

            AsyncSocketSampleApp.FrmClient.GetInstance.RecieveMailTwo(this.MemMailNum[this.MemMailIndex]);

            this.MemMailIndex++;
        }
        
        /// <summary>
        /// 상세보기 팝업버튼
        /// </summary>
        private void ClickOpenDetailPopup(GameObject obj_, object data_)
        {
            // Mail bars pass a CNGUIMailDetailPopup.CData as the click data; any other data is
            // ignored.
            CNGUIMailDetailPopup.CData _data = data_ as CNGUIMailDetailPopup.CData;
            if (_data == null)
            {
                return;
            }

            this.MemDetailPopup.SetData(_data);
            this.MemDetailPopup.SetEnable(true);
        }

        /// <summary>
        /// 창이 닫힐때
        /// </summary>
        public void CloseDelegate(GameObject ptr_, object obj_)
        {
            this.Close();
        }
        public override void Close()
        {
            // Close undoes Open: it drops the close delegate and the status panel, sends ViewMail,
            // hides the detail popup and sets paging back to page 1 of 1.
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(this.MemWin.name);
            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClosePanel();

            AsyncSocketSampleApp.FrmClient.GetInstance.ViewMail();

            this.MemDetailPopup.SetEnable(false);
            this.MemNowPage = 1;
            this.MemMaxpage = 1;
            base.Close();
        }

        /// <summary>
        /// 이미지 파괴
        /// </summary>
        public override void Destroy()
        {
            // The detail popup is destroyed and set to null, so a second Destroy skips it.
            if (this.MemDetailPopup != null)
            {
                this.MemDetailPopup.Destroy();
                this.MemDetailPopup = null;
            }

            base.Destroy();
        }

        /// <summary>
        /// 프레더 셋팅
        /// </summary>
        public override void Update()
        {

        }

    }

}
