namespace ObleBex
{
	public class CUI_CouponPopup
	{
	}
}
