public enum X2G_AC_MAINTENANCE_NTF
{
	minute,
	type,
}
