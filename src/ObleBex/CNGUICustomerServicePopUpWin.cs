/*
 * Runs a two-tab customer-service popup: one tab submits a new inquiry, and the other lists past
 * inquiries and shows the conversation for a chosen one. Every server exchange goes through
 * CHttpGameObjetManager.post with an integer request id from CustomerServiceTpye. All replies come
 * back through HttpRequestDelegate, which parses the JSON into the matching Json* class and
 * switches on that id. Init must run before Open, because it builds the tab, inquiry and answers
 * helpers from the window's child objects and subscribes the reply handler that Destroy removes.
 * Sending an inquiry takes two chained requests: an add that returns a complaint id, then a
 * content post that uses that id, with the loading indicator kept up across both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AsyncSocketSampleApp;
using ScrollList;
using eChargeType = COtherGameTextXml.eChargeType;

namespace ObleBex
{
	/// <summary>
	/// Popup window whose helpers each own one child subtree; the window itself routes tab clicks,
	/// opening, closing and every HTTP reply.
	/// </summary>
	internal class CNGUICustomerServicePopUpWin : INGUIWin
	{
        //==============================================================
        #region HTTP
        private const string HTTP_SUCCESS = "1";
        private const string HTTP_FAIL = "-1";
        #endregion

        //==============================================================
        #region Json
        private enum CustomerServiceTpye
        {
            /// <summary>
            /// Each value is passed to post as the request id and cast back in HttpRequestDelegate,
            /// so values must stay unique and match a case there; COMPLAINT_MERCHANT_CONTEXT has no
            /// case, so a reply with that id passes through the switch with nothing done.
            /// </summary>
            COMPLAINT_CATEGORY = 0,
            COMPLAINT_LIST = 1,
            COMPLAINT_CUSTOMER_ADD = 2,
            COMPLAINT_CUSTOMER_CONTEXT = 3,
            COMPLAINT_MERCHANT_CONTEXT = 4,
            COMPLAINT_CUSTOMER_MESSAGE = 5,
        }

        /// <summary>
        /// Reply to the category request; type carries the inquiry categories that end up in the
        /// drop box of CInquiry.
        /// </summary>
        private class JsonComplaintCategory
        {
            public string code;
            public string desc;
            public List<string> type;

            public JsonComplaintCategory()
            {
                code = string.Empty;
                desc = string.Empty;
                type = new List<string>();
            }

            /// <summary>
            /// Each key is read directly from the parsed JSON, so the reply must contain code, desc
            /// and an array under type, whose Count and indexer are used as-is.
            /// </summary>
            public JsonComplaintCategory(LitJson.JsonData data)
            {
                code = data["code"].ToString();
                desc = data["desc"].ToString();

                type = new List<string>();
                for (int i = 0; i < data["type"].Count; i++)
                {
                    type.Add(data["type"][i].ToString());
                }
            }
        }

        /// <summary>
        /// One inquiry row of the list reply; every field is kept as text, and serverid is turned
        /// into a number only while filtering.
        /// </summary>
        public class JsonComplaintListData
        {
            public string uid;
            public string roleid;
            public string serverid;
            public string type;
            public string title;
            public string postTime;
            public string status;
            public string complaintid;

            public JsonComplaintListData()
            {
                uid = string.Empty;
                roleid = string.Empty;
                serverid = string.Empty;
                type = string.Empty;
                title = string.Empty;
                postTime = string.Empty;
                status = string.Empty;
                complaintid = string.Empty;
            }

            /// <summary>
            /// Each of the eight keys is read by name, so the row must contain all of them even
            /// where the value is not used later.
            /// </summary>
            public JsonComplaintListData(LitJson.JsonData data)
            {
                uid = data["uid"].ToString();
                roleid = data["roleid"].ToString();
                serverid = data["serverid"].ToString();
                type = data["type"].ToString();
                title = data["title"].ToString();
                postTime = data["postTime"].ToString();
                status = data["status"].ToString();
                complaintid = data["complaintid"].ToString();
            }
        }

        /// <summary>
        /// Reply to the list request: a result code plus the raw rows, before any filtering by
        /// world, account or character.
        /// </summary>
        private class JsonComplaintList
        {
            public string code;
            public List<JsonComplaintListData> list;

            public JsonComplaintList()
            {
                code = string.Empty;
                list = new List<JsonComplaintListData>();
            }

            public JsonComplaintList(LitJson.JsonData data)
            {
                code = data["code"].ToString();

                list = new List<JsonComplaintListData>();
                // The list key must hold an array; an empty array yields an empty list, which
                // later opens the answers panel with no rows.
                for (int i = 0; i < data["list"].Count; i++)
                {
                    list.Add(new JsonComplaintListData(data["list"][i]));
                }
            }
        }

        /// <summary>
        /// Reply to the add request; complaintid is the key the follow-up content request is posted
        /// with.
        /// </summary>
        private class JsonComplaintCustomerAdd
        {
            public string code;
            public string desc;
            public string complaintid;

            public JsonComplaintCustomerAdd()
            {
                code = string.Empty;
                desc = string.Empty;
                complaintid = string.Empty;
            }

            public JsonComplaintCustomerAdd(LitJson.JsonData data)
            {
                code = data["code"].ToString();
                desc = data["desc"].ToString();
                complaintid = data["complaintid"].ToString();
            }
        }

        /// <summary>
        /// Reply to the content request; only code is acted on, to choose between the failure and
        /// success popups.
        /// </summary>
        private class JsonComplaintCustomerContext
        {
            public string code;
            public string desc;

            public JsonComplaintCustomerContext()
            {
                code = string.Empty;
                desc = string.Empty;
            }

            public JsonComplaintCustomerContext(LitJson.JsonData data)
            {
                code = data["code"].ToString();
                desc = data["desc"].ToString();
            }
        }

        private class JsonComplaintMerchantContext
        {
            public string code;
            public string desc;

            public JsonComplaintMerchantContext()
            {
                code = string.Empty;
                desc = string.Empty;
            }

            public JsonComplaintMerchantContext(LitJson.JsonData data)
            {
                code = data["code"].ToString();
                desc = data["desc"].ToString();
            }
        }

        /// <summary>
        /// One message of a conversation; type "1" or "2" decides which of the two detail text
        /// blocks the context joins.
        /// </summary>
        private class JsonComplaintCustomerMessageData
        {
            public string context;
            public string postTime;
            public string type;

            public JsonComplaintCustomerMessageData()
            {
                context = string.Empty;
                postTime = string.Empty;
                type = string.Empty;
            }

            public JsonComplaintCustomerMessageData(LitJson.JsonData data)
            {
                context = data["context"].ToString();
                postTime = data["postTime"].ToString();
                type = data["type"].ToString();
            }
        }

        /// <summary>
        /// Reply to the message request, holding the whole conversation for one complaint id in
        /// server order.
        /// </summary>
        private class JsonComplaintCustomerMessage
        {
            public string code;
            public List<JsonComplaintCustomerMessageData> list;

            public JsonComplaintCustomerMessage()
            {
                code = string.Empty;
                list = new List<JsonComplaintCustomerMessageData>();
            }

            public JsonComplaintCustomerMessage(LitJson.JsonData data)
            {
                code = data["code"].ToString();

                list = new List<JsonComplaintCustomerMessageData>();

                for (int i = 0; i < data["list"].Count; i++)
                {
                    list.Add(new JsonComplaintCustomerMessageData(data["list"][i]));
                }
            }
        }
        #endregion

        //==============================================================
        #region 변수

        GameObject MemBtnClose = null;
        /// <summary>
        /// Index 0 is the inquiry tab and index 1 the answers tab; Open walks the whole array, so
        /// Init must fill both slots.
        /// </summary>
        CCustomerServiceTab[] MemCustomerServiceTab = null;
        /// <summary>
        /// Owns the "Inquiry" subtree; the reply handler also reads its typed message when posting
        /// the inquiry content.
        /// </summary>
        CInquiry MemInquiry = null;
        /// <summary>
        /// Owns the "GMAnswers" subtree with the past-inquiry list and the detail popup.
        /// </summary>
        CGMAnswers MemGMAnswers = null;
        #endregion

        //==============================================================
        /// <summary>
        /// 초기화
        /// </summary>
        //==============================================================
        public CNGUICustomerServicePopUpWin()
        {
        }

        //==============================================================
        public override void Init()
        {
            base.Init();

            // The array is allocated only once, so a second Init overwrites the two slots instead
            // of creating a new array.
            if (MemCustomerServiceTab == null)
            {
                MemCustomerServiceTab = new CCustomerServiceTab[2];
            }

            // Only direct children are matched by name; a child missing from the hierarchy leaves
            // its field null, while later methods expect it to be set.
            for (int i = 0; i < MemWin.transform.childCount; ++i)
            {
                Transform childObj = MemWin.transform.GetChild(i);

                switch (childObj.name)
                {
                    case "Name":
                        childObj.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(eChargeType.CUSTOMER_SERVICE);
                        break;
                    case "Close_Btn":
                        {
                            MemBtnClose = childObj.gameObject;
                            // The click goes to ClickClose, which closes the window by name
                            // through the window manager.
                            UIEventListener.Get(MemBtnClose).onClick = ClickClose;
                        }
                        break;
                    case "Tap0":
                        {
                            // Both tabs share ClickTab; the label text is set on both the
                            // unchecked and checked visuals inside CCustomerServiceTab.
                            MemCustomerServiceTab[0] = new CCustomerServiceTab(childObj, COtherGameTextXml.GetInstance.GetGameTextData(eChargeType.CUSTOMER_SERVICE_INQUIRY), ClickTab);
                        }
                        break;
                    case "Tap1":
                        {
                            MemCustomerServiceTab[1] = new CCustomerServiceTab(childObj, COtherGameTextXml.GetInstance.GetGameTextData(eChargeType.CUSTOMER_SERVICE_INQUIRY_LIST), ClickTab);
                        }
                        break;
                    case "Inquiry":
                        MemInquiry = new CInquiry(childObj);
                        break;
                    case "GMAnswers":
                        MemGMAnswers = new CGMAnswers(childObj);
                        break;
                }
            }

            // Subscribes to every reply from the shared HTTP manager; replies are told apart only
            // by the id passed to post, and Destroy removes this handler.
            CHttpGameObjetManager.Instance.OnHttpRequest += HttpRequestDelegate;
        }

        //==============================================================
        private void ClickTab(GameObject obj_, object data_)
        {
            // Tabs are identified by the clicked object's name, which must match the "Tap0" and
            // "Tap1" cases used in Init.
            if (obj_.name.Equals("Tap0"))
            {
                // The inquiry tab switches locally with no request; the drop box keeps the
                // categories loaded when the window opened.
                MemInquiry.Open();
                MemGMAnswers.Close();
            }
            else if (obj_.name.Equals("Tap1"))
            {
                // The loading indicator opened here is closed by the COMPLAINT_LIST branch of
                // HttpRequestDelegate, on both failure and success.
                CNGUIMngr.GetInstance.OpenSmallLoad();

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("uid", FrmClient.GetInstance.MemID);
                param.Add("appid", "APP_ID_PLACEHOLDER");
                param.Add("status", "2");
                // The query window runs from 90 days before now to now, in local time and
                // yyyy-MM-dd HH:mm:ss format; for example, at 14:30:00 today the start is 14:30:00
                // on the day 90 days earlier.
                param.Add("stime", DateTime.Now.Subtract(new TimeSpan(90, 0, 0, 0)).ToString("yyyy-MM-dd HH:mm:ss"));
                param.Add("etime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // The answers panel is not opened here; it opens only when the reply arrives and
                // passes the code check.
                CHttpGameObjetManager.Instance.post((int)CustomerServiceTpye.COMPLAINT_LIST, "http://pay.publisher.example/customerService/getlist", param);
            }
        }

        //==============================================================
        private void ClickClose(GameObject obj_, object data_)
        {
            // The name must match the one the window manager registered this popup under, or the
            // call will not find it.
            CNGUIMngr.GetInstance.CloseGUI("CustomerServicePopUpWin");
        }

        //==============================================================
        public override void Open()
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("appid", "APP_ID_PLACEHOLDER");

            // The category request is posted before base.Open; its reply closes the loading
            // indicator opened below and fills the inquiry drop box.
            CHttpGameObjetManager.Instance.post((int)CustomerServiceTpye.COMPLAINT_CATEGORY, "http://pay.publisher.example/customerService/getType", param);

            base.Open();

            // Registers Close with the window manager under this window's name; Close removes the
            // entry again.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);

            // Opening always starts on the inquiry tab, with its input cleared and the answers
            // panel and its detail popup hidden.
            MemInquiry.Open();
            MemGMAnswers.Close();

            CNGUIMngr.GetInstance.OpenSmallLoad();

            // Checks tab 0 and unchecks tab 1 so the toggles agree with the panels just shown.
            for (int i = 0; i < MemCustomerServiceTab.Length; i++)
            {
                CCustomerServiceTab obj = MemCustomerServiceTab[i];
                obj.SetTabValue(i == 0);
            }
        }

        //==============================================================
        public override void Close()
        {
            // The close delegate is removed before base.Close, so the manager no longer holds a
            // callback for a closed window.
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            base.Close();
        }

        //==============================================================
        public override void Destroy()
        {
            base.Destroy();
            // Unsubscribing here balances the subscription in Init; without it, replies would keep
            // reaching a destroyed window.
            CHttpGameObjetManager.Instance.OnHttpRequest -= HttpRequestDelegate;
        }

        //==============================================================
        public override void Update()
        {
        }

        //==============================================================
        private void HttpRequestDelegate(int id, WWW www)
        {
            // Each branch parses the reply text with LitJson into the class for that request id,
            // then acts on its code field.
            switch ((CustomerServiceTpye)id)
            {
                #region
                case CustomerServiceTpye.COMPLAINT_CATEGORY:
                    {
                        JsonComplaintCategory JsonData = new JsonComplaintCategory(LitJson.JsonMapper.ToObject(www.text));
                        switch (JsonData.code)
                        {
                            // Failure closes the loading indicator and shows a single-button popup
                            // built from fixed game text entries; the drop box keeps its previous
                            // contents.
                            case HTTP_FAIL:
                                {
                                    CNGUIMngr.GetInstance.CloseSmallLoad();
                                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                                            COtherGameTextXml.GetInstance.GetGameTextData(1662),
                                            COtherGameTextXml.GetInstance.GetGameTextData(2184),
                                            COtherGameTextXml.GetInstance.GetGameTextData(1630));
                                }
                                break;
                            default:
                                // Any code other than HTTP_FAIL, including HTTP_SUCCESS, loads the
                                // category list into the inquiry panel.
                                MemInquiry.SetData(JsonData.type);
                                CNGUIMngr.GetInstance.CloseSmallLoad();
                                break;
                        }
                    }
                    break;
                #endregion
                //==============================================================
                #region
                case CustomerServiceTpye.COMPLAINT_LIST:
                    {
                        JsonComplaintList JsonData = new JsonComplaintList(LitJson.JsonMapper.ToObject(www.text));
                        // The inquiry panel is hidden before the code is checked, so it is hidden
                        // after a failed list request as well.
                        MemInquiry.Close();
                        switch (JsonData.code)
                        {
                            case HTTP_FAIL:
                                {
                                    CNGUIMngr.GetInstance.CloseSmallLoad();
                                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                                        COtherGameTextXml.GetInstance.GetGameTextData(1662),
                                        COtherGameTextXml.GetInstance.GetGameTextData(2184),
                                        COtherGameTextXml.GetInstance.GetGameTextData(1630));
                                }
                                break;
                            default:
                                {
                                    List<JsonComplaintListData> data = new List<JsonComplaintListData>();

                                    // Walks the rows from last to first, keeps only those for the
                                    // current world, account id and character name, and stops at
                                    // 10 matches; for example, if rows 13 to 24 of 25 match, rows
                                    // 24 down to 15 are shown in that order.
                                    for (int i = JsonData.list.Count - 1; i >= 0 ; i--)
                                    {
										// serverid must be integer text, because it is converted
										// with int.Parse before being compared with the connected
										// world number.
										if (int.Parse (JsonData.list [i].serverid) != CUI_ConnectManager.Getinstance.MemWorldNumber)
                                            continue;

                                        if (JsonData.list[i].uid.Equals(FrmClient.GetInstance.MemID) == false)
                                            continue;

                                        if (JsonData.list[i].roleid.Equals(CPlayerManager.GetInstance.MyPlayerData.MemNickName) == false)
                                            continue;

                                        data.Add(JsonData.list[i]);

                                        if (data.Count == 10)
                                            break;
                                    }

                                    // Opens the panel even when no row matched, in which case the
                                    // scroll list is built with zero items.
                                    MemGMAnswers.Open(data);

                                    CNGUIMngr.GetInstance.CloseSmallLoad();
                                }
                                break;
                        }
                    }
                    break;
                #endregion
                //==============================================================
                #region
                case CustomerServiceTpye.COMPLAINT_CUSTOMER_ADD:
                    {
                        // First step of sending an inquiry; ClickSend posted the add request and
                        // opened the loading indicator.
                        JsonComplaintCustomerAdd JsonData = new JsonComplaintCustomerAdd(LitJson.JsonMapper.ToObject(www.text));
                        switch (JsonData.code)
                        {
                            case HTTP_FAIL:
                                {
                                    // On failure the chain stops here, so the loading indicator is
                                    // closed in this branch and the typed message stays in the
                                    // input.
                                    CNGUIMngr.GetInstance.CloseSmallLoad();
                                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                                             COtherGameTextXml.GetInstance.GetGameTextData(1662),
                                             COtherGameTextXml.GetInstance.GetGameTextData(2184),
                                             COtherGameTextXml.GetInstance.GetGameTextData(1630));
                                }
                                break;
                            default:
                                {
                                    // On success the loading indicator stays open, because the
                                    // content request posted here continues the chain and its
                                    // handler closes it.
                                    Dictionary<string, string> param = new Dictionary<string, string>();
                                    param.Add("complaintid", JsonData.complaintid);
                                    param.Add("appid", "APP_ID_PLACEHOLDER");
                                    // The message is read from the input when this reply arrives,
                                    // not when Send was clicked, so it must still be in the input
                                    // at that point.
                                    param.Add("context", MemInquiry.GetMessage());

                                    CHttpGameObjetManager.Instance.post((int)CustomerServiceTpye.COMPLAINT_CUSTOMER_CONTEXT,
                                        "http://pay.publisher.example/customerService/customer", param);
                                }
                                break;
                        }
                    }
                    break;
                #endregion
                //==============================================================
                #region
                case CustomerServiceTpye.COMPLAINT_CUSTOMER_CONTEXT:
                    {
                        JsonComplaintCustomerContext JsonData = new JsonComplaintCustomerContext(LitJson.JsonMapper.ToObject(www.text));
                        // The loading indicator is closed before the code check, so it ends for
                        // every result code.
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        switch (JsonData.code)
                        {
                            case HTTP_FAIL:
                                {
                                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                                                COtherGameTextXml.GetInstance.GetGameTextData(1662),
                                                COtherGameTextXml.GetInstance.GetGameTextData(2184),
                                                COtherGameTextXml.GetInstance.GetGameTextData(1630));
                                }
                                break;
                            // Only HTTP_SUCCESS shows the success popup; a code that is neither
                            // "1" nor "-1" shows no popup at all.
                            case HTTP_SUCCESS:
                                {
                                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                                                COtherGameTextXml.GetInstance.GetGameTextData(1662),
                                                COtherGameTextXml.GetInstance.GetGameTextData(2166),
                                                COtherGameTextXml.GetInstance.GetGameTextData(1630));
                                }
                                break;
                        }

                        // The message is cleared whatever the result code, including after the
                        // failure popup.
                        MemInquiry.ClesrMessage();
                    }
                    break;
                #endregion
                //==============================================================
                #region
                case CustomerServiceTpye.COMPLAINT_CUSTOMER_MESSAGE:
                    {
                        // The loading indicator opened in ClickOpenDetailPopUp is closed before
                        // parsing, so it ends even when the reply is a failure.
                        CNGUIMngr.GetInstance.CloseSmallLoad();

                        JsonComplaintCustomerMessage JsonData = new JsonComplaintCustomerMessage(LitJson.JsonMapper.ToObject(www.text));
                        switch (JsonData.code)
                        {
                            case HTTP_FAIL:
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                                            COtherGameTextXml.GetInstance.GetGameTextData(1662),
                                            COtherGameTextXml.GetInstance.GetGameTextData(2184),
                                            COtherGameTextXml.GetInstance.GetGameTextData(1630));
                                break;
                            default:
                                {
                                    // Entries of type "1" are gathered in Text1 and entries of
                                    // type "2" in Text2, each ending with a newline, and other
                                    // types are dropped; for example, types 1, 2, 1 with contexts
                                    // A, B, C give "A\nC\n" and "B\n".
                                    string Text1 = string.Empty;
                                    string Text2 = string.Empty;

                                    for (int i = 0 ; i < JsonData.list.Count; ++i)
                                    {
                                        switch (JsonData.list[i].type)
                                        {
                                            case "1":
                                                Text1 = Text1 + JsonData.list[i].context + "\n";
                                                break;
                                            case "2":
                                                Text2 = Text2 + JsonData.list[i].context + "\n";
                                                break;
                                        }
                                    }

                                    // Text1 fills the first block of the detail popup and Text2
                                    // the reply block; an empty Text2 hides the reply block.
                                    MemGMAnswers.OpendetailPopUp(Text1, Text2);
                                }
                                break;
                        }
                    }
                    break;
                #endregion
            }
        }

		// 문의 탭
        //==============================================================
        #region InquiryGrid
        private class CCustomerServiceTab
        {
            /// <summary>
            /// Toggle on the tab's root; its value decides which visual state (background or
            /// checkmark) is shown.
            /// </summary>
            private UIToggle MemTab = null;

            public CCustomerServiceTab(Transform root_, string name_, UIEventListener.VoidDelegate delegate_)
            {
                MemTab = root_.GetComponent<UIToggle>();

                // The same name is written under both the Background and Checkmark children, so
                // the label reads the same in either state.
                root_.FindChild("Background" + "/" + "Name").GetComponent<UILabel>().text = name_;
                root_.FindChild("Checkmark" + "/" + "Name").GetComponent<UILabel>().text = name_;

                UIEventListener.Get(MemTab.gameObject).onClick = delegate_;
                // The tab object is set as the click parameter, but ClickTab tells tabs apart by
                // the object's name and ignores it.
                UIEventListener.Get(MemTab.gameObject).parameter = this;
            }

            public void SetTabValue(bool ischeck_)
            {
                MemTab.value = ischeck_;
            }
        }

        // 문의 내역
        //==============================================================
        private class CInquiry
        {
            /// <summary>
            /// Root of the inquiry subtree; Open and Close toggle it.
            /// </summary>
            private GameObject MemRoot = null;
            private UIInput MemLineID = null;
            private GameObject MemTextEmpty = null;
            private UIInput MemMessageInput = null;
            private CDropBox MemDropBox = null;
            /// <summary>
            /// Label of the category picker; its text is the current category and is sent as the
            /// type parameter.
            /// </summary>
            private UILabel MemSeletedDropBoxText = null;

            public CInquiry(Transform root_)
            {
                MemRoot = root_.gameObject;

                // Children are matched by name as in the window's Init; a missing child leaves its
                // field null.
                for (int i = 0; i < root_.transform.childCount; ++i)
                {
                    Transform childObj = root_.transform.GetChild(i);

                    switch (childObj.name)
                    {
                        case "Line_ID_Title":
                            childObj.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(eChargeType.CUSTOMER_SERVICE_LINE_ID);
                            break;
                        case "Input_Line_ID":
                            MemLineID = childObj.GetComponent<UIInput>();
                            break;
                        case "Send_Btn":
                            childObj.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(eChargeType.CUSTOMER_SERVICE_INQUIRY_SEND);
                            UIEventListener.Get(childObj.gameObject).onClick = ClickSend;
                            break;
                        case "Text00":
                            childObj.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(eChargeType.CUSTOMER_SERVICE_TEXT_00);
                            break;
                        case "Text01":
                            childObj.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(eChargeType.CUSTOMER_SERVICE_TEXT_01);
                            break;
                        case "Input":
                            MemMessageInput = childObj.GetComponent<UIInput>();
                            // Each change in the message input re-evaluates whether the empty hint
                            // is shown.
                            EventDelegate.Add(MemMessageInput.onChange, OnChangeInputMessage);
                            break;
                        case "Empty":
                            childObj.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(eChargeType.CUSTOMER_SERVICE_EMPTY);
                            MemTextEmpty = childObj.gameObject;
                            break;
                        case "SortClass":
                            // Clicking the category label opens the drop box; choosing an entry
                            // closes it again through OnClickDropBoxSelected.
                            UIEventListener.Get(childObj.gameObject).onClick = OnClickDropBoxOpen;
                            MemSeletedDropBoxText = childObj.FindChild("Label").GetComponent<UILabel>();
                            break;
                        case "MultiDrop":
                            // The drop box calls OnClickDropBoxSelected with the chosen entry's
                            // label as the click parameter.
                            MemDropBox = new CDropBox(childObj, OnClickDropBoxSelected);
                            break;
                    }
                }
            }

            private void ClickSend(GameObject obj_, object data_)
            {
                // An empty message shows a single-button popup and stops here, so no request is
                // sent and no loading indicator is opened.
                if (MemMessageInput.label.text.Length <= 0)
                {
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                            COtherGameTextXml.GetInstance.GetGameTextData(1662),
                            COtherGameTextXml.GetInstance.GetGameTextData(2165),
                            COtherGameTextXml.GetInstance.GetGameTextData(1630));
                    return;
                }

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("uid", FrmClient.GetInstance.MemID);
                param.Add("appid", "APP_ID_PLACEHOLDER");
                param.Add("roleid", CPlayerManager.GetInstance.MyPlayerData.MemNickName);
                // Sent together with uid and roleid, the same three values the list reply is
                // filtered by, so the new entry matches this world, account and character.
                param.Add("serverid", CUI_ConnectManager.Getinstance.MemWorldNumber.ToString());
				string title = MemMessageInput.label.text;
				// Messages of 18 or more characters are cut to their first 15 characters plus
				// "...", so the title never exceeds 18 characters; a 40-character message becomes
				// 15 characters plus "...", while a 17-character message is sent unchanged.
				if( 18 <= MemMessageInput.label.text.Length )
				{
					title = title.Substring(0,15) + "...";
				}
				param.Add("title", title);
                // The category is taken from the picker label, which SetData sets to the first
                // category when the list is loaded.
                param.Add("type", MemSeletedDropBoxText.text);
                param.Add("lineid", MemLineID.label.text);

                // The reply comes back as COMPLAINT_CUSTOMER_ADD, whose success branch posts the
                // message body under the returned complaint id.
                CHttpGameObjetManager.Instance.post((int)CustomerServiceTpye.COMPLAINT_CUSTOMER_ADD, "http://pay.publisher.example/customerService/addComplaint", param);
                // Closed by the add failure branch, or by the content reply at the end of the
                // chain.
                CNGUIMngr.GetInstance.OpenSmallLoad();
            }

            private void OnChangeInputMessage()
            {
                // The hint is shown only while the message label text is null or empty.
                MemTextEmpty.SetActive(string.IsNullOrEmpty(MemMessageInput.label.text));
            }

            private void OnClickDropBoxOpen(GameObject obj_, object data_)
            {
                MemDropBox.Open();
            }

            private void OnClickDropBoxSelected(GameObject obj_, object data_)
            {
                // The list is closed before the label is read, so it closes even if the parameter
                // is not a UILabel.
                MemDropBox.Close();

                UILabel Name = data_ as UILabel;

                // Only a UILabel parameter updates the selection; anything else leaves the current
                // category as it was.
                if (null != Name)
                {
                    MemSeletedDropBoxText.text = Name.text;
                }
            }

            /// <summary>
            /// An empty category list changes nothing, so the picker and drop box keep their
            /// earlier text.
            /// </summary>
            public void SetData(List<string> listDrop)
            {
                if (0 < listDrop.Count)
                {
                    // The first category becomes the default selection, so a send without picking
                    // still carries a type.
                    MemSeletedDropBoxText.text = listDrop[0];
                    MemDropBox.SetData(listDrop);
                }
            }

            /// <summary>
            /// Clears both the input value and its label, plus the line id label; the chosen
            /// category is kept.
            /// </summary>
            public void Open()
            {
                MemRoot.SetActive(true);

                MemMessageInput.value = string.Empty;
                MemMessageInput.label.text = string.Empty;
                MemLineID.label.text = string.Empty;
            }

            /// <summary>
            /// Closing the panel also closes the drop box, so it is not left open when the panel is
            /// shown again.
            /// </summary>
            public void Close()
            {
                MemRoot.SetActive(false);
                MemDropBox.Close();
            }

            public string GetMessage()
            {
                // Returns the label text, which is also what the empty check and the title in
                // ClickSend use.
                return MemMessageInput.label.text;
            }

            public void ClesrMessage()
            {
                // Value and label are both cleared, the same pair Open resets.
                MemMessageInput.value = string.Empty;
                MemMessageInput.label.text = string.Empty;

                // The empty hint is shown directly here, since the message was just cleared.
                MemTextEmpty.SetActive(true);
            }

            // 드롭박스
            //==============================================================
            #region DropBox
            private class CDropBox
            {
                GameObject MemRoot = null;
                /// <summary>
                /// Fixed four-slot list of option labels, filled by name from Select1 to Select4.
                /// </summary>
                UILabel[] MemSelectList = null;

                public CDropBox(Transform root_, UIEventListener.VoidDelegate delegate_)
                {
                    MemRoot = root_.gameObject;

                    // Exactly four slots are allocated; a missing SelectN child leaves its slot
                    // null.
                    MemSelectList = new UILabel[4];
                    for (int i = 0; i < root_.transform.childCount; ++i)
                    {
                        Transform childObj = root_.transform.GetChild(i);

                        switch (childObj.name)
                        {
                            case "Select1":
                                MemSelectList[0] = childObj.FindChild("Label").GetComponent<UILabel>();
                                UIEventListener.Get(childObj.gameObject).onClick = delegate_;
                                // Each option passes its own label as the click parameter, which
                                // the selection handler reads the text from.
                                UIEventListener.Get(childObj.gameObject).parameter = MemSelectList[0];
                                break;
                            case "Select2":
                                MemSelectList[1] = childObj.FindChild("Label").GetComponent<UILabel>();
                                UIEventListener.Get(childObj.gameObject).onClick = delegate_;
                                UIEventListener.Get(childObj.gameObject).parameter = MemSelectList[1];
                                break;
                            case "Select3":
                                MemSelectList[2] = childObj.FindChild("Label").GetComponent<UILabel>();
                                UIEventListener.Get(childObj.gameObject).onClick = delegate_;
                                UIEventListener.Get(childObj.gameObject).parameter = MemSelectList[2];
                                break;
                            case "Select4":
                                MemSelectList[3] = childObj.FindChild("Label").GetComponent<UILabel>();
                                UIEventListener.Get(childObj.gameObject).onClick = delegate_;
                                UIEventListener.Get(childObj.gameObject).parameter = MemSelectList[3];
                                break;
                        }
                    }
                }

                /// <summary>
                /// Fills slots in order and stops when the list runs out; with 6 categories only
                /// the first 4 appear, and with 2 the third and fourth slots keep their old text.
                /// </summary>
                public void SetData(List<string> listDrop_)
                {
                    for (int i = 0; i < MemSelectList.Length; ++i)
                    {
                        if (listDrop_.Count <= i)
                            break;

                        MemSelectList[i].text = listDrop_[i];
                    }
                }

                public void Open()
                {
                    MemRoot.SetActive(true);
                }

                public void Close()
                {
                    MemRoot.SetActive(false);
                }
            }
            #endregion
        }
        #endregion
      
        // 답변확인
        //==============================================================
        #region GMAnswersGrid
        private class CGMAnswers
        {
            /// <summary>
            /// Root of the answers subtree; Open shows it and Close hides it along with the detail
            /// popup.
            /// </summary>
            GameObject MemRoot = null;
            CDetailPopUp MemDetailPopUp = null;
            UIScrollView2 MemScrollView = null;
            UIGrid MemScrollGrid = null;

            public CGMAnswers(Transform root_)
            {
                MemRoot = root_.gameObject;

                for (int i = 0; i < root_.transform.childCount; ++i)
                {
                    Transform childObj = root_.transform.GetChild(i);

                    switch (childObj.name)
                    {
                        case "Name":
                            childObj.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(eChargeType.CUSTOMER_SERVICE);
                            break;
                        case "Scroll":
                            // The scroll view builds the rows, and the grid inside it is
                            // repositioned after each rebuild.
                            MemScrollView = childObj.GetComponent<UIScrollView2>();
                            MemScrollGrid = childObj.FindChild("Grid").GetComponent<UIGrid>();
                            break;
                        case "DetailPopUp":
                            MemDetailPopUp = new CDetailPopUp(childObj);
                            break;
                    }
                }
            }

            /// <summary>
            /// Shows the panel and rebuilds the scroll list from the given rows, dropping any rows
            /// from an earlier Open.
            /// </summary>
            public void Open(List<JsonComplaintListData> list_)
            {
                MemRoot.SetActive(true);
                MemScrollView.RemoveAll();

                // The scroll view is given the row count and a callback; the callback keeps list_,
                // so each item is filled from that list by index.
                MemScrollView.Init(list_.Count, delegate(UIListItem item, int index)
                {
                    CGMAnswers_Bar CGmAnswers = item.Target.GetComponent<CGMAnswers_Bar>();
                    // Each row gets its inquiry data and ClickOpenDetailPopUp as its click
                    // handler.
                    CGmAnswers.SetData(list_[index], ClickOpenDetailPopUp);
                });

                // Repositioning the grid and resetting the scroll position return the list to its
                // first row after every rebuild.
                MemScrollGrid.Reposition();
                MemScrollView.ResetPosition();
                MemScrollView.SetDragAmount(0f, 0f, false);
            }

            /// <summary>
            /// Called from the message reply with the two joined text blocks.
            /// </summary>
            public void OpendetailPopUp(string Text1, string Text2)
            {
                MemDetailPopUp.Open(Text1, Text2);
            }

            public void Close()
            {
                // The detail popup is hidden as well, so it is not still open the next time the
                // panel is shown.
                MemDetailPopUp.Close();
                MemRoot.SetActive(false);
            }

            private void ClickOpenDetailPopUp(GameObject obj_, object data_)
            {
                // The click parameter must be a non-empty complaint id string; anything else is
                // ignored and no request is sent.
                string complaintid = data_ as string;
                if (string.IsNullOrEmpty(complaintid))
                    return;

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("complaintid", complaintid);
                param.Add("appid", "APP_ID_PLACEHOLDER");

                // The reply comes back as COMPLAINT_CUSTOMER_MESSAGE, whose handler closes the
                // loading indicator opened next and opens the detail popup.
                CHttpGameObjetManager.Instance.post((int)CustomerServiceTpye.COMPLAINT_CUSTOMER_MESSAGE, "http://pay.publisher.example/customerService/getMessage", param);
                CNGUIMngr.GetInstance.OpenSmallLoad();
            }

            #region DetailPopUp
            /// <summary>
            /// Detail view that stacks four labels vertically: a fixed inquiry heading, the inquiry
            /// text, a fixed reply heading and the reply text.
            /// </summary>
            private class CDetailPopUp
            {
                GameObject MemRoot = null;
                GameObject MemBtnOk = null;
                UIScrollView MemScrollView = null;
                /// <summary>
                /// These four labels are looked up under the Scroll child and stacked in this order
                /// inside it.
                /// </summary>
                UILabel MemText00 = null;
                UILabel MemText01 = null;
                UILabel MemText02 = null;
                UILabel MemText03 = null;

                public CDetailPopUp(Transform root_)
                {
                    MemRoot = root_.gameObject;

                    for (int i = 0; i < root_.transform.childCount; ++i)
                    {
                        Transform childObj = root_.transform.GetChild(i);

                        switch (childObj.name)
                        {
                            case "OK_Btn":
                                MemBtnOk = childObj.gameObject;
                                MemBtnOk.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(eChargeType.CUSTOMER_SERVICE_OK_BTN);
                                UIEventListener.Get(MemBtnOk).onClick = ClickClose;
                                break;
                            case "Scroll":
                                {
                                    MemScrollView = childObj.GetComponent<UIScrollView>();
                                    MemText00 = childObj.FindChild("DetailText00").GetComponent<UILabel>();
                                    MemText01 = childObj.FindChild("DetailText01").GetComponent<UILabel>();
                                    MemText02 = childObj.FindChild("DetailText02").GetComponent<UILabel>();
                                    MemText03 = childObj.FindChild("DetailText03").GetComponent<UILabel>();
                                }
                                break;
                        }
                    }
                }

                /// <summary>
                /// Each label is placed below the one before it at the previous y minus its height
                /// plus a gap of temp, and each BoxCollider is resized to cover its label.
                /// </summary>
                public void Open(string text00_, string text01_)
                {
                    // Negative gap added when stacking, so each label starts 10 units below the
                    // bottom of the one above it.
                    const float temp = -10.0f;

                    MemRoot.SetActive(true);

                    // Text00
                    {
                        MemText00.text = COtherGameTextXml.GetInstance.GetGameTextData(eChargeType.CUSTOMER_SERVICE_INQUIRY);

                        BoxCollider MemText00BoxCollider = MemText00.GetComponent<BoxCollider>();

                        // The collider is centred half the label height below the label's
                        // position, with integer division; for example, a height of 45 gives a
                        // centre y of -22 and a size y of 45.
                        MemText00BoxCollider.center = new Vector3(MemText00BoxCollider.center.x, -(MemText00.height / 2), 0.0f);
                        MemText00BoxCollider.size = new Vector3(MemText00BoxCollider.size.x, MemText00.height, 1.0f);
                    }

                    // Text01
                    {
                        Vector3 temp00 = MemText01.transform.localPosition;
                        // For example, if Text00 sits at y 0 with a height of 40, Text01 moves to
                        // 0 - 40 - 10 = -50.
                        MemText01.transform.localPosition = new Vector3(temp00.x, MemText00.transform.localPosition.y - MemText00.height + temp, temp00.z);
                        MemText01.text = text00_;

                        BoxCollider MemText01BoxCollider = MemText01.GetComponent<BoxCollider>();

                        MemText01BoxCollider.center = new Vector3(MemText01BoxCollider.center.x, -(MemText01.height / 2), 0.0f);
                        MemText01BoxCollider.size = new Vector3(MemText01BoxCollider.size.x, MemText01.height, 1.0f);
                    }

                    Vector3 vec3Temp = Vector3.zero;
                    // With no reply text, both reply labels are emptied and hidden; their heights
                    // still count in the drag check below.
                    if (string.IsNullOrEmpty(text01_))
                    {
                        MemText02.text = string.Empty;
                        MemText03.text = string.Empty;

                        MemText02.gameObject.SetActive(false);
                        MemText03.gameObject.SetActive(false);
                    }
                    else
                    {
                        MemText02.gameObject.SetActive(true);
                        MemText03.gameObject.SetActive(true);

                        // Text02
                        {
                            vec3Temp = MemText02.transform.localPosition;
                            // Stacked under Text01 the same way Text01 is stacked under Text00, so
                            // longer inquiry text pushes the reply block further down.
                            MemText02.transform.localPosition = new Vector3(vec3Temp.x, MemText01.transform.localPosition.y - MemText01.height + temp, vec3Temp.z);
                            MemText02.text = COtherGameTextXml.GetInstance.GetGameTextData(eChargeType.CUSTOMER_SERVICE_REPLY_INQUIRY);

                            BoxCollider MemText02BoxCollider = MemText02.GetComponent<BoxCollider>();

                            MemText02BoxCollider.center = new Vector3(MemText02BoxCollider.center.x, -(MemText02.height / 2), 0.0f);
                            MemText02BoxCollider.size = new Vector3(MemText02BoxCollider.size.x, MemText02.height, 1.0f);
                        }

                        // Text03
                        {
                            vec3Temp = MemText03.transform.localPosition;
                            MemText03.transform.localPosition = new Vector3(vec3Temp.x, MemText02.transform.localPosition.y - MemText02.height + temp, vec3Temp.z);
                            MemText03.text = text01_;

                            BoxCollider MemText03BoxCollider = MemText03.GetComponent<BoxCollider>();

                            MemText03BoxCollider.center = new Vector3(MemText03BoxCollider.center.x, -(MemText03.height / 2), 0.0f);
                            MemText03BoxCollider.size = new Vector3(MemText03BoxCollider.size.x, MemText03.height, 1.0f);
                        }						
                    }

                    // The scroll is reset to the top each time the popup opens.
                    MemScrollView.SetDragAmount(0f, 0f, false);
                    // Dragging is disabled when the four heights together are at least the panel
                    // height and enabled otherwise; for example, 30 + 200 + 30 + 150 = 410 against
                    // a 400 panel sets it to true.
                    MemScrollView.disableDragIfFits = MemText00.height + MemText01.height + MemText02.height + MemText03.height < MemScrollView.panel.height ? false : true;
                }

                /// <summary>
                /// The OK button only hides this popup; the answers list behind it stays open.
                /// </summary>
                private void ClickClose(GameObject go, object data_)
                {
                    MemRoot.SetActive(false);
                }

                public void Close()
                {
                    MemRoot.SetActive(false);
                }
            }
            #endregion
        }
        #endregion
        //==============================================================
    }
}
