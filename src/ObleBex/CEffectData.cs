namespace ObleBex
{
    /// <summary>
    /// 스킬 이펙트
    /// </summary>
    public class CEffectData
    {
        /// <summary>
        /// 이펙트 타입
        /// </summary>
        public enum eEffectType : int
        {
            /// <summary>
            /// Values come from position, CARD_NO_ATTACK 0 to ALL_ATTACK_FORCE 7. Reordering the
            /// members changes stored types.
            /// </summary>
            CARD_NO_ATTACK,             // 효과가 고정위치에
            CARD_ATTACK,                // 효과가 고정 위치에 주변 캐릭에게 주는 스킬
            MOVE_ATTACK,                // 효과가 목표대상에게로 이동해서 전달
            NOCARD_MOVE_ATTACK,         // 카드 연출을 하지 않으면서 효과가 목표대상에게로 이동해서 전달
            TEXTKEY_MOVE_ATTACK,        // 카드 연출을 하지 않으면서 효과가 목표대상에게로 이동해서 텍스트 키의 시점에 추가 애니메이션 재생
            CARD_ZERO_POINT_TARGET,     // 카드연출을 하지 않으면서 발동존 좌표에 출력
            SKILL_READY,                // 스킬 발동 전 스킬 예비 동작이 필요한 모션, 회복
            ALL_ATTACK_FORCE            // 광역기의 경우 연출여부 (캐스터와 멀면 연출 생략)
        }

        #region METHOD

        /// <summary>
        /// MemHitDummyName and MemSndID are not set here. The hit dummy stays null while the other
        /// dummy names start empty.
        /// </summary>
        public CEffectData()
        {
            MemEffectType = eEffectType.CARD_NO_ATTACK;
            MemEffectName = string.Empty;
            MemStartDummyName = string.Empty;
            MemEndDummyName = string.Empty;
            MemSkillCode = 0;
            MemRotation = false;
        }

        #endregion

        #region PROPERTY MEMBER

        /// <summary>
        /// 효과 구분 키워드
        /// </summary>
        public eEffectType MemEffectType;

        /// <summary>
        /// 이펙트 프리팹 이름
        /// </summary>
        public string MemEffectName;

        /// <summary>
        /// 이펙트 생성 더미 이름
        /// </summary>
        public string MemStartDummyName;

        /// <summary>
        /// 이펙트 도착 더미 이름
        /// </summary>
        public string MemEndDummyName;

        /// <summary>
        /// 이펙트 타격 더미 이름
        /// </summary>
        public string MemHitDummyName;

        /// <summary>
        /// 스킬 코드
        /// </summary>
        public int MemSkillCode;

        /// <summary>
        /// 회전여부
        /// </summary>
        public bool MemRotation;

        /// <summary>
        /// 사운드 ID
        /// </summary>
        public int MemSndID;

        #endregion
    }

    /// <summary>
    /// 이펙트 스케일 정보\n
    /// 이펙트 와 스킬코드로 해당 스킬에 대한 이펙트가 변경됨
    /// </summary>
    public class CEffectSizeData
    {
        #region METHOD

        /// <summary>
        /// The scale value defaults to 0.0, not 1.0.
        /// </summary>
        public CEffectSizeData()
        {
            MemScaleType = 0;
            MemScaleValue = 0.0f;
        }
        #endregion

        #region PROPERTY MEMBER

        /// <summary>
        /// 타입
        /// </summary>
        public byte MemScaleType;

        /// <summary>
        /// 스케일 배율 (3)
        /// </summary>
        public float MemScaleValue;

        #endregion
    }

    /// <summary>
    /// 이펙트 텍스트키 정보\n
    /// 이펙트 와 스킬코드로 출력되는 텍스트 키어 변경됨
    /// </summary>
    public class CEffectTextKeyData
    {
        /// <summary>
        /// 텍스트키로 나타내는 사사운드 타입
        /// </summary>
        public enum eTextKeyCatagory : int
        {
            /// <summary>
            /// Member names match the text-key parameters, and values come from position, shit01 0
            /// to heal01 4.
            /// </summary>
            shit01,
            shit02,
            hit01,
            hit02,
            heal01
        }

        /// <summary>
        /// 텍스트 키
        /// </summary>
        public eTextKeyCatagory MemParameter;

        /// <summary>
        /// 사용되는 스킬 이름
        /// </summary>
        public string MemUseSkillName;

        /// <summary>
        /// 사운드 아이디
        /// </summary>
        public int MemSoundID;

        /// <summary>
        /// 챕터 스킬코드
        /// </summary>
        public int MemHighSkillCode;
        #region METHOD

        /// <summary>
        /// The default parameter is hit01, value 2, not the first member. MemSoundID is left at 0.
        /// </summary>
        public CEffectTextKeyData()
        {
            MemParameter = eTextKeyCatagory.hit01;
            MemUseSkillName = string.Empty;
            MemHighSkillCode = 0;
        }

        #endregion
    }
}
