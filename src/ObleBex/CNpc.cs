/*
 * An NPC character kind, visible only within its assembly, with no added members.
 */
namespace ObleBex
{
    internal class CNPC : CBaseCharacter
    {
    }
}
