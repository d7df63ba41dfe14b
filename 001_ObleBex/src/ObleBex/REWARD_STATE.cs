namespace ObleBex
{
	public enum REWARD_STATE
	{
		COMPLETED,
	}
}
