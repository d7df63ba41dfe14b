namespace ObleBex
{
    /// <summary>
    /// 스킬 정보
    /// </summary>
    public class CSkillData
    {
        public enum eSkillCompare
        {
        }

        public enum eTargetScope
        {
            /// <summary>
            /// 한명
            /// </summary>
            ONE,
            /// <summary>
            /// 팀 전체
            /// </summary>
            ALL,
            /// <summary>
            /// 자기 자신
            /// </summary>
            ONLY,
        }

        public enum eTargetTeam
        {
            ENEMY = 1,
        }

        /// <summary>
        /// SHORT is 0 and LONG is 1, as in CMonsterData.
        /// </summary>
        public enum eTargetType
        {
            SHORT,
            LONG,
        }

        /// <summary>
        /// Values of MemSkillKind, numbered as eSKILL_KIND.
        /// </summary>
        public enum eSkillKind
        {
            HEAL = 1,
            BUFF_CLEAR = 2,
        }

        public CSkillData()
        {
            MemSkillName = string.Empty;
            MemSkillText = string.Empty;
            MemSkillAnimationType = string.Empty;
            MemDummyDestName = string.Empty;
            MemAniCamera = string.Empty;
        }

        #region METHOD

        /// <summary>
        /// A table damage raised by MemLevelMultiple for each level above 1.
        /// </summary>
        private long GetLevelDamage(int damage_, int level_)
        {
            return damage_ + (long)MemLevelMultiple * System.Math.Max(0, level_ - 1);
        }

        private static int GetLevel(CZoneBattle obj_)
        {
            return (null == obj_.MemObjectData) ? 1 : obj_.MemObjectData.GetLevel();
        }

        /// <summary>
        /// One hit's value before the roll: attack plus the levelled table damage, less the
        /// target's defence for an attack (a heal ignores defence). Never below 1.
        /// </summary>
        private long GetHitDamage(CZoneBattle attacker_, CZoneBattle target_, int damage_, bool attack_)
        {
            long damage = attacker_.MemAttack.TotalDate + GetLevelDamage(damage_, GetLevel(attacker_));
            if (attack_)
            {
                damage -= target_.MemDefence.TotalDate;
            }
            return System.Math.Max(1L, damage);
        }

        /// <summary>
        /// Damage the skill deals at a level with that attack, before defence; buffs scale on it.
        /// </summary>
        public long GetBaseDamage(int level_, int attack_)
        {
            return attack_ + GetLevelDamage(MemDamageMin, level_);
        }

        /// <summary>
        /// Lowest damage against the target. minmax_ is added to both ends of the range.
        /// </summary>
        public long GetDamageMin(CZoneBattle attacker_, CZoneBattle target_, int minmax_)
        {
            return GetHitDamage(attacker_, target_, MemDamageMin + minmax_, true);
        }

        /// <summary>
        /// Highest damage against the target, without a critical.
        /// </summary>
        public long GetDamageMax(CZoneBattle attacker_, CZoneBattle target_, int minmax_)
        {
            return GetHitDamage(attacker_, target_, System.Math.Max(MemDamageMin, MemDamageMax) + minmax_, true);
        }

        /// <summary>
        /// Rolls one hit. attack_ false is a heal. A critical multiplies by the attacker's critical
        /// multiple in percent (150 is 1.5 times). hit_ is the skill's number of hits, which share
        /// the rolled damage.
        /// </summary>
        public long GetDamage(CZoneBattle attacker_, CZoneBattle target_, int minmax_, int hit_, bool attack_, bool critical_)
        {
            long min = GetHitDamage(attacker_, target_, MemDamageMin + minmax_, attack_);
            long max = GetHitDamage(attacker_, target_, System.Math.Max(MemDamageMin, MemDamageMax) + minmax_, attack_);
            long damage = UnityEngine.Random.Range((int)min, (int)max + 1);
            if (critical_)
            {
                damage = (long)(damage * attacker_.TotalCriticalMultiple(MemCriticalMultiple) / 100f);
            }
            if (1 < hit_)
            {
                damage /= hit_;
            }
            return System.Math.Max(1L, damage);
        }

        /// <summary>
        /// 스킬 설명. "{0}" and "{1}" in the text stand for the damage range at the level.
        /// </summary>
        public string GetSkillAccount(int level_ = 1)
        {
            long max = GetLevelDamage(System.Math.Max(MemDamageMin, MemDamageMax), level_);
            return MemSkillText.Replace("{0}", GetLevelDamage(MemDamageMin, level_).ToString()).Replace("{1}", max.ToString());
        }

        #endregion

        #region PROPERTY MEMBER

        /// <summary>
        /// 스킬 코드
        /// </summary>
        public int MemSkillCode;

        /// <summary>
        /// 스킬 이름 (번역 텍스트)
        /// </summary>
        public string MemSkillName;

        /// <summary>
        /// 스킬 설명 (번역 텍스트)
        /// </summary>
        public string MemSkillText;

        /// <summary>
        /// eSkillKind 값
        /// </summary>
        public ushort MemSkillKind;

        /// <summary>
        /// 걸리는 버프 코드, 0 for none
        /// </summary>
        public int MemBuffCode;

        public eSkillCompare MemCompare;

        /// <summary>
        /// 최소 / 최대 데미지
        /// </summary>
        public int MemDamageMin;
        public int MemDamageMax;

        /// <summary>
        /// 레벨당 증가 데미지
        /// </summary>
        public uint MemLevelMultiple;

        /// <summary>
        /// 아이콘 번호
        /// </summary>
        public int MemImageNum;

        /// <summary>
        /// 행동 게이지 증가 시간
        /// </summary>
        public float MemIncreaseactTime;

        /// <summary>
        /// 애니메이션 이름
        /// </summary>
        public string MemSkillAnimationType;

        public eTargetScope MemTargetScope;
        public eTargetTeam MemTargetTeam;
        public eTargetType MemTargetType;

        public int MemSoundID;

        /// <summary>
        /// 성공 확률 (10000 기준)
        /// </summary>
        public uint MemProbSucesee;

        /// <summary>
        /// 치명타 확률 (10000 기준)
        /// </summary>
        public uint MemCriticalProb;

        /// <summary>
        /// 치명타 배율 (100 = 1배)
        /// </summary>
        public float MemCriticalMultiple;

        /// <summary>
        /// 명중 확률 (10000 기준)
        /// </summary>
        public uint MemAccuracyProb;

        /// <summary>
        /// 이동 목표 더미 이름
        /// </summary>
        public string MemDummyDestName;

        /// <summary>
        /// 필살기 게이지 증가량
        /// </summary>
        public ushort MemSpecialPoint;

        public int MemAggro;

        /// <summary>
        /// 스킬 카메라 애니메이션 이름
        /// </summary>
        public string MemAniCamera;

        #endregion
    }
}
