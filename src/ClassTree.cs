/*
 * Stores the entries of a password safe as rows of the inherited ClassTable, one column each for
 * path, user, password, comment, two icon indices, data, data length and two date stamps, and
 * mirrors those rows into a WinForms TreeView. The path column holds the whole location joined by
 * m_csSeparator: a root-level row is a bare name, and a nested row such as "Mail<>Work<>" ends in
 * the separator, so the path helpers split, join and rename these strings. LoadTree,
 * DetachTreeFromFile, SaveTree and AttachTreeToFile move the rows through a ClassBlowfish object,
 * either as a standalone file or appended to the end of another file. Tree nodes built by
 * SetDataToTreeView and the Add…ToTreeView methods carry a ClassTreeData in their Tag that records
 * the row index, and UpdateTreeNodeIndices re-matches those indices to rows by path string after
 * rows move. Export and clipboard methods render rows as text, HTML, or a column-separated line
 * format that SetNodeDataFromClipboardText reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;

namespace PasswordDB
{
  public class ClassTree : ClassTable
  {
    /// <summary>
    /// Column count of rows in older safes; LoadTree compares the loaded width with this 8 and
    /// widens such tables to 10 columns with the same row count, which gives them the two date
    /// columns at indices 8 and 9.
    /// </summary>
    private static int m_ciPassTableWidth_old = 8;
    /// <summary>
    /// Current row width: TREE_COLUMN_COUNT, i.e. 10 columns.
    /// </summary>
    private static int m_ciPassTableWidth = TREE_COLUMN_COUNT;
    #region - static -
    /// <summary>
    /// Joins the parts of a path in the folder column, e.g. "Mail&lt;&gt;Work&lt;&gt;" is the entry
    /// Work inside Mail; two in a row ("&lt;&gt;&lt;&gt;") mean an empty part, which CheckTreeData
    /// repairs.
    /// </summary>
    public static string m_csSeparator = "<>";
    private static char m_csPathSeparator = Path.DirectorySeparatorChar.
      ToString()[0];
    /// <summary>
    /// Baseline DPI for stored column widths: CalcDPIValue scales widths up from it for display and
    /// CalcOriginDPIValue scales them back before saving.
    /// </summary>
    public static int TREE_DPI_DEF = 96;
    #endregion
    #region - enums -
    /// <summary>
    /// Outcome of LoadTree and DetachTreeFromFile: Failed for a missing file, a failed decode or an
    /// exception; WrongPassword when the decoded bytes parse neither as a stream nor as charset
    /// text; DoneWithCorrections when CheckTreeData had to rewrite paths.
    /// </summary>
    public enum LoadResult
    {
      None = 0,
      Done = 1,
      DoneWithCorrections = 2,
      WrongPassword = 3,
      Failed = 4
    } // public enum LoadResult
    #endregion // - enums -
    #region - constants -
    /// <summary>
    /// Values stored in the image column decide how a row is treated everywhere in this class; e.g.
    /// 4 marks a file attachment whose file name sits in the password column and whose bytes sit in
    /// the data column, and 5 marks a row whose data column holds a serialized sub-table.
    /// </summary>
    public const int TREE_ICONINDEX_ADDENTRY = -3;
    public const int TREE_ICONINDEX_FOLDERUP = -2;
    public const int TREE_ICONINDEX_EMPTY = -1;
    public const int TREE_ICONINDEX_FOLDER = 0;
    public const int TREE_ICONINDEX_FOLDER_SELECTED = 1;
    public const int TREE_ICONINDEX_ENTRY = 2;
    public const int TREE_ICONINDEX_KEY = 3;
    public const int TREE_ICONINDEX_FILE = 4;
    public const int TREE_ICONINDEX_TABLE = 5;
    //
    public const int TREE_INDEX_FOLDER = 0;
    /// <summary>
    /// Column positions within each row; the password column doubles as the file name for file
    /// rows, and the data column holds either file bytes or a serialized ClassTable.
    /// </summary>
    public const int TREE_INDEX_USER = 1;
    public const int TREE_INDEX_PASS = 2;
    public const int TREE_INDEX_COMMENT = 3;
    public const int TREE_INDEX_IMAGE = 4;
    public const int TREE_INDEX_IMAGESELECTED = 5;
    public const int TREE_INDEX_DATA = 6;
    public const int TREE_INDEX_DATALEN = 7;
    public const int TREE_INDEX_DATECREATED = 8;
    public const int TREE_INDEX_DATEMODIFIED = 9;
    //
    public const int TREE_COLUMN_COUNT = 10;
    //
    public const int TREE_PASSWORD_MINLENGTH = 8;
    // 
    public static string TREE_EXPORT_TYPE_TXT = ".txt";
    public static string TREE_EXPORT_TYPE_HTML = ".htm";
    /// <summary>
    /// Line of dashes written above and below each entry name in the plain-text export.
    /// </summary>
    public static string TREE_EXPORT_TEXT_HEAD = "--------------------------------------------------------------------------------\r\n";
    /// <summary>
    /// The HTML header is split in two so the document title can be inserted between
    /// TREE_EXPORT_HTML_HEAD and TREE_EXPORT_HTML_HEAD2.
    /// </summary>
    public static string TREE_EXPORT_HTML_HEAD = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\">\r\n<html>\r\n<head>\r\n<title>";
    public static string TREE_EXPORT_HTML_HEAD2 = "</title>\r\n</head>\r\n<body>\r\n";
    public static string TREE_EXPORT_HTML_TAIL = "</body>\r\n</html>";
    //
    public static string TREE_LINEFEED = "\r\n";
    //
    public static string TREE_FILESEPARATOR = Path.DirectorySeparatorChar.ToString();
    //
    public static string TREE_FRIENDLYSEPARATOR = "\\";
    #region --- - - ---
    /// <summary>
    /// Multi-character markers let each row fit on one clipboard line: CR/LF inside user, password
    /// and comment becomes "&lt;;&gt;" and columns are joined by "&lt;|&gt;", and
    /// SetNodeDataFromClipboardText reverses both.
    /// </summary>
    public static string TREE_CLIPBOARD_LINEFEED = "<;>";
    public static string TREE_CLIPBOARD_COLUMNSEPARATOR = "<|>";
    //
    public static string TREE_DATEFORMAT = "yyyy-MM-dd HH:mm:ss";
    // files can be attached to an existing safe - if the end of the attached file
    // contains the string below a valid location of the safe file can be found
    public static string TREE_ATTACHMENTADDED = "PASSDB_ATTACHMENT_ADDED" + (char)0;
    #endregion
    // special row indices
    public static int SPECIAL_ROWS = 3;
    /// <summary>
    /// Sub-tables keep metadata in column 0 of their first three rows: row 0 the column count, row
    /// 1 the row count (header row plus data rows), row 2 the column width; row 3 holds the column
    /// titles and data follows from row 4.
    /// </summary>
    public static int SPECIAL_ROWS_COLUMNS = 0;
    public static int SPECIAL_ROWS_ROWS = 1;
    public static int SPECIAL_ROWS_WIDTH = 2;
    /// <summary>
    /// Width used by GetTableToListView when the stored width is missing, unparsable or not
    /// positive.
    /// </summary>
    public static int SPECIAL_ROWS_WIDTH_DEF = 170;
    #endregion // - Constants -
    #region - members -
    /// <summary>
    /// Tree that mirrors the rows; the selection in this view decides where new nodes and pasted
    /// rows are placed.
    /// </summary>
    private TreeView m_tTreeView;
    /// <summary>
    /// Chooses the serialized form before encryption: true uses the binary SaveToStream bytes,
    /// false the SaveToString text encoded in the table charset.
    /// </summary>
    private bool m_bBinarySaving;
    /// <summary>
    /// Chooses Base64 text or raw bytes for the data column; readers try the chosen form first and
    /// fall back to the other, so a safe written in either mode still reads.
    /// </summary>
    private bool m_bBase64Strings;
    #endregion // - members -
    #region - constructor / destructor -
    /// <summary>
    /// Starts with an empty 10-column table and both binary saving and Base64 data storage switched
    /// on.
    /// </summary>
    public ClassTree(TreeView tTreeView, string sCharset)
      : base(sCharset)
    {
      // No rows yet; rows are added by the Add methods or replaced by a load.
      InitTable(m_ciPassTableWidth, 0);
      m_tTreeView = tTreeView;
      m_bBinarySaving = true;
      m_bBase64Strings = true;
    } // public ClassTree(TreeView tTreeView, string sCharset)
    #endregion // - constructor / destructor -
    #region - methods -
    #region --- properties ---
    public void SetTreeView(TreeView tTreeView)
    {
      m_tTreeView = tTreeView;
    } // public void SetTreeView(TreeView tTreeView)

    public void SetBinarySaveMode(bool bDoSaveBinary)
    {
      m_bBinarySaving = bDoSaveBinary;
    } // public void SetBinarySaveMode(bool bDoSaveBinary)

    public bool GetBinarySaveMode()
    {
      return m_bBinarySaving;
    } // public bool GetBinarySaveMode()

    public void SetBase64StringsMode(bool bDoBase64Strings)
    {
      m_bBase64Strings = bDoBase64Strings;
    } // public void SetBase64StringsMode(bool bDoBase64Strings)

    public bool GetBase64StringsMode()
    {
      return m_bBase64Strings;
    } // public bool GetBase64StringsMode()
    #endregion // --- properties ---
    #region --- files ---
    #region ---- create/load/save ----
    /// <summary>
    /// Discards all rows and clears the modified flag, so a fresh safe is not reported as changed.
    /// </summary>
    public void NewTree()
    {
      RedefineTable(m_ciPassTableWidth, 0);
      UnsetModified();
    } // public void NewTree()

    /// <summary>
    /// Decrypts the file with sPassword, parses the result as binary stream or charset text, widens
    /// 8-column legacy tables, then repairs paths with CheckTreeData.
    /// </summary>
    public LoadResult LoadTree(string sFileName, string sPassword)
    {
      byte[] baFileData = null;
      Encoding tEncoding = Encoding.GetEncoding(GetCharset());
      string sData;

      // read file
      if (!File.Exists(sFileName))
        return LoadResult.Failed;
      try
      {
        ClassBlowfish b = new ClassBlowfish();
        b.SetEncodingCharSet(GetCharset());
        // A false return from the decoder is reported as Failed, not WrongPassword; the password
        // is judged only by whether the decrypted bytes parse.
        if (!b.DecodeFileToStream(sFileName, ref baFileData, sPassword))
          return LoadResult.Failed;

        // ok, there is some data from the file - load it into the list
        if (!LoadFromStream(baFileData))
        {
          // The decrypted bytes were not in the binary layout, so they are tried as text in the
          // table charset; if that also fails the bytes are reported as WrongPassword.
          sData = tEncoding.GetString(baFileData);
          // correct charset?
          if (false == LoadFromString(sData))
            return LoadResult.WrongPassword;
        }

        // Legacy 8-column tables are redefined to 10 columns with their current row count, which
        // adds the two date columns.
        if (GetColumns() == m_ciPassTableWidth_old)
          RedefineTable(m_ciPassTableWidth, GetRows());
      }
      catch (Exception) // exception handling for all unexpected and fatal exceptions
      {
        return LoadResult.Failed;
      } // try...catch (Exception ex)
      GC.Collect();
      // Path repair runs after the try block, so an exception in CheckTreeData reaches the caller
      // instead of turning into Failed.
      if (!CheckTreeData())
        return LoadResult.DoneWithCorrections;
      return LoadResult.Done;
    } // public LoadResult LoadTree(string sFileName, string sPassword)

    /// <summary>
    /// Finds paths containing an empty part ("&lt;&gt;&lt;&gt;") and rewrites them; returns true
    /// when nothing was found. Example: "A&lt;&gt;&lt;&gt;B&lt;&gt;" collapses to
    /// "A&lt;&gt;B&lt;&gt;"; if a row "A" (the parent) exists it keeps that path made unique,
    /// otherwise the row moves to root as "B" made unique.
    /// </summary>
    public bool CheckTreeData()
    {
      string sFolder, s, sg, sUnique;
      string sDoubleSep = m_csSeparator + m_csSeparator;
      bool bFoundDoubles = false;

      for (int i = 0; i < GetRows(); i++)
      {
        // The full stored path, e.g. "A<><>B<>" for entry B whose parent part is empty.
        s = GetCompleteFolder(i);
        if (s.IndexOf(sDoubleSep) != -1)
        {
          bFoundDoubles = true;
          bool bDouble = false;

          // Collapsing the double separator gives the intended path; its parent path is then
          // looked up among the other rows.
          sUnique = s.Replace(sDoubleSep, m_csSeparator);
          sFolder = GetFolder(sUnique);
          for (int j = 0; j < GetRows(); j++)
          {
            if (j != i)
            {
              sg = GetCompleteFolder(j);
              // Root-level paths are stored without a separator, so one is added before comparing
              // with the parent path from GetFolder, which for a root-level parent returns "A<>".
              if (FolderIsRootFolder(sg))
                sg = FolderAddSeparator(sg);
              if (sg == sFolder)
              {
                bDouble = true;
                break;
              } // if (sg == sFolder)
            } // if (j != i)
          } // for (int j = 0; j < GetRows(); j++)

          // With the parent present the collapsed path is kept; without it the entry is taken out
          // of the broken folder and placed at root under its own name.
          if (bDouble)
            sUnique = GetUniqueName(sUnique);
          else
            sUnique = GetUniqueName(GetEntryName(i));
          // GetUniqueName ensures the target path is not used by another row, so CheckDoubleName
          // inside SetFolder does not reject it; for folder rows SetFolder also moves children
          // that start with the old path.
          SetFolder(sUnique, i);
        } // if (s.IndexOf(sDoubleSep) != -1)
      } // for (int i = 0; i < GetRows(); i++)

      return !bFoundDoubles;
    } // public bool CheckTreeData()

    /// <summary>
    /// Reads a safe appended to another file by AttachTreeToFile; the file is parsed from its end:
    /// marker, 4-byte offset of the safe, then at that offset a 4-byte length followed by the
    /// encrypted bytes.
    /// </summary>
    public LoadResult DetachTreeFromFile(string sFileName, string sPassword)
    {
      ClassBlowfish b;
      Encoding tEncoding = Encoding.GetEncoding(GetCharset());

      // read file
      if (!File.Exists(sFileName))
        return LoadResult.Failed;

      try
      {
        b = new ClassBlowfish();
        b.SetEncodingCharSet(GetCharset());
        string s;
        int iIndex, iLength;

        // decode array
        byte[] baBuffer = File.ReadAllBytes(sFileName);
        // The file must be longer than the marker, or there is nothing in front of it to read.
        if (baBuffer.Length <= TREE_ATTACHMENTADDED.Length)
        {
          return LoadResult.Failed;
        }
        byte[] baCheck = new byte[TREE_ATTACHMENTADDED.Length];
        // Copies as many trailing bytes as the marker has characters; AttachTreeToFile writes the
        // marker in the same charset, so the decoded tail contains the marker only when the
        // charset encodes each of its characters as one byte.
        Array.Copy(baBuffer, baBuffer.Length - TREE_ATTACHMENTADDED.Length,
          baCheck, 0, TREE_ATTACHMENTADDED.Length);
        s = tEncoding.GetString(baCheck);
        if (s.IndexOf(TREE_ATTACHMENTADDED) == -1)
        {
          return LoadResult.Failed;
        }
        // Room is also needed for the 4-byte offset that sits directly in front of the marker.
        if (baBuffer.Length <= TREE_ATTACHMENTADDED.Length + (4 * 1))
        {
          return LoadResult.Failed;
        }
        baCheck = new byte[4 * 1];
        Array.Copy(baBuffer, baBuffer.Length - TREE_ATTACHMENTADDED.Length - (4 * 1),
          baCheck, 0, 4 * 1);
        // Little-endian assembly, low byte first: bytes 88 13 00 00 give 0x1388, i.e. 5000, the
        // length of the host file and the position of the length prefix.
        iIndex = (baCheck[3] << 24) | ((baCheck[2] & 0xFF) << 16) |
          ((baCheck[1] & 0xFF) << 8) | (baCheck[0] & 0xFF);
        // Offset 0 would mean there was no host file; the offset plus its 4-byte length prefix
        // must lie inside the buffer.
        if ((iIndex <= 0) || (iIndex + 4 > baBuffer.Length))
        {
          return LoadResult.Failed;
        }
        baCheck = new byte[4 * 1];
        Array.Copy(baBuffer, iIndex, baCheck, 0, 4 * 1);
        // Length of the encrypted block, stored little-endian just like the offset.
        iLength = (baCheck[3] << 24) | ((baCheck[2] & 0xFF) << 16) |
          ((baCheck[1] & 0xFF) << 8) | (baCheck[0] & 0xFF);
        // Negative lengths and lengths running past the end of the buffer, counted from the
        // offset, are rejected before allocating and copying.
        if ((iLength < 0) || (iLength + iIndex > baBuffer.Length))
        {
          return LoadResult.Failed;
        }
        baCheck = new byte[iLength];
        // The encrypted block starts after the 4-byte length prefix.
        Array.Copy(baBuffer, iIndex + 4 * 1, baCheck, 0, iLength);
        // A null result from the decoder is treated as Failed; only a parse failure of decoded
        // bytes becomes WrongPassword.
        baCheck = b.DecodeStreamToByteArray(baCheck, sPassword);
        if (baCheck == null)
          return LoadResult.Failed;

        // ok, there is some data from the file - load it into the list
        if (!LoadFromStream(baCheck))
        {
          s = tEncoding.GetString(baCheck);
          // correct charset?
          if (false == LoadFromString(s))
            return LoadResult.WrongPassword;
        }
      }
      catch (Exception) // exception handling for all unexpected and fatal exceptions
      {
        return LoadResult.Failed;
      } // try...catch (Exception ex)

      return LoadResult.Done;
    } // public LoadResult DetachTreeFromFile(string sFileName, string sPassword)

    /// <summary>
    /// Serializes the rows in the current save mode and lets the ClassBlowfish object encrypt them
    /// into the file; any exception gives false.
    /// </summary>
    public bool SaveTree(string sFileName, string sPassword)
    {
      Encoding tEncoding = Encoding.GetEncoding(GetCharset());
      byte[] baBuffer = null;
      bool bSuccess = false;

      // now we have a list that holds the passwords
      // encode the data
      try
      {
        ClassBlowfish b = new ClassBlowfish();
        b.SetEncodingCharSet(GetCharset());
        // The text form uses the table charset, the same one LoadTree uses to read the text
        // fallback.
        if (m_bBinarySaving)
          baBuffer = SaveToStream();
        else
          baBuffer = tEncoding.GetBytes(SaveToString());
        bSuccess = b.EncodeStreamToFile(baBuffer, sFileName, sPassword);
      }
      catch (Exception) // exception handling for all unexpected and fatal exceptions
      {
        bSuccess = false;
      } // try...catch (Exception ex)
      GC.Collect();
      return bSuccess;
    } // public bool SaveTree(string sFileName, string sPassword)

    /// <summary>
    /// Writes sDestFile as a copy of sSourceFile followed by [4-byte length][encrypted rows][4-byte
    /// offset][marker]; the offset is the host length, so DetachTreeFromFile finds the length
    /// prefix there. Example: a 5000-byte host and 300 encrypted bytes give 5000 + 4 + 300 + 4 +
    /// marker bytes.
    /// </summary>
    public bool AttachTreeToFile(string sSourceFile, string sDestFile, string sPassword)
    {
      ClassBlowfish b = new ClassBlowfish();
      List<byte> lContainer = new List<byte>();
      Encoding tEncoding = Encoding.GetEncoding(GetCharset());
      int iIndex;
      int iLength;
      byte[] baBuffer;
      byte[] baLength = new byte[4 * 1];

      if (!File.Exists(sSourceFile))
      {
        return false;
      }

      b.SetEncodingCharSet(GetCharset());
      try
      {
        baBuffer = File.ReadAllBytes(sSourceFile);
        // The host length is captured before anything is appended, since that is exactly where the
        // length prefix will start.
        iIndex = baBuffer.Length;
        lContainer.AddRange(baBuffer);

        // now get the users buffer
        if (m_bBinarySaving)
          baBuffer = SaveToStream();
        else
          baBuffer = tEncoding.GetBytes(SaveToString());
        baBuffer = b.EncodeStreamToByteArray(baBuffer, sPassword);
        // length of encoded users buffer
        iLength = baBuffer.Length;
        // Little-endian split, low byte first: 300 = 0x012C becomes 2C 01 00 00, the order
        // DetachTreeFromFile reassembles.
        baLength[0] = ((byte)(iLength & 0xFF)); iLength >>= 8;
        baLength[1] = ((byte)(iLength & 0xFF)); iLength >>= 8;
        baLength[2] = ((byte)(iLength & 0xFF)); iLength >>= 8;
        baLength[3] = ((byte)iLength);
        lContainer.AddRange(baLength);
        // users buffer
        lContainer.AddRange(baBuffer);
        // location of embedded safe
        baLength[0] = ((byte)(iIndex & 0xFF)); iIndex >>= 8;
        baLength[1] = ((byte)(iIndex & 0xFF)); iIndex >>= 8;
        baLength[2] = ((byte)(iIndex & 0xFF)); iIndex >>= 8;
        baLength[3] = ((byte)iIndex);
        lContainer.AddRange(baLength);
        // insert identification
        baBuffer = tEncoding.GetBytes(TREE_ATTACHMENTADDED);
        lContainer.AddRange(baBuffer);

        File.WriteAllBytes(sDestFile, lContainer.ToArray());
      }
      catch (Exception) // exception handling for all unexpected and fatal exceptions
      {
        return false;
      }
      return true;
    } // public bool AttachTreeToFile(string sSourceFile, string sDestFile, string sPassword)
    #endregion // ---- create/load/save ----
    #region ---- export ----
    /// <summary>
    /// Writes each row as a text block via GetEntryAsText and, when asked, writes file attachments
    /// beside the export file; any exception returns false.
    /// </summary>
    public bool ExportToTextFile(string sFileName, bool bExportFilesToo)
    {
      string s, sPath, sPath2, sFile, sExt;
      StringBuilder sb = new StringBuilder("");
      int iCount = 0;

      try
      {
        sPath = Path.GetDirectoryName(sFileName);
        // Ensures the directory ends with the platform separator so file names can be appended
        // directly.
        if (sPath[sPath.Length - 1] != TREE_FILESEPARATOR[0])
          sPath += TREE_FILESEPARATOR;

        for (int i = 0; i < GetRows(); i++)
        {
          s = GetEntryAsText(i);
          sb.Append(s);
          if (GetImageIndex(i) == TREE_ICONINDEX_FILE)
          {
            if (bExportFilesToo)
            {
              // The password column of a file row holds the attached file name, which becomes the
              // name of the exported file.
              sFile = Path.GetFileName(GetPassword(i));
              sExt = Path.GetExtension(sFile);
              sFile = sFile.Substring(0, sFile.Length - sExt.Length);
              sPath2 = sPath + sFile + sExt;
              iCount = 0;
              // Avoids overwriting existing files: "a.pdf" is tried first, then "a0.pdf", "a1.pdf"
              // and so on.
              while (File.Exists(sPath2))
              {
                sPath2 = sPath + sFile + iCount.ToString() + sExt;
                iCount++;
              }
              // The data column may be stored in either form, so the preferred reader is tried
              // first and the other one on failure.
              if (m_bBase64Strings)
              {
                if (!GetValueAsFileBase64(TREE_INDEX_DATA, i, sPath2))
                  GetValueAsFile(TREE_INDEX_DATA, i, sPath2);
              }
              else
              {
                if (!GetValueAsFile(TREE_INDEX_DATA, i, sPath2))
                  GetValueAsFileBase64(TREE_INDEX_DATA, i, sPath2);
              }
            } // if (bExportFilesToo)
          } // if (GetImageIndex(i) == TREE_ICONINDEX_FILE)
          // The accumulated text is written after every row, so with zero rows the export file is
          // not written at all.
          SaveStringToFile(sb.ToString(), sFileName, false);
        } // for (int i = 0; i < GetRows(); i++)
      }
      catch (Exception) // exception handling for all unexpected and fatal exceptions
      {
        return false;
      }
      return true;
    } // public bool ExportToTextFile(string sFileName, bool bExportFilesToo)

    /// <summary>
    /// Builds one HTML document titled with the export file name, one table per row via
    /// GetEntryAsHtml, and optionally writes attachments beside it.
    /// </summary>
    public bool ExportToHtmlFile(string sFileName, string sFontName, bool bExportFilesToo)
    {
      string sEntry, sPath, sPath2, sFile, sExt;
      StringBuilder sb = new StringBuilder(TREE_EXPORT_HTML_HEAD + Path.GetFileNameWithoutExtension(sFileName) + TREE_EXPORT_HTML_HEAD2);
      int iCount = 0;
      int iImage;

      try
      {
        sPath = Path.GetDirectoryName(sFileName);
        if (sPath[sPath.Length - 1] != TREE_FILESEPARATOR[0])
          sPath += TREE_FILESEPARATOR;

        for (int i = 0; i < GetRows(); i++)
        {
          iImage = GetImageIndex(i);
          // Reset for each row; a non-empty value tells GetEntryAsHtml that an exported file
          // exists to link to.
          sPath2 = "";
          if (iImage == TREE_ICONINDEX_FILE)
          {
            if (bExportFilesToo)
            {
              sFile = Path.GetFileName(GetPassword(i));
              sExt = Path.GetExtension(sFile);
              sFile = sFile.Substring(0, sFile.Length - sExt.Length);
              sPath2 = sPath + sFile + sExt;
              iCount = 0;
              // Same numbering as the text export: "a.pdf", then "a0.pdf", "a1.pdf" until an
              // unused name is found.
              while (File.Exists(sPath2))
              {
                sPath2 = sPath + sFile + iCount.ToString() + sExt;
                iCount++;
              }
              if (m_bBase64Strings)
              {
                if (!GetValueAsFileBase64(TREE_INDEX_DATA, i, sPath2))
                  GetValueAsFile(TREE_INDEX_DATA, i, sPath2);
              }
              else
              {
                if (!GetValueAsFile(TREE_INDEX_DATA, i, sPath2))
                  GetValueAsFileBase64(TREE_INDEX_DATA, i, sPath2);
              }
            } // if (bExportFilesToo)
          } // if (iImage == TREE_ICONINDEX_FILE)
          sEntry = GetEntryAsHtml(i, sPath2, sFontName, true);
          sb.Append(sEntry);
          // The file is rewritten with the document so far after each row; the last write adds the
          // closing tags.
          SaveStringToFile(sb.ToString(), sFileName, false);
        } // for (int i = 0; i < GetRows(); i++)
        SaveStringToFile(sb.ToString() + TREE_EXPORT_HTML_TAIL, sFileName, false);
      }
      catch (Exception) // exception handling for all unexpected and fatal exceptions
      {
        return false;
      }
      return true;
    } // public bool ExportToHtmlFile(string sFileName, string sFontName, bool bExportFilesToo)
    #endregion // ---- export ----
    #region ---- TreeView ----
    /// <summary>
    /// Builds tree nodes from the rows, last row first, under tRoot or the view roots; each node
    /// gets a ClassTreeData with name, path, row index and icons. With bAllowAdd false an existing
    /// node of the same text and icon only gets its data replaced; tFinalRoot receives the node
    /// created under tRoot, or at top level when bAllowAdd is set.
    /// </summary>
    public bool SetDataToTreeView(TreeNode tRoot, ref TreeNode tFinalRoot,
      bool bAllowAdd, bool bClearTree)
    {
      ClassTreeData tNodeData = null;
      ClassTreeData tParentNodeData = null;
      TreeNode tSubParent, tSubParent2, tSubParent3;
      string sFolder, sParent, sParent2;
      string sStrip = "";
      string sSeparator = "";

      // Removing the custom sorter before Sort() makes the view order nodes by text, and
      // BeginUpdate holds redraws until all nodes are in place.
      m_tTreeView.TreeViewNodeSorter = null;
      m_tTreeView.BeginUpdate();
      if (bClearTree)
        m_tTreeView.Nodes.Clear();
      // add all entries to the treeview
      m_tTreeView.Sort();
      try
      {
        bool bFound;
        int iSlash;
        // Rows are processed from the last to the first; the rename handling below applies only to
        // the first processed row, i == GetRows() - 1.
        for (int i = GetRows() - 1; i >= 0; i--)
        {
          tNodeData = new ClassTreeData();
          sFolder = GetCompleteFolder(i);
          tNodeData.Name = GetEntryName(i);
          tNodeData.Folder = sFolder;
          tNodeData.RowIndex = i;
          tNodeData.ImageIndex = GetImageIndex(i);
          tNodeData.SelectedImageIndex = GetImageIndexSelected(i);
          // Root-level rows become nodes directly at the starting level; nested rows take the
          // branch below that walks each path part.
          if (FolderIsRootFolder(sFolder))
          {
            // Once the first row caused its top folder to be renamed, every later path has that
            // top part (sStrip) replaced by the unique name (sSeparator); the separator is added
            // before replacing and stripped again so a bare root name matches too.
            if (sSeparator != "")
            {
              sFolder = FolderAddSeparator(sFolder);
              sFolder = sFolder.Replace(sStrip, sSeparator);
              sFolder = sFolder.Substring(0, sFolder.Length - m_csSeparator.Length);
            }

            // create a node for the root layer if it doesn't exist yet
            if (tRoot != null)
              tSubParent = tRoot;
            else
            {
              tSubParent = null;
              if (m_tTreeView.Nodes.Count > 0)
                tSubParent = m_tTreeView.Nodes[0];
            }

            // The start node is searched forward via NextNode and then backward via PrevNode,
            // covering siblings on both sides; bFound is only set when adding is not allowed.
            bFound = false;
            tSubParent3 = tSubParent;
            while (tSubParent3 != null)
            {
              if (tSubParent3.Text == sFolder)
              {
                if (tSubParent3.ImageIndex == tNodeData.ImageIndex)
                {
                  if (false == bAllowAdd)
                    bFound = true;
                  break;
                }
              }
              tSubParent3 = tSubParent3.NextNode;
            }

            if (!bFound)
            {
              tSubParent3 = tSubParent;
              while (tSubParent3 != null)
              {
                if (tSubParent3.Text == sFolder)
                {
                  if (tSubParent3.ImageIndex == tNodeData.ImageIndex)
                  {
                    if (false == bAllowAdd)
                      bFound = true;
                    break;
                  }
                }
                tSubParent3 = tSubParent3.PrevNode;
              }
            }

            // A matching node keeps its place and takes the row's data, so reloading does not
            // duplicate nodes.
            if (bFound)
            {
              ((ClassTreeData)tSubParent3.Tag).CopyFromSource(tNodeData);
            }
            else
            {
              if (tRoot != null)
              {
                tSubParent2 = tRoot.Nodes.Add(sFolder);
                tSubParent2.Tag = tNodeData;
                tFinalRoot = tSubParent2;
              }
              else
              {
                tSubParent2 = m_tTreeView.Nodes.Add(sFolder);
                tSubParent2.Tag = tNodeData;
                if (bAllowAdd)
                  tFinalRoot = tSubParent2;
              }
              tSubParent2.ImageIndex = tNodeData.ImageIndex;
              tSubParent2.SelectedImageIndex = tNodeData.SelectedImageIndex;
            }
          }
          else
          {
            // Nested path: each part before the last becomes or finds a folder node, and the final
            // part becomes the entry node.
            sParent = sFolder;
            if (sSeparator != "")
              sParent = sParent.Replace(sStrip, sSeparator);
            // store the original entry data
            iSlash = sParent.IndexOf(m_csSeparator);
            // create a folder for every subfolder in the folder hierarchy (if it doesn't exist yet)
            if (tRoot != null)
              tSubParent = tRoot;
            else
            {
              tSubParent = null;
              if (m_tTreeView.Nodes.Count > 0)
                tSubParent = m_tTreeView.Nodes[0];
            }
            int i2;
            bool bTopmost = true;
            // Consumes one path part per pass; iSlash becomes -1 once no separator is left.
            while (iSlash != -1)
            {
              i2 = sParent.IndexOf(m_csSeparator);
              // A separator that is not the trailing one marks an intermediate folder part; the
              // trailing one leaves only the entry name, handled in the else branch.
              if ((i2 != -1) && (i2 != sParent.Length - m_csSeparator.Length))
              {
                sParent2 = sParent.Substring(0, i2);
                // An empty tree has no start node, so the first folder node is created at the top
                // level (or under tRoot).
                if (tSubParent == null)
                {
                  tParentNodeData = new ClassTreeData();
                  if (tRoot != null)
                  {
                    tSubParent = tRoot.Nodes.Add(sParent2);
                    tFinalRoot = tSubParent;
                  }
                  else
                  {
                    tSubParent = m_tTreeView.Nodes.Add(sParent2);
                  }
                  tSubParent.Tag = tParentNodeData;
                  tSubParent.ImageIndex = ClassTree.TREE_ICONINDEX_FOLDER;
                  tSubParent.SelectedImageIndex = ClassTree.TREE_ICONINDEX_FOLDER_SELECTED;
                }
                else
                {
                  // look in all current nodes for the subfolder
                  if (bTopmost)
                    tSubParent2 = tSubParent;
                  else
                    tSubParent2 = tSubParent.FirstNode;
                  bFound = false;
                  while (tSubParent2 != null)
                  {
                    if (tSubParent2.Text == sParent2)
                    {
                      bFound = true;
                      break;
                    }
                    tSubParent2 = tSubParent2.NextNode;
                  }
                  if (!bFound)
                  {
                    if (bTopmost)
                      tSubParent2 = tSubParent;
                    else
                      tSubParent2 = tSubParent.FirstNode;
                    while (tSubParent2 != null)
                    {
                      if (tSubParent2.Text == sParent2)
                      {
                        bFound = true;
                        break;
                      }
                      tSubParent2 = tSubParent2.NextNode;
                    }
                  }
                  // When the first processed row's folder part already exists, a unique sibling
                  // name is chosen and remembered, so this row and the rows that follow go into a
                  // new folder instead of merging.
                  if ((i == GetRows() - 1) && bFound)
                  {
                    sStrip = sParent2 + m_csSeparator;
                    sParent2 = GetUniqueName(tSubParent2, false); // unique name as seen from parent
                    sSeparator = sParent2 + m_csSeparator; // unique name with separator
                    bFound = false;
                  }

                  if (!bFound)
                  {
                    tParentNodeData = new ClassTreeData();
                    if (!bTopmost)
                    {
                      tSubParent2 = tSubParent.Nodes.Add(sParent2);
                    }
                    else
                    {
                      // Top-level parts are added as siblings of the start node: under its parent,
                      // or at the view roots when it has none.
                      if (tSubParent.Parent != null)
                        tSubParent2 = tSubParent.Parent.Nodes.Add(sParent2);
                      else
                        tSubParent2 = m_tTreeView.Nodes.Add(sParent2);
                    }
                    tSubParent2.Tag = tParentNodeData;
                    tSubParent2.ImageIndex = ClassTree.TREE_ICONINDEX_FOLDER;
                    tSubParent2.SelectedImageIndex = ClassTree.TREE_ICONINDEX_FOLDER_SELECTED;
                  }
                  // The found or created folder becomes the parent for the next path part.
                  tSubParent = tSubParent2;
                }
              }
              else
              {
                // Last part: the trailing separator is removed, leaving the entry name, e.g.
                // "Work<>" gives "Work".
                sParent2 = sParent.Substring(0, sParent.Length - m_csSeparator.Length);
                // look in all current nodes for the subfolder
                tSubParent2 = tSubParent.FirstNode;
                bFound = false;
                while (tSubParent2 != null)
                {
                  if (tSubParent2.Text == sParent2)
                  {
                    bFound = true;
                    break;
                  }
                  tSubParent2 = tSubParent2.NextNode;
                }
                if (!bFound)
                {
                  tSubParent2 = tSubParent.FirstNode;
                  while (tSubParent2 != null)
                  {
                    if (tSubParent2.Text == sParent2)
                    {
                      bFound = true;
                      break;
                    }
                    tSubParent2 = tSubParent2.PrevNode;
                  }
                }
                // An existing child with that name takes over the row data; otherwise a new child
                // node is added.
                if (bFound)
                {
                  ((ClassTreeData)tSubParent2.Tag).CopyFromSource(tNodeData);
                }
                else
                {
                  tSubParent2 = tSubParent.Nodes.Add(sParent2);
                  tSubParent2.Tag = tNodeData;
                }
                tSubParent2.ImageIndex = tNodeData.ImageIndex;
                tSubParent2.SelectedImageIndex = tNodeData.SelectedImageIndex;
                tSubParent = tSubParent2;
              }
              // Drops the consumed part and its separator, e.g. "A<>B<>" becomes "B<>".
              sParent = sParent.Substring(iSlash + m_csSeparator.Length, sParent.Length - (iSlash + m_csSeparator.Length));
              iSlash = sParent.IndexOf(m_csSeparator);
              bTopmost = false;
            }
          }
        }
      }
      catch (Exception) // exception handling for all unexpected and fatal exceptions
      {
        // The update lock is released on failure too, so the view is not left without redraws.
        m_tTreeView.EndUpdate();
        return false;
      }
      // all entries are added
      m_tTreeView.EndUpdate();
      GC.Collect();
      return true;
    } // public bool SetDataToTreeView(TreeNode tRoot, ref TreeNode tFinalRoot, bool bAllowAdd, bool bClearTree)

    /// <summary>
    /// Attaches entry data to a node, falling back to the selected node when none is given; false
    /// when neither exists.
    /// </summary>
    private bool SetEntryDataToTreeNode(TreeNode tNode, ClassTreeData tNodeData)
    {
      bool bSuccess = false;
      if (tNode == null)
        tNode = m_tTreeView.SelectedNode;
      if (tNode != null)
      {
        tNode.Tag = tNodeData;
        bSuccess = true;
      }
      return bSuccess;
    } // private bool SetEntryDataToTreeNode(TreeNode tNode, ClassTreeData tNodeData)
    /// <summary>
    /// Reads the ClassTreeData from the given node or, when null, from the selected node; null when
    /// neither exists.
    /// </summary>
    public ClassTreeData GetSelectedDataFromTreeNode(TreeNode tNode)
    {
      ClassTreeData tNodeData = null;
      if (tNode == null)
        tNode = m_tTreeView.SelectedNode;
      if (tNode != null)
      {
        tNodeData = (ClassTreeData)tNode.Tag;
      }
      return tNodeData;
    } // public ClassTreeData GetSelectedDataFromTreeNode(TreeNode tNode)
    #endregion // ---- TreeView ----
    #endregion // --- files ---
    #region --- helper methods ---
    /// <summary>
    /// Escapes angle brackets before adding "&lt;br&gt;" so the inserted tag is not escaped:
    /// "a&lt;b\r\n" becomes "a&amp;lt;b&lt;br&gt;\r\n".
    /// </summary>
    public string ExtractConvertToHtml(string sText)
    {
      return sText.Replace(">", "&gt;").Replace("<", "&lt;").Replace("\r", "<br>\r");
    } // public string ExtractConvertToHtml(string sText)

    /// <summary>
    /// Tells whether sEntry is a direct child of sRoot. An empty root accepts paths without a
    /// separator; "A&lt;&gt;B&lt;&gt;" under "A&lt;&gt;" gives true, since the separator after "B"
    /// is the last one, while "A&lt;&gt;B&lt;&gt;C&lt;&gt;" gives false.
    /// </summary>
    public bool CompareFolder(string sEntry, string sRoot)
    {
      if (sRoot == null || sRoot.Length == 0)
      {
        if (sEntry.IndexOf(m_csSeparator) == -1)
          return true;
        return false;
      }
      if (sEntry.Equals(sRoot))
        return false;
      if (sEntry.IndexOf(sRoot) == 0)
      {
        int i = sEntry.IndexOf(m_csSeparator, sRoot.Length);
        if (sEntry.IndexOf(m_csSeparator, i + 1) == -1)
          return true;
        return false;
      }
      return false;
    } // public bool CompareFolder(string sEntry, string sRoot)

    /// <summary>
    /// The raw path column value, separators included.
    /// </summary>
    public string GetCompleteEntryName(int iIndex)
    {
      return GetValue(TREE_INDEX_FOLDER, iIndex);
    } // public string GetCompleteEntryName(int iIndex)

    /// <summary>
    /// Same parent with a new last part: row "A&lt;&gt;B&lt;&gt;" and name "C" give
    /// "A&lt;&gt;C&lt;&gt;"; a root-level row just gives the new name.
    /// </summary>
    public string GetReplacedEntryName(int iIndex, string sNewName)
    {
      string sReplacedName = GetFolder(iIndex);
      if (sReplacedName == null || sReplacedName.Length == 0)
        return sReplacedName + sNewName;
      return sReplacedName + m_csSeparator + sNewName + m_csSeparator;
    } // public string GetReplacedEntryName(int iIndex, string sNewName)

    public string GetEntryName(int iIndex)
    {
      string sEntryName = GetValue(TREE_INDEX_FOLDER, iIndex);
      return GetEntryNameByFolder(sEntryName);
    } // public string GetEntryName(int iIndex)

    /// <summary>
    /// Last path part: "A&lt;&gt;B&lt;&gt;C&lt;&gt;" gives "C"; a root-level name is returned
    /// unchanged.
    /// </summary>
    public string GetEntryNameByFolder(string sFolder)
    {
      string sString = sFolder;
      if (FolderIsRootFolder(sFolder))
        return sFolder;
      sString = FolderRemoveSeparator(sString);
      int iSlash = sString.LastIndexOf(m_csSeparator);
      if (iSlash > 0)
      {
        sString = sString.Substring(iSlash + m_csSeparator.Length, sString.Length - (iSlash + m_csSeparator.Length));
      }
      return sString;
    } // public string GetEntryNameByFolder(string sFolder)

    /// <summary>
    /// Parent path without trailing separator: "A&lt;&gt;B&lt;&gt;C&lt;&gt;" gives "A&lt;&gt;B"; a
    /// root-level row gives "".
    /// </summary>
    public string GetFolder(int iIndex)
    {
      string sEntryName = GetValue(TREE_INDEX_FOLDER, iIndex);
      string sFolder = sEntryName;

      if (FolderIsRootFolder(sEntryName) == false)
      {
        sFolder = FolderRemoveSeparator(sFolder);
        int iSlash = sFolder.LastIndexOf(m_csSeparator);
        if (iSlash > 0)
          sFolder = sFolder.Substring(0, iSlash);
        sEntryName = sFolder;
      }
      else // root folder
        sEntryName = "";
      return sEntryName;
    } // public string GetFolder(int iIndex)

    /// <summary>
    /// Parent path for a path string; a root-level parent gets a trailing separator:
    /// "A&lt;&gt;B&lt;&gt;" gives "A&lt;&gt;", "A&lt;&gt;B&lt;&gt;C&lt;&gt;" gives "A&lt;&gt;B",
    /// and a root-level input "X" gives "X&lt;&gt;".
    /// </summary>
    public string GetFolder(string sEntryName)
    {
      string sFolder = sEntryName;
      int iSlash;

      if (FolderIsRootFolder(sFolder))
        return FolderAddSeparator(sFolder);
      sFolder = FolderRemoveSeparator(sFolder);
      iSlash = sFolder.LastIndexOf(m_csSeparator);
      if (iSlash > 0)
        sFolder = sFolder.Substring(0, iSlash);
      if (FolderIsRootFolder(sFolder))
        return FolderAddSeparator(sFolder);
      return sFolder;
    } // public string GetFolder(string sEntryName)

    public string GetCompleteFolder(int iIndex)
    {
      return GetValue(TREE_INDEX_FOLDER, iIndex);
    } // public string GetCompleteFolder(int iIndex)

    /// <summary>
    /// Root folder gives the bare name; otherwise the folder, which should end in the separator, is
    /// joined with the name and closed: "A&lt;&gt;" and "B" give "A&lt;&gt;B&lt;&gt;".
    /// </summary>
    public string BuildEntryPath(string sFolder, string sEntryName)
    {
      if (FolderIsRootFolder(sFolder))
        return sEntryName;
      return FolderAddSeparator(sFolder + sEntryName);
    } // public string BuildEntryPath(string sFolder, string sEntryName)

    /// <summary>
    /// Parent path with trailing separator: "A&lt;&gt;B&lt;&gt;C&lt;&gt;" gives
    /// "A&lt;&gt;B&lt;&gt;"; a root-level input "X" gives "X&lt;&gt;", which DeleteEntry relies on.
    /// </summary>
    public string GetPath(string sEntryName)
    {
      string sPath = sEntryName;
      int iSlash;

      if (FolderIsRootFolder(sPath))
      {
        return FolderAddSeparator(sPath);
      }
      sPath = FolderRemoveSeparator(sPath);
      // now strip the last item separated by the separator
      iSlash = sPath.LastIndexOf(m_csSeparator);
      if (iSlash > 0)
        sPath = sPath.Substring(0, iSlash);
      return FolderAddSeparator(sPath);
    } // public string GetPath(string sEntryName)

    /// <summary>
    /// Display form with a leading friendly separator: "A&lt;&gt;B" with "\\" gives "\\A\\B"; an
    /// empty folder gives just the separator.
    /// </summary>
    public string GetFolderFriendly(string sFolder, string sFriendlySeparator)
    {
      string s = sFriendlySeparator;
      if (sFolder != null && sFolder.Length != 0)
        s += sFolder.Replace(m_csSeparator, sFriendlySeparator);
      return s;
    } // public string GetFolderFriendly(string sFolder, string sFriendlySeparator)

    /// <summary>
    /// Strips one trailing separator if present; other strings are returned unchanged.
    /// </summary>
    private string FolderRemoveSeparator(string sFolder)
    {
      string sNewFolder = sFolder;
      if (FolderHasTrailingSeparator(sFolder))
        sNewFolder = sNewFolder.Substring(0, sNewFolder.Length -
          m_csSeparator.Length);
      return sNewFolder;
    } // private string FolderRemoveSeparator(string sFolder)

    private string FolderAddSeparator(string sFolder)
    {
      string sNewFolder = sFolder;
      if (FolderHasTrailingSeparator(sFolder) == false)
      {
        sNewFolder += m_csSeparator;
      }
      return sNewFolder;
    } // private string FolderAddSeparator(string sFolder)

    /// <summary>
    /// True only when the last occurrence of the separator ends the string, e.g. "A&lt;&gt;" but
    /// not "A&lt;&gt;B"; strings shorter than the separator give false.
    /// </summary>
    private bool FolderHasTrailingSeparator(string sFolder)
    {
      if (sFolder == "" ||
        sFolder.Length < m_csSeparator.Length)
      {
        return false;
      }
      int iSlashIndex = sFolder.LastIndexOf(m_csSeparator);
      return (iSlashIndex == sFolder.Length - m_csSeparator.Length);
    } // private bool FolderHasTrailingSeparator(string sFolder)

    /// <summary>
    /// Root level means no separator anywhere; the empty string also counts as root.
    /// </summary>
    private bool FolderIsRootFolder(string sFolder)
    {
      if (sFolder == "" || sFolder.Length < m_csSeparator.Length)
      {
        return true;
      }
      int iSlashIndex = sFolder.IndexOf(m_csSeparator);
      return (iSlashIndex == -1);
    } // private bool FolderIsRootFolder(string sFolder)

    /// <summary>
    /// Replaces sOldFolder only when it is a prefix: "A&lt;&gt;B&lt;&gt;" with "A&lt;&gt;" and
    /// "Z&lt;&gt;" gives "Z&lt;&gt;B&lt;&gt;"; other entries are returned unchanged.
    /// </summary>
    private string FolderRename(string sEntry, string sOldFolder, string sNewFolder)
    {
      int i = sEntry.IndexOf(sOldFolder);
      if (i != 0)
        return sEntry;
      return sEntry.Substring(0, i) + sNewFolder +
        sEntry.Substring(i + sOldFolder.Length);
    } // private string FolderRename(string sEntry, string sOldFolder, string sNewFolder)

    /// <summary>
    /// A path with exactly one separator, i.e. a first-level item such as "B&lt;&gt;", loses it and
    /// becomes the root-level form "B"; deeper paths and strings without a separator stay as they
    /// are.
    /// </summary>
    private string CorrectRootFolder(string sFolder)
    {
      string sRootFolder = sFolder;

      if (sFolder == "")
        return sRootFolder;
      if (sFolder.IndexOf(m_csSeparator) == sFolder.LastIndexOf(m_csSeparator))
      {
        sRootFolder = FolderRemoveSeparator(sFolder);
      }
      return sRootFolder;
    } // private string CorrectRootFolder(string sFolder)

    /// <summary>
    /// Rejects any path already used by some row. A non-folder row just takes the new path; for a
    /// folder, the old and new paths are compared with a trailing separator so renaming "A" to "Z"
    /// turns "A&lt;&gt;B&lt;&gt;" into "Z&lt;&gt;B&lt;&gt;" but leaves "AB&lt;&gt;" alone.
    /// </summary>
    public bool SetFolder(string sFolder, int iIndex)
    {
      int iImageIndex = GetImageIndex(iIndex);

      if (CheckDoubleName(sFolder))
        return false;

      if (iImageIndex != TREE_ICONINDEX_FOLDER)
      {
        SetValue(TREE_INDEX_FOLDER, iIndex, sFolder);
      }
      else // iIndex image is a folder
      {
        string sFolderOld, sEntry;
        string sFolderRaw;
        string sFolderRawNew;

        sFolderRaw = GetValue(TREE_INDEX_FOLDER, iIndex);
        if (FolderIsRootFolder(sFolderRaw))
          sFolderRaw = FolderAddSeparator(sFolderRaw);

        SetValue(TREE_INDEX_FOLDER, iIndex, sFolder);

        sFolderRawNew = sFolder;
        if (FolderIsRootFolder(sFolderRawNew))
          sFolderRawNew = FolderAddSeparator(sFolderRawNew);

        // Every row starting with the old folder path is rewritten, carrying the whole subtree
        // along; only the renamed row gets a new modified date.
        for (int i = 0; i < GetRows(); i++)
        {
          sEntry = GetValue(TREE_INDEX_FOLDER, i);
          if (sEntry.IndexOf(sFolderRaw) == 0)
          {
            sFolderOld = FolderRename(sEntry, sFolderRaw, sFolderRawNew);
            SetValue(TREE_INDEX_FOLDER, i, sFolderOld);
          }
        }
      } // iIndex image is a folder
      SetDateModified(iIndex);
      return true;
    } // public bool SetFolder(string sFolder, int iIndex)

    /// <summary>
    /// Removes a row; for a folder also every row whose parent path (GetPath) starts with the
    /// folder path, so nested levels go too: deleting "A" removes "A&lt;&gt;B&lt;&gt;" and
    /// "A&lt;&gt;B&lt;&gt;C&lt;&gt;".
    /// </summary>
    public void DeleteEntry(int iIndex)
    {
      int iImageIndex = GetImageIndex(iIndex);
      if (iImageIndex != TREE_ICONINDEX_FOLDER)
      {
        DeleteRow(iIndex);
        return;
      }
      string sEntryName;
      string sFolderToDelete;
      string sComparedName;
      sFolderToDelete = GetValue(TREE_INDEX_FOLDER, iIndex);
      if (FolderIsRootFolder(sFolderToDelete))
        sFolderToDelete = FolderAddSeparator(sFolderToDelete);
      // The folder row is deleted first, so the scan below covers only the remaining rows.
      DeleteRow(iIndex);
      for (int i = 0; i < GetRows(); i++)
      {
        sEntryName = GetValue(TREE_INDEX_FOLDER, i);
        sComparedName = GetPath(sEntryName);
        if (sComparedName.IndexOf(sFolderToDelete, 0) == 0)
        {
          DeleteRow(i);
          // DeleteRow shifts later rows down, so the same index is checked again.
          i--;
        }
      }
    } // public void DeleteEntry(int iIndex)

    /// <summary>
    /// Builds a folder path that always ends with the separator: root "" and "Mail" give
    /// "Mail&lt;&gt;", root "A&lt;&gt;" and "Mail" give "A&lt;&gt;Mail&lt;&gt;".
    /// </summary>
    public string GetNextFolder(string sRoot, string sFolderName)
    {
      string sFolder;
      // if this is the root folder add a trailing separator
      // a trailing separator indicates that this item is as folder
      // every other entry consists of the username, password, comment IF visible
      if (sRoot == null || sRoot.Length == 0)
      {
        sFolder = FolderAddSeparator(sFolderName);
      }
      else // not root folder
      {
        // always add the trailing separator for a folder
        sFolder = FolderAddSeparator(sRoot + sFolderName);
      }
      return sFolder;
    } // public string GetNextFolder(string sRoot, string sFolderName)
    #endregion // --- helper methods ---
    #region --- columns ---
    /// <summary>
    /// The column may hold RTF; GetTextFromRTFCS returns plain text, and non-RTF values come back
    /// unchanged.
    /// </summary>
    public string GetUser(int iIndex)
    {
      string sRTF = GetValue(TREE_INDEX_USER, iIndex);
      return GetTextFromRTFCS(sRTF);
    } // public string GetUser(int iIndex)

    public void SetUser(int iIndex, string sUser)
    {
      SetValue(TREE_INDEX_USER, iIndex, sUser);
      SetDateModified(iIndex);
    } // public void SetUser(int iIndex, string sUser)

    public string GetPassword(int iIndex)
    {
      return GetValue(TREE_INDEX_PASS, iIndex);
    } // public string GetPassword(int iIndex)

    public void SetPassword(int iIndex, string sPassword)
    {
      SetValue(TREE_INDEX_PASS, iIndex, sPassword);
      SetDateModified(iIndex);
    } // public void SetPassword(int iIndex, string sPassword)

    public string GetComment(int iIndex)
    {
      string sRTF = GetValue(TREE_INDEX_COMMENT, iIndex);
      return GetTextFromRTFCS(sRTF);
    } // public string GetComment(int iIndex)

    public void SetComment(int iIndex, string sComment)
    {
      SetValue(TREE_INDEX_COMMENT, iIndex, sComment);
      SetDateModified(iIndex);
    } // public void SetComment(int iIndex, string sComment)

    /// <summary>
    /// File rows store the attached file name in the password column.
    /// </summary>
    public string GetFileName(int iIndex)
    {
      return GetPassword(iIndex);
    } // public string GetFileName(int iIndex)

    public int GetFileLength(int iIndex)
    {
      return GetDataLength(iIndex);
    } // public int GetFileLength(int iIndex)

    /// <summary>
    /// SetPassword already stamps the modified date; it is stamped again here.
    /// </summary>
    public void SetFileName(int iIndex, string sFileName)
    {
      SetPassword(iIndex, sFileName);
      SetDateModified(iIndex);
    } // public void SetFileName(int iIndex, string sFileName)

    public int GetImageIndex(int iIndex)
    {
      return GetValueAsInt(TREE_INDEX_IMAGE, iIndex);
    } // public int GetImageIndex(int iIndex)

    public void SetImageIndex(int iIndex, int iImageIndex)
    {
      SetValue(TREE_INDEX_IMAGE, iIndex, iImageIndex);
    } // public void SetImageIndex(int iIndex, int iImageIndex)

    public int GetImageIndexSelected(int iIndex)
    {
      return GetValueAsInt(TREE_INDEX_IMAGESELECTED, iIndex);
    } // public int GetImageIndexSelected(int iIndex)

    public void SetImageIndexSelected(int iIndex, int iImageIndex)
    {
      SetValue(TREE_INDEX_IMAGESELECTED, iIndex, iImageIndex);
    } // public void SetImageIndexSelected(int iIndex, int iImageIndex)

    /// <summary>
    /// Reads the data column in the preferred encoding and falls back to the other when that
    /// returns null, so data written in either mode is readable.
    /// </summary>
    public byte[] GetData(int iIndex)
    {
      byte[] baData;
      if (m_bBase64Strings)
      {
        baData = GetValueAsByteArrayBase64(TREE_INDEX_DATA, iIndex);
        if (baData == null)
          return GetValueAsByteArray(TREE_INDEX_DATA, iIndex);
      }
      else
      {
        baData = GetValueAsByteArray(TREE_INDEX_DATA, iIndex);
        if (baData == null)
          return GetValueAsByteArrayBase64(TREE_INDEX_DATA, iIndex);
      }
      return baData;
    } // public byte[] GetData(int iIndex)

    /// <summary>
    /// Writes the stored bytes to a file, trying the preferred encoding first; when both fail, the
    /// fallback's false is returned.
    /// </summary>
    public bool GetDataAsFile(int iIndex, string sFileName)
    {
      if (m_bBase64Strings)
      {
        if (!GetValueAsLargeFileBase64(TREE_INDEX_DATA, iIndex, sFileName))
          return GetValueAsLargeFile(TREE_INDEX_DATA, iIndex, sFileName);
      }
      else
      {
        if (!GetValueAsLargeFile(TREE_INDEX_DATA, iIndex, sFileName))
          return GetValueAsLargeFileBase64(TREE_INDEX_DATA, iIndex, sFileName);
      }
      return true;
    } // public bool GetDataAsFile(int iIndex, string sFileName)

    /// <summary>
    /// baData must not be null since its Length is read first; an empty array stores length 0 and
    /// an empty data string.
    /// </summary>
    public void SetData(int iIndex, byte[] baData)
    {
      if (baData.Length == 0)
      {
        SetValue(TREE_INDEX_DATALEN, iIndex, 0);
        SetValue(TREE_INDEX_DATA, iIndex, "");
        return;
      }
      // The length column holds the decoded byte count, not the length of the Base64 text.
      SetValue(TREE_INDEX_DATALEN, iIndex, baData.Length);
      if (m_bBase64Strings)
        SetValueAsByteArrayBase64(TREE_INDEX_DATA, iIndex, baData);
      else
        SetValueAsByteArray(TREE_INDEX_DATA, iIndex, baData);
    } // public void SetData(int iIndex, byte[] baData)

    public int GetDataLength(int iIndex)
    {
      return GetValueAsInt(TREE_INDEX_DATALEN, iIndex);
    } // public int GetDataLength(int iIndex)
    #endregion // --- columns ---
    #region --- misc entries ---
    /// <summary>
    /// Rewrites every file row's data in the current Base64 mode by reading it in whichever form it
    /// has and storing it again; table rows are left as they are. Any exception stops the loop and
    /// returns false.
    /// </summary>
    public bool UpdateAllDataEntries()
    {
      byte[] baData;

      try
      {
        for (int i = 0; i < GetRows(); i++)
        {
          if (GetImageIndex(i) == TREE_ICONINDEX_FILE)
          {
            baData = GetData(i);
            SetData(i, baData);
            baData = null;
            GC.Collect();
          } // if (GetImageIndex(i) == TREE_ICONINDEX_FILE)
        } // for (int i = 0; i < GetRows(); i++)
      }
      catch (Exception) // exception handling for all unexpected and fatal exceptions
      {
        return false;
      } // try...catch (Exception ex)

      return true;
    } // public bool UpdateAllDataEntries()

    public string GetDateCreated(int iIndex)
    {
      return GetValue(TREE_INDEX_DATECREATED, iIndex);
    } // public string GetDateCreated(int iIndex)

    public bool SetDateCreated(int iIndex)
    {
      // Local time in "yyyy-MM-dd HH:mm:ss", a fixed-width form whose text order matches time
      // order.
      string s = DateTime.Now.ToString(TREE_DATEFORMAT);
      return SetValue(TREE_INDEX_DATECREATED, iIndex, s);
    } // public bool SetDateCreated(int iIndex)

    public bool SetDateCreated(int iIndex, string sDate)
    {
      return SetValue(TREE_INDEX_DATECREATED, iIndex, sDate);
    } // public bool SetDateCreated(int iIndex, string sDate)

    public string GetDateModified(int iIndex)
    {
      return GetValue(TREE_INDEX_DATEMODIFIED, iIndex);
    } // public string GetDateModified(int iIndex)

    public bool SetDateModified(int iIndex)
    {
      string s = DateTime.Now.ToString(TREE_DATEFORMAT);
      return SetValue(TREE_INDEX_DATEMODIFIED, iIndex, s);
    } // public bool SetDateModified(int iIndex)

    public bool SetDateModified(int iIndex, string sDate)
    {
      return SetValue(TREE_INDEX_DATEMODIFIED, iIndex, sDate);
    } // public bool SetDateModified(int iIndex, string sDate)
    #endregion // --- misc entries ---
    #region --- export ---
    /// <summary>
    /// Plain-text block for one row: name between dashed lines, then content by icon type; rows
    /// with other icon values get only the heading.
    /// </summary>
    public string GetEntryAsText(int iIndex)
    {
      string sName;
      StringBuilder sbEntry = new StringBuilder("");
      int iImageIndex;

      sName = GetEntryName(iIndex);
      iImageIndex = GetImageIndex(iIndex);
      sbEntry.Append(TREE_EXPORT_TEXT_HEAD);
      sbEntry.Append(sName + ":" + TREE_LINEFEED);
      sbEntry.Append(TREE_EXPORT_TEXT_HEAD);

      switch (iImageIndex)
      {
        // Folder and plain entry rows print only the user column, converted from RTF.
        case TREE_ICONINDEX_FOLDER:
        case TREE_ICONINDEX_FOLDER_SELECTED:
        case TREE_ICONINDEX_ENTRY:
          sbEntry.Append(GetUser(iIndex));
          break;
        case TREE_ICONINDEX_KEY:
          sbEntry.Append(GetUser(iIndex) + TREE_LINEFEED);
          sbEntry.Append(GetPassword(iIndex) + TREE_LINEFEED);
          sbEntry.Append(GetComment(iIndex) + TREE_LINEFEED);
          break;
        case TREE_ICONINDEX_FILE:
          // File rows show the attached file name between "<<" and ">>" before the user column.
          sbEntry.Append("<<" + GetPassword(iIndex) + ">>");
          sbEntry.Append(GetUser(iIndex) + TREE_LINEFEED);
          break;
        case TREE_ICONINDEX_TABLE:
          ClassTable clTable = GetTable(iIndex);
          // The three metadata rows are skipped; the column titles and data rows are printed
          // tab-separated, one line per table row.
          for (int j = SPECIAL_ROWS; j < clTable.GetRows(); j++)
          {
            for (int k = 0; k < clTable.GetColumns(); k++)
            {
              sName = clTable.GetValue(k, j);
              sbEntry.Append(sName + '\t');
            }
            sbEntry.Append(TREE_LINEFEED);
          }
          // description would just take to much space
          break;
      } // switch (iImageIndex)
      return sbEntry.ToString();
    } // public string GetEntryAsText(int iIndex)

    /// <summary>
    /// HTML table for one row; with bOneFile false the table is wrapped in a complete document
    /// titled with the entry name. User, password and comment pass through ExtractConvertToHtml.
    /// </summary>
    public string GetEntryAsHtml(int iIndex, string sEntryFileName, string sFontName,
      bool bOneFile)
    {
      string sName;
      int iImageIndex;
      StringBuilder sbEntry = new StringBuilder("");

      sName = GetEntryName(iIndex);
      iImageIndex = GetImageIndex(iIndex);
      if (!bOneFile)
        sbEntry.Append(TREE_EXPORT_HTML_HEAD + sName + TREE_EXPORT_HTML_HEAD2);
      // template
      sbEntry.Append("<table border=\"1\" width=\"100%\">\r\n <tr>\r\n  <td bgcolor=\"Silver\"><font face=\"" +
        sFontName + "\">" + sName + "</font>\r\n </td>\r\n  </tr>\r\n");

      switch (iImageIndex)
      {
        case TREE_ICONINDEX_FOLDER:
        case TREE_ICONINDEX_FOLDER_SELECTED:
        case TREE_ICONINDEX_ENTRY:
          sName = ExtractConvertToHtml(GetUser(iIndex));
          sbEntry.Append(" <tr>\r\n  <td><font face=\"" + sFontName +
            "\">\r\n" + sName + "</font>\r\n  </td>\r\n </tr>\r\n");
          break;
        case TREE_ICONINDEX_KEY:
          sName = ExtractConvertToHtml(GetUser(iIndex));
          sbEntry.Append(" <tr>\r\n  <td><font face=\"" + sFontName +
            "\">\r\n" + sName + "</font>\r\n  </td>\r\n </tr>\r\n");

          sName = ExtractConvertToHtml(GetPassword(iIndex));
          sbEntry.Append(" <tr>\r\n  <td><font face=\"" + sFontName +
            "\">\r\n" + sName + "</font>\r\n  </td>\r\n </tr>\r\n");

          sName = ExtractConvertToHtml(GetComment(iIndex));
          sbEntry.Append(" <tr>\r\n  <td><font face=\"" + sFontName +
            "\">\r\n" + sName + "</font>\r\n  </td>\r\n </tr>\r\n");

          break;
        case TREE_ICONINDEX_FILE:
          // A link is built only when an exported file path was given and the file exists; it uses
          // the bare file name, so it resolves when the HTML lies in the same directory.
          if (sEntryFileName != "")
          {
            if (File.Exists(sEntryFileName))
            {
              sName = "<a href=\"" + Path.GetFileName(sEntryFileName)
                + "\">" + Path.GetFileName(sEntryFileName) + "</a>\r\n";
            }
          }
          sName += ExtractConvertToHtml(GetUser(iIndex));
          sbEntry.Append(" <tr>\r\n  <td><font face=\"" + sFontName +
            "\">\r\n" + sName + "</font>\r\n  </td>\r\n </tr>\r\n");
          break;
        case TREE_ICONINDEX_TABLE:
          ClassTable clTable = GetTable(iIndex);
          sbEntry.Append("  <tr>\r\n   <td>\r\n<table border=\"1\">\r\n");
          // As in the text export, the three metadata rows are skipped and each remaining row
          // becomes an inner table row.
          for (int j = SPECIAL_ROWS; j < clTable.GetRows(); j++)
          {
            sbEntry.Append(" <tr>\r\n");
            for (int k = 0; k < clTable.GetColumns(); k++)
            {
              sName = clTable.GetValue(k, j);
              sbEntry.Append("  <td><font face=\"" + sFontName + "\">" + sName + "</font></td>\r\n");
            }
            sbEntry.Append(" </tr>\r\n");
          }
          sbEntry.Append("</table>\r\n   </td>\r\n  </tr>\r\n");

          // description would just take to much space
          break;
      }
      sbEntry.Append("</table>\r\n");
      if (!bOneFile)
        sbEntry.Append(TREE_EXPORT_HTML_TAIL);
      return sbEntry.ToString();
    } // public string GetEntryAsHtml(int iIndex, string sEntryFileName, string sFontName, bool bOneFile)
    #endregion // --- export ---
    #region --- Add ---
    /// <summary>
    /// Adds a plain entry row at path sFolder; false when that path is already used.
    /// </summary>
    public bool AddSimpleEntry(string sFolder, bool bDoSort)
    {
      return AddEntry(TREE_ICONINDEX_ENTRY, sFolder, bDoSort);
    } // public bool AddSimpleEntry(string sFolder, bool bDoSort)

    /// <summary>
    /// Creates a node at the current selection, makes its text unique among siblings, derives the
    /// path from its ancestors, adds the matching row, and records the row index as the last row,
    /// which holds because AddEntry is called without sorting.
    /// </summary>
    public bool AddSimpleEntryToTreeView(string sEntryName)
    {
      TreeNode tAddedNode;
      ClassTreeData tNodeData = new ClassTreeData();
      tNodeData.InitAsSimpleEntry(sEntryName);
      tAddedNode = AddEntryToTreeView(tNodeData.Name, true);
      tAddedNode.Tag = tNodeData;
      tAddedNode.ImageIndex = tNodeData.ImageIndex;
      tAddedNode.SelectedImageIndex = tNodeData.SelectedImageIndex;
      tAddedNode.Text = GetUniqueName(tAddedNode, true);
      tNodeData.Name = tAddedNode.Text;
      tNodeData.Folder = GetFolderFromTreeNode(tAddedNode);
      // since the node is created anyway, my create data for the table too
      AddEntry(TREE_ICONINDEX_ENTRY, tNodeData.Folder, false);
      // the row index is needed for locating the table data
      tNodeData.RowIndex = GetRows() - 1;
      return true;
    } // public bool AddSimpleEntryToTreeView(string sEntryName)

    public bool AddFolder(string sFolder, bool bDoSort)
    {
      return AddEntry(TREE_ICONINDEX_FOLDER, sFolder, bDoSort);
    } // public bool AddFolder(string sFolder, bool bDoSort)

    /// <summary>
    /// bSubFolder decides whether a selected folder receives the new node as a child; otherwise it
    /// becomes a sibling of the selection.
    /// </summary>
    public bool AddFolderToTreeView(string sEntryName, bool bSubFolder)
    {
      TreeNode tAddedNode;
      ClassTreeData tNodeData = new ClassTreeData();
      tNodeData.InitAsFolderEntry(sEntryName);
      tAddedNode = AddEntryToTreeView(tNodeData.Name, bSubFolder);
      tAddedNode.Tag = tNodeData;
      tAddedNode.ImageIndex = tNodeData.ImageIndex;
      tAddedNode.SelectedImageIndex = tNodeData.SelectedImageIndex;
      tAddedNode.Text = GetUniqueName(tAddedNode, true);
      tNodeData.Name = tAddedNode.Text;
      tNodeData.Folder = GetFolderFromTreeNode(tAddedNode);
      // since the node is created anyway, my create data for the table too
      AddEntry(TREE_ICONINDEX_FOLDER, tNodeData.Folder, false);
      // the row index is needed for locating the table data
      tNodeData.RowIndex = GetRows() - 1;
      return true;
    } // public bool AddFolderToTreeView(string sEntryName, bool bSubFolder)

    public bool AddKey(string sFolder, bool bDoSort)
    {
      return AddEntry(TREE_ICONINDEX_KEY, sFolder, bDoSort);
    } // public bool AddKey(string sFolder, bool bDoSort)

    public bool AddKeyToTreeView(string sEntryName)
    {
      TreeNode tAddedNode;
      ClassTreeData tNodeData = new ClassTreeData();
      tNodeData.InitAsKeyEntry(sEntryName);
      tAddedNode = AddEntryToTreeView(tNodeData.Name, true);
      tAddedNode.Tag = tNodeData;
      tAddedNode.ImageIndex = tNodeData.ImageIndex;
      tAddedNode.SelectedImageIndex = tNodeData.SelectedImageIndex;
      tAddedNode.Text = GetUniqueName(tAddedNode, true);
      tNodeData.Name = tAddedNode.Text;
      tNodeData.Folder = GetFolderFromTreeNode(tAddedNode);
      // since the node is created anyway, my create data for the table too
      AddEntry(TREE_ICONINDEX_KEY, tNodeData.Folder, false);
      // the row index is needed for locating the table data
      tNodeData.RowIndex = GetRows() - 1;
      return true;
    } // public bool AddKeyToTreeView(string sEntryName)

    /// <summary>
    /// Adds a file row: checks the file exists and the path is free, loads the file into the data
    /// column in the current encoding, stores the returned count as the length and the bare file
    /// name in the password column.
    /// </summary>
    public bool AddFile(string sFolder, string sFile, bool bDoSort)
    {
      string sValue;
      string sName;
      int iCount;
      int iIndex;

      if (!File.Exists(sFile))
        return false;

      if (CheckDoubleName(sFolder))
        return false;

      AddRows(1);

      iIndex = GetRows() - 1;
      sValue = TREE_ICONINDEX_FILE.ToString();
      SetValue(TREE_INDEX_IMAGE, iIndex, sValue);
      SetValue(TREE_INDEX_IMAGESELECTED, iIndex, sValue);
      SetValue(TREE_INDEX_FOLDER, iIndex, sFolder);
      if (m_bBase64Strings)
        iCount = SetValueAsLargeFileBase64(TREE_INDEX_DATA, iIndex, sFile);
      else
        iCount = SetValueAsLargeFile(TREE_INDEX_DATA, iIndex, sFile);
      sValue = iCount.ToString();
      SetValue(TREE_INDEX_DATALEN, iIndex, sValue);
      sName = Path.GetFileName(sFile);
      SetValue(TREE_INDEX_PASS, iIndex, sName);
      SetDateCreated(iIndex);
      SetDateModified(iIndex);
      if (bDoSort)
        SortTree(); // sorts the table!
      return true;
    } // public bool AddFile(string sFolder, string sFile, bool bDoSort)

    /// <summary>
    /// First half of a two-step file add: creates and names the node, leaving RowIndex at -1 until
    /// AddFileToTreeViewEnd has added the row.
    /// </summary>
    public ClassTreeData AddFileToTreeViewBegin(string sEntryName, string sFileName, bool bSubFolder)
    {
      ClassTreeData tNodeData = new ClassTreeData();
      TreeNode tAddedNode = AddEntryToTreeView(sEntryName, bSubFolder);
      tNodeData.InitAsFileEntry(sEntryName);
      tAddedNode.Tag = tNodeData;
      tAddedNode.ImageIndex = tNodeData.ImageIndex;
      tAddedNode.SelectedImageIndex = tNodeData.SelectedImageIndex;
      tAddedNode.Text = GetUniqueName(tAddedNode, true);
      tNodeData.Name = tAddedNode.Text;
      tNodeData.Folder = GetFolderFromTreeNode(tAddedNode);
      tNodeData.RowIndex = -1; // in case the operation won't be completed
      return tNodeData;
    } // public ClassTreeData AddFileToTreeViewBegin(string sEntryName, string sFileName, bool bSubFolder)

    /// <summary>
    /// Second half: adds the row without sorting so the new row is the last one; on failure
    /// RowIndex stays -1.
    /// </summary>
    public bool AddFileToTreeViewEnd(string sFolder, string sFileName, ref ClassTreeData tNodeData)
    {
      if (!AddFile(sFolder, sFileName, false))
        return false;
      tNodeData.RowIndex = GetRows() - 1;
      return true;
    } // public bool AddFileToTreeViewEnd(string sFolder, string sFileName, ref ClassTreeData tNodeData)

    /// <summary>
    /// Adds a table row whose data is a fresh 2-column sub-table serialized as raw bytes,
    /// independent of the Base64 mode; GetTable reads it back the same way.
    /// </summary>
    public bool AddTable(string sFolder, bool bDoSort)
    {
      int iImageIndex;
      ClassTable tTable = new ClassTable(GetCharset());

      if (CheckDoubleName(sFolder))
        return false;

      // Rows 0–2 hold metadata, row 3 the titles and rows 4–12 data; the stored row count of 10
      // covers the title row plus 9 data rows, matching the loop in GetTableToListView.
      tTable.InitTable(2, SPECIAL_ROWS + TREE_COLUMN_COUNT);
      tTable.SetValue(0, SPECIAL_ROWS_COLUMNS, 2);
      tTable.SetValue(0, SPECIAL_ROWS_ROWS, TREE_COLUMN_COUNT);
      tTable.SetValue(0, SPECIAL_ROWS_WIDTH, 80);
      AddRows(1); // add one empty row
      byte[] baSubData = tTable.SaveToStream();
      if (baSubData == null)
        return false;
      SetValueAsByteArray(TREE_INDEX_DATA, GetRows() - 1, baSubData);
      SetValue(TREE_INDEX_DATALEN, GetRows() - 1, baSubData.Length);
      iImageIndex = TREE_ICONINDEX_TABLE;
      SetValue(TREE_INDEX_IMAGE, GetRows() - 1, iImageIndex);
      SetValue(TREE_INDEX_IMAGESELECTED, GetRows() - 1, iImageIndex);
      SetValue(TREE_INDEX_FOLDER, GetRows() - 1, sFolder);
      SetDateCreated(GetRows() - 1); // just make sure everyone knows when this was created
      SetDateModified(GetRows() - 1); // just make sure everyone knows when this was last modified
      if (bDoSort)
        SortTree(); // sorts the table!
      return true;
    } // public bool AddTable(string sFolder, bool bDoSort)

    /// <summary>
    /// Adds a table node and row with the default layout from AddTable, following the same pattern
    /// as AddKeyToTreeView.
    /// </summary>
    public bool AddTableToTreeView(string sEntryName, int iColumns, int iRows, int iWidth)
    {
      TreeNode tAddedNode;
      ClassTreeData tNodeData = new ClassTreeData();
      tNodeData.InitAsTableEntry(sEntryName);
      tAddedNode = AddEntryToTreeView(tNodeData.Name, true);
      tAddedNode.Tag = tNodeData;
      tAddedNode.ImageIndex = tNodeData.ImageIndex;
      tAddedNode.SelectedImageIndex = tNodeData.SelectedImageIndex;
      tAddedNode.Text = GetUniqueName(tAddedNode, true);
      tNodeData.Name = tAddedNode.Text;
      tNodeData.Folder = GetFolderFromTreeNode(tAddedNode);
      // since the node is created anyway, my create data for the table too
      AddTable(tNodeData.Folder, false);
      // the row index is needed for locating the table data
      tNodeData.RowIndex = GetRows() - 1;
      return true;
    } // public bool AddTableToTreeView(string sEntryName, int iColumns, int iRows, int iWidth)
    #endregion // --- Add ---
    #region --- table data ---
    /// <summary>
    /// Deserializes the sub-table from the raw data column, trying the binary form first and
    /// charset text second; with no data an empty table is returned.
    /// </summary>
    public ClassTable GetTable(int iIndex)
    {
      ClassTable tTable = new ClassTable(GetCharset());
      Encoding e = Encoding.GetEncoding(GetCharset());

      byte[] baData = GetValueAsByteArray(TREE_INDEX_DATA, iIndex);
      if (baData != null)
      {
        if (!tTable.LoadFromStream(baData))
          tTable.LoadFromString(e.GetString(baData));
      }

      return tTable;
    } // public ClassTable GetTable(int iIndex)

    /// <summary>
    /// Fills a ListView from a sub-table: columns from the title row, items from the data rows,
    /// with each item's Tag holding its row index in the sub-table.
    /// </summary>
    public bool GetTableToListView(int iIndex, ref ListView tListView)
    {
      ClassTable tTable = GetTable(iIndex);

      tListView.Columns.Clear();

      tListView.ListViewItemSorter = null;
      tListView.Items.Clear();
      tListView.BeginUpdate();
      int iCols;
      // Unparsable metadata leaves 0, so a damaged table shows no columns or rows instead of
      // throwing.
      int.TryParse(tTable.GetValue(0, SPECIAL_ROWS_COLUMNS), out iCols);
      int iRows;
      int.TryParse(tTable.GetValue(0, SPECIAL_ROWS_ROWS), out iRows);
      int iWidth;
      int.TryParse(tTable.GetValue(0, SPECIAL_ROWS_WIDTH), out iWidth);
      if (iWidth <= 0)
        iWidth = SPECIAL_ROWS_WIDTH_DEF;
      // Stored widths are in 96-DPI units; at 144 DPI the default 170 becomes 170 * 144 / 96 = 255
      // pixels.
      iWidth = CalcDPIValue(iWidth);
      for (int j = 0; j < iCols; j++)
      {
        tListView.Columns.Add(tTable.GetValue(j, SPECIAL_ROWS));
        tListView.Columns[j].Width = iWidth;
      }
      // how many rows should be added
      ListViewItem item;
      // The stored row count includes the title row, so data rows run from SPECIAL_ROWS + 1 to
      // SPECIAL_ROWS + count - 1.
      for (int j = SPECIAL_ROWS + 1; j < iRows + SPECIAL_ROWS; j++)
      {
        item = tListView.Items.Add(tTable.GetValue(0, j));
        // go through every column
        for (int i = 1; i < iCols; i++)
        {
          item.SubItems.Add(tTable.GetValue(i, j));
        }
        item.Tag = j;
      }
      tListView.EndUpdate();
      return true;
    } // public bool GetTableToListView(int iIndex, ref ListView tListView)

    /// <summary>
    /// Serializes the table into the data column as raw bytes and updates length and modified date;
    /// false when serialization returns null.
    /// </summary>
    public bool SetTable(ClassTable tTable, int iIndex)
    {
      string s;
      byte[] baData = tTable.SaveToStream();
      if (baData == null)
        return false;

      SetValueAsByteArray(TREE_INDEX_DATA, iIndex, baData);
      s = baData.Length.ToString();
      SetValue(TREE_INDEX_DATALEN, iIndex, s);
      SetDateModified(iIndex);
      return true;
    } // public bool SetTable(ClassTable tTable, int iIndex)

    /// <summary>
    /// Rebuilds a sub-table from the ListView: 3 metadata rows, one title row, then one row per
    /// item; the stored row count is items + 1.
    /// </summary>
    public bool SetTableFromListView(int iIndex, ListView tListView)
    {
      ClassTable tTable = new ClassTable(GetCharset());

      tTable.InitTable(tListView.Columns.Count, tListView.Items.Count + (SPECIAL_ROWS + 1));
      tTable.SetValue(0, SPECIAL_ROWS_COLUMNS, tTable.GetColumns());
      tTable.SetValue(0, SPECIAL_ROWS_ROWS, tTable.GetRows() - SPECIAL_ROWS);
      // Only column 0's width is kept, converted back to 96-DPI units: 255 pixels at 144 DPI store
      // as 170.
      tTable.SetValue(0, SPECIAL_ROWS_WIDTH, CalcOriginDPIValue(tListView.Columns[0].Width));
      for (int i = 0; i < tListView.Columns.Count; i++)
      {
        // Cells are placed by DisplayIndex, so a column order changed by dragging in the view is
        // what gets saved.
        tTable.SetValue(tListView.Columns[i].DisplayIndex, SPECIAL_ROWS, tListView.Columns[i].Text);
      }
      for (int j = 0; j < tListView.Items.Count; j++)
      {
        for (int i = 0; i < tListView.Columns.Count; i++)
        {
          tTable.SetValue(tListView.Columns[i].DisplayIndex, SPECIAL_ROWS + j + 1, tListView.Items[j].SubItems[i].Text);
        }
      }
      return SetTable(tTable, iIndex);
    } // public bool SetTableFromListView(int iIndex, ListView tListView)

    /// <summary>
    /// Reloads, recharsets and re-saves every table row; true when at least one table was found.
    /// </summary>
    public bool ConvertAllTableCharsets(string sDestCharset)
    {
      ClassTable tTable;
      bool bConverted = false;

      for (int i = 0; i < GetRows(); i++)
      {
        if (GetImageIndex(i) == TREE_ICONINDEX_TABLE)
        {
          tTable = GetTable(i);
          tTable.SetCharset(sDestCharset);
          SetTable(tTable, i);
          bConverted = true;
        }
      } // for (int i = 0; i < GetRows(); i++)
      return bConverted;
    } // public bool ConvertAllTableCharsets(string sDestCharset)
    #endregion // --- table data ---
    #region --- others ---
    /// <summary>
    /// Sorts rows by path, which shifts row positions; RowIndex values held by tree nodes are then
    /// stale until UpdateTreeNodeIndices runs.
    /// </summary>
    public void SortTree()
    {
      TableSort(TREE_INDEX_FOLDER, true, false, false);
    } // public void SortTree()

    /// <summary>
    /// Exact ordinal comparison against every stored path, so "A&lt;&gt;B&lt;&gt;" and
    /// "A&lt;&gt;b&lt;&gt;" count as different.
    /// </summary>
    public bool CheckDoubleName(string sFolder)
    {
      int i;
      bool bDouble = false;

      for (i = 0; i < GetRows(); i++)
      {
        if (GetValue(TREE_INDEX_FOLDER, i).Equals(sFolder))
        {
          bDouble = true;
          break;
        }
      }
      return bDouble;
    } // public bool CheckDoubleName(string sFolder)

    /// <summary>
    /// Checks only the node's siblings in both directions; bNodeSelf true leaves the node's own
    /// text out, which is how a node avoids colliding with itself.
    /// </summary>
    public bool CheckDoubleName(TreeNode tNode, string sName, bool bNodeSelf)
    {
      TreeNode tNode2 = tNode;
      bool bDouble = false;

      // check self first unless the node itself is excluded
      if (!bNodeSelf)
      {
        if (tNode2.Text == sName)
          bDouble = true;
      }
      // check forward
      tNode2 = tNode.NextNode;
      while ((tNode2 != null) && (false == bDouble))
      {
        if (tNode2.Text == sName)
        {
          bDouble = true;
          break;
        }
        tNode2 = tNode2.NextNode;
      } // while ((tNode2 != null) && (false == bDouble))
      // check backward
      tNode2 = tNode.PrevNode;
      while ((tNode2 != null) && (false == bDouble))
      {
        if (tNode2.Text == sName)
        {
          bDouble = true;
          break;
        }
        tNode2 = tNode2.PrevNode;
      } // while ((tNode2 != null) && (false == bDouble))
      return bDouble;
    } // public bool CheckDoubleName(TreeNode tNode, string sName, bool bNodeSelf)

    /// <summary>
    /// Appends a counter to the original text until no sibling matches: "Key" becomes "Key0", then
    /// "Key1", never "Key01".
    /// </summary>
    public string GetUniqueName(TreeNode tNode, bool bNodeSelf)
    {
      string sEntryName = tNode.Text;
      string sEntryName2 = sEntryName;
      int iCount = 0;

      while (CheckDoubleName(tNode, sEntryName2, bNodeSelf))
      {
        sEntryName2 = sEntryName + iCount;
        iCount++;
      } // while (CheckDoubleName(tNode, sEntryName2, bNodeSelf))
      return sEntryName2;
    } // public string GetUniqueName(TreeNode tNode, bool bNodeSelf)

    /// <summary>
    /// Appends a counter to the last part while keeping the parent: "A&lt;&gt;Key&lt;&gt;" becomes
    /// "A&lt;&gt;Key0&lt;&gt;"; a root-level "Key" becomes "Key0" without a separator.
    /// </summary>
    public string GetUniqueName(string sFolder)
    {
      string sEntryName = GetEntryNameByFolder(sFolder);
      string sParentFolder = "";
      string sFolder2 = sFolder;
      int iCount = 0;

      if (!FolderIsRootFolder(sFolder))
      {
        sParentFolder = GetFolder(sFolder);
        sParentFolder = FolderAddSeparator(sParentFolder);
      }

      while (CheckDoubleName(sFolder2))
      {
        sFolder2 = sParentFolder + sEntryName;
        sFolder2 += iCount;
        if (sParentFolder != "")
          sFolder2 = FolderAddSeparator(sFolder2);
        iCount++;
      } // while (CheckDoubleName(sFolder2))
      return sFolder2;
    } // public string GetUniqueName(string sFolder)

    /// <summary>
    /// First row whose path equals sFolder exactly, or -1.
    /// </summary>
    public int GetIndexFromFolder(string sFolder)
    {
      int iCompareIndex = -1;
      for (int i = 0; i < GetRows(); i++)
      {
        if (GetValue(TREE_INDEX_FOLDER, i) == sFolder)
        {
          return i;
        }
      }
      return iCompareIndex;
    } // public int GetIndexFromFolder(string sFolder)

    /// <summary>
    /// Re-links every node to its row by path; each node's Tag must be a ClassTreeData, since it is
    /// cast directly.
    /// </summary>
    public void UpdateTreeNodeIndices()
    {
      // get the list of nodes and assign new indices
      List<TreeNode> tlNodes = GetAllNodes();
      ClassTreeData tNodeData;
      // remember that we are dealing with the complete tree
      for (int i = 0; i < tlNodes.Count; i++)
      {
        tNodeData = (ClassTreeData)tlNodes[i].Tag;
        tNodeData.RowIndex = GetIndexFromFolder(tNodeData.Folder);
      } // for (int i = 0; i < tlNodes.Count; i++)
    } // public void UpdateTreeNodeIndices()
    #endregion // --- others ---
    #region --- clipboard ---
    /// <summary>
    /// Serializes the selected row, or for a folder the row and everything below it, as one line
    /// per row; paths are made relative to the selection's parent. Example: selecting folder
    /// "A&lt;&gt;B&lt;&gt;" turns "A&lt;&gt;B&lt;&gt;C&lt;&gt;" into "B&lt;&gt;C&lt;&gt;" and the
    /// folder itself into "B".
    /// </summary>
    public string GetNodeDataAsClipboardText()
    {
      ClassTreeData tNodeData;
      StringBuilder sbText = new StringBuilder();
      string s, sSelFolder;
      string sRoot = "";

      if (m_tTreeView == null || m_tTreeView.SelectedNode == null)
      {
        return "";
      }
      tNodeData = (ClassTreeData)m_tTreeView.SelectedNode.Tag;

      bool bIsFolder = (tNodeData.ImageIndex == TREE_ICONINDEX_FOLDER);

      sSelFolder = tNodeData.Folder;
      if (!FolderIsRootFolder(sSelFolder))
      {
        sRoot = FolderAddSeparator(GetFolder(sSelFolder));
      }

      // The separator is needed so a folder "A" matches "A<>…" children and not a sibling such as
      // "AB".
      if (bIsFolder)
        sSelFolder = FolderAddSeparator(sSelFolder);

      for (int i = 0; i < GetRows(); i++)
      {
        s = GetCompleteFolder(i);
        if (i == tNodeData.RowIndex || (s.IndexOf(sSelFolder) == 0))
        // for a folder we need the child items too
        {
          if (sbText.Length > 0)
            sbText.Append(ClassOptions.PASSDB_LINEFEED);
          for (int col = 0; col < GetColumns(); col++)
          {
            s = GetValue(col, i);
            if (col == TREE_INDEX_FOLDER)
            {
              if (sRoot != "")
              {
                // Only a path longer than the parent prefix is shortened; CorrectRootFolder then
                // turns a one-level "B<>" into the root form "B".
                if (s.Length > sRoot.Length)
                  s = s.Substring(sRoot.Length, s.Length - sRoot.Length);
                s = CorrectRootFolder(s);
              }
            }
            if (col == TREE_INDEX_USER || col == TREE_INDEX_PASS || col == TREE_INDEX_COMMENT)
            {
              // Line endings are normalized to CR/LF first, so every break maps to the single
              // clipboard marker.
              s = CorrectLineFeeds(s);
              s = s.Replace(TREE_LINEFEED, TREE_CLIPBOARD_LINEFEED);
            }
            sbText.Append(s);
            if (col < GetColumns() - 1)
              sbText.Append(TREE_CLIPBOARD_COLUMNSEPARATOR);
          }
          // process all entries for a folder
          if (bIsFolder == false && i == tNodeData.RowIndex)
          {
            // process only a single entry
            break;
          }
        } //  if (i == tNodeData.RowIndex || (s.IndexOf(sSelFolder) == 0))
      } // for (int i = 0; i < GetRows(); i++)

      return sbText.ToString();
    } // public string GetNodeDataAsClipboardText()

    /// <summary>
    /// Plain-text copy of the selected row and the rows whose parent path starts with its path, as
    /// GetEntryAsText blocks with normalized line endings.
    /// </summary>
    public string GetNodeDataAsPlainText()
    {
      ClassTreeData tNodeData;
      StringBuilder sbText = new StringBuilder();
      string s, sSelFolder;

      if (m_tTreeView == null || m_tTreeView.SelectedNode == null)
      {
        return "";
      }
      tNodeData = (ClassTreeData)m_tTreeView.SelectedNode.Tag;

      sSelFolder = tNodeData.Folder;
      for (int i = 0; i < GetRows(); i++)
      {
        s = GetFolder(i);
        if (i == tNodeData.RowIndex || (s.IndexOf(sSelFolder) == 0))
        // for a folder we need the child items too
        {
          s = GetEntryAsText(i); // the items are already converted to text
          sbText.Append(s);
          sbText.Append(TREE_LINEFEED);
        }
      } // for (int i = 0; i < GetRows(); i++)
      s = sbText.ToString();
      s = CorrectLineFeeds(s);
      return s;
    } // public string GetNodeDataAsPlainText()

    /// <summary>
    /// Pastes clipboard rows under the selection: into a selected folder, next to a selected entry,
    /// or at root when nothing is selected. Paths are stripped of the first row's parent, prefixed
    /// with the destination, and the first row is made unique; its children follow a rename.
    /// Example: pasting "B" and "B&lt;&gt;C&lt;&gt;" at root where "B" exists gives "B0" and
    /// "B0&lt;&gt;C&lt;&gt;".
    /// </summary>
    public bool SetNodeDataFromClipboardText(string sText)
    {
      ClassTreeData tNodeData;
      List<string> plLines;
      string[] psItems;
      string sEntryName;
      string sDestFolder = "";
      string sRoot = "";
      string sOldPath = "";
      string sNewPath = "";
      string sPastedPath;
      bool bTakeRoot = true;
      bool bFirstLineOfEntries = false;

      if (sText == "" || m_tTreeView == null)
      {
        return false;
      }
      if (m_tTreeView.SelectedNode != null)
      {
        tNodeData = (ClassTreeData)m_tTreeView.SelectedNode.Tag;
        if (tNodeData.ImageIndex == TREE_ICONINDEX_FOLDER)
        {
          sRoot = FolderAddSeparator(tNodeData.Folder);
        }
        else
        {
          if (!FolderIsRootFolder(tNodeData.Folder))
          {
            sRoot = FolderAddSeparator(GetFolder(tNodeData.Folder));
          }
          else
          {
            sRoot = "";
          }
        }
      }

      // Text without the column marker is not in this clipboard format and is ignored.
      if (sText.IndexOf(TREE_CLIPBOARD_COLUMNSEPARATOR) == -1)
        return false;

      plLines = new List<string>(sText.Split(new string[] { TREE_LINEFEED },
        StringSplitOptions.None));
      if (plLines.Count <= 0)
        return false;
      // Sorting puts a path before the paths that extend it, so the top item is processed first
      // and its possible rename is known before its children.
      plLines.Sort();

      for (int i = 0; i < plLines.Count; i++)
      {
        if (plLines[i] == "")
          continue;

        psItems = plLines[i].Split(new string[] { TREE_CLIPBOARD_COLUMNSEPARATOR },
          StringSplitOptions.None);

        if (!bFirstLineOfEntries)
        {
          if (psItems.Length > 0)
          {
            // The first row's parent is the common prefix to strip; for a root-level first row
            // GetFolder returns the row plus a separator, meaning there is nothing to strip.
            sDestFolder = GetFolder(psItems[0]);
            if (sDestFolder == psItems[0] + m_csSeparator)
              sDestFolder = "";
            bFirstLineOfEntries = true;
          }
        }

        AddRows(1);
        for (int j = 0; j < psItems.Length; j++)
        {
          sEntryName = psItems[j].Replace(TREE_CLIPBOARD_LINEFEED, TREE_LINEFEED);
          if (j == 0)
          {
            if (sDestFolder != "")
            {
              if (sEntryName.Length > sDestFolder.Length)
                sEntryName = sEntryName.Substring(sDestFolder.Length,
                  sEntryName.Length - sDestFolder.Length);
            }
            if (sRoot != "")
            {
              // The destination folder is prefixed and the separator restored, since nested paths
              // end with one.
              sEntryName = sRoot + sEntryName;
              sEntryName = FolderAddSeparator(sEntryName);
            }
            // correct the path
            if (!bTakeRoot)
            {
              // After the top item was renamed, every later path starting with the old name is
              // moved under the new name.
              if (sNewPath != "" && sOldPath != "")
              {
                if (sEntryName.Length > sOldPath.Length)
                {
                  sEntryName = sEntryName.Substring(sOldPath.Length,
                    sEntryName.Length - sOldPath.Length);
                  sEntryName = sNewPath + sEntryName;
                }
              }
            }

            sPastedPath = sEntryName;
            // ensure folder is unique
            sEntryName = GetUniqueName(sEntryName);
            // Only the first row decides the rename; later rows are made unique individually but
            // do not change the mapping.
            if (bTakeRoot)
            {
              bTakeRoot = false;
              if (sEntryName != sPastedPath)
              {
                sNewPath = sEntryName;
                sOldPath = sPastedPath;
              }
            }
            // remove any trailing folder markers
            sEntryName = CorrectRootFolder(sEntryName);
          } // if (j == 0)
          // Each clipboard column goes into the same column of the new row, text line markers
          // turned back into CR/LF.
          SetValue(j, GetRows() - 1, sEntryName);
        }

      } // for (int i = 0; i < plLines.Count; i++)
      return true;
    } // public bool SetNodeDataFromClipboardText(string sText)
    #endregion // --- clipboard ---
    #region --- filter ---
    /// <summary>
    /// Depth-first, pre-order list of all nodes, each parent before its children.
    /// </summary>
    public List<TreeNode> GetAllNodes()
    {
      List<TreeNode> tlNodes = new List<TreeNode>();

      if (m_tTreeView != null)
      {
        foreach (TreeNode tNode in m_tTreeView.Nodes)
        {
          tlNodes.AddRange(GetAllNodes(tNode));
        } // foreach (TreeNode tNode in m_tTreeView.Nodes)
      }
      return tlNodes;
    } // public List<TreeNode> GetAllNodes()

    public List<TreeNode> GetAllNodes(TreeNode tNode)
    {
      List<TreeNode> tlNodes = new List<TreeNode>();

      if (tNode != null)
      {
        // Add this node and its children.
        tlNodes.Add(tNode);
        foreach (TreeNode subFolder in tNode.Nodes)
        {
          tlNodes.AddRange(GetAllNodes(subFolder));
        } // foreach (TreeNode subFolder in tNode.Nodes)
      }
      return tlNodes;
    } // public List<TreeNode> GetAllNodes(TreeNode tNode)

    public void SelectNodeInTreeView(TreeNode tNode)
    {
      // select the originated node
      if (m_tTreeView != null)
      {
        if (tNode != null)
        {
          m_tTreeView.SelectedNode = tNode;
        }
      }
    } // public void SelectNodeInTreeView(TreeNode tNode)
    #endregion // --- filter ---
    #region --- private ---
    /// <summary>
    /// Shared row creation: rejects a used path, appends a row with the icon, a selected icon
    /// (folders use the separate selected-folder icon), the path, an empty length and both dates;
    /// sorting is optional.
    /// </summary>
    private bool AddEntry(int iType, string sFolder, bool bDoSort)
    {
      string sValue;
      int iIndex;
      if (CheckDoubleName(sFolder))
        return false;
      AddRows(1);
      iIndex = GetRows() - 1;
      sValue = iType.ToString();
      SetValue(TREE_INDEX_IMAGE, iIndex, sValue);
      if (iType != TREE_ICONINDEX_FOLDER)
        SetValue(TREE_INDEX_IMAGESELECTED, iIndex, sValue);
      else
        SetValue(TREE_INDEX_IMAGESELECTED, iIndex, TREE_ICONINDEX_FOLDER_SELECTED);
      SetValue(TREE_INDEX_FOLDER, iIndex, sFolder);
      sValue = "";
      SetValue(TREE_INDEX_DATALEN, iIndex, sValue);
      SetDateCreated(iIndex); // just make sure everyone knows when this was created
      SetDateModified(iIndex); // just make sure everyone knows when this was last modified
      if (bDoSort)
        SortTree(); // sorts the table!
      return true;
    } // private bool AddEntry(int iType, string sFolder, bool bDoSort)

    /// <summary>
    /// Places a new node by selection: inside a selected folder when bSubEntry is true, at top
    /// level when nothing or a top-level node is selected, otherwise beside the selection. The new
    /// node is selected, so the caller's later naming and further adds work from it.
    /// </summary>
    private TreeNode AddEntryToTreeView(string sEntryName, bool bSubEntry)
    {
      TreeNode tAddedNode, tNewNode;
      bool bFolderSelected = false;

      // now add the node
      tAddedNode = m_tTreeView.SelectedNode;
      // check selected node is folder element
      if (tAddedNode != null)
      {
        if (tAddedNode.ImageIndex == TREE_ICONINDEX_FOLDER)
          bFolderSelected = true;
      }
      if (bFolderSelected && bSubEntry != false)
        tNewNode = tAddedNode.Nodes.Add(sEntryName);
      else if (tAddedNode == null || m_tTreeView.SelectedNode.Parent == null)
        tNewNode = m_tTreeView.Nodes.Add(sEntryName);
      else
      {
        tAddedNode = m_tTreeView.SelectedNode.Parent;
        tNewNode = tAddedNode.Nodes.Add(sEntryName);
      }
      m_tTreeView.SelectedNode = tNewNode;
      return tNewNode;
    } // private TreeNode AddEntryToTreeView(string sEntryName, bool bSubEntry)

    /// <summary>
    /// Path from node ancestry: a top-level node gives its bare text, and node "C" under "A" &gt;
    /// "B" gives "A&lt;&gt;B&lt;&gt;C&lt;&gt;", matching the stored path form.
    /// </summary>
    private string GetFolderFromTreeNode(TreeNode tNode)
    {
      string sFolder = "";
      TreeNode tWorkNode = tNode;
      if (tNode == null)
      {
        return "";
      }
      if (tNode.Parent == null)
        return tNode.Text;
      // go as deep as possible until the root folder is reached
      while (tWorkNode.Parent != null)
      {
        tWorkNode = tWorkNode.Parent;
        sFolder = tWorkNode.Text + m_csSeparator + sFolder;
      }
      sFolder = sFolder + tNode.Text + m_csSeparator;
      return sFolder;
    } // private string GetFolderFromTreeNode(TreeNode tNode)

    /// <summary>
    /// Converts lone LF first and then lone CR to CR/LF: "a\nb\rc" becomes "a\r\nb\r\nc"; CRs
    /// inserted by the first step are followed by LF, so the second step leaves them alone.
    /// </summary>
    public string CorrectLineFeeds(string sValue)
    {
      // replace single \n by \r\n
      sValue = Regex.Replace(sValue, @"(?<!\r)\n", TREE_LINEFEED);
      // replace single \r by \r\n
      sValue = Regex.Replace(sValue, @"\r(?!\n)", TREE_LINEFEED);
      // notepad supports \r\n and \n only
      return sValue;
    } // public string CorrectLineFeeds(string sValue)

    /// <summary>
    /// Scans RTF from the first "\pard" (text at position 0 or no "\pard" gives "") and keeps
    /// characters outside control words and groups; a space ends a control word except right after
    /// "\datafield".
    /// </summary>
    private string GetTextFromRTF(string sInputString)
    {
      string sOutputString = "";
      bool bIsInformationStart = false;
      bool bIsControlWord = false;
      bool bIsControlGroup = false;
      bool bIsEscapedCharacter = false;
      int iLen = sInputString.Length;
      int iStart = 0;
      char c;
      if (iLen < 4)
        return "";
      // try to find RTF content start
      iStart = sInputString.IndexOf("\\pard");
      if (iStart <= 0)
        return "";
      for (int i = iStart; i < iLen; i++)
      {
        c = sInputString[i];
        // check for control word
        if (c == '\\')
        { // backslash starting a control word
          bIsEscapedCharacter = true;
          bIsControlWord = true;
        }
        if (c == '{')
        { // opening brace opens a control group
          bIsEscapedCharacter = true;
          bIsControlGroup = true;
        }
        if (c == '}')
        { // closing brace ends the control group
          bIsEscapedCharacter = true;
          bIsInformationStart = true;
        }
        if (c == ' ')
        {// control word is ended by a space
          if (sInputString.IndexOf(@"\datafield", i - 10) + 10 != i)
          {
            bIsControlWord = false;
            bIsControlGroup = false;
            bIsInformationStart = false;
          }
        }

        // Escaped braces and backslashes produce the literal character and skip the escape pair.
        if (c == '\\' && sInputString[i + 1] == '{')
        {
          bIsControlWord = false;
          bIsControlGroup = false;
          bIsInformationStart = false;
          bIsEscapedCharacter = false;
          sOutputString += "{";
          i++;
        }
        else if (c == '\\' && sInputString[i + 1] == '}')
        {
          bIsControlWord = false;
          bIsControlGroup = false;
          bIsInformationStart = false;
          bIsEscapedCharacter = false;
          sOutputString += "}";
          i++;
        }
        else if (c == '\\' && sInputString[i + 1] == '\\')
        {
          bIsControlWord = false;
          bIsControlGroup = false;
          bIsInformationStart = false;
          bIsEscapedCharacter = false;
          sOutputString += "\\";
          i++;
        }
        else if ((sInputString.IndexOf("\\par ", i) == i)
          && (sInputString.IndexOf("\\pard", i) != i))
        {
          i += 4;
          bIsControlWord = false;
          bIsControlGroup = false;
          bIsInformationStart = false;
          bIsEscapedCharacter = false;
          sOutputString += "\n";
        }
        else if (sInputString.IndexOf("HYPERLINK", i) == i)
        {
          // skip until closing "\""
          int iIndex = sInputString.IndexOf('\"', i) - i + 1;
          while (sInputString[i + iIndex] != '\"') iIndex++;
          i += iIndex + 1;
        }
        else if (!bIsControlWord && !bIsControlGroup && !bIsInformationStart // do not allow technical parts
          && c != '\n' // new line heads will always be processed
          && (sInputString.IndexOf("HYPERLINK", i + 1) != i + 1)) // no link text
        {
          if (!bIsEscapedCharacter)
          {
            sOutputString += c;
          }
          else
          {
            bIsEscapedCharacter = false;
          }
        }
      }
      return sOutputString;
    } // private string GetTextFromRTF(string sInputString)

    /// <summary>
    /// Values not starting with "{\rtf1" (after leading whitespace) are treated as plain text and
    /// returned unchanged; RTF is converted by a RichTextBox, and an ArgumentException from it
    /// returns the input as is.
    /// </summary>
    public string GetTextFromRTFCS(string sInputString)
    {
      if (sInputString == null || sInputString == "")
        return "";
      try
      {
        if (!sInputString.TrimStart().StartsWith("{\\rtf1", StringComparison.Ordinal))
          return sInputString;
        using (RichTextBox rt = new RichTextBox { Rtf = sInputString })
          return rt.Text;
      }
      catch (ArgumentException)
      {//probably wrong encoding, fallback to plain text
        return sInputString;
      }
    } // public string GetTextFromRTFCS(string sInputString)

    /// <summary>
    /// Horizontal DPI of the screen via a Graphics for the desktop handle; 96 on any failure.
    /// </summary>
    public int GetDPIValue()
    {
      int iDPI = TREE_DPI_DEF;

      try
      {
        using (Graphics tGraphics = Graphics.FromHwnd(IntPtr.Zero))
          iDPI = (int)tGraphics.DpiX;
      }
      catch (Exception) // exception handling for all unexpected and fatal exceptions
      {
        iDPI = TREE_DPI_DEF;
      } // try...catch (Exception ex)

      return iDPI;
    } // public int GetDPIValue()

    /// <summary>
    /// Scales a 96-DPI value up for the current screen, multiplying before dividing to keep
    /// precision: 170 at 120 DPI gives 20400 / 96 = 212; screens at or below 96 DPI leave it
    /// unchanged.
    /// </summary>
    public int CalcDPIValue(int iOriginValue) // for display
    {
      int iValue;
      int iActual = GetDPIValue();
      if (iActual > TREE_DPI_DEF)
        iValue = iOriginValue * iActual / TREE_DPI_DEF;
      else
        iValue = iOriginValue;
      return iValue;
    } // public int CalcDPIValue(int iOriginValue) // for display

    /// <summary>
    /// Inverse of CalcDPIValue before storing: 212 at 120 DPI gives 20352 / 120 = 169, so a round
    /// trip can lose a pixel to integer division.
    /// </summary>
    public int CalcOriginDPIValue(int iOriginValue) // after retrieval
    {
      int iValue;
      int iActual = GetDPIValue();
      if (iActual > TREE_DPI_DEF)
        iValue = iOriginValue * TREE_DPI_DEF / iActual;
      else
        iValue = iOriginValue;
      return iValue;
    } // public int CalcOriginDPIValue(int iOriginValue) // after retrieval
    #endregion // --- private ---
    #endregion // - methods -
  } // public class ClassTree : ClassTable
} // namespace PasswordDB
