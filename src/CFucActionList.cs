/*
 * Keeps an ordered list of stages, each a multicast delegate of bool-returning actions, and
 * ActionMain runs only the first stage per call. Every action in that stage is invoked; actions
 * returning true are unsubscribed and those returning false run again on the next call. Later
 * stages wait until the first one is empty, so the list works as a queue of action groups.
 */
using UnityEngine;
using System.Collections.Generic;

public class CFucActionList
{

    public delegate bool FUC_ACTION();
    public List<FUC_ACTION> MemFucActionList;

    public CFucActionList()
    {
        MemFucActionList = new List<FUC_ACTION>();
    }

    /// <summary>
    /// Appends a new stage and returns its index, e.g. 2 when two stages already exist; a null list
    /// also returns 0.
    /// </summary>
    public int AddNewFunList(FUC_ACTION AddFuc)
    {
        if ( null == MemFucActionList)
        {
            return 0;
        }

        MemFucActionList.Add(AddFuc);
        return MemFucActionList.Count -1 ;
    }
    public int GetLastNumber()
    {
        return MemFucActionList.Count - 1;
    }

    public void AddNewFirstFucList(FUC_ACTION AddFuc)
    {
        if( null == MemFucActionList)
        {
            return;
        }

        MemFucActionList.Insert(0, AddFuc);
    }

    public void AddIndetFirstFucList(FUC_ACTION AddFuc)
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

    /// <summary>
    /// An index_ at or past Count appends a new stage at the end, not at index_; a negative index_
    /// passes the check and throws at the indexer.
    /// </summary>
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

    public int AddLastFunList(FUC_ACTION AddFuc)
    {
        if (null == MemFucActionList)
        {
            return 0;
        }
        if (MemFucActionList.Count <= 0)
        {
            MemFucActionList.Add(AddFuc);            
        }
        else
        {
            MemFucActionList[MemFucActionList.Count-1] = MemFucActionList[MemFucActionList.Count - 1] + AddFuc;
        }

        return MemFucActionList.Count - 1;        
    }


    public void ActionMain()
    {
        if(null==MemFucActionList)
        {
            return;
        }

        if( MemFucActionList.Count <= 0)
        {
            return;
        }


        // An emptied stage stays as null until this check removes it, so the next stage starts one
        // call after the previous one finished.
        if( MemFucActionList[0] == null)
        {
            MemFucActionList.RemoveAt(0);
            return;
        }

        // GetInvocationList returns a separate array, so subtracting from slot 0 inside the loop
        // does not disturb iteration; e.g. A+B where A returns true leaves only B.
        foreach (FUC_ACTION data in MemFucActionList[0].GetInvocationList())
        {
            if (data())
            {
                MemFucActionList[0] = MemFucActionList[0] - data;
            }
        }
    }

    public void test()
    {
        
        if (null == MemFucActionList)
        {
            return;
        }

        if (MemFucActionList.Count <= 0)
        {
            return;
        }


        if (MemFucActionList[0] != null)
        {
            foreach (FUC_ACTION data in MemFucActionList[0].GetInvocationList())
            {
            }
        }
    }


    public void Clear()
    {
        MemFucActionList.Clear();
    }

}
