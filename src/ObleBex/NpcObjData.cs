namespace ObleBex
{
	/// <summary>
	/// An NPC of the map: its code and the model name (Name) it is built from.
	/// </summary>
	public class NpcObjData : IMapObject
	{
		public int ID;
	}
}
