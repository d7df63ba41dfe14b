/*
 * Buff effect that also freezes the unit's animation: Start sets the freeze after the base effect
 * starts, and both End and Clear lift it through ReleaseFreeze.
 */
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The ice on a frozen unit: besides the effect, the unit's animation stops while it lasts.
	/// </summary>
	public class CFreezEffectData : CBuffEffectData
	{
		public CFreezEffectData(string effectname_, string basebuffname_, Transform dummyObject_, float effectscale_)
			: base(effectname_, basebuffname_, dummyObject_, effectscale_)
		{
		}

		public override void Start(CZoneBattle obj_)
		{
			base.Start(obj_);

			if (null != obj_ && null != obj_.MemAnimationSupport)
			{
				obj_.MemAnimationSupport.SetFreeze();
			}
		}

		public override bool End(CZoneBattle obj_)
		{
			// The freeze stays while the base End reports false, so it lifts only when the effect
			// really ends.
			if (false == base.End(obj_))
			{
				return false;
			}

			ReleaseFreeze(obj_);
			return true;
		}

		public override void Clear(CZoneBattle obj_)
		{
			// Clear lifts the freeze with no check.
			base.Clear(obj_);
			ReleaseFreeze(obj_);
		}

		private void ReleaseFreeze(CZoneBattle obj_)
		{
			if (null != obj_ && null != obj_.MemAnimationSupport)
			{
				obj_.MemAnimationSupport.ReSetFreeze();
			}
		}
	}
}
