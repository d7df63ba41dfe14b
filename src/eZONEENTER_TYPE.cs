/// <summary>
/// Four entry kinds numbered 0 to 3; a default value equals ZONEENTER_NORMAL.
/// </summary>
public enum eZONEENTER_TYPE
{
	ZONEENTER_NORMAL,
	ZONEENTER_RECONNECT,
	ZONEENTER_CHENNEL,
	ZONEENTER_BOSSOUT
}
