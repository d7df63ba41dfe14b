public enum X2G_IT_PICKUP_ITEM_ACK
{
	itemdata,
	result,
}
