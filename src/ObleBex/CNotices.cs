namespace ObleBex
{
	/// <summary>
	/// Builds the notice lines for what the player received.
	/// </summary>
	public class CNotices
	{
		private static CNotices Instance;

		public static CNotices GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CNotices();
				}
				return Instance;
			}
		}

		public CNotices()
		{
		}

		/// <summary>
		/// "name xcount".
		/// </summary>
		public string GetItem(string name_, int count_)
		{
			return string.Format("{0} x{1}", name_, count_);
		}

		/// <summary>
		/// The amount with thousands separators and the gold word.
		/// </summary>
		public string GetMoney(string money_)
		{
			int money;
			string amount = int.TryParse(money_, out money) ? ComputeMoney.GetInstance.Getmoney(money) : money_;
			return amount + " " + COtherGameTextXml.GetInstance.GetGameTextData(1458);
		}
	}
}
