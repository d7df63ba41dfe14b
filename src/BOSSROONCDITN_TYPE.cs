/// <summary>
/// A boss room's state. The first three are the server's isdead byte cast as it comes; REWARD is
/// set on the client only, for rooms received as boss drop info.
/// </summary>
public enum BOSSROONCDITN_TYPE
{
	BOSSROONCDITN_LIVE = 0,
	BOSSROONCDITN_DEAD = 1,
	BOSSROONCDITN_RELEASE = 2,
	BOSSROONCDITN_REWARD = 3,
}
