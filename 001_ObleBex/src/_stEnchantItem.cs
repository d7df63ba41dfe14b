public struct _stEnchantItem
{
}
