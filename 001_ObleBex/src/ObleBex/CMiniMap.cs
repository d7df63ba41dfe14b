using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Maps world positions of the loaded zone onto the minimap image: the zone's MapSize (from its
	/// minimap info) spans MAP_SIZE units of the image, centred on the image's middle. PlayerUpdate
	/// keeps the local player's place and heading on it.
	/// </summary>
	public class CMiniMap
	{
		public const float MAP_SIZE = 256.0f;

		public Vector2 MemPlayerPos = Vector2.zero;
		public float MemPlayerAngle = 0.0f;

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

		public void PlayerUpdate()
		{
			CZoneObject me = AllObjectManager.GetInstance.Find(CPlayerManager.GetInstance.MyID);
			if (null == me || null == me.MemGameObject)
			{
				return;
			}

			MemPlayerPos = WorldToMap(me.MemGameObject.transform.position);
			MemPlayerAngle = me.MemGameObject.transform.eulerAngles.y;
		}
	}
}
