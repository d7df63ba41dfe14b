/*
 * After the delay, it calls CreateSkip and resets MemNowTime without changing MemAction.
 * ActionUpdate is empty.
 */
using UnityEngine;

namespace ObleBex
{
	public class CMaterialActTrigger : IActionTrigger
	{
        public CMaterialActTrigger() { }
        public override void WaitUpdate()
        {
            base.WaitUpdate();
            if (this.MemData.DelayTime < this.MemNowTime)
            {
                CreateSkip();
                this.MemNowTime = 0f;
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
