/*
 * Sets up a window whose panel is drawn at depth 30 and can pin its MainCenter child to a fixed
 * local position.
 */
namespace ObleBex
{
    using UnityEngine;

    public class CNGUICenter : INGUIWin
    {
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
            base.MemWin.GetComponent<UIPanel>().depth = 30;
            base.Init();
        }

        public override void Open()
        {
            base.Open();
        }

        public void SetPosition()
        {
            Transform transform = base.MemWin.transform.FindChild("MainCenter");
            transform.localPosition = new Vector3(-641f, 361f, 0f);
            // Marks the panel dirty so that it rebuilds its draw data for the moved child.
            base.MemWin.GetComponent<UIPanel>().SetDirty();
        }

        public override void Update()
        {
        }
    }
}
