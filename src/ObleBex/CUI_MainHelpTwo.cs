/*
 * Prepares a second help window the same way. Init flattens the window's hierarchy and picks out
 * the PageBtn sprite. It wires that sprite's click to PageBtn, darkens it, then parents the window
 * to the scene anchor and runs base initialization. The other overrides defer to the base class or
 * do nothing.
 */
namespace ObleBex {
    using System.Collections.Generic;
    using UnityEngine;

    public class CUI_MainHelpTwo : INGUIWin {
        private List<GameObject> MemEZGUI = new List<GameObject>();
        private UISprite MemPageBtn;

        public CUI_MainHelpTwo() {
        }

        /// <summary>
        /// Clears nothing itself: Init empties the list first, so repeated Init calls do not pile
        /// up duplicate entries.
        /// </summary>
        private void SetChildGameObject(Transform t_) {
            for (int i = 0; i < t_.childCount; i++) {
                Transform transform = t_.GetChild(i);
                this.MemEZGUI.Add(transform.gameObject);
                this.SetChildGameObject(transform);
            }
        }

        public override void Init() {
            this.MemEZGUI.Clear();
            this.SetChildGameObject(this.MemWin.transform);
            foreach (GameObject obj2 in this.MemEZGUI) {
                string name = obj2.name;
                if (name != null) {
                    if (!(name == "PageBtn")) {
                        continue;
                    }
                    this.MemPageBtn = obj2.GetComponent<UISprite>();
                    UIEventListener.Get(this.MemPageBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.PageBtn);
                    this.MemPageBtn.color = new Color32(0, 0, 0, 1);
                }
            }
            // GameObject.Find returns null when no object has that path, and reading transform on
            // null throws, so the anchor must exist before Init runs.
            base.MemWin.transform.parent = GameObject.Find("Camera_1/Anchor-Center").transform;
            base.Init();
        }

        /// <summary>
        /// Returns null until Init has found a child named PageBtn.
        /// </summary>
        public UISprite GetHelpCloseBtn() {
            return this.MemPageBtn;
        }

        public override bool BeforeLoading() {
            return true;
        }

        public override void Open() {
            base.Open();
        }

        private void PageBtn(GameObject ptr_, object obj_) {
            string name = ptr_.name;
            if ((name != null) && (name == "PageBtn")) {
            }
        }

        public override void Close() {
            base.Close();
        }

        public override void Update() {
        }
    }
}
