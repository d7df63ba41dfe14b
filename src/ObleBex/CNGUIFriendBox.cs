/*
 * Runs a four-tab friend window: the player's own friends, a nickname search, received friend
 * requests, and recommendation rewards. Init runs once. It resolves every child widget by path,
 * fills the static labels and wires the click handlers. Each tab's listener carries the number
 * 1–4, which TabTouch turns into MemTabState. Open resets the visuals and selects tab 1. TabTouch
 * and CreateFriendList then rebuild the scroll from the matching CMessengerManager list, which
 * UpdateNullText, FriendCountUpdate and FriendBoxNewUpdate also read. Close reads the tabcheck
 * flags that TabTouch set, reports viewed "new" entries, and only then clears the flags.
 */
using System;
using UnityEngine;
using System.Linq;
using AsyncSocketSampleApp;
using ObleBex;
using ProtoBuf;


namespace ObleBex
{
    public class CNGUIFriendBox : INGUIWin
    {
        /// <summary>
        /// Widgets of the own-friends tab (Tap0). The New sprite and its Count label show how many
        /// friends have MemIsNew == 1, as counted in FriendBoxNewUpdate.
        /// </summary>
        private UIToggle MemMyFriendTab;
        private UISprite MemMyFriendTabNew;
        private UILabel MemMyFriendTabNewCnt;
        /// <summary>
        /// Shown only while the own-friends tab is selected; TabTouch hides it on every other tab.
        /// </summary>
        private UILabel MemMaxInfo;


        /// <summary>
        /// Tab 1 (Tap1), the search tab. Its name label is the same object that MemTapText[1]
        /// holds.
        /// </summary>
        private UIToggle MemFindFriendTab;
        private UILabel MemFindFriendTabName;

        /// <summary>
        /// Tab 2 (Tap2) holds received requests and has its own New badge. MemRecommendTab is Tap3,
        /// the reward tab.
        /// </summary>
        private UIToggle MemAskFriendTab;
        private UIToggle MemRecommendTab;
        private UILabel MemAskFriendTabName;
        private UISprite MemAskFriendTabNew;
        private UILabel MemAskFriendTabNewCnt;

        /// <summary>
        /// The scroll group is hidden only on the recommend tab, where MemRecommendGroup is shown
        /// instead.
        /// </summary>
        private GameObject MemScrollGroup;
        private GameObject MemInfoText;
        /// <summary>
        /// The search bar is active only while MemTabState is Findlist.
        /// </summary>
        private GameObject MemSerchBar;
        private GameObject MemRecommendGroup;
        
        /// <summary>
        /// Submitting this input calls FindFriend; clicking it hides the MemInfoText placeholder
        /// until SearchBarcrClear shows it again.
        /// </summary>
        private UIInput MemFindInput;

        /// <summary>
        /// Filled on the recommend tab from MemRecommendCnt followed by a game text.
        /// </summary>
        private UILabel  MemRecommendCount;

        private UILabel MemSubTitle;
        private UILabel MemFriendCount;
        /// <summary>
        /// Message shown when the selected list is empty; UpdateNullText decides its visibility and
        /// text.
        /// </summary>
        private UILabel MemNullText;
        
        private UIButton MemRefresh_Btn;

        private UIScrollView3 MemScroll;

        /// <summary>
        /// Indexed 0–3 in the same order as Tap0–Tap3. SwitchTab activates only the selected tab's
        /// gradation.
        /// </summary>
        private GameObject[] MemBackGround = new GameObject[4];

        /// <summary>
        /// Tab name labels, indexed like MemBackGround; SwitchTab styles them as selected or
        /// unselected.
        /// </summary>
        private UILabel[] MemTapText = new UILabel[4];

        /// <summary>
        /// Reward buttons 0–3, matching the thresholds 5, 10, 15 and 20 used in SetRecommend and
        /// SendRecommendREWARD.
        /// </summary>
        private UIButton[] MemRecommendBtn = new UIButton[4];

        /// <summary>
        /// Text of the last count given to SetRecommend. It stays empty until then, so the
        /// recommend label shows only the appended game text.
        /// </summary>
        private string MemRecommendCnt = string.Empty;

        private UISprite[] MemResolution = new UISprite[2];

        public bool MemFreindViewCheck = false;

        /// <summary>
        /// Decides which list CreateFriendList, UpdateNullText and FriendCountUpdate work on;
        /// TabTouch is where it changes.
        /// </summary>
        public eFriendboxTapstate MemTabState = eFriendboxTapstate.Mylist;

        /// <summary>
        /// Per-session flags. [0] means the own-friends tab was shown. [1] means the search list
        /// was already requested, so returning to tab 2 does not request it again. [2] means the
        /// requests tab was shown. Close reads [0] and [2] before clearing all three.
        /// </summary>
        public bool[] tabcheck = new bool[3];

        public CNGUIFriendBox()
        {

        }

        /// <summary>
        /// Nothing has to be prepared before loading, so it reports ready at once.
        /// </summary>
        public override bool BeforeLoading()
        {

            return true;
        }
        public override void Init() //매니저에 들어가는 시점에 최초 단 한번만 실행됨 
        {
            // Each FindChild path below must exist in the window prefab. A missing child returns
            // null, and the chained GetComponent or gameObject access then throws.
            base.Init();


            GameObject cam4 = GameObject.Find("Camera_4");

            MemResolution[0] = MemWin.transform.FindChild("FriendList/BackGround/Images2").GetComponent<UISprite>();
            MemResolution[1] = MemWin.transform.FindChild("FriendList/BackGround/BGTop").GetComponent<UISprite>();

            MemMyFriendTab = MemWin.transform.FindChild("FriendList/Tab_Group/Tap0").GetComponent<UIToggle>();
            MemMyFriendTabNew = MemWin.transform.FindChild("FriendList/Tab_Group/Tap0/New").GetComponent<UISprite>();
            MemMyFriendTabNewCnt = MemWin.transform.FindChild("FriendList/Tab_Group/Tap0/New/Count").GetComponent<UILabel>();
            MemBackGround[0] = MemWin.transform.FindChild("FriendList/Tab_Group/Tap0/Gradation").gameObject;
            MemTapText[0] = MemWin.transform.FindChild("FriendList/Tab_Group/Tap0/name").GetComponent<UILabel>();
            // Static labels take their text from the game text table by numeric id.
            MemTapText[0].text = COtherGameTextXml.GetInstance.GetGameTextData(1817);

            MemFindFriendTab = MemWin.transform.FindChild("FriendList/Tab_Group/Tap1").GetComponent<UIToggle>();
            MemFindFriendTabName = MemWin.transform.FindChild("FriendList/Tab_Group/Tap1/name").GetComponent<UILabel>();
            MemBackGround[1] = MemWin.transform.FindChild("FriendList/Tab_Group/Tap1/Gradation").gameObject;
            // MemTapText[1] and MemFindFriendTabName point to the same label, so the text Open
            // writes to MemFindFriendTabName is what SwitchTab later recolors.
            MemTapText[1] = MemWin.transform.FindChild("FriendList/Tab_Group/Tap1/name").GetComponent<UILabel>();

            MemAskFriendTab = MemWin.transform.FindChild("FriendList/Tab_Group/Tap2").GetComponent<UIToggle>();
            MemAskFriendTabName = MemWin.transform.FindChild("FriendList/Tab_Group/Tap2/name").GetComponent<UILabel>();
            MemAskFriendTabNew = MemWin.transform.FindChild("FriendList/Tab_Group/Tap2/New").GetComponent<UISprite>();
            MemAskFriendTabNewCnt = MemWin.transform.FindChild("FriendList/Tab_Group/Tap2/New/Count").GetComponent<UILabel>();
            MemBackGround[2] = MemWin.transform.FindChild("FriendList/Tab_Group/Tap2/Gradation").gameObject;
            MemTapText[2] = MemWin.transform.FindChild("FriendList/Tab_Group/Tap2/name").GetComponent<UILabel>();


            MemRecommendTab = MemWin.transform.FindChild("FriendList/Tab_Group/Tap3").GetComponent<UIToggle>();
            MemBackGround[3] = MemWin.transform.FindChild("FriendList/Tab_Group/Tap3/Gradation").gameObject;
            MemTapText[3] = MemWin.transform.FindChild("FriendList/Tab_Group/Tap3/name").GetComponent<UILabel>();
            MemTapText[3].text = COtherGameTextXml.GetInstance.GetGameTextData(1818);



            MemSerchBar = MemWin.transform.FindChild("FriendList/Searchbg").gameObject;
            MemFindInput = MemWin.transform.FindChild("FriendList/Searchbg/NickName").GetComponent<UIInput>();
            MemRefresh_Btn = MemWin.transform.FindChild("FriendList/Searchbg/Refresh_Btn").GetComponent<UIButton>();
            MemRefresh_Btn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1820);
            // The refresh button shares the request call used by FindFriend and by the first visit
            // to the search tab.
            UIEventListener.Get(MemRefresh_Btn.gameObject).onClick = RefreshDelegate;

        
            MemInfoText = MemWin.transform.FindChild("FriendList/Searchbg/NickName/Info_Text").gameObject;
            MemInfoText.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1819);
            // Tapping the input only hides the placeholder text; typing and submitting are handled
            // by the input itself.
            UIEventListener.Get(MemFindInput.gameObject).onClick = ClearString;
            // FindFriend runs when the input is submitted, not on every keystroke.
            EventDelegate.Add(MemFindInput.onSubmit, FindFriend);
            

            //추천친구 그룹
            MemRecommendGroup = MemWin.transform.FindChild("FriendList/RecommendGroup").gameObject;
            // Each reward button gets the same edge caption and its own tier caption; a button's
            // lock and edge children are toggled later by SetRecommend.
            MemRecommendBtn[0] = MemWin.transform.FindChild("FriendList/RecommendGroup/Btn0").GetComponent<UIButton>();
            MemRecommendBtn[0].transform.FindChild("edge/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1842);
            MemRecommendBtn[0].transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1831);
            MemRecommendBtn[1] = MemWin.transform.FindChild("FriendList/RecommendGroup/Btn1").GetComponent<UIButton>();
            MemRecommendBtn[1].transform.FindChild("edge/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1842);
            MemRecommendBtn[1].transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1832);
            MemRecommendBtn[2] = MemWin.transform.FindChild("FriendList/RecommendGroup/Btn2").GetComponent<UIButton>();
            MemRecommendBtn[2].transform.FindChild("edge/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1842);
            MemRecommendBtn[2].transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1833);
            MemRecommendBtn[3] = MemWin.transform.FindChild("FriendList/RecommendGroup/Btn3").GetComponent<UIButton>();
            MemRecommendBtn[3].transform.FindChild("edge/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1842);
            MemRecommendBtn[3].transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1834);
            Transform trRecommendBack_ = MemWin.transform.FindChild("FriendList/RecommendGroup/RightBG");
            MemRecommendCount = trRecommendBack_.FindChild("Title/Count_Text").GetComponent<UILabel>();

            trRecommendBack_.FindChild("Title/Title_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1829);

            trRecommendBack_.FindChild("Info").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1830);

            // The one Transform variable is reused in turn for the right panel, the share button,
            // the invite button and the left panel.
            trRecommendBack_ = MemWin.transform.FindChild("FriendList/RecommendGroup/BtnShare");

            trRecommendBack_.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2151);

            UIEventListener.Get(trRecommendBack_.gameObject).onClick = ShareDelegate;


            trRecommendBack_ = MemWin.transform.FindChild("FriendList/RecommendGroup/BtnInvite");

            trRecommendBack_.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2152);

            UIEventListener.Get(trRecommendBack_.gameObject).onClick = InviteDelegate;

            


            trRecommendBack_ = MemRecommendGroup.transform.FindChild("LeftBG");

            trRecommendBack_.FindChild("title").GetComponent<UILabel>().text
                = COtherGameTextXml.GetInstance.GetGameTextData(1826);

            // These displayed tier counts are the same numbers SetRecommend compares against and
            // SendRecommedReward sends.
            trRecommendBack_.FindChild("RewardiInfo1/Count").GetComponent<UILabel>().text = ((byte)5).ToString();
            trRecommendBack_.FindChild("RewardiInfo2/Count").GetComponent<UILabel>().text = ((byte)10).ToString();
            trRecommendBack_.FindChild("RewardiInfo3/Count").GetComponent<UILabel>().text = ((byte)15).ToString();
            trRecommendBack_.FindChild("RewardiInfo4/Count").GetComponent<UILabel>().text = ((byte)20).ToString();

            trRecommendBack_.FindChild("RewardiInfo1/text").GetComponent<UILabel>().text
                = COtherGameTextXml.GetInstance.GetGameTextData(1827);
            trRecommendBack_.FindChild("RewardiInfo2/text").GetComponent<UILabel>().text
                = COtherGameTextXml.GetInstance.GetGameTextData(1827);
            trRecommendBack_.FindChild("RewardiInfo3/text").GetComponent<UILabel>().text
                = COtherGameTextXml.GetInstance.GetGameTextData(1827);
            trRecommendBack_.FindChild("RewardiInfo4/text").GetComponent<UILabel>().text
                = COtherGameTextXml.GetInstance.GetGameTextData(1827);

            trRecommendBack_.FindChild("RewardiInfo4/RewardCount").GetComponent<UILabel>().text
                = COtherGameTextXml.GetInstance.GetGameTextData(1828);

         

            // All four buttons share one handler. The stored parameter i (0–3) is what tells
            // SendRecommendREWARD which tier was pressed.
            for (int i = 0; i < 4; i++)
            {

                UIEventListener.Get(MemRecommendBtn[i].gameObject).onClick = SendRecommendREWARD;
                UIEventListener.Get(MemRecommendBtn[i].gameObject).parameter = i;
            }



            MemMaxInfo = MemWin.transform.FindChild("FriendList/text_MaxInfo").GetComponent<UILabel>();
            MemMaxInfo.text = COtherGameTextXml.GetInstance.GetGameTextData(1816);

            MemSubTitle = MemWin.transform.FindChild("FriendList/text_AllFriend").GetComponent<UILabel>();
            MemFriendCount = MemWin.transform.FindChild("FriendList/text_AllNumber").GetComponent<UILabel>();


            MemNullText = MemWin.transform.FindChild("NullText").GetComponent<UILabel>();

            MemScroll = MemWin.transform.FindChild("FriendList/scroll/Friend_Scroll").GetComponent<UIScrollView3>();


            MemScrollGroup = MemWin.transform.FindChild("FriendList/scroll").gameObject;

            // Tab listeners store 1–4, and TabTouch casts that parameter back to int. SwitchTab
            // then receives num - 1, so tab 1 maps to index 0.
            UIEventListener.Get(MemMyFriendTab.gameObject).onClick = TabTouch;


            UIEventListener.Get(MemMyFriendTab.gameObject).parameter = 1;

            UIEventListener.Get(MemFindFriendTab.gameObject).onClick = TabTouch;

            UIEventListener.Get(MemFindFriendTab.gameObject).parameter = 2;

            UIEventListener.Get(MemAskFriendTab.gameObject).onClick = TabTouch;

            UIEventListener.Get(MemAskFriendTab.gameObject).parameter = 3;

            UIEventListener.Get(MemRecommendTab.gameObject).onClick = TabTouch;

            UIEventListener.Get(MemRecommendTab.gameObject).parameter = 4;


            // A second window class is created here and handed to the manager under the key
            // "FriendLobbyWin", so it is registered once, together with this window.
            CNGUIFriendLobby TempLobbyWin = new CNGUIFriendLobby();

            CNGUIMngr.GetInstance.SetUIClass("FriendLobbyWin", TempLobbyWin, 2, UIAnchor.Side.Center);




        }

        /// <summary>
        /// Runs on every opening, so all tab state is reset here rather than in Init.
        /// </summary>
        public override void Open()
        {


            base.Open();

            // The server request is made before any widget is touched; its reply is handled
            // outside this class.
            FrmClient.GetInstance.CallRecommendList();






            MemFreindViewCheck = false;


            // All visit flags are cleared first; tabcheck[0] is set again below because the window
            // opens on the own-friends tab.
            tabcheck[0] = false;
            tabcheck[1] = false;
            tabcheck[2] = false;

            // These are the same selected and unselected colors SwitchTab uses. EnCodingRGB turns
            // 0–255 into 0–1, for example 226 becomes about 0.886.
            MemTapText[0].color = new Color(EnCodingRGB(255), EnCodingRGB(226), EnCodingRGB(165));
            MemTapText[1].color = new Color(EnCodingRGB(111), EnCodingRGB(90), EnCodingRGB(72));
            MemTapText[2].color = new Color(EnCodingRGB(111), EnCodingRGB(90), EnCodingRGB(72));
            MemTapText[3].color = new Color(EnCodingRGB(111), EnCodingRGB(90), EnCodingRGB(72));

            MemTapText[0].fontSize = 30;
            MemTapText[1].fontSize = 28;
            MemTapText[2].fontSize = 28;
            MemTapText[3].fontSize = 28;

            MemTapText[0].transform.localPosition = new Vector3(MemTapText[0].transform.localPosition.x, 0, MemTapText[0].transform.localPosition.z);
            MemTapText[1].transform.localPosition = new Vector3(MemTapText[1].transform.localPosition.x, -5, MemTapText[1].transform.localPosition.z);
            MemTapText[2].transform.localPosition = new Vector3(MemTapText[2].transform.localPosition.x, -5, MemTapText[2].transform.localPosition.z);
            MemTapText[3].transform.localPosition = new Vector3(MemTapText[2].transform.localPosition.x, -5, MemTapText[2].transform.localPosition.z);

            MemBackGround[0].SetActive(true);

            MemScrollGroup.SetActive(true);
            MemBackGround[1].SetActive(false);
            MemBackGround[2].SetActive(false);
            MemBackGround[3].SetActive(false);
            MemRecommendGroup.SetActive(false);


            MemMyFriendTabNew.transform.localPosition = new Vector3(110, 21, 0);
            MemAskFriendTabNew.transform.localPosition = new Vector3(110, 14, 0);


            // The indexer throws if "MainStatusWin" is not registered, and the as-cast yields null
            // if that entry is of another type.
            CGUIMainStatus GetStatus = CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus;

            // CloseDelegate is handed to the status panel so that its close control runs this
            // window's Close.
            GetStatus.OpenPanel(COtherGameTextXml.GetInstance.GetGameTextData(1547), CloseDelegate, 50);

            MemTabState = eFriendboxTapstate.Mylist;


            MemMyFriendTab.value = true;

            MemFindFriendTabName.text = COtherGameTextXml.GetInstance.GetGameTextData(1460);
            MemAskFriendTabName.text = COtherGameTextXml.GetInstance.GetGameTextData(1463);

            MemMaxInfo.gameObject.SetActive(true);
            MemMyFriendTabNew.gameObject.SetActive(false);
            MemAskFriendTabNew.gameObject.SetActive(false);

            MemSubTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1548);

            // The own-friends count is shown against a fixed cap of 30, for example "12 / 30".
            MemFriendCount.text = CMessengerManager.GetInstance.MemFriendList.Count.ToString() + " / 30";

            MemFriendCount.transform.gameObject.SetActive(true);
            MemSerchBar.SetActive(false);
            tabcheck[0] = true;

            // The sender argument is not read by TabTouch, so null is accepted. This call also
            // rebuilds the list through CreateFriendList(true).
            TabTouch(null, 1);

            UpdateNullText();
            FriendBoxNewUpdate();

            // Registers Close under the window name; Close removes the same entry first.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
        }



        /// <summary>
        /// Both arguments are ignored; the call only hides the placeholder under the nickname
        /// input.
        /// </summary>
        private void ClearString(GameObject obj_, System.Object data_)
        {
            MemInfoText.SetActive(false);
        }

        /// <summary>
        /// Plays a click sound and sends the same server request used when the search tab is first
        /// opened.
        /// </summary>
        private void RefreshDelegate(GameObject obj_, System.Object data_)
        {
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
            FrmClient.GetInstance.SendRecommendFriendList();
        }

        /// <summary>
        /// Scales a 0–255 channel value to Unity's 0–1 float range, for example 111 / 255 ≈ 0.435.
        /// </summary>
        private float EnCodingRGB(int Code_)
        {
            return ((float)Code_ / 255f);
        }

        /// <summary>
        /// indx is 0–3. The matching tab gets the bright color, size 30, y = 0 and its gradation;
        /// the others get the dim color, size 28 and y = -5. An index outside 0–3 leaves every tab
        /// unselected.
        /// </summary>
        private void SwitchTab(int indx)
        {
            for (int i = 0; i < 4; i++)
            {
                if (i == indx)
                {
                    MemTapText[i].color = new Color(EnCodingRGB(255), EnCodingRGB(226), EnCodingRGB(165));
                    MemTapText[i].fontSize = 30;
                    MemTapText[i].transform.localPosition = new Vector3(MemTapText[i].transform.localPosition.x, 0, MemTapText[i].transform.localPosition.z);
                    MemBackGround[i].SetActive(true);
                }
                else
                {
                    MemTapText[i].color = new Color(EnCodingRGB(111), EnCodingRGB(90), EnCodingRGB(72));
                    MemTapText[i].fontSize = 28;
                    MemTapText[i].transform.localPosition = new Vector3(MemTapText[i].transform.localPosition.x, (-5), MemTapText[i].transform.localPosition.z);
                    MemBackGround[i].SetActive(false);
                }
            }
        }





        /// <summary>
        /// data_ must be a boxed int, or the cast throws InvalidCastException. A value outside 1–4
        /// changes no state, but the list is still rebuilt for the current MemTabState.
        /// </summary>
        public void TabTouch(GameObject obj_, System.Object data_)
        {
            int num = (int)data_;

            switch (num)
            {
                case 1:
                    // Leaving for the own-friends tab drops any search results and clears
                    // tabcheck[1], so the next visit to the search tab requests the list again.
                    CMessengerManager.GetInstance.MemFindFriendList.Clear();

                    tabcheck[0] = true;
                    tabcheck[1] = false;


                    MemMyFriendTab.value = true;
                    MemFindFriendTab.value = false;
                    MemAskFriendTab.value = false;
                    MemRecommendTab.value = false;
                    MemSerchBar.SetActive(false);
                    MemScrollGroup.SetActive(true);
                    UpdateNullText();
                    MemTabState = eFriendboxTapstate.Mylist;

                    SwitchTab((num - 1));
                    MemMaxInfo.gameObject.SetActive(true);
                    MemFriendCount.transform.gameObject.SetActive(true);

                    MemMyFriendTabNew.transform.localPosition = new Vector3(100, 21, 0);
                    MemAskFriendTabNew.transform.localPosition = new Vector3(100, 14, 0);

                    MemSubTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1548);
                    MemFriendCount.text = CMessengerManager.GetInstance.MemFriendList.Count.ToString() + " / 30";
                    UpdateNullText();

                    MemRecommendGroup.SetActive(false);


                    break;

                case 2:
                    // Only the first visit since the flag was last cleared clears and re-requests
                    // the search list; later visits keep the current results.
                    if (!tabcheck[1])
                    {
                        CMessengerManager.GetInstance.MemFindFriendList.Clear();
                        FrmClient.GetInstance.SendRecommendFriendList();
                        tabcheck[1] = true;
                    }

                    MemScrollGroup.SetActive(true);

                    MemFindFriendTab.value = true;
                    MemMyFriendTab.value = false;
                    MemAskFriendTab.value = false;
                    MemRecommendTab.value = false;
                    MemSerchBar.SetActive(true);
                    // The text is emptied here, and UpdateNullText then hides the label because
                    // Findlist falls into its final else branch.
                    MemNullText.text = string.Empty;
                    MemTabState = eFriendboxTapstate.Findlist;

                    SwitchTab((num - 1));

                    MemMyFriendTabNew.transform.localPosition = new Vector3(100, 14, 0);
                    MemAskFriendTabNew.transform.localPosition = new Vector3(100, 14, 0);

                    MemMaxInfo.gameObject.SetActive(false);
                    MemFriendCount.transform.gameObject.SetActive(false);

                    UpdateNullText();

                    MemSubTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1467);

                    // Empties the nickname input and shows its placeholder each time this tab is
                    // selected.
                    SearchBarcrClear();

                    MemRecommendGroup.SetActive(false);
                    break;

                case 3:
                    // Like tab 1, this drops search results and resets tabcheck[1]. tabcheck[2]
                    // records that requests were viewed, which Close uses.
                    CMessengerManager.GetInstance.MemFindFriendList.Clear();
                    tabcheck[1] = false;
                    tabcheck[2] = true;
                    MemAskFriendTab.value = true;
                    MemMyFriendTab.value = false;
                    MemFindFriendTab.value = false;
                    MemRecommendTab.value = false;
                    MemScrollGroup.SetActive(true);
                    MemSerchBar.SetActive(false);
                    MemNullText.text = string.Empty;
                    MemTabState = eFriendboxTapstate.Asklist;

                    SwitchTab((num - 1));

                    MemMaxInfo.gameObject.SetActive(false);
                    MemFriendCount.transform.gameObject.SetActive(true);

                    MemAskFriendTabNew.transform.localPosition = new Vector3(100, 21, 0);
                    MemMyFriendTabNew.transform.localPosition = new Vector3(100, 14, 0);

                    MemSubTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1503);
                    // Received requests are shown against a cap of 20, for example "3 / 20".
                    MemFriendCount.text = CMessengerManager.GetInstance.MemFriendRequsetInfoList.Count.ToString() + " / 20";
                    UpdateNullText();

                    MemRecommendGroup.SetActive(false);
                    break;



                // The recommend tab leaves tabcheck and the search list as they are.
                // CreateFriendList hits its default branch here, so the scroll is not refilled.
                case 4:
                    MemAskFriendTab.value = false;
                    MemMyFriendTab.value = false;
                    MemFindFriendTab.value = false;
                    MemRecommendTab.value = true;
                    MemScrollGroup.SetActive(false);
                    MemSerchBar.SetActive(false);
                    MemNullText.text = string.Empty;
                    MemTabState = eFriendboxTapstate.Recommend;

                    MemSubTitle.text = string.Empty;
                
                    SwitchTab((num - 1));
                    MemMaxInfo.gameObject.SetActive(false);
                    MemFriendCount.transform.gameObject.SetActive(false);

                    // For example, after SetRecommend(7, ...) this reads "7" followed by game text
                    // 1771. Before any call, only the game text appears.
                    MemRecommendCount.text = MemRecommendCnt +
                        COtherGameTextXml.GetInstance.GetGameTextData(1771);

                    MemRecommendGroup.SetActive(true);
                    
                    break;
              
            }
   

            // Every branch ends by rebuilding the list and resetting the scroll position.
            CreateFriendList(true);

        }

        public void InviteDelegate(GameObject obj_, System.Object data_)
        {
        }

        public void ShareDelegate(GameObject obj_, System.Object data_)
        {
        }

        /// <summary>
        /// Button index i shows a popup and then sends 5 × (i + 1); for example, index 2 sends 15.
        /// The popup opens before the request is sent, so it does not wait for a reply. An index
        /// outside 0–3 does nothing.
        /// </summary>
        public void SendRecommendREWARD(GameObject obj_, System.Object data_)
        {
            int num = ((int)data_);

            switch (num)
            {
                case 0:
                    CPopupManager.GetInstance.PopUpOpen(
                        ePopupType.ONLYOK,
                        COtherGameTextXml.GetInstance.GetGameTextData(1398),
                        COtherGameTextXml.GetInstance.GetGameTextData(768),
                        COtherGameTextXml.GetInstance.GetGameTextData(1630),
                        string.Empty, ePopUpWhere.NONE);
                    FrmClient.GetInstance.SendRecommedReward(5);

                    break;

                case 1:
                    CPopupManager.GetInstance.PopUpOpen(
                        ePopupType.ONLYOK,
                        COtherGameTextXml.GetInstance.GetGameTextData(1398),
                        COtherGameTextXml.GetInstance.GetGameTextData(767),
                        COtherGameTextXml.GetInstance.GetGameTextData(1630),
                        string.Empty, ePopUpWhere.NONE);

                    FrmClient.GetInstance.SendRecommedReward(10);
                    break;

                case 2:
                    CPopupManager.GetInstance.PopUpOpen(
                        ePopupType.ONLYOK,
                        COtherGameTextXml.GetInstance.GetGameTextData(1398),
                        COtherGameTextXml.GetInstance.GetGameTextData(766),
                        COtherGameTextXml.GetInstance.GetGameTextData(1630),
                        string.Empty, ePopUpWhere.NONE);

                    FrmClient.GetInstance.SendRecommedReward(15);
                    break;

                case 3:
                    CPopupManager.GetInstance.PopUpOpen(
                        ePopupType.ONLYOK,
                        COtherGameTextXml.GetInstance.GetGameTextData(1398),
                        COtherGameTextXml.GetInstance.GetGameTextData(765),
                        COtherGameTextXml.GetInstance.GetGameTextData(1630),
                        string.Empty, ePopUpWhere.NONE);

                    FrmClient.GetInstance.SendRecommedReward(20);
                    break;
            }
        }

        /// <summary>
        /// count unlocks tiers by hiding each button's "lock" child. For example, 12 unlocks
        /// buttons 0 and 1. A flag equal to 1 shows that button's "edge" child. This method only
        /// hides locks and shows edges; it never reverses either.
        /// </summary>
        public void SetRecommend(int count, int btn0, int btn1,  int btn2, int btn3)
        {
            // Only stored here; the recommend label picks it up the next time TabTouch handles tab
            // 4.
            MemRecommendCnt = count.ToString();
            if (count >= 5)
            {
                MemRecommendBtn[0].transform.FindChild("lock").gameObject.SetActive(false);
            }

            if (count >= 10)
            {
                MemRecommendBtn[1].transform.FindChild("lock").gameObject.SetActive(false);
            }
            if (count >= 15)
            {
                MemRecommendBtn[2].transform.FindChild("lock").gameObject.SetActive(false);
            }
            if (count >= 20)
            {
                MemRecommendBtn[3].transform.FindChild("lock").gameObject.SetActive(false);
            }

            if (btn0 == 1) MemRecommendBtn[0].transform.FindChild("edge").gameObject.SetActive(true);
            if (btn1 == 1) MemRecommendBtn[1].transform.FindChild("edge").gameObject.SetActive(true);
            if (btn2 == 1) MemRecommendBtn[2].transform.FindChild("edge").gameObject.SetActive(true);
            if (btn3 == 1)
            {
                MemRecommendBtn[3].transform.FindChild("edge").gameObject.SetActive(true);
                MemWin.transform.FindChild("FriendList/Tab_Group/Tap3/name/Event").gameObject.SetActive(false); //보상받을수있다는 표시이므로 3번째 받으면 끔
            }
        }

        /// <summary>
        /// Nicknames are compared with ordinal string equality, so the match is case-sensitive. An
        /// existing friend or the player's own name produces a notice, re-sends the list request
        /// and clears the input, without sending a search.
        /// </summary>
        private void FindFriend()
        {


            foreach (CMyFriendData g in CMessengerManager.GetInstance.MemFriendList)
            {
                if (g.MemFriendNick == MemFindInput.value)
                {
                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1178));
                    FrmClient.GetInstance.SendRecommendFriendList();
                    SearchBarcrClear();
                    return;
                }
            }

            if (MemFindInput.value == CPlayerManager.GetInstance.MyPlayerData.MemNickName)
            {
                CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1125));
                FrmClient.GetInstance.SendRecommendFriendList();
                SearchBarcrClear();
                return;
            }


            // Reached only when the name matches no friend and not the player; the search result
            // is handled outside this class.
            FrmClient.GetInstance.SendSearchNickName(MemFindInput.value);
        }

        /// <summary>
        /// The first SetData argument marks the list kind: 0 for friends, 1 for search results, 2
        /// for requests. Each lambda reads the live CMessengerManager list when a row is filled,
        /// not a copy taken here.
        /// </summary>
        public void CreateFriendList(bool scrollCheck_)
        {
            switch (MemTabState)
            {
                case eFriendboxTapstate.Mylist:
                    // Existing rows are removed before Init so that the item count matches the
                    // list being shown.
                    MemScroll.RemoveAll();
                    MemScroll.Init(CMessengerManager.GetInstance.MemFriendList.Count, (UIListItem item, int index) =>
                    {
                        ScrollList.CFriendPreFab go = item.Target.GetComponent<ScrollList.CFriendPreFab>();
                        go.SetData(0, CMessengerManager.GetInstance.MemFriendList[index]);
                    });

                    // Refreshes the "n / 30" label, since the list may have changed since the tab
                    // was selected.
                    FriendCountUpdate();
                    MemScroll.ReSelectDataSavePos(CMessengerManager.GetInstance.MemFriendList.Count);
                    break;
                case eFriendboxTapstate.Findlist:
                    MemScroll.RemoveAll();
                    MemScroll.Init(CMessengerManager.GetInstance.MemFindFriendList.Count, (UIListItem item, int index) =>
                    {
                        ScrollList.CFriendPreFab go = item.Target.GetComponent<ScrollList.CFriendPreFab>();
                        go.SetData(1, CMessengerManager.GetInstance.MemFindFriendList[index]);
                    });

                  
                    MemScroll.ReSelectDataSavePos(CMessengerManager.GetInstance.MemFindFriendList.Count);
                    break;
                case eFriendboxTapstate.Asklist:

                    MemScroll.RemoveAll();
                    MemScroll.Init(CMessengerManager.GetInstance.MemFriendRequsetInfoList.Count, (UIListItem item, int index) =>
                    {
                        ScrollList.CFriendPreFab go = item.Target.GetComponent<ScrollList.CFriendPreFab>();
                        go.SetData(2, CMessengerManager.GetInstance.MemFriendRequsetInfoList[index]);
                    });

              
                    MemScroll.ReSelectDataSavePos(CMessengerManager.GetInstance.MemFriendRequsetInfoList.Count);
                    FriendCountUpdate();
                    break;

                default:
                    break;
            }

        
            // Passing false skips ResetPosition, leaving the scroll where ReSelectDataSavePos put
            // it.
            if (scrollCheck_)
            {
                MemScroll.ResetPosition();
            }

        }

        /// <summary>
        /// Restores the placeholder and empties the input; TabTouch and FindFriend both call it.
        /// </summary>
        public void SearchBarcrClear()
        {
            MemInfoText.SetActive(true);
            MemFindInput.value = string.Empty;
        }


        /// <summary>
        /// The label starts active and is hidden when the current list has entries or when the tab
        /// is neither Mylist nor Asklist. Empty lists get their own game text.
        /// </summary>
        public void UpdateNullText()
        {
            MemNullText.gameObject.SetActive(true);


            if (MemTabState == eFriendboxTapstate.Mylist) //친구 목록
            {
                if (CMessengerManager.GetInstance.MemFriendList.Count > 0)
                {
                    MemNullText.gameObject.SetActive(false);
                }
                else
                {
                    MemNullText.text = COtherGameTextXml.GetInstance.GetGameTextData(1229);
                }
            }
            else if (MemTabState == eFriendboxTapstate.Asklist) //받은요청
            {
                if (CMessengerManager.GetInstance.MemFriendRequsetInfoList.Count > 0)
                {
                    MemNullText.gameObject.SetActive(false);
                }
                else
                {
                    MemNullText.text = COtherGameTextXml.GetInstance.GetGameTextData(1072);
                }
            }
            else
            {
                MemNullText.gameObject.SetActive(false);
            }


        }

        /// <summary>
        /// Only the two list tabs have a counter; on any other tab the label keeps its last text.
        /// </summary>
        public void FriendCountUpdate()
        {

            if (MemTabState == eFriendboxTapstate.Mylist) //친구 목록
            {
                MemFriendCount.text = CMessengerManager.GetInstance.MemFriendList.Count.ToString() + " / 30";
            }
            else if (MemTabState == eFriendboxTapstate.Asklist) //받은요청
            {
                MemFriendCount.text = CMessengerManager.GetInstance.MemFriendRequsetInfoList.Count.ToString() + " / 20";

            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Counts entries with MemIsNew == 1 in each list. For example, 3 new friends and 0 new
        /// requests show "3" on tab 0 and hide the tab 2 badge.
        /// </summary>
        public void FriendBoxNewUpdate()
        {
            int newcount_0 = 0;
            int newcount_1 = 0;

            foreach (CMyFriendData v in CMessengerManager.GetInstance.MemFriendList)
            {
                if (v.MemIsNew == 1) //새로운
                {
                  
                    newcount_0++;
                }
            }

            if (newcount_0 > 0)
            {
                MemMyFriendTabNewCnt.text = newcount_0.ToString();
                MemMyFriendTabNew.gameObject.SetActive(true);
            }
            else
            {
                MemMyFriendTabNew.gameObject.SetActive(false);
            }


            foreach (CRequestFriendData v in CMessengerManager.GetInstance.MemFriendRequsetInfoList)
            {
                if (v.MemIsNew == 1) //새로운
                {
                  
                    newcount_1++;
                }
            }

            if (newcount_1 > 0)
            {
                MemAskFriendTabNewCnt.text = newcount_1.ToString();
                MemAskFriendTabNew.gameObject.SetActive(true);
            }
            else
            {
                MemAskFriendTabNew.gameObject.SetActive(false);
            }
        }



        /// <summary>
        /// Adapts Close to the two-argument callback signature that OpenPanel expects.
        /// </summary>
        public void CloseDelegate(GameObject ptr_, System.Object obj_)
        {
            Close();
        }


        public override void Update()
        {

        }

        /// <summary>
        /// Sends SendViewCheck(1) only if the own-friends tab was visited and at least one friend
        /// is still new. Sends SendViewCheck(2) under the same rule for requests. Tabs not visited
        /// send nothing.
        /// </summary>
        private void CloseSetData()
        {
            int newcount_0 = 0;
            int newcount_1 = 0;

            if (tabcheck[0] == true)
            {
                foreach (CMyFriendData v in CMessengerManager.GetInstance.MemFriendList)
                {
                    if (v.MemIsNew == 1) //새로운
                    {
                 
                        newcount_0++;
                    }
                }

                //하나라도 확인하지않았던게 있다면
                if (newcount_0 > 0)
                {
                    FrmClient.GetInstance.SendViewCheck(1);
                }
            }


            if (tabcheck[2] == true)
            {
                foreach (CRequestFriendData v in CMessengerManager.GetInstance.MemFriendRequsetInfoList)
                {
                    if (v.MemIsNew == 1) //새로운
                    {
                      
                        newcount_1++;
                    }
                }

                //하나라도 확인하지않았던게 있다면
                if (newcount_1 > 0)
                {
                    FrmClient.GetInstance.SendViewCheck(2);
                }
            }

            // ContainsKey guards the lookup and the null check guards the cast, so a missing or
            // different window is skipped.
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainBottomRightWin"))
            {
                CUI_Controller_Right temp = CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"] as CUI_Controller_Right;
                if (temp != null)
                {
                    temp.SetFriendNewActive();
                }
            }


        }


        /// <summary>
        /// CloseSetData reads the tabcheck flags, so it must run before they are cleared below.
        /// </summary>
        public override void Close()
        {

           

            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            
            // Unlike CloseSetData, this lookup is not guarded and throws if "MainStatusWin" is
            // absent.
            CGUIMainStatus GetStatus = CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus;

            GetStatus.ClosePanel();

            CRankBattleManager.GetInstance.MemUserListFlag = false;


            CloseSetData();

            tabcheck[0] = false;
            tabcheck[1] = false;
            tabcheck[2] = false;

          





            base.Close();



        }

        /// <summary>
        /// No cleanup of its own; the base class handles destruction.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
        }


    }
}
