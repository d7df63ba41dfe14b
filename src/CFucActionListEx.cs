/*
 * Variant of the stage queue in CFucActionList: ActionMain reports whether a stage ran and drops
 * an emptied first stage in the same call, so the next stage starts on the following call. Stages
 * can also be inserted at a position, and AddLastFunList only extends an existing last stage.
 */
using UnityEngine;
using System.Collections.Generic;

public class CFucActionListEx
{
    public delegate bool FUC_ACTION();
    public List<FUC_ACTION> MemFucActionList;

    public CFucActionListEx()
    {
        MemFucActionList = new List<FUC_ACTION>();
    }

    public int AddNewFunList(FUC_ACTION AddFuc)
    {
        if (null == MemFucActionList)
        {
            return 0;
        }

        MemFucActionList.Add(AddFuc);
        return MemFucActionList.Count - 1;
    }
    public int GetLastNumber()
    {
        return MemFucActionList.Count - 1;
    }

    /// <summary>
    /// Joins AddFuc to the first stage so it runs with the actions already there, or creates that
    /// stage when the list is empty.
    /// </summary>
    public void AddFirstFucList(FUC_ACTION AddFuc)
    {
        if (null == MemFucActionList)
        {
            return;
        }

        if (MemFucActionList.Count <= 0)
        {
            MemFucActionList.Insert(0, AddFuc);
        }
        else
        {
            MemFucActionList[0] = MemFucActionList[0] + AddFuc;
        }
    }

  
    public void AddIndexFucList(int index_, FUC_ACTION AddFuc)
    {
        if (null == MemFucActionList)
        {
            return;
        }

        if (index_ < MemFucActionList.Count)
        {
            MemFucActionList[index_] = MemFucActionList[index_] + AddFuc;
        }
        else
        {
            MemFucActionList.Add(AddFuc);
        }
    }
    /// <summary>
    /// Inserts a new stage before index_, shifting later stages back one; an index_ at or past
    /// Count appends instead, e.g. index 5 on three stages adds stage 3.
    /// </summary>
    public void InsertFucList(int index_, FUC_ACTION AddFuc)
    {
        if (null == MemFucActionList)
        {
            return;
        }

        if (MemFucActionList.Count <= index_)
        {
            MemFucActionList.Add(AddFuc);
        }
        else
        {
            MemFucActionList.Insert(index_, AddFuc);
        }
    }

    public void DebugTest()
    {
        
    }

    /// <summary>
    /// On an empty list nothing is added and 0 is returned, the same value a one-stage list gives.
    /// </summary>
    public int AddLastFunList(FUC_ACTION AddFuc)
    {
        if (null == MemFucActionList)
        {
            return 0;
        }

        if (MemFucActionList.Count <= 0)
        {
            return 0;
        }

        MemFucActionList[MemFucActionList.Count - 1] = MemFucActionList[MemFucActionList.Count - 1] + AddFuc;

        return MemFucActionList.Count - 1;
    }
    public void DeleteFucList(FUC_ACTION deleteFuc)
    {
        if (null == MemFucActionList)
        {
            return;
        }

        if (MemFucActionList.Count <= 0)
        {
            return;
        }
    }
    /// <summary>
    /// Does nothing on an empty list; otherwise the list becomes null and the methods that check
    /// for null return early from then on.
    /// </summary>
    public void Release()
    {
        if (MemFucActionList.Count <= 0)
        {
            return;
        }
        
        MemFucActionList.Clear();
        MemFucActionList = null;
    }  

    public bool ActionMain()
    {       
        if (null == MemFucActionList)
        {
            return false;
        }

        if (MemFucActionList.Count <= 0)
        {
            return false;
        }

        if (MemFucActionList[0] == null)
        {
            return false;
        }

        // The loop runs over a separate invocation array, so removing finished actions from slot 0
        // does not affect it; the last removal leaves the slot null.
        foreach (FUC_ACTION data in MemFucActionList[0].GetInvocationList())
        {
            if (data())
            {
                MemFucActionList[0] = MemFucActionList[0] - data;
            }                
        }

        if (MemFucActionList[0] == null)
        {
            MemFucActionList.RemoveAt(0);
        }

        return true;
    }
    public void Clear()
    {
        MemFucActionList.Clear();
    }
}
