/*
 * Holds a full-window background texture that stays hidden from Init onward until SetTextrue
 * supplies a texture and shows it.
 */
namespace ObleBex
{
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class CNGUIBackGround : INGUIWin
    {
        private UITexture MemBackGruond;

        public override bool BeforeLoading()
        {
            // This always returns true, since there is nothing to prepare before loading.
            return true;
        }

        public override void Close()
        {
            base.Close();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Init()
        {
            this.MemBackGruond = base.MemWin.transform.FindChild("GUI_BackGround").GetComponent<UITexture>();
            // The texture is hidden here so nothing shows before SetTextrue is called. SetTextrue
            // relies on Init having already found this component.
            this.MemBackGruond.gameObject.SetActive(false);
            base.Init();
        }

        public override void Open()
        {
            base.Open();
        }

        public void SetTextrue(Texture2D tex_)
        {
            this.MemBackGruond.mainTexture = tex_;
            this.MemBackGruond.gameObject.SetActive(true);
        }

        public override void Update()
        {
        }
    }
}
