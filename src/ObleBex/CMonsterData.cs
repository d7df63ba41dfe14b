using System.Collections.Generic;

namespace ObleBex
{
    /// <summary>
    /// 몬스터정보
    /// </summary>
    public class CMonsterData
    {
        /// <summary>
        /// 타겟코드
        /// </summary>
        public enum eTargetType : int
        {
            /// <summary>
            /// SHORT is 0 and LONG is 1. The constructor defaults to LONG.
            /// </summary>
            SHORT,
            LONG,
        }

        #region METHOD

        /// <summary>
        /// MemRespawnTime is not set here and keeps its initializer of 60. The skill lists stay
        /// null, and MemKorName is left null.
        /// </summary>
        public CMonsterData()
        {
            MemName = string.Empty;
            MemTargetType = eTargetType.LONG;
            MemId = 0;
            MemHp = 0;
            MemCreateName = string.Empty;
            MemBossFlag = 0;
            MemAttack = 0;
            MemJobCode = 0;
            MemScaleType = 0;
        }
        #endregion

        #region PROPERTY MEMBER

        /// <summary>
        /// 몬스터명
        /// </summary>
		public string MemName;

        /// <summary>
        /// 몬스터코드
        /// </summary>
		public int MemId;

        /// <summary>
        /// 불러오는 타겟코드
        /// </summary>
		public eTargetType MemTargetType;

        /// <summary>
        /// 몬스터체력
        /// </summary>
		public int MemHp;

        /// <summary>
        /// 몬스터 이름 KOR 국어
        /// </summary>
        public string MemKorName;

        /// <summary>
        /// 몬스터 스케일
        /// </summary>
		public float MemScale;

        /// <summary>
        /// 몬스터 머테리얼 넘버
        /// </summary>
		public int MemMaterial;

        /// <summary>
        /// 몬스터 프리팹 이름
        /// </summary>
		public string MemCreateName;

        /// <summary>
        /// 몬스터 부하가는 시간
        /// </summary>
		public long MemRespawnTime = 60;
        
        /// <summary>
        /// 몬스터 죽을때 사운드
        /// </summary>
        public int MemDieSnd;
        
        /// <summary>
        /// 몬스터 기본기 번호
        /// </summary>
        public ushort MemGeneralSkill;
        
        /// <summary>
        /// 몬스터 스킬 모음
        /// </summary>
        public List<ushort> MemSkillList;
        
        /// <summary>
        /// 몬스터 패시브모음
        /// </summary>
        public List<ushort> MemPassiveList;
        
        /// <summary>
        /// 몬스터 스킬 사용 증가량
        /// </summary>
        public float MemIncreaseAct;
        
        /// <summary>
        /// 몬스터 방어력
        /// </summary>
        public int MemDefense;

        /// <summary>
        /// 몬스터 공격력
        /// </summary>
		public int MemAttack;
		
        /// <summary>
        /// 몬스터 회피욜
        /// </summary>
        public ushort MemMissProb;
        
        /// <summary>
        /// 보스괴담일 경우 1\n
        /// 일반몬스터는 0
        /// </summary>
        public int MemBossFlag;
        
        /// <summary>
        /// 몬스터 UI 번호
        /// </summary>
        public int MemIconNum;

        /// <summary>
        /// 직업 코드
        /// </summary>
		public byte MemJobCode;

        /// <summary>
        /// 몬스터 스케일 타입
        /// 0 : 월드용 1 : 대전용
        /// </summary>
		public byte MemScaleType;
        
        /// <summary>
        /// 몬스터 타입
        /// </summary>
        public eCharAttribute MemAttribute;
        #endregion
    }
}
