/*
 * Starts a screen fade after the delay and holds the trigger in Action until the fade finishes.
 * TypeValue 0 calls FadeOut and any other number calls FadeIn. ActionUpdate polls
 * CFadeInOutManager.Update each frame and ends the trigger when it returns true.
 */
using UnityEngine;

namespace ObleBex
{
    public class CFadeInOutTrigger : IActionTrigger
    {

        public CFadeInOutTrigger() { }

        public override void Init()
        {
            base.Init();

        }

        public override void WaitUpdate()
        {
            base.WaitUpdate();
            if (this.MemData.DelayTime < this.MemNowTime)
            {
                CreateSkip();
                // When CTriggerManager reports a skip, no fade is started, but the trigger still
                // moves to Action and ActionUpdate polls the manager as usual.
                if (CTriggerManager.GetInstance.IsSkip())
                {
                    //그냥 건너뜀.
                    this.MemAction = IActionTrigger.TRIGGER_STATE.Action;
                    this.MemNowTime = 0f;
                    return;
                }
                int _type = int.Parse(this.MemData.TypeValue);
                UnityEngine.Camera[] _cameras = UnityEngine.Camera.allCameras;

                // Camera.allCameras lists only enabled cameras. The fade therefore starts only if
                // an enabled camera named Camera exists. If none is found, the trigger still moves
                // to Action.
                foreach (UnityEngine.Camera _cam in _cameras)
                {
                    if (_cam.name.Equals("Camera"))
                    {
                        if (_type == 0)
                        {
                            CFadeInOutManager.GetInstance.FadeOut();
                        }
                        else
                        {
                            CFadeInOutManager.GetInstance.FadeIn();
                        }
                    }
                }
                this.MemAction = IActionTrigger.TRIGGER_STATE.Action;
                this.MemNowTime = 0f;
            }
        }

        public override void ActionUpdate()
        {
            if (CFadeInOutManager.GetInstance.Update())
            {
                this.MemAction = IActionTrigger.TRIGGER_STATE.End;
            }
        }

        public override void EndUpdate()
        {
            base.EndUpdate();
        }
    }
}
