namespace ObleBex
{
	/// <summary>
	/// Brings the bone tables of the character models ("userbone" and "anotherbone", patch folder
	/// "Data") to Application.persistentDataPath/Assets/Data/, where CLoadCharacterManager.SettingByte
	/// reads them.
	/// </summary>
	public class CCharacterAssetLoadManager
	{
		private const string FOLDER = "Data";

		private static CCharacterAssetLoadManager MyInstance;

		public static CCharacterAssetLoadManager GetInstace
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CCharacterAssetLoadManager();
				}
				return MyInstance;
			}
		}

		private CLoadAssetbundleUIData MemUserBone = new CLoadAssetbundleUIData();
		private CLoadAssetbundleUIData MemAnotherBone = new CLoadAssetbundleUIData();

		/// <summary>
		/// Progress of both tables from 0 to 1, -1 when one cannot be read.
		/// </summary>
		public float LoadUser()
		{
			float user = MemUserBone.Load("userbone", CMapDataManager.DataPath, FOLDER);
			if (0.0f > user)
			{
				return -1.0f;
			}

			float another = MemAnotherBone.Load("anotherbone", CMapDataManager.DataPath, FOLDER);
			if (0.0f > another)
			{
				return -1.0f;
			}

			return (user + another) * 0.5f;
		}
	}
}
