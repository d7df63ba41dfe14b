/*
 * Turns an object to face a target point over several frames. WaitUpdate picks the point once, by
 * TypeValue. Type 0 uses the local player's position, 1 a NoCreateObjData object, 3 a zone monster
 * matched by its map unique ID, and 4 an EventPositionData position. Types 1, 3 and 4 match
 * against the ID in TypeValue2, and the point is stored in MemDirPos. ActionUpdate then rotates
 * the object chosen by ObjectType (1 a monster, 4 a NoCreateObjData object, 6 the local player, 7
 * a camera) toward MemDirPos. It ends once that object's forward vector equals the target
 * direction.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ObleBex
{
    public class CLookAtTrigger : IActionTrigger
    {
        /// <summary>
        /// Starts at Vector3.zero. It keeps its previous value when TypeValue is not 0, 1, 3 or 4,
        /// or when no entry matches.
        /// </summary>
        public UnityEngine.Vector3 MemDirPos = Vector3.zero;

        public CLookAtTrigger() { }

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
                uint _type = uint.Parse(this.MemData.TypeValue);
                uint _id = uint.Parse(this.MemData.TypeValue2);
                switch (_type)
                {
                    case 0:
                        // Type 0 copies the player's position at this moment, so player movement
                        // after this point is not followed.
                        foreach (KeyValuePair<ulong, CZoneObject> _obj in AllObjectManager.GetInstance.MemObjectList)
                        {
                            //PC
                            if (_obj.Key == CPlayerManager.GetInstance.MyID)
                            {
                                this.MemDirPos = AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject.transform.position;
                                break;
                            }
                        }
                        break;
                    case 1:
                        List<IMapObject> Temp_Obj = CMapDataManager.GetInstance.MemObjDB["NoCreateObjData"];
                        //우선 몬스터를 변경하고 보자.
                        foreach (NoCreateObjData _noobj in Temp_Obj)
                        {
                            if (_noobj.UniqueID == _id)
                            {
                                GameObject _temp_obj = _noobj.MyObj as GameObject;
                                // If the object has not been created, MemDirPos is left as it was.
                                if (null != _temp_obj)
                                {
                                    this.MemDirPos = _temp_obj.transform.position;
                                }
                                break;
                            }
                        }
                        break;
                    case 3:
                        foreach (KeyValuePair<ulong, CZoneObject> _obj in AllObjectManager.GetInstance.MemObjectList)
                        {
                            CZoneMonster _mon = _obj.Value as CZoneMonster;
                            if (null != _mon)
                            {
                                // TypeValue2 is compared with the monster's map unique ID, not
                                // with its key in the object list.
                                if (_id == _mon.Data.MemMapUniqID)
                                {
                                    this.MemDirPos = _mon.MemGameObject.transform.position;
                                    break;
                                }
                            }
                        }
                        break;
                    case 4:
                        foreach (EventPositionData _data in CMapDataManager.GetInstance.MemObjDB["EventPositionData"])
                        {
                            if (_id == _data.UniqueID)
                            {
                                this.MemDirPos = _data.Position;
                                break;
                            }
                        }
                        break;
                }
                this.MemAction = IActionTrigger.TRIGGER_STATE.Action;
                this.MemNowTime = 0f;
            }
        }

        public override void ActionUpdate()
        {
            // An ObjectType other than 1, 4, 6 or 7 leaves MemAction unchanged.
            switch (this.MemData.ObjectType)
            {
                case 1:
                    foreach (KeyValuePair<ulong, CZoneObject> _obj in AllObjectManager.GetInstance.MemObjectList)
                    {
                        CZoneMonster _mon = _obj.Value as CZoneMonster;
                        if (null != _mon)
                        {
                            if (this.MemData.ObjectID == _mon.Data.MemMapUniqID)
                            {
                                Vector3 _dir = MemDirPos - _mon.MemGameObject.transform.position;
                                // Y is zeroed so the monster only turns around the vertical axis.
                                _dir.y = 0f;
                                // RotateTowards turns at most 800 degrees per second. At 60 fps
                                // that is about 13.3 degrees per frame, so a 180 degree turn takes
                                // about 14 frames. The 1000 magnitude limit leaves the unit
                                // vector's length free.
                                _mon.MemGameObject.transform.forward = UnityEngine.Vector3.RotateTowards(_mon.MemGameObject.transform.forward, _dir.normalized, UnityEngine.Mathf.Deg2Rad * 800f * UnityEngine.Time.deltaTime, 1000f);
                                // Unity's Vector3 equality uses a small tolerance, so the frame on
                                // which RotateTowards reaches the direction makes this true.
                                if (_mon.MemGameObject.transform.forward == _dir.normalized)
                                {
                                    this.MemAction = IActionTrigger.TRIGGER_STATE.End;
                                }
                                break;
                            }
                        }
                    }
                    break;
                case 4:
                    if (null != this.MemData)
                    {
                        //몬스터에서도 만들수도 있으니 문제.
                        List<IMapObject> Temp_Obj = CMapDataManager.GetInstance.MemObjDB["NoCreateObjData"];
                        //우선 몬스터를 변경하고 보자.
                        foreach (NoCreateObjData _noobj in Temp_Obj)
                        {
                            if (_noobj.UniqueID == this.MemData.ObjectID)
                            {
                                GameObject _temp_obj = _noobj.MyObj as GameObject;
                                if (null != _temp_obj)
                                {
                                    Vector3 _dir = MemDirPos - _temp_obj.transform.position;
                                    _dir.y = 0f;
                                    _temp_obj.transform.forward = UnityEngine.Vector3.RotateTowards(_temp_obj.transform.forward, _dir.normalized, UnityEngine.Mathf.Deg2Rad * 800f * UnityEngine.Time.deltaTime, 1000f);
                                    if (_temp_obj.transform.forward == _dir.normalized)
                                    {
                                        this.MemAction = IActionTrigger.TRIGGER_STATE.End;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case 6:
                    // The player is turned each frame while it is in the list. If it is missing,
                    // the trigger stays in Action.
                    if (AllObjectManager.GetInstance.MemObjectList.ContainsKey(CPlayerManager.GetInstance.MyID))
                    {
                        GameObject _temp = AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject;
                        Vector3 _dir = MemDirPos - _temp.transform.position;
                        _dir.y = 0f;
                        _temp.transform.forward = UnityEngine.Vector3.RotateTowards(_temp.transform.forward, _dir.normalized, UnityEngine.Mathf.Deg2Rad * 800f * UnityEngine.Time.deltaTime, 1000f);
                        if (_temp.transform.forward == _dir.normalized)
                        {
                            this.MemAction = IActionTrigger.TRIGGER_STATE.End;
                        }
                    }
                    break;
                case 7:
                    foreach (CameraObjectData _Camera_data in CMapDataManager.GetInstance.MemObjDB["CameraObjectData"])
                    {
                        if (this.MemData.ObjectID == _Camera_data.UniqueID)
                        {
                            GameObject _temp_obj = _Camera_data.MyObj as GameObject;
                            // Unlike the other cases, y is kept here, so the camera can tilt
                            // toward the point as well as turn.
                            Vector3 _dir = MemDirPos - _temp_obj.transform.position;
                            // The camera turns at 20 degrees per second, so a 90 degree turn takes
                            // 4.5 seconds.
                            _temp_obj.transform.forward = UnityEngine.Vector3.RotateTowards(_temp_obj.transform.forward, _dir.normalized, UnityEngine.Mathf.Deg2Rad * 20f * UnityEngine.Time.deltaTime, 1000f);
                            if (_temp_obj.transform.forward == _dir.normalized)
                            {
                                this.MemAction = IActionTrigger.TRIGGER_STATE.End;
                            }
                        }
                    }
                    break;
            }
        }

        public override void EndUpdate()
        {
            base.EndUpdate();
        }
    }
}
