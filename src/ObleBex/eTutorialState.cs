namespace ObleBex
{
	/// <summary>
	/// The character's tutorial progress as the server stores it (X2G_TUTORIALEND_REQ/ACK state_).
	/// Below END the guided tutorial runs; END and up unlock requests (11), the tower (12) and rank
	/// battle (13) one by one. MENU_OPEN, REQUEST_ACTIVE and DONE are thresholds that other
	/// screens compare against, named after the state that reaches them.
	/// </summary>
	public enum eTutorialState
	{
		PROLOGUE_START = 0,
		First = PROLOGUE_START,
		OPENING_BATTLE_END = 1,
		MENU_OPEN = OPENING_BATTLE_END,
		// CTutorialDataBase.SavePointCheck stores 2 once the inventory steps are done.
		INVENTORY_END = 2,
		FIRST_QUEST_REWARD = 3,
		SOLDIER_ENCHANT_END = 4,
		BATTLE_END = 5,
		SECOND_QUEST_REWARD = 6,
		SWEEP_END = 7,
		SHOP_GACHA_END = 8,
		DONE = 9,
		END = 10,
		REQUEST_ACTIVE = END,
		REQUEST_OPEN = 11,
		TOWEROFGHOST_OPEN = 12,
		RANKBATTLE_OPEN = 13,
	}
}
