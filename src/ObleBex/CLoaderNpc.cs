using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// NPC models, built by CLoadCharacterManager from the NPC assets loaded for the zone.
	/// </summary>
	public class CLoaderNpc
	{
		private static CLoaderNpc MyInstance;

		public static CLoaderNpc GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CLoaderNpc();
				}
				return MyInstance;
			}
		}

		public NpcGenerator MemGenerator = new NpcGenerator();


		/// <summary>
		/// The NPC model named by data_; null while its assets are not loaded.
		/// </summary>
		public GameObject ProcGameObjNpc(CLoderData data_)
		{
			return CLoadCharacterManager.GetInstace.GetNpc(data_.MemName);
		}

		/// <summary>
		/// Ticked every frame with the other loaders. Models are built at once from the cache, so
		/// nothing waits here between frames.
		/// </summary>
		public void UpdateNpc()
		{
		}
	}
}
