using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Every buff running in the battle. Add rolls the buff's chance, checks the target's
	/// immunities, replaces the same buff already on the target and starts the buff class of its
	/// base code; Update counts them down and removes the ones that ran out. Adding and removing
	/// raise BUFF_ADD and BUFF_DELETE, and a buff about to run out raises BUFF_FLASH.
	/// </summary>
	public class CBattleBuffManager
	{
		private static CBattleBuffManager MemInstance;

		public static CBattleBuffManager GetInstance
		{
			get
			{
				if (null == MemInstance)
				{
					MemInstance = new CBattleBuffManager();
				}
				return MemInstance;
			}
		}

		public static event CBattleManager.FucEvtRecvMessage MemEvtRecvMessage;

		/// <summary>
		/// Running buffs in the order they were added.
		/// </summary>
		private List<CBattleBuffBase> MemBuffList;
		private ushort MemLastBuffIndex;

		private CBattleBuffManager()
		{
			MemBuffList = new List<CBattleBuffBase>();
			MemLastBuffIndex = 0;
		}

		/// <summary>
		/// objA_ puts buff buffcode_ on objB_. baseDamage_ is the caster's skill damage that
		/// barriers and poison scale on; damage_ is the hit that carried the buff, which poison uses
		/// when there is one.
		/// </summary>
		public void Add(CZoneBattle objA_, CZoneBattle objB_, int buffcode_, long baseDamage_, long damage_ = 0)
		{
			if (null == objA_ || null == objB_)
			{
				return;
			}

			if (null == objB_.MemObjectData || objB_.GetTotalHP() <= 0.0f)
			{
				return;
			}

			CBuffData buffdata = COtherXMLParser.GetInstance.GetBuffData(buffcode_);
			if (null == buffdata)
			{
				return;
			}

			int level = (null == objA_.MemObjectData) ? 1 : objA_.MemObjectData.GetLevel();

			// The chance is in percent; 100 or more always succeeds.
			float probability = buffdata.GetProbability(level);
			if (probability < 100.0f && Random.Range(0.0f, 100.0f) >= probability)
			{
				return;
			}

			eBATTLE_BUFF basecode = (eBATTLE_BUFF)buffdata.BASEBUFFCODE;

			eDamageState resistance = GetResistance(objB_, basecode);
			if (eDamageState.NONE != resistance)
			{
				PlayText(objB_, resistance);
				return;
			}

			// The same buff again restarts it instead of stacking a second copy.
			for (int i = MemBuffList.Count - 1; 0 <= i; --i)
			{
				if (i >= MemBuffList.Count)
				{
					continue;
				}

				CBattleBuffBase old = MemBuffList[i];
				if (old.GetTarget() == objB_ && old.GetBuffCode() == buffcode_)
				{
					Delete(old.GetBuffIndex());
				}
			}

			ushort buffindex = NextBuffIndex();
			CBattleBuffBase buff = CreateBuff(basecode, buffindex, objA_, objB_, buffdata, baseDamage_, damage_);
			if (null == buff)
			{
				return;
			}

			MemBuffList.Add(buff);

			PlayText(objB_, GetStartText(basecode));

			SendEvent(eEVT_BATTLE.BUFF_ADD, objB_, new CEvtBuffData(buffindex, buffcode_, buffdata.BUFFUINUMBE));
		}

		private CBattleBuffBase CreateBuff(eBATTLE_BUFF basecode_, ushort buffindex_, CZoneBattle objA_, CZoneBattle objB_, CBuffData buffdata_, long baseDamage_, long damage_)
		{
			switch (basecode_)
			{
				case eBATTLE_BUFF.ATTACK_UP:
					return new CBattleBuffAttackUp(buffindex_, objA_, objB_, buffdata_);
				case eBATTLE_BUFF.ATTACK_DOWN:
					return new CBattleBuffAttackDown(buffindex_, objA_, objB_, buffdata_);
				case eBATTLE_BUFF.DEFENCE_UP:
					return new CBattleBuffDefenceUp(buffindex_, objA_, objB_, buffdata_);
				case eBATTLE_BUFF.DEFENCE_DOWN:
					return new CBattleBuffDefenceDown(buffindex_, objA_, objB_, buffdata_);
				case eBATTLE_BUFF.CRITICAL_PROB_UP:
					return new CBattleBuffCriticalProbUp(buffindex_, objA_, objB_, buffdata_);
				case eBATTLE_BUFF.CRITICAL_PROB_DOWN:
					return new CBattleBuffCriticalProbDown(buffindex_, objA_, objB_, buffdata_);
				case eBATTLE_BUFF.CRITICAL_ATK_UP:
					return new CBattleBuffCriticalAttackUp(buffindex_, objA_, objB_, buffdata_);
				case eBATTLE_BUFF.CRITICAL_ATK_DOWN:
					return new CBattleBuffCriticalAttackDown(buffindex_, objA_, objB_, buffdata_);
				case eBATTLE_BUFF.ACCURACY_PROB_UP:
					return new CBattleBuffAccracyProbUp(buffindex_, objA_, objB_, buffdata_);
				case eBATTLE_BUFF.MISS_PROB_UP:
					return new CBattleBuffMissUp(buffindex_, objA_, objB_, buffdata_);
				case eBATTLE_BUFF.ACTION_PROB_UP:
					return new CBattleBuffActionUp(buffindex_, objA_, objB_, buffdata_);
				case eBATTLE_BUFF.ACTION_PROB_DOWN:
					return new CBattleBuffActionDown(buffindex_, objA_, objB_, buffdata_);
				case eBATTLE_BUFF.BARRIER:
					return new CBattleBuffBarrier(buffindex_, objA_, objB_, buffdata_, baseDamage_);
				case eBATTLE_BUFF.POISON:
					return new CBTBuffPoison(buffindex_, objA_, objB_, buffdata_, (0 < damage_) ? damage_ : baseDamage_);
				// These only mark a state on the target (StartBuff / EndBuff), which is all the
				// freezing buff does; the battle reads the state with GetBuffState.
				case eBATTLE_BUFF.FREEZING:
				case eBATTLE_BUFF.STUN:
				case eBATTLE_BUFF.SILENCE:
				case eBATTLE_BUFF.PROVOCATION:
					return new CBTBuffFreezing(buffindex_, objA_, objB_, buffdata_);
			}

			return null;
		}

		/// <summary>
		/// The resistance text when objB_ is immune to basecode_, otherwise NONE.
		/// </summary>
		private eDamageState GetResistance(CZoneBattle objB_, eBATTLE_BUFF basecode_)
		{
			switch (basecode_)
			{
				case eBATTLE_BUFF.POISON:
					if (objB_.MemIsPosionImmunity || objB_.MemIsAllImmunity)
					{
						return eDamageState.POISON_RESISTANCE;
					}
					break;
				case eBATTLE_BUFF.STUN:
					if (objB_.MemIsSturnImmmunity || objB_.MemIsAllImmunity)
					{
						return eDamageState.STURN_RESISTANCE;
					}
					break;
				case eBATTLE_BUFF.SILENCE:
					if (objB_.MemIsSilenceImmunity || objB_.MemIsAllImmunity)
					{
						return eDamageState.SILENCE_RESISTANCE;
					}
					break;
				case eBATTLE_BUFF.FREEZING:
					if (objB_.MemIsFreezingImmunity || objB_.MemIsAllImmunity)
					{
						return eDamageState.FREEZING_RESISTANCE;
					}
					break;
			}

			return eDamageState.NONE;
		}

		/// <summary>
		/// The text shown when a state buff starts. Stat buffs show their own name through the
		/// target's buff effect.
		/// </summary>
		private eDamageState GetStartText(eBATTLE_BUFF basecode_)
		{
			switch (basecode_)
			{
				case eBATTLE_BUFF.POISON:
					return eDamageState.BUFF_POISON;
				case eBATTLE_BUFF.STUN:
					return eDamageState.BUFF_STURN;
				case eBATTLE_BUFF.SILENCE:
					return eDamageState.BUFF_SILENCE;
				case eBATTLE_BUFF.FREEZING:
					return eDamageState.BUFF_FREEZING;
				case eBATTLE_BUFF.PROVOCATION:
					return eDamageState.BUFF_PROVOCATION;
				case eBATTLE_BUFF.BARRIER:
					return eDamageState.BUFF_BARRIER;
			}

			return eDamageState.NONE;
		}

		private void PlayText(CZoneBattle obj_, eDamageState state_)
		{
			if (eDamageState.NONE == state_)
			{
				return;
			}

			if (null == obj_.MemDummyDamage)
			{
				return;
			}

			CBattleUIEffectManager.GetInstance.Play(state_, obj_.MemDummyDamage, string.Empty);
		}

		/// <summary>
		/// Next free buff index. 0 is never used.
		/// </summary>
		private ushort NextBuffIndex()
		{
			do
			{
				++MemLastBuffIndex;
				if (0 == MemLastBuffIndex)
				{
					MemLastBuffIndex = 1;
				}
			}
			while (null != Find(MemLastBuffIndex));

			return MemLastBuffIndex;
		}

		private CBattleBuffBase Find(ushort buffindex_)
		{
			for (int i = 0; i < MemBuffList.Count; ++i)
			{
				if (MemBuffList[i].GetBuffIndex() == buffindex_)
				{
					return MemBuffList[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Ends one buff: its change is undone and BUFF_DELETE is raised.
		/// </summary>
		public void Delete(ushort buffindex_)
		{
			CBattleBuffBase buff = Find(buffindex_);
			if (null == buff)
			{
				return;
			}

			// Taken out before Release, so a Delete reached again from inside Release finds nothing.
			MemBuffList.Remove(buff);

			CZoneBattle target = buff.GetTarget();
			int buffcode = buff.GetBuffCode();

			buff.Release();

			if (null != target)
			{
				SendEvent(eEVT_BATTLE.BUFF_DELETE, target, new CEvtBuffData(buffindex_, buffcode, 0));
			}
		}

		/// <summary>
		/// Ends every buff on obj_.
		/// </summary>
		public void AllDelete(CZoneBattle obj_)
		{
			if (null == obj_)
			{
				return;
			}

			foreach (CBattleBuffBase buff in MemBuffList.ToArray())
			{
				if (buff.GetTarget() != obj_)
				{
					continue;
				}
				Delete(buff.GetBuffIndex());
			}
		}

		/// <summary>
		/// Ends every debuff on obj_ (a cleanse).
		/// </summary>
		public void AllDebuffDelete(CZoneBattle obj_)
		{
			if (null == obj_)
			{
				return;
			}

			foreach (CBattleBuffBase buff in MemBuffList.ToArray())
			{
				if (buff.GetTarget() != obj_)
				{
					continue;
				}
				if (false == buff.IsDebuff())
				{
					continue;
				}
				Delete(buff.GetBuffIndex());
			}
		}

		/// <summary>
		/// True when the unit with id_ carries a debuff with at least 3 seconds left, so that a
		/// cleanse is worth spending on it.
		/// </summary>
		public bool IsCheckDebuff3Sec(ulong id_)
		{
			for (int i = 0; i < MemBuffList.Count; ++i)
			{
				CBattleBuffBase buff = MemBuffList[i];
				CZoneBattle target = buff.GetTarget();
				if (null == target || null == target.MemObjectData)
				{
					continue;
				}
				if (target.MemObjectData.MemID != id_)
				{
					continue;
				}
				if (false == buff.IsDebuff())
				{
					continue;
				}
				if (buff.GetRemainTime() >= 3.0f)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Counts every buff down; the ones that ran out are removed.
		/// </summary>
		public void Update()
		{
			foreach (CBattleBuffBase buff in MemBuffList.ToArray())
			{
				// A buff removed while another one ran (a poison tick that ended the battle) is
				// skipped.
				if (false == MemBuffList.Contains(buff))
				{
					continue;
				}

				if (buff.Update())
				{
					Delete(buff.GetBuffIndex());
				}
			}
		}

		/// <summary>
		/// Ends every buff without raising events, as the battle is torn down.
		/// </summary>
		public void Clear()
		{
			CBattleBuffBase[] list = MemBuffList.ToArray();
			MemBuffList.Clear();

			foreach (CBattleBuffBase buff in list)
			{
				buff.Release();
			}

			MemLastBuffIndex = 0;
		}

		/// <summary>
		/// Called by a buff as it enters its last seconds: the icon starts to blink.
		/// </summary>
		internal void FlashBuff(CZoneBattle obj_, ushort buffindex_)
		{
			SendEvent(eEVT_BATTLE.BUFF_FLASH, obj_, buffindex_);
		}

		private void SendEvent(eEVT_BATTLE evt_, CZoneBattle obj_, object data_)
		{
			if (null != MemEvtRecvMessage)
			{
				MemEvtRecvMessage(evt_, obj_, data_, null);
			}
		}
	}
}
