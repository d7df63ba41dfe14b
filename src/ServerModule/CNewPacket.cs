/*
 * Builds, encrypts and reads binary network messages that carry an 8-byte header and then a
 * payload. NetBase supplies helpers that write and read fields prefixed with a two-byte
 * little-endian length. CNewMassage grows its buffer one field at a time through the + operators,
 * and each field goes in at the write cursor m_offset. The - operators read fields back at the
 * read cursor m_suboffset, so fields must be read in the order they were packed. Encript and
 * Decript scramble everything after the header, and SetData loads a received frame before it is
 * decrypted or read.
 */
using LitJson;
using ProtoBuf.Meta;
using UnityEngine;
using System;
using ProtoBuf;
using System.Text;

namespace ServerModule
{
    /// <summary>
    /// Holds static helpers for fields that carry a two-byte little-endian length prefix, plus one
    /// instance reader, Parser.
    /// </summary>
    public class NetBase
    {
        public NetBase() { }

       /// <summary>
       /// Reads a prefixed field as UTF-16 text and moves offset past both the prefix and the text;
       /// the prefix counts bytes, not chars.
       /// </summary>
       public  string Parser(byte[] byte_, ref ushort offset)
        {
            ushort length_ = BitConverter.ToUInt16(byte_, offset);
            offset += 2;
            string return_ = Encoding.Unicode.GetString(byte_, offset, length_);

            offset += length_;
            return return_;

        }

        /// <summary>
        /// Works like CpyByteArray but takes offset by ref and advances it by 2 plus the field
        /// length.
        /// </summary>
        public static byte[] cpybytearray(byte[] byte_, ref ushort offset)
        {
            ushort length = BitConverter.ToUInt16(byte_, offset);
            offset += 2;
            byte[] return_ = new byte[length];
            Array.Copy(byte_, offset, return_, 0, length);

            offset += length;
            return return_;

        }

        /// <summary>
        /// The prefix counts bytes, so a 6-byte prefix yields 3 chars; if the prefix is odd, its
        /// last byte is never read.
        /// </summary>
        public static char[] ParserFromUnicode(byte[] byte_, ref ushort offset)
        {
            ushort length_ = BitConverter.ToUInt16(byte_, offset);
            offset += 2;
            char[] return_ = new char[length_ / 2];
            int cnt = 0;
            for (int i = offset; i < offset + length_; i += 2)
            {
                return_[cnt] = (BitConverter.ToChar(byte_, i));
                cnt += 1;
            }

            offset += length_;
            return return_;

        }

        /// <summary>
        /// Takes offset by value, so the caller must advance its own cursor by 2 plus the returned
        /// length.
        /// </summary>
        public static byte[] CpyByteArray(byte[] byte_, ushort offset)
        {
            ushort Length = BitConverter.ToUInt16(byte_, offset);

            offset = (ushort)(offset + 2);
            byte[] convert = new byte[Length];
            Array.Copy(byte_, offset, convert, 0, Length);
            return convert;
        }

        /// <summary>
        /// Returns a new array holding arr1 and then arr2; neither input is changed.
        /// </summary>
        public static byte[] SumByteArray(byte[] arr1, byte[] arr2)
        {
            byte[] result = new byte[arr1.Length + arr2.Length];
            Array.Copy(arr1, result, arr1.Length);
            Array.Copy(arr2, 0, result, arr1.Length, arr2.Length);
            return result;
        }

        /// <summary>
        /// Writes a two-byte length prefix and then a copy of the data; lengths above 65535 keep
        /// only their low 16 bits.
        /// </summary>
        public static byte[] ByteConvert(byte[] byData)
        {
            byte[] Convert = new byte[byData.Length];
            byte[] Temp = new byte[2];

            // Puts the low byte first, so a 300-byte array gets the prefix 0x2C, 0x01.
            Temp[0] = (Byte)byData.Length;
            Temp[1] = (Byte)(byData.Length >> 8);
            for (int Count = 0; Count < byData.Length; Count++)
            {
                Convert[Count] = byData[Count];
            }
            return SumByteArray(Temp, Convert);
        }
        /// <summary>
        /// Writes one byte per character, and the prefix holds the character count.
        /// </summary>
        public static byte[] ByteConvert(string byData)
        {
            byte[] Convert = new byte[byData.Length];
            byte[] Temp = new byte[2];
            int _Temp = byData.Length;
            byte[] length = BitConverter.GetBytes(_Temp);
            Temp[0] = length[0];
            Temp[1] = length[1];
            for (int Count = 0; Count < byData.Length; Count++)
            {
                // Casting keeps only the low 8 bits of each char, so 'A' becomes 0x41 and the high
                // byte of any char above 255 is lost.
                Convert[Count] = (byte)byData[Count];
            }
            return SumByteArray(Temp, Convert);
        }
        /// <summary>
        /// The prefix holds the byte count, twice the char count, and each char follows as two
        /// bytes in BitConverter order.
        /// </summary>
        public static byte[] ByteConvert(char[] char_)
        {
            byte[] Convert = new byte[char_.Length * 2 + 2];
            byte[] Temp_ = BitConverter.GetBytes((ushort)(char_.Length * 2));
            Convert[0] = Temp_[0];
            Convert[1] = Temp_[1];
            int Count = 2;

            for (int Temp = 0; Temp < char_.Length; Temp++)
            {
                byte[] Temp_2 = BitConverter.GetBytes(char_[Temp]);
                Convert[Count++] = Temp_2[0];
                Convert[Count++] = Temp_2[1];
            }

            return Convert;
        }
    }

    /// <summary>
    /// Holds one message in m_buffer; bytes 0-1 hold the payload length, bytes 6-7 the packet code,
    /// and fields follow from byte 8.
    /// </summary>
    public class CNewMassage
    {
        /// <summary>
        /// Constants for the rolling key that Encript and Decript share; both must use the same
        /// values for a message to round-trip.
        /// </summary>
        const int C1 = 52845;
        const int C2 = 22719;
        const int KEY = 72957;

        /// <summary>
        /// Is null until the first SetAddData or SetData call, and is swapped for a larger array on
        /// every append.
        /// </summary>
        public byte[] m_buffer;
        /// <summary>
        /// Is the write cursor and the used length of m_buffer; it starts at 6 so that the first
        /// appended ushort lands on the packet-code slot.
        /// </summary>
        public ushort m_offset = 6;
        /// <summary>
        /// Is the read cursor for the - operators; it starts at 8, just past the header.
        /// </summary>
        public ushort m_suboffset = 8;

        public CNewMassage()
        {
        }

        /// <summary>
        /// Makes a deep copy of the buffer and both cursors, so later appends or reads on either
        /// object leave the other unchanged; the source must already have a buffer.
        /// </summary>
        public CNewMassage(CNewMassage message_)
        {
            m_buffer = new byte[message_.m_buffer.Length];
            Array.Copy(message_.m_buffer, m_buffer, message_.m_buffer.Length);
            m_offset = message_.m_offset;
            m_suboffset = message_.m_suboffset;
        }
        /// <summary>
        /// Appends the first size bytes of InData and then rewrites the length header as m_offset
        /// minus 8.
        /// </summary>
        public void SetAddData(ushort size, byte[] InData)
        {
            // With no buffer yet, these m_offset bytes stay zero and become the header.
            byte[] pTemp = new byte[m_offset];
            if (m_buffer != null)
            {
                Array.Copy(m_buffer, pTemp, m_offset);
            }
            m_buffer = new byte[m_offset + size];
            Array.Copy(pTemp, m_buffer, m_offset);
            Array.Copy(InData, 0, m_buffer, m_offset, size);
            m_offset += size;

            // After a PACKET code is appended, m_offset is 8 and the length is 0; after an int is
            // added as well it is 12, so the length is 4.
            byte[] length = BitConverter.GetBytes(m_offset - 8);
            m_buffer[0] = length[0];
            m_buffer[1] = length[1];
        }

        /// <summary>
        /// Leaves the 8 header bytes as they are, so the length that SetData reads stays readable
        /// before Decript runs.
        /// </summary>
        public void Encript()
        {
            int key = KEY;
            int SubNum = 8;
            byte[] HashMsg = new byte[m_buffer.Length];

            for (int Count = 0; Count < m_buffer.Length; Count++)
            {
                if (Count < SubNum)
                {
                    HashMsg[Count] = (byte)(m_buffer[Count]);
                }
                else
                {
                    // Shift binds tighter than XOR, and the byte cast keeps the low 8 bits, so the
                    // first payload byte is XORed with 28, from 72957 >> 8 = 284.
                    HashMsg[Count] = (byte)(m_buffer[Count] ^ key >> 8);
                    // The key advances from the encrypted byte, and int overflow wraps, which
                    // gives Decript the same key stream.
                    key = (HashMsg[Count] + key) * C1 + C2;
                }
            }

            Array.Clear(m_buffer, 0, m_buffer.Length);
            Array.Copy(HashMsg, m_buffer, m_buffer.Length);
            return;
        }
        /// <summary>
        /// Reverses Encript by producing the same key stream, since both feed each encrypted byte
        /// into the next key.
        /// </summary>
        public void Decript()
        {

            int key = KEY;
            byte CrypKey = 0;
            int SubNum = 8;
            byte[] HashMsg = new byte[m_buffer.Length];

            for (int Count = 0; Count < m_buffer.Length; Count++)
            {
                if (Count < SubNum)
                {
                    HashMsg[Count] = (byte)(m_buffer[Count]);
                }
                else
                {
                    // The encrypted byte is saved before XOR so that the key update matches the
                    // one Encript made.
                    CrypKey = (m_buffer[Count]);
                    HashMsg[Count] = (byte)(m_buffer[Count] ^ key >> 8);
                    key = (CrypKey + key) * C1 + C2;
                }
            }
            Array.Clear(m_buffer, 0, m_buffer.Length);
            Array.Copy(HashMsg, m_buffer, m_buffer.Length);
        }
        /// <summary>
        /// Resets both cursors and copies one frame out of Data; any bytes past the frame are
        /// ignored.
        /// </summary>
        public void SetData(byte[] Data)
        {
            m_offset = 6;
            m_suboffset = 8;
            
            // A length of 4 makes m_offset 6 + 4 + 2 = 12, the 8-byte header plus the payload, and
            // Data must hold at least that many bytes.
            ushort Length = BitConverter.ToUInt16(Data, 0);
            m_offset += Length;
            m_offset += (2);
            m_buffer = new byte[m_offset];
            Array.Copy(Data, 0, m_buffer, 0, m_offset);
        }

        // The packet code follows the length and the four unused header bytes.
        public PACKET MemPacket { get { return (PACKET)BitConverter.ToUInt16(m_buffer, 6); } }

        // Reads back what FrmClient.Pack wrote, the way it was written: JSON text opens with '{', protobuf never does.
        // Lists and strings that came empty get what Initialize gives them.
        public T GetData<T>()
        {
            byte[] payload = NetBase.CpyByteArray(m_buffer, 8);
            object data = (0 < payload.Length && '{' == payload[0])
                ? JsonMapper.ToObject<T>(Encoding.UTF8.GetString(payload))
                : Serializer.Deserialize<T>(new System.IO.MemoryStream(payload));

            // T needs a parameterless constructor for Activator.CreateInstance.
            if (data is ServerNet.Protocol.Tcp.IProtocol)
            {
                ServerNet.Protocol.Tcp.IProtocol empty = (ServerNet.Protocol.Tcp.IProtocol)Activator.CreateInstance(typeof(T));
                empty.Initialize();
                // GetFields returns only public fields, so properties that come back null are left
                // null.
                foreach (System.Reflection.FieldInfo field in typeof(T).GetFields())
                {
                    if (null == field.GetValue(data))
                        field.SetValue(data, field.GetValue(empty));
                }
            }
            return (T)data;
        }

        /// <summary>
        /// Returns true once the read cursor has reached or passed the end of the written data.
        /// </summary>
        public bool GetEnd()
        {
            if (m_suboffset >= m_offset)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Does the same as NetBase.ParserFromUnicode.
        /// </summary>
        public static char[] ParserFromUnicode(byte[] byte_, ref ushort offset)
        {
            ushort length_ = BitConverter.ToUInt16(byte_, offset);
            offset += 2;
            char[] return_ = new char[length_ / 2];
            int cnt = 0;
            for (int i = offset; i < offset + length_; i += 2)
            {
                return_[cnt] = (BitConverter.ToChar(byte_, i));
                cnt += 1;
            }

            offset += length_;
            return return_;

        }

        #region 패킹


        /// <summary>
        /// Each + operator changes Message in place and returns that same object, so a + b also
        /// changes a.
        /// </summary>
        public static CNewMassage operator +(CNewMassage Message, PACKET Add)       // ushort
        {
            Message.SetAddData(sizeof(ushort), BitConverter.GetBytes((ushort)Add));

            return Message;
        }

        public static CNewMassage operator +(CNewMassage Message, ushort Add)
        {
            Message.SetAddData(sizeof(ushort), BitConverter.GetBytes(Add));

            return Message;
        }
        public static CNewMassage operator +(CNewMassage Message, float Add)
        {
            Message.SetAddData(sizeof(float), BitConverter.GetBytes(Add));


            return Message;
        }

        public static CNewMassage operator +(CNewMassage Message, byte Add)
        {
            Message.SetAddData(sizeof(byte), BitConverter.GetBytes(Add));

            return Message;
        }

        public static CNewMassage operator +(CNewMassage Message, sbyte Add)
        {
            Message.SetAddData(sizeof(byte), BitConverter.GetBytes(Add));

            return Message;
        }
        public static CNewMassage operator +(CNewMassage Message, uint Add)
        {
            Message.SetAddData(sizeof(uint), BitConverter.GetBytes(Add));

            return Message;
        }

        public static CNewMassage operator +(CNewMassage Message, ulong Add)
        {
            Message.SetAddData(sizeof(ulong), BitConverter.GetBytes(Add));

            return Message;
        }

        /// <summary>
        /// A long takes 8 bytes, the same as sizeof(ulong).
        /// </summary>
        public static CNewMassage operator +(CNewMassage Message, long Add)
        {
            Message.SetAddData(sizeof(ulong), BitConverter.GetBytes(Add));

            return Message;
        }
        public static CNewMassage operator +(CNewMassage Message, int Add)
        {
            Message.SetAddData(sizeof(int), BitConverter.GetBytes(Add));

            return Message;
        }
        public static CNewMassage operator +(CNewMassage Message, short Add)
        {
            Message.SetAddData(sizeof(short), BitConverter.GetBytes(Add));

            return Message;
        }
        /// <summary>
        /// The size passed in counts the 2-byte prefix that ByteConvert adds before the data.
        /// </summary>
        public static CNewMassage operator +(CNewMassage Message, byte[] Add)
        {
            Message.SetAddData((ushort)(Add.Length + 2), NetBase.ByteConvert(Add));

            return Message;
        }
        /// <summary>
        /// Packs one byte per char, but the string - operator decodes UTF-16, two bytes per char.
        /// </summary>
        public static CNewMassage operator +(CNewMassage Message, string Add)
        {
            Message.SetAddData((ushort)(Add.Length + 2), NetBase.ByteConvert(Add));

            return Message;
        }
        /// <summary>
        /// Packs two bytes per char plus the prefix; the string - operator can read it back.
        /// </summary>
        public static CNewMassage operator +(CNewMassage Message, char[] Add)
        {
            Message.SetAddData((ushort)(Add.Length * 2 + 2), NetBase.ByteConvert(Add));

            return Message;
        }

        #endregion
        #region 언패킹
        /// <summary>
        /// In every - operator the right operand only picks the overload; its value is ignored.
        /// </summary>
        public static byte operator -(CNewMassage Message, byte Sub)
        {
            byte Temp = Message.m_buffer[Message.m_suboffset];

            Message.m_suboffset += sizeof(byte);

            return Temp;
        }

        public static sbyte operator -(CNewMassage Message, sbyte Sub)
        {
            sbyte Temp = (sbyte)Message.m_buffer[Message.m_suboffset];
            Message.m_suboffset += sizeof(sbyte);
            return Temp;
        }
        /// <summary>
        /// Moves the cursor past the 2-byte prefix and the data that CpyByteArray returns.
        /// </summary>
        public static byte[] operator -(CNewMassage Message, byte[] Sub)
        {
            byte[] Temp = NetBase.CpyByteArray(Message.m_buffer, Message.m_suboffset);
            Message.m_suboffset += (ushort)Temp.Length;
            Message.m_suboffset += 2;
            return Temp;
        }
        public static string operator -(CNewMassage Message, string Sub)
        {
            byte[] Temp = NetBase.CpyByteArray(Message.m_buffer, Message.m_suboffset);
            Message.m_suboffset += (ushort)Temp.Length;
            Message.m_suboffset += 2;
            // Decodes the field as UTF-16 little-endian, two bytes per character.
            return Encoding.Unicode.GetString(Temp, 0, Temp.Length);
        }

        public static ushort operator -(CNewMassage Message, ushort Sub)
        {
            ushort Temp = BitConverter.ToUInt16(Message.m_buffer, Message.m_suboffset);
            Message.m_suboffset += sizeof(ushort);

            return Temp;
        }
        public static int operator -(CNewMassage Message, int Sub)
        {
            int Temp = BitConverter.ToInt32(Message.m_buffer, Message.m_suboffset);
            Message.m_suboffset += sizeof(int);

            return Temp;

        }
        /// <summary>
        /// Reads a ushort and casts it to PACKET, which pairs with the PACKET + operator.
        /// </summary>
        public static PACKET operator -(CNewMassage Message, PACKET Sub)
        {
            ushort Temp = BitConverter.ToUInt16(Message.m_buffer, Message.m_suboffset);
            Message.m_suboffset += sizeof(ushort);

            return (PACKET)Temp;
        }
        public static float operator -(CNewMassage Message, float Sub)
        {
            float Temp = BitConverter.ToSingle(Message.m_buffer, Message.m_suboffset);
            Message.m_suboffset += sizeof(float);

            return Temp;

        }
        public static short operator -(CNewMassage Message, short Sub)
        {
            short Temp = BitConverter.ToInt16(Message.m_buffer, Message.m_suboffset);
            Message.m_suboffset += sizeof(short);

            return Temp;

        }
        public static uint operator -(CNewMassage Message, uint Sub)
        {
            uint Temp = BitConverter.ToUInt32(Message.m_buffer, Message.m_suboffset);
            Message.m_suboffset += sizeof(uint);

            return Temp;
        }

        public static ulong operator -(CNewMassage Message, ulong Sub)
        {
            ulong Temp = BitConverter.ToUInt64(Message.m_buffer, Message.m_suboffset);
            Message.m_suboffset += sizeof(ulong);

            return Temp;
        }
        public static long operator -(CNewMassage Message, long Sub)
        {
            long Temp = BitConverter.ToInt64(Message.m_buffer, Message.m_suboffset);
            Message.m_suboffset += sizeof(long);

            return Temp;
        }
        #endregion

    }
}
