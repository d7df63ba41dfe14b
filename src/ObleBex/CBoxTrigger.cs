/*
 * Turns its object into a box trigger. Start moves it to the Trigger layer, finds the
 * BoxTriggerData entry whose MyObj is this GameObject, copies its EventID, and records its
 * comma-separated CheckID list as bits. Any collider entering the box reports MemID to
 * CTriggerManager.
 */
using UnityEngine;
using System.Collections;

namespace ObleBex
{
// 박스안에 들어온 객체(나)가 들어오면 이벤트 코드를 발생시킨다
public class CBoxTrigger : MonoBehaviour
{
    const int MAX_ID = 32;

    //이벤트 코드
    public int MemID;
    //체크할 id
    public struct CheckID
    {
        int Type;
        int ID;
    }
    public System.Collections.BitArray MemCheckID = new System.Collections.BitArray(MAX_ID);

    BoxTriggerData MemData;

    #region MonoBehaviour
    void Start()
    {
        gameObject.layer = LayerMask.NameToLayer("Trigger");
        MemCheckID.SetAll(false);

        foreach (BoxTriggerData iter in CMapDataManager.GetInstance.MemObjDB["BoxTriggerData"])
        {
            if (iter.MyObj.Equals(gameObject))
            {
                MemData = iter;
                MemID = MemData.EventID;

                string idList = MemData.CheckID.Trim();

                string[] sIdList = idList.Split(',');

                foreach (string i in sIdList)
                {
                    // int.Parse needs every comma-separated entry to be a number, so an empty
                    // entry such as the middle one in "1,,2" throws a FormatException.
                    int checkId = int.Parse(i);

                    if (0 < checkId)
                    {
                        // Bits are stored in reverse: id 1 sets bit 31 and id 32 sets bit 0; ids
                        // above 32 fall outside the 32-bit array and Set throws, while zero and
                        // negative ids are ignored.
                        MemCheckID.Set(MAX_ID - checkId, true);
                    }
                }
            }
        }
    }

    public void SetID(int idx_, bool value_)
    {
        MemCheckID.Set(MAX_ID - idx_, value_);
    }

    void Update()
    {

    }
    #endregion
    #region UserFunction
    void OnTriggerEnter(Collider other)
    {
        CTriggerManager.GetInstance.SetTriggerID(MemID);
    }
    void OnTriggerExit(Collider collision)
    {
    }

    #endregion
}
}
