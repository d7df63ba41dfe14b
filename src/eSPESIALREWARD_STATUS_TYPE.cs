/// <summary>
/// Three status values numbered 0 to 2; a default value equals SPESIALREWARD_NONE.
/// </summary>
public enum eSPESIALREWARD_STATUS_TYPE
{
	SPESIALREWARD_NONE,
	SPESIALREWARD_SUCCESS,
	SPESIALREWARD_COMPENSATE
}
