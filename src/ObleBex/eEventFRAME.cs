namespace ObleBex
{
	/// <summary>
	/// Events that CFrameManager.SendMessageEvent hands to the current frame's ReciveEvent.
	/// </summary>
	public enum eEventFRAME
	{
		LOGIN_OK,
		LOGIN_FAIL,
		PAY_OK,
		PAY_FAIL,
		APPLICATION_PAUSE_ON,
		APPLICATION_PAUSE_OFF,
	}
}
