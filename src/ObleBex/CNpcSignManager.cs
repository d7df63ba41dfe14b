using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Name boards and quest marks over the zone's players and NPCs. A name board ("NickName(Clone)",
	/// a TextMesh with a title line under it) sits on the object's Dummy_ID; Update shows the boards
	/// near the local player and hides the rest. A quest mark (state: QUEST_SIGN values, 2 while the
	/// player stands at the NPC) is kept by object ID.
	/// </summary>
	public class CNpcSignManager
	{
		private const float NICK_DISTANCE = 30.0f;
		private const string NICK_NAME = "NickName(Clone)";

		private class CSign
		{
			public int MemState;
			public GameObject MemObj;
		}

		private static CNpcSignManager MyInstance;

		public static CNpcSignManager GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CNpcSignManager();
				}
				return MyInstance;
			}
		}

		/// <summary>
		/// Mark state of the NPC the player stood at last; 0 when none.
		/// </summary>
		public int MemOldNpcState = 0;

		private Dictionary<CZoneObject, GameObject> MemNickList = new Dictionary<CZoneObject, GameObject>();
		private Dictionary<ulong, CSign> MemSignList = new Dictionary<ulong, CSign>();

		/// <summary>
		/// The name board of a player (or any object of the object list).
		/// </summary>
		public void CreateNickName(ulong id_)
		{
			CreateNick(AllObjectManager.GetInstance.Find(id_));
		}

		/// <summary>
		/// The name board of the NPC with this code.
		/// </summary>
		public void CreateNPCNickName(int code_)
		{
			foreach (CZoneObject npc in AllObjectManager.GetInstance.MemNPCList.Values)
			{
				if (null != npc && null != npc.MemObjectData && code_ == npc.MemObjectData.MemObjectCode)
				{
					CreateNick(npc);
					return;
				}
			}
		}

		/// <summary>
		/// The mark state of an object, -1 when it has none.
		/// </summary>
		public int GetSignMark(ulong id_)
		{
			CSign sign;
			return MemSignList.TryGetValue(id_, out sign) ? sign.MemState : -1;
		}

		public void CreateSignMark(ulong id_, int state_)
		{
			RemoveSign(id_);

			CSign sign = new CSign();
			sign.MemState = state_;

			CZoneObject obj = FindObject(id_);
			if (null != obj && null != obj.MemGameObject)
			{
				string name = "SignMark" + state_;
				Object prefab = Resources.Load("Prefab/" + name);
				GameObject mark = (null != prefab) ? Object.Instantiate(prefab) as GameObject : null;
				if (null == mark)
				{
					mark = new GameObject();
				}
				mark.name = name;
				mark.transform.parent = Anchor(obj.MemGameObject);
				mark.transform.localPosition = new Vector3(0f, 1.0f, 0f);
				sign.MemObj = mark;
			}

			MemSignList[id_] = sign;
		}

		/// <summary>
		/// Takes the mark off an object when it is in state state_.
		/// </summary>
		public void CloerSignMark(ulong id_, int state_)
		{
			CSign sign;
			if (MemSignList.TryGetValue(id_, out sign) && sign.MemState == state_)
			{
				RemoveSign(id_);
			}
		}

		/// <summary>
		/// Removes every board and mark, for a new zone.
		/// </summary>
		public void ClearALL()
		{
			foreach (GameObject nick in MemNickList.Values)
			{
				if (null != nick)
				{
					Object.Destroy(nick);
				}
			}
			MemNickList.Clear();

			foreach (ulong id in new List<ulong>(MemSignList.Keys))
			{
				RemoveSign(id);
			}
			MemOldNpcState = 0;
		}

		/// <summary>
		/// Forgets the boards of objects that are gone and shows those near the local player.
		/// </summary>
		public void Update()
		{
			CZoneObject me = AllObjectManager.GetInstance.Find(CPlayerManager.GetInstance.MyID);
			Vector3 center = (null != me && null != me.MemGameObject) ? me.MemGameObject.transform.position : Vector3.zero;

			foreach (CZoneObject obj in new List<CZoneObject>(MemNickList.Keys))
			{
				GameObject nick = MemNickList[obj];
				if (null == nick || null == obj.MemGameObject)
				{
					if (null != nick)
					{
						Object.Destroy(nick);
					}
					MemNickList.Remove(obj);
					continue;
				}

				bool open = obj == me || NICK_DISTANCE >= Vector3.Distance(center, obj.MemGameObject.transform.position);
				if (open != obj.MemNickOpen)
				{
					nick.SetActive(open);
					obj.MemNickOpen = open;
				}
			}
		}

		private void CreateNick(CZoneObject obj_)
		{
			if (null == obj_ || null == obj_.MemGameObject || null == obj_.MemObjectData)
			{
				return;
			}

			GameObject old;
			if (MemNickList.TryGetValue(obj_, out old) && null != old)
			{
				Object.Destroy(old);
			}

			GameObject nick = new GameObject(NICK_NAME);
			nick.transform.parent = Anchor(obj_.MemGameObject);
			nick.transform.localPosition = new Vector3(0f, 0.5f, 0f);
			nick.layer = LayerMask.NameToLayer("NickName");
			nick.AddComponent<TextMesh>().text = obj_.MemObjectData.MemNickName;

			GameObject title = new GameObject("Title");
			title.transform.parent = nick.transform;
			title.transform.localPosition = new Vector3(0f, 0.3f, 0f);
			title.layer = nick.layer;
			obj_.MemTitleTextObj = title.AddComponent<TextMesh>();
			obj_.SetTitleTextObj();

			nick.SetActive(false);
			obj_.MemNickOpen = false;
			MemNickList[obj_] = nick;
		}

		private void RemoveSign(ulong id_)
		{
			CSign sign;
			if (MemSignList.TryGetValue(id_, out sign))
			{
				if (null != sign.MemObj)
				{
					Object.Destroy(sign.MemObj);
				}
				MemSignList.Remove(id_);
			}
		}

		private static CZoneObject FindObject(ulong id_)
		{
			CZoneObject obj = AllObjectManager.GetInstance.Find(id_);
			if (null == obj)
			{
				AllObjectManager.GetInstance.MemNPCList.TryGetValue(id_, out obj);
			}
			return obj;
		}

		/// <summary>
		/// The object's Dummy_ID, where boards and marks hang, or the object itself.
		/// </summary>
		private static Transform Anchor(GameObject obj_)
		{
			foreach (Transform child in obj_.GetComponentsInChildren<Transform>(true))
			{
				if ("Dummy_ID" == child.name)
				{
					return child;
				}
			}
			return obj_.transform;
		}
	}
}
