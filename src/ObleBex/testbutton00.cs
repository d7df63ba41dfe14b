// Stand-in for the app-store billing plug-in (billing is not rebuilt here; see README): every purchase
// answers unpaid, as the store does when a payment fails, and the store lists no prices.
using System.Collections.Generic;

namespace ObleBex
{
	public class testbutton00 : Singleton<testbutton00>
	{
		/// <summary>
		/// The store's price texts by product index.
		/// </summary>
		public List<string> resultList3 = new List<string>();

		public void InAppBuy(int index_)
		{
			CFrameManager.GetInstance.SendMessageEvent(eEventFRAME.PAY_FAIL, index_);
		}
	}
}
