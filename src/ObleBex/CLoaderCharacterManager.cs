using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Models shown in the character and mercenary popups. A load request returns a handle (from 1
	/// up); Update, called every frame, has CLoadCharacterManager load the assets of one waiting
	/// request at a time and builds its model, which GetCharacterObject then returns.
	/// </summary>
	public class CLoaderCharacterManager
	{
		private class CModelRequest
		{
			public bool MemAnother;
			public int MemCode;
			public string MemArmor = string.Empty;
			public string MemWeapon = string.Empty;
			public eWorldType MemType;
			public GameObject MemModel;
		}

		private static CLoaderCharacterManager MyInstance;

		public static CLoaderCharacterManager GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CLoaderCharacterManager();
				}
				return MyInstance;
			}
		}

		private Dictionary<int, CModelRequest> MemRequestList = new Dictionary<int, CModelRequest>();
		private int MemNextHandle = 1;

		/// <summary>
		/// Asks for the model of a player class wearing what the player id_ has equipped (the local
		/// player's equipment; the class defaults for anyone else). Returns the handle.
		/// </summary>
		public int CharacterLoad(int jobcode_, CharacterLoadType type_, uint id_)
		{
			CModelRequest request = new CModelRequest();
			request.MemCode = jobcode_;
			request.MemType = WorldType(type_);

			CMyCharacter me = CPlayerManager.GetInstance.MyPlayerData;
			if (null != me && me.MemID == id_)
			{
				CInventoryManager.GetInstance.GetHeroWear(out request.MemWeapon, out request.MemArmor);
			}
			return Add(request);
		}

		/// <summary>
		/// Asks for the model of a mercenary. Returns the handle.
		/// </summary>
		public int AnotherCharacterLoad(int code_, CharacterLoadType type_)
		{
			CModelRequest request = new CModelRequest();
			request.MemAnother = true;
			request.MemCode = code_;
			request.MemType = WorldType(type_);
			return Add(request);
		}

		/// <summary>
		/// The model of a handle once built, else null.
		/// </summary>
		public GameObject GetCharacterObject(int handle_)
		{
			CModelRequest request;
			if (MemRequestList.TryGetValue(handle_, out request))
			{
				return request.MemModel;
			}
			return null;
		}

		/// <summary>
		/// Builds the first waiting model whose assets are in, else moves its load on.
		/// </summary>
		public void Update()
		{
			foreach (CModelRequest request in MemRequestList.Values)
			{
				if (null != request.MemModel)
				{
					continue;
				}

				CLoadCharacterManager loader = CLoadCharacterManager.GetInstace;
				request.MemModel = request.MemAnother
					? loader.GetAnotherCharacter(request.MemCode, request.MemType)
					: loader.GetUserCharacter(request.MemCode, request.MemArmor, request.MemWeapon, request.MemType);

				if (null == request.MemModel)
				{
					if (request.MemAnother)
					{
						loader.AnotherCharacterLoad(request.MemCode, request.MemType);
					}
					else
					{
						loader.UserCharacterLoad(request.MemCode, request.MemArmor, request.MemWeapon, request.MemType);
					}
				}
				return;
			}
		}

		/// <summary>
		/// Destroys the popup models and forgets every handle.
		/// </summary>
		public void CloneCharacterClear()
		{
			foreach (CModelRequest request in MemRequestList.Values)
			{
				if (null != request.MemModel)
				{
					Object.Destroy(request.MemModel);
				}
			}
			MemRequestList.Clear();
		}

		/// <summary>
		/// Frees the mercenary assets the popups loaded.
		/// </summary>
		public void AnotherCharacterMemoryClear()
		{
			CLoadCharacterManager.GetInstace.MercenaryAssetClear();
		}

		private int Add(CModelRequest request_)
		{
			int handle = MemNextHandle++;
			MemRequestList.Add(handle, request_);
			return handle;
		}

		private static eWorldType WorldType(CharacterLoadType type_)
		{
			switch (type_)
			{
				case CharacterLoadType.List:
					return eWorldType.LIST;
				case CharacterLoadType.Dungeon:
					return eWorldType.DUNGEON;
			}
			return eWorldType.TOWN;
		}
	}
}
