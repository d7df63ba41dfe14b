/*
 * Opens a trigger sequence. After the delay it calls CreateSkip, sets
 * CTriggerManager.MemActionTrigger to true and ends at once. CEndTrigger sets the flag back to
 * false.
 */
using UnityEngine;

namespace ObleBex
{
	public class CStartTrigger : IActionTrigger
	{
        public CStartTrigger() { }

        public override void WaitUpdate()
        {
            base.WaitUpdate();
            if (this.MemData.DelayTime < this.MemNowTime)
            {
                CreateSkip();
                this.MemNowTime = 0f;
                CTriggerManager.GetInstance.MemActionTrigger = true;
                this.MemAction = IActionTrigger.TRIGGER_STATE.End;
            }
        }

        public override void ActionUpdate()
        {
            base.ActionUpdate();

            this.MemAction = IActionTrigger.TRIGGER_STATE.End;
        }

        public override void EndUpdate()
        {
            base.EndUpdate();
        }

	}
}
