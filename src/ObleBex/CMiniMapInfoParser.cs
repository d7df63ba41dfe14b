/*
 * Reads a binary minimap file into CMapDataManager's MemMiniMapInfo dictionary, keyed by map ID.
 * LoadMiniMapInfo walks nested continent, zone and chunk counts. For each chunk record it fills
 * the size, ID, linked IDs and satiety, then passes the same BinaryReader to the portal, dungeon,
 * monster, NPC and destination readers in a fixed order. Each reader consumes its own
 * count-prefixed block, so the order of the calls must match the file layout exactly.
 */
using System;
using System.IO;
using UnityEngine;

namespace ObleBex
{
    public class CMiniMapInfoParser
    {
        private const string MemExt = ".xml";

        public CMiniMapInfoParser()
        {

        }

        /// <summary> 파일 읽기 </summary>
        public bool LoadMiniMapInfo(string name_, string path_)
        {
            // The file path is path_ + name_ + ".bytes", so path_ must end with a separator.
            // FileMode.Open throws if the file does not exist.
            FileStream FS = new FileStream(path_ + name_ + ".bytes", FileMode.Open);
            BinaryReader BR = new BinaryReader(FS);

            if (null == BR)
            {
                return false;
            }

            // The layout is count-prefixed at every level: an int32 continent count, then an int32
            // zone count for each continent, then an int32 chunk count for each zone.
            int _ContinentSize = BR.ReadInt32();

            for (int _ContinentCount = 0; _ContinentCount < _ContinentSize; _ContinentCount++)
            {
                int   _ZoneSize      = BR.ReadInt32();

                for (int _ZoneCount = 0; _ZoneCount < _ZoneSize; _ZoneCount++)
                {
                   
                    int   _ChunkSize     = BR.ReadInt32();

                    for (int _ChunkCount = 0; _ChunkCount < _ChunkSize; _ChunkCount++)
                    {
                        // Each chunk record starts with its map ID, read as an unsigned 32-bit
                        // value.
                        UInt32 _MapID = BR.ReadUInt32();

                        // A repeated map ID reuses its existing entry. Size, ID, NextID and
                        // Satiety are overwritten, while the portal, monster, NPC and destination
                        // lists are appended to.
                        if (CMapDataManager.GetInstance.MemMiniMapInfo.ContainsKey(_MapID) == false)
                        {
                            CMapDataManager.GetInstance.MemMiniMapInfo[_MapID] = new MiniMapInfo();
                        }

                        CMapDataManager.GetInstance.MemMiniMapInfo[_MapID].MapSize.x = BR.ReadSingle();
                        CMapDataManager.GetInstance.MemMiniMapInfo[_MapID].MapSize.y = BR.ReadSingle();
                        CMapDataManager.GetInstance.MemMiniMapInfo[_MapID].ID = _MapID;

                        // ReadString reads a length-prefixed string. Here it holds comma-separated
                        // integers; for example, "3,7" gives NextID {3, 7}.
                        String _NextID = BR.ReadString();

                        String[] _Num = _NextID.Split(',');

                        CMapDataManager.GetInstance.MemMiniMapInfo[_MapID].NextID = new int[_Num.Length];

                        for (int i = 0; i < _Num.Length; i++) 
                        {
                            // An empty field splits into one empty piece, which int.Parse rejects
                            // with an exception, as it does any non-integer piece.
                            CMapDataManager.GetInstance.MemMiniMapInfo[_MapID].NextID[i] = int.Parse(_Num[i]);
                        }
    

                        CMapDataManager.GetInstance.MemMiniMapInfo[_MapID].Satiety = BR.ReadSingle();
                        // These five readers must run in this order because each one consumes the
                        // next block of the stream. Swapping any two would misalign every later
                        // read.
                        LoadPortal(BR, _MapID);
                        LoadDungeonIn(BR, _MapID);
                        LoadMonsterInfo(BR, _MapID);
                        LoadNpcInfo(BR, _MapID);
                        LoadDestWayPointInfo(BR, _MapID);
                    }
                }
            }

            BR.Close();
            FS.Dispose();
            FS.Close();
            return true;
        }

        /// <summary> 포탈 정보 불러오기 </summary>
        public void LoadPortal(BinaryReader br_, UInt32 mapID_)
        {
            // The entry is created here if needed, so the method also works when called on its
            // own.
            if (CMapDataManager.GetInstance.MemMiniMapInfo.ContainsKey(mapID_) == false)
            {
                CMapDataManager.GetInstance.MemMiniMapInfo[mapID_] = new MiniMapInfo();
            }

            // Portal block: an int32 count, then for each portal a name, ID, zone, next zone,
            // range, position, rotation, scale and level.
            int iPortalCount = br_.ReadInt32();

            for (int i = 0; i < iPortalCount; i++)
            {
                PortalData ptmp = new PortalData();

                ptmp.Name            = br_.ReadString();
                ptmp.ID              = br_.ReadInt32();
                ptmp.ZoneID          = br_.ReadUInt32();
                ptmp.NextZone        = br_.ReadUInt32();
                ptmp.Range           = br_.ReadInt32();
                ptmp.Position.x      = br_.ReadSingle();
                ptmp.Position.y      = br_.ReadSingle();
                ptmp.Position.z      = br_.ReadSingle();

                // The rotation is stored as four floats in x, y, z, w order.
                ptmp.Rotate.x = br_.ReadSingle();
                ptmp.Rotate.y = br_.ReadSingle();
                ptmp.Rotate.z = br_.ReadSingle();
                ptmp.Rotate.w = br_.ReadSingle();

                ptmp.Scale.x = br_.ReadSingle();
                ptmp.Scale.y = br_.ReadSingle();
                ptmp.Scale.z = br_.ReadSingle();
                ptmp.Lv      = br_.ReadInt32();

                CMapDataManager.GetInstance.MemMiniMapInfo[mapID_].Portal.Add(ptmp);
            }
        }

        /// <summary> 던전 정보 불러오기 </summary>
        public void LoadDungeonIn(System.IO.BinaryReader br_, UInt32 mapID_)
        {
             // The dungeon block is a single int32 that is read only to move the stream on to the
             // monster block.
             br_.ReadInt32();
        }

        /// <summary> 몬스터 정보 불러오기 </summary>
        public void LoadMonsterInfo(BinaryReader br_, UInt32 mapID_)
        {
            if (CMapDataManager.GetInstance.MemMiniMapInfo.ContainsKey(mapID_) == false)
            {
                CMapDataManager.GetInstance.MemMiniMapInfo[mapID_] = new MiniMapInfo();
            }

            // Monster block: an int32 count, then for each monster three ints, a name, a type and
            // a position.
            int iMonsterCount = br_.ReadInt32();

            for (int i = 0; i < iMonsterCount; i++)
            {
                MonsterMapInfoData mtmp = new MonsterMapInfoData();
                
                mtmp.MonsterID   = br_.ReadInt32();
                // The unique ID is stored as an int32 and cast to uint, so negative values wrap;
                // for example, -1 becomes 4294967295.
                mtmp.UniqueID    = (uint)br_.ReadInt32();
                mtmp.BattleMapID = br_.ReadInt32();
                mtmp.Name        = br_.ReadString();
                mtmp.Type        = br_.ReadInt32();
                mtmp.Position.x  = br_.ReadSingle();
                mtmp.Position.y  = br_.ReadSingle();
                mtmp.Position.z  = br_.ReadSingle();

                CMapDataManager.GetInstance.MemMiniMapInfo[mapID_].Monster.Add(mtmp);
            }
        }

        /// <summary> NPC 정보 불러오기 </summary>
        public void LoadNpcInfo(BinaryReader br_, UInt32 mapID_)
        {
            if (CMapDataManager.GetInstance.MemMiniMapInfo.ContainsKey(mapID_) == false)
            {
                CMapDataManager.GetInstance.MemMiniMapInfo[mapID_] = new MiniMapInfo();
            }

            // Each NPC entry holds IDs, name, type, object name, position, rotation, scale,
            // forward, two talk strings, a back position and rotation, and two sound names.
            int iNpcCount = br_.ReadInt32();

            for (int i = 0; i < iNpcCount; i++)
            {
                NpcInfoData ntmp = new NpcInfoData();

                ntmp.NpcID    = br_.ReadInt32();
                ntmp.UniqueID = (uint)br_.ReadInt32();
                ntmp.Name     = br_.ReadString();
                ntmp.Type     = br_.ReadInt32();

                ntmp.NpcObjName = br_.ReadString();

                ntmp.Position.x = br_.ReadSingle();
                ntmp.Position.y = br_.ReadSingle();
                ntmp.Position.z = br_.ReadSingle();

                ntmp.Rotate.x = br_.ReadSingle();
                ntmp.Rotate.y = br_.ReadSingle();
                ntmp.Rotate.z = br_.ReadSingle();
                ntmp.Rotate.w = br_.ReadSingle();

                ntmp.Scale.x = br_.ReadSingle();
                ntmp.Scale.y = br_.ReadSingle();
                ntmp.Scale.z = br_.ReadSingle();

                ntmp.Forward.x = br_.ReadSingle();
                ntmp.Forward.y = br_.ReadSingle();
                ntmp.Forward.z = br_.ReadSingle();

                // Talk and SoundName are indexed directly, so NpcInfoData must already hold arrays
                // with at least two elements.
                ntmp.Talk[0] = br_.ReadString();
                ntmp.Talk[1] = br_.ReadString();

                ntmp.NpcBackPos.x = br_.ReadSingle();
                ntmp.NpcBackPos.y = br_.ReadSingle();
                ntmp.NpcBackPos.z = br_.ReadSingle();

                ntmp.NpcBackRot.x = br_.ReadSingle();
                ntmp.NpcBackRot.y = br_.ReadSingle();
                ntmp.NpcBackRot.z = br_.ReadSingle();
                ntmp.NpcBackRot.w = br_.ReadSingle();

                ntmp.SoundName[0] = br_.ReadString();
                ntmp.SoundName[1] = br_.ReadString();

                // The name and both talk lines read from the file are replaced by the text table
                // entry for NpcID. The file strings are still read so the stream position stays
                // correct.
                stNPCTextData _TabelData = COtherGameTextXml.GetInstance.GetNpcTextData(ntmp.NpcID);
                ntmp.Name = _TabelData.MemName;
                ntmp.Talk[0] = _TabelData.MemTalk00;
                ntmp.Talk[1] = _TabelData.MemTalk01;

                CMapDataManager.GetInstance.MemMiniMapInfo[mapID_].Npc.Add(ntmp);
            }
        }

        /// <summary> 도착 지점 정보 불러오기 </summary>
        public void LoadDestWayPointInfo(BinaryReader br_, UInt32 mapID_)
        {
            if (CMapDataManager.GetInstance.MemMiniMapInfo.ContainsKey(mapID_) == false)
            {
                CMapDataManager.GetInstance.MemMiniMapInfo[mapID_] = new MiniMapInfo();
            }

            // Destination block: an int32 count, then for each point an int32 ID, a zone ID stored
            // as a decimal string, a position, and four floats for the start angle, angle range,
            // and minimum and maximum distance.
            int iDestPointCount = br_.ReadInt32();

            for (int i = 0; i < iDestPointCount; i++)
            {
                DestWayPointData dtmp = new DestWayPointData();

                dtmp.ID = br_.ReadInt32();
                // UInt32.Parse throws if the string is empty, negative or not a number.
                dtmp.ZoneID = UInt32.Parse(br_.ReadString());

                dtmp.Position.x = br_.ReadSingle();
                dtmp.Position.y = br_.ReadSingle();
                dtmp.Position.z = br_.ReadSingle();

                dtmp.MemStartAngle  = br_.ReadSingle();
                dtmp.MemRangeAngle  = br_.ReadSingle();
                dtmp.MemDistanceMin = br_.ReadSingle();
                dtmp.MemDistanceMax = br_.ReadSingle();


                CMapDataManager.GetInstance.MemMiniMapInfo[mapID_].DestPoint.Add(dtmp);
            }
        }

    };
}
