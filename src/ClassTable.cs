using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace PasswordDB
{
    /// <summary>
    /// Table of strings, columns x rows, with a modified flag. It has a binary and a text serial
    /// form; each starts with a mark that its loader checks.
    /// </summary>
    public class ClassTable
    {
        public static string TAB_CSVSEPARATOR = ";";
        public static string TAB_CSVQUOTEMARK = "\"";
        public static string TAB_CSVLINEFEED = "\r\n";

        private static byte[] TAB_STREAM_MARK = { (byte)'P', (byte)'D', (byte)'B', (byte)'T', 1 };
        private static string TAB_STRING_MARK = "PASSDB_TABLE_1";

        private string m_sCharset;
        private int m_iColumns;
        private List<string[]> m_lRows;
        private bool m_bModified;

        public ClassTable(string sCharset)
        {
            m_sCharset = sCharset;
            InitTable(0, 0);
            m_bModified = false;
        }

        #region properties
        public string GetCharset()
        {
            return m_sCharset;
        }

        public void SetCharset(string sCharset)
        {
            m_sCharset = sCharset;
            m_bModified = true;
        }

        public int GetColumns()
        {
            return m_iColumns;
        }

        public int GetRows()
        {
            return m_lRows.Count;
        }

        public bool IsModified()
        {
            return m_bModified;
        }

        public void UnsetModified()
        {
            m_bModified = false;
        }
        #endregion

        #region rows and columns
        /// <summary>
        /// Empties the table and gives it the new size.
        /// </summary>
        public void InitTable(int iColumns, int iRows)
        {
            m_iColumns = iColumns;
            m_lRows = new List<string[]>();
            AddRows(iRows);
        }

        /// <summary>
        /// Gives the table a new size and keeps the cells that fit.
        /// </summary>
        public void RedefineTable(int iColumns, int iRows)
        {
            List<string[]> lOldRows = m_lRows;
            int iOldColumns = m_iColumns;

            InitTable(iColumns, iRows);
            for (int j = 0; j < Math.Min(iRows, lOldRows.Count); j++)
                Array.Copy(lOldRows[j], m_lRows[j], Math.Min(iColumns, iOldColumns));
        }

        public void AddRows(int iCount)
        {
            for (int j = 0; j < iCount; j++)
                m_lRows.Add(NewRow());
            m_bModified = true;
        }

        /// <summary>
        /// Inserts an empty row in front of row iRow.
        /// </summary>
        public bool InsertRow(int iRow)
        {
            if (iRow < 0 || iRow > GetRows())
                return false;
            m_lRows.Insert(iRow, NewRow());
            m_bModified = true;
            return true;
        }

        public bool DeleteRow(int iRow)
        {
            if (iRow < 0 || iRow >= GetRows())
                return false;
            m_lRows.RemoveAt(iRow);
            m_bModified = true;
            return true;
        }

        private string[] NewRow()
        {
            string[] saRow = new string[m_iColumns];
            for (int i = 0; i < m_iColumns; i++)
                saRow[i] = "";
            return saRow;
        }

        /// <summary>
        /// Sorts the rows by the text of one column.
        /// </summary>
        public void TableSort(int iColumn, bool bAscending, bool bNumeric, bool bCaseSensitive)
        {
            StringComparison eComparison = bCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            // OrderBy is a stable sort: rows with equal keys keep their order.
            List<string[]> lSorted = m_lRows.OrderBy(r => r, Comparer<string[]>.Create((a, b) =>
            {
                int iResult;
                long lA, lB;
                if (bNumeric && long.TryParse(a[iColumn], out lA) && long.TryParse(b[iColumn], out lB))
                    iResult = lA.CompareTo(lB);
                else
                    iResult = string.Compare(a[iColumn], b[iColumn], eComparison);
                return bAscending ? iResult : -iResult;
            })).ToList();
            m_lRows = lSorted;
            m_bModified = true;
        }

        /// <summary>
        /// First row at or after iStartRow with a cell that holds the text (bPart) or is the text,
        /// or -1.
        /// </summary>
        public int FindValue(int iStartRow, string sText, bool bPart, bool bCaseSensitive)
        {
            StringComparison eComparison = bCaseSensitive ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase;
            for (int j = Math.Max(iStartRow, 0); j < GetRows(); j++)
            {
                foreach (string sCell in m_lRows[j])
                {
                    if (bPart ? sCell.IndexOf(sText, eComparison) != -1 : string.Equals(sCell, sText, eComparison))
                        return j;
                }
            }
            return -1;
        }
        #endregion

        #region values
        /// <summary>
        /// Cell text, or "" outside the table.
        /// </summary>
        public string GetValue(int iColumn, int iRow)
        {
            if (iColumn < 0 || iColumn >= m_iColumns || iRow < 0 || iRow >= GetRows())
                return "";
            return m_lRows[iRow][iColumn];
        }

        /// <summary>
        /// Sets the cell text; false outside the table.
        /// </summary>
        public bool SetValue(int iColumn, int iRow, string sValue)
        {
            if (iColumn < 0 || iColumn >= m_iColumns || iRow < 0 || iRow >= GetRows())
                return false;
            m_lRows[iRow][iColumn] = sValue ?? "";
            m_bModified = true;
            return true;
        }

        public bool SetValue(int iColumn, int iRow, int iValue)
        {
            return SetValue(iColumn, iRow, iValue.ToString());
        }

        /// <summary>
        /// Cell as a number, 0 when it holds none.
        /// </summary>
        public int GetValueAsInt(int iColumn, int iRow)
        {
            int iValue;
            int.TryParse(GetValue(iColumn, iRow), out iValue);
            return iValue;
        }

        /// <summary>
        /// Cell as raw bytes, one char per byte; null for a cell that holds Base64, so that a
        /// caller can read data stored either way.
        /// </summary>
        public byte[] GetValueAsByteArray(int iColumn, int iRow)
        {
            string sValue = GetValue(iColumn, iRow);
            if (sValue != "" && IsBase64(sValue))
                return null;
            byte[] baData = new byte[sValue.Length];
            for (int i = 0; i < sValue.Length; i++)
                baData[i] = (byte)sValue[i];
            return baData;
        }

        public bool SetValueAsByteArray(int iColumn, int iRow, byte[] baData)
        {
            StringBuilder sbValue = new StringBuilder(baData.Length);
            foreach (byte b in baData)
                sbValue.Append((char)b);
            return SetValue(iColumn, iRow, sbValue.ToString());
        }

        /// <summary>
        /// Cell as Base64, or null when it is not Base64.
        /// </summary>
        public byte[] GetValueAsByteArrayBase64(int iColumn, int iRow)
        {
            string sValue = GetValue(iColumn, iRow);
            if (!IsBase64(sValue))
                return null;
            return Convert.FromBase64String(sValue);
        }

        /// <summary>
        /// True for text as Convert.ToBase64String writes it: whole groups of four characters of
        /// the Base64 alphabet, with at most two "=" at the end and no white space.
        /// </summary>
        private static bool IsBase64(string sValue)
        {
            string sTrimmed = sValue.TrimEnd('=');
            return sValue.Length % 4 == 0 && sValue.Length - sTrimmed.Length <= 2 &&
                sTrimmed.All(c => (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '+' || c == '/');
        }

        public bool SetValueAsByteArrayBase64(int iColumn, int iRow, byte[] baData)
        {
            return SetValue(iColumn, iRow, Convert.ToBase64String(baData));
        }
        #endregion

        #region files
        public bool GetValueAsFile(int iColumn, int iRow, string sFileName)
        {
            return WriteBytesToFile(GetValueAsByteArray(iColumn, iRow), sFileName);
        }

        public bool GetValueAsFileBase64(int iColumn, int iRow, string sFileName)
        {
            return WriteBytesToFile(GetValueAsByteArrayBase64(iColumn, iRow), sFileName);
        }

        public bool GetValueAsLargeFile(int iColumn, int iRow, string sFileName)
        {
            return GetValueAsFile(iColumn, iRow, sFileName);
        }

        public bool GetValueAsLargeFileBase64(int iColumn, int iRow, string sFileName)
        {
            return GetValueAsFileBase64(iColumn, iRow, sFileName);
        }

        /// <summary>
        /// Reads a file raw into a cell.
        /// </summary>
        /// <returns>the byte count, or -1 when the file cannot be read</returns>
        public int SetValueAsLargeFile(int iColumn, int iRow, string sFileName)
        {
            byte[] baData = ReadBytesFromFile(sFileName);
            if (baData == null || !SetValueAsByteArray(iColumn, iRow, baData))
                return -1;
            return baData.Length;
        }

        public int SetValueAsLargeFileBase64(int iColumn, int iRow, string sFileName)
        {
            byte[] baData = ReadBytesFromFile(sFileName);
            if (baData == null || !SetValueAsByteArrayBase64(iColumn, iRow, baData))
                return -1;
            return baData.Length;
        }

        /// <summary>
        /// Writes text in the table's charset.
        /// </summary>
        public bool SaveStringToFile(string sText, string sFileName, bool bAppend)
        {
            try
            {
                if (bAppend)
                    File.AppendAllText(sFileName, sText, Encoding.GetEncoding(m_sCharset));
                else
                    File.WriteAllText(sFileName, sText, Encoding.GetEncoding(m_sCharset));
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private bool WriteBytesToFile(byte[] baData, string sFileName)
        {
            if (baData == null)
                return false;
            try
            {
                File.WriteAllBytes(sFileName, baData);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private byte[] ReadBytesFromFile(string sFileName)
        {
            try
            {
                return File.ReadAllBytes(sFileName);
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region serial forms
        /// <summary>
        /// Binary form: the mark, the column and row counts, then each cell as its length and its
        /// bytes in the charset.
        /// </summary>
        public byte[] SaveToStream()
        {
            Encoding tEncoding = Encoding.GetEncoding(m_sCharset);
            using (MemoryStream tStream = new MemoryStream())
            using (BinaryWriter tWriter = new BinaryWriter(tStream))
            {
                tWriter.Write(TAB_STREAM_MARK);
                tWriter.Write(m_iColumns);
                tWriter.Write(GetRows());
                foreach (string[] saRow in m_lRows)
                {
                    foreach (string sCell in saRow)
                    {
                        byte[] baCell = tEncoding.GetBytes(sCell);
                        tWriter.Write(baCell.Length);
                        tWriter.Write(baCell);
                    }
                }
                tWriter.Flush();
                return tStream.ToArray();
            }
        }

        /// <summary>
        /// Reads the binary form; anything else leaves the table as it was and gives false.
        /// </summary>
        public bool LoadFromStream(byte[] baData)
        {
            Encoding tEncoding = Encoding.GetEncoding(m_sCharset);
            try
            {
                using (BinaryReader tReader = new BinaryReader(new MemoryStream(baData)))
                {
                    byte[] baMark = tReader.ReadBytes(TAB_STREAM_MARK.Length);
                    if (!baMark.SequenceEqual(TAB_STREAM_MARK))
                        return false;
                    int iColumns = tReader.ReadInt32();
                    int iRows = tReader.ReadInt32();
                    // Every cell takes at least its 4-byte length.
                    if (iColumns < 0 || iRows < 0 || (long)iColumns * iRows * 4 > baData.Length)
                        return false;
                    List<string[]> lRows = new List<string[]>();
                    for (int j = 0; j < iRows; j++)
                    {
                        string[] saRow = new string[iColumns];
                        for (int i = 0; i < iColumns; i++)
                        {
                            int iLength = tReader.ReadInt32();
                            if (iLength < 0 || iLength > baData.Length)
                                return false;
                            byte[] baCell = tReader.ReadBytes(iLength);
                            if (baCell.Length != iLength)
                                return false;
                            saRow[i] = tEncoding.GetString(baCell);
                        }
                        lRows.Add(saRow);
                    }
                    if (tReader.BaseStream.Position != baData.Length)
                        return false;
                    m_iColumns = iColumns;
                    m_lRows = lRows;
                }
            }
            catch (Exception)
            {
                return false;
            }
            m_bModified = false;
            return true;
        }

        /// <summary>
        /// Text form: the mark, the column and row counts, then each cell as its length, ":" and
        /// its text.
        /// </summary>
        public string SaveToString()
        {
            StringBuilder sbText = new StringBuilder();
            sbText.Append(TAB_STRING_MARK + "\n" + m_iColumns + "\n" + GetRows() + "\n");
            foreach (string[] saRow in m_lRows)
            {
                foreach (string sCell in saRow)
                    sbText.Append(sCell.Length + ":" + sCell);
            }
            return sbText.ToString();
        }

        /// <summary>
        /// Reads the text form; anything else leaves the table as it was and gives false.
        /// </summary>
        public bool LoadFromString(string sText)
        {
            int iColumns, iRows, iLength;
            if (sText == null)
                return false;
            string[] saHead = sText.Split(new char[] { '\n' }, 4);
            if (saHead.Length != 4 || saHead[0] != TAB_STRING_MARK ||
                !int.TryParse(saHead[1], out iColumns) || !int.TryParse(saHead[2], out iRows) ||
                iColumns < 0 || iRows < 0 || (long)iColumns * iRows * 2 > sText.Length)
                return false;

            string sCells = saHead[3];
            int iPosition = 0;
            List<string[]> lRows = new List<string[]>();
            for (int j = 0; j < iRows; j++)
            {
                string[] saRow = new string[iColumns];
                for (int i = 0; i < iColumns; i++)
                {
                    int iColon = sCells.IndexOf(':', iPosition);
                    if (iColon == -1 || !int.TryParse(sCells.Substring(iPosition, iColon - iPosition), out iLength) ||
                        iLength < 0 || iColon + 1 + iLength > sCells.Length)
                        return false;
                    saRow[i] = sCells.Substring(iColon + 1, iLength);
                    iPosition = iColon + 1 + iLength;
                }
                lRows.Add(saRow);
            }
            if (iPosition != sCells.Length)
                return false;
            m_iColumns = iColumns;
            m_lRows = lRows;
            m_bModified = false;
            return true;
        }
        #endregion
    }
}
