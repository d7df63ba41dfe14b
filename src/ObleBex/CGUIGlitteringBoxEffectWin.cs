/// <summary>
/// 반짝뽑기.
/// </summary>
using System.Collections;
using UnityEngine;

namespace ObleBex
{
    public class CGUIGlitteringBoxEffectWin : INGUIWin
    {
        #region ::MemberVariable
        /// <summary>
        /// Holds one CItemSlot per child named Item, in child order; once AniBoxFinished runs, a
        /// slot's index here is also its index into MemGlitteringBoxEffectDataList.
        /// </summary>
        private ArrayList MemRwdItem; 
        private TweenAlpha MemBoxTweenAlpha;
        private TweenAlpha MemFlashTweenAlpha;
        private GameObject MemOKBtn;
        private UILabel MemOkBtnText;
        /// <summary>
        /// Counts slots whose rotation tween has finished; reset to 0 in Open and Close.
        /// </summary>
        private int MemCheckItemCount;
        /// <summary>
        /// Scene effect object cached on the first Open; shown while the box fades and hidden once
        /// the rewards are laid out.
        /// </summary>
        private GameObject MemBoxEffect;
        #endregion

        #region ::Win Function
        public override void Init()
        {
            MemRwdItem = new ArrayList();
            
            for (int i = 0; i < MemWin.transform.childCount; i++)
            {
                Transform child = MemWin.transform.GetChild(i);

                switch(child.name)
                {
                    case "Item":
                        // Each slot gets AniTotalItemFinished as its finish callback, and the slot
                        // itself is stored as the click parameter so AniStartDelegate can play
                        // that one slot.
                        MemRwdItem.Add(new CItemSlot(child, new EventDelegate.Callback(AniTotalItemFinished)));
                        UIEventListener.Get(child.gameObject).onClick = AniStartDelegate;
                        UIEventListener.Get(child.gameObject).parameter = MemRwdItem[MemRwdItem.Count - 1];
                        break;
                    case "Box":
                        MemBoxTweenAlpha = child.GetComponent<TweenAlpha>();
                        break;
                    case "Flash":
                        MemFlashTweenAlpha = child.GetComponent<TweenAlpha>();
                        break;
                    case "OKBtn":
                        MemOKBtn = child.gameObject;
                        MemOkBtnText = child.FindChild("Text").GetComponent<UILabel>();
                        UIEventListener.Get(child.gameObject).onClick = OkDelegate;
                        break;
                }
            }
           
        }

        public override bool BeforeLoading()
        {
            return true;
        }
        //초기화
        public override void Open()
        {
            base.Open();
            
            if (null != MemBoxTweenAlpha)
            {
                // When the box fade finishes, AniBoxFinished lays out and shows the reward slots
                // and the OK button.
                MemBoxTweenAlpha.PlayForward();
                MemBoxTweenAlpha.SetOnFinished(AniBoxFinished);
            }

            if(null != MemFlashTweenAlpha)
            {
                MemFlashTweenAlpha.PlayForward();
            }

            // The effect is searched for by full scene path only while not yet cached; if the path
            // or child is missing it stays null and is skipped.
            if(null == MemBoxEffect)
            {
                GameObject effectLayer = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect");

                if(null != effectLayer)
                {
                    Transform findEffect = effectLayer.transform.FindChild("hfx-ui-treasure-chest01");

                    if(null != findEffect)
                    {
                        MemBoxEffect = findEffect.gameObject;
                    }
                }
            }

            if(null != MemBoxEffect)
            {
                MemBoxEffect.SetActive(true);
            }

            // The OK button starts hidden with text 275; AniBoxFinished shows it, and its label
            // text later decides what a click does in OkDelegate.
            MemOkBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(275);
            MemCheckItemCount = 0;
            MemOKBtn.SetActive(false);
        }

        //프로세스
        public override void Update()
        {
            
        }

        //닫다
        public override void Close()
        {
            // Resetting the tweens and clearing every slot (hidden, MemIsClick false, index 0)
            // lets the next Open replay the box and the reveal from the start.
            MemCheckItemCount = 0;
            base.Close();

            if (null != MemBoxTweenAlpha)
            {
                MemBoxTweenAlpha.ResetToBeginning();
                MemBoxTweenAlpha.RemoveOnFinished(new EventDelegate(AniBoxFinished));
            }

            if (null != MemFlashTweenAlpha)
            {
                MemFlashTweenAlpha.ResetToBeginning();
            }

            for (int i = 0; i < MemRwdItem.Count; i++)
            {
                CItemSlot slot = MemRwdItem[i] as CItemSlot;
                if (slot == null)
                {
                    continue;
                }

                slot.Clear();
            }
        }

        //지우다
        public override void Destroy()
        {
            base.Destroy();

            if (MemRwdItem != null)
            {
                for (int i = 0; i < MemRwdItem.Count; i++)
                {
                    MemRwdItem[i] = null;
                }

                MemRwdItem.Clear();
                MemRwdItem = null;
            }

            if (MemBoxTweenAlpha != null)
                MemBoxTweenAlpha = null;

            if (MemFlashTweenAlpha != null)
                MemFlashTweenAlpha = null;

            if (MemOKBtn != null)
                MemOKBtn = null;

            if (MemOkBtnText != null)
                MemOkBtnText = null;

            if (MemBoxEffect != null)
            {
                MemBoxEffect = null;
            }

            MemCheckItemCount = 0;
        }
        #endregion

        /// <summary>
        /// Closes the purchase window by name, not this effect window.
        /// </summary>
        private void CloseDelegate(GameObject obj_, object data_)
        {
            CNGUIMngr.GetInstance.CloseGUI("GlitteringBoxWin");
        }

        private void AniStartDelegate(GameObject obj_,object data_)
        {
            CItemSlot target = data_ as CItemSlot;
            if(target == null)
            {
                return;
            }

            // Plays this one slot with no delay; Play ignores it if the slot is hidden or has
            // already played.
            target.Play(0);
        }

        public void AniTotalItemFinished()
        {
            // Each slot calls this once its rotation finishes; when the count reaches the number
            // of rewards, e.g. the 7th of 7, the OK label switches to text 1713.
            if(CPlayerManager.GetInstance.MemGlitteringBoxEffectDataList.Count == ++MemCheckItemCount)
            {
                MemOkBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(1713);   //확인
            }
        }

        private void OkDelegate(GameObject obj_, object data_)
        {
            // The label text doubles as state: text 1713 means every reward has been revealed,
            // otherwise the click reveals the rest.
            if (MemOkBtnText.text == COtherGameTextXml.GetInstance.GetGameTextData(1713))
            {
                // If the inventory count equals Global.GetInstance.Inventory, a notice popup
                // opens; the window closes in either case.
                if(Global.GetInstance.Inventory == CInventoryManager.GetInstance.MemInven.MemInven.Count)
                {
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                    COtherGameTextXml.GetInstance.GetGameTextData(1733),    //알림
                    COtherGameTextXml.GetInstance.GetGameTextData(255),     //창이 가득 찼습니다.
                    COtherGameTextXml.GetInstance.GetGameTextData(1713),    //확인
                    null, ePopUpWhere.NONE, null);
                }
                //닫기
                CNGUIMngr.GetInstance.CloseGUI("GlitteringBoxEffectWin");
            }
            else
            {
                //재시작
                int count = 0;
                // count advances for every non-null slot, even hidden or already played ones that
                // Play skips, so the delay follows list position: the slot at index 3 starts after
                // 0.45 seconds.
                for (int i = 0; i < MemRwdItem.Count; i++)
                {
                    CItemSlot slot = MemRwdItem[i] as CItemSlot;
                    if(slot == null)
                    {
                        continue;
                    }
                    slot.Play(0.15f * count++);
                }
            }
        }

        public void AniBoxFinished()
        {
            // Columne is the number of rows: CompColumn gives the smallest row count that keeps at
            // most 5 items per row, e.g. 7 rewards give 2 rows.
            int Columne = CompColumn(CPlayerManager.GetInstance.MemGlitteringBoxEffectDataList.Count, 2);
            //줄 계산해서 가운데로 모으기 (z자 형태)
            int[] countColumn = new int[Columne];
            int less = CPlayerManager.GetInstance.MemGlitteringBoxEffectDataList.Count % Columne;
            for (int i = 0; i < countColumn.Length; i++)
            {
                // Rewards are spread evenly, with the remainder going one each to the first rows;
                // 7 rewards over 2 rows give rows of 4 and 3.
                countColumn[i] = CPlayerManager.GetInstance.MemGlitteringBoxEffectDataList.Count / Columne;
                countColumn[i] += (less > 0 ? 1 : 0);
                less--; 
            }

            // Items sit 120 units apart and each row is centered on x = 0, so a row of 4 starts at
            // -180 (-180, -60, 60, 180); rows are centered on y = 0, so 2 rows sit at y = 60 and
            // -60.
            int ColumnCheck = (countColumn[0] - 1) * -60;
            int RowX = (Columne - 1) * 60;
            int TempColCount = 0;
            int TempRowCount = 0;

            for (int i = 0; i < MemRwdItem.Count; i++)
            {
                CItemSlot slot = MemRwdItem[i] as CItemSlot;
                if(slot == null)
                {
                    continue;
                }
                //보상갯수가 모자랄때 끄기.
                if (CPlayerManager.GetInstance.MemGlitteringBoxEffectDataList.Count <= i)
                {
                    slot.SetActive(false);
                    continue;
                }

                slot.InitData(i);
                slot.SetPosition(new Vector3(ColumnCheck + (TempColCount * 120), RowX - (TempRowCount * 120), 0));
                slot.SetActive(true);
                // When the current row is full, the x start is recentered for the next row's
                // length (a row of 3 starts at -120); the bounds check stops reading past the last
                // row.
                if (countColumn[TempRowCount] == ++TempColCount)
                {
                    if (++TempRowCount < countColumn.Length)
                        ColumnCheck = (countColumn[TempRowCount] - 1) * -60;
                    TempColCount = 0;
                }
                
            }
            MemOKBtn.SetActive(true);

            if(null != MemBoxEffect)
            {
                MemBoxEffect.SetActive(false);
            }
        }

        /// <summary>
        /// Returns 1 for 5 or fewer; otherwise tries x rows from 2 upward until value / x is under
        /// 5, or exactly 5 with no remainder: 10 gives 2, 11 gives 3 (11 / 2 is 5 remainder 1), 12
        /// gives 3.
        /// </summary>
        private int CompColumn(int value, int x)
        {
            if (value <= 5)
                return 1;

            int result = value / x;
            result = (result < 5 || (result == 5 && value % x == 0)) == true ? x : CompColumn(value, x + 1);
            return result;
        }

        /// <summary>
        /// Wraps one reward item object: Play runs its scale and rotation tweens, the scale finish
        /// flips the image to the front texture and shows the count, and the rotation finish
        /// updates the reward data and reports to the window.
        /// </summary>
        private class CItemSlot
        {
            private int MemIndex;
            private GameObject MemRoot; 
            private UITexture MemImg;
            private UILabel MemCount;
            /// <summary>
            /// Set by Play so a slot animates once per opening; Clear resets it.
            /// </summary>
            public bool MemIsClick;
            private EventDelegate.Callback MemEventDelegate;

            public CItemSlot(Transform root_, EventDelegate.Callback del)
            {
                MemRoot = root_.gameObject;
                for (int i = 0; i < root_.transform.childCount; i++)
                {
                    Transform child = root_.transform.GetChild(i);
                    switch(child.name)
                    {
                        case "Img":
                            MemImg = child.GetComponent<UITexture>();
                            break;
                        case "Count":
                            MemCount = child.GetComponent<UILabel>();
                            break;
                    }
                }
                
                MemEventDelegate = del;
                
            }

            public void SetActive(bool isActive_)
            {
                MemRoot.SetActive(isActive_);
            }

            public void Play(float delayTime_)
            {
                //껏는데 플레이하면 안됨.
                if (!MemRoot.activeInHierarchy)
                {
                    return;
                }

                //이미 미리 했다해서 플레이하면 안됨.
                if (MemIsClick)
                {
                    return;
                }

                //전체돌리기.
                TweenRotation rotation = MemRoot.GetComponent<TweenRotation>();
                if(null != rotation)
                {
                    rotation.delay = delayTime_;
                    rotation.PlayForward();
                    rotation.SetOnFinished(AniItemFinished);
                }

                TweenScale scale = MemRoot.GetComponent<TweenScale>();
                if (null != scale)
                {
                    scale.delay = delayTime_;
                    scale.PlayForward();
                    scale.SetOnFinished(AniItemFrontFinished);
                }

                MemIsClick = true;
            }

            public void AniItemFrontFinished()
            {
                // MemIndex comes from InitData, so this relies on AniBoxFinished having run for
                // this slot.
                MemImg.sellectTextureNum = CPlayerManager.GetInstance.MemGlitteringBoxEffectDataList[MemIndex].GetTextureImgNum();
                MemCount.gameObject.SetActive(true);
            }

            public void AniItemFinished()
            {
                // The window callback runs after the entry is updated, so the finished count
                // includes this slot.
                CPlayerManager.GetInstance.MemGlitteringBoxEffectDataList[MemIndex].UpdateData();
                MemEventDelegate();
            }

            public void InitData(int index)
            {
                MemIndex = index;
                MemCount.text = CPlayerManager.GetInstance.MemGlitteringBoxEffectDataList[index].MemCount.ToString();
                // Starts on the back texture with the count label hidden until the scale tween
                // finishes.
                MemImg.sellectTextureNum = CPlayerManager.GetInstance.MemGlitteringBoxEffectDataList[index].GetTextureBackNum();
                MemCount.gameObject.SetActive(false);
            }

            public void SetPosition(Vector3 pos_)
            {
                MemRoot.transform.localPosition = pos_;
            }

            public void Clear()
            {
                MemRoot.SetActive(false);

                TweenRotation rotation = MemRoot.GetComponent<TweenRotation>();
                if (null != rotation)
                {
                    rotation.ResetToBeginning();
                    rotation.RemoveOnFinished(new EventDelegate(AniItemFinished));
                    
                }

                TweenScale scale = MemRoot.GetComponent<TweenScale>();
                if (null != scale)
                {
                    scale.ResetToBeginning();
                    scale.RemoveOnFinished(new EventDelegate(AniItemFrontFinished));
                }

                MemIsClick = false;
                MemIndex = 0;
            }
        }
    }
}
