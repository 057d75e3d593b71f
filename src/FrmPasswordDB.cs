using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PasswordDB
{
    /// <summary>
    /// Main window: the container of the open safes (FrmChild) and their menus.
    /// </summary>
    public class FrmPasswordDB : Form
    {
        public static string PASSDB_FILEEXTENSION = ".apw";
        public static string PASSDB_LANGUAGEFILE = "Language.ini";

        ClassMutex m_tMutex;
        ClassOptions m_tOptions;
        ClassInit m_tLanguage;

        string m_sMWrongPassword;
        string m_sMOpenFailed;
        string m_sMCorrected;

        private MenuStrip MenMain;
        private ToolStripMenuItem MenFile;
        private ToolStripMenuItem MenNew;
        private ToolStripMenuItem MenOpen;
        private ToolStripMenuItem MenSave;
        private ToolStripMenuItem MenSaveAs;
        private ToolStripMenuItem MenClose;
        private ToolStripMenuItem MenExit;
        private ToolStripMenuItem MenEdit;
        private ToolStripMenuItem MenAddFolder;
        private ToolStripMenuItem MenAddSubfolder;
        private ToolStripMenuItem MenAddEntry;
        private ToolStripMenuItem MenAddKey;
        private ToolStripMenuItem MenAddTable;
        private ToolStripMenuItem MenDelete;
        private OpenFileDialog OpdFile;

        public FrmPasswordDB(ClassMutex tMutex)
        {
            InitializeComponent();

            m_tMutex = tMutex;

            // The options are loaded as Program loads them.
            m_tOptions = new ClassOptions();
            m_tOptions.InitHomeFolders(false);
            m_tOptions.m_sIniFile = m_tOptions.m_sAppDir + ClassOptions.PASSDB_FILE;
            m_tOptions.LoadIniFile(m_tOptions.m_sIniFile);

            // Without a language file every text is its default.
            m_tLanguage = new ClassInit(false, m_tOptions.m_sCharsetInternal);
            m_tLanguage.LoadFromFile(m_tOptions.m_sAppDir + PASSDB_LANGUAGEFILE, false);

            if (m_tOptions.m_bUseFontSettings)
                Font = new Font(m_tOptions.m_sFontName, m_tOptions.m_fFontSize);
            MenMain.Font = SystemFonts.MenuFont;
            m_tOptions.m_tFormColors.AssignColorsToForm(this);
            SetLanguage();
        }

        public ClassOptions GetOptions()
        {
            return m_tOptions;
        }

        public FrmChild GetActiveChild()
        {
            return ActiveMdiChild as FrmChild;
        }

        #region safes
        public FrmChild NewSafe()
        {
            FrmChild tChild = new FrmChild(Font, m_tLanguage, m_tOptions);
            tChild.NewTree();
            ShowChild(tChild);
            return tChild;
        }

        private void ShowChild(FrmChild tChild)
        {
            tChild.MdiParent = this;
            tChild.WindowState = FormWindowState.Maximized;
            tChild.Show();
        }

        /// <summary>
        /// The password of a safe: from a key file of the same name beside it when the options
        /// allow, else from the password dialog.
        /// </summary>
        /// <returns>null when cancelled</returns>
        private string AskForPassword(string sFileName)
        {
            string sKeyFile = Path.ChangeExtension(sFileName, ClassPasswordGenerator.PASSGEN_FILEEXTENSION_KEY);
            if (m_tOptions.m_bSearchNearbyPasswordFile && File.Exists(sKeyFile))
                return new ClassPasswordGenerator(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset)).LoadPasswordFile(sKeyFile);

            FrmPassword tDlg = new FrmPassword(Font, m_tLanguage, m_tOptions);
            tDlg.SetTitle(sFileName);
            if (tDlg.ShowDialog() != DialogResult.OK)
                return null;
            return tDlg.GetPassword();
        }

        /// <summary>
        /// Asks for the password and opens the safe in a new window; says why when it cannot.
        /// </summary>
        public FrmChild OpenSafe(string sFileName)
        {
            string sPassword = AskForPassword(sFileName);
            if (sPassword == null)
                return null;

            FrmChild tChild = new FrmChild(Font, m_tLanguage, m_tOptions);
            ClassTree.LoadResult eResult = tChild.LoadTree(sFileName, sPassword);
            if (eResult == ClassTree.LoadResult.WrongPassword || eResult == ClassTree.LoadResult.Failed)
            {
                tChild.Dispose();
                ShowMessage(eResult == ClassTree.LoadResult.WrongPassword ? m_sMWrongPassword : m_sMOpenFailed, FrmMessageBox.MessageBoxType.MBT_ERROR);
                return null;
            }
            ShowChild(tChild);
            if (eResult == ClassTree.LoadResult.DoneWithCorrections)
                ShowMessage(m_sMCorrected, FrmMessageBox.MessageBoxType.MBT_INFORMATION);
            return tChild;
        }

        private void ShowMessage(string sMessage, FrmMessageBox.MessageBoxType eType)
        {
            new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, true).DoMessageBox(sMessage, eType);
        }
        #endregion

        #region events
        /// <summary>
        /// Opens the files of the command line, else the startup file.
        /// </summary>
        private void FrmPasswordDB_Shown(object sender, EventArgs e)
        {
            for (int i = 1; i < m_tOptions.m_saArgs.Length; i++)
                OpenSafe(m_tOptions.m_saArgs[i]);
            if (m_tOptions.m_saArgs.Length <= 1 && m_tOptions.m_sStartupFile != "" && File.Exists(m_tOptions.m_sStartupFile))
                OpenSafe(m_tOptions.m_sStartupFile);
        }

        private void FrmPasswordDB_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_tMutex.FreeMutex();
        }

        private void MenFile_DropDownOpening(object sender, EventArgs e)
        {
            bool bSafe = GetActiveChild() != null;
            MenSave.Enabled = MenSaveAs.Enabled = MenClose.Enabled = bSafe;
        }

        private void MenEdit_DropDownOpening(object sender, EventArgs e)
        {
            foreach (ToolStripItem tItem in MenEdit.DropDownItems)
                tItem.Enabled = GetActiveChild() != null;
        }

        private void MenNew_Click(object sender, EventArgs e)
        {
            NewSafe();
        }

        private void MenOpen_Click(object sender, EventArgs e)
        {
            if (OpdFile.ShowDialog() == DialogResult.OK)
                OpenSafe(OpdFile.FileName);
        }

        private void MenSave_Click(object sender, EventArgs e)
        {
            if (GetActiveChild() != null)
                GetActiveChild().SaveSafe(sender == MenSaveAs);
        }

        private void MenClose_Click(object sender, EventArgs e)
        {
            if (GetActiveChild() != null)
                GetActiveChild().Close();
        }

        private void MenExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MenAdd_Click(object sender, EventArgs e)
        {
            FrmChild tChild = GetActiveChild();
            if (tChild == null)
                return;
            if (sender == MenAddFolder || sender == MenAddSubfolder)
                tChild.AddFolder(sender == MenAddSubfolder);
            else if (sender == MenAddEntry)
                tChild.AddSimpleEntry();
            else if (sender == MenAddKey)
                tChild.AddKey();
            else if (sender == MenAddTable)
                tChild.AddTable();
        }

        private void MenDelete_Click(object sender, EventArgs e)
        {
            if (GetActiveChild() != null)
                GetActiveChild().DeleteSelected();
        }
        #endregion

        void SetLanguage()
        {
            Text = m_tLanguage.EntryGetString("FrmPasswordDB.Caption", "PasswordDB");
            MenFile.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenFile", "&File");
            MenNew.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenNew", "&New");
            MenOpen.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenOpen", "&Open...");
            MenSave.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenSave", "&Save");
            MenSaveAs.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenSaveAs", "Save &as...");
            MenClose.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenClose", "&Close");
            MenExit.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenExit", "E&xit");
            MenEdit.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenEdit", "&Edit");
            MenAddFolder.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenAddFolder", "Add folder");
            MenAddSubfolder.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenAddSubfolder", "Add subfolder");
            MenAddEntry.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenAddEntry", "Add entry");
            MenAddKey.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenAddKey", "Add key");
            MenAddTable.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenAddTable", "Add table");
            MenDelete.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenDelete", "Delete");
            OpdFile.Filter = m_tLanguage.EntryGetString("FrmPasswordDB.OpdFile", "Password DB(*.apw)|*.apw|(*.*)|*.*");

            m_sMWrongPassword = m_tLanguage.EntryGetString("FrmPasswordDB.m_sMWrongPassword", "Wrong password!");
            m_sMOpenFailed = m_tLanguage.EntryGetString("FrmPasswordDB.m_sMOpenFailed", "The file could not be opened: it is no safe, or it is damaged.");
            m_sMCorrected = m_tLanguage.EntryGetString("FrmPasswordDB.m_sMCorrected", "The safe held items with faulty paths; they were corrected.");
        }

        private ToolStripMenuItem NewMenuItem(string sName, Keys eShortcut, EventHandler tClick)
        {
            ToolStripMenuItem tItem = new ToolStripMenuItem();
            tItem.Name = sName;
            tItem.ShortcutKeys = eShortcut;
            if (tClick != null)
                tItem.Click += tClick;
            return tItem;
        }

        private void InitializeComponent()
        {
            this.MenMain = new MenuStrip();
            this.MenFile = NewMenuItem("MenFile", Keys.None, null);
            this.MenNew = NewMenuItem("MenNew", Keys.Control | Keys.N, this.MenNew_Click);
            this.MenOpen = NewMenuItem("MenOpen", Keys.Control | Keys.O, this.MenOpen_Click);
            this.MenSave = NewMenuItem("MenSave", Keys.Control | Keys.S, this.MenSave_Click);
            this.MenSaveAs = NewMenuItem("MenSaveAs", Keys.None, this.MenSave_Click);
            this.MenClose = NewMenuItem("MenClose", Keys.None, this.MenClose_Click);
            this.MenExit = NewMenuItem("MenExit", Keys.Alt | Keys.F4, this.MenExit_Click);
            this.MenEdit = NewMenuItem("MenEdit", Keys.None, null);
            this.MenAddFolder = NewMenuItem("MenAddFolder", Keys.None, this.MenAdd_Click);
            this.MenAddSubfolder = NewMenuItem("MenAddSubfolder", Keys.None, this.MenAdd_Click);
            this.MenAddEntry = NewMenuItem("MenAddEntry", Keys.None, this.MenAdd_Click);
            this.MenAddKey = NewMenuItem("MenAddKey", Keys.None, this.MenAdd_Click);
            this.MenAddTable = NewMenuItem("MenAddTable", Keys.None, this.MenAdd_Click);
            this.MenDelete = NewMenuItem("MenDelete", Keys.None, this.MenDelete_Click);
            this.OpdFile = new OpenFileDialog();
            this.MenMain.SuspendLayout();
            this.SuspendLayout();

            this.MenMain.Items.AddRange(new ToolStripItem[] { this.MenFile, this.MenEdit });
            this.MenMain.Name = "MenMain";
            this.MenFile.DropDownItems.AddRange(new ToolStripItem[] {
                this.MenNew, this.MenOpen, this.MenSave, this.MenSaveAs, this.MenClose, new ToolStripSeparator(), this.MenExit });
            this.MenFile.DropDownOpening += new EventHandler(this.MenFile_DropDownOpening);
            this.MenEdit.DropDownItems.AddRange(new ToolStripItem[] {
                this.MenAddFolder, this.MenAddSubfolder, this.MenAddEntry, this.MenAddKey, this.MenAddTable, new ToolStripSeparator(), this.MenDelete });
            this.MenEdit.DropDownOpening += new EventHandler(this.MenEdit_DropDownOpening);

            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(900, 600);
            this.Controls.Add(this.MenMain);
            this.Font = new Font("Microsoft Sans Serif", 9F);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.MenMain;
            this.Name = "FrmPasswordDB";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Shown += new EventHandler(this.FrmPasswordDB_Shown);
            this.FormClosed += new FormClosedEventHandler(this.FrmPasswordDB_FormClosed);
            this.MenMain.ResumeLayout(false);
            this.MenMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
