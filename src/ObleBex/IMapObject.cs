using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Base of every row that a map file places: its name, and the scene object made for it once the
	/// map's objects are built (null until then).
	/// </summary>
	public class IMapObject
	{
		public string Name = string.Empty;

		public GameObject MyObj = null;

		/// <summary>
		/// Set once a name board has been put on MyObj.
		/// </summary>
		public bool MemNickOpen = false;
	}
}
