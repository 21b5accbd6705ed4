using System.Text;

namespace common_cs
{
    /// <summary>CRC-32 (IEEE 802.3, polynomial 0xEDB88320) of a text (its ASCII bytes).</summary>
    public static class CRC32
    {
        private static readonly uint[] _table = BuildTable();

        private static uint[] BuildTable()
        {
            uint[] t = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                t[i] = c;
            }
            return t;
        }

        public static uint Compute(byte[] data)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
                crc = _table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }

        public static int Compute(string s)
        {
            return unchecked((int)Compute(Encoding.ASCII.GetBytes(s ?? "")));
        }
    }
}
