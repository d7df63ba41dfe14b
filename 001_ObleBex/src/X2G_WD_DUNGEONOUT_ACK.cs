public enum X2G_WD_DUNGEONOUT_ACK
{
	result,
}
