/*
 * A monster battle unit. Its model comes from the monster table and is scaled by its own MemScale.
 * Stats are set from the monster table, from battle setting data, or from raw values, and each
 * path then starts aggro with a job code. Clear also hides the HP bar and order UI.
 */
using UnityEngine;

namespace ObleBex {
    public class CZoneBattleMonster : CZoneBattle {
        public byte MemIsBoss;
        // 몬스터 Size
        public float MemScale;
        public byte MemScaleType;

        public ushort MemMonsterBooty;
        public CZoneBattleMonster()
        {
        }

        /// <summary>
        /// Scale comes from the instance's MemScale, not from the table row.
        /// </summary>
        public override bool CreateObject()
        {
            CBaseObject pData_ = MemObjectData;
            if (pData_ == null)
                return false;

            if (MemCreateObjectState != CZoneObject.eCreatObjectState.Ready)
                return false;

            GameObject ob_ = null;
            CMonsterData pBase_ = COtherXMLParser.GetInstance.GetMonsterData(MemObjectData.MemObjectCode);
            if (pBase_ == null)
                return false;
            ob_ = CLoadCharacterManager.GetInstace.GetMonster(pBase_.MemId);
            if (!CreateSettingObj(ref ob_))
                return false;

            ob_.transform.localScale = ob_.transform.localScale * MemScale;
            return true;
        }
        /// <summary>
        /// Both ground overrides are empty, so monsters create no ready or attack ground.
        /// </summary>
        public override void CreateReadyGround()
        {
        }
        public override void CreateAttackGround()
        {
        }

        public override void Clear()
        {
            base.Clear();
            if (MemHpBarObject != null) {
                MemHpBarObject.SetHide(true);
            }
            if (null != MemUIBattleOrder)
                MemUIBattleOrder.gameObject.SetActive(false);
        }
        /// <summary>
        /// Current HP comes from the argument but max HP from the table, so a monster can be set up
        /// already wounded.
        /// </summary>
        public void SetAbilityData(CMonsterData data_, float hp_)
        {
            SetTotalHP(hp_);
            SetTotalMaxHP(data_.MemHp);
            MemAttack.Base = data_.MemAttack;
            MemDefence.Base = data_.MemDefense;
            MemMissProb.Base = data_.MemMissProb;
            MemAction.Base = data_.MemIncreaseAct;
            StartAggro(data_.MemJobCode);
        }
        /// <summary>
        /// Both current and max HP come from the setting data. The job code is passed separately.
        /// </summary>
        public void SetAbilityData(CBattleMonsterSettingData data_, byte jobcode_)
        {
            SetTotalHP(data_.MemHp);
            SetTotalMaxHP(data_.MemHp);
            MemAttack.Base = data_.MemAttack;
            MemDefence.Base = data_.MemDefense;
            MemMissProb.Base = data_.MemMissProb;
            MemAction.Base = data_.MemIncreaseAct;
            StartAggro(jobcode_);
        }
        public void SetAbilityData(float hp_, float maxhp_, int attack_, int defense_, ushort missprob_, float increaseack_, byte jobcode_) 
        {
            SetTotalHP(hp_);
            SetTotalMaxHP(maxhp_);
            MemAttack.Base = attack_;
            MemDefence.Base = defense_;
            MemMissProb.Base = missprob_;
            MemAction.Base = increaseack_;
            StartAggro(jobcode_);
        }
    }
}
