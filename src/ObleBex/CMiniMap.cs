using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Maps world positions of the loaded zone onto the minimap image: the zone's MapSize (from its
	/// minimap info) spans MAP_SIZE units of the image, centred on the image's middle.
	/// </summary>
	public class CMiniMap
	{
		public const float MAP_SIZE = 256.0f;

		public Vector2 WorldToMap(Vector3 pos_)
		{
			MiniMapInfo info;
			if (false == CMapDataManager.GetInstance.MemMiniMapInfo.TryGetValue(CMapDataManager.GetInstance.MemZone.ID, out info)
				|| 0.0f == info.MapSize.x || 0.0f == info.MapSize.y)
			{
				return Vector2.zero;
			}

			return new Vector2(pos_.x / info.MapSize.x * MAP_SIZE, pos_.z / info.MapSize.y * MAP_SIZE);
		}

		// The minimap holds no player marker (CGUIMiniMap makes only NPC and monster icons), so there
		// is nothing to move.
		public void PlayerUpdate()
		{
		}
	}
}
