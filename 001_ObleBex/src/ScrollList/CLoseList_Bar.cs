namespace ScrollList
{
	public class CLoseList_Bar
	{
	}
}
