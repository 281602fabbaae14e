/*
 * Computes a table-driven CRC-32 through the HashAlgorithm pipeline. HashCore folds each byte into
 * the running register m_crc. HashFinal inverts that register, resets it to its start value and
 * returns the four bytes, so one instance can hash again after ComputeHash.
 */
using System.Security.Cryptography;

namespace Jalbeno.Framework.Tools
{
    /// <summary>CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320) as a hash algorithm; the hash is the checksum, big-endian.</summary>
    public class CRC32 : HashAlgorithm
    {
        private static readonly uint[] s_table = CreateTable();
        private uint m_crc = 0xFFFFFFFF;

        public CRC32()
        {
            HashSizeValue = 32;
        }

        public override void Initialize() => m_crc = 0xFFFFFFFF;

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            for (int i = ibStart; i < ibStart + cbSize; i++)
                m_crc = (m_crc >> 8) ^ s_table[(m_crc ^ array[i]) & 0xFF];
        }

        protected override byte[] HashFinal()
        {
            uint crc = ~m_crc;
            m_crc = 0xFFFFFFFF;
            return new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc };
        }

        private static uint[] CreateTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }
    }
}
