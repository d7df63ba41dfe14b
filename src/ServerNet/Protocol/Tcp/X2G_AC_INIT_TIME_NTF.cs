/*
 * Notice with a result and three DateTime values, server_time, day_init_time and week_init_time,
 * followed by a check byte.
 */
using System;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_AC_INIT_TIME_NTF : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result;
        /// <summary>
        /// Initialize does not touch the DateTime members, so any that the sender leaves unset stay
        /// at DateTime.MinValue.
        /// </summary>
        [ProtoMember(2)]
        public DateTime server_time;
        [ProtoMember(3)]
        public DateTime day_init_time;
        [ProtoMember(4)]
        public DateTime week_init_time;
        [ProtoMember(5)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
