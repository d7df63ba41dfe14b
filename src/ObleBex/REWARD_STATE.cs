namespace ObleBex
{
	/// <summary>
	/// Special reward state (eSPESIALREWARD_STATUS_TYPE): COMPLETED is reached and not yet taken.
	/// </summary>
	public enum REWARD_STATE
	{
		COMPLETED = 1,
	}
}
