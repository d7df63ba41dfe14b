public enum X2G_IT_UPDATE_ITEM_NTF
{
	updateitem,
}
