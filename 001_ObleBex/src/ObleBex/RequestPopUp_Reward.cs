namespace ObleBex
{
	public class RequestPopUp_Reward
	{
	}
}
