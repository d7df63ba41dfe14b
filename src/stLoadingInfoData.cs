/// <summary>
/// Holds nine strings, including stat values, with no numeric key; all null by default.
/// </summary>
public struct stLoadingInfoData
{
	public string MemName;
	public string MemText;
	public string MemJob;
	public string MemHp;
	public string MemAttack;
	public string MemDefance;
	public string MemAttSpeed;
	public string MemAttribute;
	public string MemImgName;
}
