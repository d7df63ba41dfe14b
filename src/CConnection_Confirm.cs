using UnityEngine;

/// <summary>
/// The code by which this installation of the client names itself to the game server at login:
/// made once, then kept in the settings.
/// </summary>
public class CConnection_Confirm
{
	private static CConnection_Confirm MemInstance;

	public static CConnection_Confirm GetInstance
	{
		get
		{
			if (null == MemInstance)
			{
				MemInstance = new CConnection_Confirm();
			}
			return MemInstance;
		}
	}

	private const string MemKey = "ClientCode";
	private string MemClientCode = string.Empty;

	public void MemoryCheck()
	{
		if (PlayerPrefs.HasKey(MemKey))
		{
			MemClientCode = PlayerPrefs.GetString(MemKey);
			return;
		}

		MemClientCode = System.Guid.NewGuid().ToString("N");
		PlayerPrefs.SetString(MemKey, MemClientCode);
		PlayerPrefs.Save();
	}

	public string GetClientCode()
	{
		if (string.IsNullOrEmpty(MemClientCode))
		{
			MemoryCheck();
		}
		return MemClientCode;
	}
}
