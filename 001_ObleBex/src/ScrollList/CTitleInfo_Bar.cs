namespace ScrollList
{
	public class CTitleInfo_Bar
	{
	}
}
