public enum X2G_BD_SCOREBOARD_NTF
{
	code,
	getplace,
	grade,
	nick,
	type,
	value,
}
