namespace ServerNet.Protocol.Tcp
{
	public struct _stCardCollection
	{
	}
}
