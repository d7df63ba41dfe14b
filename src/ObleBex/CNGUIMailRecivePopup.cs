/*
 * Drives the confirmation popup for a single received mail. PopupInit must run first: it caches
 * the popup's widgets by fixed child paths, sets the title and button texts and hooks up the OK
 * button. Open then registers the popup with CNGUIMngr and shows it. By the mail's include type,
 * it also picks the icon texture, shows or hides the rank sprite and builds the message text.
 * Close and the OK button hide the popup and remove the registration again.
 */
namespace ObleBex
{
    using UnityEngine;

    /// /////////////////////////////////////////////
    /// <summary>
    /// 우편 수령 확인 팝업
    /// </summary>
    public class CNGUIMailRecivePopup
    {
        /// <summary>
        /// 팝업창
        /// </summary>
        private GameObject MemPopupWin;
        /// <summary>
        /// 확인 버튼
        /// </summary>
        private UIButton MemOkBtn;
        /// <summary>
        /// 내용 텍스트
        /// </summary>
        private UILabel MemText;
        /// <summary>
        /// 수령 아이템 강화 수치
        /// </summary>
        private UILabel MemItemEnchant;
        /// <summary>
        /// 아이템 이미지
        /// </summary>
        private UITexture MemItemTex;
        /// <summary>
        /// 스프라이트(아이템) 랭크 이미지
        /// </summary>
        private UISprite MemItemRank;
        /// <summary>
        /// 용병 등급 숫자
        /// </summary>
        private UILabel MemItemRankValue;

        public void PopupInit(GameObject obj_)
        {
            this.MemPopupWin = obj_;
            // All lookups use fixed paths under the popup object, so the prefab has to keep this
            // layout.
            this.MemPopupWin.transform.FindChild("TitleBG/Title_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1853);
            
            this.MemOkBtn = this.MemPopupWin.transform.FindChild("OK_Btn").GetComponent<UIButton>();
            this.MemOkBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1815);
            
            this.MemText = this.MemPopupWin.transform.FindChild("Text").GetComponent<UILabel>();

           this.MemItemEnchant = this.MemPopupWin.transform.FindChild("Slot1/enchant").GetComponent<UILabel>();

           this.MemItemTex = this.MemPopupWin.transform.FindChild("Slot1/Icon_Tex").GetComponent<UITexture>();

           this.MemItemRank = this.MemPopupWin.transform.FindChild("Slot1/Rank").GetComponent<UISprite>();

           this.MemItemRankValue = this.MemPopupWin.transform.FindChild("Slot1/Rank/Label").GetComponent<UILabel>();

           // The font size is fixed at 25 once here; Open only changes the text.
           this.MemText.fontSize = 25;
           UIEventListener.Get(this.MemOkBtn.gameObject).onClick = this.OkBtnDelegate;
        }


                /// <summary>
        /// 창닫기
        /// </summary>
        public void Close()
        {
            // Removes the entry that Open added, so CNGUIMngr no longer closes this popup by name.
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(this.MemPopupWin.name);
            this.MemPopupWin.SetActive(false);
        }

        /// <summary>
        /// 수령 확인 팝업
        /// </summary>
        /// <param name="data_"></param>
        public void Open(CMailData data_)
        {
            // The popup is registered and shown before the switch, so an include type with no case
            // still shows it, with the icon and text left by the previous mail.
            CNGUIMngr.GetInstance.ADDCloseDelegate(this.MemPopupWin.name, this.Close);
            this.MemPopupWin.SetActive(true);
            switch (data_.MemIncludeType)
            {
                // Currency and key types show a fixed texture and build the text from a label, the
                // mail's value and a suffix, with label and suffix taken from game text;
                // OPERATIONMONEY and OPERATIONCASH show exactly as MONEY and CASH do.
                case eMailIncludeItemType.MONEY:
                    this.MemItemTex.sellectTextureNum = 310;
                    this.MemItemEnchant.gameObject.SetActive(false);
                    this.MemItemRank.gameObject.SetActive(false);
                    this.MemText.text = COtherGameTextXml.GetInstance.GetGameTextData(1697) + data_.MemItemvalue + COtherGameTextXml.GetInstance.GetGameTextData(1702);
                    break;
                case eMailIncludeItemType.OPERATIONMONEY:
                    this.MemItemTex.sellectTextureNum = 310;
                    this.MemItemEnchant.gameObject.SetActive(false);
                    this.MemItemRank.gameObject.SetActive(false);
                    this.MemText.text = COtherGameTextXml.GetInstance.GetGameTextData(1697) + data_.MemItemvalue + COtherGameTextXml.GetInstance.GetGameTextData(1702);
                    break;
                case eMailIncludeItemType.SOULJAM:
                    this.MemItemTex.sellectTextureNum = 309;
                    this.MemItemEnchant.gameObject.SetActive(false);
                    this.MemItemRank.gameObject.SetActive(false);
                    this.MemText.text = COtherGameTextXml.GetInstance.GetGameTextData(1510) + data_.MemItemvalue + COtherGameTextXml.GetInstance.GetGameTextData(1529);
                    break;
                case eMailIncludeItemType.D_KEY:
                    this.MemItemTex.sellectTextureNum = 313;
                    this.MemItemEnchant.gameObject.SetActive(false);
                    this.MemItemRank.gameObject.SetActive(false);
                    this.MemText.text = COtherGameTextXml.GetInstance.GetGameTextData(1534) + data_.MemItemvalue + COtherGameTextXml.GetInstance.GetGameTextData(1619);
                    break;
                case eMailIncludeItemType.CASH:
                    this.MemItemTex.sellectTextureNum = 308;
                    this.MemItemEnchant.gameObject.SetActive(false);
                    this.MemItemRank.gameObject.SetActive(false);
                    this.MemText.text = COtherGameTextXml.GetInstance.GetGameTextData(1671) + data_.MemItemvalue + COtherGameTextXml.GetInstance.GetGameTextData(1619);
                    break;
                case eMailIncludeItemType.OPERATIONCASH:
                    this.MemItemTex.sellectTextureNum = 308;
                    this.MemItemEnchant.gameObject.SetActive(false);
                    this.MemItemRank.gameObject.SetActive(false);
                    this.MemText.text = COtherGameTextXml.GetInstance.GetGameTextData(1671) + data_.MemItemvalue + COtherGameTextXml.GetInstance.GetGameTextData(1619);
                    break;
                case eMailIncludeItemType.ITEMGATCHA:
                    // Gacha icons depend on MemItemvalue, 5 to 7 here and 1 to 4 for soldier
                    // gacha; any other value keeps the texture that was already set.
                    switch (data_.MemItemvalue)
                    {
                        case 5:
                            this.MemItemTex.sellectTextureNum = 383;
                            break;
                        case 6:
                            this.MemItemTex.sellectTextureNum = 384;
                            break;
                        case 7:
                            this.MemItemTex.sellectTextureNum = 385;
                            break;
                    }
                    
                    this.MemItemEnchant.gameObject.SetActive(false);
                    this.MemItemRank.gameObject.SetActive(false);
                    this.MemText.text = COtherGameTextXml.GetInstance.GetGameTextData(1300);
                    break;
                case eMailIncludeItemType.SOLDIERGATCHA:
                    switch (data_.MemItemvalue)
                    {
                        case 1:
                            this.MemItemTex.sellectTextureNum = 382;
                            break;
                        case 2:
                            this.MemItemTex.sellectTextureNum = 381;
                            break;
                        case 3:
                            this.MemItemTex.sellectTextureNum = 380;
                            break;
                        case 4:
                            this.MemItemTex.sellectTextureNum = 379;
                            break;
                    }
                    this.MemItemEnchant.gameObject.SetActive(false);
                    this.MemItemRank.gameObject.SetActive(false);
                    this.MemText.text = COtherGameTextXml.GetInstance.GetGameTextData(1305);
                    break;
                case eMailIncludeItemType.CARD:
                    // Card mails look up the mercenary by MemItemvalue three times, once each for
                    // the texture, the rank number and the name. This is the only case that shows
                    // the rank sprite, with its icon index set to 0.
                    this.MemItemTex.sellectTextureNum = (int)COtherXMLParser.GetInstance.GetMercenaryData((int)data_.MemItemvalue).MemTextureNumber;
                    this.MemItemEnchant.gameObject.SetActive(false);
                    this.MemItemRank.gameObject.SetActive(true);
                    this.MemItemRank.gameObject.GetComponent<UIImagesIcon>().MemSellectNum = 0;
                    this.MemItemRankValue.text = ((int)COtherXMLParser.GetInstance.GetMercenaryData((int)data_.MemItemvalue).MemRank).ToString();
                    this.MemText.text = COtherXMLParser.GetInstance.GetMercenaryData((int)data_.MemItemvalue).MemName + COtherGameTextXml.GetInstance.GetGameTextData(1711);
                    break;
                case eMailIncludeItemType.COMSUMEONE:
                    // Consumables set texture number 0 and take their name from a fixed item id.
                    // The amount is the mail's count, not its value, so a count of 3 gives the
                    // item name, a space, 3 and the suffix.
                    this.MemItemTex.sellectTextureNum = 0;
                    this.MemItemEnchant.gameObject.SetActive(false);
                    this.MemItemRank.gameObject.SetActive(false);
                    this.MemText.text = COtherXMLParser.GetInstance.GetItemData(10201).MemItemName + " " + data_.MemItemcount + COtherGameTextXml.GetInstance.GetGameTextData(1619);
                    break;
                case eMailIncludeItemType.P_KEY:
                    this.MemItemTex.sellectTextureNum = 312;
                    this.MemItemEnchant.gameObject.SetActive(false);
                    this.MemItemRank.gameObject.SetActive(false);
                    this.MemText.text = COtherGameTextXml.GetInstance.GetGameTextData(1562) + data_.MemItemvalue + COtherGameTextXml.GetInstance.GetGameTextData(1619);
                    break;
                case eMailIncludeItemType.COMSUMETWO:
                    this.MemItemTex.sellectTextureNum = 0;
                    this.MemItemEnchant.gameObject.SetActive(false);
                    this.MemItemRank.gameObject.SetActive(false);
                    this.MemText.text = COtherXMLParser.GetInstance.GetItemData(10202).MemItemName + " " + data_.MemItemcount + COtherGameTextXml.GetInstance.GetGameTextData(1619);
                    break;
                case eMailIncludeItemType.COMSUMETHREE:
                    this.MemItemTex.sellectTextureNum = 0;
                    this.MemItemEnchant.gameObject.SetActive(false);
                    this.MemItemRank.gameObject.SetActive(false);
                    this.MemText.text = COtherXMLParser.GetInstance.GetItemData(10203).MemItemName + " " + data_.MemItemcount + COtherGameTextXml.GetInstance.GetGameTextData(1619);
                    break;
                case eMailIncludeItemType.COMSUMEFOUR:
                    this.MemItemTex.sellectTextureNum = 0;
                    this.MemItemEnchant.gameObject.SetActive(false);
                    this.MemItemRank.gameObject.SetActive(false);
                    this.MemText.text = COtherXMLParser.GetInstance.GetItemData(10204).MemItemName + " " + data_.MemItemcount + COtherGameTextXml.GetInstance.GetGameTextData(1619);
                    break;
                case eMailIncludeItemType.ITEM:
                    // Items use the looked-up item's own UI texture number and name, together with
                    // the mail's count.
                    CBaseItem _data = COtherXMLParser.GetInstance.GetItemData((int)data_.MemItemvalue);
                    this.MemItemTex.sellectTextureNum = _data.MemUINumber;
                    this.MemItemEnchant.gameObject.SetActive(false);
                    this.MemItemRank.gameObject.SetActive(false);
                    this.MemText.text = _data.MemItemName + " " + data_.MemItemcount + COtherGameTextXml.GetInstance.GetGameTextData(1619);
                    break;
            }
        }

        /// <summary>
        /// 확인 버튼
        /// </summary>
        private void OkBtnDelegate(GameObject obj_, object data_)
        {
            // Hides the enchant and rank widgets so they start hidden next time; Close then
            // removes the registration and deactivates the window again.
            this.MemPopupWin.SetActive(false);
            this.MemItemEnchant.gameObject.SetActive(false);
            this.MemItemRank.gameObject.SetActive(false);
            this.Close();
        }
    }
}
