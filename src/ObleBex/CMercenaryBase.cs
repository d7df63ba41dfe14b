using System;
using System.Collections.Generic;

namespace ObleBex
{
    /// <summary>
    /// 용병 기본 정보 (팀) 
    /// </summary>
    public class CMercenaryBase
    {
        #region METHOD

        /// <summary>
        /// Not set here: MemId, MemPk, the scales and heights, MemMaterial, MemDieSnd,
        /// MemSpecialSkill, MemSaleProceeds, the limits and MemConcept. The skill lists stay null.
        /// </summary>
        public CMercenaryBase()
        {
            MemName = string.Empty;
            MemTargetType = eTargetType.LONG;
            MemCreateName = string.Empty;
            MemGeneralAttack = 0;
            MemHp = 0;
            MemLv = 0;
            MemEnchant = 0;
            MemIncreaseAct = 0.0f;
            MemTextureNumber = 0;
            MemDefense = 0;
            MemMissProb = 0;
            // Defaults are rank NONE and attribute ALL.
            MemRank = eMercenartRank.NONE;
            MemAttribute = eCharAttribute.ALL;
            MemLevelHP = 0;
            MemEnchantHP = 0;
            MemLevelDefense = 0;
            MemEnchantDefense = 0;
            MemEnchantAttack = 0;
            MemcharHeight = 0.0f;
            // MemLv and MemEnchant are bytes, holding 0 to 255.
            MemAttack = 0;
            MemLevelAttack = 0;
            MemJobCode = 0;
            MemAttributeValue = 0;
        }

        /// <summary>
        /// Does not touch this instance. Returns the object from GetMercenaryData with the server's
        /// pk and enchant written onto it. A null lookup result throws NullReferenceException.
        /// </summary>
        public CMercenaryBase ServerDataParsing( _stMercenaryData data_ )
        {
            CMercenaryBase mercBase = COtherXMLParser.GetInstance.GetMercenaryData( data_.code_ );
            mercBase.MemPk          = data_.pk_;
            mercBase.MemEnchant     = data_.enchant_;
            return mercBase;
        }
        #endregion
        #region PROPERY MEMBER

        /// <summary>
        /// 용병이름
        /// </summary>
		public string MemName;

        /// <summary>
        /// 용병코드
        /// </summary>
		public int MemId;

        /// <summary>
        /// 용병고유코드
        /// </summary>
        public uint MemPk;
        
        /// <summary>
        /// 용병 프리팹 이름
        /// </summary>
		public string MemCreateName;
        
        /// <summary>
        /// 용병 스케일
        /// </summary>
		public float MemScale;

        /// <summary>
        /// 지상용병 스케일값
        /// </summary>
		public float MemTownScale;
		
        /// <summary>
        /// 용병 머터리얼 넘버
        /// </summary>
		public int MemMaterial;

        /// <summary>
        /// 용병 이미지 넘버
        /// </summary>
        public uint MemTextureNumber;

        /// <summary>
        /// 용병 스케일 타입
        /// </summary>
        public byte MemScaleType;

        /// <summary>
        /// 가챠 연출용 스케일
        /// </summary>
        public float MemGaChaScale;

        /// <summary>
        /// 가챠 연출용 높이
        /// </summary>
        public float MemGaChaHeight;

        /// <summary>
        /// 용병 죽을때 사운드
        /// </summary>
        public int MemDieSnd;

        /// <summary>
        /// 용병 회피율
        /// </summary>
        public ushort MemMissProb;
        
        /// <summary>
        /// 용병 타겟정보 추후 제외 와도됨
        /// </summary>
        public eTargetType MemTargetType;
        
        /// <summary>
        /// 용병 평타 번호
        /// </summary>
        public ushort MemGeneralAttack;

        /// <summary>
        /// 용병 스킬목록
        /// </summary>
        public List<ushort> MemSkillList;
        
        /// <summary>
        /// 용병 패시브 스킬 모음
        /// </summary>
        public List<ushort> MemPassiveSkill;
		
        /// <summary>
        /// 용병 스페셜 기술
        /// </summary>
        public ushort MemSpecialSkill;

        /// <summary>
        /// 스킬 사용증가량
        /// </summary>
        public float MemIncreaseAct;
        
        /// <summary>
        /// 용병 방어력
        /// </summary>
        public int MemDefense;
        
        /// <summary>
        /// 용병 체력
        /// </summary>
        public int MemHp;



        /// <summary>
        /// 용병 레벨
        /// </summary>
        public byte MemLv;

        /// <summary>
        /// 용병 인챈트 수치
        /// </summary>
        public byte MemEnchant;
		
        
        /// <summary>
        /// 캐릭터 정보에서 넘어오는 점프의 수치 및 하우스에서 용병 배치용 높이로 사용함
        /// </summary>
		public float MemcharHeight;

        /// <summary>
        /// 인벤토리에 보호용 높이
        /// </summary>
        public float MemInvenHeight;

        /// <summary>
        /// 용병 판매금
        /// </summary>
		public int MemSaleProceeds;
       
        /// <summary>
        /// 용병 등급
        /// </summary>
		public eMercenartRank MemRank;
        
        /// <summary>
        /// 타입
        /// </summary>
        public eCharAttribute MemAttribute;
        
        /// <summary>
        /// 타입 수치
        /// </summary>
        public byte MemAttributeValue;

        /// <summary>
        /// 레벨당 체력 증가량
        /// </summary>
        public uint MemLevelHP;

        /// <summary>
        /// 인챈트당 체력 증가량
        /// </summary>
        public uint MemEnchantHP;

        /// <summary>
        /// 레벨당 방어력 증가량
        /// </summary>
        public uint MemLevelDefense;

        /// <summary>
        /// 인챈트당 방어력 증가량
        /// </summary>
        public uint MemEnchantDefense;

        /// <summary>
        /// 인챈트당 공격력 증가량
        /// </summary>
        public uint MemEnchantAttack;


        /// <summary>
        /// 용병 공격력 수치
        /// </summary>
		public int MemAttack;

        /// <summary>
        /// 레벨당 공격력 증가수치
        /// </summary>
		public int MemLevelAttack;

        /// <summary>
        /// 직업 클래스 코드
        /// </summary>
        public uint MemJobCode;

        /// <summary>
        /// 최대 체력
        /// </summary>
		public int MemLimitHp;

        /// <summary>
        /// 최대 공격력
        /// </summary>
		public int MemLimitAttack;

        /// <summary>
        /// 최대 방어력
        /// </summary>
        public int MemLimitDefence;

        public string MemConcept;   //컨셉
        #endregion
    }

    /// <summary>
    /// 인벤토리 용병 데이터
    /// </summary>
    public class CMercenaryData
    {
        /// <summary>
        /// A struct, so each list element is a copy. Changing an element read from the list does
        /// not change the stored one.
        /// </summary>
        public struct MercenaryInfo
        {
            private CMercenaryBase MercenaryBase;
            private CWeaponItem Weapon;
            private CArmorItem Armor;

            /// <summary>
            /// Weapon and armor are not cleared first. A list without one keeps the value from an
            /// earlier call.
            /// </summary>
            public void SetData( ServerModule._stMercenaryRantalData data_)
            {
                MercenaryBase = COtherXMLParser.GetInstance.GetMercenaryData(data_.code_);

                // A null or empty item list leaves weapon and armor null.
                if( null != data_.itemlist && 0 != data_.itemlist.Count )
                {
                    for( int i = 0; i < data_.itemlist.Count; ++i )
                    {
                        CBaseItem BaseItem = COtherXMLParser.GetInstance.GetItemData( (int)data_.itemlist[i].itemcode_ );
                        // Every item code must resolve to an equip item. Otherwise the as-cast
                        // gives null and reading MemEquipType throws.
                        switch( ( BaseItem as CEquipItem ).MemEquipType )
                        {
                            case global::CBaseItem.eEquipType.WEAPON:
                                // When several weapons or armors are listed, the last one wins.
                                // Other equip types are ignored.
                                Weapon = BaseItem as CWeaponItem;
                                break;

                            case global::CBaseItem.eEquipType.ARMOR:
                                Armor = BaseItem as CArmorItem;
                                break;
                        }
                    }
                }
            }

            public CMercenaryBase GetMercenaryInfo()
            {
                if( null != MercenaryBase )
                {
                    return MercenaryBase;
                }
                return null;
            }

            public CWeaponItem GetWeapon()
            {
                if( null != Weapon )
                {
                    return Weapon;
                }
                return null;
            }

            public CArmorItem GetArmor()
            {
                if( null != Armor )
                {
                    return Armor;
                }
                return null;
            }

            /// <summary>
            /// Returns 0 when no weapon is set.
            /// </summary>
            public int GetWeaponAttack()
            {
                if (null != Weapon)
                {
                    return Weapon.MemEquipStats.MemAttack;
                }
                return 0;
            }

            /// <summary>
            /// Returns 0 when no armor is set. Defence comes back as a float.
            /// </summary>
            public float GetArmorDefence()
            {
                if (null != Armor)
                {
                    return Armor.MemEquipStats.MemDefence;
                }

                return 0;
            }
        }

        /// <summary>
        /// Null when the rental list is empty, so callers must check for null before use.
        /// </summary>
        public List<MercenaryInfo> MemMercenaryInfo;

        public CMercenaryData(ServerModule._stRantalList list_)
        {
            // The list is created only when there is at least one mercenary. listallmercenary must
            // not be null.
            if (0 != list_.listallmercenary.Count)
            {
                MemMercenaryInfo = new List<MercenaryInfo>();
                for (int i = 0; i < list_.listallmercenary.Count; i++)
                {
                    MercenaryInfo info;

                    info = new MercenaryInfo();

                    // SetData runs on the local copy before Add. Calling it on the list element
                    // afterwards would not change the stored entry.
                    info.SetData(list_.listallmercenary[i]);

                    MemMercenaryInfo.Add(info);
                }
            }
        }
    }
}
