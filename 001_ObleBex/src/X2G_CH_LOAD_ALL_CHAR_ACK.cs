public enum X2G_CH_LOAD_ALL_CHAR_ACK
{
	charcode,
	chardata,
	crrntwldtime,
	gethonorpoint,
	result,
}
