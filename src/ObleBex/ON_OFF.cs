namespace ObleBex
{
	/// <summary>
	/// The value_ of a window's ObjOnOff: 0 shows it.
	/// </summary>
	public enum ON_OFF
	{
		ON = 0,
	}
}
