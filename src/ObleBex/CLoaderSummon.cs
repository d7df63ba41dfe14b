namespace ObleBex
{
	/// <summary>
	/// Loader of summoned creatures, ticked with the other loaders. Summons are built by the battle
	/// objects from the monster assets, so nothing waits here between frames.
	/// </summary>
	public class CLoaderSummon
	{
		private static CLoaderSummon MyInstance;

		public static CLoaderSummon GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CLoaderSummon();
				}
				return MyInstance;
			}
		}

		public void UpdateSummon()
		{
		}
	}
}
