/*
 * Holds two main-screen helpers. CGUIMainRight shows or hides the right-hand panel by zone type,
 * slides its minimap section with a tween that the arrow button toggles, and passes Update on to
 * the minimap. CGUIMainSatisfy counts down the satiation and battle key refills from the player's
 * timers and writes the remaining time into labels. It sets each current value from its maximum
 * and the timer span.
 */
using UnityEngine;
using System;

namespace ObleBex
{
    public class CGUIMainRight : INGUIWin
    {
        public TweenPosition MemAni;
        UIImagesIcon MemViewBtn;

        UITexture MemMiniMapTex;
        Texture2D MemMiniMapImg;

        /// <summary>
        /// This field is static, so the slide state is shared by all instances and survives a
        /// rebuild of the window; Open replays it.
        /// </summary>
        public static bool MemViewWindow = false;
        public CGUIMiniMap MemMiniMap = new CGUIMiniMap();
        public override bool BeforeLoading()
        {
            return true;
        }
        public override void Init()
        {
            MemMiniMap.Init();

            Transform tra = MemWin.transform.GetChild(0);
            MemAni = tra.GetComponent<TweenPosition>();
            MemMiniMapTex = MemWin.transform.FindChild("MainRightTop/MinimapArrow/Background/Texture").GetComponent<UITexture>();

            MemMiniMapTex.mainTexture = MemMiniMapImg;
            // The depth rises by one but wraps back to 16 past 20. For example, 20 becomes 21 and
            // then 16, while 15 becomes 16.
            MemMiniMapTex.depth++;
            if (MemMiniMapTex.depth > 20)
            {
                MemMiniMapTex.depth = 16;
            }
            MemViewBtn = MemWin.transform.FindChild("MainRightTop/MinimapArrow").GetComponent<UIImagesIcon>();
            UIEventListener.Get(MemViewBtn.gameObject).onClick = ViewMapDgt;

            base.Init();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Open()
        {
            base.Open();

            // Zone types 3 and 4 hide the panel and any other type shows it; the slide is replayed
            // in both cases.
            if (CMapDataManager.GetInstance.MemZone.Type == 3
                || CMapDataManager.GetInstance.MemZone.Type == 4)
            {
                CloseWindow();
            }
            else
            {
                OpenWindow();
            }

            if (MemViewWindow)
            {
                MemAni.PlayForward();
            }
            else
            {
                MemAni.PlayReverse();
            }
        }

        public override void Close()
        {
            base.Close();
        }

        public override void Update()
        {
            if (MemMiniMap != null)
                MemMiniMap.Update();

        }

        void ViewMapDgt(GameObject obj_, object data_)
        {
            if (!MemViewWindow)
            {
                MoveToDown();
            }
            else
            {
                MoveToUp();
            }
        }
        /// <summary>
        /// Only stores the flag, and the tween follows it at the next Open.
        /// </summary>
        public void SetViewWindow(bool data_)
        {
            MemViewWindow = data_;
        }
        public void MoveToDown()
        {
            MemAni.PlayForward();
            MemViewWindow = true;
        }

        public void MoveToUp()
        {
            MemAni.PlayReverse();
            MemViewWindow = false;
        }
        
        public void CloseWindow()
        {
            // Moves the panel to x 255, keeping y and z, before deactivating it. OpenWindow only
            // reactivates it and does not restore x.
            MemWin.transform.localPosition = new Vector3(255, MemWin.transform.localPosition.y, MemWin.transform.localPosition.z);
            MemWin.SetActive(false);
        }

        public void OpenWindow()
        {
            MemWin.SetActive(true);
        }
    }

    public class CGUIMainSatisfy
    {
        UILabel MemTime;
        UILabel MemCount;

        UILabel MemBattleTime;
        UILabel MemBattleCount;

        int MemTimetype;
        long MemOverTime;
        long MemBattleOverTime;

        /// <summary>
        /// Scans direct children. A point label goes to the satiation count when the root is named
        /// Action and to the battle count otherwise, so one root fills only one of the two counts.
        /// </summary>
        public void Init(Transform root_)
        {
            for (int i = 0; i < root_.childCount; ++i)
            {
                Transform tra = root_.GetChild(i);
                switch (tra.name)
                {
                    case "Action_Time":
                        MemTime = tra.transform.FindChild("Action_Time_Text").GetComponent<UILabel>();
                        MemTimetype = 2;
                        break;
                    case "point":
                        if ("Action" == root_.name)
                            MemCount = tra.GetComponent<UILabel>();
                        else
                            MemBattleCount = tra.GetComponent<UILabel>();
                        break;
                    case "Battle_Time":
                        MemBattleTime = tra.transform.FindChild("Action_Time_Text").GetComponent<UILabel>();
                        MemTimetype = 1;
                        break;
                }
            }

            MemTimetype = 0;
        }

        void SettingSatiation()
        {
            ushort tCurSetisfy = CPlayerManager.GetInstance.MyPlayerData.GetSatiation();
            ushort tMaxSetisfy = CPlayerManager.GetInstance.MyPlayerData.GetMaxSatiation();

            // There is nothing to refill while the value is at its maximum or the flag is raised.
            if (tMaxSetisfy <= tCurSetisfy)
            {
                return;
            }

            if (CPlayerManager.GetInstance.MyPlayerData.MemSatiationFlag == true)
            {
                return;
            }
            
            TimeSpan span = CPlayerManager.GetInstance.MyPlayerData.GetSatisfyTime();

            // Only the seconds component (0 to 59) is compared, so the label and value change at
            // most once per displayed second. MemOverTime is stored only while MainStatusWin is
            // registered.
            if( MemOverTime == span.Seconds)
            {
                return;
            }
            int num = (int)span.TotalMinutes;

            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainStatusWin"))
            {
                string a = string.Empty;
           
                string c = string.Empty;

                if (0 < span.TotalSeconds)
                {
                    // The label shows minutes modulo 10 and then seconds, so 13 min 5 s gives "03
                    // : 05". A span of zero or less shows "10 : 00".
                    a = string.Format("{0:D2}", num % 10);
                    c = string.Format("{0:D2}", span.Seconds);
                }
                else
                {
                    a = string.Format("{0:D2}", 10);
                    c = string.Format("{0:D2}", 0);
                }

                MemTime.text = a + " : " + c;

                MemOverTime = span.Seconds;
            }

            // Each started 600-second block takes one off the maximum. With max 5 and a 754-second
            // span, ceil(1.26) = 2 gives 3, and a zero span gives the full 5.
            int tSetisfy = tMaxSetisfy - (int)Math.Ceiling(span.TotalSeconds / 600);

            CPlayerManager.GetInstance.MyPlayerData.SetSatiation((ushort)tSetisfy);
        }


        void SettingBattlekey()
        {
            ushort tCurBattleKey = CPlayerManager.GetInstance.MyPlayerData.GetBattleKey();
            ushort tMaxBattleKey = CPlayerManager.GetInstance.MyPlayerData.GetMaxBattleKey();

            if (tMaxBattleKey <= tCurBattleKey)
            {
                return;
            }

            if (CPlayerManager.GetInstance.MyPlayerData.MemBattleFlag == true)
            {
                return;
            }

            TimeSpan span = CPlayerManager.GetInstance.MyPlayerData.GetBattleKeyTime();

            // Works the same way as the satiation timer but with its own stored seconds, so the
            // two labels update independently.
            if( MemBattleOverTime == span.Seconds)
            {
                return;
            }
            int num = (int)span.TotalMinutes;

            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainStatusWin"))
            {
                string a = string.Empty;

                string c = string.Empty;

                if (0 < span.TotalSeconds)
                {
                    a = string.Format("{0:D2}", num % 10);
                    c = string.Format("{0:D2}", span.Seconds);
                }
                else
                {
                    a = string.Format("{0:D2}", 10);
                    c = string.Format("{0:D2}", 0);
                }

                MemBattleTime.text = a + " : " + c;

                MemBattleOverTime = span.Seconds;
            }

            // Applies the same 600-second rule to the battle key maximum.
            int tSetisfy = tMaxBattleKey - (int)Math.Ceiling(span.TotalSeconds / 600);

            CPlayerManager.GetInstance.MyPlayerData.SetBattleKey((ushort)tSetisfy);
        }

        public void Update()
        {
            // Both timers run before the labels are written, so the "current / max" counts show
            // the values just set.
            SettingSatiation();

            SettingBattlekey();

            MemCount.text = CPlayerManager.GetInstance.MyPlayerData.GetSatiation().ToString() + " / "
                + CPlayerManager.GetInstance.MyPlayerData.GetMaxSatiation();

            MemBattleCount.text = CPlayerManager.GetInstance.MyPlayerData.GetBattleKey().ToString() + " / "
                + CPlayerManager.GetInstance.MyPlayerData.GetMaxBattleKey();
        }
    }
}
