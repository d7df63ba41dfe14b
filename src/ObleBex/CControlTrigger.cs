/*
 * A MonoBehaviour on a map object. At Start it finds the ControlTriggerData whose MyObj is this
 * GameObject and turns that entry's comma-separated CheckID list into bits of a 32-bit BitArray.
 * When the object named MyPlayerChar enters the collider, it scans TalkEventData for the entry
 * matching PopupEventID and asks CTriggerManager.And whether the bit set passes.
 */
using UnityEngine;
using System.Collections;

namespace ObleBex
{
    public class CControlTrigger : MonoBehaviour
    {
        private const int MAX_ID = 32;
        public struct CheckID
        {
            public int Type; //0이면 클리어 1이면 되돌리기
            public int ID;   //이벤트 ID
        }


        public int MemID;

        public BitArray MemCheckID = new BitArray(MAX_ID);

        public int MemType;

        private ControlTriggerData MemData = null;

        // Use this for initialization
        void Start()
        {
            MemCheckID.SetAll(false);
            foreach (ControlTriggerData _data in CMapDataManager.GetInstance.MemObjDB["ControlTriggerData"])
            {
                if (_data.MyObj.Equals(this.gameObject))
                {
                    this.MemData = _data;
                    this.MemID = this.MemData.EventID;
                    // Trim only removes spaces around the whole list. int.Parse accepts spaces
                    // around each element, but an empty element, such as one left by a trailing
                    // comma, throws FormatException.
                    string _check_id = this.MemData.CheckID.Trim();
                    string[] _check_datas = _check_id.Split(new char[] { ',' });
                    foreach (string check_data in _check_datas)
                    {
                        int _data_value = int.Parse(check_data);
                        if (0 < _data_value)
                        {
                            // The bit index is MAX_ID minus the ID, so ID 1 sets bit 31 and ID 32
                            // sets bit 0. IDs of 0 or below are skipped. An ID above 32 gives a
                            // negative index and BitArray.Set throws.
                            MemCheckID.Set(MAX_ID - _data_value, true);
                        }
                    }
                }
            }
        }
        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.name.Equals("MyPlayerChar"))
            {
                foreach (TalkEventData _talk in CMapDataManager.GetInstance.MemObjDB["TalkEventData"])
                {
                    if (this.MemData.PopupEventID == _talk.UniqueID && CTriggerManager.GetInstance.And(this.MemCheckID))
                    {
                        break;
                    }
                }
            }
        }
        void OnTriggerStay(Collider something) { }
        void OnTriggerExit(Collider collision)
        {
            if (collision.gameObject.name.Equals("MyPlayerChar"))
            {

            }
        }
    }
}
