/*
 * Opens a window and hides its Direct_Enchant child each time it opens. After base setup, Init
 * returns early unless an inventory window is registered.
 */
using UnityEngine;

namespace ObleBex
{
    public class CUI_Direct_Enchant : INGUIWin
    {
        public override void Open()
        {
            base.Open();
            MemWin.transform.FindChild("Direct_Enchant").gameObject.SetActive(false);
        }

        public override void Init()
        {
            base.Init();

            if (false == CNGUIMngr.GetInstance.MemGUIList.ContainsKey(e_BaseWindow.InventoryWin))
            {
                return;
            }
            if (null != MemWin)
            {
            }
        }

        public override void Update()
        {
        }
    }
}
