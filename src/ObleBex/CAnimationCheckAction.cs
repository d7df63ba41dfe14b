namespace ObleBex
{
	/// <summary>
	/// Action step that waits until the actor's animation has finished. A ranged attack
	/// (isrange_) also waits for the projectiles in flight to land, since their hits come after
	/// the animation.
	/// </summary>
	internal class CAnimationCheckAction : IActionConponent
	{
		private CZoneBattle MemActionObject;
		private string MemAniName;
		private bool MemIsRange;

		public CAnimationCheckAction(CZoneBattle actionObject_, string aniname_, bool isrange_)
		{
			MemActionObject = actionObject_;
			MemAniName = aniname_;
			MemIsRange = isrange_;
		}

		public bool UpdateAction()
		{
			if (null == MemActionObject || null == MemActionObject.MemAnimationSupport)
			{
				return true;
			}

			if (MemActionObject.MemAnimationSupport.isPlaying(MemAniName))
			{
				return false;
			}

			if (MemIsRange)
			{
				foreach (EffectData effect in CBaseSingleTon<EffectManager>.GetInstance.MemCurrentEffect)
				{
					if (null != effect.MemMoveEffectObj)
					{
						return false;
					}
				}
			}

			return true;
		}

		public void Release()
		{
			MemActionObject = null;
			MemAniName = string.Empty;
		}
	}
}
