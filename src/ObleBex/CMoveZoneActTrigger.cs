/*
 * After the delay, it asks FrmClient to create the dungeon whose ID is in TypeValue. This happens
 * only when the ID is positive and CTriggerManager is not in battle, and only then does the
 * trigger move to Action. ActionUpdate is empty.
 */
using UnityEngine;

namespace ObleBex
{
    public class CMoveZoneActTrigger : IActionTrigger
    {
        public CMoveZoneActTrigger() { }

        public override void WaitUpdate()
        {
            base.WaitUpdate();
            if (this.MemData.DelayTime < this.MemNowTime)
            {
                CreateSkip();
                int _dungeon_id = int.Parse(this.MemData.TypeValue);
                // A zero or negative ID, or an active battle, leaves MemAction unchanged.
                if (0 < _dungeon_id && false == CTriggerManager.GetInstance.MemIsBattle)
                {
                    AsyncSocketSampleApp.FrmClient.GetInstance.OnSendCreateDungeon((uint)_dungeon_id);
                    this.MemAction = IActionTrigger.TRIGGER_STATE.Action;
                }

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
