using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// Looks up what the loaded zone is built of.
	/// </summary>
	public class CDataMap
	{
		private static CDataMap MyInstance;

		public static CDataMap GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CDataMap();
				}
				return MyInstance;
			}
		}

		/// <summary>
		/// The objects the zone places (its EventObjData rows), each name once, in file order.
		/// </summary>
		public List<string> GetMemBuildingTable()
		{
			List<string> table = new List<string>();
			List<IMapObject> list = CMapDataManager.GetInstance.FindEventObj();
			if (null == list)
			{
				return table;
			}

			foreach (IMapObject obj in list)
			{
				if (false == string.IsNullOrEmpty(obj.Name) && false == table.Contains(obj.Name))
				{
					table.Add(obj.Name);
				}
			}
			return table;
		}
	}
}
