namespace ObleBex
{
	public enum eCashEventType
	{
		CASHSHOP_CASHEVENT,
		CASHSHOP_CASHEVENTTWO,
		NONE,
	}
}
