namespace ObleBex
{
    /// <summary>
    /// 맵에 나오는 몬스터 이름
    /// </summary>
    public class MonsterData : IMapObject
    {
        /// <summary>
        /// 몬스터 코드
        /// </summary>
        public int ID;
    }
}
