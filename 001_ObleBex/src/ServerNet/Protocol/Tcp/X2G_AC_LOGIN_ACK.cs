namespace ServerNet.Protocol.Tcp
{
	public enum X2G_AC_LOGIN_ACK
	{
		accountpk,
		result,
	}
}
