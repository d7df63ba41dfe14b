/// <summary>
/// 아이템 기본 정보. COtherXMLParser builds one per item row and keeps it by item code; the item
/// type picks the subclass (CEquipItem, CConsumeItem, CEtcItem and theirs). Global, as callers
/// name it global::CBaseItem.
/// </summary>
public class CBaseItem
{
    public enum eItemType
    {
        EQUIP = 1,
        CONSUME,
        ETC,
        // Other names callers use for an equip item.
        ITEM_EQUIP = EQUIP,
        Weapon = EQUIP,
    }

    /// <summary>
    /// Weapon is 0 and armour 1, the order the equip render slots use.
    /// </summary>
    public enum eEquipType
    {
        WEAPON,
        ARMOR,
        HELMET,
        BOOTS,
        FACE,
        HAIR,
        LAYERED,
    }

    /// <summary>
    /// Below MAGIC an item shows no grade icon.
    /// </summary>
    public enum eGrade
    {
        MAGIC = 1,
        RARE,
        LEGEND,
    }

    public enum eConsumeType
    {
        INSERT_CONSUME = 1,
        UNINSERT_CONSUME,
    }

    public enum eConsumeKind
    {
    }

    public enum eConsumeEquipType
    {
    }

    /// <summary>
    /// An empty type in the table means NONE.
    /// </summary>
    public enum eEtcType
    {
        NONE,
        INGREDIENT,
        QUEST,
        ENCHANT,
        CARDDESIGN,
        GACHAITEM,
        GACHACARD,
        REVIVAL,
        HIDDENREQUEST,
    }

    public enum eLimitsType
    {
    }

    public CBaseItem()
    {
        MemItemCode = 0;
        MemItemName = string.Empty;
        MemExplan = string.Empty;
        MemJobCode = string.Empty;
        MemItem3DName = string.Empty;
    }

    #region PROPERTY MEMBER

    /// <summary>
    /// 아이템 종류
    /// </summary>
    public eItemType MemItemType;

    /// <summary>
    /// 아이템 코드
    /// </summary>
    public int MemItemCode;

    /// <summary>
    /// 아이템 이름 (번역 텍스트)
    /// </summary>
    public string MemItemName;

    /// <summary>
    /// 아이템 설명 (번역 텍스트)
    /// </summary>
    public string MemExplan;

    /// <summary>
    /// 구입 가격
    /// </summary>
    public int MemBuyProceeds;

    /// <summary>
    /// 판매 가격
    /// </summary>
    public int MemSaleProceeds;

    /// <summary>
    /// 귀속 여부
    /// </summary>
    public bool MemItemBelong;

    /// <summary>
    /// 묶음 개수
    /// </summary>
    public int MemItemBunch;

    /// <summary>
    /// 거래 가능 여부
    /// </summary>
    public bool MemItemdeal;

    /// <summary>
    /// 분해 가능 여부
    /// </summary>
    public bool MemItemDismantle;

    /// <summary>
    /// 하위 등급 아이템 코드
    /// </summary>
    public int MemItemLowRankCode;

    /// <summary>
    /// 판매 가능 여부
    /// </summary>
    public bool MemItemSale;

    /// <summary>
    /// 사용 가능 직업 코드, kept as text ("1" to "4")
    /// </summary>
    public string MemJobCode;

    public eLimitsType MemLimitsType;

    /// <summary>
    /// 상점 코드
    /// </summary>
    public ushort MemShopCode;

    /// <summary>
    /// 상점 탭
    /// </summary>
    public uint MemShopTab;

    /// <summary>
    /// 아이콘 텍스쳐 번호
    /// </summary>
    public int MemUINumber;

    /// <summary>
    /// 사용 레벨
    /// </summary>
    public int MemUseLevel;

    /// <summary>
    /// 3D 모델 이름 (장비만 읽는다)
    /// </summary>
    public string MemItem3DName;

    #endregion
}
