namespace ServerNet.Impl
{
	public class AdvancedAsyncSocketClient
	{
	}
}
