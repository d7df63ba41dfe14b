using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Walks the local player to a destination of the minimap (DestWayPointData, by ID). In another
	/// zone, the shortest chain of linked maps (the map list's LinkID) gives the next zone, and the
	/// player walks to the portal leading there; once the player is built in the new zone the walk
	/// goes on. A stick input takes the player back.
	/// </summary>
	public class CAutoMoveManager
	{
		private const float ARRIVE_DISTANCE = 1.5f;
		private const float MOVE_SPEED = 8.0f;

		private static CAutoMoveManager MyInstance;

		public static CAutoMoveManager GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CAutoMoveManager();
				}
				return MyInstance;
			}
		}

		private DestWayPointData MemDest = null;
		private Vector3 MemGoal = Vector3.zero;
		private bool MemMoving = false;

		/// <summary>
		/// Starts the walk to the destination with this ID; an unknown ID stops any walk.
		/// </summary>
		public void SetDestPointID(int id_)
		{
			MemDest = null;
			foreach (MiniMapInfo info in CMapDataManager.GetInstance.MemMiniMapInfo.Values)
			{
				MemDest = info.DestPoint.Find(p => p.ID == id_);
				if (null != MemDest)
				{
					break;
				}
			}

			if (null == MemDest)
			{
				Stop(true);
				return;
			}
			Route();
		}

		/// <summary>
		/// True while the player walks on its own.
		/// </summary>
		public bool IsAStar()
		{
			return MemMoving;
		}

		/// <summary>
		/// The stick moved: the walk ends.
		/// </summary>
		public void InputMove()
		{
			if (MemMoving)
			{
				Stop(true);
			}
		}

		/// <summary>
		/// Stops walking; clearDest_ also forgets the destination, else the walk goes on in the next
		/// zone.
		/// </summary>
		public void Stop(bool clearDest_)
		{
			MemMoving = false;
			if (clearDest_)
			{
				MemDest = null;
			}

			InputSystem input = PlayerInput();
			if (null != input)
			{
				input.moveSpeed = 0;
			}
		}

		/// <summary>
		/// Steers the player toward the goal of this zone, every frame.
		/// </summary>
		public void Update()
		{
			if (false == MemMoving)
			{
				return;
			}

			InputSystem input = PlayerInput();
			if (null == input)
			{
				return;
			}

			Vector3 diff = MemGoal - input.transform.position;
			diff.y = 0f;
			if (ARRIVE_DISTANCE >= diff.magnitude)
			{
				// At the destination the walk is over; at a portal it goes on after the zone change.
				bool arrived = null != MemDest && MemDest.ZoneID == CMapDataManager.GetInstance.MemZone.ID;
				Stop(arrived);
				return;
			}

			input.moveDirection = diff.normalized;
			input.moveSpeed = MOVE_SPEED;
		}

		public void EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID eventID_, object parameter0_, object parameter1_)
		{
			if (CEvtMsgManager.eEVENT_MEAAGE_ID.CREATE_MY_CHARATER == eventID_ && null != MemDest)
			{
				Route();
			}
		}

		/// <summary>
		/// Sets the goal in the current zone: the destination, or the portal toward it.
		/// </summary>
		private void Route()
		{
			uint here = CMapDataManager.GetInstance.MemZone.ID;
			if (MemDest.ZoneID == here)
			{
				MemGoal = MemDest.Position;
				MemMoving = true;
				return;
			}

			uint next = NextZone(here, MemDest.ZoneID);
			List<IMapObject> portals = CMapDataManager.GetInstance.FindPotalData();
			PortalData portal = null;
			if (null != portals && 0 != next)
			{
				foreach (PortalData data in portals)
				{
					if (data.NextZone == next)
					{
						portal = data;
						break;
					}
				}
			}

			if (null == portal)
			{
				Stop(true);
				return;
			}

			MemGoal = portal.Position;
			MemMoving = true;
		}

		/// <summary>
		/// The first zone on the shortest chain of linked maps from from_ to to_, 0 when none leads
		/// there.
		/// </summary>
		private uint NextZone(uint from_, uint to_)
		{
			Dictionary<uint, uint> prev = new Dictionary<uint, uint>();
			Queue<uint> open = new Queue<uint>();
			prev[from_] = from_;
			open.Enqueue(from_);

			while (0 < open.Count)
			{
				uint zone = open.Dequeue();
				if (zone == to_)
				{
					break;
				}

				MapListInfo map = CMapDataManager.GetInstance.MemMapList.Find(p => p.ID == zone);
				if (null == map)
				{
					continue;
				}

				foreach (int link in map.LinkID)
				{
					uint id = (uint)link;
					if (false == prev.ContainsKey(id))
					{
						prev[id] = zone;
						open.Enqueue(id);
					}
				}
			}

			if (false == prev.ContainsKey(to_))
			{
				return 0;
			}

			uint step = to_;
			while (prev[step] != from_)
			{
				step = prev[step];
			}
			return step;
		}

		private static InputSystem PlayerInput()
		{
			CZoneObject me = AllObjectManager.GetInstance.Find(CPlayerManager.GetInstance.MyID);
			if (null == me || null == me.MemGameObject)
			{
				return null;
			}
			return me.MemGameObject.GetComponent<InputSystem>();
		}
	}
}
