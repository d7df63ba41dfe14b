/*
 * Drives an NGUI tutorial overlay. Init looks up the overlay's pieces once: the finger pointer,
 * the sub text, the masks and the main text panel. SetNextData applies one CTutorialData step by
 * showing the pieces that step needs, moving a target object and swapping the UI cameras' culling
 * and event masks. ReleseNextData undoes the step when the target is tapped, the last main text
 * line is clicked or a caller releases it. SetTargetData saves the original masks, the target
 * position and the clone flag, and ReleseNextData restores from them, so each Finger or BattleAuto
 * step must be released before the next one is applied.
 */
using System;
using UnityEngine;

namespace ObleBex
{
    public class CGUITutorial : INGUIWin
    {
        /// <summary>
        /// Handles for the main text panel: Object is the panel root, BackGround takes the clicks
        /// that advance the text, and Text is the label that shows the current line.
        /// </summary>
        private struct MainText
        {
            public GameObject Object;
            public GameObject BackGround;
            public GameObject BackGra;
            public UILabel Text;
        }
        /// <summary>
        /// Handles for the pointing part of the overlay, plus per-step state. Target, TargetParent,
        /// TargetVec and TargetOrignalVec describe the object currently pointed at and where it
        /// must be put back; TargetRelese clears them.
        /// </summary>
        private struct Tutorial
        {
            public GameObject Object;
            public GameObject Finger;
            public GameObject Target;
            public int Targetlayer;
            public GameObject TargetParent;
            public Vector3 TargetOrignalVec;
            public Vector3 TargetVec;
            public UILabel Text;
            public GameObject SubBackGra;
            public GameObject FingerBack;

            public GameObject BattleBackGround1;
            public GameObject BattleBackGround2;
            public GameObject BattleBackGround3;
        }
        private MainText MemMainText;
        private Tutorial MemTutorial;

        // 주인장 텍스트
        private string[] MemMainTextData;
        /// <summary>
        /// Index of the main text line being shown; DelegateMainText moves it from 0 up to
        /// MemMainTextData.Length - 1.
        /// </summary>
        private int MemMainTextPoint;

        // 기존의 카메라 전체 레이어
        private int MemCullingMask;
        // 기존의 이벤트 마스크
        private int MemWinCullingMask;
        /// <summary>
        /// Event receiver masks saved from camera 1 (this one) and camera 0 (the next one) by
        /// SetTargetData and written back by ReleseNextData.
        /// </summary>
        private LayerMask MemWinEventMask;
        private LayerMask MemEventMask;

        // 초기화의 정리를 던질 용도
        public delegate void Clear();
        /// <summary>
        /// Callback set through DelegateClear; it is called directly at the end of the Text, Finger
        /// and BattleAuto releases, so it must be set before those steps end.
        /// </summary>
        private Clear MemClear;

        /// <summary>
        /// Copied from each step's data. When true, SetTargetData also replaces camera 0's masks,
        /// and the release restores them from MemCullingMask and MemEventMask.
        /// </summary>
        private bool MemLayerChange;

        // 튜토리얼 넘버
        private int MemDataNumber;
        /// <summary>
        /// Set when a main text step changes camera 1's culling mask, so that the Text release
        /// knows to reset it and then clear this flag.
        /// </summary>
        private bool MemCameraDataChange;

        // 타입 저장용
        private eTutorialDataType MemDataType;

        // 타겟의 클론을 만들것인가 체크
        private bool MemCloneTarget;

        public CGUITutorial()
        {
        }
        public override bool BeforeLoading()
        {
            return true;
        }
        /// <summary>
        /// Finds every piece by fixed child path under the window, so the prefab must contain those
        /// children; a missing child makes the chained .gameObject or GetComponent call throw.
        /// Wires two click handlers: BattleBackGround3 posts a notice and the main text background
        /// advances the text.
        /// </summary>
        public override void Init()
        {
            base.Init();

            MemMainText = new MainText();
            MemTutorial = new Tutorial();

            MemTutorial.Finger = MemWin.transform.FindChild("FingerGroup").gameObject;
            MemTutorial.Object = MemWin.transform.FindChild("Tutorial").gameObject;
            MemTutorial.FingerBack = MemTutorial.Object.transform.FindChild("FingerBack").gameObject;
            MemTutorial.SubBackGra = MemTutorial.Object.transform.FindChild("BackGra").gameObject;
            MemTutorial.BattleBackGround1 = MemTutorial.Object.transform.FindChild("BattleBackGround1").gameObject;
            MemTutorial.BattleBackGround2 = MemTutorial.Object.transform.FindChild("BattleBackGround2").gameObject;
            MemTutorial.BattleBackGround3 = MemTutorial.Object.transform.FindChild("BattleBackGround3").gameObject;
            UIEventListener.Get(MemTutorial.BattleBackGround3.gameObject).onClick = NotAuto;

            MemTutorial.Text = MemTutorial.Object.transform.FindChild("Sub_Text").GetComponent<UILabel>();
            MemMainText.Object = MemWin.transform.FindChild("MainText").gameObject;
            MemMainText.BackGround = MemMainText.Object.transform.FindChild("BackGround").gameObject;
            UIEventListener.Get(MemMainText.BackGround).onClick = DelegateMainText;

            MemMainText.Text = MemMainText.Object.transform.FindChild("Info_Text").GetComponent<UILabel>();
            MemMainText.Object.transform.FindChild("Tab/Name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1856);
        }
        /// <summary>
        /// False until Init has found the panel, and otherwise reflects whether the panel is active
        /// in the hierarchy.
        /// </summary>
        public bool IsText()
        {
            if (MemMainText.Object != null)
            {
                return MemMainText.Object.activeInHierarchy;
            }
            return false;
        }
        /// <summary>
        /// Click handler for BattleBackGround3; it only posts a chat notice built from game text
        /// 1013.
        /// </summary>
        private void NotAuto(GameObject obj_, object para_)
        {
            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1013));
        }
        /// <summary>
        /// Drops the main text lines before the base close, so a later background click finds
        /// MemMainTextData null and DelegateMainText returns early.
        /// </summary>
        public override void Close()
        {
            Relese();
            base.Close();
        }
        /// <summary>
        /// Every piece except FingerBack starts hidden after opening; each SetNextData call then
        /// shows what its step needs.
        /// </summary>
        public override void Open()
        {
            base.Open();
            ActiveAll(false);
        }

        public override void Update()
        {

        }
        /// <summary>
        /// Re-parents the window under the given camera's Anchor-Center child and zeroes its local
        /// position so it sits on that anchor.
        /// </summary>
        public void ChangeCamera(Camera camera_)
        {
            MemWin.transform.parent = camera_.transform.FindChild("Anchor-Center");
            MemWin.transform.localPosition = Vector3.zero;
        }
        /// <summary>
        /// When on, sizes BattleBackGround3's collider and sprite to the battle auto button's
        /// collider and moves it under camera 0's Anchor-TopRight at the button's local position,
        /// so it covers that button. When off, returns it to the tutorial root. Returns false,
        /// changing nothing, only when the auto button is not found.
        /// </summary>
        public bool SetAutoBack(bool state_)
        {
            if (state_)
            {
                GameObject BattleAutoButton = (CNGUIMngr.GetInstance.MemGUIList["BattleBottomRightWin"] as CUIBattle).GetAutoBtn();
                if (BattleAutoButton == null)
                {
                    return false;
                }

                MemTutorial.BattleBackGround3.GetComponent<BoxCollider>().size = BattleAutoButton.GetComponent<BoxCollider>().size;
                // Sprite size is the collider size truncated to int; a 120.7 by 80.2 collider
                // gives a 120 by 80 sprite.
                MemTutorial.BattleBackGround3.GetComponent<UISprite>().width = (int)BattleAutoButton.GetComponent<BoxCollider>().size.x;
                MemTutorial.BattleBackGround3.GetComponent<UISprite>().height = (int)BattleAutoButton.GetComponent<BoxCollider>().size.y;

                Camera camera = CNGUIMngr.GetInstance.GetUICamera(0);
                MemTutorial.BattleBackGround3.transform.parent = camera.transform.FindChild("Anchor-TopRight");
                MemTutorial.BattleBackGround3.transform.localPosition = BattleAutoButton.transform.localPosition;
            }
            else
            {
                MemTutorial.BattleBackGround3.transform.parent = MemTutorial.Object.transform;
            }

            ActiveBattleBack3(state_);
            return true;
        }
        /// <summary>
        /// Applies one step: records its number, layer flag and type, recentres SubBackGra, then
        /// shows and places the pieces its type needs. The sub text flag is applied after the
        /// switch and has the last word on sub text visibility.
        /// </summary>
        public bool SetNextData(CTutorialData data_)
        {
            if (data_ == null)
            {
                return false;
            }

            MemDataNumber = data_.DataNumger;
            MemLayerChange = data_.MemLayerChange;
            MemDataType = data_.MemDataType;
            // Reset here because the Finger case moves SubBackGra away from zero, and the other
            // types expect it at zero.
            MemTutorial.SubBackGra.transform.localPosition = Vector3.zero;
            switch (data_.MemDataType)
            {
                case eTutorialDataType.None:
                    ActiveFingerBack(false);
                    break;
                case eTutorialDataType.Text:
                    {
                        if (data_.MemActiveMainText)
                        {
                            SetMainTextData(0, data_.MemMainText);
                            SetFingerData(null, data_.MemFingerVec, data_.MemFingerRote);
                            ActiveSubBackGra(true);
                            // Camera 1 gets a fixed culling mask for the text step;
                            // MemCameraDataChange tells the Text release to set the other fixed
                            // mask back.
                            Camera camera = CNGUIMngr.GetInstance.GetUICamera(1);
                            camera.cullingMask = 6401;
                            MemCameraDataChange = true;
                        }
                        else
                        {
                            MemTutorial.Text.text = data_.MemSubText;
                            ActiveSubText(true);
                        }
                    }
                    break;
                case eTutorialDataType.Finger:
                    {
                        SetTargetData(data_);
                        SetFingerData(data_.MemTarget, data_.MemFingerVec, data_.MemFingerRote);
                        // Negates the window parent's offset; a parent at (200, -100) puts
                        // SubBackGra and FingerBack at (-200, 100).
                        float x = MemWin.transform.parent.transform.localPosition.x * -1;
                        float y = MemWin.transform.parent.transform.localPosition.y * -1;
                        MemTutorial.SubBackGra.transform.localPosition = new Vector3(x, y, 0);
                        MemTutorial.FingerBack.transform.localPosition = new Vector3(x, y, 0);
                        ActiveSubBackGra(true);
                        ActiveFingerBack(true);
                    }
                    break;
                case eTutorialDataType.BattleSpecial:
                    {
                        SetFingerData(null, data_.MemFingerVec, data_.MemFingerRote);
                        ActiveSubText(true);
                        SetBattleBack1(data_.MemBattleBack1Size, data_.MemBattleBack1Vec);
                        SetBattleBack2(data_.MemBattleBack2Size, data_.MemBattleBack2Vec);
                        ActiveSubBackGra(false);
                    }
                    break;
                // Same as BattleSpecial, except FingerBack is also hidden.
                case eTutorialDataType.BattleSkill:
                    {
                        SetFingerData(null, data_.MemFingerVec, data_.MemFingerRote);
                        ActiveSubText(true);
                        SetBattleBack1(data_.MemBattleBack1Size, data_.MemBattleBack1Vec);
                        SetBattleBack2(data_.MemBattleBack2Size, data_.MemBattleBack2Vec);
                        ActiveSubBackGra(false);
                        ActiveFingerBack(false);
                    }
                    break;
                // No finger here; only the battle masks and the sub text are shown.
                case eTutorialDataType.BattleMonster:
                    {
                        ActiveFinger(false);
                        ActiveSubText(true);
                        SetBattleBack1(data_.MemBattleBack1Size, data_.MemBattleBack1Vec);
                        SetBattleBack2(data_.MemBattleBack2Size, data_.MemBattleBack2Vec);
                        ActiveSubBackGra(false);
                    }
                    break;
                // Points at a target like the Finger case, keeps the battle masks, and hides
                // BattleBackGround3, the cover SetAutoBack lays over the auto button.
                case eTutorialDataType.BattleAuto:
                    {
                        SetTargetData(data_);
                        SetFingerData(data_.MemTarget, data_.MemFingerVec, data_.MemFingerRote);
                        ActiveSubText(true);
                        SetBattleBack1(data_.MemBattleBack1Size, data_.MemBattleBack1Vec);
                        SetBattleBack2(data_.MemBattleBack2Size, data_.MemBattleBack2Vec);
                        ActiveSubBackGra(false);
                        ActiveBattleBack3(false);
                    }
                    break;
            }
            // Runs after the switch, so in the Text case with main text off, a sub text shown
            // there is hidden again when MemActiveSubText is false.
            if (data_.MemActiveSubText)
            {
                ActiveSubText(true);
                MemTutorial.Text.text = data_.MemSubText;
            }
            else
            {
                ActiveSubText(false);
            }
            return false;
        }

        /// <summary>
        /// Undoes a step of the given type, which may differ from MemDataType because the click
        /// handlers pass fixed types. A None type only runs the step-number check.
        /// </summary>
        public void ReleseNextData(eTutorialDataType type_)
        {
            // Steps 1, 13 and 21 hide SubBackGra on release whatever their type; other steps leave
            // it as it is.
            switch (MemDataNumber)
            {
                case 1:
                    ActiveSubBackGra(false);
                    break;
                case 13:
                    ActiveSubBackGra(false);
                    break;
                case 21:
                    ActiveSubBackGra(false);
                    break;
            }

            switch (type_)
            {
                case eTutorialDataType.Text:
                    ActiveMainText(false);
                    ActiveFinger(false);
                    MemClear();

                    // Camera 1 is reset only when this text step changed it.
                    if (MemCameraDataChange)
                    {
                        Camera camera = CNGUIMngr.GetInstance.GetUICamera(1);
                        camera.cullingMask = 2305;
                        MemCameraDataChange = false;
                    }
                    break;
                case eTutorialDataType.Finger:
                    {
                        ActiveFinger(false);

                        // Clone release: moves the target back under its recorded parent and the
                        // window back under camera 1's Anchor-Center, then toggles the target off
                        // and on after the move.
                        if (MemCloneTarget)
                        {
                            MemTutorial.Target.transform.parent = MemTutorial.TargetParent.transform;

                            Camera tempcamera = CNGUIMngr.GetInstance.GetUICamera(1);
                            MemWin.transform.parent = tempcamera.transform.FindChild("Anchor-Center");
                            MemWin.transform.localPosition = Vector3.zero;

                            Reflash(MemTutorial.Target);

                            MemCloneTarget = false;
                        }

                        // Restores the recorded local position and removes the tap handler
                        // SetTargetData added, so reusing the object in a later step does not add
                        // a second handler.
                        if (MemTutorial.Target != null)
                        {
                            MemTutorial.Target.transform.localPosition = MemTutorial.TargetOrignalVec;
                            UIEventListener.Get(MemTutorial.Target).onClick -= DelegateFingerEvent;
                        }

                        // Camera 0 is restored only when SetTargetData saved its masks, which
                        // happens only when MemLayerChange was set.
                        if (MemLayerChange)
                        {
                            Camera camera = CNGUIMngr.GetInstance.GetUICamera(0);
                            camera.cullingMask = MemCullingMask;
                            camera.GetComponent<UICamera>().eventReceiverMask = MemEventMask;
                        }

                        {
                            Camera camera = CNGUIMngr.GetInstance.GetUICamera(1);
                            camera.cullingMask = MemWinCullingMask;
                            camera.GetComponent<UICamera>().eventReceiverMask = MemWinEventMask;
                        }

                        // Cleared after the steps above, which still read Target.
                        TargetRelese();
                        MemClear();
                    }
                    break;
                case eTutorialDataType.BattleSpecial:
                    {
                        ActiveFinger(false);
                        ActiveSubText(false);
                    }
                    break;
                // Same restore sequence as Finger, followed by hiding the finger, the sub text and
                // all three battle masks.
                case eTutorialDataType.BattleAuto:
                    {
                        ActiveFinger(false);

                        if (MemCloneTarget)
                        {
                            MemTutorial.Target.transform.parent = MemTutorial.TargetParent.transform;

                            Camera tempcamera = CNGUIMngr.GetInstance.GetUICamera(1);
                            MemWin.transform.parent = tempcamera.transform.FindChild("Anchor-Center");
                            MemWin.transform.localPosition = Vector3.zero;

                            Reflash(MemTutorial.Target);

                            MemCloneTarget = false;
                        }

                        if (MemTutorial.Target != null)
                        {
                            MemTutorial.Target.transform.localPosition = MemTutorial.TargetOrignalVec;
                            UIEventListener.Get(MemTutorial.Target).onClick -= DelegateFingerEvent;
                        }

                        if (MemLayerChange)
                        {
                            Camera camera = CNGUIMngr.GetInstance.GetUICamera(0);
                            camera.cullingMask = MemCullingMask;
                            camera.GetComponent<UICamera>().eventReceiverMask = MemEventMask;
                        }
						
                        {
                            Camera camera = CNGUIMngr.GetInstance.GetUICamera(1);
                            camera.cullingMask = MemWinCullingMask;
                            camera.GetComponent<UICamera>().eventReceiverMask = MemWinEventMask;
                        }

                        TargetRelese();
                        MemClear();
                        ActiveFinger(false);
                        ActiveSubText(false);
                        ActiveBattleBack1(false);
                        ActiveBattleBack2(false);
                        ActiveBattleBack3(false);
                    }
                    break;
                // Hides only the sub text and the first two masks; BattleBackGround3 is left as it
                // is.
                case eTutorialDataType.BattleMonster:
                    ActiveSubText(false);
                    ActiveBattleBack1(false);
                    ActiveBattleBack2(false);
                    break;
                case eTutorialDataType.BattleSkill:
                    ActiveFinger(false);
                    ActiveSubText(false);
                    break;
            }
        }

        /// <summary>
        /// Walks up to the first ancestor whose name contains Win and returns the name of that
        /// ancestor's parent. SetTargetData and SetFingerData look that name up as a child of
        /// camera 0. The target must have such an ancestor, or the walk reaches a null parent and
        /// throws.
        /// </summary>
        private string ParentVector(GameObject target_)
        {
            Transform parent = target_.transform.parent;
            while (!parent.name.Contains("Win"))
            {
                parent = parent.transform.parent;
            }
 
            parent = parent.transform.parent;

            return parent.name;
        }
        /// <summary>
        /// Sums local x and y from the target up through the first Win-named ancestor and that
        /// ancestor's parent; z is always 0. Example: target (10, 5), panel (20, 0), Win (0, 30)
        /// and its parent (-100, 0) give (-70, 35).
        /// </summary>
        public Vector3 ParentVec(GameObject target_)
        {
            float targetx = target_.transform.localPosition.x;
            float targety = target_.transform.localPosition.y;

            Transform parent = target_.transform.parent;
            while (!parent.name.Contains("Win"))
            {
                targetx += parent.localPosition.x;
                targety += parent.localPosition.y;
                parent = parent.transform.parent;
            }

            targetx += parent.localPosition.x;
            targety += parent.localPosition.y;

            parent = parent.transform.parent;
            targetx += parent.localPosition.x;
            targety += parent.localPosition.y;

            return new Vector3(targetx, targety, 0);
        }
        /// <summary>
        /// Returns the grandparent of the first Win-named ancestor; SetTargetData reads its Camera
        /// and UICamera, so that object must carry both.
        /// </summary>
        private GameObject ParentCamera(GameObject target_)
        {
            Transform parent = target_.transform.parent;
            while (!parent.name.Contains("Win"))
            {
                parent = parent.transform.parent;
            }

            parent = parent.transform.parent;
            parent = parent.transform.parent;

            return parent.gameObject;
        }
        /// <summary>
        /// Saves the current masks of camera 1, and of camera 0 when MemLayerChange is set, then
        /// copies the target's own camera masks onto them. It also places the target and subscribes
        /// the tap handler that ends the step.
        /// </summary>
        private void SetTargetData(CTutorialData data_)
        {
            MemTutorial.Target = data_.MemTarget;

            Camera camera = CNGUIMngr.GetInstance.GetUICamera(0);
            Camera wincamera = CNGUIMngr.GetInstance.GetUICamera(1);
            GameObject parentcamera = ParentCamera(MemTutorial.Target);

            // Clone case: moves the window under the camera 0 child named by ParentVector. The
            // real target is then reparented into the tutorial root at MemTargetVec, so the
            // release must put it back under MemTargetParent.
            if (data_.MemCloneTarget)
            {
                MemCloneTarget = true;
                Camera tempcamera = CNGUIMngr.GetInstance.GetUICamera(0);

                MemWin.transform.parent = tempcamera.transform.FindChild(ParentVector(data_.MemTarget));
                MemWin.transform.localPosition = Vector3.zero;

                MemTutorial.Target = data_.MemTarget;
                MemTutorial.TargetParent = data_.MemTargetParent;
                MemTutorial.TargetVec = data_.MemTargetVec;
                MemTutorial.TargetOrignalVec = data_.MemTargetOrignalVec;
                MemTutorial.Target.transform.parent = MemTutorial.Object.transform;
                MemTutorial.Target.transform.localPosition = MemTutorial.TargetVec;

                Reflash(MemTutorial.Target);
            }
            else
            {
                // Non-clone case: shifts the target by camera 0's position minus its own camera's
                // position, keeping z. Example: camera 0 at (0, 0), parent camera at (1000, 0) and
                // target at (50, 20) give (-950, 20).
                MemTutorial.TargetOrignalVec = MemTutorial.Target.transform.localPosition;

                Vector3 Temp = camera.transform.localPosition - parentcamera.transform.localPosition;
                Temp = new Vector3(Temp.x + MemTutorial.TargetOrignalVec.x, Temp.y + MemTutorial.TargetOrignalVec.y, MemTutorial.Target.transform.localPosition.z);

                MemTutorial.Target.transform.localPosition = Temp;
            }

            if (MemLayerChange)
            {
                MemCullingMask = camera.cullingMask;
                MemEventMask = camera.GetComponent<UICamera>().eventReceiverMask;

                // A parent camera with culling mask 4097 gives camera 0 the fixed mask 4353; any
                // other mask is copied unchanged.
                if (parentcamera.camera.cullingMask == 4097)
                {
                    camera.cullingMask = 4353;
                }
                else
                {
                    camera.cullingMask = parentcamera.camera.cullingMask;
                }
                camera.GetComponent<UICamera>().eventReceiverMask = parentcamera.GetComponent<UICamera>().eventReceiverMask;
            }

            MemWinCullingMask = wincamera.cullingMask;
            MemWinEventMask = wincamera.GetComponent<UICamera>().eventReceiverMask;

            wincamera.cullingMask = parentcamera.camera.cullingMask;

            // MemLayerAll replaces the copied mask with a fixed one.
            if (data_.MemLayerAll)
            {
                wincamera.cullingMask = 6401;
            }

            wincamera.GetComponent<UICamera>().eventReceiverMask = parentcamera.GetComponent<UICamera>().eventReceiverMask;

            // Added once per call; the Finger and BattleAuto releases remove it.
            UIEventListener.Get(MemTutorial.Target).onClick += DelegateFingerEvent;
        }

        /// <summary>
        /// Only the collider is resized, not a sprite, before the mask is shown. SetBattleBack2
        /// works the same way for the second mask.
        /// </summary>
        private void SetBattleBack1(Vector3 size_, Vector3 vec_)
        {
            MemTutorial.BattleBackGround1.GetComponent<BoxCollider>().size = size_;
            MemTutorial.BattleBackGround1.transform.localPosition = vec_;
            ActiveBattleBack1(true);
        }
        private void SetBattleBack2(Vector3 size_, Vector3 vec_)
        {
            MemTutorial.BattleBackGround2.GetComponent<BoxCollider>().size = size_;
            MemTutorial.BattleBackGround2.transform.localPosition = vec_;
            ActiveBattleBack2(true);
        }
        /// <summary>
        /// Shows text_[point_] at once, so that index must exist; an empty array throws here.
        /// </summary>
        private void SetMainTextData(int point_, string[] text_)
        {
            MemMainTextPoint = point_;
            MemMainTextData = text_;
            MemMainText.Text.text = MemMainTextData[MemMainTextPoint];
            ActiveMainText(true);
        }
        /// <summary>
        /// Places the finger at vec_ minus the offset between the chosen UI camera and camera 5.
        /// Camera 1 is used normally, camera 0 for a cloned target. Each call also sets camera 5's
        /// depth to 99. Example: camera 1 at (0, 0), camera 5 at (500, 0) and vec_ (30, 40) give
        /// (530, 40).
        /// </summary>
        private void SetFingerData(GameObject target_, Vector3 vec_, Vector3 rote_)
        {
            Camera camera = CNGUIMngr.GetInstance.GetUICamera(1);
            if (MemCloneTarget)
            {
                camera = CNGUIMngr.GetInstance.GetUICamera(0);
            }
            Camera wincamera = CNGUIMngr.GetInstance.GetUICamera(5);
            wincamera.depth = 99;
            Vector3 temp = camera.transform.localPosition - wincamera.transform.localPosition;
            MemTutorial.Finger.transform.localPosition = vec_;
            MemTutorial.Finger.transform.localEulerAngles = rote_;

            Vector3 TempFingerVec = new Vector3(temp.x * -1 + MemTutorial.Finger.transform.localPosition.x, temp.y * -1 + MemTutorial.Finger.transform.localPosition.y, 0);

            // With a target, the finger is also shifted by the negated position of the target's
            // anchor under camera 0.
            if (target_ != null)
            {
                Camera ptargetCamera = CNGUIMngr.GetInstance.GetUICamera(0);
                Transform targetObject = ptargetCamera.transform.FindChild(ParentVector(target_));

                float tempx = targetObject.transform.localPosition.x * -1;
                float tempy = targetObject.transform.localPosition.y * -1;

                TempFingerVec.x = TempFingerVec.x + tempx;
                TempFingerVec.y = TempFingerVec.y + tempy;
            }
            MemTutorial.Finger.transform.localPosition = TempFingerVec;
            ActiveFinger(true);
        }

        /// <summary>
        /// A tap on the target releases the step as BattleAuto when the stored type is BattleAuto,
        /// and as Finger for any other type.
        /// </summary>
        private void DelegateFingerEvent(GameObject obj_, object data_)
        {
            if (MemDataType == eTutorialDataType.BattleAuto)
            {
                ReleseNextData(eTutorialDataType.BattleAuto);
            }
            else
            {
                ReleseNextData(eTutorialDataType.Finger);
            }
        }
        /// <summary>
        /// Each click shows the next line, and a click on the last line releases the Text step.
        /// Example: with 3 lines, clicks at index 0 and 1 move to 1 and 2, and the click at 2 ends
        /// the step.
        /// </summary>
        public void DelegateMainText(GameObject obj_, object data_)
        {
            if (MemMainTextData == null)
            {
                return;
            }

            if (MemMainTextPoint >= MemMainTextData.Length - 1)
            {
                ReleseNextData(eTutorialDataType.Text);
            }
            else
            {
                ++MemMainTextPoint;
                MemMainText.Text.text = MemMainTextData[MemMainTextPoint];
            }
        }

        public void ReleseData(eTutorialDataType type_)
        {
            ReleseNextData(type_);
        }
        /// <summary>
        /// Stores the callback that the Text, Finger and BattleAuto releases invoke.
        /// </summary>
        public void DelegateClear(Clear clear_)
        {
            MemClear = clear_;
        }
        /// <summary>
        /// Covers every piece except FingerBack.
        /// </summary>
        private void ActiveAll(bool state_)
        {
            ActiveBattleBack1(state_);
            ActiveBattleBack2(state_);
            ActiveBattleBack3(state_);
            ActiveFinger(state_);
            ActiveMainText(state_);
            ActiveSubBackGra(state_);
            ActiveSubText(state_);
        }

        public void ActiveFingerBack(bool state_)
        {
            MemTutorial.FingerBack.SetActive(state_);
        }
        private void ActiveFinger(bool state_)
        {
            MemTutorial.Finger.SetActive(state_);
        }
        private void ActiveSubBackGra(bool state_)
        {
            MemTutorial.SubBackGra.SetActive(state_);
        }
        private void ActiveMainText(bool state_)
        {
            MemMainText.Object.SetActive(state_);
        }
        /// <summary>
        /// The null check covers calls made before Init has found the label.
        /// </summary>
        public void ActiveSubText(bool state_)
        {
            if (MemTutorial.Text == null)
            {
                return;
            }

            MemTutorial.Text.gameObject.SetActive(state_);
        }
        public void ActiveBattleBack1(bool state_)
        {
            MemTutorial.BattleBackGround1.SetActive(state_);
        }
        private void ActiveBattleBack2(bool state_)
        {
            MemTutorial.BattleBackGround2.SetActive(state_);
        }

        public void ActiveBattleBack3(bool state_)
        {
            MemTutorial.BattleBackGround3.SetActive(state_);
        }
        /// <summary>
        /// False when the cover is missing; otherwise reflects whether it is active in the
        /// hierarchy.
        /// </summary>
        public bool GetAutoActive()
        {
            if (MemTutorial.BattleBackGround3 != null)
            {
                return MemTutorial.BattleBackGround3.activeInHierarchy;
            }

            return false;
        }
        /// <summary>
        /// Turning the object off and on makes its components run OnDisable and OnEnable after a
        /// reparent.
        /// </summary>
        private void Reflash(GameObject target_)
        {
            target_.SetActive(false);
            target_.SetActive(true);
        }
        /// <summary>
        /// Forgets the target and its positions once the release has restored them.
        /// </summary>
        private void TargetRelese()
        {
            MemTutorial.Target = null;
            MemTutorial.TargetVec = Vector3.zero;
            MemTutorial.TargetOrignalVec = Vector3.zero;
        }
        /// <summary>
        /// Only drops the main text lines; the result is always false.
        /// </summary>
        public bool Relese()
        {
            MemMainTextData = null;
            return false;
        }

        /// <summary>
        /// Releases using the type of the last step applied by SetNextData.
        /// </summary>
        public void Release()
        {
            ReleseData(MemDataType);
        }
    }
}
