using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace PasswordDB
{
    /// <summary>
    /// All settings of the program and their INI file.
    /// </summary>
    public class ClassOptions
    {
        public static string PASSDB_FILE = "PasswordDB.ini";
        public static string PASSDB_APPFOLDER = "PasswordDB";
        public static string PASSDB_LINEFEED = "\r\n";
        public static string PASSDB_CHARSET_SYSTEMDEF = "System default";

        // Every setting is written to and read from the INI file under its field name.
        // files and start
        public string m_sAppDir = "";
        public string m_sIniFile = "";
        public string[] m_saArgs = Environment.GetCommandLineArgs();
        /// <summary>
        /// Charset of the program's own files (INI, mutex).
        /// </summary>
        public string m_sCharsetInternal = "utf-8";
        public bool m_bOneInstance = true;

        // program settings
        public string m_sStartupFile = "";
        public bool m_bHideKeyEntryPassword = true;
        public bool m_bDirectEditKeyEntryPassword = false;
        public bool m_bAlwaysAskForPassword = false;
        public bool m_bShowDialogPassword = false;
        public bool m_bSearchNearbyPasswordFile = false;
        public bool m_bLockProgram = false;
        public int m_iLockInterval = 5 * 60 * 1000; // in ms
        public bool m_bLockProgramClearClipboard = true;
        /// <summary>
        /// An encoding name of Encoding.GetEncodings(), or "" for the system default.
        /// </summary>
        public string m_sCharset = "";
        public bool m_bUseFontSettings = false;
        public string m_sFontName = "Microsoft Sans Serif";
        public float m_fFontSize = 9F;

        // layout settings
        public bool m_bShowButtons = true;
        public bool m_bShowStatusBar = true;
        public bool m_bHideCreationDate = false;
        public bool m_bSmallIcons = true;
        public bool m_bShowTrayIcon = true;
        public bool m_bLockOnTray = false;
        public bool m_bSendToTrayOnStartup = false;
        public bool m_bSendToTrayOnClose = false;
        public bool m_bEnableImagePreview = true;

        // file settings
        public bool m_bConfirmChanges = true;
        public bool m_bIgnoreChangesOnShutdown = false;
        public bool m_bAcceptTab = false;
        public bool m_bEnablePlainTextCopy = false;
        public bool m_bEnableNewEntryValues = false;
        public string m_sNewEntryValue = "%YYYY-%MM-%DD";
        public int m_iTableColumns = 4;
        public int m_iTableRows = 5;
        public int m_iTableWidth = 150;
        public string m_sCSVSeparator = ClassTable.TAB_CSVSEPARATOR;
        public string m_sCSVQuoteMark = ClassTable.TAB_CSVQUOTEMARK;
        public string m_sCSVLinefeed = "\\r\\n";
        public bool m_bShredTemporaryFiles = false;
        public bool m_bBinarySaving = true;
        public bool m_bBase64Strings = true;

        public ClassFormColors m_tFormColors = new ClassFormColors();

        /// <summary>
        /// Sets m_sAppDir, ending with a separator, and creates the folder.
        /// </summary>
        /// <param name="bPortable">true = the program's folder, else the user's application data</param>
        public void InitHomeFolders(bool bPortable)
        {
            if (bPortable)
                m_sAppDir = AppDomain.CurrentDomain.BaseDirectory;
            else
                m_sAppDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PASSDB_APPFOLDER);
            if (!m_sAppDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                m_sAppDir += Path.DirectorySeparatorChar;
            Directory.CreateDirectory(m_sAppDir);
        }

        #region INI file
        /// <summary>
        /// The settings that the INI file holds: every public bool, int, float and string field
        /// but the paths and the internal charset.
        /// </summary>
        private FieldInfo[] GetIniFields()
        {
            Type[] taTypes = { typeof(bool), typeof(int), typeof(float), typeof(string) };
            string[] saLeftOut = { "m_sAppDir", "m_sIniFile", "m_sCharsetInternal" };
            return typeof(ClassOptions).GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => taTypes.Contains(f.FieldType) && !saLeftOut.Contains(f.Name)).ToArray();
        }

        public bool LoadIniFile(string sFileName)
        {
            ClassInit tIni = new ClassInit(false, m_sCharsetInternal);
            if (!tIni.LoadFromFile(sFileName, false))
                return false;

            foreach (FieldInfo tField in GetIniFields())
            {
                string sValue = tIni.EntryGetString(tField.Name, null);
                if (sValue == null)
                    continue;
                try
                {
                    if (tField.FieldType == typeof(bool))
                        tField.SetValue(this, tIni.EntryGetBool(tField.Name, false));
                    else
                        tField.SetValue(this, Convert.ChangeType(sValue, tField.FieldType, CultureInfo.InvariantCulture));
                }
                catch (FormatException)
                {
                    // an unreadable value keeps the default
                }
            }

            for (int i = 0; i < ClassFormColors.COLOR_COUNT; i++)
            {
                int iColor;
                ClassFormColors.ColorType eType = (ClassFormColors.ColorType)i;
                if (int.TryParse(tIni.EntryGetString("Color." + eType, ""), out iColor))
                    m_tFormColors.SetColor(eType, Color.FromArgb(iColor));
            }
            for (int i = 0; i < ClassFormColors.CUSTOM_COLOR_COUNT; i++)
            {
                int iColor;
                if (int.TryParse(tIni.EntryGetString("CustomColor" + i, ""), out iColor))
                    m_tFormColors.SetCustomColor(i, iColor);
            }
            return true;
        }

        public bool SaveIniFile(string sFileName)
        {
            ClassInit tIni = new ClassInit(false, m_sCharsetInternal);

            foreach (FieldInfo tField in GetIniFields())
            {
                if (tField.FieldType == typeof(bool))
                    tIni.EntryAddBool(tField.Name, (bool)tField.GetValue(this));
                else
                    tIni.EntryAddString(tField.Name, Convert.ToString(tField.GetValue(this), CultureInfo.InvariantCulture));
            }
            for (int i = 0; i < ClassFormColors.COLOR_COUNT; i++)
            {
                ClassFormColors.ColorType eType = (ClassFormColors.ColorType)i;
                tIni.EntryAddString("Color." + eType, m_tFormColors.GetColor(eType).ToArgb().ToString());
            }
            for (int i = 0; i < ClassFormColors.CUSTOM_COLOR_COUNT; i++)
                tIni.EntryAddString("CustomColor" + i, m_tFormColors.GetCustomColor(i).ToString());
            return tIni.SaveToFile(sFileName, false);
        }
        #endregion

        #region charset
        /// <summary>
        /// The name if Encoding.GetEncodings() has it, else "" (the system default).
        /// </summary>
        public string CheckCharset(string sCharset)
        {
            if (Encoding.GetEncodings().Any(e => e.Name == sCharset))
                return sCharset;
            return "";
        }

        public string GetCharsetDisplayName(string sCharset)
        {
            if (CheckCharset(sCharset) == "")
                return PASSDB_CHARSET_SYSTEMDEF;
            return sCharset;
        }

        /// <summary>
        /// A name that Encoding.GetEncoding takes.
        /// </summary>
        public string GetCharsetEncodingName(string sCharset)
        {
            if (CheckCharset(sCharset) == "")
                return Encoding.Default.WebName;
            return sCharset;
        }

        public void SetAllCharsetsToComboBox(ref ComboBox tComboBox)
        {
            tComboBox.Items.Clear();
            tComboBox.Items.Add(PASSDB_CHARSET_SYSTEMDEF);
            foreach (string sName in Encoding.GetEncodings().Select(e => e.Name).OrderBy(s => s))
                tComboBox.Items.Add(sName);
        }
        #endregion

        #region helpers
        /// <summary>
        /// Scales a value at 96 DPI up for the screen, with ClassTree's own scaling.
        /// </summary>
        public int CalcDPIValue(int iOriginValue)
        {
            return new ClassTree(null, m_sCharsetInternal).CalcDPIValue(iOriginValue);
        }

        /// <summary>
        /// A rich edit box counts a line break as one character.
        /// </summary>
        public string GetRichEditEmulateLineFeed(string sText)
        {
            return sText.Replace("\r\n", "\n");
        }

        /// <summary>
        /// Line break characters as the text of the CSV combo box: "\r\n" gives @"\r\n".
        /// </summary>
        public string LinefeedToString(string sLinefeed)
        {
            return sLinefeed.Replace("\r", "\\r").Replace("\n", "\\n");
        }

        /// <summary>
        /// The reverse of LinefeedToString: @"\r\n" gives "\r\n".
        /// </summary>
        public string StringToLinefeed(string sText)
        {
            return sText.Replace("\\r", "\r").Replace("\\n", "\n");
        }
        #endregion
    }
}
