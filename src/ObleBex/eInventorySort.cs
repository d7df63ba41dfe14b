/*
 * The Left members are 0 to 5 and the Right members are 6 to 10, in the listed order.
 */
namespace ObleBex
{
	public enum eInventorySort
	{
		LeftDefaultAll,
		LeftFilter_All,
		LeftFilter_Num0,
		LeftFilter_Num1,
		LeftFilter_Num2,
		LeftFilter_Num3,
		RightDefaultAll,
		RightFilter_All,
		RightFilter_Armor,
		RightFilter_Material,
		RightFilter_Weapon,
	}
}
