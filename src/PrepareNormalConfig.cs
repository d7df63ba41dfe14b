using System.Collections.Generic;

public partial class CharacterGenerator
{
	/// <summary>
	/// Makes character_ the current character in its normal configuration: the first element of
	/// each of its part categories. Nothing is chosen while the parts are not grouped yet
	/// (ReadyToUse) or the character has none.
	/// </summary>
	protected void PrepareNormalConfig(string character_)
	{
		currentCharacter = character_;
		currentConfiguration = new Dictionary<string, CharacterElement>();

		if (null == sortedElements || null == character_ || false == sortedElements.ContainsKey(character_))
		{
			return;
		}

		foreach (KeyValuePair<string, List<CharacterElement>> category in sortedElements[character_])
		{
			if (null == category.Value || 0 == category.Value.Count)
			{
				continue;
			}
			currentConfiguration[category.Key] = category.Value[0];
		}
	}
}
