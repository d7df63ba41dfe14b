namespace ServerNet.Protocol.Tcp
{
	public enum X2G_AC_INTERLOCK_ACK
	{
		account,
		result,
	}
}
