using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The zone that is loaded now: what its map file says (CMapXmlParser.LoadMap), and what loading
	/// made of it (the zone object, skybox, lightmaps, fog).
	/// </summary>
	public class MapZone
	{
		/// <summary>
		/// Values of Type.
		/// </summary>
		public static class ZONE_TYPE
		{
			public const int TOWN = (int)eZoneType.TOWN;
		}

		public string Name = string.Empty;
		public uint ID;
		public int Type;

		public Vector3 Pos;
		public Quaternion Rotate = Quaternion.identity;
		public Vector3 Scale = Vector3.one;

		public int ClearType;
		public int TownID;
		public uint RegionID;
		public uint WorldID;

		/// <summary>
		/// Comma-separated names of zone children hidden once the zone is built.
		/// </summary>
		public string HideObjects = string.Empty;
		public int Minute;

		public GameObject Zone = null;
		public Material SkyBox = null;
		public Texture2D[] Lightmap = null;

		/// <summary>
		/// Light and fog of the zone; the engine's defaults until a frame records the scene's.
		/// </summary>
		public Color FogAmbient = new Color(0.2f, 0.2f, 0.2f, 1f);
		public Color FogColor = Color.gray;
		public float FogDensity = 0.01f;
		public float FogStartDistance = 0f;
		public float FogEndDistance = 300f;
	}
}
