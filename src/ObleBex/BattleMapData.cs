/*
 * Holds one battle map: parallel per-slot monster lists, and fixed four-entry position and facing
 * arrays for the monsters and the players.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
    /// <summary>
    /// 전투맵 한 판: four monster slots with their stats, and the monster and player positions.
    /// </summary>
    public class BattleMapData : IMapObject
    {
        public BattleMapData()
        {
            // Each array starts with four zero vectors, so slots 0 to 3 can be read or written
            // before any position is set.
            vMonsterPos = new Vector3[4];
            vMonsterForward = new Vector3[4];
            vPlayerPos = new Vector3[4];
            vPlayerForward = new Vector3[4];
        }

        public int ID;

        // Per slot, from the battle map monster table.
        public List<int> ArryMonster = new List<int>();
        /// <summary>
        /// Entry n of each of these lists goes with ArryMonster[n], the same slot; they all start
        /// empty.
        /// </summary>
        public List<int> ArryMonsterBooty = new List<int>();
        public List<byte> ArryMonsterIsBoss = new List<byte>();
        public List<int> ArryMonsterHp = new List<int>();
        public List<int> ArryMonsterAttack = new List<int>();
        public List<int> ArryMonsterDefense = new List<int>();
        public List<float> ArryMonsterIncreaseAct = new List<float>();
        public List<ushort> ArryMonsterMissProb = new List<ushort>();
        public List<byte> ArryMonsterAttributeValue = new List<byte>();
        public List<float> ArryMonsterScale = new List<float>();
        public List<byte> ArryMonsterScaleType = new List<byte>();

        /// <summary>
        /// vMonsterPos[i] pairs with vMonsterForward[i], and vPlayerPos[i] with vPlayerForward[i].
        /// </summary>
        public Vector3[] vMonsterPos;
        public Vector3[] vMonsterForward;
        public Vector3[] vPlayerPos;
        public Vector3[] vPlayerForward;
    }
}
