namespace ObleBex
{
	/// <summary>
	/// Option codes held in COwnItem.MemItemslot1..5. Constants of the same byte type, so the
	/// windows can compare and switch on the slot bytes directly. Str, Agi and Int are flat values
	/// (hp, attack, defence); the others are percentages.
	/// </summary>
	public static class eInventoryItemOption
	{
		public const byte Non = 0;
		public const byte Str = 1;
		public const byte Agi = 2;
		public const byte Int = 3;
		public const byte Hit = 4;
		public const byte Miss = 5;
		public const byte Cri = 6;
		public const byte Luk = 7;
		public const byte Min = 8;
	}
}
