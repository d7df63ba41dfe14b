/*
 * Base controller for one friend-list bar. Init caches the bar's GameObject, its three
 * "bar0".."bar2" children and the user texture and text labels under it. The base SetData hands
 * the data to a CNGUIMyFriendBar built on the same window. Open does nothing here.
 */
using UnityEngine;

namespace ObleBex
{
    public class CFriendBar
    {

        protected GameObject MemWin = null;

        /// <summary>
        /// One entry per "barN" child, filled by index 0-2 in Init.
        /// </summary>
        protected GameObject[] MemBarType = new GameObject[3];
        protected Texture2D MemIcontex = null;

        protected UITexture MemFriendTex = null;
        protected UILabel MemLastLoginText = null;
        protected UILabel MemFriendLevel = null;
        protected UILabel MemFriendName = null;
        protected UILabel MemTiemText = null;
        CFriendBar MemClassNew = null;

        public CFriendBar()
        {

        }

        /// <summary>
        /// Must run before SetData, which reuses MemWin. Each FindChild name must exist, because a
        /// missing child returns null and the chained .gameObject or GetComponent call then throws.
        /// </summary>
        public virtual void Init(GameObject SelectObject)
        {
            MemWin = SelectObject.gameObject;
            for (int i = 0; i < 3; ++i)
            {
                MemBarType[i] = MemWin.transform.FindChild("bar" + i.ToString()).gameObject;
            }
            

            MemFriendTex = MemWin.transform.FindChild("Tex_user").GetComponent<UITexture>();

            MemLastLoginText = MemWin.transform.FindChild("text_LastLogin").GetComponent<UILabel>();

            MemFriendLevel = MemWin.transform.FindChild("text_Level").GetComponent<UILabel>();

            MemFriendName = MemWin.transform.FindChild("text_Name").GetComponent<UILabel>();

            MemTiemText = MemWin.transform.FindChild("text_time").GetComponent<UILabel>();
        }

        /// <summary>
        /// Each call builds a fresh CNGUIMyFriendBar, runs Init on the same window and forwards the
        /// data to it.
        /// </summary>
        public virtual void SetData(object data)
        {
            MemClassNew = new CNGUIMyFriendBar();
            MemClassNew.Init(MemWin);
            MemClassNew.SetData(data);
        }

        public virtual void Open()
        {
        }
    }
}
