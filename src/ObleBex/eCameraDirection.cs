/*
 * Nine camera directions numbered 0 to 8 in the listed order, so NORMAL is 3 and not the default
 * value.
 */
namespace ObleBex
{
	public enum eCameraDirection
	{
		BOSSDIE,
		BOSSZOOMOUT,
		FADEINOUT,
		NORMAL,
		PLAYANIMATION,
		SHAKE,
		ZOOMEIN,
		ZOOMIN_SHAKE,
		ZOOMOUT,
	}
}
