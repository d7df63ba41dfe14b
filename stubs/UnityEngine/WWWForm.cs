// Stand-in for the game engine's WWWForm (headless; see README): keeps the posted fields.
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly Dictionary<string, string> m_Fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value)
		{
			m_Fields[fieldName] = value;
		}
	}
}
