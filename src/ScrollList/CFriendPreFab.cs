/*
 * Scroll-list row that chooses a friend-bar controller by type: 0 is CNGUIMyFriendBar, 1 is
 * CNGUIFindFriendBar and 2 is CNGUIAskFriendBar. The controller is kept while the type stays the
 * same, and it is rebuilt and re-initialised on this row's GameObject when the type changes. Type_
 * must be 0 to 2, since SelectClass leaves MemSelectClass null otherwise.
 */
using UnityEngine;

namespace ScrollList
{
    using ObleBex;

    public class CFriendPreFab : cUIScrollListBase
    {
        // 타입 저장

        CFriendBar MemSelectClass = null;

        /// <summary>
        /// Starts at 3, which matches no type handled by SelectClass.
        /// </summary>
        int TypeSave = 3;

        public CFriendPreFab()
        {

        }

        public void SetData(int Type_, object data)
        {
            // UI 재사용 코드
            if (null != MemSelectClass && Type_ != TypeSave)
            {
                // A type change discards the old controller so a new one of the right class is
                // built and bound to the same row.
                MemSelectClass = null;
                SelectClass(Type_);
                MemSelectClass.Init(gameObject);
            }
            else if (null == MemSelectClass)
            {
                SelectClass(Type_);
                MemSelectClass.Init(gameObject);
            }
            TypeSave = Type_;

            // Every call forwards the data, whether the controller was reused or just created.
            MemSelectClass.SetData(data);
        }

        public void SelectClass(int Type_)
        {
            switch (Type_)
            {
                case 0:
                    MemSelectClass = new CNGUIMyFriendBar();
                    break;
                case 1:
                    MemSelectClass = new CNGUIFindFriendBar();
                    break;
                case 2:
                    MemSelectClass = new CNGUIAskFriendBar();
                    break;
                default:
                    break;
            }
        }
    }
}
