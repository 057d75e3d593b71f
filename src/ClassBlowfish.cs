using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

namespace PasswordDB
{
    /// <summary>
    /// Encryption of safes: Blowfish in CBC mode. The coded form is a random 8-byte IV, the plain
    /// length (4 bytes, little-endian) and the cipher blocks. The key is the SHA-256 hash of the
    /// password's bytes in the set charset, so every password, even an empty one, is a key.
    /// </summary>
    public class ClassBlowfish
    {
        private const int BLOCK_SIZE = 8;
        private const int HEAD_SIZE = BLOCK_SIZE + 4;

        private string m_sCharset;

        public ClassBlowfish()
        {
            m_sCharset = Encoding.UTF8.WebName;
        }

        public void SetEncodingCharSet(string sCharset)
        {
            m_sCharset = sCharset;
        }

        public byte[] EncodeStreamToByteArray(byte[] baData, string sPassword)
        {
            byte[] baIV = new byte[BLOCK_SIZE];
            using (RNGCryptoServiceProvider tRandom = new RNGCryptoServiceProvider())
                tRandom.GetBytes(baIV);

            // The padding fills the last block; the kept length drops it again.
            int iPadded = (baData.Length / BLOCK_SIZE + 1) * BLOCK_SIZE;
            byte[] baPlain = new byte[iPadded];
            Array.Copy(baData, baPlain, baData.Length);

            byte[] baResult = new byte[HEAD_SIZE + iPadded];
            Array.Copy(baIV, baResult, BLOCK_SIZE);
            Array.Copy(BitConverter.GetBytes(baData.Length), 0, baResult, BLOCK_SIZE, 4);
            Process(true, baIV, sPassword, baPlain, baResult, HEAD_SIZE);
            return baResult;
        }

        /// <summary>
        /// Gives the plain bytes, or null when the array has no whole block. A wrong password gives
        /// bytes that no table loader accepts.
        /// </summary>
        public byte[] DecodeStreamToByteArray(byte[] baData, string sPassword)
        {
            if (baData == null || baData.Length < HEAD_SIZE + BLOCK_SIZE || (baData.Length - HEAD_SIZE) % BLOCK_SIZE != 0)
                return null;
            int iLength = BitConverter.ToInt32(baData, BLOCK_SIZE);
            if (iLength < 0 || iLength > baData.Length - HEAD_SIZE)
                return null;

            byte[] baIV = new byte[BLOCK_SIZE];
            Array.Copy(baData, baIV, BLOCK_SIZE);
            byte[] baCipher = new byte[baData.Length - HEAD_SIZE];
            Array.Copy(baData, HEAD_SIZE, baCipher, 0, baCipher.Length);
            byte[] baPlain = new byte[baCipher.Length];
            Process(false, baIV, sPassword, baCipher, baPlain, 0);

            byte[] baResult = new byte[iLength];
            Array.Copy(baPlain, baResult, iLength);
            return baResult;
        }

        public bool EncodeStreamToFile(byte[] baData, string sFileName, string sPassword)
        {
            try
            {
                File.WriteAllBytes(sFileName, EncodeStreamToByteArray(baData, sPassword));
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public bool DecodeFileToStream(string sFileName, ref byte[] baData, string sPassword)
        {
            try
            {
                baData = DecodeStreamToByteArray(File.ReadAllBytes(sFileName), sPassword);
            }
            catch (Exception)
            {
                return false;
            }
            return baData != null;
        }

        private void Process(bool bEncrypt, byte[] baIV, string sPassword, byte[] baInput, byte[] baOutput, int iOutputOffset)
        {
            byte[] baKey;
            using (SHA256 tHash = SHA256.Create())
                baKey = tHash.ComputeHash(Encoding.GetEncoding(m_sCharset).GetBytes(sPassword));

            CbcBlockCipher tCipher = new CbcBlockCipher(new BlowfishEngine());
            tCipher.Init(bEncrypt, new ParametersWithIV(new KeyParameter(baKey), baIV));
            for (int i = 0; i < baInput.Length; i += BLOCK_SIZE)
                tCipher.ProcessBlock(baInput, i, baOutput, iOutputOffset + i);
        }
    }
}
