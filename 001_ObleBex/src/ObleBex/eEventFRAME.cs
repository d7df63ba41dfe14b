namespace ObleBex
{
	public enum eEventFRAME
	{
		APPLICATION_PAUSE_OFF,
		APPLICATION_PAUSE_ON,
		LOGIN_FAIL,
		LOGIN_OK,
		PAY_FAIL,
		PAY_OK,
	}
}
