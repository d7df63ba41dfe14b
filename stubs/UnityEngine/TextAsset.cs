// Stand-in for the game engine's TextAsset (headless; see README).
using System.Text;

namespace UnityEngine
{
	// Holds the bytes of a file.
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_Bytes = bytes ?? new byte[0];
		}

		public byte[] bytes { get { return m_Bytes; } }

		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }

		public override string ToString() { return text; }
	}
}
