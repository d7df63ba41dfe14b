/// <summary>
/// Keys an item text string by a 16-bit unsigned floor number.
/// </summary>
public struct stTowerOfGhostsTextData
{
	public ushort MemFloor;
	public string MemItemText;
}
