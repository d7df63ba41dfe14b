using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// The rental leader of a dungeon run: the player whose mercenaries are rented (MemUserData)
	/// and those mercenaries with their table data and equipment (MemRentalMercenaryData, null
	/// while the list is empty). An empty nickname means no rental.
	/// </summary>
	public class CSoldierRentalManager
	{
		private static CSoldierRentalManager Instance;

		private ServerModule._stRantalList MemUser;

		public CMercenaryData MemRentalMercenaryData;

		public static CSoldierRentalManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CSoldierRentalManager();
				}
				return Instance;
			}
		}

		public CSoldierRentalManager()
		{
			MemUser.nickname = string.Empty;
			MemUser.listallmercenary = new List<ServerModule._stMercenaryRantalData>();
		}

		public ServerModule._stRantalList MemUserData
		{
			get { return MemUser; }
			set
			{
				MemUser = value;
				if (null == MemUser.nickname)
				{
					MemUser.nickname = string.Empty;
				}
				if (null == MemUser.listallmercenary)
				{
					MemUser.listallmercenary = new List<ServerModule._stMercenaryRantalData>();
				}
				MemRentalMercenaryData = new CMercenaryData(MemUser);
			}
		}
	}
}
