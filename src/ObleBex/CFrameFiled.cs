/*
 * Game frame whose only change is setting MemCreateCharName to "-tw".
 */
using UnityEngine;

namespace ObleBex
{
    public class CFrameFiled : CFrameGame
    {
        public CFrameFiled()
            :base()
        {
            MemCreateCharName = "-tw";
        }
    }
}
