namespace ObleBex
{
	public class CBaseItem
	{
		public enum eConsumeEquipType
		{
		}
		public enum eConsumeKind
		{
		}
		public enum eConsumeType
		{
			INSERT_CONSUME,
			UNINSERT_CONSUME,
		}
		public enum eEquipType
		{
			ARMOR,
			BOOTS,
			FACE,
			HAIR,
			HELMET,
			LAYERED,
			WEAPON,
		}
		public enum eEtcType
		{
			CARDDESIGN,
			ENCHANT,
			GACHACARD,
			GACHAITEM,
			HIDDENREQUEST,
			INGREDIENT,
			NONE,
			QUEST,
			REVIVAL,
		}
		public enum eGrade
		{
			LEGEND,
			MAGIC,
			RARE,
		}
		public enum eItemType
		{
			CONSUME,
			EQUIP,
			ETC,
			ITEM_EQUIP,
			Weapon,
		}
		public enum eLimitsType
		{
		}
	}
}
