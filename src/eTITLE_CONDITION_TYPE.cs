/// <summary>
/// Eight condition kinds numbered 1 to 8; a default of zero names none.
/// </summary>
public enum eTITLE_CONDITION_TYPE
{
	GOLD = 1,
	MONSTER_KILL,
	PVP_BATTLE_WIN,
	WORLD_BOSS_PLAY,
	CARD_COLLECTION_GET,
	ITEM_COLLECTION_GET,
	CASH_GET,
	LEVEL
}
