using ProtoBuf;

/// <summary>
/// One entry of an item's enchant list. No caller reads a field of it yet.
/// </summary>
[ProtoContract]
public struct _stEnchantItem
{
}
