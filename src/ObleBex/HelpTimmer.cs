using System.Collections;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// On the UI root in town: after MemHelpTime seconds without a touch or a key, while no
	/// window is open, the help popup opens by itself.
	/// </summary>
	public class HelpTimmer : MonoBehaviour
	{
		public float MemHelpTime = 180.0f;

		private float MemIdleTime = 0.0f;

		public void StartTimeCoroutine()
		{
			StopAllCoroutines();
			MemIdleTime = 0.0f;
			StartCoroutine(TimeCoroutine());
		}

		private IEnumerator TimeCoroutine()
		{
			while (MemIdleTime < MemHelpTime)
			{
				yield return null;

				if (Input.anyKey || 0 < Input.touchCount || global::CNGUIMngr.GetInstance.GetCloseUICount() > 0)
				{
					MemIdleTime = 0.0f;
				}
				else
				{
					MemIdleTime += Time.deltaTime;
				}
			}

			CGUIHelpMngr.GetInstance.OpenHelpPopup();
		}
	}
}
