/*
 * Reconnect window that shows its BackBg sprite after base.Open and hides it after base.Close;
 * Init must run first, since it looks up that sprite.
 */
using UnityEngine;

namespace ObleBex
{
    public class CUI_ReConnectWin : INGUIWin
    {
        UISprite MemBackBg;

        public CUI_ReConnectWin()
        {
        }

        public override void Update()
        {
        }
        
        public override bool BeforeLoading()
        {
            return true;
        }

        public override void Init()
        {
            base.Init();
            MemBackBg = MemWin.transform.FindChild("BackBg").GetComponent<UISprite>();
        }

        public override void Open()
        {
            base.Open();
            MemBackBg.gameObject.SetActive(true);
        }
        public override void Close()
        {
            base.Close();
            MemBackBg.gameObject.SetActive(false);
        }
    }

}
