/*
 * Runs the player's side of the battle turn panel. It keeps one entry per slot, built from child
 * transforms named "MySlot" and "SoldierSlot0" to "SoldierSlot2", plus two shared skill effects
 * (selected and touch) placed under the basic UI camera's "Anchor-Center". The owner calls SetData
 * for each child, then InitData, which sorts the entries. After that, every slot index refers to
 * the sorted order. Most index-taking methods forward to that entry. Clicks on entries or skills
 * reach EZInputDelegate, which raises the static MemUIEvtRecvMessage event with ATTACK_SELECT.
 */
namespace ObleBex
{
    using System;
    using System.Collections;
    using UnityEngine;

    internal class CUIBattleTurnResultMy
    {
        /// <summary>
        /// Base scales captured when each effect is created. The Open*Effect methods multiply these
        /// by the caller's scale, so repeated opens never compound.
        /// </summary>
        private Vector3 MemStartScaleTouchEffect;
        private Vector3 MemStartScaleSelectedEffect;

        /// <summary>
        /// Shared effect instances are null until their Create method succeeds. CloseSkillEffect
        /// tolerates null, but the Open*Effect methods need them created first.
        /// </summary>
        private GameObject MemSkillTouchEffect;
        private GameObject MemSkillSelectedEffect;

        /// <summary>
        /// Slot entries in insertion order until InitData sorts them. Destroy sets this to null.
        /// </summary>
        private ArrayList MemTurnResultMemberList;
        /// <summary>
        /// Stays null until SetData sees a child named "MySlot".
        /// </summary>
        private GameObject MemMySlot;

        /// <summary>
        /// Static, so all instances share it. EZInputDelegate raises it without a null check, so a
        /// subscriber must be attached before any click arrives.
        /// </summary>
        public static event CBattleManager.FucEvtRecvMessage MemUIEvtRecvMessage;

        public CUIBattleTurnResultMy()
        {
            this.MemTurnResultMemberList = new ArrayList();
            this.MemSkillSelectedEffect = null;
            this.MemSkillTouchEffect = null;
        }

        /// <summary>
        /// Call after every SetData call. The sort uses a CUIBattleTurnResultMyData instance as the
        /// comparer and changes which entry each later slot index reaches. Each entry and each of
        /// its skills receive the same click delegate.
        /// </summary>
        public void InitData()
        {
            this.MemTurnResultMemberList.Sort(new CUIBattleTurnResultMyData());
            foreach (CUIBattleTurnResultMyData data in this.MemTurnResultMemberList)
            {
                data.InitData(new UIEventListener.VoidDelegate(this.EZInputDelegate));
                foreach (CUIBattleTurnResultMyDataSkill skill in data.MemUISkillList)
                {
                    skill.InitData(new UIEventListener.VoidDelegate(this.EZInputDelegate));
                }
            }
        }

        /// <summary>
        /// Returns true only when the child is one of the four slot names and an entry was added.
        /// Any other child returns false and adds nothing. Passing the same child twice adds a
        /// second entry.
        /// </summary>
        public bool SetData(Transform child_)
        {
            if (child_.name == "MySlot")
            {
                this.MemMySlot = child_.gameObject;
            }

            switch (child_.name)
            {
                case "MySlot":
                case "SoldierSlot0":
                case "SoldierSlot1":
                case "SoldierSlot2":
                    {
                        this.MemTurnResultMemberList.Add(new CUIBattleTurnResultMyData(child_));
                        return true;
                    }

                default:
                    return false;
            }
        }

        public GameObject GetMySlot()
        {
            return this.MemMySlot;
        }

        /// <summary>
        /// Shows every entry, resets its turn and skill list, and hides the shared effects.
        /// OpenGague only shows the entries.
        /// </summary>
        public void Open()
        {
            foreach (CUIBattleTurnResultMyData data in this.MemTurnResultMemberList)
            {
                data.Hide(false);
                data.TurnOff();
                data.SkillListOff();
            }

            this.CloseSkillEffect();
        }

        public void OpenGague()
        {
            foreach (CUIBattleTurnResultMyData data in this.MemTurnResultMemberList)
            {
                data.Hide(false);
            }
        }

        /// <summary>
        /// An index at or past Count returns quietly. For example, with four entries, slot 4 does
        /// nothing.
        /// </summary>
        public void OpenSkillList(int slot_)
        {
            if (this.MemTurnResultMemberList.Count <= slot_)
            {
                return;
            }

            CUIBattleTurnResultMyData target_ = this.MemTurnResultMemberList[slot_] as CUIBattleTurnResultMyData;
            target_.SkillListOn();
        }

        public void CloseSkillList(int slot_)
        {
            if (this.MemTurnResultMemberList.Count <= slot_)
            {
                return;
            }

            CUIBattleTurnResultMyData target_ = this.MemTurnResultMemberList[slot_] as CUIBattleTurnResultMyData;
            target_.SkillListOff();
        }

        /// <summary>
        /// Hides the entries and their own effects as well as the shared ones.
        /// </summary>
        public void Close()
        {
            foreach (CUIBattleTurnResultMyData data in this.MemTurnResultMemberList)
            {
                data.Hide(true);
                data.CloseSkillEffect();
            }

            this.CloseSkillEffect();
        }

        /// <summary>
        /// An effect that has not been created is skipped.
        /// </summary>
        public void CloseSkillEffect()
        {
            if (null != this.MemSkillSelectedEffect)
            {
                this.MemSkillSelectedEffect.SetActive(false);
            }

            if (null != this.MemSkillTouchEffect)
            {
                this.MemSkillTouchEffect.SetActive(false);
            }
        }

        public void Update()
        {
            foreach (CUIBattleTurnResultMyData data in this.MemTurnResultMemberList)
            {
                data.Update();
            }
        }

        /// <summary>
        /// Asks each entry to create its own effects. The shared effects of this class come from
        /// CreateSkillSelectedEffect and CreateSkillTouchEffect instead.
        /// </summary>
        public void CreateSkillSelectedEff()
        {
            foreach (CUIBattleTurnResultMyData data in this.MemTurnResultMemberList)
            {
                data.CreateSkillSelectedEffect();
                data.CreateSkillTouchEffect();
            }
        }

        /// <summary>
        /// Creates the effect at most once. If the camera, anchor or prefab is missing, the field
        /// stays null and a later call tries again.
        /// </summary>
        public void CreateSkillSelectedEffect()
        {
            if (null == this.MemSkillSelectedEffect)
            {
                Camera cam_ = CNGUIMngr.GetInstance.GetUICamera(CNGUIMngr.eUICenterType.UCT_Basic);
                if (cam_ == null)
                {
                    return;
                }

                Transform parent_ = cam_.transform.FindChild("Anchor-Center");
                if (null == parent_)
                {
                    return;
                }

                UnityEngine.Object origin_ = Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-skill-ready01");
                if (null != origin_)
                {
                    this.MemSkillSelectedEffect = UnityEngine.Object.Instantiate(origin_) as GameObject;
                    // Vector3 is a struct, so Set changes only this copy. It replaces x and y and
                    // keeps the prefab's z. If GetComputRadio returns 2, the stored base scale
                    // becomes (15, 15, z).
                    this.MemStartScaleSelectedEffect = this.MemSkillSelectedEffect.transform.localScale;
                    this.MemStartScaleSelectedEffect.Set(7.5f * cResolution.GetInstance.GetComputRadio(), 7.5f * cResolution.GetInstance.GetComputRadio(), this.MemStartScaleSelectedEffect.z);
                    // The parent is assigned before localScale and localPosition. Both values are
                    // then read in the anchor's space and are not adjusted by the reparenting.
                    this.MemSkillSelectedEffect.transform.parent = parent_;
                    this.MemSkillSelectedEffect.transform.localScale = this.MemStartScaleSelectedEffect;
                    this.MemSkillSelectedEffect.transform.localPosition = Vector3.zero;
                    // Starts hidden until OpenSkillEffect shows it.
                    this.MemSkillSelectedEffect.SetActive(false);
                }
            }
        }

        public void CreateSkillTouchEffect()
        {
            if (null == this.MemSkillTouchEffect)
            {
                Camera cam_ = CNGUIMngr.GetInstance.GetUICamera(CNGUIMngr.eUICenterType.UCT_Basic);
                if (cam_ == null)
                {
                    return;
                }

                Transform parent_ = cam_.transform.FindChild("Anchor-Center");
                if (null == parent_)
                {
                    return;
                }

                UnityEngine.Object origin_ = Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-skill-touch01");
                if (null != origin_)
                {
                    this.MemSkillTouchEffect = (GameObject)UnityEngine.Object.Instantiate(origin_);
                    this.MemStartScaleTouchEffect = this.MemSkillTouchEffect.transform.localScale;
                    // Same steps as the selected effect but with factor 330. A GetComputRadio
                    // value of 1 gives a base scale of (330, 330, z).
                    this.MemStartScaleTouchEffect.Set(330.0f * cResolution.GetInstance.GetComputRadio(), 330.0f * cResolution.GetInstance.GetComputRadio(), this.MemStartScaleTouchEffect.z);
                    this.MemSkillTouchEffect.transform.parent = parent_;
                    this.MemSkillTouchEffect.transform.localScale = this.MemStartScaleTouchEffect;
                    this.MemSkillTouchEffect.transform.localPosition = Vector3.zero;
                    this.MemSkillTouchEffect.SetActive(false);
                }
            }
        }

        /// <summary>
        /// num_ must be from 0 to Count-1. There is no range check here, so the ArrayList indexer
        /// throws outside that range. An element that is not an entry yields false.
        /// </summary>
        public bool IsTurnOn(int num_)
        {
            CUIBattleTurnResultMyData data_ = this.MemTurnResultMemberList[num_] as CUIBattleTurnResultMyData;
            if (data_ == null)
            {
                return false;
            }

            return data_.IsTurnOn();
        }

        public void TurnOnChar(int num_)
        {
            CUIBattleTurnResultMyData data_ = this.MemTurnResultMemberList[num_] as CUIBattleTurnResultMyData;
            if (data_ == null)
            {
                return;
            }

            data_.TurnOnChar();
        }

        public void AutoTurnOnChar(int num_)
        {
            CUIBattleTurnResultMyData data_ = this.MemTurnResultMemberList[num_] as CUIBattleTurnResultMyData;
            if (data_ == null)
            {
                return;
            }

            data_.AutoTurnOnChar();
        }

        public void TurnOnSkillList(int num_)
        {
            CUIBattleTurnResultMyData data_ = this.MemTurnResultMemberList[num_] as CUIBattleTurnResultMyData;
            if (data_ == null)
            {
                return;
            }

            data_.TurnOnSkillList();
        }

        public void TurnOff(int num_)
        {
            CUIBattleTurnResultMyData data_ = this.MemTurnResultMemberList[num_] as CUIBattleTurnResultMyData;
            if (data_ == null)
            {
                return;
            }

            data_.TurnOff();
        }

        /// <summary>
        /// Turns off every entry in order. A null element ends the loop, so the entries after it
        /// are left as they were.
        /// </summary>
        public void ChangeToAuto()
        {
            for (int i = 0; i < this.MemTurnResultMemberList.Count; i++)
            {
                CUIBattleTurnResultMyData data_ = this.MemTurnResultMemberList[i] as CUIBattleTurnResultMyData;
                if (data_ == null)
                {
                    return;
                }

                data_.TurnOff();
            }
        }

        /// <summary>
        /// Forwards the skill code to the entry at num_. The same range rule as IsTurnOn applies.
        /// </summary>
        public void UseSkillOff(int num_, ushort skillcode_)
        {
            CUIBattleTurnResultMyData data_ = this.MemTurnResultMemberList[num_] as CUIBattleTurnResultMyData;
            if (data_ == null)
            {
                return;
            }

            data_.UseSkillOff(skillcode_);
        }

        /// <summary>
        /// Same forwarding and range rule as UseSkillOff, but calls the entry's UsedSkillOff.
        /// </summary>
        public void UsedSkillOff(int num_, ushort skillcode_)
        {
            CUIBattleTurnResultMyData data_ = this.MemTurnResultMemberList[num_] as CUIBattleTurnResultMyData;
            if (data_ == null)
            {
                return;
            }

            data_.UsedSkillOff(skillcode_);
        }

        public void DieTarget(int num_)
        {
            CUIBattleTurnResultMyData data_ = this.MemTurnResultMemberList[num_] as CUIBattleTurnResultMyData;
            if (data_ == null)
            {
                return;
            }

            data_.DieTarget();
        }

        public void DamageTarget(int num_)
        {
            CUIBattleTurnResultMyData data_ = this.MemTurnResultMemberList[num_] as CUIBattleTurnResultMyData;
            if (data_ == null)
            {
                return;
            }

            data_.DamageTarget();
        }

        public void RevivalTarget(int num_)
        {
            CUIBattleTurnResultMyData data_ = this.MemTurnResultMemberList[num_] as CUIBattleTurnResultMyData;
            if (data_ == null)
            {
                return;
            }

            data_.RevivalTarget();
        }

        /// <summary>
        /// Skips entries whose MemCharID and MemNormalSkillCode are both zero. An entry with either
        /// value nonzero is revived.
        /// </summary>
        public void RevivalAll()
        {
            foreach (CUIBattleTurnResultMyData data in this.MemTurnResultMemberList)
            {
                if (data == null)
                {
                    continue;
                }

                if (data.MemCharID == 0 && data.MemNormalSkillCode == 0)
                {
                    continue;
                }

                data.RevivalTarget();
            }
        }

        /// <summary>
        /// Resets each entry but keeps the list and the shared effects. Null elements are skipped.
        /// </summary>
        public void Clear()
        {
            if (null != this.MemTurnResultMemberList)
            {
                for (int i = 0; i < this.MemTurnResultMemberList.Count; i++)
                {
                    CUIBattleTurnResultMyData data_ = this.MemTurnResultMemberList[i] as CUIBattleTurnResultMyData;
                    if (data_ == null)
                    {
                        continue;
                    }

                    data_.Clear();
                }
            }
        }

        /// <summary>
        /// A ushort cannot be negative, but an index at or past Count throws from the indexer.
        /// </summary>
        public void ClearSlot(ushort slot_)
        {
            if (null == this.MemTurnResultMemberList)
            {
                return;
            }

            CUIBattleTurnResultMyData data_ = this.MemTurnResultMemberList[slot_] as CUIBattleTurnResultMyData;
            if (data_ == null)
            {
                return;
            }

            data_.Clear();
        }

        /// <summary>
        /// Destroys only the shared effects and nulls them, so the Create methods can rebuild them.
        /// The entries are left alone.
        /// </summary>
        public void Release()
        {
            if (null != this.MemSkillSelectedEffect)
            {
                UnityEngine.Object.Destroy(this.MemSkillSelectedEffect);
                this.MemSkillSelectedEffect = null;
            }

            if (null != this.MemSkillTouchEffect)
            {
                UnityEngine.Object.Destroy(this.MemSkillTouchEffect);
                this.MemSkillTouchEffect = null;
            }
        }

        /// <summary>
        /// Releases every entry and nulls the list. Afterwards, methods that read Count or index
        /// the list throw NullReferenceException. Clear and ClearSlot check for null and return
        /// instead.
        /// </summary>
        public void Destroy()
        {
            if (null != this.MemTurnResultMemberList)
            {
                for (int i = 0; i < this.MemTurnResultMemberList.Count; i++)
                {
                    CUIBattleTurnResultMyData data_ = this.MemTurnResultMemberList[i] as CUIBattleTurnResultMyData;
                    if (data_ == null)
                    {
                        continue;
                    }

                    data_.Release();
                    this.MemTurnResultMemberList[i] = null;
                }

                this.MemTurnResultMemberList.Clear();
                this.MemTurnResultMemberList = null;
            }

            if (null != this.MemSkillSelectedEffect)
            {
                UnityEngine.Object.Destroy(this.MemSkillSelectedEffect);
                this.MemSkillSelectedEffect = null;
            }

            if (null != this.MemSkillTouchEffect)
            {
                UnityEngine.Object.Destroy(this.MemSkillTouchEffect);
                this.MemSkillTouchEffect = null;
            }
        }

        /// <summary>
        /// An out-of-range slot or a non-entry element is ignored without error.
        /// </summary>
        public void SetMyTeamInfo(int slot_, int imageNum_, ulong charid_, byte level_, eMercenartRank rank_, byte enchant_, ushort normalskillcode_)
        {
            if (this.MemTurnResultMemberList.Count <= slot_)
            {
                return;
            }

            CUIBattleTurnResultMyData data_ = this.MemTurnResultMemberList[slot_] as CUIBattleTurnResultMyData;
            if (data_ == null)
            {
                return;
            }

            data_.SetData(imageNum_, charid_, level_, rank_, enchant_, normalskillcode_);
        }

        /// <summary>
        /// Checks bounds at both levels, the character slot and then the skill slot, before
        /// writing. ClearCoolTime runs after the new code and MemTotalCoolTime are in place.
        /// </summary>
        public void SetMyTeamSkillData(int charslot_, int skillslot_, ulong charid_, ushort skillcode_, float increaseActTime_, int imageNum_)
        {
            if (this.MemTurnResultMemberList.Count <= charslot_)
            {
                return;
            }

            CUIBattleTurnResultMyData char_ = this.MemTurnResultMemberList[charslot_] as CUIBattleTurnResultMyData;
            if (char_ == null)
            {
                return;
            }

            if (char_.MemUISkillList.Count <= skillslot_)
            {
                return;
            }

            CUIBattleTurnResultMyDataSkill data_ = char_.MemUISkillList[skillslot_] as CUIBattleTurnResultMyDataSkill;
            if (data_ == null)
            {
                return;
            }

            data_.MemCharID = charid_;
            data_.MemSkillCode = skillcode_;
            data_.MemTotalCoolTime = increaseActTime_;
            data_.SetImageNum(imageNum_);
           
            data_.ClearCoolTime();
        }

        /// <summary>
        /// true returns the first skill's tutorial object, and false returns the entry's face
        /// object. Skill 0 is read without a count check, so an entry with no skills throws. If
        /// skill 0 is not a skill object, the face request also returns null.
        /// </summary>
        public GameObject GetTutorialSkillData(int charslot_, bool data_)
        {
            if (this.MemTurnResultMemberList.Count <= charslot_)
            {
                return null;
            }

            CUIBattleTurnResultMyData char_ = this.MemTurnResultMemberList[charslot_] as CUIBattleTurnResultMyData;
            if (char_ == null)
            {
                return null;
            }

            CUIBattleTurnResultMyDataSkill memdata_ = char_.MemUISkillList[0] as CUIBattleTurnResultMyDataSkill;
            if (memdata_ == null)
            {
                return null;
            }

            if (data_)
            {
                return memdata_.GetTutorialSkillData();
            }
            else
            {
                return char_.GetTutorialFaceData();
            }
        }

        /// <summary>
        /// Needs CreateSkillSelectedEffect to have succeeded first. All three axes are scaled:
        /// scale_ 0.5 on a base of (7.5, 7.5, z) gives (3.75, 3.75, 0.5z).
        /// </summary>
        public void OpenSkillSelectedEffect(Vector3 localpos_, float scale_)
        {
            this.MemSkillSelectedEffect.transform.localPosition = localpos_;
            this.MemSkillSelectedEffect.transform.localScale = this.MemStartScaleSelectedEffect * scale_;
            this.MemSkillSelectedEffect.SetActive(true);
        }

        public void OpenSkillTouchEffect(Vector3 localpos_, float scale_)
        {
            this.MemSkillTouchEffect.transform.localPosition = localpos_;
            this.MemSkillTouchEffect.transform.localScale = this.MemStartScaleTouchEffect * scale_;
            this.MemSkillTouchEffect.SetActive(true);
            // Plays the first Animation found among the children, restarting it on each open.
            this.MemSkillTouchEffect.GetComponentInChildren<Animation>().Play();
        }

        public void OpenSkillEffect(Vector3 localpos_, float scale_)
        {
            Vector3 pos_ = localpos_;
            // Shifts the caller's position by +641 on x and -361 on y, without resolution scaling.
            // Both effects then use that same position and scale.
            pos_.Set(pos_.x + 641, pos_.y - 361, pos_.z);
            this.OpenSkillSelectedEffect(pos_, scale_);
            this.OpenSkillTouchEffect(pos_, scale_);
        }

        /// <summary>
        /// obj_ is ignored. Only data_ is passed on, with ATTACK_SELECT and two null arguments.
        /// </summary>
        public void EZInputDelegate(GameObject obj_, object data_)
        {
            CUIBattleTurnResultMy.MemUIEvtRecvMessage(eEVT_BATTLE.ATTACK_SELECT, data_, null, null);
        }
    }
}
