public struct _stItemCollection
{
}
