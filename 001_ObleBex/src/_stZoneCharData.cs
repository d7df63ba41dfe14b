public struct _stZoneCharData
{
}
