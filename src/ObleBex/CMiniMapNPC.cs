using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// An icon on the minimap image, placed where its world position falls on the map; a boss icon
	/// is drawn larger. MemUniqueID is the map ID of what it marks.
	/// </summary>
	public class CMiniMapNPC : MonoBehaviour
	{
		public uint MemUniqueID = 0;

		private CMiniMap MemMap = null;

		public void Init(Vector3 pos_, bool boss_, CMiniMap map_)
		{
			MemMap = map_;
			transform.localScale = boss_ ? new Vector3(1.5f, 1.5f, 1.5f) : Vector3.one;
			SetPos(pos_, true);
		}

		public void SetPos(Vector3 pos_, bool active_)
		{
			if (null != MemMap)
			{
				Vector2 pos = MemMap.WorldToMap(pos_);
				transform.localPosition = new Vector3(pos.x, pos.y, 0.0f);
			}
			gameObject.SetActive(active_);
		}
	}
}
