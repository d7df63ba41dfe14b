/*
 * Builds a first-in-first-out queue of player position sets from map data: first one set per
 * StartPoint entry, then one per BattleMapData object for consecutive waves. Each set lists
 * positions by slot index, and every entry faces -Vector3.forward. Callers read the front set with
 * PeekAutoData, remove it with PopAutoData, and use IsEmpty to stop before the queue runs out.
 * Release clears the queue and sets it to null, so any later call to Peek, Pop or IsEmpty throws a
 * NullReferenceException.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ObleBex
{
    public struct CDungeonAutoMoveData
    {
        public ushort   MemSlot;
        public Vector3  MemStartPosition;
        public Vector3  MemStartForward;
        public CDungeonAutoMoveData(ushort slot_, Vector3 startposition_, Vector3 startforward_)
        {
            MemSlot = slot_;
            MemStartPosition = startposition_;
            MemStartForward = startforward_;
        }

        /// <summary>
        /// Comparison for List.Sort that orders entries by ascending slot; for example, slots 2, 0,
        /// 1 become 0, 1, 2.
        /// </summary>
        public static int Sort(CDungeonAutoMoveData a, CDungeonAutoMoveData b)
        {
            return a.MemSlot > b.MemSlot ? 1 : (a.MemSlot == b.MemSlot) ? 0 : -1;
        }
    }

    public class CDungeonAutoMove
    {
        /// <summary>
        /// Each queued list is one position set, in the order Initialize enqueued it.
        /// </summary>
        Queue<List<CDungeonAutoMoveData>>   MemAutoMoveDataList;

        public CDungeonAutoMove()
        {
            MemAutoMoveDataList = new Queue<List<CDungeonAutoMoveData>>();
        }

        public void Initialize()
        {
            if (CMapDataManager.GetInstance.MemObjDB.ContainsKey("StartPoint"))
            {
                // The foreach casts each element to StartPoint, so an element of any other type
                // throws InvalidCastException.
                foreach (StartPoint mapdata_ in CMapDataManager.GetInstance.MemObjDB["StartPoint"])
                {
                    List<CDungeonAutoMoveData> link_ = new List<CDungeonAutoMoveData>();

                    for (ushort vpos_index_ = 0; vpos_index_ < mapdata_.vStartPos.Length; ++vpos_index_)
                    {
                        // The array index becomes the slot, so slots are always 0..Length-1 in
                        // order and need no sort here.
                        link_.Add(new CDungeonAutoMoveData(vpos_index_, mapdata_.vStartPos[vpos_index_], -Vector3.forward));
                    }
                    MemAutoMoveDataList.Enqueue(link_);
                }
            }

            for (int wave = 0; wave < CMapDataManager.GetInstance.MemBattleMapSettingCount; ++wave)
            {
                if (!CMapDataManager.GetInstance.MemObjDB.ContainsKey("BattleMapData" + wave))
                {
                    // Stops at the first missing wave key, so later waves are skipped; with a
                    // count of 3 and only BattleMapData0 and BattleMapData2 present, only wave 0
                    // is read.
                    break;
                }

                List<IMapObject> mapObjList = CMapDataManager.GetInstance.MemObjDB["BattleMapData" + wave];
                for (int n = 0; n < mapObjList.Count; ++n)
                {
                    BattleMapData mapdata_ = mapObjList[n] as BattleMapData;
                    // Objects under the wave key that are not BattleMapData are skipped without
                    // error.
                    if (mapdata_ == null)
                    {
                        continue;
                    }

                    List<CDungeonAutoMoveData> link_ = new List<CDungeonAutoMoveData>();

                    for (ushort vpos_index_ = 0; vpos_index_ < mapdata_.vPlayerPos.Length; ++vpos_index_)
                    {
                        link_.Add(new CDungeonAutoMoveData(vpos_index_, mapdata_.vPlayerPos[vpos_index_], -Vector3.forward));
                    }
                    MemAutoMoveDataList.Enqueue(link_);
                }
            }
        }

        public void Release()
        {
            //@ 리스트 비워주기
            if (MemAutoMoveDataList != null)
            {
                MemAutoMoveDataList.Clear();
                MemAutoMoveDataList = null;
            }
        }

        /// <summary>
        /// 오토 무브 데이터를 가져온다.
        /// </summary>
        /// <returns></returns>
        public List<CDungeonAutoMoveData> PeekAutoData()
        {
            // Queue.Peek throws InvalidOperationException on an empty queue, so check IsEmpty
            // first.
            return MemAutoMoveDataList.Peek();
        }

        /// <summary>
        /// 리스트에서 어토 무브 데이터를 뺀다.
        /// </summary>
        /// <returns></returns>
        public List<CDungeonAutoMoveData> PopAutoData()
        {
            return MemAutoMoveDataList.Dequeue();
        }

        public bool IsEmpty()
        {
            return (MemAutoMoveDataList.Count <= 0);
        }

        #region === Seting 함수 (자동 세팅) ===

        /// <summary>
        /// Collects every transform under root_ whose name contains dummyName_ and parses its slot
        /// number from the name. Transforms whose number CPaserEX.StringToUInt16 cannot parse are
        /// skipped. The result uses world position and forward and is sorted by slot. It returns
        /// null, not an empty list, when nothing matches.
        /// </summary>
        List<CDungeonAutoMoveData> AddAutoMoveData(GameObject root_, string dummyName_)
        {
            List<CDungeonAutoMoveData> movedata_ = new List<CDungeonAutoMoveData>();

            // GetComponentsInChildren also returns root_'s own Transform, so the root itself can
            // match.
            foreach (var lp_trans in root_.GetComponentsInChildren<Transform>())
            {
                if (lp_trans.name.Contains(dummyName_))
                {
                    ushort slot_ = 0;
                    if (CPaserEX.StringToUInt16(lp_trans.name, dummyName_, ref slot_) == false)
                    {
                        continue;
                    }

                    movedata_.Add(new CDungeonAutoMoveData(slot_, lp_trans.position, lp_trans.forward));
                }
            }

            if (movedata_.Count == 0)
            {
                return null;
            }

            movedata_.Sort(CDungeonAutoMoveData.Sort);

            return movedata_;
        }

        #endregion
    }

}
