using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Move stick on the move button: dragging deflects it, releasing centres it.
	/// </summary>
	public class CTestControler : MonoBehaviour
	{
		/// <summary>
		/// Stick deflection, no longer than 1.
		/// </summary>
		public Vector2 MemPosition;
		private float MemRadius = 60f;

		public void Init()
		{
			MemPosition = Vector2.zero;
		}

		void OnPress(bool pressed_)
		{
			if (false == pressed_)
				Init();
		}

		void OnDrag(Vector2 delta_)
		{
			MemPosition += delta_ / MemRadius;
			if (1f < MemPosition.magnitude)
				MemPosition = MemPosition.normalized;
		}
	}
}
