// Stand-in for the game engine's Material (headless; see README).
namespace UnityEngine
{
	// Keeps what is set on it.
	public class Material : Object
	{
		internal Material(string name) { this.name = name; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
		}

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Shader shader { get; set; }

		public void SetFloat(string propertyName, float value) { }

		internal override Object CloneAsset() { return new Material(this); }
	}
}
