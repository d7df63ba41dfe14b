/*
 * Plain data holder for one monster skill's type, name, targeting, MP cost, action time increase
 * and damage values.
 */
using UnityEngine;

namespace ObleBex
{
    public class MemMonsterSkill
    {
        public int    MemType;
        public string MemName;
        public int    MemTargetTeam;
        public int    MemTargetScope;
        public int    MemSpendMp;
        public int    MemIncreaseActTime;	
        public int    MemDamage;
        public int    MemDamagePercent;
		
        public MemMonsterSkill()
		{
			
		}
    }
}
