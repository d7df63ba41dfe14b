namespace ObleBex
{
	/// <summary>
	/// What the camera zoom is framing: the battle or a boss direct.
	/// </summary>
	public enum eWorldKind
	{
		Battle,
		BossDirection,
	}
}
