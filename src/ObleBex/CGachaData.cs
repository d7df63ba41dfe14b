namespace ObleBex
{
	/// <summary>
	/// The gacha purchase in progress: the buy type chosen in the shop popup (1 cash, 2 custom,
	/// 3 gold, 5 to 7 the other card draws, 0 none), the shop code and the price paid, which the
	/// gacha windows read back for their labels and for a repeat draw.
	/// </summary>
	public class CGachaData
	{
		private static CGachaData Instance;

		private int MemBuyType = 0;
		private ushort MemShopCode = 0;
		private int MemItemMoney = 0;

		public static CGachaData GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CGachaData();
				}
				return Instance;
			}
		}

		public void SetData_Buy(int type_)
		{
			MemBuyType = type_;
		}

		public int GetData_Buy()
		{
			return MemBuyType;
		}

		public void SetShopCode(ushort shopcode_, int money_)
		{
			MemShopCode = shopcode_;
			MemItemMoney = money_;
		}

		public ushort GetShopCode()
		{
			return MemShopCode;
		}

		public int GetItemMoney()
		{
			return MemItemMoney;
		}
	}
}
