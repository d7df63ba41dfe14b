/*
 * A window built like the other soldier windows: every descendant is gathered, PageBtn gets its
 * click handler and a nearly transparent tint, and the window is put under Camera_1/Anchor-Center
 * before the base Init runs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ObleBex
{
	public class CUI_SoliderMarke : INGUIWin
	{
        UISprite MemPageBtn = null;

        List<GameObject> MemEZGUI = new List<GameObject>();

		/// <summary>
		/// Recursive walk that appends each child and then that child's subtree.
		/// </summary>
		private void SetChildGameObject(Transform t_)
		{
			for (int i = 0; i < t_.childCount; ++i)
			{
				Transform childT = t_.GetChild(i);

				MemEZGUI.Add(childT.gameObject);

				SetChildGameObject(childT);
			}
		}

		public override void Init()
		{
			// Without this reset, each Init would add the whole hierarchy to the list again.
			MemEZGUI.Clear();

			SetChildGameObject(MemWin.transform);
			
			foreach (GameObject iter in MemEZGUI)
			{
				switch (iter.name)
				{
					case "PageBtn":
						MemPageBtn = iter.GetComponent<UISprite>();
						UIEventListener.Get(MemPageBtn.gameObject).onClick = PageBtn;
                        // Alpha 1 of 255 makes the sprite almost invisible while it stays
                        // clickable.
                        MemPageBtn.color = new Color32(0, 0, 0, 1);
						break;
				}
			}

			MemWin.transform.parent = GameObject.Find("Camera_1/Anchor-Center").transform;

            base.Init();
		}

        public override bool BeforeLoading()
        {
            return true;
        }

        public override void Open()
        {
            base.Open();
		}

        public override void Close()
        {
            base.Close();
				
		}

        public override void Update()
        {
        }

        void PageBtn(GameObject ptr_, object obj_)
        {
            switch (ptr_.name)
            {
                case "PageBtn":
                    break;
            }
        }
	}
}
