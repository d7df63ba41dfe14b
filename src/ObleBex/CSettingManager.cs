/*
 * Keeps on/off options in one lazily created shared instance. LoadFile reads them from PlayerPrefs
 * integer keys, and CreateFile writes them back as 1 or 0 and then saves. SetFrameChange only
 * raises a flag. The next Update call applies the quality level and the town model cap once, then
 * lowers the flag.
 */
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Option settings, kept in PlayerPrefs: LoadFile reads them, CreateFile saves them.
	/// </summary>
	public class CSettingManager
	{
		private static CSettingManager Instance;

		public static CSettingManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CSettingManager();
				}
				return Instance;
			}
		}

		public bool MemBgmState = true;
		public bool MemEfcSoundState = true;
		public bool MemCarmeraEfcState = true;
		public bool MemGhost = true;
		public bool MemQuality = true;
		public bool MemPushActionKeyState = true;
		public bool MemPushBattleKeyState = true;
		public bool MemPushAccessState = true;
		public bool MemloadingEnd = false;

		private bool MemFrameChange = false;

		public void LoadFile()
		{
			// A missing key reads as 1, so each option starts on until it is saved; any stored
			// value other than 1 reads as off.
			MemBgmState = 1 == PlayerPrefs.GetInt("SetBgm", 1);
			MemEfcSoundState = 1 == PlayerPrefs.GetInt("SetEfcSound", 1);
			MemCarmeraEfcState = 1 == PlayerPrefs.GetInt("SetCameraEfc", 1);
			MemGhost = 1 == PlayerPrefs.GetInt("SetGhost", 1);
			MemQuality = 1 == PlayerPrefs.GetInt("SetQuality", 1);
			MemPushActionKeyState = 1 == PlayerPrefs.GetInt("SetPushAction", 1);
			MemPushBattleKeyState = 1 == PlayerPrefs.GetInt("SetPushBattle", 1);
			MemPushAccessState = 1 == PlayerPrefs.GetInt("SetPushAccess", 1);
		}

		public void CreateFile()
		{
			PlayerPrefs.SetInt("SetBgm", MemBgmState ? 1 : 0);
			PlayerPrefs.SetInt("SetEfcSound", MemEfcSoundState ? 1 : 0);
			PlayerPrefs.SetInt("SetCameraEfc", MemCarmeraEfcState ? 1 : 0);
			PlayerPrefs.SetInt("SetGhost", MemGhost ? 1 : 0);
			PlayerPrefs.SetInt("SetQuality", MemQuality ? 1 : 0);
			PlayerPrefs.SetInt("SetPushAction", MemPushActionKeyState ? 1 : 0);
			PlayerPrefs.SetInt("SetPushBattle", MemPushBattleKeyState ? 1 : 0);
			PlayerPrefs.SetInt("SetPushAccess", MemPushAccessState ? 1 : 0);
			// Save writes the values set above to disk now instead of waiting for the application
			// to quit.
			PlayerPrefs.Save();
		}

		public bool GetBGMState()
		{
			return MemBgmState;
		}

		public void QualityUpdate()
		{
			// On picks quality level 2 and off picks level 0, both indexes into the project's
			// quality list.
			QualitySettings.SetQualityLevel(MemQuality ? 2 : 0);
		}

		/// <summary>
		/// A new game screen has started: Update applies the saved options to it once.
		/// </summary>
		public void SetFrameChange()
		{
			MemFrameChange = true;
		}

		public void Update()
		{
			if (false == MemFrameChange)
				return;

			// The flag is cleared first, so one SetFrameChange brings one apply however often
			// Update runs.
			MemFrameChange = false;
			QualityUpdate();
			// Ghost on caps town models at 40; off raises the cap to 60.
			AllObjectManager.GetInstance.SetTownModelMaxCount(MemGhost ? 40 : 60);
		}
	}
}
