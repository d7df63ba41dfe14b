using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// One icon on the minimap: its object, the component that places it, and what it marks.
	/// </summary>
	public class MiniNPC
	{
		public CMiniMapNPC CNpc = null;
		public GameObject Obj = null;
		public MINI_MAP_ICON type = MINI_MAP_ICON.None;
	}
}
