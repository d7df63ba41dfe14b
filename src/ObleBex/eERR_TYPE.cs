namespace ObleBex
{
	/// <summary>
	/// Error codes as the replies carry them (RESULT_T); ERROR_CODE_NONE is the code for no error.
	/// </summary>
	public static class eERR_TYPE
	{
		public static readonly ServerNet.Protocol.Tcp.RESULT_T ERROR_CODE_NONE = ServerNet.Protocol.Tcp.RESULT_T.SUCCESS;
	}
}
