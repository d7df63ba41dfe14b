/*
 * Sets up a help window. Init gathers every descendant of the window root and finds the object
 * named PageBtn. It hooks that object's click to PageBtn, tints its sprite, and moves the window
 * under Camera_1/Anchor-Center before base initialization. Open and Close only forward to the base
 * class.
 */
namespace ObleBex {
    using System.Collections.Generic;
    using UnityEngine;

    public class CUI_MainHelpOne : INGUIWin {
        private List<GameObject> MemEZGUI = new List<GameObject>();
        private UISprite MemPageBtn;

        public CUI_MainHelpOne() {
        }

        /// <summary>
        /// Walks depth-first in pre-order and never adds the root. For a root with children A
        /// (holding A1) and B, the list becomes A, A1, B.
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
            // Every object named PageBtn gets the click listener, but the field keeps only the
            // last one in traversal order.
            foreach (GameObject obj2 in this.MemEZGUI) {
                string name = obj2.name;
                if (name != null) {
                    if (!(name == "PageBtn")) {
                        continue;
                    }
                    this.MemPageBtn = obj2.GetComponent<UISprite>();
                    UIEventListener.Get(this.MemPageBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.PageBtn);
                    // Color32 channels run from 0 to 255, so alpha 1 leaves the sprite black and
                    // almost fully transparent.
                    this.MemPageBtn.color = new Color32(0, 0, 0, 1);
                }
            }
            base.MemWin.transform.parent = GameObject.Find("Camera_1/Anchor-Center").transform;
            base.Init();
        }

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
        }

        public override void Close() {
            base.Close();
        }

        public override void Update() {
        }
    }
}
