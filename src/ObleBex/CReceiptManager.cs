using System;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The store receipt of the last cash purchase that the server has not confirmed yet, kept in
	/// PlayerPrefs so that it outlives the session. It only holds what the store gave: it makes no
	/// purchase succeed, and with no receipt stored every query answers "nothing pending".
	/// </summary>
	public class CReceiptManager
	{
		private const string KEY_ORDER = "Receipt_OrderID";
		private const string KEY_ITEM = "Receipt_Item_";
		private const string KEY_TIME = "Receipt_Time";
		// A cash reply within this time of the receipt is answered on the shop window.
		private const double CASH_DELAY_SECONDS = 60.0;

		private static CReceiptManager Instance;

		public static CReceiptManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CReceiptManager();
				}
				return Instance;
			}
		}

		/// <summary>
		/// The order id of the pending receipt, null when there is none.
		/// </summary>
		public string GetLastOrderID()
		{
			string order = PlayerPrefs.GetString(KEY_ORDER, string.Empty);
			return string.IsNullOrEmpty(order) ? null : order;
		}

		/// <summary>
		/// The store item of the receipt with this order id, null when it is not stored.
		/// </summary>
		public string GetItem(string orderID_)
		{
			if (string.IsNullOrEmpty(orderID_))
			{
				return null;
			}
			string item = PlayerPrefs.GetString(KEY_ITEM + orderID_, string.Empty);
			return string.IsNullOrEmpty(item) ? null : item;
		}

		/// <summary>
		/// Drops the pending receipt (the server confirmed or rejected it).
		/// </summary>
		public void Delete()
		{
			string order = GetLastOrderID();
			if (null != order)
			{
				PlayerPrefs.SetString(KEY_ITEM + order, string.Empty);
			}
			PlayerPrefs.SetString(KEY_ORDER, string.Empty);
			PlayerPrefs.SetString(KEY_TIME, string.Empty);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// True while a receipt is pending and younger than the cash delay.
		/// </summary>
		public bool IsCashDaleyTime()
		{
			if (null == GetLastOrderID())
			{
				return false;
			}

			long ticks;
			if (false == long.TryParse(PlayerPrefs.GetString(KEY_TIME, string.Empty), out ticks))
			{
				return false;
			}
			return (DateTime.Now - new DateTime(ticks)).TotalSeconds < CASH_DELAY_SECONDS;
		}

		/// <summary>
		/// True when a receipt is still pending after the cash delay: paid at the store, never
		/// confirmed. It is kept for RePurchase and support, not credited here.
		/// </summary>
		public bool CheckFailReceipt()
		{
			if (null == GetLastOrderID())
			{
				return false;
			}
			if (IsCashDaleyTime())
			{
				return false;
			}
			Debug.Log("CReceiptManager: receipt " + GetLastOrderID() + " is not confirmed by the server");
			return true;
		}
	}
}
