namespace ObleBex
{
	/// <summary>
	/// The type byte of X2G_RE_REQUEST_REWARD_ACK.
	/// </summary>
	public enum RECOMMENDER_REWARD_TYPE
	{
		OK_RECOMMENDER = 1,
		REQUEST_OK = 2,
		REQUEST_MOVE_OK = 3,
		FRIEND_MOVE_OK = 4,
		FRIEND_REWARD_ALL_TAKE = 5,
	}
}
