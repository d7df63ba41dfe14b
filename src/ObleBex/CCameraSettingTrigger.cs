/*
 * Switches an event camera on or off once the trigger's delay has passed, and counts open event
 * cameras in CMapDataManager.MemEventCamera. When the count goes from 0 to 1, the enabled cameras
 * named Camera, Main Camera and CamNickName have their culling masks saved in CTriggerManager and
 * set to 0, and the local player's InputSystem is stopped. When the count falls below 1, those
 * masks are put back and input is enabled again. The event camera itself is enabled on open and
 * disabled on close. A handled trigger moves to Action, and ActionUpdate then ends it.
 */
using UnityEngine;

namespace ObleBex
{
    public class CCameraSettingTrigger : IActionTrigger
    {
        /// <summary>
        /// Camera of the matched CameraObjectData object. It is set each time a type 7 trigger
        /// fires and cleared after a close disables it.
        /// </summary>
        UnityEngine.Camera MemEventCam = null;

        public CCameraSettingTrigger() { }

        public override void WaitUpdate()
        {
            base.WaitUpdate();
            // Nothing happens until MemNowTime passes DelayTime. MemNowTime is reset to 0 after
            // the switch, so timing starts again for a later pass.
            if (this.MemData.DelayTime < this.MemNowTime)
            {
                CreateSkip();
                switch (this.MemData.ObjectType)
                {//UI 조사 로그인 이펙트 외 참고로 카메라는 이 항목만 된다.
                    // Only object type 7 is handled here. Any other type leaves MemAction
                    // unchanged.
                    case 7:
                        foreach (CameraObjectData _Camera_data in CMapDataManager.GetInstance.MemObjDB["CameraObjectData"])
                        {
                            if (this.MemData.ObjectID == _Camera_data.UniqueID)
                            {
                                GameObject _cam_obj = _Camera_data.MyObj as GameObject;
                                // If the camera object has not been created yet, the method
                                // returns before MemNowTime is reset, so the next WaitUpdate looks
                                // for it again.
                                if (null == _cam_obj)
                                {
                                    //만들어지지 않았는데 만들라고 하는 경우 일단 돌아간다.
                                    //카메라가 없는 경우는 가능성이 매우 낮음.
                                    return;
                                }
                                // The GameObject.camera shortcut returns the Camera component
                                // attached to the object.
                                this.MemEventCam = _cam_obj.camera;
                                //on off를 발생
                                int _on_off = int.Parse(this.MemData.TypeValue);
                                if (1 == _on_off)
                                {
                                    //열자.
                                    CMapDataManager.GetInstance.MemEventCamera++;
                                    // Only the step from 0 to 1 saves and clears the other
                                    // cameras' masks. A nested second open skips this, so the
                                    // saved masks are not overwritten with the 0 that the first
                                    // open wrote. Note that this if has no braces and guards the
                                    // whole foreach.
                                    if (1 == CMapDataManager.GetInstance.MemEventCamera)
                                    foreach (UnityEngine.Camera _active_cam in UnityEngine.Camera.allCameras)
                                    {
                                        // Cameras are matched by GameObject name. A culling mask
                                        // of 0 renders no layers, which hides that camera's view
                                        // without disabling it.
                                        if ("Camera" == _active_cam.name)
                                        {
                                            //GUI 카메라.  GUI가 잠깐 나왔다가 사라져도 불편하기에 GUI를 일단 끄고 보자. 
                                            CTriggerManager.GetInstance.MemGUI = _active_cam;
                                            CTriggerManager.GetInstance.MemGuiCulling = _active_cam.cullingMask;
                                            _active_cam.cullingMask = 0;
                                        }
                                        //열어본 경우 해당 카메라들을 꺼야 한다.(본카메라 && 인게임 UI 카메라)
                                        if ("Main Camera" == _active_cam.name)
                                        {
                                            CTriggerManager.GetInstance.MemMain = _active_cam;
                                            CTriggerManager.GetInstance.MemMainCulling = _active_cam.cullingMask;
                                            _active_cam.cullingMask = 0;
                                        }
                                        if ("CamNickName" == _active_cam.name)
                                        {
                                            CTriggerManager.GetInstance.MemNickCam = _active_cam;
                                            CTriggerManager.GetInstance.MemNickCulling = _active_cam.cullingMask;
                                            _active_cam.cullingMask = 0;
                                        }
                                    }
                                    //이벤트 카메라를 켜고 유저 입력을 막는다.
                                    this.MemEventCam.enabled = true;
                                    // Input is stopped only if the local player is in the object
                                    // list and has a GameObject. Move speed is zeroed and
                                    // SetWaitPlay is called on the animation helper before the
                                    // component is disabled.
                                    if (AllObjectManager.GetInstance.MemObjectList.ContainsKey(CPlayerManager.GetInstance.MyID) && null != AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject)
                                    {
                                        InputSystem _input = AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject.GetComponent<InputSystem>();
                                        if (null != _input)
                                        {
                                            _input.moveSpeed = 0d;
                                            if (null != _input.MemMyAniSupt)
                                            {
                                                _input.MemMyAniSupt.SetWaitPlay();
                                            }
                                            _input.enabled = false;
                                        }
                                    }
                                }
                                else
                                {
                                    //이제 닫아준다. 이미 다른 곳에서 열린건 없는게 만들어진 경우인가?

                                    //꺼진 경우 다시 돌아간다.
                                    CMapDataManager.GetInstance.MemEventCamera--;
                                    // Masks are restored only when the counter reaches 0 or lower.
                                    // Of the three cameras, only MemNickCam is checked for null
                                    // before its mask is written back.
                                    if (1 > CMapDataManager.GetInstance.MemEventCamera)
                                    {
                                        CTriggerManager.GetInstance.MemGUI.cullingMask = CTriggerManager.GetInstance.MemGuiCulling;
                                        CTriggerManager.GetInstance.MemMain.cullingMask = CTriggerManager.GetInstance.MemMainCulling;
                                        if (null != CTriggerManager.GetInstance.MemNickCam)
                                        {
                                            CTriggerManager.GetInstance.MemNickCam.cullingMask = CTriggerManager.GetInstance.MemNickCulling;
                                        }
                                        //이때에만 유저 입력을 다시 살려줄 수 있다.
                                        if (AllObjectManager.GetInstance.MemObjectList.ContainsKey(CPlayerManager.GetInstance.MyID))
                                        {
                                            InputSystem _input = AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject.GetComponent<InputSystem>();
                                            if (null != _input)
                                            {
                                                _input.enabled = true;
                                            }
                                        }
                                    }
                                    // The event camera is disabled on every close, even when other
                                    // event cameras keep the counter above 0.
                                    if (null != this.MemEventCam)
                                    {
                                        this.MemEventCam.enabled = false;
                                        this.MemEventCam = null;
                                    }
                                }
                                // This is reached only for the matching camera entry. The break
                                // stops the search after the first match.
                                this.MemAction = IActionTrigger.TRIGGER_STATE.Action;
                                break;
                            }
                        }
                        break;//카메200302 살리기.
                }
                this.MemNowTime = 0f;
            }


        }

        /// <summary>
        /// The trigger ends on its first ActionUpdate whatever the object type is. The type 7 case
        /// sets the same state as the line after the switch.
        /// </summary>
        public override void ActionUpdate()
        {
            base.ActionUpdate();
            switch (this.MemData.ObjectType)
            {
                case 7:
                    this.MemAction = IActionTrigger.TRIGGER_STATE.End;
                    break;//카메라 켜고 끄기
            }
            this.MemAction = IActionTrigger.TRIGGER_STATE.End;
        }

        public override void EndUpdate()
        {
            base.EndUpdate();
            switch (this.MemData.ObjectType)
            {
                case 7:
                    this.MemAction = IActionTrigger.TRIGGER_STATE.End;
                    break;//카메라
            }
            this.MemAction = IActionTrigger.TRIGGER_STATE.End;
        }
    }
}
