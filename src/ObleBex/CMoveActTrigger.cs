/*
 * Moves an object in a straight line to a destination so that the trip lasts MemData.Speed
 * seconds. WaitUpdate picks the object by ObjectType (4 a NoCreateObjData object, 6 the local
 * player, 7 a camera). It looks for an AnimationSupport on the object or on a direct child and
 * starts a walk or run animation chosen by TypeValue2. Each ActionUpdate calls CheckMoving, which
 * sets the destination on its first call and then steps the object along, dropping non-camera
 * objects onto the TerrainB layer. When CheckMoving returns false the trigger ends. EndUpdate then
 * plays the wait animation and drops MemData.MyObj onto the ground below the destination.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ObleBex
{
    public class CMoveActTrigger : IActionTrigger
    {
        /// <summary>
        /// Speed in distance units per second, computed as total distance divided by MemData.Speed,
        /// so Speed acts as the trip time in seconds. For example, 12 units with Speed 4 gives 3
        /// units per second.
        /// </summary>
        private float MemSpeed = 0f;

        /// <summary>
        /// Vector3.zero marks the destination as not yet set. While it stays zero, CheckMoving
        /// recomputes the destination and speed, so a destination exactly at the origin is
        /// recomputed every frame.
        /// </summary>
        private Vector3 MemDestPos = Vector3.zero;

        /// <summary>
        /// Quaternion.identity marks that there is no target rotation. Only a non-identity value is
        /// applied on arrival.
        /// </summary>
        private Quaternion MemDestRot = Quaternion.identity;

        private GameObject MemMoveObj = null;

        private UnityEngine.Camera MemMainCam = null;

        /// <summary>
        /// Distance to stop short of the destination. It is 3.5 when the mover heads for the local
        /// player and 0 otherwise.
        /// </summary>
        private float MemSafeDis = 0f;

        private AnimationSupport MemAniSupt = null;


        public CMoveActTrigger() { }

        /// <summary>
        /// Caches the enabled camera named Main Camera, which is the destination for a type 7 move
        /// when TypeValue is 0. It stays null if no such camera is enabled at Init.
        /// </summary>
        public override void Init()
        {
            base.Init();
            //잠깐 찍어둔다.
            int _find_count = UnityEngine.Camera.allCameras.Length;
            for (int i = 0; i < _find_count; ++i)
            {
                if ("Main Camera" == UnityEngine.Camera.allCameras[i].name)
                {
                    this.MemMainCam = UnityEngine.Camera.allCameras[i];
                    break;
                }
            }
        }

        public override void WaitUpdate()
        {
            base.WaitUpdate();
            if (this.MemData.DelayTime < this.MemNowTime)
            {
                CreateSkip();
                // An unmatched type or ID leaves MemMoveObj unchanged.
                switch (this.MemData.ObjectType)
                {
                    case 4:
                        List<IMapObject> Temp_Obj = CMapDataManager.GetInstance.MemObjDB["NoCreateObjData"];
                        //우선 몬스터를 변경하고 보자.
                        foreach (NoCreateObjData _noobj in Temp_Obj)
                        {
                            if (_noobj.UniqueID == this.MemData.ObjectID)
                            {
                                this.MemMoveObj = _noobj.MyObj as GameObject;
                                break;
                            }
                        }

                        break;
                    case 6:
                        if (AllObjectManager.GetInstance.MemObjectList.ContainsKey(CPlayerManager.GetInstance.MyID))
                        {
                            //움직이는 대상을 찾았을 경우 실행하는 방법을 결정해야 한다.
                            this.MemMoveObj = AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject;
                        }
                        break;
                    case 7:
                        foreach (CameraObjectData _Camera_data in CMapDataManager.GetInstance.MemObjDB["CameraObjectData"])
                        {
                            if (this.MemData.ObjectID == _Camera_data.UniqueID)
                            {
                                this.MemMoveObj = _Camera_data.MyObj as GameObject;

                                break;
                            }
                        }

                        break;
                }
                //중간에 끼어들지 않기를 바람.
                if (null != this.MemMoveObj)
                {
                    this.MemAniSupt = this.MemMoveObj.GetComponent<AnimationSupport>();
                    if (null == this.MemAniSupt)
                    {
                        // Only direct children are searched, and the first AnimationSupport found
                        // is used.
                        int _child_count = this.MemMoveObj.transform.childCount;
                        for (int i = 0; _child_count > i; i++)
                        {
                            this.MemAniSupt = this.MemMoveObj.transform.GetChild(i).GetComponent<AnimationSupport>();
                            if (null != this.MemAniSupt)
                            {
                                break;
                            }
                        }

                    }
                }
                if (null != this.MemAniSupt)
                {
                    // A TypeValue2 starting with 'W' plays the walk animation and anything else
                    // plays run. An empty TypeValue2 makes the indexer throw
                    // IndexOutOfRangeException.
                    if ('W' == this.MemData.TypeValue2[0])
                    {
                        this.MemAniSupt.SetWalkPlay();
                    }
                    else
                    {
                        this.MemAniSupt.SetRunPlay();
                    }
                }
                // Reset so values from an earlier run do not carry over; CheckMoving sets them
                // again when needed.
                this.MemSafeDis = 0f;
                this.MemDestPos = Vector3.zero;
                this.MemDestRot = Quaternion.identity;
                // The trigger always moves to Action. If no object was found, CheckMoving returns
                // false and the trigger ends on its first ActionUpdate.
                this.MemAction = IActionTrigger.TRIGGER_STATE.Action;
            }
        }

        public override void ActionUpdate()
        {
            base.ActionUpdate();
            if (false == this.CheckMoving())
            {
                this.MemAction = IActionTrigger.TRIGGER_STATE.End;
            }
        }

        public override void EndUpdate()
        {
            base.EndUpdate();
            if (null != this.MemAniSupt)
            {
                this.MemAniSupt.SetWaitPlay();
            }
            //높이까지 설정해 줄수 있다면 좋겠지만 설정을 안해줄 경우 Y축 정보가 0인 상태만 계속 나오는 결과를 출력하기 때문에 보정해준다.
            GameObject _move_obj = this.MemData.MyObj as GameObject;
            if (null == _move_obj)
            {
                return;
            }
            RaycastHit _hit_info;
            // The ray starts at height 500 and reaches 1000 units down, so it finds ground between
            // y 500 and y -500. Only the TerrainB layer is tested.
            Ray _ray_down = new Ray(new Vector3(MemDestPos.x, 500f, MemDestPos.z), new Vector3(0f, -1f, 0f));
            if (Physics.Raycast(_ray_down, out _hit_info, 1000f, 1 << LayerMask.NameToLayer("TerrainB")))
            {
                _move_obj.transform.position = _hit_info.point;
            }
        }

        private bool CheckMoving()
        {
            if (null == this.MemMoveObj)
            {
                return false;
            }
            //최초 1회만 목적 좌표값을 설정해 주도록 한다.
            if (Vector3.zero == this.MemDestPos)
            {
                int _target = int.Parse(this.MemData.TypeValue);
                // TypeValue 0 reads a live position once: the Main Camera for type 7 and the local
                // player for every other type.
                if (0 == _target)
                {
                    switch (this.MemData.ObjectType)
                    {
                        case 7:
                            this.MemDestPos = MemMainCam.transform.position;
                            break;
                        default:
                            //PC만 들어오는게 당연하다고 본다.
                            //3,4인경우 모두..
                            if (AllObjectManager.GetInstance.MemObjectList.ContainsKey(CPlayerManager.GetInstance.MyID))
                            {
                                this.MemDestPos = AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject.transform.position;
                                // The mover stops 3.5 units from the player rather than at the
                                // player's position.
                                this.MemSafeDis = 3.5f;
                            }
                            break;
                    }
                }
                else
                {
                    bool _correct_position = false;
                    RaycastHit _hit_info;
                    foreach (EventPositionData _data in CMapDataManager.GetInstance.MemObjDB["EventPositionData"])
                    {
                        if (_target == _data.UniqueID)
                        {
                            this.MemDestPos = _data.Position;
                            this.MemDestRot = _data.Rotate;
                            // Non-camera destinations are dropped onto the TerrainB surface, while
                            // a camera keeps the stored height.
                            if (7 != this.MemData.ObjectType)
                            {
                                Ray _ray_down = new Ray(new Vector3(MemDestPos.x, 500f, MemDestPos.z), new Vector3(0f, -1f, 0f));
                                if (Physics.Raycast(_ray_down, out _hit_info, 1000f, 1 << LayerMask.NameToLayer("TerrainB")))
                                {
                                    this.MemDestPos = _hit_info.point;
                                }
                            }
                            break;
                        }
                    }
                }
                //목표위치에서 비율을 구해서 미리 하나의 속력을 구해둔다.
                Vector3 _dest = MemDestPos - MemMoveObj.transform.position;
                float _dest_legth = _dest.magnitude;
                //속력을 구하는데 1초당 미터값/초.
                this.MemSpeed = _dest_legth / this.MemData.Speed;
            }
            //방향 구하기
            Vector3 _dir = MemDestPos - MemMoveObj.transform.position;
            Vector3 _vec_dir = _dir.normalized;
            // Distance allowed this frame. For example, 3 units per second with a deltaTime of
            // 0.02 allows 0.06 units.
            float _max_safe_speed = this.MemSpeed * UnityEngine.Time.deltaTime;
            //현재 프레임의 이동속도가 목표지점보다 큰 경우 무조긴 딱  맞춰준다.
            if (_dir.magnitude - this.MemSafeDis <= _max_safe_speed)
            {
                _max_safe_speed = _dir.magnitude - this.MemSafeDis;
                MemMoveObj.transform.position += _vec_dir * _max_safe_speed;
                if (7 != this.MemData.ObjectType)
                {
                    // Forward is set before rotation, so a non-identity MemDestRot overrides the
                    // facing from the move direction.
                    MemMoveObj.transform.forward = _vec_dir;
                    //null값이 아니라면 방향설정을 해준다. --;
                    if (Quaternion.identity != this.MemDestRot)
                    {
                        MemMoveObj.transform.rotation = this.MemDestRot;
                    }
                }
                if (null != this.MemAniSupt)
                {
                    this.MemAniSupt.SetWaitPlay();
                }
                return false;
            }
            MemMoveObj.transform.position += _vec_dir * _max_safe_speed;
            
            if (7 != this.MemData.ObjectType)
            {
                RaycastHit _hit_info;
                // After each step, a non-camera object is snapped to the terrain directly below
                // its new position.
                Ray _ray_down = new Ray(new Vector3(MemMoveObj.transform.position.x, 500f, MemMoveObj.transform.position.z), new Vector3(0f, -1f, 0f));
                if (Physics.Raycast(_ray_down, out _hit_info, 1000f, 1 << LayerMask.NameToLayer("TerrainB")))
                {
                    this.MemMoveObj.transform.position = _hit_info.point;
                }
                // Y is zeroed so the object faces along the move on the horizontal plane only.
                _vec_dir.y = 0f;
                MemMoveObj.transform.forward = _vec_dir;
            }
            return true;
        }
    }
}
