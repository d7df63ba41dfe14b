/*
 * Once the delay has passed, calls CreateSkip on every waiting frame. When it ends, it clears the
 * manager's skip state and fades the screen in.
 */
using ObleBex;

namespace ObleBex
{
    public class CWaitSkipActTrigger : IActionTrigger
    {
        public CWaitSkipActTrigger()
        {
        }

        public override void WaitUpdate()
        {
            base.WaitUpdate();
            if (this.MemData.DelayTime < this.MemNowTime)
            {
                base.CreateSkip();
            }
        }

        public override void ActionUpdate()
        {
            base.ActionUpdate();
        }

        public override void EndUpdate()
        {
            base.EndUpdate();
            CTriggerManager.GetInstance.EndSkip();
        }
    }
}
