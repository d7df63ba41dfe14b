namespace ServerNet.Protocol.Tcp
{
	public struct _stAchievement
	{
	}
}
