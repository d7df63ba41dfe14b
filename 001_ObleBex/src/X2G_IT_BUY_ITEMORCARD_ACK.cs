public enum X2G_IT_BUY_ITEMORCARD_ACK
{
	itemdata,
	money,
	result,
	totalCnt,
}
