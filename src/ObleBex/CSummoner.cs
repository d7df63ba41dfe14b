/*
 * A summoner character kind, internal to its assembly, adding only an enchant value.
 */
namespace ObleBex
{
    internal class CSummoner : CBaseCharacter
    {
        public byte MemEnchant;
    }
}
