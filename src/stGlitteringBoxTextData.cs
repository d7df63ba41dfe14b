/// <summary>
/// Pairs an unsigned index with a text string, null by default.
/// </summary>
public struct stGlitteringBoxTextData
{
	public uint MemIndex;
	public string MemText;
}
