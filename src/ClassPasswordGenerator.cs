using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PasswordDB
{
    /// <summary>
    /// Makes random passwords, checks their strength and keeps a password in a key file.
    /// </summary>
    public class ClassPasswordGenerator
    {
        public static string PASSGEN_FILEEXTENSION_KEY = ".apwk";

        public static string PASSGEN_UPPERCASE = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        public static string PASSGEN_LOWERCASE = "abcdefghijklmnopqrstuvwxyz";
        public static string PASSGEN_NUMBERS = "0123456789";
        public static string PASSGEN_SPECIAL = "!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~";

        public enum PasswordCheck
        {
            UppercaseMissing,
            LowercaseMissing,
            NumbersMissing,
            SpecialMissing,
            TooShort,
            Secure
        }

        private string m_sEncodingName;

        /// <param name="sEncodingName">encoding of key files</param>
        public ClassPasswordGenerator(string sEncodingName)
        {
            m_sEncodingName = sEncodingName;
        }

        /// <summary>
        /// Names each kind of character the password lacks, and TooShort under
        /// ClassTree.TREE_PASSWORD_MINLENGTH; Secure alone when nothing is wrong.
        /// </summary>
        public List<PasswordCheck> CheckPassword(string sPassword)
        {
            List<PasswordCheck> lResult = new List<PasswordCheck>();
            bool bUpper = false, bLower = false, bNumber = false, bSpecial = false;

            foreach (char c in sPassword)
            {
                if (char.IsUpper(c)) bUpper = true;
                else if (char.IsLower(c)) bLower = true;
                else if (char.IsDigit(c)) bNumber = true;
                else bSpecial = true;
            }
            if (!bUpper) lResult.Add(PasswordCheck.UppercaseMissing);
            if (!bLower) lResult.Add(PasswordCheck.LowercaseMissing);
            if (!bNumber) lResult.Add(PasswordCheck.NumbersMissing);
            if (!bSpecial) lResult.Add(PasswordCheck.SpecialMissing);
            if (sPassword.Length < ClassTree.TREE_PASSWORD_MINLENGTH) lResult.Add(PasswordCheck.TooShort);
            if (lResult.Count == 0) lResult.Add(PasswordCheck.Secure);
            return lResult;
        }

        /// <summary>
        /// Random password of the chosen kinds of character; each chosen kind is in it when the
        /// length allows. Empty when no kind is chosen.
        /// </summary>
        public string GeneratePassword(int iLength, bool bUpper, bool bLower, bool bNumbers, bool bSpecial)
        {
            List<string> lKinds = new List<string>();
            if (bUpper) lKinds.Add(PASSGEN_UPPERCASE);
            if (bLower) lKinds.Add(PASSGEN_LOWERCASE);
            if (bNumbers) lKinds.Add(PASSGEN_NUMBERS);
            if (bSpecial) lKinds.Add(PASSGEN_SPECIAL);
            if (lKinds.Count == 0 || iLength <= 0)
                return "";

            string sCharacters = string.Concat(lKinds);
            StringBuilder sbPassword = new StringBuilder();
            byte[] baRandom = new byte[1];
            using (RNGCryptoServiceProvider tRandom = new RNGCryptoServiceProvider())
            {
                do
                {
                    sbPassword.Clear();
                    while (sbPassword.Length < iLength)
                    {
                        tRandom.GetBytes(baRandom);
                        // Values past the last whole multiple are dropped so that every character
                        // is equally likely.
                        if (baRandom[0] < 256 - 256 % sCharacters.Length)
                            sbPassword.Append(sCharacters[baRandom[0] % sCharacters.Length]);
                    }
                } while (iLength >= lKinds.Count && lKinds.Exists(k => sbPassword.ToString().IndexOfAny(k.ToCharArray()) == -1));
            }
            return sbPassword.ToString();
        }

        /// <summary>
        /// Password held in a key file, or "" when it cannot be read.
        /// </summary>
        public string LoadPasswordFile(string sFileName)
        {
            try
            {
                return File.ReadAllText(sFileName, Encoding.GetEncoding(m_sEncodingName));
            }
            catch (Exception)
            {
                return "";
            }
        }

        public bool SavePasswordFile(string sFileName, string sPassword)
        {
            try
            {
                File.WriteAllText(sFileName, sPassword, Encoding.GetEncoding(m_sEncodingName));
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
