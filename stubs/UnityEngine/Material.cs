// Stand-in for the game engine's Material (headless; see README).
using System.Collections.Generic;

namespace UnityEngine
{
	// Keeps what is set on it.
	public class Material : Object
	{
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		internal Material(string name) { this.name = name; }

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : string.Empty;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			m_Floats = new Dictionary<string, float>(source.m_Floats);
		}

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Shader shader { get; set; }

		public void SetColor(string propertyName, Color color)
		{
			if (propertyName == "_Color") this.color = color;
		}

		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }

		public float GetFloat(string propertyName)
		{
			float v;
			return m_Floats.TryGetValue(propertyName, out v) ? v : 0f;
		}

		internal override Object CloneAsset() { return new Material(this); }
	}
}
