public struct _stExchangeItem_Info
{
}
