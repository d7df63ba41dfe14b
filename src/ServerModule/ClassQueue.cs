/*
 * A fixed ring buffer of 10000 slots that is shared between threads. Push writes at one index and
 * Pop reads at another, each under a lock on the queue, and equal indices mean the queue is empty.
 */
using UnityEngine;
// 현재 외부에 제공되는 기초적인 Data는 BaseStruct.cs에서 참조

namespace ServerModule
{
	public class ClassQueue<TYPE> where TYPE : new()
	{
		public TYPE[]	m_arrData;
		int				m_iArrayMax;
		int				m_iPushPos;
		int				m_iPopPos;
		
		public ClassQueue()
		{
			int lnArraySize = 10000;
			m_arrData = new TYPE[lnArraySize];
			m_iArrayMax = lnArraySize;

			Clear();
		}
		~ClassQueue()
		{
		}

		public void	Clear()
		{
			lock(this)
			{
				m_iPushPos			= 0;
				m_iPopPos			= 0;
			}
		}
		public void Push(TYPE pData)
		{
			lock(this)
			{
				m_arrData[m_iPushPos] = pData;
				m_iPushPos++;
				if (m_iPushPos >= m_iArrayMax)
				{
					m_iPushPos = 0;
				}
			}
		}
        public bool isEmpty()
        {
            if (m_iPopPos == m_iPushPos)
            {
                return true;
            }

            return false;
        }
		public TYPE Pop()
		{
			lock(this)
			{
				TYPE data = new TYPE();
				if(m_iPopPos == m_iPushPos)
				{
					// On an empty queue this returns default(TYPE), which is null for reference
					// types, so callers must check isEmpty or test for null.
					return default(TYPE);
				}

				data = m_arrData[m_iPopPos];
				m_iPopPos++;
				if (m_iPopPos >= m_iArrayMax)
				{
					m_iPopPos = 0;
				}

				return data;
			}
		}
	}
}
