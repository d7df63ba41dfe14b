using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Action step that only waits the given seconds.
	/// </summary>
	internal class CDelayAction : IActionConponent
	{
		private float MemDelayTime;
		private float MemTime;

		public CDelayAction(float delaytime_)
		{
			MemDelayTime = delaytime_;
			MemTime = 0.0f;
		}

		public bool UpdateAction()
		{
			MemTime += Time.deltaTime;
			return MemDelayTime <= MemTime;
		}

		public void Release()
		{
			MemTime = 0.0f;
		}
	}
}
