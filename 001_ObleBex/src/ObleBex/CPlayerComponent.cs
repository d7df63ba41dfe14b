using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Sits on the root of a player character and keeps the AnimationSupport of the model under
	/// it, which is replaced whenever the model is rebuilt.
	/// </summary>
	public class CPlayerComponent : MonoBehaviour
	{
		public AnimationSupport MemAnimationSupport;

		public void SetAnimationSupport(AnimationSupport support_)
		{
			MemAnimationSupport = support_;
		}
	}
}
