namespace ObleBex
{
	/// <summary>
	/// Engine layer numbers for GameObject.layer.
	/// </summary>
	public enum LAYER
	{
		DEFUALT = 0,
	}
}
