// Stand-in for the app-store billing plug-in (billing is not rebuilt here; see README): every purchase
// answers unpaid, as the store does when a payment fails.
namespace ObleBex
{
	public class testbutton00 : Singleton<testbutton00>
	{
		public void InAppBuy(int index_)
		{
			CFrameManager.GetInstance.SendMessageEvent(eEventFRAME.PAY_FAIL, index_);
		}
	}
}
