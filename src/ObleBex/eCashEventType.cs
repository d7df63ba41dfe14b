/*
 * NONE is 0 and the default value; the two cash shop events are 1 and 2.
 */
namespace ObleBex
{
	public enum eCashEventType
	{
		NONE,
		CASHSHOP_CASHEVENT,
		CASHSHOP_CASHEVENTTWO,
	}
}
