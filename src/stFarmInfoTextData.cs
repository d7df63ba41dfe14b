/// <summary>
/// Pairs an unsigned value with an ability text string, null by default.
/// </summary>
public struct stFarmInfoTextData
{
	public uint MemFarm;
	public string MemAbilityText;
}
