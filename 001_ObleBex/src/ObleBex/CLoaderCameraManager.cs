namespace ObleBex
{
	public class CLoaderCameraManager
	{
	}
}
