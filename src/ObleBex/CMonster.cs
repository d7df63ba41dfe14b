/*
 * A monster character kind that adds only a map-unique identifier.
 */
namespace ObleBex
{
    public class CMonster : CBaseCharacter
    {
        public ushort MemMapUniqID;
    }
}
