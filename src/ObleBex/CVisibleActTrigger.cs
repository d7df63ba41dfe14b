/*
 * Shows or hides a map object, or enables or disables a sound, once the trigger's ID check has
 * held for longer than its delay. ObjectType selects the target: 0 searches event objects, 1
 * spawned zone monsters and 3 placed sounds, each matched on MemData.ObjectID. A TypeValue equal
 * to "TRUE" means on, and any other value means off. Acting on a target moves the trigger to
 * Action, after which ActionUpdate passes straight to End and the base EndUpdate records the event
 * ID. When nothing is acted on, the timer resets and the search is repeated after another delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ObleBex;

namespace ObleBex
{
    public class CVisibleActTrigger : IActionTrigger
    {
        public CVisibleActTrigger()
        {
        }

        public override void WaitUpdate()
        {
            base.WaitUpdate();
            if (this.MemData.DelayTime < this.MemNowTime)
            {
                // ObjectType values other than 0, 1 and 3 act on nothing, so the trigger keeps
                // waiting and retrying.
                int obj_type = this.MemData.ObjectType;
                switch (obj_type)
                {
                    case 0:
                        {
                            List<IMapObject> list = CMapDataManager.GetInstance.FindEventObj();
                            foreach (EventObjData data in list)
                            {
                                if (data.UniqueID.Equals(this.MemData.ObjectID))
                                {
                                    if (data.Type == 1 && CTriggerManager.GetInstance.IsInDungeon())
                                    {
                                        // This break leaves the foreach, so a type-1 event object
                                        // in a dungeon is left as it is. Later entries are not
                                        // examined, and the state stays Wait.
                                        break;
                                    }
                                    GameObject obj = data.MyObj as GameObject;
                                    if (null != obj)
                                    {
                                        bool flag = false;
                                        // The comparison is exact and case-sensitive, so "true" or
                                        // an empty value hides the object.
                                        if ("TRUE" == this.MemData.TypeValue)
                                        {
                                            flag = true;
                                        }
                                        if (flag != obj.activeSelf)
                                        {
                                            obj.SetActive(flag);
                                        }
                                        this.MemAction = IActionTrigger.TRIGGER_STATE.Action;
                                    }
                                }
                            }
                            break;

                        }


                    case 1:
                        {
                            // Monsters are not touched while in a dungeon, and the trigger keeps
                            // waiting.
                            if (CTriggerManager.GetInstance.IsInDungeon())
                            {
                                break;
                            }
                            Dictionary<ulong, CZoneObject>.ValueCollection.Enumerator enumerator = AllObjectManager.GetInstance.MemObjectList.Values.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                CZoneMonster monster = enumerator.Current as CZoneMonster;
                                if (null != monster)
                                {
                                    if (null == monster.MemGameObject) continue;
                                    // ObjectID is cut to 16 bits before comparing, so 65537
                                    // matches a map ID of 1.
                                    if (monster.Data.MemMapUniqID == (ushort)this.MemData.ObjectID)
                                    {
                                        GameObject obj2 = monster.MemGameObject;
                                        if (null != obj2)
                                        {
                                            bool flag2 = false;
                                            if ("TRUE" == this.MemData.TypeValue)
                                            {
                                                flag2 = true;
                                            }
                                            if (flag2 != obj2.activeSelf)
                                            {
                                                obj2.SetActive(flag2);
                                            }
                                            // With Loop set the state stays Wait, so the monster's
                                            // visibility is applied again each time the delay
                                            // passes, for as long as the trigger lives.
                                            if (!this.MemData.Loop)
                                            {
                                                this.MemAction = IActionTrigger.TRIGGER_STATE.Action;
                                            }
                                            // When showing, the first Animation on the monster or
                                            // on one of its direct children gets its default clip
                                            // set to Wait. Deeper descendants are not searched.
                                            if (flag2)
                                            {
                                                Animation animation = obj2.GetComponent<Animation>();
                                                if (null == animation)
                                                {
                                                    int childCount = obj2.transform.childCount;
                                                    for (int i = 0; i < childCount; i++)
                                                    {
                                                        animation = obj2.transform.GetChild(i).GetComponent<Animation>();
                                                        if (null != animation)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (null != animation)
                                                {
                                                    animation.clip = animation.GetClip("Wait");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        }

                    // Only the AudioSource's enabled flag changes; the object itself stays active.
                    case 3:
                        {
                            List<IMapObject> list2 = CMapDataManager.GetInstance.FindSound();
                            foreach (SoundData data2 in list2)
                            {
                                if (data2.UniqueID.Equals(this.MemData.ObjectID))
                                {
                                    GameObject obj3 = data2.MyObj as GameObject;
                                    if (null != obj3)
                                    {
                                        AudioSource source = obj3.GetComponent<AudioSource>();
                                        if (null != source)
                                        {
                                            bool enabled = false;
                                            if ("TRUE" == this.MemData.TypeValue)
                                            {
                                                enabled = true;
                                            }
                                            source.enabled = enabled;
                                            this.MemAction = IActionTrigger.TRIGGER_STATE.Action;

                                        }
                                    }
                                }
                            }
                            break;

                        }
                }
                // Reset on every pass past the delay, so with Loop the next attempt waits a full
                // delay again.
                this.MemNowTime = 0f;
            }
        }

        public override void ActionUpdate()
        {
            // Action lasts a single Update, so this trigger ends on the frame after it acts.
            this.MemAction = IActionTrigger.TRIGGER_STATE.End;
        }

        public override void EndUpdate()
        {
            base.EndUpdate();
        }
    }
}
