public struct _stCreateCharInfo
{
}
