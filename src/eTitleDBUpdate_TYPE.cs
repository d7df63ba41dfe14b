/// <summary>
/// Two flags, NONE as 0 and UPDATE as 1, the default.
/// </summary>
public enum eTitleDBUpdate_TYPE
{
	NONE,
	UPDATE
}
