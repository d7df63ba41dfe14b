using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Loads a zone and builds it in the scene. LoadBundle is polled until it reports 1: the map file
	/// (patch folder "MapData", bundle "name_Data"), then the zone bundle ("Zone"), then the objects
	/// the zone places ("Map/Object"). CreateZoneBundle puts the zone in the scene and
	/// CreateObjBundle the objects, triggers, cameras, sounds, portals and NPCs of its map file.
	/// </summary>
	public class CMapLoadManager
	{
		private const string MAP_DATA_FOLDER = "MapData";
		private const string OBJECT_FOLDER = "Map/Object";

		private static CMapLoadManager MyInstance;

		public static CMapLoadManager GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CMapLoadManager();
				}
				return MyInstance;
			}
		}

		/// <summary>
		/// The zone's model, set by CMapLoading.LoadZone.
		/// </summary>
		public Object MemMapData = null;

		/// <summary>
		/// Objects the zone places, by name, set by CZoneObjLoading.LoadObject.
		/// </summary>
		public Dictionary<string, Object> MemObjData = new Dictionary<string, Object>();

		/// <summary>
		/// Step of LoadBundle; set back to 0 once a load is done.
		/// </summary>
		public int MemMapLoadIndex = 0;

		/// <summary>
		/// NPC models are built by the character loader from the assets CFrameLoad loaded.
		/// </summary>
		public CLoadCharacterManager MemNpcLoad
		{
			get { return CLoadCharacterManager.GetInstace; }
		}

		private CLoadAssetbundleBYTE MemMapFile = new CLoadAssetbundleBYTE();
		private CMapLoading MemMapLoading = new CMapLoading();
		private CZoneObjLoading MemObjLoading = new CZoneObjLoading();
		private string MemLoadName = string.Empty;
		private int MemObjCount = 0;

		/// <summary>
		/// Set once the zone bundle of MemLoadName is in, until ReleaseMap lets it go.
		/// </summary>
		private bool MemZoneLoaded = false;

		public static string MapPath
		{
			get { return Application.persistentDataPath + "/Assets/Map/"; }
		}

		/// <summary>
		/// Readies a new load: forgets the zone loaded before.
		/// </summary>
		public bool InitMapBundle()
		{
			ReleaseMap();
			MemMapLoadIndex = 0;
			MemLoadName = string.Empty;
			MemObjCount = 0;
			MemMapData = null;
			MemObjData.Clear();
			CLoadMapScene.GetInstance.WaitFloors.Clear();
			return true;
		}

		/// <summary>
		/// Loads the zone of the map list with this ID. Progress from 0 to 1, -1 when the zone is not
		/// in the map list or a file of it cannot be read.
		/// </summary>
		public float LoadBundle(uint zoneID_)
		{
			switch (MemMapLoadIndex)
			{
				case 0:
					{
						MapListInfo map = CMapDataManager.GetInstance.MemMapList.Find(p => p.ID == zoneID_);
						if (null == map)
						{
							return -1.0f;
						}

						MemLoadName = map.Name;
						float per = MemMapFile.Load(MemLoadName, MAP_DATA_FOLDER, MapPath);
						if (0.0f > per)
						{
							return -1.0f;
						}
						if (1.0f > per)
						{
							return per * 0.2f;
						}

						if (false == CMapDataManager.GetInstance.LoadMapInfo(MemLoadName, MapPath))
						{
							return -1.0f;
						}
						CLoadMapScene.GetInstance.WaitFloors.Clear();
						MemMapLoadIndex = 1;
						return 0.2f;
					}
				case 1:
					{
						float per = MemMapLoading.LoadZone(MemLoadName);
						if (0.0f > per)
						{
							return -1.0f;
						}
						if (1.0f > per)
						{
							return 0.2f + per * 0.5f;
						}

						MemZoneLoaded = true;
						MemObjCount = CLoadMapScene.GetInstance.WaitFloors.Count;
						MemMapLoadIndex = 2;
						return 0.7f;
					}
				case 2:
					{
						CLoadMapScene.CWaitList wait = CLoadMapScene.GetInstance.WaitFloors;
						while (0 < wait.Count)
						{
							float per = MemObjLoading.LoadObject(wait[0], OBJECT_FOLDER, typeof(GameObject));
							// An object whose bundle cannot be read is placed without a model.
							if (0.0f <= per && 1.0f > per)
							{
								return 0.7f + 0.3f * (MemObjCount - wait.Count + per) / MemObjCount;
							}
							wait.RemoveAt(0);
						}
						MemMapLoadIndex = 3;
						return 1.0f;
					}
				default:
					return 1.0f;
			}
		}

		/// <summary>
		/// Puts the loaded zone in the scene at the place its map file gives, hides the children it
		/// names. Returns 1 once the zone stands.
		/// </summary>
		public float CreateZoneBundle()
		{
			MapZone zone = CMapDataManager.GetInstance.MemZone;
			if (null != zone.Zone)
			{
				return 1.0f;
			}

			GameObject obj = (null != MemMapData) ? Object.Instantiate(MemMapData) as GameObject : null;
			if (null == obj)
			{
				obj = new GameObject();
			}

			obj.name = zone.Name;
			obj.transform.position = zone.Pos;
			obj.transform.rotation = zone.Rotate;
			if (Vector3.zero != zone.Scale)
			{
				obj.transform.localScale = zone.Scale;
			}

			foreach (string hide in zone.HideObjects.Split(','))
			{
				if (0 == hide.Trim().Length)
				{
					continue;
				}
				Transform child = FindChild(obj.transform, hide.Trim());
				if (null != child)
				{
					child.gameObject.SetActive(false);
				}
			}

			zone.Zone = obj;
			MemMapLoading.SetGameObject(MemLoadName, obj);
			return 1.0f;
		}

		/// <summary>
		/// Makes the scene object of each row of the map file and the zone's portals and NPCs.
		/// </summary>
		public bool CreateObjBundle()
		{
			CMapDataManager data = CMapDataManager.GetInstance;
			int triggerLayer = LayerMask.NameToLayer("Trigger");

			foreach (ControlTriggerData row in Rows(data, "ControlTriggerData"))
			{
				GameObject obj = Place(row, "ControlTrigger" + row.EventID, row.Position, row.Rotate, row.Scale);
				obj.layer = triggerLayer;
				SphereCollider sphere = obj.AddComponent<SphereCollider>();
				sphere.isTrigger = true;
				sphere.radius = row.Radius;
				obj.AddComponent<CControlTrigger>();
			}

			foreach (BoxTriggerData row in Rows(data, "BoxTriggerData"))
			{
				GameObject obj = Place(row, "BoxTrigger" + row.EventID, row.Position, row.Rotate, row.Scale);
				obj.layer = triggerLayer;
				BoxCollider box = obj.AddComponent<BoxCollider>();
				box.isTrigger = true;
				obj.AddComponent<CBoxTrigger>();
			}

			foreach (CameraObjectData row in Rows(data, "CameraObjectData"))
			{
				GameObject obj = Place(row, row.Name, row.Position, row.Rotate, Vector3.one);
				Camera cam = obj.AddComponent<Camera>();
				cam.enabled = false;
			}

			foreach (EventObjData row in Rows(data, "EventObjData"))
			{
				GameObject obj = null;
				Object model = null;
				if (MemObjData.TryGetValue(row.Name, out model) && null != model)
				{
					obj = Object.Instantiate(model) as GameObject;
				}
				else if (null != data.MemZone.Zone)
				{
					Transform child = FindChild(data.MemZone.Zone.transform, row.Name);
					obj = (null != child) ? child.gameObject : null;
				}

				obj = Place(row, obj, row.Name, row.Position, row.Rotate, row.Scale);
				if (0.0f < row.Radius)
				{
					SphereCollider sphere = obj.AddComponent<SphereCollider>();
					sphere.isTrigger = true;
					sphere.radius = row.Radius;
					sphere.center = row.Center;
				}
			}

			foreach (SoundData row in Rows(data, "SoundData"))
			{
				GameObject obj = Place(row, row.Name, row.Position, row.Rotate, row.Scale);
				AudioSource source = obj.AddComponent<AudioSource>();
				source.loop = row.Loop;
				source.volume = row.Mute ? 0.0f : row.Volume;
			}

			List<IMapObject> portals = data.FindPotalData();
			if (null != portals)
			{
				foreach (PortalData row in portals)
				{
					GameObject obj = Place(row, "Portal" + row.ID, row.Position, row.Rotate, row.Scale);
					obj.layer = triggerLayer;
					SphereCollider sphere = obj.AddComponent<SphereCollider>();
					sphere.isTrigger = true;
					sphere.radius = row.Range;
				}
			}

			CreateNpc();
			return true;
		}

		/// <summary>
		/// One CZoneNpc for each NPC of the zone's minimap, kept under its NPC ID once built.
		/// </summary>
		private void CreateNpc()
		{
			List<IMapObject> npcs = CMapDataManager.GetInstance.FindNpcInfo();
			if (null == npcs)
			{
				return;
			}

			foreach (NpcInfoData info in npcs)
			{
				if (AllObjectManager.GetInstance.MemNPCList.ContainsKey((ulong)info.NpcID))
				{
					continue;
				}

				CZoneNpc npc = new CZoneNpc();
				npc.MemObjectData = new CBaseCharacter();
				npc.MemObjectData.MemID = (uint)info.NpcID;
				npc.MemObjectData.MemObjectCode = (ushort)info.NpcID;
				npc.MemObjectData.MemNickName = info.Name;
				npc.MemCurrentPosition = info.Position;
				npc.MemForward = info.Forward;
				npc.MemCreateObjectState = CZoneObject.eCreatObjectState.Ready;
				npc.CreateObject();
			}
		}

		/// <summary>
		/// Lets go of the loaded zone once its scene objects are gone.
		/// </summary>
		public void ReleaseMap()
		{
			if (MemZoneLoaded)
			{
				MemMapLoading.Unload(MemLoadName);
				MemZoneLoaded = false;
			}
			MemMapData = null;
			MemObjData.Clear();
		}

		private static List<IMapObject> Rows(CMapDataManager data_, string section_)
		{
			List<IMapObject> list;
			if (data_.MemObjDB.TryGetValue(section_, out list))
			{
				return list;
			}
			return new List<IMapObject>();
		}

		private static GameObject Place(IMapObject row_, string name_, Vector3 pos_, Quaternion rot_, Vector3 scale_)
		{
			return Place(row_, null, name_, pos_, rot_, scale_);
		}

		/// <summary>
		/// Puts obj_ (a new object when null) where the row says and makes it the row's MyObj.
		/// </summary>
		private static GameObject Place(IMapObject row_, GameObject obj_, string name_, Vector3 pos_, Quaternion rot_, Vector3 scale_)
		{
			if (null != row_.MyObj && row_.MyObj != obj_)
			{
				Object.Destroy(row_.MyObj);
			}

			GameObject obj = (null != obj_) ? obj_ : new GameObject();
			obj.name = name_;
			obj.transform.position = pos_;
			obj.transform.rotation = rot_;
			if (Vector3.zero != scale_)
			{
				obj.transform.localScale = scale_;
			}
			row_.MyObj = obj;
			return obj;
		}

		private static Transform FindChild(Transform root_, string name_)
		{
			foreach (Transform child in root_.GetComponentsInChildren<Transform>(true))
			{
				if (child.name == name_)
				{
					return child;
				}
			}
			return null;
		}
	}
}
