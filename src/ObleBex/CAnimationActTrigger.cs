/*
 * Plays an animation for one trigger entry after its wait time and holds the trigger in the Action
 * stage until that animation stops. WaitUpdate picks the target by ObjectType: an event object
 * (0), a zone monster found in AllObjectManager (1), or a spawned hidden object (4). It stores the
 * Animation to watch in MemAnimation. ActionUpdate polls MemAnimation, and EndUpdate stops it
 * along with its descendants and hides Type 1 event objects again. The recursive PlayAnimation
 * helpers walk child transforms depth-first and overwrite MemAnimation as they go.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ObleBex
{
//Animation 재생
public class CAnimationActTrigger : IActionTrigger
{
    /// <summary>
    /// The Animation whose isPlaying decides when ActionUpdate ends; it is cleared at the start of
    /// each firing, so a firing that finds no target leaves it null and ends on the next
    /// ActionUpdate.
    /// </summary>
    public Animation MemAnimation;

    public CAnimationActTrigger()
    {
    }

    public override void WaitUpdate()
    {
        base.WaitUpdate();

        // Unlike the sound trigger, the state always moves to Action after firing, whether or not
        // a target was found.
        if (MemData.DelayTime < MemNowTime)
        {
            base.CreateSkip();
            MemAnimation = null;

            switch (MemData.ObjectType)
            {
                case 0:
                    List<IMapObject> eventObjData = CMapDataManager.GetInstance.FindEventObj();
                    foreach (EventObjData data in eventObjData)
                    {
                        if (data.UniqueID.Equals(MemData.ObjectID))
                        {
                            GameObject TempObject = data.MyObj as GameObject;
                            if (null != TempObject)
                            {
                                // For Type 0 and 1 the root clip plays first, then the child walk
                                // replaces MemAnimation with the last descendant Animation it
                                // starts, so ActionUpdate watches that one rather than the root.
                                if ( 0 == data.Type )
                                {
                                    //Aniation 재생
                                    if (null != TempObject.animation)
                                    {
                                        TempObject.animation.wrapMode = WrapMode.Once;
                                        TempObject.animation.Play();

                                        MemAnimation = TempObject.animation;
                                    }

                                    PlayAnimation(TempObject);
                                }
                                else if (1 == data.Type && false == CTriggerManager.GetInstance.IsInDungeon())
                                {
                                    // EndUpdate sets Type 1 objects inactive again; inside a
                                    // dungeon this branch is skipped, nothing plays and
                                    // MemAnimation stays null.
                                    TempObject.SetActive(true);

                                    //Aniation 재생
                                    if (null != TempObject.animation)
                                    {
                                        TempObject.animation.wrapMode = WrapMode.Once;
                                        TempObject.animation.Play();

                                        MemAnimation = TempObject.animation;
                                    }

                                    PlayAnimation(TempObject);
                                }
                                else if (3 == data.Type)
                                {
                                    // Type 3 plays the clip named by TypeValue on the first
                                    // descendant that has an Animation; the root's own Animation
                                    // is not used.
                                    PlayAnimation(TempObject, MemData.TypeValue);
                                }
                                // The search stops at the first match that has a GameObject; a
                                // match whose MyObj is not a GameObject is passed over and the
                                // search goes on.
                                break;
                            }
                        }
                    }
                    break;
                // CZoneMonster 아니메이션 재생
                case 1:
                    foreach (KeyValuePair<ulong, CZoneObject> pair in AllObjectManager.GetInstance.MemObjectList)
                    {
                        CZoneMonster temp = pair.Value as CZoneMonster;
                        if (null != temp)
                        {
                            // The monster's map unique id links it to this entry; the clip name in
                            // TypeValue is queued on its AnimationSupport while its Animation
                            // component is watched.
                            if (MemData.ObjectID == temp.Data.MemMapUniqID)
                            {
                                MemAnimation = temp.MemGameObject.animation;
                                temp.MemAnimationSupport.Push(MemData.TypeValue);
                                break;
                            }
                        }
                    }
                    break;
                // NoCreateObjData : 비활성화 된 오브젝트 만들어한다.
                case 4:
                    List<IMapObject> noCreateObjData = CMapDataManager.GetInstance.MemObjDB["NoCreateObjData"];

                    foreach (NoCreateObjData data in noCreateObjData)
                    {
                        if (data.UniqueID == MemData.ObjectID)
                        {
                            GameObject TempObject = data.MyObj as GameObject;
                            MemAnimation = TempObject.animation;
                            // GetComponentInChildren also checks the object itself, so the
                            // AnimationSupport may sit on the root or on any descendant.
                            TempObject.GetComponentInChildren<AnimationSupport>().Push(MemData.TypeValue);
                            break;
                        }
                    }
                    break;
            }

            MemAction = TRIGGER_STATE.Action;
            MemNowTime = 0f;
        }
    }

    /// <summary>
    /// Ends only after MemAnimation has stopped and, for ObjectType 0, an event object with this
    /// ObjectID still has a GameObject. Stopping the animation is left to EndUpdate.
    /// </summary>
    public override void ActionUpdate()
    {
        if (null != MemAnimation)
        {
            if (!MemAnimation.isPlaying)
            {
                //에니매이션 정지는 아래의 코드에서 할시 Action 이나 몬스터 에니매이션을 중단하여 
                //에니매이션의 위치가 0,0,0 으로 변하는 버그 발생
                if (0 != MemData.ObjectType)
                {
                    MemAction = TRIGGER_STATE.End;
                    return;
                }
                // If no event object with this ObjectID has a GameObject, the state stays Action
                // and this check repeats on every call.
                List<IMapObject> eventObjData = CMapDataManager.GetInstance.FindEventObj();
                foreach (EventObjData data in eventObjData)
                {
                    if (data.UniqueID.Equals(MemData.ObjectID))
                    {
                        GameObject TempObject = data.MyObj as GameObject;
                        if (null != TempObject)
                        {
                            MemAction = TRIGGER_STATE.End;
                        }
                    }
                }
            }
        }
        else
        {
            MemAction = TRIGGER_STATE.End;
        }
    }

    public override void EndUpdate()
    {
        base.EndUpdate();
        
        if (null != MemAnimation)
        {
            // Stops MemAnimation and then every Animation under its GameObject; when MemAnimation
            // is a descendant picked by the child walk, only that subtree is stopped, not the
            // root.
            MemAnimation.Stop();
            // 자식노드 에니매이션 종료
            StopAnimation(MemAnimation.gameObject);

            // This lookup runs for every ObjectType and matches event objects by ObjectID;
            // MemAnimation is cleared only when such an object with a GameObject is found.
            List<IMapObject> eventObjData = CMapDataManager.GetInstance.FindEventObj();
            foreach (EventObjData data in eventObjData)
            {
                if (data.UniqueID.Equals(MemData.ObjectID))
                {
                    GameObject TempObject = data.MyObj as GameObject;
                    if (null != TempObject)
                    {
                        if (1 == data.Type)
                        {
                            TempObject.SetActive(false);
                        }

                        MemAnimation = null;
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Plays every descendant Animation once, each parent before its children, but never obj_'s
    /// own; MemAnimation ends as the last one started, e.g. children A (animated) and B with
    /// animated child C leaves C.
    /// </summary>
    public void PlayAnimation(GameObject obj_)
    {
        for (int ii = 0; ii < obj_.transform.childCount; ii++)
        {
            Transform TransformTemp = obj_.transform.GetChild(ii);

            if (null != TransformTemp.animation)
            {
                TransformTemp.animation.wrapMode = WrapMode.Once;
                TransformTemp.animation.Play();

                MemAnimation = TransformTemp.animation;
            }

            PlayAnimation(TransformTemp.gameObject);
        }
    }

    /// <summary>
    /// Returns true after the first descendant plays action_, which becomes MemAnimation. With a null
    /// or empty action_, nothing plays, MemAnimation ends up as the last descendant Animation, and the
    /// result is false.
    /// </summary>
    public bool PlayAnimation(GameObject obj_, string action_)
    {
        for (int ii = 0; ii < obj_.transform.childCount; ii++)
        {
            Transform TransformTemp = obj_.transform.GetChild(ii);

            if (null != TransformTemp.animation)
            {
                // wrapMode is set to Once on each Animation visited, including those passed over
                // before a match.
                TransformTemp.animation.wrapMode = WrapMode.Once;

                if (null != action_ && 0 < action_.Length)
                {
                    TransformTemp.animation.Play(action_);
                    MemAnimation = TransformTemp.animation;
                    return true;
                }
                else
                {
                    MemAnimation = TransformTemp.animation;
                }
            }

            if (PlayAnimation(TransformTemp.gameObject, action_))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stops every descendant Animation of obj_ but not obj_'s own; EndUpdate stops the root
    /// separately.
    /// </summary>
    public void StopAnimation(GameObject obj_)
    {
        for (int ii = 0; ii < obj_.transform.childCount; ii++)
        {
            Transform TransformTemp = obj_.transform.GetChild(ii);

            if (null != TransformTemp.animation)
            {
                TransformTemp.animation.Stop();
            }

            StopAnimation(TransformTemp.gameObject);
        }
    }
}
}
