namespace ObleBex
{
	/// <summary>
	/// Job codes as CMercenaryBase.MemJobCode holds them (1 warrior, 2 shaman, 3 archer, 4
	/// assassin). Constants, so a switch on the uint code can use them as case labels.
	/// </summary>
	public class CHAR_JOB
	{
		public const uint WARRIOR = 1;
		public const uint SHUMAN = 2;
		public const uint ASSASSIN = 4;
	}
}
