/*
 * An empty class that sits between the base object and each character kind, adding no members.
 */
namespace ObleBex
{
    public class CBaseCharacter : CBaseObject
    {
    }
}
