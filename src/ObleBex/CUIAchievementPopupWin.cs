/*
 * Shows an achievement notice in one shared window that holds two layouts: a single-item popup and
 * a two-item popup. Init looks up every widget once and caches it in arrays where index 0 belongs
 * to the first layout and indexes 1 and 2 belong to the two slots of the second. Each SetPopupData
 * overload opens the window through the GUI manager, shows its own layout, hides the other, and
 * then fills the icons and texts. The OK button of either layout hides both groups and closes the
 * window by the same name used to open it. Open and Close keep a close callback registered with
 * the manager under the window's name.
 */
using UnityEngine;

namespace ObleBex
{
    public class CUIAchievementPopupWin : INGUIWin
    {
        /// <summary>
        /// Layout roots: [0] is Popup1 and [1] is Popup2, and only one of them is active after a
        /// SetPopupData call.
        /// </summary>
        GameObject[] MemPopupGrop = new GameObject[2];
        UITexture[] MemItemIcon = new UITexture[3];
        UILabel[] MemTitleTxt = new UILabel[2]; 
        /// <summary>
        /// [0] is the Popup1 body text, while [1] and [2] are the Count labels of the two Popup2
        /// slots, so the counts passed to the two-slot overload are written here.
        /// </summary>
        UILabel[] MemInfoTxt = new UILabel[3];
        UILabel[] MemCountTxt = new UILabel[3];
        UISprite[] MemRankStar = new UISprite[3];
        UILabel[] MemRankNumber = new UILabel[3];      
        UILabel[] MemEnchant = new UILabel[3];

        public override bool BeforeLoading()
        {
            return true;
        }

        public override void Init()
        {
            base.Init();
            
            MemPopupGrop[0] = MemWin.transform.FindChild("Popup/Popup1").gameObject;
            MemItemIcon[0] = MemWin.transform.FindChild("Popup/Popup1/Slot1/Icon_Tex").GetComponent<UITexture>();
            MemTitleTxt[0] = MemWin.transform.FindChild("Popup/Popup1/TitleBG/Title_Text").GetComponent<UILabel>();
            MemInfoTxt[0] = MemWin.transform.FindChild("Popup/Popup1/Text").GetComponent<UILabel>();
            MemCountTxt[0] = MemWin.transform.FindChild("Popup/Popup1/Slot1/Count").GetComponent<UILabel>();
            MemRankStar[0] = MemWin.transform.FindChild("Popup/Popup1/Slot1/Rank").GetComponent<UISprite>();
            MemRankNumber[0] = MemWin.transform.FindChild("Popup/Popup1/Slot1/Rank/Label").GetComponent<UILabel>();          
            MemEnchant[0] = MemWin.transform.FindChild("Popup/Popup1/Slot1/enchant").GetComponent<UILabel>();

            MemPopupGrop[1] = MemWin.transform.FindChild("Popup/Popup2").gameObject ;
            MemItemIcon[1] = MemWin.transform.FindChild("Popup/Popup2/Slot/Slot1/Icon_Tex").GetComponent<UITexture>();
            MemItemIcon[2] = MemWin.transform.FindChild("Popup/Popup2/Slot/Slot2/Icon_Tex").GetComponent<UITexture>();
            MemTitleTxt[1] = MemWin.transform.FindChild("Popup/Popup2/TitleBG/Title_Text").GetComponent<UILabel>();
            // This path is the same Slot1/Count label that MemCountTxt[1] fetches below, and
            // Slot2/Count is likewise shared by MemInfoTxt[2] and MemCountTxt[2], so toggling
            // through one array and writing through the other act on one widget.
            MemInfoTxt[1] = MemWin.transform.FindChild("Popup/Popup2/Slot/Slot1/Count").GetComponent<UILabel>();
            MemInfoTxt[2] = MemWin.transform.FindChild("Popup/Popup2/Slot/Slot2/Count").GetComponent<UILabel>();
            MemCountTxt[1] = MemWin.transform.FindChild("Popup/Popup2/Slot/Slot1/Count").GetComponent<UILabel>();
            MemRankStar[1] = MemWin.transform.FindChild("Popup/Popup2/Slot/Slot1/Rank").GetComponent<UISprite>();
            MemRankNumber[1] = MemWin.transform.FindChild("Popup/Popup2/Slot/Slot1/Rank/Label").GetComponent<UILabel>();
            MemEnchant[1] = MemWin.transform.FindChild("Popup/Popup2/Slot/Slot1/enchant").GetComponent<UILabel>();
            MemCountTxt[2] = MemWin.transform.FindChild("Popup/Popup2/Slot/Slot2/Count").GetComponent<UILabel>();
            MemRankStar[2] = MemWin.transform.FindChild("Popup/Popup2/Slot/Slot2/Rank").GetComponent<UISprite>();
            MemRankNumber[2] = MemWin.transform.FindChild("Popup/Popup2/Slot/Slot2/Rank/Label").GetComponent<UILabel>();
            MemEnchant[2] = MemWin.transform.FindChild("Popup/Popup2/Slot/Slot2/enchant").GetComponent<UILabel>();
            UIButton OkBtn1 = MemWin.transform.FindChild("Popup/Popup1/OK_Btn").GetComponent<UIButton>();
            // Both OK buttons take their caption from game text 1713.
            OkBtn1.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1713);
            UIButton OkBtn2 = MemWin.transform.FindChild("Popup/Popup2/OK_Btn").GetComponent<UIButton>();
            OkBtn2.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1713);
            UIEventListener.Get(OkBtn1.gameObject).onClick = OKDelegate;
            UIEventListener.Get(OkBtn2.gameObject).onClick = OKDelegate;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Open()
        {
            base.Open();
            // The callback is registered after base.Open and removed in Close before base.Close,
            // keyed on MemWin.name, so it stays with the manager only while the window is open.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, this.Close);
        }

        public override void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            base.Close();
        }

        public override void Update()
        {

        }

        public void SetPopupData(string Title_, string Info_, int IconNumber_)
        {
            // The window is opened before the cached widgets are written, and the other layout is
            // then switched off explicitly because a previous two-slot call may have left it
            // active.
            CNGUIMngr.GetInstance.OpenGUI("AchievementPopupWin");

            MemPopupGrop[0].SetActive(true);
            MemPopupGrop[1].SetActive(false);

            // The single layout shows only the icon, title and body text, so this slot's count,
            // rank and enchant labels are hidden.
            MemCountTxt[0].transform.gameObject.SetActive(false);
            MemRankStar[0].transform.gameObject.SetActive(false);
            MemRankNumber[0].transform.gameObject.SetActive(false);
            MemEnchant[0].transform.gameObject.SetActive(false);

            MemItemIcon[0].sellectTextureNum= IconNumber_;
            MemTitleTxt[0].text             = Title_;
            MemInfoTxt[0].text              = Info_;
        }

        /// <summary>
        /// Two-slot layout. Count labels are turned on and rank and enchant off in both slots before the icons
        /// and texts are set.
        /// </summary>
        public void SetPopupData(string Title_, string CountTxt1_, string CountTxt2_ , int IconNumber1_, int IconNumber2_)
        {
            CNGUIMngr.GetInstance.OpenGUI("AchievementPopupWin");

            MemPopupGrop[0].SetActive(false);
            MemPopupGrop[1].SetActive(true);

            MemCountTxt[1].transform.gameObject.SetActive(true);
            MemRankStar[1].transform.gameObject.SetActive(false);
            MemRankNumber[1].transform.gameObject.SetActive(false);
            MemEnchant[1].transform.gameObject.SetActive(false);

            MemCountTxt[2].transform.gameObject.SetActive(true);
            MemRankStar[2].transform.gameObject.SetActive(false);
            MemRankNumber[2].transform.gameObject.SetActive(false);
            MemEnchant[2].transform.gameObject.SetActive(false);

            MemItemIcon[1].sellectTextureNum	= IconNumber1_;
            MemItemIcon[2].sellectTextureNum	= IconNumber2_;
            MemTitleTxt[1].text					= Title_;
            MemInfoTxt[1].text					= CountTxt1_;
            MemInfoTxt[2].text					= CountTxt2_;
        }        

        void OKDelegate(GameObject obj_, object data_)
        {
            // Both groups are hidden, not only the visible one, so the next SetPopupData starts
            // from a known state whichever overload ran last.
            MemPopupGrop[0].SetActive(false);
            MemPopupGrop[1].SetActive(false);
            CNGUIMngr.GetInstance.CloseGUI("AchievementPopupWin");
        }
    }

}
