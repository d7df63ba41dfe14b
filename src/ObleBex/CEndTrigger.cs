/*
 * Closes a trigger sequence. After the delay it clears CTriggerManager.MemActionTrigger and ends
 * at once. On EndUpdate it resets the quest clear flag and code when both are set. It pairs with
 * CStartTrigger, which sets MemActionTrigger to true.
 */
using UnityEngine;

namespace ObleBex
{
    public class CEndTrigger : IActionTrigger
    {

        public CEndTrigger() { }

        public override void WaitUpdate()
        {
            base.WaitUpdate();

            if (this.MemData.DelayTime < this.MemNowTime)
            {
                this.MemNowTime = 0f;
                CTriggerManager.GetInstance.MemActionTrigger = false;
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

            //퀘스트 보상 팝업을 위한 처리.
            if (CTriggerManager.GetInstance.MemQuestClearFlag && 0 != CTriggerManager.GetInstance.MemQuestClearCode)
            {
                CTriggerManager.GetInstance.MemQuestClearFlag = false;
                CTriggerManager.GetInstance.MemQuestClearCode = 0;
            }
        }
    }
}
