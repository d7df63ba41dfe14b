/*
 * Drives four NGUI pop-up windows for the request feature: one to register a hidden request, two
 * that show rewards, and a one- or two-button notice. Each class binds to an existing window
 * GameObject in Init. Init must run before any other call, because it looks up child labels,
 * textures and buttons by path and hooks their click handlers. Opening a window registers its
 * close callback with the UI manager under the window's name, and Close removes that callback and
 * hides the window. The MoveParentOpen variants re-parent a window under UI camera 0 and restore
 * the saved parent when OK is pressed, and showing a money reward also credits the player's money.
 */
using UnityEngine;

using AsyncSocketSampleApp;

using System.Text;

namespace ObleBex
{
    /// <summary>
    /// Confirmation window for registering one hidden request. OK runs a chain of checks before
    /// calling FrmClient.HiddenRequestRegister.
    /// </summary>
    public class RequestPopUp_HiddenRequestUp
    {
        GameObject MemWin;
        UIButton MemBtnOK;
        UIButton MemBtnCancel;
        UITexture MemImg;
        UILabel MemItemName;
        UILabel MemItemExplanation;

        /// <summary>
        /// Index passed to Open. This index, not the CHiddenRequest shown, is what gets registered.
        /// </summary>
        uint MemIndex;

        public RequestPopUp_HiddenRequestUp()
        {

        }
        /// <summary>
        /// Must run once before Open. It caches the child widgets found by path and sets the title
        /// and button captions. If a child path is missing, FindChild returns null and the
        /// GetComponent call throws here rather than later.
        /// </summary>
        public void Init(GameObject memwin_)
        {
            MemWin = memwin_;

            memwin_.transform.FindChild("TitleBG/Title_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1320);//irai wo suru

            MemImg = memwin_.transform.FindChild("MyRequest_Tex").GetComponent<UITexture>();
            MemItemName = memwin_.transform.FindChild("ItemName_Text").GetComponent<UILabel>();
            MemItemExplanation = memwin_.transform.FindChild("popup_Text").GetComponent<UILabel>();

            MemBtnOK = memwin_.transform.FindChild("OK_Btn").GetComponent<UIButton>();

            MemBtnOK.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2133);//obo

            MemBtnCancel = memwin_.transform.FindChild("Cancle_Btn").GetComponent<UIButton>();
            MemBtnCancel.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1901);//no

            // onClick is assigned, not added, so calling Init again replaces these handlers
            // instead of stacking them.
            UIEventListener.Get(MemBtnOK.gameObject).onClick = OkDelegate;
            UIEventListener.Get(MemBtnCancel.gameObject).onClick = CancelDelegate;
        }


        /// <summary>
        /// The close callback is registered under the window's name before the window is shown, so
        /// the UI manager can close it like other windows. Close undoes this registration.
        /// </summary>
        public void Open(CHiddenRequest data_, uint index_)
        {
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);

            // DataConnect also stores data_ as the OK button's parameter, which OkDelegate reads
            // back.
            DataConnect(data_, index_);
            MemWin.SetActive(true);
            MemIndex = index_;
        }

        public void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            MemWin.SetActive(false);
        }

        /// <summary>
        /// Fills the window from the item table entry for the request's item code. If the lookup
        /// returns null, nothing is updated, and the texture, labels and OK parameter keep whatever
        /// the previous open set.
        /// </summary>
        void DataConnect(CHiddenRequest data_, uint index_)
        {
            CBaseItem Baseitem;

            Baseitem = COtherXMLParser.GetInstance.GetItemData(data_.MemItemCode);

            if (Baseitem == null)
            {
                return;
            }

            MemImg.sellectTextureNum = Baseitem.MemUINumber;

            MemItemName.text = Baseitem.MemItemName;
            // Example: terms 15 and reward 200 give text 1051, then 15, then text 1706 and a line
            // break. Next come text 1214 and a line break, and finally text 1050 followed by 200.
            StringBuilder Text = new StringBuilder();
            Text.Append(COtherGameTextXml.GetInstance.GetGameTextData(1051));
            Text.Append(data_.MemTerms.ToString());
            Text.AppendLine(COtherGameTextXml.GetInstance.GetGameTextData(1706));
            Text.AppendLine(COtherGameTextXml.GetInstance.GetGameTextData(1214));
            Text.Append(COtherGameTextXml.GetInstance.GetGameTextData(1050));
            Text.Append(data_.MemReward);

            MemItemExplanation.text = Text.ToString();

            // OkDelegate receives this object as data_ and casts it back to CHiddenRequest.
            UIEventListener.Get(MemBtnOK.gameObject).parameter = data_;
        }


        /// <summary>
        /// The checks run in order: a success flag on the request window, then the player's level
        /// against the request's terms, then whether a hidden request is already registered. Only
        /// the first matching branch acts, and the final branch registers directly.
        /// </summary>
        void OkDelegate(GameObject obj_, object data_)
        {
            // When the flag is set, the window closes and a one-button notice is shown. Nothing is
            // registered.
            if ((CNGUIMngr.GetInstance.MemGUIList["RequestWin"] as CGUIRequest).MemHiddenSuccessFlag)
            {
                Close();
                (CNGUIMngr.GetInstance.MemGUIList["RequestWin"] as CGUIRequest).MemPopup.MemHiddenRequestCancelPopUp.OneBtnOpen(COtherGameTextXml.GetInstance.GetGameTextData(1486), COtherGameTextXml.GetInstance.GetGameTextData(728));//SYOURYO SIPPAI REWARD WO KAKUTOKU SIMASITA
                return;
            }

            // A level below the terms, for example level 9 against terms 10, closes this window
            // and shows a failure notice.
            if (CRequestManager.GetInstance.MemMyRequestInfo.level_ < (data_ as CHiddenRequest).MemTerms)
            {
                Close();
                (CNGUIMngr.GetInstance.MemGUIList["RequestWin"] as CGUIRequest).MemPopup.MemHiddenRequestCancelPopUp.OneBtnOpen(COtherGameTextXml.GetInstance.GetGameTextData(1486), COtherGameTextXml.GetInstance.GetGameTextData(809));//REBERU GA TARINAKUTE FAILURE
            }
            else if (CRequestManager.GetInstance.MemMyRequestInfo.hiddencode_ != 0)
            {
                // A non-zero hiddencode_ means a hidden request is already registered. This window
                // stays open behind a two-button popup, with sendhiddenrequest passed as its
                // callback.
                CPopupManager.GetInstance.PopUpOpen(
                     ePopupType.SMALL,
                     COtherGameTextXml.GetInstance.GetGameTextData(1320),//IRAI WO SURU
                     COtherGameTextXml.GetInstance.GetGameTextData(684),//SAKI NI TOUROKUSITA IRAI KORE ZENNO IRAI WO MODOSIMASENN
                     COtherGameTextXml.GetInstance.GetGameTextData(1572),//MODORU
                     COtherGameTextXml.GetInstance.GetGameTextData(1549),//TOUROKU
                     ePopUpWhere.NONE,
                     0,
                     sendhiddenrequest,
                     null
                     );
            }
            else
            {
                Close();
                // Registration uses the MemIndex stored by Open, not the data_ argument.
                FrmClient.GetInstance.HiddenRequestRegister(MemIndex);

            }
        }

        /// <summary>
        /// Confirmation path: closes this window and the shared PopupWin entry, then registers
        /// MemIndex.
        /// </summary>
        void sendhiddenrequest(GameObject obj_, object data_)
        {
            Close();
            CNGUIMngr.GetInstance.MemGUIList["PopupWin"].Close();
            FrmClient.GetInstance.HiddenRequestRegister(MemIndex);
        }

        void CancelDelegate(GameObject obj_, object data_)
        {
            Close();
        }
    }

    /// <summary>
    /// Single-slot reward window. It shows either an item or a typed reward (enchant, hell or
    /// money) with an amount.
    /// </summary>
    public class RequestPopUp_RewardOne
    {
        GameObject MemWin;
        UIButton MemBtnOK;
        UILabel MemName;
        UILabel MemTitle;

        UILabel MemEnchant;
        UILabel MemLevel;
        UILabel MemCount;
        UIImagesIcon MemRank;
        UITexture MemImg;

        /// <summary>
        /// Parent to restore after a MoveParentOpen. Init seeds it with the parent at setup time.
        /// </summary>
        Transform MemParent;

        public RequestPopUp_RewardOne()
        {

        }

        public void Init(GameObject memwin_)
        {
            MemWin = memwin_;

            MemParent = MemWin.transform.parent;

            MemName = memwin_.transform.FindChild("ItemName_Text").GetComponent<UILabel>();
            MemTitle = memwin_.transform.FindChild("TitleBG/Title_Text").GetComponent<UILabel>();
            MemTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1485);//rewerd gettearisimasita
            MemLevel = memwin_.transform.FindChild("MyRequest_Item_Tex/level").GetComponent<UILabel>();
            MemCount = memwin_.transform.FindChild("MyRequest_Item_Tex/Count").GetComponent<UILabel>();
            MemEnchant = memwin_.transform.FindChild("MyRequest_Item_Tex/enchant").GetComponent<UILabel>();
            MemRank = memwin_.transform.FindChild("MyRequest_Item_Tex/Rank").GetComponent<UIImagesIcon>();
            MemImg = memwin_.transform.FindChild("MyRequest_Item_Tex/tex_Item").GetComponent<UITexture>();

            MemBtnOK = memwin_.transform.FindChild("OK_Btn").GetComponent<UIButton>();
            MemBtnOK.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1533);//ok

            UIEventListener.Get(MemBtnOK.gameObject).onClick = OkDelegate;
        }


        /// <summary>
        /// Shows an item reward in place. The count label is left as the last call set it.
        /// </summary>
        public void Open(CBaseItem data_)
        {
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);

            DataConnect(data_);
            MemWin.SetActive(true);
        }
        /// <summary>
        /// A count of 0 hides the count label, and any other value, such as 3, shows "3". The
        /// window is moved under UI camera 0 at its local origin. Both the OK click and the
        /// manager's close callback are switched to ChangeOkClose, so either path restores the
        /// saved parent.
        /// </summary>
        public void MoveParentOpen(CBaseItem item_, int count_)
        {
            if (count_ != 0) 
            {
                MemCount.gameObject.SetActive(true);
                MemCount.text = count_.ToString();
            }
            else
            {
                MemCount.gameObject.SetActive(false);
            }
            MemParent = MemWin.transform.parent;
            MemWin.transform.parent = CNGUIMngr.GetInstance.GetUICamera(0).transform;
            MemWin.transform.localPosition = new Vector3(0, 0, 0);
            DataConnect(item_);
            MemWin.SetActive(true);
            UIEventListener.Get(MemBtnOK.gameObject).onClick = ChangeOkDelegate;
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, ChangeOkClose);

        }

        /// <summary>
        /// Typed-reward variant. The count label is always hidden because DataConnect writes the
        /// amount into the name text.
        /// </summary>
        public void MoveParentOpen(byte item_, uint count_)
        {
            MemCount.gameObject.SetActive(false);
            MemParent = MemWin.transform.parent;
            MemWin.transform.parent = CNGUIMngr.GetInstance.GetUICamera(0).transform;
            MemWin.transform.localPosition = new Vector3(0, 0, 0);
            DataConnect(item_, count_);
            MemWin.SetActive(true);
            UIEventListener.Get(MemBtnOK.gameObject).onClick = ChangeOkDelegate;
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, ChangeOkClose);
        }

        public void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            MemWin.SetActive(false);
        }

        /// <summary>
        /// Item display only: the enchant, rank and level labels are hidden for rewards.
        /// </summary>
        void DataConnect(CBaseItem data_)
        {
            MemTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1485);//rewerd gettearisimasita
            MemName.text = data_.MemItemName;
            MemImg.sellectTextureNum = data_.MemUINumber;

            MemEnchant.gameObject.SetActive(false);
            MemRank.gameObject.SetActive(false);
            MemLevel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Builds the name text and picks a texture from the reward type. A type outside the three
        /// cases leaves the text empty and the texture number at 0. Example: ENCHANT with count 5
        /// yields text 1203, then 5, then text 1780.
        /// </summary>
        void DataConnect(byte data_, uint count_)
        {
            StringBuilder Text = new StringBuilder();
            int TexNum = 0;
            switch ((eRequesrReward)data_)
            {
                case eRequesrReward.ENCHANT:
                    Text.Append(COtherGameTextXml.GetInstance.GetGameTextData(1203));
                    Text.Append(count_.ToString());
                    Text.Append(COtherGameTextXml.GetInstance.GetGameTextData(1780));
                    TexNum = 337; //sukiruB
                    break;
                case eRequesrReward.HELL:
                    Text.Append(COtherGameTextXml.GetInstance.GetGameTextData(1205));
                    Text.Append(count_.ToString());
                    Text.Append(COtherGameTextXml.GetInstance.GetGameTextData(1780));
                    TexNum = 336; //sukiruA
                    break;

                case eRequesrReward.MONEY:
                    // Showing the money reward credits it, so each call adds count_ once to the
                    // player's money. The uint is cast to int, so counts above int.MaxValue wrap
                    // to negative.
                    CPlayerManager.GetInstance.MyPlayerData.SetMoney(CPlayerManager.GetInstance.MyPlayerData.GetMoney()+(int)count_);
                    // Text 1234 is used as a format string, so the amount goes where its {0}
                    // placeholder sits.
                    Text.AppendFormat(COtherGameTextXml.GetInstance.GetGameTextData(1234), count_.ToString());
                    TexNum = 333; //money
                    break;
            }

            MemTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1485);//rewerd gettearisimasita
            MemName.text = Text.ToString();
            MemImg.sellectTextureNum = TexNum;

            MemEnchant.gameObject.SetActive(false);
            MemRank.gameObject.SetActive(false);
            MemLevel.gameObject.SetActive(false);

        }



        void OkDelegate(GameObject obj_, object data_)
        {
            Close();
        }

        /// <summary>
        /// Restores the parent saved by MoveParentOpen before hiding, so the window returns to its
        /// normal place in the hierarchy.
        /// </summary>
        void ChangeOkClose()
        {
            MemWin.transform.parent = MemParent;
            Close();
        }
        void ChangeOkDelegate(GameObject obj_, object data_)
        {
            ChangeOkClose();
        }
    }

    /// <summary>
    /// Two-slot completion window. Slot 1 is fixed in Init, and slot 2 shows the variable reward.
    /// </summary>
    public class RequestPopUp_RewardTwo
    {
        GameObject MemWin;
        UIButton MemBtnOK;

        UITexture MemSlot1_img;
        UILabel MemSlot1_Count;
        UILabel MemTopCount;
        UISprite MemRANK;

        UITexture MemSlot2_Img;
        UILabel MemSlot2_Count;
        UILabel MemTopCount2;
        UISprite MemRANK2;

        Transform MemParent;

        public RequestPopUp_RewardTwo()
        {
        }

        public void Init(GameObject memwin_)
        {
            MemWin = memwin_;

            MemWin.transform.FindChild("TitleBG/Title_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2007);//kanp se-

            MemSlot1_img = memwin_.transform.FindChild("Slot/Slot1/Icon_Tex").GetComponent<UITexture>();
            // Slot 1's texture and count are set once here, and no other method changes them.
            MemSlot1_img.sellectTextureNum = 310;
            MemSlot1_Count = memwin_.transform.FindChild("Slot/Slot1/Count2").GetComponent<UILabel>();
            MemSlot1_Count.text = "300";


            MemSlot2_Img = memwin_.transform.FindChild("Slot/Slot2/Icon_Tex").GetComponent<UITexture>();
            MemSlot2_Count = memwin_.transform.FindChild("Slot/Slot2/Count2").GetComponent<UILabel>();

            MemBtnOK = memwin_.transform.FindChild("OK_Btn").GetComponent<UIButton>();
            MemBtnOK.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1940);

            UIEventListener.Get(MemBtnOK.gameObject).onClick = OkDelegate;

            MemTopCount = memwin_.transform.FindChild("Slot/Slot1/Count").GetComponent<UILabel>();
            MemTopCount2 = memwin_.transform.FindChild("Slot/Slot2/Count").GetComponent<UILabel>();
            MemRANK = memwin_.transform.FindChild("Slot/Slot1/Rank").GetComponent<UISprite>();
            MemRANK2 = memwin_.transform.FindChild("Slot/Slot2/Rank").GetComponent<UISprite>();
        }

        /// <summary>
        /// Hides the top counts and ranks on both slots before filling slot 2.
        /// </summary>
        public void Open(byte type_, uint value_)
        {
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);

            MemTopCount.gameObject.SetActive(false);
            MemTopCount2.gameObject.SetActive(false);
            MemRANK.gameObject.SetActive(false);
            MemRANK2.gameObject.SetActive(false);

            DataConnect(type_,value_);
            MemWin.SetActive(true);
        }
        /// <summary>
        /// Works like Open, but first saves the current parent and re-parents the window under UI
        /// camera 0 at its local origin. OK is switched to ChangeOkDelegate, which restores that
        /// parent.
        /// </summary>
        public void MoveParentOpen(byte type_, uint value_)
        {
            MemParent = MemWin.transform.parent;
            MemTopCount.gameObject.SetActive(false);
            MemTopCount2.gameObject.SetActive(false);
            MemRANK.gameObject.SetActive(false);
            MemRANK2.gameObject.SetActive(false);
            MemWin.transform.parent = CNGUIMngr.GetInstance.GetUICamera(0).transform;
            MemWin.transform.localPosition = new Vector3(0, 0, 0);
            DataConnect(type_, value_);
            MemWin.SetActive(true);
            UIEventListener.Get(MemBtnOK.gameObject).onClick = ChangeOkDelegate;
        }


        /// <summary>
        /// DataConnect runs before the labels are hidden here. The order has no effect because the
        /// two steps touch different widgets.
        /// </summary>
        public void Open(CBaseItem item_, int count_)
        {
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name,Close);

            DataConnect(item_, count_);

            MemTopCount.gameObject.SetActive(false);
            MemTopCount2.gameObject.SetActive(false);
            MemRANK.gameObject.SetActive(false);
            MemRANK2.gameObject.SetActive(false);

            MemWin.SetActive(true);
        }
        /// <summary>
        /// Shows only the item's icon in slot 2 and clears its count text.
        /// </summary>
        public void MoveParentOpen(CBaseItem item_)
        {
            MemParent = MemWin.transform.parent;
            MemTopCount.gameObject.SetActive(false);
            MemTopCount2.gameObject.SetActive(false);
            MemRANK.gameObject.SetActive(false);
            MemRANK2.gameObject.SetActive(false);
            MemWin.transform.parent = CNGUIMngr.GetInstance.GetUICamera(0).transform;
            MemWin.transform.localPosition = new Vector3(0, 0, 0);
            MemSlot2_Img.sellectTextureNum = item_.MemUINumber;
            MemSlot2_Count.text = string.Empty;
            MemWin.SetActive(true);
            UIEventListener.Get(MemBtnOK.gameObject).onClick = ChangeOkDelegate;
        }

        public void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            MemWin.SetActive(false);
        }

        void DataConnect(CBaseItem item_, int count_)
        {
            MemSlot2_Img.sellectTextureNum = item_.MemUINumber;
            MemSlot2_Count.text = count_.ToString();
        }

        /// <summary>
        /// Maps the reward type to slot 2's texture. An unknown type keeps the previous texture but
        /// still shows value_ as the count. MONEY also credits value_ to the player's money each
        /// time it is shown.
        /// </summary>
        void DataConnect(byte type_, uint value_)
        {
            switch ((eRequesrReward)type_)
            {
                case eRequesrReward.ENCHANT:
                    MemSlot2_Img.sellectTextureNum = 313; //sukiruB
                    break;
                case eRequesrReward.HELL:
                    MemSlot2_Img.sellectTextureNum = 312; //sukiruA
                    break;
                case eRequesrReward.MONEY:
                    MemSlot2_Img.sellectTextureNum = 310; //money
                    CPlayerManager.GetInstance.MyPlayerData.SetMoney(CPlayerManager.GetInstance.MyPlayerData.GetMoney() + (int)value_);
                    break;
            }
            MemSlot2_Count.gameObject.SetActive(true);
            MemSlot2_Count.text = value_.ToString();

        }

        void OkDelegate(GameObject obj_, object data_)
        {
            Close();
        }

        /// <summary>
        /// Restores the parent saved by MoveParentOpen, then closes.
        /// </summary>
        void ChangeOkDelegate(GameObject obj_, object data_)
        {
            MemWin.transform.parent = MemParent;
            Close();
        }
    }

    /// <summary>
    /// Notice window with OK and cancel buttons, both of which only close it. The hidden-request
    /// window uses it to report outcomes.
    /// </summary>
    public class RequestPopUp_HiddenRequestCancel
    {
        GameObject MemWin;
        UIButton MemBtnOK;
        UIButton MemBtnCancel;

        UILabel MemTitle;
        UILabel MemBody;

        public RequestPopUp_HiddenRequestCancel()
        {

        }
        public void Init(GameObject memwin_)
        {
            MemWin = memwin_;

            MemBtnOK = memwin_.transform.FindChild("OK_Btn").GetComponent<UIButton>();
            MemBtnOK.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2133);//obo
            MemBtnCancel = memwin_.transform.FindChild("Cancle_Btn").GetComponent<UIButton>();
            MemBtnCancel.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1901);//no

            MemTitle = memwin_.transform.FindChild("TitleBG/Title_Text").GetComponent<UILabel>();
            MemBody = memwin_.transform.FindChild("popup_Text").GetComponent<UILabel>();


            UIEventListener.Get(MemBtnOK.gameObject).onClick = OkDelegate;
            UIEventListener.Get(MemBtnCancel.gameObject).onClick = CancelDelegate;
        }


        public void Open()
        {
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
            MemWin.SetActive(true);
        }

        /// <summary>
        /// One-button form: it activates the request window's pop-up container and sets the given
        /// title and body. It also moves OK to (0, -108, 0), gives OK a new caption and hides the
        /// cancel button.
        /// </summary>
        public void OneBtnOpen(string title_, string text_)
        {
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
            (CNGUIMngr.GetInstance.MemGUIList["RequestWin"] as CGUIRequest).MemPopup.WindowActive(true);
            MemTitle.text = title_;
            MemBody.text = text_;

            MemBtnOK.transform.localPosition = new Vector3(0, -108, 0);
            MemBtnOK.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1630);//before
            MemBtnCancel.gameObject.SetActive(false);
            MemWin.SetActive(true);
        }
        public void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            MemWin.SetActive(false);
        }


        void OkDelegate(GameObject obj_, object data_)
        {
            Close();
        }

        void CancelDelegate(GameObject obj_, object data_)
        {
            Close();
        }
    }
}
