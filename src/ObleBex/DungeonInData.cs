namespace ObleBex
{
    /// <summary>
    /// 미니맵의 던전 입구. The map file carries only their count, so none are built.
    /// </summary>
    public class DungeonInData : IMapObject
    {
    }
}
