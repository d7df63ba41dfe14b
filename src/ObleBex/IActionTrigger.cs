/*
 * Base for every action trigger, stepping a trigger through Init, Wait, Action, End and Destroy.
 * Update is called by CTriggerManager.FrameMove. It returns early while the local player's input
 * has a battle open or while the manager holds every end ID. Otherwise it dispatches on MemAction
 * to the virtual step for the current state. Subclasses override the steps and change MemAction
 * themselves. EndUpdate sets Destroy, after which the manager discards the trigger.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ObleBex
{
    public class IActionTrigger
    {
        public enum TRIGGER_STATE
        {
            Init,
            Wait,
            Action,
            End,
            Destroy
        }

        public const int MAX_ID = 32;

        public ActionTriggerData MemData;

        public IActionTrigger.TRIGGER_STATE MemAction;

        public float MemNowTime;

        public bool MemSendNextID;

        /// <summary>
        /// Bit 32 - n is set for each trigger ID n this trigger waits on, matching the manager's
        /// MemID layout.
        /// </summary>
        public BitArray MemCheckID = new BitArray(32);

        public int MemIndex = -1;

        public IActionTrigger()
        {
        }

        public void SetID(int idx_, bool value_)
        {
            // MemIndex keeps the last index passed. Index 0 sets no bit, so a CheckID of "0"
            // leaves the trigger waiting on nothing and And passes at once.
            this.MemIndex = idx_;
            if (idx_ != 0)
            {
                this.MemCheckID.Set(32 - idx_, value_);
            }
        }

        public void Update()
        {
            if (AllObjectManager.GetInstance.MemObjectList.ContainsKey(CPlayerManager.GetInstance.MyID) && null != AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject)
            {
                InputSystem input_system = AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject.GetComponent<InputSystem>();
                if (null != input_system && input_system.MemIsBattleOpen)
                {
                    return;
                }
            }
            if (this.MemData == null)
            {
                return;
            }
            if (this.MemData.uEndID != 0u && CTriggerManager.GetInstance.And(this.MemData.EndID))
            {
                return;
            }
            switch (this.MemAction)
            {
                case IActionTrigger.TRIGGER_STATE.Init:
                    this.Init();
                    break;

                case IActionTrigger.TRIGGER_STATE.Wait:
                    this.WaitUpdate();
                    break;

                case IActionTrigger.TRIGGER_STATE.Action:
                    // Skip forces End for every trigger except CWaitSkipActTrigger. ActionUpdate
                    // still runs once on this frame.
                    if (CTriggerManager.GetInstance.IsSkip() && !(this is CWaitSkipActTrigger))
                    {
                        this.MemAction = IActionTrigger.TRIGGER_STATE.End;
                    }
                    this.ActionUpdate();
                    break;

                case IActionTrigger.TRIGGER_STATE.End:
                    this.EndUpdate();
                    break;
            }
        }

        public virtual void Init()
        {
            this.MemAction = IActionTrigger.TRIGGER_STATE.Wait;
        }

        public virtual void WaitUpdate()
        {
            if (CTriggerManager.GetInstance.And(this.MemCheckID))
            {
                // In zone types 3 or 4 inside a dungeon, MemSendNextID is set, so EndUpdate later
                // records no event ID. In that case all data types except 2 and 7 go straight to
                // Action without waiting for the delay.
                if ((CMapDataManager.GetInstance.MemZone.Type == 3 || CMapDataManager.GetInstance.MemZone.Type == 4) &&
                    CTriggerManager.GetInstance.IsInDungeon())
                {
                    this.MemSendNextID = true;
                    if (this.MemData.Type != 2 && this.MemData.Type != 7)
                    {
                        this.MemAction = IActionTrigger.TRIGGER_STATE.Action;
                        return;
                    }
                }
                this.MemNowTime += Time.deltaTime;
            }
            else
            {
                // Any frame where the check fails restarts the delay, so the check must hold
                // without a break.
                this.MemNowTime = 0f;
            }
        }

        protected virtual void CreateSkip()
        {
        }

        public virtual void ActionUpdate()
        {
            this.MemNowTime += Time.deltaTime;
        }

        public virtual void EndUpdate()
        {
            if (!this.MemSendNextID)
            {
                // This runs once per trigger. Data type 4, which the manager builds as
                // CBattleActTrigger, records no event ID here. Time.timeScale is reset to normal
                // speed.
                if (0 < this.MemData.EventID && this.MemData.Type != 4)
                {
                    CTriggerManager.GetInstance.SetTriggerID(this.MemData.EventID);
                }
                this.MemSendNextID = true;
                Time.timeScale = 1;
            }
            this.MemAction = IActionTrigger.TRIGGER_STATE.Destroy;
        }

        public bool IsDestroy()
        {
            if (this.MemAction == IActionTrigger.TRIGGER_STATE.Destroy)
            {
                return true;
            }
            return false;
        }
    }
}
