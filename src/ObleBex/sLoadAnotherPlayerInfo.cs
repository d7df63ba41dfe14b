namespace ObleBex
{
	/// <summary>
	/// Another player whose model is to be loaded, with the armor and weapon model names it wears.
	/// </summary>
	public struct sLoadAnotherPlayerInfo
	{
		public CZonePlayer player;
		public string armor;
		public string wepon;
	}
}
