// Stand-in for BlowfishNET.BlowfishECB: the Blowfish block cipher (Bruce Schneier, 1993,
// public domain) in ECB mode, written from the published algorithm. Blocks are read as
// two big-endian 32-bit words. P-array and S-boxes start as the fraction digits of pi
// in hexadecimal, computed here with a Machin formula on BigInteger.
using System;
using System.Numerics;

namespace BlowfishNET
{
    public class BlowfishECB
    {
        public const int BLOCK_SIZE = 8;
        const int ROUNDS = 16;

        static uint[] s_piWords;
        static readonly object s_lock = new object();

        uint[] p = new uint[ROUNDS + 2];
        uint[] s0 = new uint[256], s1 = new uint[256], s2 = new uint[256], s3 = new uint[256];

        public BlowfishECB()
        {
        }

        public BlowfishECB(byte[] key, int ofs, int len)
        {
            Initialize(key, ofs, len);
        }

        public void Initialize(byte[] key, int ofs, int len)
        {
            uint[] pi = PiWords();
            Array.Copy(pi, 0, p, 0, ROUNDS + 2);
            Array.Copy(pi, 18, s0, 0, 256);
            Array.Copy(pi, 18 + 256, s1, 0, 256);
            Array.Copy(pi, 18 + 512, s2, 0, 256);
            Array.Copy(pi, 18 + 768, s3, 0, 256);

            if (len > 0)
            {
                int k = 0;
                for (int i = 0; i < ROUNDS + 2; i++)
                {
                    uint w = 0;
                    for (int j = 0; j < 4; j++)
                    {
                        w = (w << 8) | key[ofs + k];
                        k = (k + 1) % len;
                    }
                    p[i] ^= w;
                }
            }

            uint l = 0, r = 0;
            for (int i = 0; i < ROUNDS + 2; i += 2) { EncryptBlock(ref l, ref r); p[i] = l; p[i + 1] = r; }
            foreach (uint[] sb in new[] { s0, s1, s2, s3 })
                for (int i = 0; i < 256; i += 2) { EncryptBlock(ref l, ref r); sb[i] = l; sb[i + 1] = r; }
        }

        public void Invalidate()
        {
            Array.Clear(p, 0, p.Length);
            Array.Clear(s0, 0, 256); Array.Clear(s1, 0, 256); Array.Clear(s2, 0, 256); Array.Clear(s3, 0, 256);
        }

        /// <summary>Encrypts count bytes (whole 8-byte blocks); returns the number of bytes processed.</summary>
        public int Encrypt(byte[] dataIn, int posIn, byte[] dataOut, int posOut, int count)
        {
            return Run(dataIn, posIn, dataOut, posOut, count, true);
        }

        /// <summary>Decrypts count bytes (whole 8-byte blocks); returns the number of bytes processed.</summary>
        public int Decrypt(byte[] dataIn, int posIn, byte[] dataOut, int posOut, int count)
        {
            return Run(dataIn, posIn, dataOut, posOut, count, false);
        }

        int Run(byte[] dataIn, int posIn, byte[] dataOut, int posOut, int count, bool enc)
        {
            int blocks = count / BLOCK_SIZE;
            for (int b = 0; b < blocks; b++)
            {
                int i = posIn + b * BLOCK_SIZE, o = posOut + b * BLOCK_SIZE;
                uint l = (uint)(dataIn[i] << 24 | dataIn[i + 1] << 16 | dataIn[i + 2] << 8 | dataIn[i + 3]);
                uint r = (uint)(dataIn[i + 4] << 24 | dataIn[i + 5] << 16 | dataIn[i + 6] << 8 | dataIn[i + 7]);
                if (enc) EncryptBlock(ref l, ref r); else DecryptBlock(ref l, ref r);
                dataOut[o] = (byte)(l >> 24); dataOut[o + 1] = (byte)(l >> 16); dataOut[o + 2] = (byte)(l >> 8); dataOut[o + 3] = (byte)l;
                dataOut[o + 4] = (byte)(r >> 24); dataOut[o + 5] = (byte)(r >> 16); dataOut[o + 6] = (byte)(r >> 8); dataOut[o + 7] = (byte)r;
            }
            return blocks * BLOCK_SIZE;
        }

        uint F(uint x)
        {
            return ((s0[x >> 24] + s1[(x >> 16) & 0xff]) ^ s2[(x >> 8) & 0xff]) + s3[x & 0xff];
        }

        void EncryptBlock(ref uint l, ref uint r)
        {
            for (int i = 0; i < ROUNDS; i++)
            {
                l ^= p[i];
                r ^= F(l);
                uint t = l; l = r; r = t;
            }
            { uint t = l; l = r; r = t; }
            r ^= p[ROUNDS];
            l ^= p[ROUNDS + 1];
        }

        void DecryptBlock(ref uint l, ref uint r)
        {
            for (int i = ROUNDS + 1; i > 1; i--)
            {
                l ^= p[i];
                r ^= F(l);
                uint t = l; l = r; r = t;
            }
            { uint t = l; l = r; r = t; }
            r ^= p[1];
            l ^= p[0];
        }

        // The first 18 + 4*256 32-bit words of the fractional part of pi.
        static uint[] PiWords()
        {
            lock (s_lock)
            {
                if (s_piWords != null) return s_piWords;
                const int words = 18 + 4 * 256;
                int bits = words * 32 + 64;              // guard bits
                BigInteger one = BigInteger.One << bits;
                BigInteger pi = 16 * ArcCotFixed(5, one) - 4 * ArcCotFixed(239, one);
                BigInteger frac = (pi - 3 * one) >> 64; // words*32 bits of the fraction
                uint[] w = new uint[words];
                BigInteger mask = uint.MaxValue;
                for (int i = words - 1; i >= 0; i--)
                {
                    w[i] = (uint)(frac & mask);
                    frac >>= 32;
                }
                s_piWords = w;
                return w;
            }
        }

        // arctan(1/x) as a fixed-point number scaled by 'one'.
        static BigInteger ArcCotFixed(int x, BigInteger one)
        {
            BigInteger x2 = (BigInteger)x * x;
            BigInteger term = one / x;
            BigInteger sum = term;
            int n = 1;
            bool neg = true;
            while (!term.IsZero)
            {
                term /= x2;
                n += 2;
                BigInteger t = term / n;
                if (neg) sum -= t; else sum += t;
                neg = !neg;
            }
            return sum;
        }
    }
}
