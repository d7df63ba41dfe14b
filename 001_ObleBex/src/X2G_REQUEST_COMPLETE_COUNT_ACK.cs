public enum X2G_REQUEST_COMPLETE_COUNT_ACK
{
	Result,
	completeCount,
}
