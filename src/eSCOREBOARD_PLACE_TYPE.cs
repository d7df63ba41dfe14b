/// <summary>
/// Numbers six place kinds from 1 to 6, so zero names none.
/// </summary>
public enum eSCOREBOARD_PLACE_TYPE
{
	PLACE_COMBINATION = 1,
	PLACE_SHOP,
	PLACE_TRADE,
	PLACE_ENCHANT,
	PLACE_WORLDBOSS,
	PLACE_GOLDKEY
}
