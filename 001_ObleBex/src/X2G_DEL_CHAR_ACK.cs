public enum X2G_DEL_CHAR_ACK
{
	result,
}
