/*
 * Renders one row of a scrollable mail list and handles claiming the mail's attachment.
 * MailBarSetting stores a CMailData, runs Init once to cache the row's child widgets, then calls
 * Open, which fills the title, colours, icon, message text and remaining time from the mail type
 * and attachment type. Clicking the row's button either calls ReceiveMail directly or, when the
 * mail has detail text, passes a CNGUIMailDetailPopup.CData that carries ReceiveMail to the
 * caller's delegate. ReceiveMail checks for inventory room for the attachment type. When there is
 * no room it shows a popup whose confirm goes to OpenInven; otherwise it starts the claim and
 * hands the mail key to FrmClient.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AsyncSocketSampleApp;
using ObleBex;

namespace ScrollList
{
    /// <summary>
    /// One mail row in the list. MemMaildata must be set before Open, TimeText or ReceiveMail run,
    /// because all three read it.
    /// </summary>
    public class CNGUIMailBar : cUIScrollListBase
    {
        /// <summary>
        /// Row button; its onClick is reassigned on every Open, so the handler always matches the
        /// mail last shown.
        /// </summary>
        private UIButton MemMailBarBtn;
        /// <summary>
        /// Attachment icon; Open copies sellectTextureNum into the detail popup data, so it must be
        /// set before that copy is made.
        /// </summary>
        private UITexture MemItemTex;
        private UISprite MemNew;
        private UILabel MemMailTitle;
        private UILabel MemMailMessage;
        private UILabel MemTimeText;
        /// <summary>
        /// The mail currently shown in this row; it is replaced on every MailBarSetting call.
        /// </summary>
        private CMailData MemMaildata;

        /// <summary>
        /// Root object of the row. While it is null, Init has not run; MailBarSetting uses it as
        /// that flag.
        /// </summary>
        private GameObject MemWin;
        /// <summary>
        /// Marker under the button, shown only when the mail has detail text.
        /// </summary>
        private GameObject MemMailChk;

        public CNGUIMailBar()
        {

        }

        /// <summary>
        /// Looks up child widgets by fixed paths under this GameObject and caches them. It also
        /// writes the two static labels (button text and time caption) once. Renaming a child in
        /// the prefab makes the matching GetComponent chain fail here.
        /// </summary>
        public void Init()
        {
            MemWin = this.gameObject;
            MemMailBarBtn = MemWin.transform.FindChild("Botton").GetComponent<UIButton>();
            MemMailBarBtn.transform.FindChild("Scl_Btn_text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1855);
            MemItemTex = MemWin.transform.FindChild("Item").GetComponent<UITexture>();
            MemMailTitle = MemWin.transform.FindChild("text_0").GetComponent<UILabel>();
            MemMailMessage = MemWin.transform.FindChild("text_1").GetComponent<UILabel>();
            MemNew = MemWin.transform.FindChild("Item/New").GetComponent<UISprite>();
            MemTimeText = MemWin.transform.FindChild("Time/TimeValue").GetComponent<UILabel>();
            MemWin.transform.FindChild("Time/text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1854);
            MemMailChk = MemWin.transform.FindChild("Botton/MailChk").gameObject;

            // Resets the icon so a row whose type hits no case still has a defined texture number.
            MemItemTex.sellectTextureNum = 0;
        }

        /// <summary>
        /// Entry point for filling a row. The data is stored first because Open reads MemMaildata
        /// right away. Init runs only on the first call, so widget lookups are not repeated when a
        /// row is reused.
        /// </summary>
        public void MailBarSetting(CMailData data, UIEventListener.VoidDelegate delegate_)
        {
            MemMaildata = data;
            if (MemWin == null ) Init();
            
            Open(delegate_);
        }

        /// <summary>
        /// Shortens text for the one-line message label. Input longer than 22 characters keeps its
        /// first 22 characters plus "...": a 30-character comment becomes 25 characters. A comment
        /// of exactly 22 characters is returned unchanged. The message must not be null, because
        /// its Length is read before anything else.
        /// </summary>
        string MessageSetting(string message)
        {
            if (22 < message.Length)
            {
                string str = null;
                // Starts from a null string; appending a char to null in C# yields a one-character
                // string, so no separate first step is needed.
                for (int i = 0; i < 22; i++)
                {
                    str += message[i];
                }
                str += "...";
                message = str;
            }
            return message;
        }

        /// <summary>
        /// Chooses the icon texture and writes the message label from the attachment type and
        /// MemMaildata. Every branch, default included, writes both sellectTextureNum and
        /// MemMailMessage.text. Whatever message Open set before this call is therefore replaced.
        /// </summary>
        public void ValueItemIcon(eMailIncludeItemType type)
        {
            switch (type)
            {
                case eMailIncludeItemType.MONEY:
                    MemItemTex.sellectTextureNum = 310;
                    // Amount-based attachments build the text from MemItemvalue joined between
                    // localized text pieces looked up by id.
                    MemMailMessage.text = "[FFE098]" + "[" + MemMaildata.MemItemvalue.ToString() +  COtherGameTextXml.GetInstance.GetGameTextData(1007); 
                    break;

                case eMailIncludeItemType.SOULJAM:
                    MemItemTex.sellectTextureNum = 309;
                    MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(1148) + MemMaildata.MemItemvalue.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1016);
                    break;

                case eMailIncludeItemType.D_KEY:
                    MemItemTex.sellectTextureNum = 313;
                    MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(1198) + MemMaildata.MemItemvalue.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1027);
                    break;

                case eMailIncludeItemType.CASH:
                    MemItemTex.sellectTextureNum = 308;
                    MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(1232) + MemMaildata.MemItemvalue.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1027);
                    break;
                // Gacha attachments are told apart by MemItemvalue, not by a separate field; each
                // known value maps to its own texture and text id.
                case eMailIncludeItemType.ITEMGATCHA:

                    // Any MemItemvalue not listed here falls to the default case below, so a new
                    // gacha value needs its own case to get its own icon.
                    switch (MemMaildata.MemItemvalue)
                    {
                        case 35:
                            MemItemTex.sellectTextureNum = 325;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(786);
                            break;

                        case 36:
                            MemItemTex.sellectTextureNum = 326;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(784);
                            break;

                        case 41:
                            MemItemTex.sellectTextureNum = 392;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(782);
                            break;
                        case 42:
                            MemItemTex.sellectTextureNum = 393;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(780);
                            break;

                        case 37:
                            MemItemTex.sellectTextureNum = 327;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(761);
                            break;

                        case 21:
                            MemItemTex.sellectTextureNum = 396;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(737);
                            break;

                        case 22:
                            MemItemTex.sellectTextureNum = 397;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(736);

                            break;

                        case 25:
                            MemItemTex.sellectTextureNum = 410;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(2156);
                            break;

                        case 26:
                            MemItemTex.sellectTextureNum = 398;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(734);
                            break;

                        case 28:
                            // Values 28 and 29 share a texture with value 36 but use different
                            // text ids.
                            MemItemTex.sellectTextureNum = 326;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(405);
                            break;

                        case 29:
                            MemItemTex.sellectTextureNum = 326;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(406);
                            break;

                        // Fallback for unlisted item-gacha values: one generic texture and text.
                        default:
                            MemItemTex.sellectTextureNum = 324;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(826);
                            break;
                    }
               
                    break;

                case eMailIncludeItemType.SOLDIERGATCHA:

                    // Same pattern as the item-gacha switch, keyed on MemItemvalue, with its own
                    // default.
                    switch (MemMaildata.MemItemvalue)
                    {
                        case 38:    
                            MemItemTex.sellectTextureNum = 321;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(760);
                            break;

                        case 31:
                            MemItemTex.sellectTextureNum = 318;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(787);
                            break;

                        case 32:
                            MemItemTex.sellectTextureNum = 319;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(785);
                            break;

                        case 39:
                            MemItemTex.sellectTextureNum = 388;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(783);
                            break;

                        case 40:
                            MemItemTex.sellectTextureNum = 389;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(781);
                            break;

                        case 33:
                            MemItemTex.sellectTextureNum = 320;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(762);
                            break;

                        // These three cases put a looked-up name between the colour tag and a
                        // second text piece instead of using one text id.
                        case 34:
                            string name1 = COtherGameTextXml.GetInstance.GetGameTextData(1262);
                            MemItemTex.sellectTextureNum = 328;
                            MemMailMessage.text = "[FFE098]" + "[" + name1 + COtherGameTextXml.GetInstance.GetGameTextData(973);
                            break;

                        case 17:
                            string name2 = COtherGameTextXml.GetInstance.GetGameTextData(2185);
                            MemItemTex.sellectTextureNum = 329;
                            MemMailMessage.text = "[FFE098]" + "[" + name2 + COtherGameTextXml.GetInstance.GetGameTextData(973);
                            break;

                        case 18:
                            string name3 = COtherGameTextXml.GetInstance.GetGameTextData(99);
                            MemItemTex.sellectTextureNum = 350;
                            MemMailMessage.text = "[FFE098]" + "[" + name3 + COtherGameTextXml.GetInstance.GetGameTextData(853);
                            break;

                        case 15:
                            MemItemTex.sellectTextureNum = 399;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(735);
                            break;

                        case 3:
                            MemItemTex.sellectTextureNum = 411;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(300);
                            break;

                        case 2:
                            MemItemTex.sellectTextureNum = 381;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(301);
                            break;

                        case 1:
                            MemItemTex.sellectTextureNum = 319;
                            // Uses two colour tags around two looked-up texts rather than a single
                            // text id.
                            MemMailMessage.text = "[FFE098]" + COtherGameTextXml.GetInstance.GetGameTextData(404) + "[FFFFFF]" + COtherGameTextXml.GetInstance.GetGameTextData(853);
                            break;
		                case 45:
                            MemItemTex.sellectTextureNum = 301;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(277);
                            break;

                        case 46:
                            MemItemTex.sellectTextureNum = 302;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(278);
                            break;

                        case 47:
                            MemItemTex.sellectTextureNum = 303;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(279);
                            break;

                        case 48:
                            MemItemTex.sellectTextureNum = 304;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(270);
                            break;

                        // Fallback for unlisted soldier-gacha values.
                        default:
                            MemItemTex.sellectTextureNum = 314;
                            MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(827);
                            break;
                    }
                    break;

                case eMailIncludeItemType.CARD:
                    // Casts MemItemvalue to int and looks up the mercenary record twice, once for
                    // its texture number and once for its name.
                    MemItemTex.sellectTextureNum = (int)COtherXMLParser.GetInstance.GetMercenaryData((int)MemMaildata.MemItemvalue).MemTextureNumber;
                    MemMailMessage.text = COtherXMLParser.GetInstance.GetMercenaryData((int)MemMaildata.MemItemvalue).MemName;
                    break;

                // The four consumable types use fixed item ids 10201 to 10204 for the name and
                // texture number 0, ignoring MemItemvalue.
                case eMailIncludeItemType.COMSUMEONE:
                    MemItemTex.sellectTextureNum = 0;
                    MemMailMessage.text = COtherXMLParser.GetInstance.GetItemData(10201).MemItemName;
                    break;

                case eMailIncludeItemType.P_KEY:
                    MemItemTex.sellectTextureNum = 312;
                    MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(1199) + MemMaildata.MemItemvalue + COtherGameTextXml.GetInstance.GetGameTextData(1009);
                    break;

                case eMailIncludeItemType.COMSUMETWO:
                    MemItemTex.sellectTextureNum = 0;
                    MemMailMessage.text = COtherXMLParser.GetInstance.GetItemData(10202).MemItemName;
                    break;

                case eMailIncludeItemType.COMSUMETHREE:
                    MemItemTex.sellectTextureNum = 0;
                    MemMailMessage.text = COtherXMLParser.GetInstance.GetItemData(10203).MemItemName;
                    break;

                case eMailIncludeItemType.COMSUMEFOUR:
                    MemItemTex.sellectTextureNum = 0;
                    MemMailMessage.text = COtherXMLParser.GetInstance.GetItemData(10204).MemItemName;
                    break;

                case eMailIncludeItemType.ITEM:
                    // For a plain item, MemItemvalue is the item id and MemItemcount the quantity
                    // shown after the name. The icon comes from the item record's MemUINumber.
                    CBaseItem item = COtherXMLParser.GetInstance.GetItemData((int)MemMaildata.MemItemvalue);

                    MemItemTex.sellectTextureNum = item.MemUINumber;
                    MemMailMessage.text = "[FFE098]" + "[" + item.MemItemName + " " + MemMaildata.MemItemcount + COtherGameTextXml.GetInstance.GetGameTextData(1009);
                    break;

                case eMailIncludeItemType.OPERATIONMONEY:
                    MemItemTex.sellectTextureNum = 310;
                    MemMailMessage.text = "[FFE098]" + "[" + MemMaildata.MemItemvalue.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1007);
                    break;


                case eMailIncludeItemType.OPERATIONCASH:
                    MemItemTex.sellectTextureNum = 308;
                    MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(1232) + MemMaildata.MemItemvalue.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1027);

                    break;
                case eMailIncludeItemType.MAILBOX_INCLUDE_GACHA_HONOR:

                    MemItemTex.sellectTextureNum = 386;
                    MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(2144);
                    break;

                // Include types with no case here get texture 0 and a generic text.
                default:
                    MemItemTex.sellectTextureNum = 0;
                    MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(1359);
                    break;
            }
        }

        /// <summary>
        /// Click handler that claims the mail. First it removes from the inventory dictionary every
        /// key that matches an equipped item, so the Count comparisons below leave equipped items
        /// out. Those removals stay in the shared CInventoryManager dictionary after this method
        /// returns.
        /// </summary>
        void ReceiveMail(GameObject obj_, object data_)
        {
            for (int i = 0; i < CPlayerManager.GetInstance.MyPlayerData.equipData.Count; ++i)
            {
                if (CInventoryManager.GetInstance.MemInven.MemInven.ContainsKey(CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_))
                {
                    CInventoryManager.GetInstance.MemInven.MemInven.Remove(CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_);
                }
            }

            // Capacity checks run in order, and each one applies to a single include type. For a
            // soldier gacha the check is met when CardInventory is at most the mercenary count;
            // for example, capacity 50 with 50 mercenaries gives 50 <= 50, so the popup opens and
            // nothing is claimed. Each blocking branch returns, so RecieveMailTwo is never reached
            // for that click.
            if (Global.GetInstance.CardInventory <= SoldierBaseData.GetInstance.MemMercenaryData.Count && MemMaildata.MemIncludeType == eMailIncludeItemType.SOLDIERGATCHA)
            {
                CDebug.GetInstance.Sm("CNGUIMailBar 용병갯수 == " + SoldierBaseData.GetInstance.MemMercenaryData.Count + " 인벤 == " + Global.GetInstance.CardInventory);
                // The popup's confirm callback is OpenInven, which sends the player to the
                // inventory screen.
                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(676), COtherGameTextXml.GetInstance.GetGameTextData(1533),
                        COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE, 0, OpenInven, null);
                return;
            }
            else if (Global.GetInstance.Inventory <= CInventoryManager.GetInstance.MemInven.MemInven.Count && MemMaildata.MemIncludeType == eMailIncludeItemType.ITEMGATCHA)
            {
                // Item-gacha check: blocks when Global Inventory is less than or equal to the
                // inventory entry count.
                CInventoryManager.GetInstance.MyInvenItemCountCheck();
                CDebug.GetInstance.Sm("CNGUIMailBar 아이템수량 == " + CInventoryManager.GetInstance.MemInven.MemInven.Count + " 인벤 == " + Global.GetInstance.Inventory);
                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(673), COtherGameTextXml.GetInstance.GetGameTextData(1533),
                     COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE, 0, OpenInven, null);
                return;
            }
            else if (MemMaildata.MemIncludeType == eMailIncludeItemType.ITEM)
            {
                // Plain items ask CInventoryManager whether this id and quantity fit, instead of
                // comparing counts. When it returns true, control falls past the remaining else-if
                // branches to the claim.
                if (!CInventoryManager.GetInstance.IsEnableAddItem(MemMaildata.MemItemvalue, MemMaildata.MemItemcount))
                {
                    CInventoryManager.GetInstance.MyInvenItemCountCheck();
                    CDebug.GetInstance.Sm("CNGUIMailBar 아이템수량 == " + CInventoryManager.GetInstance.MemInven.MemInven.Count + " 인벤 == " + Global.GetInstance.Inventory);
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(673), COtherGameTextXml.GetInstance.GetGameTextData(1533),
                         COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE, 0, OpenInven, null);
                    return;
                }
            }
            else if (Global.GetInstance.Inventory <= CInventoryManager.GetInstance.MemInven.MemInven.Count && MemMaildata.MemIncludeType == eMailIncludeItemType.CARD)
            {
                CInventoryManager.GetInstance.MyInvenItemCountCheck();
                CDebug.GetInstance.Sm("CNGUIMailBar 아이템수량 == " + CInventoryManager.GetInstance.MemInven.MemInven.Count + " 인벤 == " + Global.GetInstance.Inventory);
                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(673), COtherGameTextXml.GetInstance.GetGameTextData(1533),
                     COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE, 0, OpenInven, null);
                return;
            }
            else if (Global.GetInstance.Inventory <= CInventoryManager.GetInstance.MemInven.MemInven.Count && MemMaildata.MemIncludeType == eMailIncludeItemType.MAILBOX_INCLUDE_GACHA_HONOR)
            {
                CInventoryManager.GetInstance.MyInvenItemCountCheck();
                CDebug.GetInstance.Sm("CNGUIMailBar 아이템수량 == " + CInventoryManager.GetInstance.MemInven.MemInven.Count + " 인벤 == " + Global.GetInstance.Inventory);
                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(673), COtherGameTextXml.GetInstance.GetGameTextData(1533),
                     COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE, 0, OpenInven, null);
                return;
            }
            
            

            // Gacha attachments set gacha purchase data with 0 and raise the messenger's
            // GachaReceive flag. Every other type opens the mail box's receive popup with this
            // mail instead.
            if (MemMaildata.MemIncludeType == eMailIncludeItemType.ITEMGATCHA
                || MemMaildata.MemIncludeType == eMailIncludeItemType.SOLDIERGATCHA
                || MemMaildata.MemIncludeType == eMailIncludeItemType.MAILBOX_INCLUDE_GACHA_HONOR)
            {
                CGachaData.GetInstance.SetData_Buy(0);
                CMessengerManager.GetInstance.GachaReceive = true;
            }
            else
            {
                (CNGUIMngr.GetInstance.MemGUIList["MailBoxWin"] as CNGUIMailBox).MemMailRecivePopup.Open(MemMaildata);
            }

            // Reached only when no capacity check blocked. The mail's MemMailBoxpk is passed after
            // the UI step above in both paths.
            FrmClient.GetInstance.RecieveMailTwo(MemMaildata.MemMailBoxpk);
        }

        /// <summary>
        /// Confirm callback of the capacity popups. It closes the main status panel and the mail
        /// box, opens the inventory and item popup windows, then closes the popup that invoked it.
        /// The "MainStatusWin" and "MailBoxWin" entries must exist in MemGUIList, because both are
        /// cast and used without a check.
        /// </summary>
        void OpenInven(GameObject obj_, object data_)
        {
            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClosePanel();

            (CNGUIMngr.GetInstance.MemGUIList["MailBoxWin"] as CNGUIMailBox).Close();
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("InventoryWin"))
            {
                CNGUIMngr.GetInstance.OpenGUI("InventoryWin");
                CNGUIMngr.GetInstance.OpenGUI("Item_PopUps");
            }
            else
            {
                CNGUIMngr.GetInstance.OpenGUI("InventoryWin");
                CNGUIMngr.GetInstance.OpenGUI("Item_PopUps");
            }

            // Runs last, after the inventory windows are open, and closes the capacity popup
            // through the popup manager.
            CPopupManager.GetInstance.PopupClose();

        }

        /// <summary>
        /// Fills the row for the current mail. Each known mail type sets a title colour and title
        /// text, usually a message, and then calls ValueItemIcon, whose text is what the message
        /// label finally shows. A mail type without a case leaves the title, message and icon from
        /// the row's previous state. After the switch, the time, the new-marker and the click
        /// wiring are set for every type.
        /// </summary>
        public void Open(UIEventListener.VoidDelegate delegate_)
        {
            switch (MemMaildata.MemMailtype)
            {
                case eMailSendType.SYSTEM:

                    // Green title for system-style mails; only GIFT uses an orange title.
                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1268);
                    MemMailMessage.color = new Color(1f, 1f, 1f);
                    MemMailMessage.text = MessageSetting(MemMaildata.MemComment);
                    ValueItemIcon(MemMaildata.MemIncludeType);
                    break;

                case eMailSendType.GIFT:

                    // Gift mails use the sender's comment as the title itself.
                    MemMailTitle.color = new Color(1f, 0.5f, 0.0f);
                    MemMailTitle.text = MemMaildata.MemComment;
                    MemMailMessage.color = new Color(1f, 1f, 1f);
                    MemMailMessage.text = MessageSetting(MemMaildata.MemComment);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                case eMailSendType.BOSS_FIND:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1182);
                    MemMailMessage.color = new Color(1f, 1f, 1f);
                    MemMailMessage.text = MessageSetting(MemMaildata.MemComment);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                case eMailSendType.BOSS_JOIN:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1181);
                    MemMailMessage.color = new Color(1f, 1f, 1f);
                    MemMailMessage.text = MessageSetting(MemMaildata.MemComment);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                case eMailSendType.BOSS_MVP:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1099);
                    MemMailMessage.color = new Color(1f, 1f, 1f);
                    MemMailMessage.text = MessageSetting(MemMaildata.MemComment);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                case eMailSendType.BOSS_ENDATK:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1127);
                    MemMailMessage.color = new Color(1f, 1f, 1f);
                    MemMailMessage.text = MessageSetting(MemMaildata.MemComment);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                case eMailSendType.QUESTREWORD:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1301);
                    MemMailMessage.color = new Color(1f, 1f, 1f);
                    MemMailMessage.text = MessageSetting(MemMaildata.MemComment);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                case eMailSendType.HIDENQUESTREWORD:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1236);
                    MemMailMessage.color = new Color(1f, 1f, 1f);
                    MemMailMessage.text = MessageSetting(MemMaildata.MemComment);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;
                // The title is prefixed with a mercenary name looked up from MemItemcount, not
                // MemItemvalue. A count of 0 or a failed lookup leaves the name empty, so only the
                // localized suffix shows.
                case eMailSendType.MERCENARYMAXLEVEL:
                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);

                    string name = string.Empty;
                    if (MemMaildata.MemItemcount != 0)
                    {
                        CMercenaryBase mercenaryData = COtherXMLParser.GetInstance.GetMercenaryData((int)MemMaildata.MemItemcount);
                        if (mercenaryData != null)
                        {
                            name = mercenaryData.MemName;
                        }
                    }                    
                    
                    MemMailTitle.text = name + COtherGameTextXml.GetInstance.GetGameTextData(1258);

                    MemMailMessage.color = new Color(1f, 1f, 1f);
                    // The message comes from a fixed text id run through MessageSetting rather
                    // than from the mail comment.
                    MemMailMessage.text = this.MessageSetting(COtherGameTextXml.GetInstance.GetGameTextData(908));
                    ValueItemIcon(MemMaildata.MemIncludeType);
                    break;

                // These event types show fixed localized title and message texts and ignore
                // MemComment.
                case eMailSendType.ATTENDANCE:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1297);
                    MemMailMessage.color = new Color(1f, 1f, 1f);
                    MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(1240);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                case eMailSendType.RECOMMAND:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1327);
                    MemMailMessage.color = new Color(1f, 1f, 1f);
                    MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(1265);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                case eMailSendType.CONNECTEVENT:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1242);
                    MemMailMessage.color = new Color(1f, 1f, 1f);
                    MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(1170);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                case eMailSendType.CASHEVENT:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1343);
                    MemMailMessage.color = new Color(1f, 1f, 1f);
                    MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(1230);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                case eMailSendType.COUPONEVENT:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1239);
                    MemMailMessage.color = new Color(1f, 1f, 1f);
                    MemMailMessage.text = COtherGameTextXml.GetInstance.GetGameTextData(1168);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                // The special-reward, collection and rank types set no message colour or text
                // here; they rely on ValueItemIcon for the message.
                case eMailSendType.SPESIAL_REWARD_CONNECT:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(2100);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                case eMailSendType.SPESIAL_REWARD_LEVEL:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(2101);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                case eMailSendType.SPESIAL_REWARD_DUNGEON_CLEAR:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(2102);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                case eMailSendType.COLLECTION_REWARD_ITEM_GET:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(2103);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                case eMailSendType.MAIL_TYPE_RANK_BATTLE_REWARD:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(2143);
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;

                // Connection-event rewards take the title from MemComment, like gifts, but keep
                // the green colour.
                case eMailSendType.MAIL_TYPE_CONNECTION_EVENT_REWARD:

                    MemMailTitle.color = new Color(0.25f, 0.8f, 0.0f);
                    MemMailTitle.text = MemMaildata.MemComment;
                    ValueItemIcon(MemMaildata.MemIncludeType);

                    break;
            }
            
            
            // Runs for every mail type; an empty string means the mail has no time left.
            MemTimeText.text = TimeText();
            
            // Toggles the "new" badge from the mail's flag on every Open, so a reused row never
            // keeps a stale badge.
            if (MemMaildata.MemIsNew)  MemNew.gameObject.SetActive(true);
	        else                            MemNew.gameObject.SetActive(false);
            
            // An empty MemDetailText means the click claims the mail directly. Otherwise the click
            // goes to the caller's delegate so a detail view can be shown first.
            if (MemMaildata.MemDetailText.Equals(string.Empty))
            {
                UIEventListener.Get(MemMailBarBtn.gameObject).onClick = ReceiveMail;
                MemMailChk.SetActive(false);
            }
            else
            {
                // Built after the switch so it copies the final title, icon number and message
                // that ValueItemIcon produced. ReceiveMail travels with it so the detail view can
                // claim the mail later.
                CNGUIMailDetailPopup.CData data = new CNGUIMailDetailPopup.CData();
                data.TitleText = MemMailTitle.text;
                data.DetailText = MemMaildata.MemDetailText;
                data.ItemImgNum = MemItemTex.sellectTextureNum;
                data.ItemText = MemMailMessage.text;
                data.DelegateReceiveMail = ReceiveMail;

                // The listener gets both the caller's delegate and this data as its parameter; the
                // delegate receives the data through that parameter.
                UIEventListener.Get(MemMailBarBtn.gameObject).onClick = delegate_;
                UIEventListener.Get(MemMailBarBtn.gameObject).parameter = data;

                MemMailChk.SetActive(true);
            }


        }

        /// <summary>
        /// Formats the time left until the mail expires. Remaining ticks equal MemMailEndTime minus
        /// the local DateTime.Now ticks plus the player's MemCompTick ticks. Zero or negative time
        /// gives an empty string. With at least one whole day left it shows days and hours;
        /// otherwise it shows hours and minutes.
        /// </summary>
        public string TimeText()
        {
            Int64 haveDateTimeTicks = MemMaildata.MemMailEndTime - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
            TimeSpan dhaveDateTimeTicks = TimeSpan.FromTicks(haveDateTimeTicks);
         
            // Also covers mails already past their end time, since the difference is then
            // negative.
            if (dhaveDateTimeTicks.TotalSeconds <= 0)   return string.Empty;

            string haveDateTime;
            // TotalDays is truncated, so 1 day 23 hours 59 minutes counts as 1 day. Hours and
            // Minutes are the parts left over after whole days and hours.
            int totalDays = (int)dhaveDateTimeTicks.TotalDays;
            int hours = dhaveDateTimeTicks.Hours;
            int minutes = dhaveDateTimeTicks.Minutes;

	        // Example: 1 day 5 hours 30 minutes shows 1, text 1727, 5, text 1735, and the minutes
	        // are dropped; 3 hours 20 minutes shows 3, text 1665, 20, text 1778.
	        if( 0 != totalDays )     haveDateTime = totalDays + COtherGameTextXml.GetInstance.GetGameTextData(1727) + hours + COtherGameTextXml.GetInstance.GetGameTextData(1735);
	        else                            haveDateTime = hours + COtherGameTextXml.GetInstance.GetGameTextData(1665) + minutes + COtherGameTextXml.GetInstance.GetGameTextData(1778);
            return haveDateTime;
        }
    }
}
