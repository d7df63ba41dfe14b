namespace ScrollList
{
	public class CEventInfoPopUp
	{
	}
}
