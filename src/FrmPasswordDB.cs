/*
 * Runs the main window that holds the open safes as maximized child windows and drives them
 * through its menus and toolbar. The constructor loads the options and the language texts, and the
 * same options and language objects are passed to each child and dialog it creates. Opening a safe
 * asks for its password, either from a key file beside it or from a dialog, then loads it or
 * detaches it from a carrier file into a new child. ApplyOptions carries changed settings into the
 * window and every open child. A global message filter records input time, a one-second timer
 * locks after idle time, and m_tlLockedChildren links Lock, the filter and Unlock. A 500 ms timer
 * polls the shared mutex so that a second start can hand over its files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PasswordDB
{
    /// <summary>
    /// Main window: the container of the open safes (FrmChild) and their menus.
    /// </summary>
    public class FrmPasswordDB : Form, IMessageFilter
    {
        /// <summary>
        /// Extension of safe files; the default filter text of OpdFile in SetLanguage names the
        /// same extension, so the two must change together.
        /// </summary>
        public static string PASSDB_FILEEXTENSION = ".apw";
        /// <summary>
        /// Looked up in the program folder (m_sAppDir) by the constructor.
        /// </summary>
        public static string PASSDB_LANGUAGEFILE = "Language.ini";

        /// <summary>
        /// Shared with a second start of the program: CheckMutex reads its requests on each
        /// TmrMutex tick, and FormClosed frees it.
        /// </summary>
        ClassMutex m_tMutex;
        /// <summary>
        /// Loaded in the constructor and passed by ref to the options dialog, so that dialog can
        /// replace it; the same object goes to every child and dialog made here.
        /// </summary>
        ClassOptions m_tOptions;
        /// <summary>
        /// Every lookup gives a key and a default text, and the default is used when the file lacks
        /// the key.
        /// </summary>
        ClassInit m_tLanguage;

        /// <summary>
        /// The font when the options set none.
        /// </summary>
        Font m_tDefaultFont;

        /// <summary>
        /// The safes hidden by the lock, and the time of the last key or mouse input.
        /// </summary>
        List<FrmChild> m_tlLockedChildren = new List<FrmChild>();
        /// <summary>
        /// Set at construction, so the lock interval counts from start until the first input
        /// arrives.
        /// </summary>
        DateTime m_tLastInput = DateTime.Now;
        /// <summary>
        /// True from the moment an unlock is queued until Unlock ends. The password dialogs' own
        /// keystrokes also pass the filter, and this flag keeps them from queueing a second unlock.
        /// </summary>
        bool m_bUnlocking;

        /// <summary>
        /// Set by File > Exit, so that closing does not go to the tray.
        /// </summary>
        bool m_bExit;

        /// <summary>
        /// The open find dialog, and the search terms used while the program runs.
        /// </summary>
        FrmFind m_tFindForm;
        /// <summary>
        /// Passed by ref to each new find dialog, so the terms can outlast one dialog and carry
        /// over to the next one, even for another safe.
        /// </summary>
        string[] m_saFindBuffer = new string[10];

        /// <summary>
        /// Message texts, filled by SetLanguage in the constructor before any of them is shown.
        /// </summary>
        string m_sMWrongPassword;
        string m_sMOpenFailed;
        string m_sMCorrected;
        string m_sMFileFailed;
        string m_sMNoAttachedSafe;
        string m_sMExportFiles;

        /// <summary>
        /// Built in InitializeComponent; their visible texts are set later by SetLanguage.
        /// </summary>
        private MenuStrip MenMain;
        private ToolStripMenuItem MenFile;
        private ToolStripMenuItem MenNew;
        private ToolStripMenuItem MenOpen;
        private ToolStripMenuItem MenSave;
        private ToolStripMenuItem MenSaveAs;
        private ToolStripMenuItem MenOpenFromFile;
        private ToolStripMenuItem MenAttachToFile;
        private ToolStripMenuItem MenExportText;
        private ToolStripMenuItem MenExportHtml;
        private ToolStripMenuItem MenClose;
        private ToolStripMenuItem MenExit;
        private ToolStripMenuItem MenEdit;
        private ToolStripMenuItem MenAddFolder;
        private ToolStripMenuItem MenAddSubfolder;
        private ToolStripMenuItem MenAddEntry;
        private ToolStripMenuItem MenAddKey;
        private ToolStripMenuItem MenAddTable;
        private ToolStripMenuItem MenAddFile;
        private ToolStripMenuItem MenDelete;
        private ToolStripMenuItem MenCopy;
        private ToolStripMenuItem MenCopyText;
        private ToolStripMenuItem MenPaste;
        private ToolStripMenuItem MenFind;
        private ToolStripMenuItem MenFindNext;
        private ToolStripMenuItem MenTableOptions;
        private ToolStripMenuItem MenExportTable;
        private ToolStripMenuItem MenSaveAttachedFile;
        private ToolStripMenuItem MenOpenAttachedFile;
        private ToolStripMenuItem MenExtras;
        private ToolStripMenuItem MenOptions;
        private ToolStripMenuItem MenLock;
        private ToolStrip TlsMain;
        private StatusStrip StsMain;
        private ToolStripStatusLabel StsFile;
        private NotifyIcon NtiTray;
        private Timer TmrLock;
        private Timer TmrMutex;
        private OpenFileDialog OpdFile;

        public FrmPasswordDB(ClassMutex tMutex)
        {
            // Must run first, because SetLanguage and ApplyOptions write to the controls it
            // creates.
            InitializeComponent();

            m_tMutex = tMutex;

            // The options are loaded as Program loads them.
            m_tOptions = new ClassOptions();
            // The home folders are set before m_sAppDir is used to build the INI path on the next
            // line.
            m_tOptions.InitHomeFolders(false);
            m_tOptions.m_sIniFile = m_tOptions.m_sAppDir + ClassOptions.PASSDB_FILE;
            m_tOptions.LoadIniFile(m_tOptions.m_sIniFile);

            // Without a language file every text is its default.
            m_tLanguage = new ClassInit(false, m_tOptions.m_sCharsetInternal);
            // The charset from the INI file is used to read the language file, so the options must
            // be loaded before this.
            m_tLanguage.LoadFromFile(m_tOptions.m_sAppDir + PASSDB_LANGUAGEFILE, false);

            // Keeps the font set in InitializeComponent, so ApplyOptions can return to it when the
            // font settings are turned off.
            m_tDefaultFont = Font;
            SetLanguage();
            // Passing the current Base64 mode and charset as the old values means nothing is
            // converted. No child is open yet anyway, so only the window itself takes the
            // settings.
            ApplyOptions(m_tOptions.m_bBase64Strings, m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset));
            // The filter sees every message of this thread's loop and feeds PreFilterMessage;
            // FormClosed removes it.
            Application.AddMessageFilter(this);
        }

        public ClassOptions GetOptions()
        {
            return m_tOptions;
        }

        public FrmChild GetActiveChild()
        {
            // null when no child is active, and also when the active child is not an FrmChild,
            // because of the as cast.
            return ActiveMdiChild as FrmChild;
        }

        #region safes
        public FrmChild NewSafe()
        {
            FrmChild tChild = new FrmChild(Font, m_tLanguage, m_tOptions);
            // The child gets an empty tree before it is shown.
            tChild.NewTree();
            ShowChild(tChild);
            return tChild;
        }

        private void ShowChild(FrmChild tChild)
        {
            tChild.MdiParent = this;
            // Every safe window is shown maximized, whether new or opened.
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
            // Same folder and name as the safe, with the key-file extension instead of the safe's.
            string sKeyFile = Path.ChangeExtension(sFileName, ClassPasswordGenerator.PASSGEN_FILEEXTENSION_KEY);
            // The dialog is skipped only when the option is on and the key file exists; in that
            // case the password comes from the file without asking.
            if (m_tOptions.m_bSearchNearbyPasswordFile && File.Exists(sKeyFile))
                return new ClassPasswordGenerator(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset)).LoadPasswordFile(sKeyFile);

            FrmPassword tDlg = new FrmPassword(Font, m_tLanguage, m_tOptions);
            tDlg.SetTitle(sFileName);
            // Cancel yields null, which OpenSafe takes as "do nothing".
            if (tDlg.ShowDialog() != DialogResult.OK)
                return null;
            return tDlg.GetPassword();
        }

        /// <summary>
        /// Asks for the password and opens the safe in a new window, or the safe hidden in a
        /// carrier file (bAttached); says why when it cannot.
        /// </summary>
        public FrmChild OpenSafe(string sFileName, bool bAttached = false)
        {
            string sPassword = AskForPassword(sFileName);
            if (sPassword == null)
                return null;

            FrmChild tChild = new FrmChild(Font, m_tLanguage, m_tOptions);
            // Both paths report a LoadResult; the attached path reads the safe out of a carrier
            // file rather than a safe file.
            ClassTree.LoadResult eResult = bAttached ? tChild.DetachTree(sFileName, sPassword) : tChild.LoadTree(sFileName, sPassword);
            // Only these two results count as failure. Any other result, DoneWithCorrections
            // included, gets the child shown.
            if (eResult == ClassTree.LoadResult.WrongPassword || eResult == ClassTree.LoadResult.Failed)
            {
                // The child was never shown, so it is only disposed.
                tChild.Dispose();
                // A wrong password has its own text. Any other failure reads "no attached safe" in
                // attached mode and "could not be opened" otherwise.
                ShowMessage(eResult == ClassTree.LoadResult.WrongPassword ? m_sMWrongPassword : bAttached ? m_sMNoAttachedSafe : m_sMOpenFailed,
                    FrmMessageBox.MessageBoxType.MBT_ERROR);
                return null;
            }
            ShowChild(tChild);
            // The note comes after Show, so the corrected safe is already visible behind the
            // message.
            if (eResult == ClassTree.LoadResult.DoneWithCorrections)
                ShowMessage(m_sMCorrected, FrmMessageBox.MessageBoxType.MBT_INFORMATION);
            return tChild;
        }

        private void ShowMessage(string sMessage, FrmMessageBox.MessageBoxType eType)
        {
            // A modal box owned by this window, in the current font and language.
            new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, true).DoMessageBox(sMessage, eType);
        }
        #endregion

        #region options
        /// <summary>
        /// Makes the settings take effect in the window and in every open safe. The open safes
        /// take the storage modes and the charset; their attached files are stored anew when
        /// Base64 changed, their tables when the charset changed.
        /// </summary>
        public void ApplyOptions(bool bOldBase64Strings, string sOldCharset)
        {
            // The name is resolved the same way as the callers' sOldCharset, so the comparison
            // below is between encoding names.
            string sCharset = m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset);

            // With font settings off, the window goes back to the font kept by the constructor.
            Font = m_tOptions.m_bUseFontSettings ? new Font(m_tOptions.m_sFontName, m_tOptions.m_fFontSize) : m_tDefaultFont;
            // The menu always uses the system menu font, whatever the font options say.
            MenMain.Font = SystemFonts.MenuFont;
            TlsMain.Visible = m_tOptions.m_bShowButtons;
            TlsMain.ImageScalingSize = m_tOptions.m_bSmallIcons ? new Size(16, 16) : new Size(24, 24);
            StsMain.Visible = m_tOptions.m_bShowStatusBar;
            NtiTray.Visible = m_tOptions.m_bShowTrayIcon;
            // The window takes its colours before the children, and each child takes the same
            // colours below.
            m_tOptions.m_tFormColors.AssignColorsToForm(this);
            foreach (Form tForm in MdiChildren)
            {
                // The cast expects every MDI child to be an FrmChild; NewSafe and OpenSafe create
                // only those.
                FrmChild tChild = (FrmChild)tForm;
                ClassTree tTree = tChild.GetTree();
                // The binary mode is set on every call without a compare. Only the Base64 and
                // charset changes need stored data rewritten, so only those two are compared.
                tTree.SetBinarySaveMode(m_tOptions.m_bBinarySaving);
                if (bOldBase64Strings != m_tOptions.m_bBase64Strings)
                {
                    tTree.SetBase64StringsMode(m_tOptions.m_bBase64Strings);
                    // After the mode switch, the stored data entries are rewritten into the new
                    // form. For example, turning Base64 on with one file attached converts that
                    // file's data now, not at the next save.
                    tTree.UpdateAllDataEntries();
                }
                if (sOldCharset != sCharset)
                {
                    // The tables are read in the old charset before the tree takes the new one.
                    tTree.ConvertAllTableCharsets(sCharset);
                    tTree.SetCharset(sCharset);
                }
                // Child fonts follow the window font just set above.
                tChild.Font = Font;
                m_tOptions.m_tFormColors.AssignColorsToForm(tChild);
                // Runs after the tree changes, so the child refreshes with data already in the new
                // form.
                tChild.ApplyOptions();
            }
        }

        /// <summary>
        /// Options dialog; on OK the settings are stored, written to the INI file and take effect.
        /// </summary>
        private void MenOptions_Click(object sender, EventArgs e)
        {
            FrmOptions tDlg = new FrmOptions(Font, m_tLanguage, ref m_tOptions);
            // The old values are captured before the dialog can change them, because ApplyOptions
            // needs them for its compare.
            bool bBase64Strings = m_tOptions.m_bBase64Strings;
            string sCharset = m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset);

            // On Cancel nothing is stored, written or applied.
            if (tDlg.ShowDialog() != DialogResult.OK)
                return;
            tDlg.StoreOptions();
            // Written before applying, so the INI file holds the new settings even if applying
            // them has no visible effect.
            m_tOptions.SaveIniFile(m_tOptions.m_sIniFile);
            ApplyOptions(bBase64Strings, sCharset);
        }
        #endregion

        #region lock and tray
        /// <summary>
        /// Notes each key and mouse input; the first key or click after a lock unlocks.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            // Win32 message ids for key down, mouse move, left button down and right button down.
            const int WM_KEYDOWN = 0x100, WM_MOUSEMOVE = 0x200, WM_LBUTTONDOWN = 0x201, WM_RBUTTONDOWN = 0x204;
            // Only these four messages count as input. Key up or a middle-button click, for
            // example, does not reset the idle time.
            if (m.Msg == WM_KEYDOWN || m.Msg == WM_MOUSEMOVE || m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN)
            {
                m_tLastInput = DateTime.Now;
                // Mouse moves reset the idle time but never unlock; a key or a left or right click
                // does. That happens only while safes are locked, while the window is visible (not
                // in the tray) and while no unlock is already queued.
                if (m.Msg != WM_MOUSEMOVE && m_tlLockedChildren.Count > 0 && Visible && !m_bUnlocking)
                {
                    m_bUnlocking = true;
                    // BeginInvoke defers Unlock until this message is handled, so the password
                    // dialogs do not open from inside the filter.
                    BeginInvoke(new MethodInvoker(Unlock));
                }
            }
            // Returning false lets every message go on, so the key or click that starts the unlock
            // also reaches its control.
            return false;
        }

        private void TmrLock_Tick(object sender, EventArgs e)
        {
            // The timer ticks each second and m_iLockInterval is in milliseconds. With 60000, the
            // lock falls on the first tick at least 60 s after the last input, so up to about 61
            // s. Nothing happens when no child is visible, for example when everything is already
            // locked.
            if (m_tOptions.m_bLockProgram && (DateTime.Now - m_tLastInput).TotalMilliseconds >= m_tOptions.m_iLockInterval &&
                MdiChildren.Any(f => f.Visible))
                Lock();
        }

        /// <summary>
        /// Hides every safe window; the clipboard is cleared when the options say so.
        /// </summary>
        public void Lock()
        {
            // Only visible children are hidden and recorded, so a child hidden by an earlier Lock
            // is not added to the list twice.
            foreach (Form tForm in MdiChildren)
            {
                if (tForm.Visible)
                {
                    tForm.Hide();
                    m_tlLockedChildren.Add((FrmChild)tForm);
                }
            }
            // The clipboard is cleared even when no window was hidden.
            if (m_tOptions.m_bLockProgramClearClipboard)
                Clipboard.Clear();
        }

        /// <summary>
        /// Asks for the password of each locked safe and shows it again when it matches.
        /// </summary>
        private void Unlock()
        {
            // Loops over a copy, because UnlockChild removes entries from the list.
            foreach (FrmChild tChild in m_tlLockedChildren.ToArray())
            {
                string sPassword = null;
                // A safe that has no password yet is shown without asking.
                if (tChild.GetPassword() != null)
                {
                    FrmPassword tDlg = new FrmPassword(Font, m_tLanguage, m_tOptions);
                    tDlg.SetTitle(tChild.GetFileName());
                    // Cancel stops the loop. This safe and all later ones stay locked, and the
                    // flags below are still reset, so the next key or click asks again.
                    if (tDlg.ShowDialog() != DialogResult.OK)
                        break;
                    sPassword = tDlg.GetPassword();
                }
                // With no password asked, null is compared with the child's null password and the
                // child is shown. On a wrong password, only this safe stays locked and the loop
                // goes on.
                if (!UnlockChild(tChild, sPassword))
                    ShowMessage(m_sMWrongPassword, FrmMessageBox.MessageBoxType.MBT_ERROR);
            }
            // Resets the idle time, so the lock timer does not lock again right after an unlock
            // that took longer than the interval.
            m_tLastInput = DateTime.Now;
            // Cleared last, so a new unlock can be queued only once this one is done.
            m_bUnlocking = false;
        }

        /// <summary>
        /// Shows a locked safe again when the password is its own.
        /// </summary>
        public bool UnlockChild(FrmChild tChild, string sPassword)
        {
            // A child that is not in the list, or whose password differs by an exact string
            // compare, stays as it is.
            if (!m_tlLockedChildren.Contains(tChild) || tChild.GetPassword() != sPassword)
                return false;
            m_tlLockedChildren.Remove(tChild);
            tChild.Show();
            return true;
        }

        private void SendToTray()
        {
            // Hiding the main window also hides the safe windows inside it.
            Hide();
            if (m_tOptions.m_bLockOnTray)
                Lock();
        }

        private void NtiTray_Click(object sender, EventArgs e)
        {
            // Show alone would leave a minimized window minimized, so the state is set to Normal
            // as well.
            Show();
            WindowState = FormWindowState.Normal;
            Activate();
        }

        private void FrmPasswordDB_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close goes to the tray, and only when the tray icon is shown so the
            // window can be brought back. Exit, shutdown and other close reasons close for real.
            if (!m_bExit && e.CloseReason == CloseReason.UserClosing && m_tOptions.m_bShowTrayIcon && m_tOptions.m_bSendToTrayOnClose)
            {
                e.Cancel = true;
                SendToTray();
            }
        }
        #endregion

        #region events
        /// <summary>
        /// Opens the files of the command line, else the startup file.
        /// </summary>
        private void FrmPasswordDB_Shown(object sender, EventArgs e)
        {
            // Starts at 1, so the first element is skipped. Each later argument is opened as a
            // safe, each with its own password prompt.
            for (int i = 1; i < m_tOptions.m_saArgs.Length; i++)
                OpenSafe(m_tOptions.m_saArgs[i]);
            // The startup file is opened only when the arguments name no files. For example, args
            // {exe} opens the startup file, while {exe, a.apw} opens only a.apw.
            if (m_tOptions.m_saArgs.Length <= 1 && m_tOptions.m_sStartupFile != "" && File.Exists(m_tOptions.m_sStartupFile))
                OpenSafe(m_tOptions.m_sStartupFile);
            // Runs after the files were opened, so with lock-on-tray set they are locked at once.
            if (m_tOptions.m_bShowTrayIcon && m_tOptions.m_bSendToTrayOnStartup)
                SendToTray();
        }

        /// <summary>
        /// Answers a second start: takes its files and the request to be shown, which saves the
        /// answer it waits for, comes to the front and opens the files.
        /// </summary>
        public void CheckMutex()
        {
            // The file is read every time: its time stamp has whole seconds, so a start within the
            // second of the last write would go unseen.
            if (!m_tMutex.IsMutexEnabled() || !m_tMutex.IsResponseRequired(false, true))
                return;
            // The files are taken before the window is shown, and they are opened only after it is
            // in front.
            List<string> lsFiles = m_tMutex.GetFilesToLoad(true);
            if (m_tMutex.GetWindowMustBeShown(true))
            {
                Show();
                // Show does not restore a minimized window, so the state is changed here.
                if (WindowState == FormWindowState.Minimized)
                    WindowState = FormWindowState.Normal;
                Activate();
            }
            // Each file gets its own password prompt; a failure shows its message and the loop
            // goes on.
            foreach (string sFile in lsFiles)
                OpenSafe(sFile);
        }

        private void TmrMutex_Tick(object sender, EventArgs e)
        {
            // Called every 500 ms (TmrMutex.Interval).
            CheckMutex();
        }

        private void FrmPasswordDB_MdiChildActivate(object sender, EventArgs e)
        {
            // Empty when no safe is active.
            StsFile.Text = GetActiveChild() != null ? GetActiveChild().GetFileName() : "";
        }

        private void FrmPasswordDB_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The filter is application-wide, so it is removed when this window closes.
            Application.RemoveMessageFilter(this);
            // Hiding the icon keeps it from staying in the tray after the program ends.
            NtiTray.Visible = false;
            // Freeing the mutex means a later start does not find this instance.
            m_tMutex.FreeMutex();
        }

        private void MenFile_DropDownOpening(object sender, EventArgs e)
        {
            // These items need an open safe. New, Open, Open from file and Exit stay enabled.
            bool bSafe = GetActiveChild() != null;
            MenSave.Enabled = MenSaveAs.Enabled = MenClose.Enabled = MenAttachToFile.Enabled = MenExportText.Enabled = MenExportHtml.Enabled = bSafe;
        }

        private void MenEdit_DropDownOpening(object sender, EventArgs e)
        {
            // All Edit items first follow whether a safe is active. The lines below then narrow
            // some of them, so this loop must stay first or it would undo them.
            foreach (ToolStripItem tItem in MenEdit.DropDownItems)
                tItem.Enabled = GetActiveChild() != null;
            // A row index of 0 or more means a file row is selected.
            MenSaveAttachedFile.Enabled = MenOpenAttachedFile.Enabled = GetActiveChild() != null && GetActiveChild().GetSelectedFileRow() >= 0;
            // Hidden rather than disabled when plain-text copy is off; its Enabled state still
            // comes from the loop above.
            MenCopyText.Visible = m_tOptions.m_bEnablePlainTextCopy;
            MenTableOptions.Enabled = MenExportTable.Enabled = GetActiveChild() != null && GetActiveChild().GetSelectedTableRow() >= 0;
        }

        private void MenNew_Click(object sender, EventArgs e)
        {
            NewSafe();
        }

        private void MenOpen_Click(object sender, EventArgs e)
        {
            // Uses the shared dialog, which carries the safe-file filter set by SetLanguage.
            if (OpdFile.ShowDialog() == DialogResult.OK)
                OpenSafe(OpdFile.FileName);
        }

        private void MenOpenFromFile_Click(object sender, EventArgs e)
        {
            // No filter is set, because any file can be a carrier; the chosen file is opened in
            // attached mode.
            using (OpenFileDialog tDlg = new OpenFileDialog())
            {
                if (tDlg.ShowDialog() == DialogResult.OK)
                    OpenSafe(tDlg.FileName, true);
            }
        }

        /// <summary>
        /// Hides the active safe in a copy of a carrier file, under a password of its own.
        /// </summary>
        private void MenAttachToFile_Click(object sender, EventArgs e)
        {
            FrmChild tChild = GetActiveChild();
            if (tChild == null)
                return;
            using (OpenFileDialog tCarrier = new OpenFileDialog())
            using (SaveFileDialog tTarget = new SaveFileDialog())
            {
                // The carrier is chosen first, then the target. Cancelling either one writes
                // nothing.
                if (tCarrier.ShowDialog() != DialogResult.OK || tTarget.ShowDialog() != DialogResult.OK)
                    return;
                FrmPassword tDlg = new FrmPassword(Font, m_tLanguage, m_tOptions);
                // The password passed on is the one from this dialog, not the safe's own.
                tDlg.SetAsChangeDialog(true);
                tDlg.SetTitle(tTarget.FileName);
                if (tDlg.ShowDialog() != DialogResult.OK)
                    return;
                if (!tChild.GetTree().AttachTreeToFile(tCarrier.FileName, tTarget.FileName, tDlg.GetPassword()))
                    ShowMessage(m_sMFileFailed, FrmMessageBox.MessageBoxType.MBT_ERROR);
            }
        }

        private void MenExport_Click(object sender, EventArgs e)
        {
            FrmChild tChild = GetActiveChild();
            if (tChild == null)
                return;
            // One handler serves both export items, and the sender decides the format.
            bool bHtml = sender == MenExportHtml;
            using (SaveFileDialog tDlg = new SaveFileDialog())
            {
                tDlg.DefaultExt = bHtml ? ClassTree.TREE_EXPORT_TYPE_HTML : ClassTree.TREE_EXPORT_TYPE_TXT;
                // Built from DefaultExt, so the single filter lists only files of that extension.
                tDlg.Filter = "(*" + tDlg.DefaultExt + ")|*" + tDlg.DefaultExt;
                if (tDlg.ShowDialog() != DialogResult.OK)
                    return;
                // Asked after the path is chosen; only Yes includes the attached files.
                bool bFiles = new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, true).DoMessageBox(m_sMExportFiles,
                    FrmMessageBox.MessageBoxType.MBT_CONFIRMATION) == DialogResult.Yes;
                // HTML export also receives the window font name.
                if (!(bHtml ? tChild.GetTree().ExportToHtmlFile(tDlg.FileName, Font.Name, bFiles) : tChild.GetTree().ExportToTextFile(tDlg.FileName, bFiles)))
                    ShowMessage(m_sMFileFailed, FrmMessageBox.MessageBoxType.MBT_ERROR);
            }
        }

        private void MenCopy_Click(object sender, EventArgs e)
        {
            FrmChild tChild = GetActiveChild();
            if (tChild == null)
                return;
            // One handler serves both copy items; Copy as text gives plain text, Copy gives the
            // clipboard form.
            string sText = sender == MenCopyText ? tChild.GetTree().GetNodeDataAsPlainText() : tChild.GetTree().GetNodeDataAsClipboardText();
            // An empty result leaves the clipboard unchanged.
            if (sText != "")
                Clipboard.SetText(sText);
        }

        private void MenPaste_Click(object sender, EventArgs e)
        {
            // Only text is taken from the clipboard.
            if (GetActiveChild() != null && Clipboard.ContainsText())
                GetActiveChild().PasteText(Clipboard.GetText());
        }

        private void MenSave_Click(object sender, EventArgs e)
        {
            // Save and Save As share this handler; the flag tells the child which one was chosen.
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
            // The flag lasts only for this Close call, so FormClosing does not send the window to
            // the tray. Resetting it afterwards makes a later close by the user follow the tray
            // option again.
            m_bExit = true;
            Close();
            m_bExit = false;
        }

        private void MenLock_Click(object sender, EventArgs e)
        {
            Lock();
        }

        private void MenAdd_Click(object sender, EventArgs e)
        {
            FrmChild tChild = GetActiveChild();
            if (tChild == null)
                return;
            // Folder and subfolder share one call, with true for a subfolder. Files have their own
            // handler because they need a file dialog.
            if (sender == MenAddFolder || sender == MenAddSubfolder)
                tChild.AddFolder(sender == MenAddSubfolder);
            else if (sender == MenAddEntry)
                tChild.AddSimpleEntry();
            else if (sender == MenAddKey)
                tChild.AddKey();
            else if (sender == MenAddTable)
                tChild.AddTable();
        }

        private void MenAddFile_Click(object sender, EventArgs e)
        {
            FrmChild tChild = GetActiveChild();
            using (OpenFileDialog tDlg = new OpenFileDialog())
            {
                // The dialog is shown only when a safe is active.
                if (tChild != null && tDlg.ShowDialog() == DialogResult.OK)
                    tChild.AddFile(tDlg.FileName);
            }
        }

        private void MenSaveAttachedFile_Click(object sender, EventArgs e)
        {
            FrmChild tChild = GetActiveChild();
            if (tChild == null || tChild.GetSelectedFileRow() < 0)
                return;
            using (SaveFileDialog tDlg = new SaveFileDialog())
            {
                // The dialog starts with the stored name of the selected file row.
                tDlg.FileName = tChild.GetTree().GetFileName(tChild.GetSelectedFileRow());
                if (tDlg.ShowDialog() == DialogResult.OK && !tChild.SaveAttachedFile(tDlg.FileName))
                    ShowMessage(m_sMFileFailed, FrmMessageBox.MessageBoxType.MBT_ERROR);
            }
        }

        private void MenOpenAttachedFile_Click(object sender, EventArgs e)
        {
            if (GetActiveChild() != null && GetActiveChild().GetSelectedFileRow() >= 0)
                GetActiveChild().OpenAttachedFile();
        }

        /// <summary>
        /// Opens the find dialog for the active safe.
        /// </summary>
        public FrmFind OpenFind()
        {
            FrmChild tChild = GetActiveChild();
            if (tChild == null)
                return null;
            // Only one find dialog exists at a time. An open one is closed first, even when it
            // belongs to another safe.
            if (m_tFindForm != null)
                m_tFindForm.Close();
            m_tFindForm = new FrmFind(Font, m_tLanguage, m_tOptions, tChild.GetTreeView(), tChild.GetTree());
            m_tFindForm.SetBuffers(ref m_saFindBuffer);
            m_tFindForm.CenterToForm(this);
            // Hits are selected through the child's own method.
            m_tFindForm.SelectInFindControl = tChild.SelectInFindControl;
            // When the dialog closes, this clears the field, so Find next opens a fresh dialog.
            m_tFindForm.CloseFormDelegate = () => m_tFindForm = null;
            // The dialog searches this safe only, so it closes with it.
            FrmFind tFind = m_tFindForm;
            // The local copy is captured because m_tFindForm may point at a later dialog by the
            // time this child closes. The IsDisposed check skips a dialog that is already gone.
            tChild.FormClosed += (sender, e) => { if (!tFind.IsDisposed) tFind.Close(); };
            // Modeless and owned by the main window.
            m_tFindForm.Show(this);
            return m_tFindForm;
        }

        private void MenFind_Click(object sender, EventArgs e)
        {
            OpenFind();
        }

        private void MenFindNext_Click(object sender, EventArgs e)
        {
            // Without an open dialog, Find next opens one. Otherwise it searches on from the
            // dialog's current node index.
            if (m_tFindForm == null)
                OpenFind();
            else
                m_tFindForm.FindNextTreeEntry(m_tFindForm.GetCurrentNodeIndex());
        }

        private void MenTableOptions_Click(object sender, EventArgs e)
        {
            if (GetActiveChild() != null)
                GetActiveChild().EditTable(false, 0);
        }

        private void MenExportTable_Click(object sender, EventArgs e)
        {
            FrmChild tChild = GetActiveChild();
            if (tChild == null || tChild.GetSelectedTableRow() < 0)
                return;
            using (SaveFileDialog tDlg = new SaveFileDialog())
            {
                // The CSV filter text also comes from the language file.
                tDlg.Filter = m_tLanguage.EntryGetString("FrmPasswordDB.SvdCsv", "CSV(*.csv)|*.csv|(*.*)|*.*");
                if (tDlg.ShowDialog() == DialogResult.OK && !tChild.ExportTableAsCsv(tDlg.FileName))
                    ShowMessage(m_sMFileFailed, FrmMessageBox.MessageBoxType.MBT_ERROR);
            }
        }

        private void MenDelete_Click(object sender, EventArgs e)
        {
            if (GetActiveChild() != null)
                GetActiveChild().DeleteSelected();
        }
        #endregion

        /// <summary>
        /// Sets every visible text from the language file, with English defaults; the constructor
        /// calls it once, after InitializeComponent.
        /// </summary>
        void SetLanguage()
        {
            Text = m_tLanguage.EntryGetString("FrmPasswordDB.Caption", "PasswordDB");
            MenFile.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenFile", "&File");
            MenNew.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenNew", "&New");
            MenOpen.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenOpen", "&Open...");
            MenSave.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenSave", "&Save");
            MenSaveAs.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenSaveAs", "Save &as...");
            MenOpenFromFile.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenOpenFromFile", "Open from file...");
            MenAttachToFile.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenAttachToFile", "Attach to file...");
            MenExportText.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenExportText", "Export as text...");
            MenExportHtml.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenExportHtml", "Export as HTML...");
            MenClose.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenClose", "&Close");
            MenExit.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenExit", "E&xit");
            MenEdit.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenEdit", "&Edit");
            MenAddFolder.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenAddFolder", "Add folder");
            MenAddSubfolder.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenAddSubfolder", "Add subfolder");
            MenAddEntry.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenAddEntry", "Add entry");
            MenAddKey.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenAddKey", "Add key");
            MenAddTable.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenAddTable", "Add table");
            MenAddFile.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenAddFile", "Add file...");
            MenDelete.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenDelete", "Delete");
            MenCopy.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenCopy", "Copy");
            MenCopyText.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenCopyText", "Copy as text");
            MenPaste.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenPaste", "Paste");
            MenFind.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenFind", "Find...");
            MenFindNext.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenFindNext", "Find next");
            MenTableOptions.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenTableOptions", "Table options...");
            MenExportTable.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenExportTable", "Export table as CSV...");
            MenSaveAttachedFile.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenSaveAttachedFile", "Save attached file...");
            MenOpenAttachedFile.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenOpenAttachedFile", "Open attached file");
            MenExtras.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenExtras", "E&xtras");
            MenOptions.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenOptions", "Options...");
            MenLock.Text = m_tLanguage.EntryGetString("FrmPasswordDB.MenLock", "Lock");
            // The tray tooltip repeats the caption.
            NtiTray.Text = Text;
            // Tooltips come from the menu item in each button's Tag, with "&" and "..." removed:
            // "&Open..." becomes "Open". This needs the menu texts set above, and every toolbar
            // item must have a menu item as its Tag, which NewButton provides.
            foreach (ToolStripItem tButton in TlsMain.Items)
                tButton.ToolTipText = ((ToolStripMenuItem)tButton.Tag).Text.Replace("&", "").Replace("...", "");
            // The shared open dialog's filter names the safe extension.
            OpdFile.Filter = m_tLanguage.EntryGetString("FrmPasswordDB.OpdFile", "Password DB(*.apw)|*.apw|(*.*)|*.*");

            m_sMWrongPassword = m_tLanguage.EntryGetString("FrmPasswordDB.m_sMWrongPassword", "Wrong password!");
            m_sMOpenFailed = m_tLanguage.EntryGetString("FrmPasswordDB.m_sMOpenFailed", "The file could not be opened: it is no safe, or it is damaged.");
            m_sMFileFailed = m_tLanguage.EntryGetString("FrmPasswordDB.m_sMFileFailed", "The file could not be written.");
            m_sMNoAttachedSafe = m_tLanguage.EntryGetString("FrmPasswordDB.m_sMNoAttachedSafe", "The file holds no attached safe.");
            m_sMExportFiles = m_tLanguage.EntryGetString("FrmPasswordDB.m_sMExportFiles", "Export the attached files too?");
            m_sMCorrected = m_tLanguage.EntryGetString("FrmPasswordDB.m_sMCorrected", "The safe held items with faulty paths; they were corrected.");
        }

        /// <summary>
        /// A toolbar button that does what its menu item does.
        /// </summary>
        private ToolStripButton NewButton(Bitmap tImage, ToolStripMenuItem tMenuItem)
        {
            ToolStripButton tButton = new ToolStripButton(tImage);
            tButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            // SetLanguage reads this Tag to build the tooltip.
            tButton.Tag = tMenuItem;
            // The click is forwarded through PerformClick, so the menu item's handler runs with
            // the menu item as sender. Handlers that compare sender, such as those for Export or
            // Save As, behave the same for buttons.
            tButton.Click += (sender, e) => tMenuItem.PerformClick();
            return tButton;
        }

        /// <summary>
        /// Only the name and shortcut are set here; the text comes from SetLanguage. A null handler
        /// is used for the top-level menus.
        /// </summary>
        private ToolStripMenuItem NewMenuItem(string sName, Keys eShortcut, EventHandler tClick)
        {
            ToolStripMenuItem tItem = new ToolStripMenuItem();
            tItem.Name = sName;
            tItem.ShortcutKeys = eShortcut;
            if (tClick != null)
                tItem.Click += tClick;
            return tItem;
        }

        /// <summary>
        /// Builds the whole window in code, with layout suspended while items are added. The timers
        /// are enabled here, but they tick only on the message loop, after the constructor has
        /// loaded the options they read. The font set here is the one the constructor keeps as
        /// m_tDefaultFont.
        /// </summary>
        private void InitializeComponent()
        {
            this.MenMain = new MenuStrip();
            this.MenFile = NewMenuItem("MenFile", Keys.None, null);
            this.MenNew = NewMenuItem("MenNew", Keys.Control | Keys.N, this.MenNew_Click);
            this.MenOpen = NewMenuItem("MenOpen", Keys.Control | Keys.O, this.MenOpen_Click);
            this.MenSave = NewMenuItem("MenSave", Keys.Control | Keys.S, this.MenSave_Click);
            this.MenSaveAs = NewMenuItem("MenSaveAs", Keys.None, this.MenSave_Click);
            this.MenOpenFromFile = NewMenuItem("MenOpenFromFile", Keys.None, this.MenOpenFromFile_Click);
            this.MenAttachToFile = NewMenuItem("MenAttachToFile", Keys.None, this.MenAttachToFile_Click);
            this.MenExportText = NewMenuItem("MenExportText", Keys.None, this.MenExport_Click);
            this.MenExportHtml = NewMenuItem("MenExportHtml", Keys.None, this.MenExport_Click);
            this.MenClose = NewMenuItem("MenClose", Keys.None, this.MenClose_Click);
            this.MenExit = NewMenuItem("MenExit", Keys.Alt | Keys.F4, this.MenExit_Click);
            this.MenEdit = NewMenuItem("MenEdit", Keys.None, null);
            this.MenAddFolder = NewMenuItem("MenAddFolder", Keys.None, this.MenAdd_Click);
            this.MenAddSubfolder = NewMenuItem("MenAddSubfolder", Keys.None, this.MenAdd_Click);
            this.MenAddEntry = NewMenuItem("MenAddEntry", Keys.None, this.MenAdd_Click);
            this.MenAddKey = NewMenuItem("MenAddKey", Keys.None, this.MenAdd_Click);
            this.MenAddTable = NewMenuItem("MenAddTable", Keys.None, this.MenAdd_Click);
            this.MenAddFile = NewMenuItem("MenAddFile", Keys.None, this.MenAddFile_Click);
            this.MenDelete = NewMenuItem("MenDelete", Keys.None, this.MenDelete_Click);
            this.MenCopy = NewMenuItem("MenCopy", Keys.Control | Keys.Shift | Keys.C, this.MenCopy_Click);
            this.MenCopyText = NewMenuItem("MenCopyText", Keys.None, this.MenCopy_Click);
            this.MenPaste = NewMenuItem("MenPaste", Keys.Control | Keys.Shift | Keys.V, this.MenPaste_Click);
            this.MenFind = NewMenuItem("MenFind", Keys.Control | Keys.F, this.MenFind_Click);
            this.MenFindNext = NewMenuItem("MenFindNext", Keys.F3, this.MenFindNext_Click);
            this.MenTableOptions = NewMenuItem("MenTableOptions", Keys.None, this.MenTableOptions_Click);
            this.MenExportTable = NewMenuItem("MenExportTable", Keys.None, this.MenExportTable_Click);
            this.MenSaveAttachedFile = NewMenuItem("MenSaveAttachedFile", Keys.None, this.MenSaveAttachedFile_Click);
            this.MenOpenAttachedFile = NewMenuItem("MenOpenAttachedFile", Keys.None, this.MenOpenAttachedFile_Click);
            this.MenExtras = NewMenuItem("MenExtras", Keys.None, null);
            this.MenOptions = NewMenuItem("MenOptions", Keys.None, this.MenOptions_Click);
            this.MenLock = NewMenuItem("MenLock", Keys.Control | Keys.L, this.MenLock_Click);
            this.TlsMain = new ToolStrip();
            this.StsMain = new StatusStrip();
            this.StsFile = new ToolStripStatusLabel();
            this.NtiTray = new NotifyIcon();
            this.TmrLock = new Timer();
            this.TmrMutex = new Timer();
            this.OpdFile = new OpenFileDialog();
            this.MenMain.SuspendLayout();
            this.SuspendLayout();

            this.MenMain.Items.AddRange(new ToolStripItem[] { this.MenFile, this.MenEdit, this.MenExtras });
            this.MenMain.Name = "MenMain";
            this.MenFile.DropDownItems.AddRange(new ToolStripItem[] {
                this.MenNew, this.MenOpen, this.MenOpenFromFile, this.MenSave, this.MenSaveAs, new ToolStripSeparator(), this.MenAttachToFile,
                this.MenExportText, this.MenExportHtml, new ToolStripSeparator(), this.MenClose, this.MenExit });
            this.MenFile.DropDownOpening += new EventHandler(this.MenFile_DropDownOpening);
            this.MenEdit.DropDownItems.AddRange(new ToolStripItem[] {
                this.MenAddFolder, this.MenAddSubfolder, this.MenAddEntry, this.MenAddKey, this.MenAddFile, this.MenAddTable, new ToolStripSeparator(),
                this.MenDelete, new ToolStripSeparator(), this.MenCopy, this.MenCopyText, this.MenPaste, new ToolStripSeparator(), this.MenFind, this.MenFindNext, new ToolStripSeparator(), this.MenTableOptions, this.MenExportTable, new ToolStripSeparator(),
                this.MenSaveAttachedFile, this.MenOpenAttachedFile });
            this.MenEdit.DropDownOpening += new EventHandler(this.MenEdit_DropDownOpening);
            this.MenExtras.DropDownItems.AddRange(new ToolStripItem[] { this.MenOptions, this.MenLock });

            this.TlsMain.Name = "TlsMain";
            this.TlsMain.Items.AddRange(new ToolStripItem[] {
                NewButton(Properties.Resources.btn_new, this.MenNew), NewButton(Properties.Resources.btn_open, this.MenOpen),
                NewButton(Properties.Resources.btn_save, this.MenSave), NewButton(Properties.Resources.btn_add_folder, this.MenAddFolder),
                NewButton(Properties.Resources.btn_add_subfolder, this.MenAddSubfolder), NewButton(Properties.Resources.btn_add_entry, this.MenAddEntry),
                NewButton(Properties.Resources.btn_add_key, this.MenAddKey), NewButton(Properties.Resources.btn_add_file, this.MenAddFile),
                NewButton(Properties.Resources.btn_add_table, this.MenAddTable),
                NewButton(Properties.Resources.btn_delete, this.MenDelete), NewButton(Properties.Resources.btn_properties, this.MenTableOptions),
                NewButton(Properties.Resources.btn_find_entry, this.MenFind), NewButton(Properties.Resources.btn_next_entry, this.MenFindNext),
                NewButton(Properties.Resources.btn_options, this.MenOptions) });

            this.StsMain.Name = "StsMain";
            this.StsMain.Items.Add(this.StsFile);

            this.NtiTray.Icon = Icon.FromHandle(Properties.Resources.PasswordDBIcon.GetHicon());
            this.NtiTray.Click += new EventHandler(this.NtiTray_Click);

            this.TmrLock.Interval = 1000;
            this.TmrLock.Enabled = true;
            this.TmrLock.Tick += new EventHandler(this.TmrLock_Tick);

            this.TmrMutex.Interval = 500;
            this.TmrMutex.Enabled = true;
            this.TmrMutex.Tick += new EventHandler(this.TmrMutex_Tick);

            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(900, 600);
            this.Controls.Add(this.TlsMain);
            this.Controls.Add(this.MenMain);
            this.Controls.Add(this.StsMain);
            this.Font = new Font("Microsoft Sans Serif", 9F);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.MenMain;
            this.Name = "FrmPasswordDB";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Shown += new EventHandler(this.FrmPasswordDB_Shown);
            this.MdiChildActivate += new EventHandler(this.FrmPasswordDB_MdiChildActivate);
            this.FormClosing += new FormClosingEventHandler(this.FrmPasswordDB_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.FrmPasswordDB_FormClosed);
            this.MenMain.ResumeLayout(false);
            this.MenMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
