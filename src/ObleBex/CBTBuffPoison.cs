/*
 * Poison damage-over-time buff that deals periodic damage to its target and shows an attached
 * effect. The constructor reads the damage value and tick period from the buff data at the
 * target's level, spawns the effect under the target, and stores the given base attack. Update
 * advances the timer and applies damage. Release destroys the effect before the base release.
 */
using System;


namespace ObleBex
{
	// 독 상태이상
    public class CBTBuffPoison : CBattleBuffBase, IBattleBuff
    {
        protected float MemValue;
        protected float MemCyclicalityTime;
        protected float MemCyclicalityTimeMax;
        private long MemBaseAttack;

        private UnityEngine.GameObject MemBuffEffect;

        public CBTBuffPoison(UInt16 buffIndex_, CZoneBattle objA_, CZoneBattle objB_, CBuffData buffdata_, long baseAttack_) : base(buffIndex_, objA_, objB_, buffdata_)
        {
            MemValue = buffdata_.GetValue(objB_.MemObjectData.GetLevel());
            MemCyclicalityTime = 0;
            MemCyclicalityTimeMax = buffdata_.GetRegularTime(objB_.MemObjectData.GetLevel());
            if (CreateEffect("hfx-common-debuff-poison01", MemObjectB.MemGameObject.transform))
            {
                MemBuffEffect.SetActive(true);
            }
            MemBaseAttack = baseAttack_;
        }

        public override bool Update()
        {

            if (MemObjectB == null)
                return true;

            if (MemObjectB.GetTotalHP() <= 0.0f)
                return true;

            // While the target has queued actions, the timer stays where it is and the buff
            // reports not finished.
            if (MemObjectB.IsEmptyActionList() == false)
                return false;

            MemCyclicalityTime += UnityEngine.Time.deltaTime;
            if (MemCyclicalityTimeMax <= MemCyclicalityTime)
            {
                // The timer resets to zero, dropping any overshoot past the period.
                MemCyclicalityTime = 0;
                // The value is in units of 1/10000 of base attack. Base 2000 and value 500 give
                // 2000 * 0.05 = 100 damage, truncated to int when applied.
                float Damage__ = MemBaseAttack * (MemValue * 0.0001f);
                MemObjectB.CompDotDamage(eDamageState.Damage, (int)Damage__, MemObjectA);
            }

            return base.Update();
        }

        public override void Release()
        {
            if (MemBuffEffect != null)
            {
                UnityEngine.GameObject.Destroy(MemBuffEffect);
                MemBuffEffect = null;
            }
            base.Release();
        }

        /// <summary>
        /// Returns false if the parent transform is null, no effect named effectName is in the
        /// EffectManager list, or instantiation yields nothing.
        /// </summary>
        protected bool CreateEffect(string effectName, UnityEngine.Transform dummyObject_)
        {
            if (dummyObject_ == null)
                return false;

            EffectData NewEffect = CBaseSingleTon<EffectManager>.GetInstance.MemListEffect.Find(p => p.MemEffectName == effectName);
            if (NewEffect == null)
                return false;

            MemBuffEffect = UnityEngine.GameObject.Instantiate(NewEffect.MemEffctObject) as UnityEngine.GameObject;

            if (MemBuffEffect == null)
                return false;

            MemBuffEffect.transform.parent = dummyObject_;
            MemBuffEffect.transform.localPosition = UnityEngine.Vector3.zero;
            // World rotation is zeroed rather than local, so the effect starts unrotated whatever
            // the parent's facing.
            MemBuffEffect.transform.eulerAngles = UnityEngine.Vector3.zero;

            CEffectOption Option = MemBuffEffect.GetComponent<CEffectOption>();
            if (Option != null)
            {
                Option.MemTargetObj = dummyObject_.gameObject;
            }


            return true;
        }
    }
}
