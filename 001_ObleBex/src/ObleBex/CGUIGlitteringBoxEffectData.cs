namespace ObleBex
{
	public class CGUIGlitteringBoxEffectData
	{
	}
}
