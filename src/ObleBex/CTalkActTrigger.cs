/*
 * Runs a talk event from the map's talk-event data once its trigger's ID check has held for longer
 * than the delay. WaitUpdate matches the talk event whose UniqueID equals the number in
 * MemData.TypeValue. When that event's type is 5 it posts the event text as a chat notice, and any
 * match moves the trigger to Action. ActionUpdate does nothing, so the state leaves Action only
 * through IActionTrigger.Update. EndUpdate finishes through the base class and zeroes MemBubbleID
 * for a matching type-4 talk event.
 */
using System;
using System.Collections.Generic;
using ObleBex;

namespace ObleBex
{
    public class CTalkActTrigger : IActionTrigger
    {
        public uint MemBubbleID;

        public CTalkActTrigger()
        {
        }

        public override void Init()
        {
            base.Init();
        }

        public override void WaitUpdate()
        {
            base.WaitUpdate();
            // MemNowTime grows in base.WaitUpdate only while the manager holds all check bits, so
            // this fires once the check has held for DelayTime seconds without a break. The timer
            // is reset at the end, so an unmatched event is tried again after another full delay.
            if (this.MemData.DelayTime < this.MemNowTime)
            {
                base.CreateSkip();
                List<IMapObject> list = CMapDataManager.GetInstance.FindTalkEvent();
                // foreach casts each entry to TalkEventData, so the list must hold only that type.
                // UInt32.Parse throws if TypeValue is not a plain unsigned number.
                foreach (TalkEventData data in list)
                {
                    if (data.UniqueID == UInt32.Parse(this.MemData.TypeValue))
                    {
                        this.MemNowTime = 0f;
                        int eventType = data.Type;
                        switch(eventType)
                        {
                            case 3:
                                break;

                            case 4:
                                switch (this.MemData.ObjectType)
                                {
                                    case 1:
                                        {
                                            Dictionary<ulong, CZoneObject>.ValueCollection.Enumerator enumerator = AllObjectManager.GetInstance.MemObjectList.Values.GetEnumerator();
                                            while (enumerator.MoveNext())
                                            {
                                                CZoneMonster monster = enumerator.Current as CZoneMonster;
                                                if (null != monster)
                                                {
                                                    if (null == monster.MemGameObject) continue;
                                                    if (this.MemData.ObjectID == monster.Data.MemMapUniqID)
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    case 2:
                                        break;
                                    case 4:
                                        {
                                            List<IMapObject> objList = CMapDataManager.GetInstance.MemObjDB["NoCreateObjData"];
                                            foreach (NoCreateObjData noCreateObj in objList)
                                            {
                                                if (noCreateObj.UniqueID == this.MemData.ObjectID && null != noCreateObj.MyObj) break;
                                            }
                                        }
                                        break;
                                    case 6:
                                        {
                                            if (AllObjectManager.GetInstance.MemObjectList.ContainsKey(CPlayerManager.GetInstance.MyID))
                                            {
                                            }
                                        }
                                        break;
                                }
                                break;

                            // 공지사항
                            case 5:
                                CChatManager.GetInstance.AddNotice(data.Text);
                                break;
                        }
                        // Any matching event, whatever its type, moves the trigger to Action.
                        this.MemAction = IActionTrigger.TRIGGER_STATE.Action;
                    }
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
            // Data type 5 is the type CTriggerManager.Init maps to this class.
            if (this.MemData.Type == 5)
            {
                List<IMapObject> list = CMapDataManager.GetInstance.FindTalkEvent();
                foreach (TalkEventData data in list)
                {
                    if (data.UniqueID == UInt32.Parse(this.MemData.TypeValue))
                    {
                        switch (data.Type)
                        {
                            case 3:
                                break;
                            case 4:
                                this.MemBubbleID = 0u;
                                break;
                        }
                    }
                }
            }
        }
    }
}
