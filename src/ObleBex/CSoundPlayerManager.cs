using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Plays sounds by name through the Soundmanager component of the scene's "SoundManager"
	/// object. Without that object nothing plays.
	/// </summary>
	public class CSoundPlayerManager
	{
		private static CSoundPlayerManager Instance;

		private Soundmanager MemSoundManager;

		public static CSoundPlayerManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CSoundPlayerManager();
				}
				return Instance;
			}
		}

		/// <summary>
		/// The Soundmanager of the "SoundManager" object, or null while there is none.
		/// </summary>
		public Soundmanager GetSoundManager()
		{
			if (null == MemSoundManager || null == MemSoundManager.gameObject)
			{
				MemSoundManager = null;
				GameObject obj = GameObject.Find("SoundManager");
				if (null != obj)
				{
					MemSoundManager = obj.GetComponent<Soundmanager>();
				}
			}
			return MemSoundManager;
		}

		/// <summary>
		/// A one-shot sound; in town it cuts the one playing.
		/// </summary>
		public void OneShotPlay(string name_)
		{
			Soundmanager sound = GetSoundManager();
			if (null != sound)
			{
				sound.OneShotPlay(name_);
			}
		}

		/// <summary>
		/// A one-shot sound that leaves the one playing alone.
		/// </summary>
		public void NonStopOneShotPlay(string name_)
		{
			Soundmanager sound = GetSoundManager();
			if (null != sound)
			{
				sound.NonStopOneShotPlay(name_);
			}
		}
	}
}
