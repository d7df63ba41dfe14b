/*
 * Branches the trigger chain on quest state. After the delay, a type 8 trigger checks the quest
 * whose ID is ObjectID. It passes CTriggerManager.SetTriggerID the ID in TypeValue if that quest
 * is ongoing, or the ID in TypeValue2 otherwise. Every object type then ends at once.
 */
using UnityEngine;

namespace ObleBex
{
    public class CCheckTrigger : IActionTrigger
    {

        public CCheckTrigger() { }

        public override void WaitUpdate()
        {
            base.WaitUpdate();
            if (this.MemData.DelayTime < this.MemNowTime)
            {
                CreateSkip();
                if (8 == this.MemData.ObjectType)
                {
                    int _next_id = 0;
                    // A quest missing from MemMyQuest counts the same as one that is not ongoing,
                    // so TypeValue2 is used.
                    if (CQuestDataManager.GetInstance.MemMyQuest.ContainsKey(int.Parse(this.MemData.ObjectID.ToString())) && eQuestState.eOngoing == CQuestDataManager.GetInstance.MemMyQuest[int.Parse(this.MemData.ObjectID.ToString())].state)
                    {
                        _next_id = int.Parse(this.MemData.TypeValue);
                    }
                    else
                    {
                        _next_id = int.Parse(this.MemData.TypeValue2);
                    }

                    CTriggerManager.GetInstance.SetTriggerID(_next_id);
                }
                this.MemAction = IActionTrigger.TRIGGER_STATE.End;
            }
        }

        public override void ActionUpdate()
        {


        }

        public override void EndUpdate()
        {
            base.EndUpdate();
        }
    }
}
