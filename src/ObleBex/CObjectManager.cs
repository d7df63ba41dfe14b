namespace ObleBex
{
	/// <summary>
	/// Hands out the scene's shared objects; the sound manager is the one CSoundPlayerManager finds.
	/// </summary>
	public class CObjectManager
	{
		private static CObjectManager MyInstance;

		public static CObjectManager GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CObjectManager();
				}
				return MyInstance;
			}
		}

		public Soundmanager SoundManagerType()
		{
			return CSoundPlayerManager.GetInstance.GetSoundManager();
		}
	}
}
