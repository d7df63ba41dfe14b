namespace ObleBex
{
	/// <summary>
	/// One shared instance of T, made on first use.
	/// </summary>
	public class Singleton<T> where T : new()
	{
		private static T Instance;

		public static T INSTANCE
		{
			get
			{
				if (null == Instance)
				{
					Instance = new T();
				}
				return Instance;
			}
		}
	}
}
