public enum X2G_IT_USE_ITEM_ACK
{
	useitem,
}
