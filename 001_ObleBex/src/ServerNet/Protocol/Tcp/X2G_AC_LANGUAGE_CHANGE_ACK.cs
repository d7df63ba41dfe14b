namespace ServerNet.Protocol.Tcp
{
	public enum X2G_AC_LANGUAGE_CHANGE_ACK
	{
		result,
	}
}
