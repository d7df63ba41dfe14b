using System.Collections.Generic;

using ObleBex;

namespace ObleBex
{
	public class CCharacterData
	{
		/// <summary>
		/// Leaves every field at its type default, with strings null and lists null. Call Reset for
		/// the table defaults.
		/// </summary>
		public CCharacterData()
		{

		}

        /// <summary>
        /// Reset does not touch the sounds, skill and passive lists, special skill, attribute, or
        /// the job texts. An object reused after Reset keeps its previous values for those.
        /// </summary>
        public void Reset()
        {
            MemCharacterName = string.Empty;
            MemFileName = string.Empty;
            MemCharacterCode = 0;
            MemBigUINumber = 0;
            MemSmallUINumber = 0;
            MemPuIncreaseAct = 0.0f;
            MemDefense = 0;
            MemMissProb = 0;
            MemIncreaseSpecialAct = 0;
            MemGeneralSkill = 0;
            MemHP = 0;
            MemLevelHp = 0;
            MemAttack = 0;
            MemLevelAttack = 0;
            MemLevelDefense = 0;
            MemAttributeValue = 0;
            // Scale and scale type reset to 1, not to 0.
            MemDungeonScale = 1.0f;
            MemScaleType = 1;
        }

        /// <summary>
        /// 캐릭터 명
        /// </summary>
        public string MemCharacterName;
        
        /// <summary>
        /// 캐릭터 프리팹 파일명
        /// </summary>
        public string MemFileName;
        
        /// <summary>
        /// 캐릭터 코드
        /// </summary>
        public int MemCharacterCode;
        
        /// <summary>
        /// 캐릭터 큰 이미지 번호
        /// </summary>
        public int MemBigUINumber;
        
        /// <summary>
        /// 캐릭터 작은 이미지 번호
        /// </summary>
        public int MemSmallUINumber;
        
        /// <summary>
        /// 캐릭터 스킬 모션 사운드 번호
        /// </summary>
        public int MemSkillMotionSnd;
        
        /// <summary>
        /// 케릭터 죽을때 사운드
        /// </summary>
        public int MemDieSnd;
        
        /// <summary>
        /// 캐릭터 스킬 사용 증가량
        /// </summary>
        public float MemPuIncreaseAct;
        
        /// <summary>
        /// 캐릭터 패시브 스킬 명령 모음 리스트
        /// </summary>
		public List<ushort> MemSkillList;
		
        /// <summary>
        /// 캐릭터 패시브 스킬 명령 모음 리스트
        /// </summary>
        public List<ushort> MemPassiveList;
        
        /// <summary>
        /// 캐릭터 스페셜 스킬 코드
        /// </summary>
        public ushort MemSpecialSkill;
        
        /// <summary>
        /// 캐릭터 미스 확률
        /// </summary>
        public ushort MemMissProb;
        
        /// <summary>
        /// 캐릭터 스페셜 스킬 증가량
        /// </summary>
        public ushort MemIncreaseSpecialAct;
        
        /// <summary>
        /// 캐릭터 기본 스킬 코드
        /// </summary>
        public ushort MemGeneralSkill;
        
        /// <summary>
        /// 캐릭터 타입(속성) 코드
        /// </summary>
        public eCharAttribute MemAttribute;
        
        /// <summary>
        /// 게릭터 타입 수치
        /// </summary>
        public byte MemAttributeValue;
        
        /// <summary>
        /// 캐릭터 체력
        /// </summary>
        public int MemHP;
        
        /// <summary>
        /// 캐릭터 레벨당 증가 체력
        /// </summary>
        public int MemLevelHp;
        
        /// <summary>
        /// 캐릭터 공격
        /// </summary>
        public int MemAttack;
        
        /// <summary>
        /// 캐릭터 레벨당 증가 공격
        /// </summary>
        public int MemLevelAttack;
        
        /// <summary>
        /// 캐릭터 방어
        /// </summary>
        public int MemDefense;
        
        /// <summary>
        /// 캐릭터 레벨당 증가 방어
        /// </summary>
        public int MemLevelDefense;
        
        /// <summary>
        /// 캐릭터 직업대사
        /// </summary>
        public string MemJobTalk;
        
        /// <summary>
        /// 캐릭터 직업설명
        /// </summary>
        public string MemJobExplain;

        /// <summary>
        /// 케릭터 던전 스케일
        /// </summary>
		public float MemDungeonScale;

        /// <summary>
        /// 몬스터 스케일 타입
        /// 0 : 월드용 1 : 대전용
        /// </summary>
		public byte MemScaleType;
	}

}
