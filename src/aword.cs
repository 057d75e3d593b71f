/*
 * Converts a 32-bit value between an Int64 field and four big-endian bytes; set one side, then
 * call the matching method to refresh the other.
 */
using System;

namespace PasswordDB
{
    public class aword
    {
        public Int64 dword;
        public word w;
        public aword()
        {
            w = new word();
        }


        public void BytesToDword()
        {
            int temp = 0;
            for (int a = 0; a < w.bytes.Length; a++)
            {
                temp <<= 8;
                temp |= w.bytes[a] & 0xFF;
            }
            // The mask reads the bytes as unsigned, so FF 00 00 01 gives 4278190081 rather than a
            // negative number.
            dword = temp & 0xffffffffL;
        }

        public void DwordToBytes()
        {
            // Only the low 32 bits survive the cast, and bytes[3] receives the least significant
            // byte.
            int temp = (int)dword;
            w.bytes[3] = (byte)(temp & 0xFF);
            temp >>= 8;
            w.bytes[2] = (byte)(temp & 0xFF);
            temp >>= 8;
            w.bytes[1] = (byte)(temp & 0xFF);
            temp >>= 8;
            w.bytes[0] = (byte)(temp);
        }

        public class word
        {
            public byte[] bytes = new byte[4];
           
            public word()
            {
            }
        }
    }
}
