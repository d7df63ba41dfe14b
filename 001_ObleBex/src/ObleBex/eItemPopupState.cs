namespace ObleBex
{
	public enum eItemPopupState
	{
		Mail,
		None,
	}
}
