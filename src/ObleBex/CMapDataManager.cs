using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The map data of the game: the map list and minimap info of every zone, the rows of the zone
	/// loaded now (MemObjDB, by section name, filled by CMapXmlParser) and the zone itself (MemZone),
	/// plus the dungeon choices of the field screens.
	/// </summary>
	public class CMapDataManager
	{
		/// <summary>
		/// MapZone.Type of the zones where the right-hand controller stays closed.
		/// </summary>
		public static class eZoneType
		{
			public const int MATCHING = (int)ObleBex.eZoneType.WORLD_BOSS;
			public const int RANK = (int)ObleBex.eZoneType.RANK_BATTLE;
		}

		/// <summary>
		/// Data files, read into Application.persistentDataPath/Assets/Data/ from bundles of the
		/// patch folder "BYTE".
		/// </summary>
		private const string MINIMAP_INFO_NAME = "MiniMapInfo";
		private const string BATTLE_MAP_NAME = "BattleMapData";
		private const string DATA_FOLDER = "BYTE";

		private static CMapDataManager MyInstance;

		public static CMapDataManager GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CMapDataManager();
				}
				return MyInstance;
			}
		}

		public MapZone MemZone = new MapZone();

		/// <summary>
		/// Rows of the loaded zone by section: "MonsterData", "SoundData", "NpcData",
		/// "ControlTriggerData", "ActionTriggerData", "BoxTriggerData", "CameraObjectData",
		/// "EventObjData", "BattleMapData0".., "StartPoint", "NpcID", "TalkEventData",
		/// "NoCreateObjData", "EventPositionData".
		/// </summary>
		public Dictionary<string, List<IMapObject>> MemObjDB = new Dictionary<string, List<IMapObject>>();

		public List<MapListInfo> MemMapList = new List<MapListInfo>();
		public List<MapNode> MemMapNodes = new List<MapNode>();
		public Dictionary<uint, MiniMapInfo> MemMiniMapInfo = new Dictionary<uint, MiniMapInfo>();

		/// <summary>
		/// Dungeons cleared, with the sweeps used today.
		/// </summary>
		public Dictionary<uint, byte> MemOpenMapList = new Dictionary<uint, byte>();

		/// <summary>
		/// Dungeon cleared last, recorded on return to town; 0 when none.
		/// </summary>
		public uint MemClearZone = 0;
		public uint MemSelectDunID = 0;
		public uint MemDunID = 0;
		public int MemNowDunPage = 0;

		public int MemBattleMapSettingCount = 0;

		/// <summary>
		/// Event cameras open now; the game cameras come back when it drops to 0.
		/// </summary>
		public int MemEventCamera = 0;

		/// <summary>
		/// Version of the map file read last.
		/// </summary>
		public int NowVer = 0;

		private CMapXmlParser MemMapParser = new CMapXmlParser();
		private CLoadAssetbundleUIData MemMiniMapData = new CLoadAssetbundleUIData();
		private CLoadAssetbundleUIData MemBattleMapData = new CLoadAssetbundleUIData();
		private bool MemMiniMapRead = false;
		private bool MemBattleMapRead = false;

		public static string DataPath
		{
			get { return Application.persistentDataPath + "/Assets/Data/"; }
		}

		/// <summary>
		/// Reads the map list. Progress from 0 to 1.
		/// </summary>
		public float LoadMapList()
		{
			return MemMapParser.Load();
		}

		/// <summary>
		/// Reads the map file of one zone (CMapXmlParser.LoadMapInfo) into MemZone and MemObjDB.
		/// </summary>
		public bool LoadMapInfo(string name_, string path_)
		{
			MemZone = new MapZone();
			return MemMapParser.LoadMapInfo(name_, path_);
		}

		/// <summary>
		/// Reads the minimap info of every zone once. Progress from 0 to 1, -1 on error.
		/// </summary>
		public float LoadMiniMapInfo()
		{
			float per = MemMiniMapData.Load(MINIMAP_INFO_NAME, DataPath, DATA_FOLDER);
			if (1.0f > per)
			{
				return per;
			}

			if (false == MemMiniMapRead)
			{
				MemMiniMapInfo.Clear();
				if (false == new CMiniMapInfoParser().LoadMiniMapInfo(MINIMAP_INFO_NAME, DataPath))
				{
					return -1.0f;
				}
				MemMiniMapRead = true;
			}
			return 1.0f;
		}

		/// <summary>
		/// Reads the battle map table once into CBattleMapDataManager. Progress from 0 to 1, -1 on
		/// error. The file (BinaryReader, UTF-8) holds an Int32 count of monster rows, each: zone
		/// Int32, monster id Int32, drop item Int32, exp Int32, drop money Int32, boss Byte, battle
		/// group Int32, hp Int32, attack Int32, defense Int32, attack speed Single, miss UInt16,
		/// attribute Byte, scale Single, scale type Byte; then an Int32 count of dungeon rows, each:
		/// zone UInt32, max sweep Byte, battle power UInt32. A zone's monster rows come in wave order,
		/// four per wave.
		/// </summary>
		public float LoadBattleMapData()
		{
			float per = MemBattleMapData.Load(BATTLE_MAP_NAME, DataPath, DATA_FOLDER);
			if (1.0f > per)
			{
				return per;
			}

			if (true == MemBattleMapRead)
			{
				return 1.0f;
			}

			string file = DataPath + BATTLE_MAP_NAME + ".bytes";
			if (false == File.Exists(file))
			{
				return -1.0f;
			}

			CBattleMapDataManager table = CBattleMapDataManager.GetInstance;
			table.BattleMapMonsterData.Clear();
			table.BattleMapInfo.Clear();

			using (BinaryReader br = new BinaryReader(new FileStream(file, FileMode.Open, FileAccess.Read)))
			{
				int count = br.ReadInt32();
				for (int i = 0; i < count; ++i)
				{
					int zone = br.ReadInt32();
					CBattleMapMonsterData data = new CBattleMapMonsterData();
					data.MonsterID = br.ReadInt32();
					data.MonsterDropItem = br.ReadInt32();
					data.MonsterEXP = br.ReadInt32();
					data.MonsterDropMoney = br.ReadInt32();
					data.MonsterIsBoss = br.ReadByte();
					data.MonsterBattleGrop = br.ReadInt32();
					data.MonsterHp = br.ReadInt32();
					data.MonsterAttack = br.ReadInt32();
					data.MonsterDefense = br.ReadInt32();
					data.MonsterIncreaseAct = br.ReadSingle();
					data.MonsterMissProb = br.ReadUInt16();
					data.MonsterAttributeValue = br.ReadByte();
					data.MonsterScale = br.ReadSingle();
					data.MonsterScaleType = br.ReadByte();

					if (false == table.BattleMapMonsterData.ContainsKey(zone))
					{
						table.BattleMapMonsterData.Add(zone, new List<CBattleMapMonsterData>());
					}
					table.BattleMapMonsterData[zone].Add(data);
				}

				count = br.ReadInt32();
				for (int i = 0; i < count; ++i)
				{
					BattleMapInfoData info = new BattleMapInfoData();
					info.MemZoneCode = br.ReadUInt32();
					info.MemMaxSweep = br.ReadByte();
					info.MemTotalBattlePower = br.ReadUInt32();
					table.BattleMapInfo.Add(info);
				}
			}

			MemBattleMapRead = true;
			return 1.0f;
		}

		public string GetZoneName(uint id_)
		{
			MapListInfo map = MemMapList.Find(p => p.ID == id_);
			return (null != map) ? map.ZoneName : string.Empty;
		}

		public List<IMapObject> FindNpc()
		{
			return FindObj("NpcData");
		}

		public List<IMapObject> FindLoadMonster()
		{
			return FindObj("MonsterData");
		}

		public List<IMapObject> FindSound()
		{
			return FindObj("SoundData");
		}

		public List<IMapObject> FindTalkEvent()
		{
			return FindObj("TalkEventData");
		}

		public List<IMapObject> FindEventObj()
		{
			return FindObj("EventObjData");
		}

		/// <summary>
		/// The NPCs of the loaded zone on its minimap; null when the zone has no minimap info.
		/// </summary>
		public List<IMapObject> FindNpcInfo()
		{
			MiniMapInfo info = FindMiniMapInfo();
			return (null != info) ? info.Npc : null;
		}

		public List<IMapObject> FindMonsterInfoData()
		{
			MiniMapInfo info = FindMiniMapInfo();
			return (null != info) ? info.Monster : null;
		}

		public List<IMapObject> FindPotalData()
		{
			MiniMapInfo info = FindMiniMapInfo();
			return (null != info) ? info.Portal : null;
		}

		private MiniMapInfo FindMiniMapInfo()
		{
			MiniMapInfo info = null;
			MemMiniMapInfo.TryGetValue(MemZone.ID, out info);
			return info;
		}

		private List<IMapObject> FindObj(string section_)
		{
			List<IMapObject> list = null;
			MemObjDB.TryGetValue(section_, out list);
			return list;
		}

		/// <summary>
		/// Destroys what the loaded zone put in the scene: the object made for each row and the zone
		/// object. The rows stay until the next map file is read.
		/// </summary>
		public void DeleteMap()
		{
			foreach (List<IMapObject> list in MemObjDB.Values)
			{
				foreach (IMapObject obj in list)
				{
					if (null != obj.MyObj)
					{
						Object.Destroy(obj.MyObj);
						obj.MyObj = null;
					}
					obj.MemNickOpen = false;
				}
			}

			MiniMapInfo info = FindMiniMapInfo();
			if (null != info)
			{
				foreach (IMapObject portal in info.Portal)
				{
					if (null != portal.MyObj)
					{
						Object.Destroy(portal.MyObj);
						portal.MyObj = null;
					}
				}
			}

			if (null != MemZone.Zone)
			{
				Object.Destroy(MemZone.Zone);
				MemZone.Zone = null;
			}

			MemEventCamera = 0;
			CMapLoadManager.GetInstance.ReleaseMap();
		}

		/// <summary>
		/// Deletes the map and forgets the zone and its rows.
		/// </summary>
		public void Destroy()
		{
			DeleteMap();
			MemObjDB.Clear();
			MemZone = new MapZone();
			MemBattleMapSettingCount = 0;
		}
	}
}
