/*
 * Sends messages to Unity's Debug.Log with a bracketed tag in front; each public method passes its
 * own fixed tag to the shared private Log.
 */
using UnityEngine;

/// <summary>
/// Debug log lines, one method per developer's tag.
/// </summary>
public class CDebug
{
	private static CDebug Instance;

	public static CDebug GetInstance
	{
		get
		{
			if (null == Instance)
			{
				Instance = new CDebug();
			}
			return Instance;
		}
	}

	public void JW(string msg_) { Log("JW", msg_); }
	public void Sm(string msg_) { Log("Sm", msg_); }
	public void Yh(string msg_) { Log("Yh", msg_); }
	public void BraroDex(string msg_) { Log("BraroDex", msg_); }
	public void ItemGacha(string msg_) { Log("ItemGacha", msg_); }
	public void LeftQuest(string msg_) { Log("LeftQuest", msg_); }

	private void Log(string tag_, string msg_)
	{
		// For example, Sm("start") logs "[Sm] start".
		Debug.Log("[" + tag_ + "] " + msg_);
	}
}
