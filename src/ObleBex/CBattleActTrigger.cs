/*
 * Moves the trigger to Action once MemNowTime passes MemData.DelayTime; unlike the other triggers
 * it neither calls CreateSkip nor resets MemNowTime.
 */
using UnityEngine;

namespace ObleBex
{
//전투
public class CBattleActTrigger : IActionTrigger
{
    public CBattleActTrigger()
    {
    }

    public override void WaitUpdate()
    {
        base.WaitUpdate();

        if (MemData.DelayTime < MemNowTime)
        {
            MemAction = TRIGGER_STATE.Action;
        }
    }

    public override void EndUpdate()
    {
        base.EndUpdate();
    }
}
}
