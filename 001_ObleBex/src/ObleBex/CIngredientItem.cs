namespace ObleBex
{
	public class CIngredientItem
	{
	}
}
