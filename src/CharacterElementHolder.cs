using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The part database asset of a generator bundle: every part bundle it can load.
/// </summary>
public class CharacterElementHolder : ScriptableObject
{
    public List<CharacterElement> content = new List<CharacterElement>();
}
