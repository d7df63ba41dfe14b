namespace ObleBex
{
	public class CameraObjectData
	{
	}
}
