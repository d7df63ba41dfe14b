/*
 * Event arguments that carry a single integer ID, set once by the constructor.
 */
using System;

namespace Effect.Event
{
    public class EffectEndEventArgs : EventArgs
    {
        public EffectEndEventArgs(int id_)
        {
            ID = id_;
        }

        public int ID { get; private set; }
    };
}
