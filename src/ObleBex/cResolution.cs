using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Screen aspect compared with the 1280x720 layout the UI and effects were made for.
	/// </summary>
	public class cResolution
	{
		private static cResolution Instance;

		public static cResolution GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new cResolution();
				}
				return Instance;
			}
		}

		private const float MemBaseRadio = 1280f / 720f;

		/// <summary>
		/// Current aspect over the layout's: 1 on 16:9, 0.75 on 4:3.
		/// </summary>
		public float GetComputRadio()
		{
			return ((float)Screen.width / Screen.height) / MemBaseRadio;
		}

		/// <summary>
		/// How much taller than 16:9 the screen is: 0 on 16:9, 1/3 on 4:3.
		/// </summary>
		public float GetCurrentRadio_Height2()
		{
			return MemBaseRadio / ((float)Screen.width / Screen.height) - 1f;
		}
	}
}
