/*
 * Mail popup window type whose Update, Destroy and Close overrides all do nothing.
 */
namespace ObleBex
{
   
    /// <summary>
    /// 메일창 팝업
    /// </summary>
    public class CNGUIMailPopup : INGUIWin
    {
        public override void Update()
        {
            
        }

        public override void Destroy()
        {
        }

        public override void Close()
        {
        }
    }
}
