namespace ObleBex
{
	public class CGUIPrefabManager
	{
	}
}
