/*
 * Turns each BattleMapData object, for consecutive waves, into one set of monster settings sorted
 * by booty value. It queues these sets for a battle to read in order. After building, it records
 * the queue size as the total, so the progress text is the number of dequeued sets over that
 * total. Release calls Release on each queued set before clearing the queue and setting it to
 * null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ObleBex
{
    public struct CBattleMonsterSettingData
    {
        public ushort       MemMonsterCode;
        public ushort       MemMonsterBooty;
        public Vector3      MemStartPosition;
        public Vector3      MemStartForward;
        public byte         MemIsBoss;
        public int          MemHp;
        public int          MemAttack;
        public int          MemDefense;
        public float        MemIncreaseAct;
        public ushort       MemMissProb;
        public byte         MemAttributeValue;
        public float        MemScale;
        public byte         MemScaleType;

        public CBattleMonsterSettingData(ushort monstercode_, ushort monsterbooty, Vector3 startposition_, Vector3 startforward_
            , byte isboss_, int hp_, int attack_, int defense_, float increaseAct_, ushort missProb_, byte attributeValue_, float scale_, byte scaletype_)
        {
            MemMonsterCode = monstercode_;
            MemMonsterBooty = monsterbooty;
            MemStartPosition = startposition_;
            MemStartForward = startforward_;
            MemIsBoss = isboss_;
            MemHp = hp_;
            MemAttack = attack_;
            MemDefense = defense_;
            MemIncreaseAct = increaseAct_;
            MemMissProb = missProb_;
            MemAttributeValue = attributeValue_;
            MemScale = scale_;
            MemScaleType = scaletype_;
        }

        /// <summary>
        /// Maps booty to a slot from 0 to 3 with (booty - 1) % 4; booty 6 gives 5 % 4 = 1. Booty 0
        /// gives -1 after promotion to int, and Convert.ToUInt16 then throws OverflowException.
        /// </summary>
        public ushort SLOT
        {
            get {
                return System.Convert.ToUInt16(((MemMonsterBooty - 1) % 4));
            }
        }

        /// <summary>
        /// 정렬
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int Sort(CBattleMonsterSettingData a, CBattleMonsterSettingData b)
        {
            // Orders by ascending booty value, not by monster code; equal booty values compare as
            // 0.
            return a.MemMonsterBooty > b.MemMonsterBooty ? 1 : (a.MemMonsterBooty == b.MemMonsterBooty) ? 0 : -1;
        }
    }

    public class CBattleSettingData
    {
        public List<CBattleMonsterSettingData> MemMonsterPosList;

        public CBattleSettingData()
        {
            MemMonsterPosList = new List<CBattleMonsterSettingData>();
        }

        public void Clear()
        {
            MemMonsterPosList.Clear();
        }

        /// <summary>
        /// After Release the list is null, so Clear on the same object throws.
        /// </summary>
        public void Release()
        {
            if (MemMonsterPosList != null)
            {
                MemMonsterPosList.Clear();
                MemMonsterPosList = null;
            }
        }
    }

	class CDungeonMonsterPosList {
        /// <summary>
        /// The number of sets queued when Initialize finished, not the number of waves; a wave
        /// holding two BattleMapData objects adds two.
        /// </summary>
        int                     MemMaxWaveCount;

        /// <summary>
        /// 몬스터 정보 셋팅 큐
        /// </summary>
        public Queue<CBattleSettingData> MemBattleSettingData;

        public CDungeonMonsterPosList()
        {
            MemBattleSettingData = new Queue<CBattleSettingData>();
        }

        public void Initialize()
        {
            for (int wave = 0; wave < CMapDataManager.GetInstance.MemBattleMapSettingCount; ++wave)
            {
                if (!CMapDataManager.GetInstance.MemObjDB.ContainsKey("BattleMapData" + wave))
                {
                    // The first missing wave key ends the scan, so no later waves are read.
                    break;
                }

                List<IMapObject> mapObjList = CMapDataManager.GetInstance.MemObjDB["BattleMapData" + wave];
                for (int n = 0; n < mapObjList.Count; ++n )
                {
                    BattleMapData mapdata_ = mapObjList[n] as BattleMapData;
                    if (mapdata_ == null)
                    {
                        continue;
                    }

                    CBattleSettingData battledata_ = new CBattleSettingData();

                    // The loop runs over vPlayerPos.Length, so every monster array must have at
                    // least that many entries or indexing throws IndexOutOfRangeException.
                    for (ushort vpos_index_ = 0; vpos_index_ < mapdata_.vPlayerPos.Length; ++vpos_index_)
                    {
                        // Convert.ToUInt16 throws OverflowException if a monster code or booty
                        // value does not fit in 0..65535.
                        battledata_.MemMonsterPosList.Add(
                            new CBattleMonsterSettingData(System.Convert.ToUInt16(mapdata_.ArryMonster[vpos_index_]),
                                                        System.Convert.ToUInt16(mapdata_.ArryMonsterBooty[vpos_index_]),
                                                        mapdata_.vMonsterPos[vpos_index_], Vector3.forward, mapdata_.ArryMonsterIsBoss[vpos_index_], mapdata_.ArryMonsterHp[vpos_index_], mapdata_.ArryMonsterAttack[vpos_index_], mapdata_.ArryMonsterDefense[vpos_index_], mapdata_.ArryMonsterIncreaseAct[vpos_index_], mapdata_.ArryMonsterMissProb[vpos_index_], mapdata_.ArryMonsterAttributeValue[vpos_index_], mapdata_.ArryMonsterScale[vpos_index_], mapdata_.ArryMonsterScaleType[vpos_index_]
                                                        ));
                    }

                    if( battledata_.MemMonsterPosList.Count == 0)
                    {
                        // A map with no player positions yields an empty set, which is dropped and
                        // adds nothing to the wave count.
                        continue;
                    }

                    battledata_.MemMonsterPosList.Sort(CBattleMonsterSettingData.Sort);
                    MemBattleSettingData.Enqueue(battledata_);
                }
            }

            // Set only here, so calling Initialize a second time without Release counts the sets
            // left from the first call too.
            MemMaxWaveCount = MemBattleSettingData.Count;
        }

        public void Release()
        {
            if (MemBattleSettingData != null)
            {
                foreach (var sub in MemBattleSettingData)
                {
                    sub.Release();
                }
                MemBattleSettingData.Clear();
                MemBattleSettingData = null;
            }
        }

        /// <summary>
        /// 자동 배틀 데이터를 가져온다.
        /// </summary>
        /// <returns></returns>
        public CBattleSettingData PeekAutoData()
        {
            // Queue.Peek throws InvalidOperationException when the queue is empty.
            return MemBattleSettingData.Peek();
        }

        /// <summary>
        /// 리스트에서 어토 배틀 데이터를 뺀다.
        /// </summary>
        /// <returns></returns>
        public CBattleSettingData PopAutoData()
        {
            // Dequeuing advances the progress shown by GetCurrentWaveText; Peek does not.
            return MemBattleSettingData.Dequeue();
        }

        public bool IsEmpty()
        {
            return (MemBattleSettingData.Count <= 0);
        }

        public string GetMaxWaveText()
        {
            return MemMaxWaveCount.ToString();
        }

        public string GetCurrentWaveText()
        {
            // Consumed count over total; with a total of 5 and 3 still queued this gives "2/5",
            // and "0/5" right after Initialize.
            return (MemMaxWaveCount - MemBattleSettingData.Count) + "/" + MemMaxWaveCount;
        }
    }

}
