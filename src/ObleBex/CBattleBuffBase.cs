using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// One buff that MemObjectA (the caster) put on MemObjectB (the target). It lasts the buff's
	/// keep time in seconds of battle time, worked out from the caster's level; a keep time of 0
	/// lasts until the buff is removed (a barrier that breaks, a cleanse, the battle's end).
	/// Update returns true once the buff has run out or its target is gone; CBattleBuffManager then
	/// calls Release, where each subclass undoes what its constructor changed.
	/// </summary>
	public class CBattleBuffBase
	{
		/// <summary>
		/// Seconds before the end at which the buff icon starts to blink.
		/// </summary>
		public const float FLASH_TIME = 3.0f;

		protected ushort MemBuffIndex;
		protected int MemBuffCode;
		protected int MemBuffBaseCode;
		protected CBuffData.eSkillCompare MemCompare;
		protected CBuffData MemBuffData;
		protected CZoneBattle MemObjectA;
		protected CZoneBattle MemObjectB;

		protected float MemKeepTime;
		protected float MemTime;
		private bool MemIsFlash;

		public CBattleBuffBase(ushort buffIndex_, CZoneBattle objA_, CZoneBattle objB_, CBuffData buffdata_)
		{
			MemBuffIndex = buffIndex_;
			MemObjectA = objA_;
			MemObjectB = objB_;
			MemBuffData = buffdata_;
			MemTime = 0.0f;
			MemIsFlash = false;

			if (null == buffdata_)
			{
				return;
			}

			MemBuffCode = buffdata_.BUFFCODE;
			MemBuffBaseCode = buffdata_.BASEBUFFCODE;
			MemCompare = buffdata_.COMPARE;
			MemKeepTime = buffdata_.GetKeepTime(GetLevel(objA_));
		}

		private static int GetLevel(CZoneBattle obj_)
		{
			if (null == obj_ || null == obj_.MemObjectData)
			{
				return 1;
			}
			return obj_.MemObjectData.GetLevel();
		}

		/// <summary>
		/// Counts the keep time down. Returns true when the buff is over.
		/// </summary>
		public virtual bool Update()
		{
			if (null == MemObjectB || null == MemObjectB.MemObjectData)
			{
				return true;
			}

			if (MemObjectB.GetTotalHP() <= 0.0f)
			{
				return true;
			}

			if (MemKeepTime <= 0.0f)
			{
				return false;
			}

			MemTime += Time.deltaTime;

			if (false == MemIsFlash && GetRemainTime() <= FLASH_TIME)
			{
				MemIsFlash = true;
				CBattleBuffManager.GetInstance.FlashBuff(MemObjectB, MemBuffIndex);
			}

			return MemKeepTime <= MemTime;
		}

		public virtual void Release()
		{
			MemObjectA = null;
			MemObjectB = null;
			MemBuffData = null;
		}

		public ushort GetBuffIndex()
		{
			return MemBuffIndex;
		}

		public int GetBuffCode()
		{
			return MemBuffCode;
		}

		public CZoneBattle GetTarget()
		{
			return MemObjectB;
		}

		/// <summary>
		/// Seconds left; float.MaxValue for a buff without a time limit.
		/// </summary>
		public float GetRemainTime()
		{
			if (MemKeepTime <= 0.0f)
			{
				return float.MaxValue;
			}
			return MemKeepTime - MemTime;
		}

		public bool IsDebuff()
		{
			if (null == MemBuffData)
			{
				return false;
			}
			return CBuffBaseData.eBUFFTYPE.DEBUFF == MemBuffData.GetBuffType();
		}
	}
}
