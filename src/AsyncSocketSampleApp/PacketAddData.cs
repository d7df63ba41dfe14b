/*
 * Holds a one-byte type, a time value and an initially empty list of names.
 */
using System;
using System.Collections.Generic;

namespace AsyncSocketSampleApp
{
    public class PacketAddData
    {
        public byte type_ = 0;
        public DateTime Time;
        public List<string> name_ = new List<string>();
        public PacketAddData()
        {
        }
    }
}
