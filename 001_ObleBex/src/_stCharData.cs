public struct _stCharData
{
}
