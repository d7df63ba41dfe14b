/// <summary>
/// Pairs an unsigned code with a title string, null by default.
/// </summary>
public struct stEquipCollectionTextData
{
	public uint MemCode;
	public string MemTiTle;
}
