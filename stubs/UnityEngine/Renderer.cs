// Stand-in for the game engine's Renderer (headless; see README).
namespace UnityEngine
{
	// Nothing is drawn; it keeps its materials (a blank one when none was set).
	public class Renderer : Component
	{
		Material[] m_Materials;

		public bool enabled { get; set; } = true;

		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		Material[] Materials
		{
			get
			{
				if (m_Materials == null || m_Materials.Length == 0) m_Materials = new Material[] { new Material("Default-Material") };
				return m_Materials;
			}
		}

		public Material sharedMaterial
		{
			get { return Materials[0]; }
			set { Materials[0] = value; }
		}

		public Material material
		{
			get { return Materials[0]; }
			set { Materials[0] = value; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])Materials.Clone(); }
			set { m_Materials = value != null ? (Material[])value.Clone() : null; }
		}
	}
}
