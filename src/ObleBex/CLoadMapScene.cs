using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// Progress of building a map: the objects of the zone (WaitFloors) still to be loaded once its
	/// zone bundle is in.
	/// </summary>
	public class CLoadMapScene
	{
		/// <summary>
		/// Names still waited for, in load order.
		/// </summary>
		public class CWaitList : List<string>
		{
			public void Set(List<string> names_)
			{
				Clear();
				if (null != names_)
				{
					AddRange(names_);
				}
			}
		}

		private static CLoadMapScene MyInstance;

		public static CLoadMapScene GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CLoadMapScene();
				}
				return MyInstance;
			}
		}

		public CWaitList WaitFloors = new CWaitList();
	}
}
