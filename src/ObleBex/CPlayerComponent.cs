using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Sits on the root of a player character; it is handed the model's AnimationSupport whenever
	/// the model is rebuilt, which nothing reads back.
	/// </summary>
	public class CPlayerComponent : MonoBehaviour
	{
		public void SetAnimationSupport(AnimationSupport support_)
		{
		}
	}
}
