/*
 * Reads map data from binary files into the shared CMapDataManager and CBattleMapDataManager
 * singletons. Load polls an asset loader for the MapList file and, once the loader reports
 * completion, rebuilds the map list and a parallel list of map nodes. LoadMapInfo opens one map's
 * file, stores its version, then calls the section readers in a fixed order. Each reader consumes
 * count-prefixed records from the same BinaryReader and refills one keyed list in MemObjDB.
 * Sections carry no markers, so the call order and each reader's field order must match the file
 * byte for byte.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
namespace ObleBex
{
    /// <summary>
    /// Holds no parsed data itself: every result goes into the manager singletons, so calling a
    /// loader again replaces what the previous call stored under the same keys.
    /// </summary>
    public class CMapXmlParser {
        private const string MemExt = ".xml";
        /// <summary>
        /// Loader for the MapList asset; Load calls it on every poll and treats its float result as
        /// a progress fraction.
        /// </summary>
        private CLoadAssetbundleUIData MemAssetUIData = new CLoadAssetbundleUIData();
        public CMapXmlParser()
        {
        }

        /// <summary>
        /// 맵 데이터 정보 로딩
        /// </summary>
        public float Load() {
            // The return value is taken as progress from 0 to 1; anything below 1.0, such as 0.4,
            // is passed straight back so the caller can call Load again later.
            float nPercent = MemAssetUIData.Load("MapList", Application.persistentDataPath + "/Assets/Data/", "BYTE");
            if (1.0f > nPercent) {                
                return nPercent;
            }
            // Runs only once the loader reports 1.0 or more; its bool result is not checked, and
            // Load reports 1.0 either way.
            LoadMapList();

            return 1.0f;
        }
        /// <summary>
        /// 맵 리스트 데이터 정보 로딩
        /// </summary>
        private bool LoadMapList() {
            // Both lists are cleared together so that index i in MemMapList and index i in
            // MemMapNodes keep describing the same map.
            CMapDataManager.GetInstance.MemMapList.Clear();
            CMapDataManager.GetInstance.MemMapNodes.Clear();

            // Reads the file from the same Data folder that Load passed to the asset loader;
            // FileMode.Open throws if the file is absent.
            string path = Application.persistentDataPath + "/Assets/Data/MapList.bytes";
            FileStream fs = new FileStream(path, FileMode.Open);
                // Encoding.Unicode makes ReadString expect UTF-16 text after each length prefix,
                // unlike LoadMapInfo, whose reader uses the default UTF-8.
                BinaryReader br = new BinaryReader(fs, Encoding.Unicode);
                if (null == br) {
                    return false;
                }
                // Layout per record: uint ID, name string, int type, zone name string, int link
                // count, then that many int link IDs. With a count of 0 the loop is skipped and
                // both lists stay empty.
                int nCount = br.ReadInt32();
                for (int i = 0; i < nCount; ++i) {
                    MapListInfo info = new MapListInfo();
                    info.ID = br.ReadUInt32();
                    info.Name = br.ReadString();
                    info.Type = br.ReadInt32();
                    info.ZoneName = br.ReadString();

                    // The link list is length-prefixed: a count of 3 means exactly three more
                    // Int32 values belong to this map before the next record starts.
                    int nLinkCount = br.ReadInt32();
                    info.LinkID = new List<int>();
                    for (int h = 0; h < nLinkCount; ++h) {
                        int nLinkID = br.ReadInt32();
                        info.LinkID.Add(nLinkID);
                    }

                    // The zone name read from the file is overwritten here by the name from the
                    // text table looked up by map ID, so only the lookup result survives.
                    stMapInfoData sZoneTextData = COtherGameTextXml.GetInstance.GetMapInfoTextData(info.ID);
                    info.ZoneName = sZoneTextData.MemName;
                    CMapDataManager.GetInstance.MemMapList.Add(info);

                    // The node shares the map's ID and is added at the same index as its
                    // MapListInfo. Count takes this map's link count, while Link gets one empty
                    // slot per map in the list; no slot is filled here.
                    MapNode node = new MapNode();
                    node.ID = info.ID;
                    ((INodeWP)node).Count = nLinkCount;
                    ((INodeWP)node).Link = new MapNode[nCount];
                    CMapDataManager.GetInstance.MemMapNodes.Add(node);
                }

                // Closing the reader also closes the underlying stream, so the later Dispose and
                // Close calls on the stream find it already closed.
                br.Close();
            fs.Dispose();
            fs.Close();

            return true;
        }

        #region Load BuildPlaner
        /// <summary>
        /// 맵 구성요소 정보 로딩
        /// </summary>
        public bool LoadMapInfo(string name_, string path_) {

            // The path is built as path_ + name_ + ".bytes", so path_ must already end with a
            // separator, for example "Data/" plus "Town01" gives "Data/Town01.bytes".
            FileStream fs = new System.IO.FileStream(path_ + name_ + ".bytes", FileMode.Open);
            // Uses the default UTF-8 encoding for ReadString, unlike the MapList reader.
            BinaryReader br = new BinaryReader(fs);
                if (null == br) {
                    return false;
                }

             // The first Int32 is the file version, kept in NowVer; none of the readers here
             // branch on it.
             int nVer = br.ReadInt32();
             CMapDataManager.GetInstance.NowVer = nVer;

             // Each reader consumes its section and leaves the stream at the start of the next, so
             // this order is the file layout. LoadMap must come before LoadBattleMap, which looks
             // up battle monsters by the zone ID that LoadMap stores.
             LoadMap(br);
             LoadMonsterName(br);
             LoadSoundInfo(br);
             LoadNpcName(br);
             LoadControlTrigger(br);
             LoadActionTrigger(br);
             LoadBoxTrigger(br);
             LoadCameraTrigger(br);
             LoadEventObj(br);
             LoadBattleMap(br);
             LoadStartPoint(br);

             // These sections follow the start points; LoadFogAmbient consumes no bytes, so the
             // event position section is the last one read.
             LoadNpcID(br);
             LoadTalkEvent(br);
             LoadNoCreateObj(br);
             LoadEventPosition(br);
             LoadFogAmbient(br);

             br.Close();

             fs.Dispose();
             fs.Close();

            return true;
        }
        /// <summary>
        /// 맵 데이터 정보 로딩
        /// </summary>
        private void LoadMap(BinaryReader br_) {
            // Zone header: name, uint ID, int type, position xyz, rotation as x,y,z,w, scale xyz
            // (10 floats in all), then clear type, town ID, region and world IDs, a hidden-object
            // string and minutes.
            CMapDataManager.GetInstance.MemZone.Name = br_.ReadString();
            CMapDataManager.GetInstance.MemZone.ID = br_.ReadUInt32();            
            CMapDataManager.GetInstance.MemZone.Type = br_.ReadInt32();
            CMapDataManager.GetInstance.MemZone.Pos.x = br_.ReadSingle();
            CMapDataManager.GetInstance.MemZone.Pos.y = br_.ReadSingle();
            CMapDataManager.GetInstance.MemZone.Pos.z = br_.ReadSingle(); 
            CMapDataManager.GetInstance.MemZone.Rotate.x = br_.ReadSingle(); 
            CMapDataManager.GetInstance.MemZone.Rotate.y = br_.ReadSingle(); 
            CMapDataManager.GetInstance.MemZone.Rotate.z = br_.ReadSingle(); 
            CMapDataManager.GetInstance.MemZone.Rotate.w = br_.ReadSingle(); 
            CMapDataManager.GetInstance.MemZone.Scale.x = br_.ReadSingle(); 
            CMapDataManager.GetInstance.MemZone.Scale.y = br_.ReadSingle(); 
            CMapDataManager.GetInstance.MemZone.Scale.z = br_.ReadSingle(); 
            CMapDataManager.GetInstance.MemZone.ClearType = br_.ReadInt32();
            CMapDataManager.GetInstance.MemZone.TownID = br_.ReadInt32();
            CMapDataManager.GetInstance.MemZone.RegionID = br_.ReadUInt32();
            CMapDataManager.GetInstance.MemZone.WorldID = br_.ReadUInt32();
            CMapDataManager.GetInstance.MemZone.HideObjects = br_.ReadString();       
            CMapDataManager.GetInstance.MemZone.Minute = br_.ReadInt32();
        }

        /// <summary>
        /// 몬스터 데이터 로드
        /// </summary>
        public void LoadMonsterName(BinaryReader br_) {
            // Get-or-create then clear: the list under "MonsterData" is reused across loads, so a
            // new map replaces the old records instead of appending to them. The same pattern
            // opens every keyed section below except the start points.
            if (false == CMapDataManager.GetInstance.MemObjDB.ContainsKey("MonsterData")) {
                CMapDataManager.GetInstance.MemObjDB["MonsterData"] = new List<IMapObject>();
            }
            CMapDataManager.GetInstance.MemObjDB["MonsterData"].Clear();

            // Each monster record is an int ID followed by a name string.
            int nCount = br_.ReadInt32();
            for (int i = 0; i < nCount; ++i) {
                MonsterData item = new MonsterData();
                item.ID = br_.ReadInt32();
                item.Name = br_.ReadString();
                CMapDataManager.GetInstance.MemObjDB["MonsterData"].Add(item);
            }
        }
        /// <summary>
        /// 사운드 정보 로드
        /// </summary>
        private void LoadSoundInfo(BinaryReader br_) {
            if (false == CMapDataManager.GetInstance.MemObjDB.ContainsKey("SoundData")) {
                CMapDataManager.GetInstance.MemObjDB["SoundData"] = new List<IMapObject>();
            }
            CMapDataManager.GetInstance.MemObjDB["SoundData"].Clear();

            // Each sound record is a fixed block: ID, name, 10 transform floats, four one-byte
            // flags, an int priority, three floats, an int rolloff, then five more floats.
            int nCount = br_.ReadInt32();
            for (int i = 0; i < nCount; ++i) {
                SoundData data = new SoundData();
                // The ID is stored as a signed Int32 and reinterpreted as uint, so -1 in the file
                // becomes 4294967295.
                data.UniqueID = (uint)br_.ReadInt32();
                data.Name = br_.ReadString();
                data.Position.x = br_.ReadSingle();
                data.Position.y = br_.ReadSingle();
                data.Position.z = br_.ReadSingle();
                data.Rotate.x = br_.ReadSingle();
                data.Rotate.y = br_.ReadSingle();
                data.Rotate.z = br_.ReadSingle();
                data.Rotate.w = br_.ReadSingle();
                data.Scale.x = br_.ReadSingle();
                data.Scale.y = br_.ReadSingle();
                data.Scale.z = br_.ReadSingle();
                data.Mute = br_.ReadBoolean();
                data.BypassEffects = br_.ReadBoolean();
                data.PlayOnAwake = br_.ReadBoolean();
                data.Loop = br_.ReadBoolean();
                data.Priority = br_.ReadInt32();
                data.Volume = br_.ReadSingle();
                data.Pitch = br_.ReadSingle();
                data.DopplerLevel = br_.ReadSingle();
                data.VolumeRolloff = br_.ReadInt32();
                data.PanLevel = br_.ReadSingle();
                data.Spread = br_.ReadSingle();
                data.MinDistance = br_.ReadSingle();
                data.MaxDistance = br_.ReadSingle();
                data.Pan2D = br_.ReadSingle();

                CMapDataManager.GetInstance.MemObjDB["SoundData"].Add(data);
            }
        }
        /// <summary>
        /// NPC 데이터 로드
        /// </summary>
        public void LoadNpcName(BinaryReader br_) {
            if (false == CMapDataManager.GetInstance.MemObjDB.ContainsKey("NpcData")) {
                CMapDataManager.GetInstance.MemObjDB["NpcData"] = new List<IMapObject>();
            }
            CMapDataManager.GetInstance.MemObjDB["NpcData"].Clear();

            // NPC records mirror monster records: an int ID and a name string.
            int nCount = br_.ReadInt32();
            for (int i = 0; i < nCount; ++i) {
                NpcObjData item = new NpcObjData();
                item.ID = br_.ReadInt32();
                item.Name = br_.ReadString();
                CMapDataManager.GetInstance.MemObjDB["NpcData"].Add(item);
            }
        }
        /// <summary>
        /// 컨트롤 트리거 정보 로딩
        /// </summary>
        public void LoadControlTrigger(BinaryReader br_) {
            if (false == CMapDataManager.GetInstance.MemObjDB.ContainsKey("ControlTriggerData")) {
                CMapDataManager.GetInstance.MemObjDB["ControlTriggerData"] = new List<IMapObject>();
            }
            CMapDataManager.GetInstance.MemObjDB["ControlTriggerData"].Clear();

            // Control trigger record: event ID, check ID string, party check, popup event ID, 10
            // transform floats, radius, type, then a length-prefixed quest ID list, a
            // length-prefixed item ID list and a condition ID.
            int nCount = br_.ReadInt32();
            for (int i = 0; i < nCount; ++i) {
                ControlTriggerData data = new ControlTriggerData();
                data.EventID = br_.ReadInt32();
                data.CheckID = br_.ReadString();
                data.CheckParty = br_.ReadInt32();
                data.PopupEventID = br_.ReadInt32();
                data.Position.x = br_.ReadSingle();
                data.Position.y = br_.ReadSingle();
                data.Position.z = br_.ReadSingle();
                data.Rotate.x = br_.ReadSingle();
                data.Rotate.y = br_.ReadSingle();
                data.Rotate.z = br_.ReadSingle();
                data.Rotate.w = br_.ReadSingle();
                data.Scale.x = br_.ReadSingle();
                data.Scale.y = br_.ReadSingle();
                data.Scale.z = br_.ReadSingle();
                data.Radius = br_.ReadSingle();
                data.Type = br_.ReadInt32();

                int nQuestcount = br_.ReadInt32();
                // The quest and item arrays are always allocated here, as zero-length when the
                // count is 0, unlike the box trigger reader, which leaves them unset in that case.
                data.QuestID = new int[nQuestcount];
                for(int j=0; j<nQuestcount; ++j) {
                    data.QuestID[j] = br_.ReadInt32();
                }

                int nItemscount = br_.ReadInt32();
                data.ItemID = new int[nItemscount];
                for (int j = 0; j < nItemscount; ++j) {
                    data.ItemID[j] = br_.ReadInt32();
                }

                data.ConditionEntID = br_.ReadInt32();

                CMapDataManager.GetInstance.MemObjDB["ControlTriggerData"].Add(data);
            }

            
        }

        /// <summary>
        /// 액션 트리거 정보 로딩
        /// </summary>
        public void LoadActionTrigger(BinaryReader br_) {
            if (false == CMapDataManager.GetInstance.MemObjDB.ContainsKey("ActionTriggerData")) {
                CMapDataManager.GetInstance.MemObjDB["ActionTriggerData"] = new List<IMapObject>();
            }
            CMapDataManager.GetInstance.MemObjDB["ActionTriggerData"].Clear();
            
            // Each action trigger is a common header followed by a tail whose fields depend on
            // Type, so the switch below must read exactly the fields written for each type.
            int nCount = br_.ReadInt32();
            for (int i = 0; i < nCount; ++i) {
                ActionTriggerData data = new ActionTriggerData();
                data.CheckID = br_.ReadString();

                // EndID arrives as comma-separated integers such as "1,3"; each entry must parse
                // as an int, so an empty entry makes int.Parse throw.
                string strEndID = br_.ReadString();
                data.EndID.SetAll(false);
                string[] strResult = strEndID.Trim().Split(',');

                foreach (string strErray in strResult) {
                    int nEndtValue = int.Parse(strErray);
                    // Entries of 0 or less are ignored. A value v sets bit 32 - v, so 1 maps to
                    // bit 31 and 32 maps to bit 0; a value above 32 gives a negative index, which
                    // Set rejects with an exception.
                    if (0 < nEndtValue) {
                        data.EndID.Set(32 - nEndtValue, true);
                    }
                }

                // CopyTo packs bit i into bit i mod 8 of byte i / 8, so EndID may hold at most 32
                // bits. BitConverter reads the four bytes in the platform's byte order; on a
                // little-endian platform bit i becomes bit i of uEndID, so "1,3" sets bits 31 and
                // 29 and gives 0xA0000000.
                byte[] tempData = new byte[4];
                data.EndID.CopyTo(tempData, 0);
                data.uEndID = System.BitConverter.ToUInt32(tempData, 0);

                // After EndID come the loop and skip flags, the object type, the object ID (a
                // signed Int32 reinterpreted as uint) and the type that selects the tail.
                data.Loop = br_.ReadBoolean();
                data.Skip = br_.ReadBoolean();
                data.ObjectType = br_.ReadInt32();
                data.ObjectID = (uint)br_.ReadInt32();
                data.Type = br_.ReadInt32();
                
                // Type 0 and any value outside 1 to 14 read no tail; a file that writes tail
                // fields for such a type would shift every later read.
                switch (data.Type) {
                    case 0:
                        break;
                    // Type 1 is the only type that reads a speed, and it reads its two strings
                    // around the speed, delay and event fields.
                    case 1:
                        data.TypeValue = br_.ReadString();
                        data.Speed = br_.ReadSingle();
                        data.DelayTime = br_.ReadSingle();
                        data.EventID = br_.ReadInt32();
                        data.TypeValue2 = br_.ReadString();
                        break;
                    // Type 2 puts the delay and event ID before its string, whereas types 4 to 7
                    // and 9 read the string first; the field order differs even where the field
                    // set is the same.
                    case 2:
                        data.DelayTime = br_.ReadSingle();
                        data.EventID = br_.ReadInt32();
                        data.TypeValue = br_.ReadString();
                        break;
                    case 3:
                        data.TypeValue = br_.ReadString();
                        break;
                    case 4:
                        data.TypeValue = br_.ReadString();
                        data.DelayTime = br_.ReadSingle();
                        data.EventID = br_.ReadInt32();
                        break;
                    case 5:
                        data.TypeValue = br_.ReadString();
                        data.DelayTime = br_.ReadSingle();
                        data.EventID = br_.ReadInt32();
                        break;
                    case 6:
                        data.TypeValue = br_.ReadString();
                        data.DelayTime = br_.ReadSingle();
                        data.EventID = br_.ReadInt32();
                        break;
                    case 7:
                        data.TypeValue = br_.ReadString();
                        data.DelayTime = br_.ReadSingle();
                        data.EventID = br_.ReadInt32();
                        break;
                    case 8:
                        data.TypeValue = br_.ReadString();
                        break;
                    case 9:
                        data.TypeValue = br_.ReadString();
                        data.DelayTime = br_.ReadSingle();
                        data.EventID = br_.ReadInt32();
                        break;
                    // Type 10 has no string; types 11 and 13 read a string and an event ID with no
                    // delay.
                    case 10:
                        data.DelayTime = br_.ReadSingle();
                        data.EventID = br_.ReadInt32();
                        break;
                    case 11:
                        data.TypeValue = br_.ReadString();
                        data.EventID = br_.ReadInt32();
                        break;
                    // Type 12 reads the delay first, then two strings, then the event ID; type 14
                    // reads only two strings.
                    case 12:
                        data.DelayTime = br_.ReadSingle();
                        data.TypeValue = br_.ReadString();
                        data.TypeValue2 = br_.ReadString();
                        data.EventID = br_.ReadInt32();
                        break;
                    case 13:
                        data.TypeValue = br_.ReadString();
                        data.EventID = br_.ReadInt32();
                        break;
                    case 14:
                        data.TypeValue = br_.ReadString();
                        data.TypeValue2 = br_.ReadString();
                        break;
                }

                CMapDataManager.GetInstance.MemObjDB["ActionTriggerData"].Add(data);
            }
        }

        /// <summary>
        /// 박스 트리거 정보 로딩
        /// </summary>
        public void LoadBoxTrigger(BinaryReader br_) {
            if (false == CMapDataManager.GetInstance.MemObjDB.ContainsKey("BoxTriggerData")) {
                CMapDataManager.GetInstance.MemObjDB["BoxTriggerData"] = new List<IMapObject>();
            }
            CMapDataManager.GetInstance.MemObjDB["BoxTriggerData"].Clear();

            // Box trigger record: event ID, check ID string, party check, 10 transform floats, two
            // length-prefixed int lists and a condition ID. It has no popup ID, radius or type,
            // unlike the control trigger.
            int nCount = br_.ReadInt32();
            for (int i = 0; i < nCount; ++i) {
                BoxTriggerData data = new BoxTriggerData();
                data.EventID = br_.ReadInt32();
                data.CheckID = br_.ReadString();
                data.CheckParty = br_.ReadInt32();
                data.Position.x = br_.ReadSingle();
                data.Position.y = br_.ReadSingle();
                data.Position.z = br_.ReadSingle();
                data.Rotate.x = br_.ReadSingle();
                data.Rotate.y = br_.ReadSingle();
                data.Rotate.z = br_.ReadSingle();
                data.Rotate.w = br_.ReadSingle();
                data.Scale.x = br_.ReadSingle();
                data.Scale.y = br_.ReadSingle();
                data.Scale.z = br_.ReadSingle();

                int nQuestCount = br_.ReadInt32();
                // A count of 0 leaves QuestID, and ItemID below, as the new object left it rather
                // than a zero-length array; the count Int32 is still consumed.
                if(0<nQuestCount) {
                    data.QuestID = new int[nQuestCount];
                    for(int j=0; j<nQuestCount; ++j) {
                        data.QuestID[j] = br_.ReadInt32();
                    }
                }

                int nEntCount = br_.ReadInt32();
                if (0 < nEntCount) {
                    data.ItemID = new int[nEntCount];
                    for (int j = 0; j < nEntCount; ++j) {
                        data.ItemID[j] = br_.ReadInt32();
                    }
                }

                data.ConditionEntID = br_.ReadInt32();

                CMapDataManager.GetInstance.MemObjDB["BoxTriggerData"].Add(data);
            }
        }

        /// <summary>
        /// 카메라 트리거 정보 로딩
        /// </summary>
        public void LoadCameraTrigger(BinaryReader br_) {
            if (false == CMapDataManager.GetInstance.MemObjDB.ContainsKey("CameraObjectData")) {
                CMapDataManager.GetInstance.MemObjDB["CameraObjectData"] = new List<IMapObject>();
            }
            CMapDataManager.GetInstance.MemObjDB["CameraObjectData"].Clear();

            // Camera records: name, ID, position, rotation x,y,z,w, then object type and object
            // ID; unlike most sections, there is no scale.
            int nCount = br_.ReadInt32();
            for (int i = 0; i < nCount; ++i) {
                CameraObjectData data = new CameraObjectData();
                data.Name = br_.ReadString();
                data.UniqueID = (uint)br_.ReadInt32();
                data.Position.x = br_.ReadSingle();
                data.Position.y = br_.ReadSingle();
                data.Position.z = br_.ReadSingle();
                data.Rotate.x = br_.ReadSingle();
                data.Rotate.y = br_.ReadSingle();
                data.Rotate.z = br_.ReadSingle();
                data.Rotate.w = br_.ReadSingle();
                data.ObjectType = br_.ReadInt32();
                data.ObjectID = br_.ReadInt32();

                CMapDataManager.GetInstance.MemObjDB["CameraObjectData"].Add(data);
            }
        }

        /// <summary>
        /// 이벤트 오브젝트 정보 로딩
        /// </summary>
        public void LoadEventObj(BinaryReader br_) {
            if (false == CMapDataManager.GetInstance.MemObjDB.ContainsKey("EventObjData")) {
                CMapDataManager.GetInstance.MemObjDB["EventObjData"] = new List<IMapObject>();
            }
            CMapDataManager.GetInstance.MemObjDB["EventObjData"].Clear();

            // Event object record: ID, type, name, 10 transform floats, a button name string, a
            // radius and a center point.
            int nCount = br_.ReadInt32();
            for (int i = 0; i < nCount; ++i) {
                EventObjData data = new EventObjData();
                data.UniqueID = (uint)br_.ReadInt32();
                data.Type = br_.ReadInt32();
                data.Name = br_.ReadString();
                data.Position.x = br_.ReadSingle();
                data.Position.y = br_.ReadSingle();
                data.Position.z = br_.ReadSingle();
                data.Rotate.x = br_.ReadSingle();
                data.Rotate.y = br_.ReadSingle();
                data.Rotate.z = br_.ReadSingle();
                data.Rotate.w = br_.ReadSingle();
                data.Scale.x = br_.ReadSingle();
                data.Scale.y = br_.ReadSingle();
                data.Scale.z = br_.ReadSingle();
                data.BtnName = br_.ReadString();
                data.Radius = br_.ReadSingle();
                data.Center.x = br_.ReadSingle();
                data.Center.y = br_.ReadSingle();
                data.Center.z = br_.ReadSingle();

                CMapDataManager.GetInstance.MemObjDB["EventObjData"].Add(data);
            }
        }
        /// <summary>
        /// 전투맵 정보 로딩
        /// </summary>
        public void LoadBattleMap(BinaryReader br_) {
            // The count sets how many "BattleMapData"+index keys are in use; for example, 3 gives
            // BattleMapData0 to BattleMapData2. Each of those lists is created if needed and
            // cleared, while keys at higher indexes keep what they held.
            int nBattleMapCount = br_.ReadInt32();
            CMapDataManager.GetInstance.MemBattleMapSettingCount = nBattleMapCount;

            for(int i=0; i<nBattleMapCount; ++i) {
                if(false == CMapDataManager.GetInstance.MemObjDB.ContainsKey("BattleMapData"+i)) {
                    CMapDataManager.GetInstance.MemObjDB["BattleMapData"+i] = new List<IMapObject>();
                }

                CMapDataManager.GetInstance.MemObjDB["BattleMapData" + i].Clear();
            }

            // Battle map records are kept only when the zone ID has an entry in the battle map
            // monster table; otherwise they are read past. The zone's uint ID is cast to int for the
            // lookup.
            if (CBattleMapDataManager.GetInstance.BattleMapMonsterData.ContainsKey((int)CMapDataManager.GetInstance.MemZone.ID)) {
                // Monster stats come from the battle map table, not the file. Each battle map
                // takes the next four entries, so map n uses entries 4n to 4n+3, and the list
                // needs at least four entries per battle map or the index runs past its end.
                List<CBattleMapMonsterData> listBattleMapMonsterData = CBattleMapDataManager.GetInstance.BattleMapMonsterData[(int)CMapDataManager.GetInstance.MemZone.ID];
                int nCount = 0;
                

                for(int n=0; n<nBattleMapCount; ++n) {
                    BattleMapData data = new BattleMapData();
                    // Only the map ID is read before the monster stats are copied; the file
                    // supplies just the positions and directions that follow.
                    data.ID = br_.ReadInt32();
                    {
                        for (int i = 0; i < 4; ++i) {
                            data.ArryMonster.Add(listBattleMapMonsterData[nCount].MonsterID);
                            data.ArryMonsterBooty.Add(listBattleMapMonsterData[nCount].MonsterDropItem);
                            data.ArryMonsterIsBoss.Add(listBattleMapMonsterData[nCount].MonsterIsBoss);
                            data.ArryMonsterHp.Add(listBattleMapMonsterData[nCount].MonsterHp);
                            data.ArryMonsterAttack.Add(listBattleMapMonsterData[nCount].MonsterAttack);
                            data.ArryMonsterDefense.Add(listBattleMapMonsterData[nCount].MonsterDefense);
                            data.ArryMonsterIncreaseAct.Add(listBattleMapMonsterData[nCount].MonsterIncreaseAct);
                            data.ArryMonsterMissProb.Add(listBattleMapMonsterData[nCount].MonsterMissProb);
                            data.ArryMonsterAttributeValue.Add(listBattleMapMonsterData[nCount].MonsterAttributeValue);
                            data.ArryMonsterScale.Add(listBattleMapMonsterData[nCount].MonsterScale);
                            data.ArryMonsterScaleType.Add(listBattleMapMonsterData[nCount].MonsterScaleType);
                            ++nCount;
                        }
                    }
                    // There are four slots each for monster position, monster forward, player
                    // position and player forward, three floats apiece: 4 × 4 × 3 = 48 floats per
                    // battle map. The vector arrays must already hold at least four elements.
                    for (int i = 0; i < 4; ++i) {
                        data.vMonsterPos[i].x = br_.ReadSingle();
                        data.vMonsterPos[i].y = br_.ReadSingle();
                        data.vMonsterPos[i].z = br_.ReadSingle();
                    }
                    for (int i = 0; i < 4; ++i) {
                        data.vMonsterForward[i].x = br_.ReadSingle();
                        data.vMonsterForward[i].y = br_.ReadSingle();
                        data.vMonsterForward[i].z = br_.ReadSingle();
                    }
                    for (int i = 0; i < 4; ++i) {
                        data.vPlayerPos[i].x = br_.ReadSingle();
                        data.vPlayerPos[i].y = br_.ReadSingle();
                        data.vPlayerPos[i].z = br_.ReadSingle();
                    }
                    for (int i = 0; i < 4; ++i) {
                        data.vPlayerForward[i].x = br_.ReadSingle();
                        data.vPlayerForward[i].y = br_.ReadSingle();
                        data.vPlayerForward[i].z = br_.ReadSingle();
                    }

                    // Record n goes into the list under key BattleMapData+n, one record per list.
                    string StrKeyName = "BattleMapData" + n;
                    CMapDataManager.GetInstance.MemObjDB[StrKeyName].Add(data);
                }
            } else {
                // With no table entry for the zone, each record is still consumed (one Int32 ID
                // plus the 48 floats), so the next section starts at the right offset; no
                // BattleMapData list gets records.
                for (int n = 0; n < nBattleMapCount; ++n) {
                    br_.ReadInt32();
                    for (int i = 0; i < 48; ++i) {
                        br_.ReadSingle();
                    }
                }
            }
        }

        /// <summary>
        /// 통신기 정보 로딩
        /// </summary>
        public void LoadTalkEvent(BinaryReader br_) {
            if (false == CMapDataManager.GetInstance.MemObjDB.ContainsKey("TalkEventData")) {
                CMapDataManager.GetInstance.MemObjDB["TalkEventData"] = new List<IMapObject>();
            }
            CMapDataManager.GetInstance.MemObjDB["TalkEventData"].Clear();

            // Each talk event has a type, ID, title and text. Type 3 adds a time, an image type
            // and an image number, type 4 adds only a time, and other types add nothing.
            int nCount = br_.ReadInt32();
            for (int i = 0; i < nCount; ++i) {
                TalkEventData data = new TalkEventData();
                data.Type = br_.ReadInt32();
                data.UniqueID = (uint)br_.ReadInt32();
                data.Title = br_.ReadString();
                data.Text = br_.ReadString();

                if (3 == data.Type) {
                    data.Time = br_.ReadSingle();
                    data.ImgType = br_.ReadInt32();
                    data.ImgNum = br_.ReadInt32();
                } else if (4 == data.Type) {
                    data.Time = br_.ReadSingle();
                }

                CMapDataManager.GetInstance.MemObjDB["TalkEventData"].Add(data);
            }
        }
        /// <summary>
        /// 캐릭터 정보 로딩
        /// </summary>
        public void LoadNoCreateObj(BinaryReader br_) {
            if (false == CMapDataManager.GetInstance.MemObjDB.ContainsKey("NoCreateObjData")) {
                CMapDataManager.GetInstance.MemObjDB["NoCreateObjData"] = new List<IMapObject>();
            }
            CMapDataManager.GetInstance.MemObjDB["NoCreateObjData"].Clear();

            // Record: object type, ID, name, then 10 transform floats.
            int nCount = br_.ReadInt32();
            for (int i = 0; i < nCount; ++i) {
                NoCreateObjData data = new NoCreateObjData();
                data.ObjType = br_.ReadInt32();
                data.UniqueID = (uint)br_.ReadInt32();
                data.Name = br_.ReadString();
                data.Position.x = br_.ReadSingle();
                data.Position.y = br_.ReadSingle();
                data.Position.z = br_.ReadSingle();
                data.Rotate.x = br_.ReadSingle();
                data.Rotate.y = br_.ReadSingle();
                data.Rotate.z = br_.ReadSingle();
                data.Rotate.w = br_.ReadSingle();
                data.Scale.x = br_.ReadSingle();
                data.Scale.y = br_.ReadSingle();
                data.Scale.z = br_.ReadSingle();

                CMapDataManager.GetInstance.MemObjDB["NoCreateObjData"].Add(data);
            }
        }
        /// <summary>
        /// 이벤트 요정 정보
        /// </summary>
        public void LoadEventPosition(BinaryReader br_) {
            if (false == CMapDataManager.GetInstance.MemObjDB.ContainsKey("EventPositionData")) {
                CMapDataManager.GetInstance.MemObjDB["EventPositionData"] = new List<IMapObject>();
            }
            CMapDataManager.GetInstance.MemObjDB["EventPositionData"].Clear();

            // Record: ID followed by 10 transform floats, with no name.
            int nCount = br_.ReadInt32();
            for (int i = 0; i < nCount; ++i) {
                EventPositionData data = new EventPositionData();
                data.UniqueID = (uint)br_.ReadInt32();
                data.Position.x = br_.ReadSingle();
                data.Position.y = br_.ReadSingle();
                data.Position.z = br_.ReadSingle();
                data.Rotate.x = br_.ReadSingle();
                data.Rotate.y = br_.ReadSingle();
                data.Rotate.z = br_.ReadSingle();
                data.Rotate.w = br_.ReadSingle();
                data.Scale.x = br_.ReadSingle();
                data.Scale.y = br_.ReadSingle();
                data.Scale.z = br_.ReadSingle();

                CMapDataManager.GetInstance.MemObjDB["EventPositionData"].Add(data);
            }
        }
        /// <summary>
        /// 스타트 포인트 정보 로딩
        /// </summary>
        public void LoadStartPoint(BinaryReader br_) {

            // Start points differ from the other sections: the list is created and cleared only
            // when the count is above 0. A map with 0 start points leaves any earlier StartPoint
            // records in place, and the key may not exist at all.
            int nStartPoint = br_.ReadInt32();
            if(nStartPoint>0) {
                if (false == CMapDataManager.GetInstance.MemObjDB.ContainsKey("StartPoint")) {
                    CMapDataManager.GetInstance.MemObjDB["StartPoint"] = new List<IMapObject>();
                }
                CMapDataManager.GetInstance.MemObjDB["StartPoint"].Clear();
            }

            for(int n=0; n<nStartPoint; ++n) {
                StartPoint data = new StartPoint();
                // Each start point holds four slots, read as position then forward for each slot
                // in turn: 24 floats per start point, interleaved unlike the battle map layout.
                for (int i = 0; i < 4; ++i) {
                    data.vStartPos[i].x = br_.ReadSingle();
                    data.vStartPos[i].y = br_.ReadSingle();
                    data.vStartPos[i].z = br_.ReadSingle();
                    data.vStartForward[i].x = br_.ReadSingle();
                    data.vStartForward[i].y = br_.ReadSingle();
                    data.vStartForward[i].z = br_.ReadSingle();
                }

                CMapDataManager.GetInstance.MemObjDB["StartPoint"].Add(data);
            }

        }
        /// <summary>
        /// 클라컬량에서 불러내는 NPC 정보
        /// </summary>
        public void LoadNpcID(BinaryReader br_) {
            if (false == CMapDataManager.GetInstance.MemObjDB.ContainsKey("NpcID")) {
                CMapDataManager.GetInstance.MemObjDB["NpcID"] = new List<IMapObject>();
            }
            CMapDataManager.GetInstance.MemObjDB["NpcID"].Clear();

            // Record: ID, position, rotation, an int culling mask, then field of view, near, far
            // and depth floats, 52 bytes per record.
            int nCount = br_.ReadInt32();
            for (int i = 0; i < nCount; ++i) {
                NpcID data = new NpcID();
                data.ID = br_.ReadInt32();
                data.Pos.x = br_.ReadSingle();
                data.Pos.y = br_.ReadSingle();
                data.Pos.z = br_.ReadSingle();
                // The rotation is read in w,x,y,z order, unlike the x,y,z,w order used by every
                // other section in this file.
                data.Rotation.w = br_.ReadSingle();
                data.Rotation.x = br_.ReadSingle();
                data.Rotation.y = br_.ReadSingle();
                data.Rotation.z = br_.ReadSingle();
                data.CullingMask = br_.ReadInt32();
                data.Fov = br_.ReadSingle();
                data.Near = br_.ReadSingle();
                data.Far = br_.ReadSingle();
                data.Depth = br_.ReadSingle();

                CMapDataManager.GetInstance.MemObjDB["NpcID"].Add(data);
            }
        }
        public void LoadFogAmbient(BinaryReader br_) {
        }
        #endregion

        #region Help
        /// <summary>
        /// string string_을 Vector3으로 변환해주는 함수
        /// </summary>
        private Vector3 ToVector3(string value_) {
            // Drops the first and last character, so "(1.5,2,3)" becomes "1.5,2,3" and yields
            // (1.5, 2, 3). The string needs at least two characters and three comma-separated
            // parts; extra parts are ignored. float.Parse uses the current culture, so the decimal
            // separator follows it.
            int Size = value_.Length;

            value_ = value_.Substring(1, Size - 2);
            string[] results = value_.Split(',');

            Vector3 vec3 = new Vector3(float.Parse(results[0]), float.Parse(results[1]), float.Parse(results[2]));

            return vec3;
        }
        /// <summary>
        /// string string_을 Vector4으로 변환해주는 함수
        /// </summary>
        private Vector4 ToVector4(string value_) {
            // Same trimming as ToVector3, but four parts are needed: "(0,0,0,1)" gives (0, 0, 0,
            // 1).
            int Size = value_.Length;

            value_ = value_.Substring(1, Size - 2);
            string[] results = value_.Split(',');

            Vector4 vec4 = new Vector4(float.Parse(results[0]), float.Parse(results[1]), float.Parse(results[2]), float.Parse(results[3]));

            return vec4;
        }
        /// <summary>
        /// string string_을 Quaternion으로 변환해주는 함수
        /// </summary>
        private Quaternion ToQuaternion(string value_) {
            // The parts map in order to x, y, z and w, so "(0,0,0,1)" gives the identity rotation.
            int Size = value_.Length;

            value_ = value_.Substring(1, Size - 2);
            string[] results = value_.Split(',');

            Quaternion quat = new Quaternion(float.Parse(results[0]), float.Parse(results[1]), float.Parse(results[2]), float.Parse(results[3]));

            return quat;
        }

        #endregion
    }
}
