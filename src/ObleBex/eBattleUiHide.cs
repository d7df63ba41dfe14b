namespace ObleBex
{
	/// <summary>
	/// Battle UI during a boss direct: START hides it, END and SHOW bring it back.
	/// </summary>
	public enum eBattleUiHide
	{
		SHOW,
		START,
		END,
	}
}
