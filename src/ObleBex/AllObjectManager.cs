using System.Collections;
using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// Every object of the current frame (players, party, monsters, by object ID) and the NPCs of the
	/// zone (by NPC ID), plus the count of full player models the town shows.
	/// </summary>
	public class AllObjectManager
	{
		private static AllObjectManager MyInstance;

		public static AllObjectManager GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new AllObjectManager();
				}
				return MyInstance;
			}
		}

		public Dictionary<ulong, CZoneObject> MemObjectList = new Dictionary<ulong, CZoneObject>();

		/// <summary>
		/// Filled by CZoneNpc.CreateObject.
		/// </summary>
		public Dictionary<ulong, CZoneObject> MemNPCList = new Dictionary<ulong, CZoneObject>();

		/// <summary>
		/// Full models of other players in town; the rest are shown as ghosts.
		/// </summary>
		private int MemTownModelCount = 0;
		private int MemTownModelMaxCount = 40;

		/// <summary>
		/// Adds the object under its ID. An object already kept under that ID takes the new one's data
		/// (CZoneObject.SetData, which readies it to be built again); one of another kind is destroyed
		/// and replaced. A new object is readied to be built the same way.
		/// </summary>
		public void UpdateObject(CZoneObject obj_)
		{
			if (null == obj_ || null == obj_.MemObjectData)
			{
				return;
			}

			ulong id = obj_.MemObjectData.MemID;
			CZoneObject old = null;

			if (MemObjectList.TryGetValue(id, out old) && null != old && null != old.MemObjectData && old.GetType() == obj_.GetType())
			{
				old.SetData(obj_);
				return;
			}

			if (null != old && old != obj_)
			{
				old.DestroyObject();
			}
			obj_.MemCreateObjectState = CZoneObject.eCreatObjectState.Ready;
			MemObjectList[id] = obj_;
		}

		public CZoneObject Find(ulong id_)
		{
			CZoneObject obj = null;
			MemObjectList.TryGetValue(id_, out obj);
			return obj;
		}

		/// <summary>
		/// The battle objects of one team, in list order.
		/// </summary>
		public ArrayList FindForTeam(eBattleTeam team_)
		{
			ArrayList list = new ArrayList();
			foreach (CZoneObject obj in MemObjectList.Values)
			{
				CZoneBattle battle = obj as CZoneBattle;
				if (null != battle && battle.MemTeam == team_)
				{
					list.Add(battle);
				}
			}
			return list;
		}

		/// <summary>
		/// Removes an object that left. Returns 0 when it was removed, 1 when no object has that ID.
		/// A player whose model is still being loaded is destroyed once the load ends
		/// (CLoadCharacterManager.MemDeleteList).
		/// </summary>
		public int RemoveObject(ulong id_)
		{
			CZoneObject obj = null;
			if (false == MemObjectList.TryGetValue(id_, out obj))
			{
				return 1;
			}

			MemObjectList.Remove(id_);

			CLoadCharacterManager loader = CLoadCharacterManager.GetInstace;
			loader.MemPlayerID.Remove(id_);

			bool loading = loader.MemPlayerList.Contains(obj as CZonePlayer) || loader.MemEquipChangeList.Contains(id_);
			if (loading)
			{
				if (false == loader.MemDeleteList.Contains(id_))
				{
					loader.MemDeleteList.Add(id_);
				}
			}
			else if (null != obj)
			{
				obj.DestroyObject();
			}

			return 0;
		}

		public bool GetIsGhost(ulong id_)
		{
			CZoneObject obj = Find(id_);
			return null != obj && obj.MemIsGhost;
		}

		/// <summary>
		/// Destroys the enemy team of the battle that ended; the party stays for the next one.
		/// </summary>
		public void AllRemoveBattleObject()
		{
			List<ulong> ids = new List<ulong>();
			foreach (KeyValuePair<ulong, CZoneObject> node in MemObjectList)
			{
				CZoneBattle battle = node.Value as CZoneBattle;
				if (null != battle && eBattleTeam.ENEMY == battle.MemTeam)
				{
					ids.Add(node.Key);
				}
			}

			foreach (ulong id in ids)
			{
				MemObjectList[id].DestroyObject();
				MemObjectList.Remove(id);
			}
		}

		/// <summary>
		/// Destroys every object, empties the list and starts the town model count again.
		/// </summary>
		public void AllRemoveObject()
		{
			AllRemoveOnlyObject();
			MemTownModelCount = 0;
		}

		/// <summary>
		/// Destroys every object and empties the list; the NPCs and the town model count stay.
		/// </summary>
		public void AllRemoveOnlyObject()
		{
			foreach (CZoneObject obj in new List<CZoneObject>(MemObjectList.Values))
			{
				if (null != obj)
				{
					obj.DestroyObject();
				}
			}
			MemObjectList.Clear();
		}

		public void AllRemoveNPC()
		{
			foreach (CZoneObject npc in new List<CZoneObject>(MemNPCList.Values))
			{
				if (null != npc)
				{
					npc.DestroyObject();
				}
			}
			MemNPCList.Clear();
		}

		public void Update()
		{
			foreach (CZoneObject obj in new List<CZoneObject>(MemObjectList.Values))
			{
				if (null != obj)
				{
					obj.Update();
				}
			}
		}

		public void LateUpdate()
		{
			foreach (CZoneObject obj in new List<CZoneObject>(MemObjectList.Values))
			{
				if (null != obj)
				{
					obj.LateUpdate();
				}
			}
		}

		public int GetTownModelCount()
		{
			return MemTownModelCount;
		}

		public void SetTownModelCount(int count_)
		{
			MemTownModelCount = (0 > count_) ? 0 : count_;
		}

		public int GetTownModelMaxCount()
		{
			return MemTownModelMaxCount;
		}

		public void SetTownModelMaxCount(int count_)
		{
			MemTownModelMaxCount = count_;
		}
	}
}
