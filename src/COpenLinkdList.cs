/*
 * Keeps INodeWP entries in a doubly linked list sorted by ascending Distance, so the head always
 * holds the smallest distance. Add walks from the head to insert each entry in order. pull unlinks
 * a matching entry and returns its distance, Find searches the list linearly, and GetMinDistance
 * reads the head.
 */
using UnityEngine;

// 정렬된 링크드 리스트입니다.
public class COpenLinkdList 
{
    /// <summary>
    /// Each node links both ways so pull can unlink it without walking the list again.
    /// </summary>
    public class _Node
    {
        public INodeWP Data;
        public _Node Next;
        public _Node Prev;
        public float Distance;
    }

    _Node m_Root;

    public COpenLinkdList()
    {

    }

    public void Clear()
    {
        m_Root = null;
    }

    // 삽입정렬을 수행합니다.
    public void Add(INodeWP Data , float Distance)
    {
        if (m_Root == null)
        {
            m_Root = new _Node();
            m_Root.Data = Data;
            m_Root.Distance = Distance;
            m_Root.Prev = null;
            m_Root.Next = null;
            return;
        }

        _Node _Temp = new _Node();
        _Temp.Data = Data;
        _Temp.Next = null;
        _Temp.Distance = Distance;

        _Node _Now = m_Root;

        // Only a strictly smaller distance becomes the new head. An equal distance falls through
        // and is placed after the head.
        if (Distance < _Now.Distance)
        {
            _Temp.Next   = _Now;
            _Temp.Prev   = null;
            _Now.Prev    = _Temp;
            m_Root       = _Temp; 
            return;
        }

        for (; _Now.Next != null; _Now = _Now.Next)
        {
            // Stops at the node whose successor has an equal or greater distance, and the new node
            // is inserted before that successor. For example, inserting 3 into 1,3,5 gives 1, new
            // 3, old 3, 5.
            if (Distance <= _Now.Next.Distance)
            {
                break;
            }
        }
        
        _Temp.Next = _Now.Next;
        _Temp.Prev = _Now;

        _Now.Next = _Temp;

        if (_Temp.Next != null)
        {
            _Temp.Next.Prev = _Temp;
        }
    }

    /// <summary>
    /// Data must be present in a non-empty list, because the search relies on the stored entries'
    /// Equals and stops only on a match.
    /// </summary>
    public float pull(INodeWP Data)
    {
        _Node _Now = m_Root;

        // 찾는다.
        for (; !_Now.Data.Equals(Data); _Now = _Now.Next) { }

        if (_Now.Prev != null)
        {
            _Now.Prev.Next = _Now.Next;
        }
        else
        {
            // 없다면 Root 다.
            m_Root = _Now.Next;
        }

        if (_Now.Next != null)
        {
            _Now.Next.Prev = _Now.Prev;
        }
        
        return _Now.Distance;
    }

    public INodeWP Find(INodeWP Data)
    {
        // 찾는다.
        for (_Node _Now = m_Root; _Now != null; _Now = _Now.Next)
        {
            if (Data.Equals(_Now.Data))
            {
                return _Now.Data;
            }
        }

        return null;
    }

    /// <summary>
    /// The list must not be empty. The head is the minimum because Add keeps the order ascending.
    /// </summary>
    public INodeWP GetMinDistance()
    {
        return m_Root.Data;
    }
};
