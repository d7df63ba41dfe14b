/*
 * Places an object at a target position and rotation at once, then ends the trigger in the same
 * WaitUpdate. A nonzero TypeValue names an EventPositionData entry, and zero uses the local
 * player's current transform. The exception is a type 6 trigger with TypeValue 0: it returns the
 * player to the position saved in CPlayerManager and destroys every NoCreateObjData object. The
 * target is snapped to the TerrainB layer and applied by ObjectType: 4 a NoCreateObjData object, 6
 * the local player, whose previous position and forward are saved first, and 7 a camera. That save
 * lets a later type 6 trigger with TypeValue 0 undo an earlier type 6 move.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ObleBex
{
    public class CSetPosActTrigger : IActionTrigger
    {
        public CSetPosActTrigger() { }

        public override void WaitUpdate()
        {
            base.WaitUpdate();
            if (this.MemData.DelayTime < this.MemNowTime)
            {
                CreateSkip();
                // The target stays at the origin with identity rotation if no EventPositionData
                // entry matches, or if the player is missing when TypeValue is 0.
                UnityEngine.Vector3 set = Vector3.zero;
                UnityEngine.Quaternion _Rotate = Quaternion.identity;

                int _set_pos_id = int.Parse(this.MemData.TypeValue);
                if (0 != _set_pos_id)
                {
                    foreach (EventPositionData _data in CMapDataManager.GetInstance.MemObjDB["EventPositionData"])
                    {
                        if (_set_pos_id == _data.UniqueID)
                        {
                            RaycastHit _hit_info_pos;
                            Ray _ray_down_pos = new Ray(new Vector3(_data.Position.x, 500f, _data.Position.z), new Vector3(0f, -1f, 0f));
                            // On a miss, the stored position is used without being dropped to the
                            // ground.
                            if (Physics.Raycast(_ray_down_pos, out _hit_info_pos, 1000f, 1 << LayerMask.NameToLayer("TerrainB")))
                            {
                                set = _hit_info_pos.point;
                            }
                            else
                            {
                                set = _data.Position;
                            }
                            _Rotate = _data.Rotate;
                            break;
                        }
                    }
                }
                else
                {
                    if (AllObjectManager.GetInstance.MemObjectList.ContainsKey(CPlayerManager.GetInstance.MyID))
                    {
                        if (6 == this.MemData.ObjectType)
                        {
                            //기본 설정 위치에 있는 값이 plane보다 낮다면 raycast로 보정하고.
                            RaycastHit _hit_info_default;
                            // The saved start position is snapped to TerrainB and written back, so
                            // the stored value itself is corrected.
                            Ray _ray_down_start = new Ray(new Vector3(CPlayerManager.GetInstance.MemStartPosition.x, 500f, CPlayerManager.GetInstance.MemStartPosition.z), new Vector3(0f, -1f, 0f));
                            if (Physics.Raycast(_ray_down_start, out _hit_info_default, 1000f, 1 << LayerMask.NameToLayer("TerrainB")))
                            {
                                CPlayerManager.GetInstance.MemStartPosition = _hit_info_default.point;
                            }
                            //현재 UserChar.
                            AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject.transform.position = CPlayerManager.GetInstance.MemStartPosition;
                            AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject.transform.forward = CPlayerManager.GetInstance.MemStartForward;

                            //생성된 몬스터도 물리쳐본다.
                            List<IMapObject> Temp_Obj = CMapDataManager.GetInstance.MemObjDB["NoCreateObjData"];
                            // Every NoCreateObjData object is destroyed and its reference cleared,
                            // not only the one named by ObjectID. Object.Destroy takes effect at
                            // the end of the current frame.
                            foreach (NoCreateObjData _noobj in Temp_Obj)
                            {
                                UnityEngine.Object.Destroy(_noobj.MyObj);
                                _noobj.MyObj = null;
                            }

                            // This path ends the trigger without resetting MemNowTime.
                            this.MemAction = IActionTrigger.TRIGGER_STATE.End;

                            return;
                        }
                        else
                        {
                            //위치 선정.
                            set = AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject.transform.position;
                            _Rotate = AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject.transform.rotation;
                        }
                    }
                }

                // Every path that reaches this point casts a ray from height 500 down 1000 units
                // onto TerrainB. If it misses, set keeps its value.
                RaycastHit _hit_info;
                Ray _ray_down = new Ray(new Vector3(set.x, 500f, set.z), new Vector3(0f, -1f, 0f));
                if (Physics.Raycast(_ray_down, out _hit_info, 1000f, 1 << LayerMask.NameToLayer("TerrainB")))
                {
                    set = _hit_info.point;
                }
                switch (this.MemData.ObjectType)
                {
                    case 4:
                        List<IMapObject> Temp_Obj = CMapDataManager.GetInstance.MemObjDB["NoCreateObjData"];
                        //우선 몬스터를 변경하고 보자.
                        foreach (NoCreateObjData _noobj in Temp_Obj)
                        {
                            // An entry whose object has not been created is skipped, and the
                            // search goes on to later entries with the same ID.
                            if (_noobj.UniqueID == this.MemData.ObjectID)
                            {
                                GameObject _temp_obj = _noobj.MyObj as GameObject;
                                if (null != _temp_obj)
                                {
                                    _temp_obj.transform.position = set;
                                    _temp_obj.transform.rotation = _Rotate;
                                    break;
                                }
                            }
                        }
                        break;
                    case 6:
                        if (AllObjectManager.GetInstance.MemObjectList.ContainsKey(CPlayerManager.GetInstance.MyID))
                        {
                            GameObject _temp_obj = AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject;
                            //겜 오브젝트
                            CPlayerManager.GetInstance.MemStartPosition = _temp_obj.transform.position;
                            CPlayerManager.GetInstance.MemStartForward = _temp_obj.transform.forward;
                            _temp_obj.transform.position = set;
                            _temp_obj.transform.rotation = _Rotate;

                            // The AnimationSupport is looked for on the player and then on its
                            // direct children, and the first one found plays the wait animation.
                            AnimationSupport _anim = _temp_obj.GetComponent<AnimationSupport>();
                            if (null == _anim)
                            {
                                //차일드 돌면서 찾아보자. --;
                                int _child_count = _temp_obj.transform.childCount;
                                for (int i = 0; _child_count > i; i++)
                                {
                                    _anim = _temp_obj.transform.GetChild(i).GetComponent<AnimationSupport>();
                                    if (null != _anim)
                                    {
                                        break;
                                    }
                                }

                            }
                            if (null != _anim)
                            {
                                _anim.SetWaitPlay();
                            }
                        }
                        break;
                    case 7:
                        foreach (CameraObjectData _Camera_data in CMapDataManager.GetInstance.MemObjDB["CameraObjectData"])
                        {
                            // Only the first camera entry with a matching ID is moved.
                            if (this.MemData.ObjectID == _Camera_data.UniqueID)
                            {
                                ((GameObject)_Camera_data.MyObj).transform.position = set;
                                ((GameObject)_Camera_data.MyObj).transform.rotation = _Rotate;
                                break;
                            }
                        }
                        break;
                }
                // Every path that reaches this point ends the trigger at once, so ActionUpdate has
                // nothing to do.
                this.MemAction = IActionTrigger.TRIGGER_STATE.End;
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
