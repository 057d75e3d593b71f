using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PasswordDB
{
    /// <summary>
    /// Ordered list of key/value entries, stored as "key=value" lines or, in XML style, as
    /// "&lt;key&gt;value&lt;/key&gt;" lines. A key may repeat; the language strings are such a list
    /// too.
    /// </summary>
    public class ClassInit
    {
        private bool m_bXMLStyle;
        private string m_sCharset;
        private List<KeyValuePair<string, string>> m_lEntries;

        /// <summary>
        /// Index of the entry that EntryGetNextString goes on from.
        /// </summary>
        private int m_iLastIndex;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="bXMLStyle">true = "&lt;key&gt;value&lt;/key&gt;" lines, else "key=value" lines</param>
        /// <param name="sCharset">encoding name of the file</param>
        public ClassInit(bool bXMLStyle, string sCharset)
        {
            m_bXMLStyle = bXMLStyle;
            m_sCharset = sCharset;
            m_lEntries = new List<KeyValuePair<string, string>>();
            m_iLastIndex = -1;
        }

        public void Clear()
        {
            m_lEntries.Clear();
            m_iLastIndex = -1;
        }

        public void EntryAddString(string sKey, string sValue)
        {
            m_lEntries.Add(new KeyValuePair<string, string>(sKey, sValue));
        }

        public void EntryAddBool(string sKey, bool bValue)
        {
            EntryAddString(sKey, bValue ? "1" : "0");
        }

        /// <summary>
        /// First value of the key, or the default when the key is missing.
        /// </summary>
        public string EntryGetString(string sKey, string sDefault)
        {
            m_iLastIndex = -1;
            return EntryGetNextString(sKey, sDefault);
        }

        /// <summary>
        /// Next value of the key after the one read last, or "" at the end.
        /// </summary>
        public string EntryGetNextString(string sKey)
        {
            return EntryGetNextString(sKey, "");
        }

        private string EntryGetNextString(string sKey, string sDefault)
        {
            for (int i = m_iLastIndex + 1; i < m_lEntries.Count; i++)
            {
                if (m_lEntries[i].Key == sKey)
                {
                    m_iLastIndex = i;
                    return m_lEntries[i].Value;
                }
            }
            m_iLastIndex = m_lEntries.Count;
            return sDefault;
        }

        public bool EntryGetBool(string sKey, bool bDefault)
        {
            string sValue = EntryGetString(sKey, bDefault ? "1" : "0");
            return sValue == "1" || sValue.ToLower() == "true";
        }

        /// <summary>
        /// Reads the entries of a file.
        /// </summary>
        /// <param name="sFileName">file</param>
        /// <param name="bAppend">true = add to the entries held, else replace them</param>
        /// <returns>false if the file cannot be read</returns>
        public bool LoadFromFile(string sFileName, bool bAppend)
        {
            string[] saLines;
            try
            {
                saLines = File.ReadAllLines(sFileName, Encoding.GetEncoding(m_sCharset));
            }
            catch (Exception)
            {
                return false;
            }

            if (!bAppend)
                Clear();
            foreach (string sLine in saLines)
            {
                if (m_bXMLStyle)
                {
                    int iEnd = sLine.IndexOf('>');
                    if (!sLine.StartsWith("<") || iEnd < 2)
                        continue;
                    string sKey = sLine.Substring(1, iEnd - 1);
                    string sClose = "</" + sKey + ">";
                    if (!sLine.EndsWith(sClose) || sLine.Length < iEnd + 1 + sClose.Length)
                        continue;
                    EntryAddString(sKey, sLine.Substring(iEnd + 1, sLine.Length - iEnd - 1 - sClose.Length));
                }
                else
                {
                    int iSeparator = sLine.IndexOf('=');
                    if (iSeparator < 1)
                        continue;
                    EntryAddString(sLine.Substring(0, iSeparator), sLine.Substring(iSeparator + 1));
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the entries to a file.
        /// </summary>
        /// <param name="sFileName">file</param>
        /// <param name="bAppend">true = add to the end of the file, else overwrite it</param>
        /// <returns>false if the file cannot be written</returns>
        public bool SaveToFile(string sFileName, bool bAppend)
        {
            StringBuilder sbText = new StringBuilder();
            foreach (KeyValuePair<string, string> tEntry in m_lEntries)
            {
                if (m_bXMLStyle)
                    sbText.Append("<" + tEntry.Key + ">" + tEntry.Value + "</" + tEntry.Key + ">");
                else
                    sbText.Append(tEntry.Key + "=" + tEntry.Value);
                sbText.Append(ClassOptions.PASSDB_LINEFEED);
            }
            try
            {
                if (bAppend)
                    File.AppendAllText(sFileName, sbText.ToString(), Encoding.GetEncoding(m_sCharset));
                else
                    File.WriteAllText(sFileName, sbText.ToString(), Encoding.GetEncoding(m_sCharset));
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
