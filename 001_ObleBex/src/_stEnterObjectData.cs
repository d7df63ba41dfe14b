public struct _stEnterObjectData
{
}
