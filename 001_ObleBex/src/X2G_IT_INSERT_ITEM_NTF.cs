public enum X2G_IT_INSERT_ITEM_NTF
{
	insertList,
}
