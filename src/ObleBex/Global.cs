namespace ObleBex
{
	/// <summary>
	/// Slot counts of the current character's item and card inventories.
	/// </summary>
	public class Global
	{
		private static Global Instance;

		public static Global GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new Global();
				}
				return Instance;
			}
		}

		public int Inventory;
		public int CardInventory;
	}
}
