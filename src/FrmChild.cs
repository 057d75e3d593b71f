/*
 * Shows one open safe in a child window, with its items in a tree on the left and the fields of
 * the selected item on the right. ClassTree owns the rows and builds TrvTree. Each change to a
 * field is written straight into the tree by a text change handler. ShowSelectedItem refills the
 * fields and sets m_bLoading while it does, so that those handlers skip the writes it causes. The
 * file name and password are kept only after a load or save succeeds. Tables are split into
 * headings and data rows for FrmTableOptions and rebuilt when they come back, and attached files
 * opened from the safe go into temporary folders that are removed when the window closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PasswordDB
{
    /// <summary>
    /// One open safe: its tree and the fields of the selected item. Every edit goes into the tree
    /// at once.
    /// </summary>
    public class FrmChild : Form
    {
        /// <summary>
        /// The field that a hit of FrmFind is shown in.
        /// </summary>
        public enum FindControlType
        {
            /// <summary>
            /// Name and User pick the matching text box in SelectInFindControl, and Comment picks
            /// the big text box, which also holds the user-column text of items that are not keys;
            /// Table picks the list of table rows instead.
            /// </summary>
            Name,
            User,
            Comment,
            Table
        }

        /// <summary>
        /// Bound to TrvTree in the constructor, so it can only be created after
        /// InitializeComponent.
        /// </summary>
        ClassInit m_tLanguage;
        ClassOptions m_tOptions;
        ClassTree m_tTree;

        /// <summary>
        /// "" while the safe has never been loaded or saved under a name; UpdateTitle and SaveSafe
        /// test for that value.
        /// </summary>
        string m_sFileName;
        /// <summary>
        /// Set together with the file name by LoadTree and SaveTree; DetachTree sets only this one.
        /// </summary>
        string m_sPassword;

        /// <summary>
        /// Attached files written out to be opened; deleted when the safe closes.
        /// </summary>
        List<string> m_slTemporaryFiles = new List<string>();

        /// <summary>
        /// Set while the fields are filled, so that their change events do not write back.
        /// </summary>
        bool m_bLoading;

        /// <summary>
        /// Column and order of the last sort of the table, so that a second click reverses it.
        /// </summary>
        int m_iSortColumn = -1;
        bool m_bSortAscending;

        /// <summary>
        /// Texts from the language file, filled by SetLanguage in the constructor before any of
        /// them is shown.
        /// </summary>
        string m_sMNewSafe;
        string m_sMNameTaken;
        string m_sMComment;
        string m_sMText;
        string m_sMTable;
        string m_sMCreated;
        string m_sMModified;
        string m_sMSaveChanges;
        string m_sMSaveFailed;
        string m_sMNewFolder;
        string m_sMNewEntry;
        string m_sMNewKey;
        string m_sMNewTable;
        string m_sMBytes;
        string m_sMFileFailed;

        private SplitContainer SplMain;
        private TreeView TrvTree;
        private ImageList ImlTree;
        private Panel PnlData;
        private Label LblName;
        private TextBox EdtName;
        private Label LblUser;
        private TextBox EdtUser;
        private Label LblPassword;
        private TextBox EdtPassword;
        private Button BtnPassword;
        private Label LblComment;
        private RichTextBox EdtComment;
        private ListView LvwTable;
        private Label LblFileInfo;
        private PictureBox PicPreview;
        private Label LblDates;
        private SaveFileDialog SvdFile;

        /// <summary>
        /// The order matters: the controls must exist before ClassTree takes TrvTree, and
        /// SetLanguage must run before ShowSelectedItem, which uses the label texts.
        /// </summary>
        public FrmChild(Font tFont, ClassInit tLanguage, ClassOptions tOptions)
        {
            InitializeComponent();

            Font = tFont;
            m_tLanguage = tLanguage;
            m_tOptions = tOptions;

            m_tTree = new ClassTree(TrvTree, m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset));
            m_tTree.SetBinarySaveMode(m_tOptions.m_bBinarySaving);
            m_tTree.SetBase64StringsMode(m_tOptions.m_bBase64Strings);
            // An empty name and a null password mark a safe that has not been saved yet, so the
            // first save asks for both.
            m_sFileName = "";
            m_sPassword = null;

            // The images follow ClassTree's TREE_ICONINDEX_* values.
            ImlTree.Images.Add(Properties.Resources.btn_add_folder);
            ImlTree.Images.Add(Properties.Resources.btn_add_subfolder);
            ImlTree.Images.Add(Properties.Resources.btn_add_entry);
            ImlTree.Images.Add(Properties.Resources.btn_add_key);
            ImlTree.Images.Add(Properties.Resources.btn_add_file);
            ImlTree.Images.Add(Properties.Resources.btn_add_table);

            m_tOptions.m_tFormColors.AssignColorsToForm(this);
            SetLanguage();
            ApplyOptions();
            // With no node selected yet, the data panel starts disabled and its fields empty.
            ShowSelectedItem();
        }

        #region safe
        public ClassTree GetTree()
        {
            return m_tTree;
        }

        public TreeView GetTreeView()
        {
            return TrvTree;
        }

        public string GetFileName()
        {
            return m_sFileName;
        }

        /// <summary>
        /// The safe's password, null while it has none.
        /// </summary>
        public string GetPassword()
        {
            return m_sPassword;
        }

        public void NewTree()
        {
            m_tTree.NewTree();
            TrvTree.Nodes.Clear();
            UpdateTitle();
        }

        /// <summary>
        /// Loads the safe and shows its tree; on success the file name and password are kept.
        /// </summary>
        public ClassTree.LoadResult LoadTree(string sFileName, string sPassword)
        {
            ClassTree.LoadResult eResult = m_tTree.LoadTree(sFileName, sPassword);
            // DoneWithCorrections counts as loaded too; any other result leaves the name, password
            // and shown tree as they were.
            if (eResult == ClassTree.LoadResult.Done || eResult == ClassTree.LoadResult.DoneWithCorrections)
            {
                m_sFileName = sFileName;
                m_sPassword = sPassword;
                RefreshTree(null);
            }
            return eResult;
        }

        /// <summary>
        /// Loads the safe hidden in a carrier file; it has no file name of its own until saved.
        /// </summary>
        public ClassTree.LoadResult DetachTree(string sFileName, string sPassword)
        {
            ClassTree.LoadResult eResult = m_tTree.DetachTreeFromFile(sFileName, sPassword);
            // Only Done counts here, and the file name stays as it was, so a later Save asks for a
            // new file instead of writing into the carrier file.
            if (eResult == ClassTree.LoadResult.Done)
            {
                m_sPassword = sPassword;
                RefreshTree(null);
            }
            return eResult;
        }

        public bool SaveTree(string sFileName, string sPassword)
        {
            // On failure nothing is changed, so the modified flag and the " *" in the title
            // remain.
            if (!m_tTree.SaveTree(sFileName, sPassword))
                return false;
            m_sFileName = sFileName;
            m_sPassword = sPassword;
            m_tTree.UnsetModified();
            UpdateTitle();
            return true;
        }

        /// <summary>
        /// Saves under the safe's name and password, asking for what is missing: a file name when
        /// there is none or for Save as, a password when there is none, for Save as, and always
        /// when the options say so.
        /// </summary>
        /// <returns>false when cancelled or failed</returns>
        public bool SaveSafe(bool bSaveAs)
        {
            // Works on copies, so that cancelling a dialog leaves the safe's own name and password
            // unchanged; only a successful SaveTree keeps the new ones.
            string sFileName = m_sFileName;
            string sPassword = m_sPassword;

            if (sFileName == "" || bSaveAs)
            {
                if (SvdFile.ShowDialog() != DialogResult.OK)
                    return false;
                sFileName = SvdFile.FileName;
            }
            // For example, a new safe saved with Save gets both dialogs, while a loaded safe saved
            // with Save gets none unless the always-ask option is set.
            if (sPassword == null || bSaveAs || m_tOptions.m_bAlwaysAskForPassword)
            {
                FrmPassword tDlg = new FrmPassword(Font, m_tLanguage, m_tOptions);
                tDlg.SetAsChangeDialog(true);
                tDlg.SetTitle(sFileName);
                if (tDlg.ShowDialog() != DialogResult.OK)
                    return false;
                sPassword = tDlg.GetPassword();
            }
            if (!SaveTree(sFileName, sPassword))
            {
                // The message is shown here, so callers such as FrmChild_FormClosing only need to
                // check the result.
                new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, true).DoMessageBox(m_sMSaveFailed, FrmMessageBox.MessageBoxType.MBT_ERROR);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks only when the safe is modified and confirmations are on; a shutdown skips the
        /// question when the options say so.
        /// </summary>
        private void FrmChild_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!m_tTree.IsModified() || !m_tOptions.m_bConfirmChanges)
                return;
            if (e.CloseReason == CloseReason.WindowsShutDown && m_tOptions.m_bIgnoreChangesOnShutdown)
                return;
            FrmMessageBox tMessageBox = new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, true);
            // Only Yes saves, and the window stays open when that save is cancelled or fails; any
            // other answer closes it without saving.
            if (tMessageBox.DoMessageBox(m_sMSaveChanges, FrmMessageBox.MessageBoxType.MBT_CONFIRMATION) == DialogResult.Yes)
                e.Cancel = !SaveSafe(false);
        }

        private void UpdateTitle()
        {
            // For example, a modified safe loaded from "safes/home.apw" shows "home.apw *", and a
            // modified new safe shows the new-safe text with " *".
            Text = (m_sFileName == "" ? m_sMNewSafe : Path.GetFileName(m_sFileName)) + (m_tTree.IsModified() ? " *" : "");
        }

        /// <summary>
        /// Builds the tree anew from the rows and selects the item with the path, if any.
        /// </summary>
        private void RefreshTree(string sSelectFolder)
        {
            TreeNode tFinalRoot = null;
            m_tTree.SetDataToTreeView(null, ref tFinalRoot, false, true);
            m_tTree.UpdateTreeNodeIndices();
            // Cleared first so that, when no node's path matches, nothing stays selected and the
            // panel is disabled.
            TrvTree.SelectedNode = null;
            foreach (TreeNode tNode in m_tTree.GetAllNodes())
            {
                // The cast is reached only when sSelectFolder is not null, and then every node
                // must carry a ClassTreeData tag; when several nodes match, the last one stays
                // selected.
                if (sSelectFolder != null && ((ClassTreeData)tNode.Tag).Folder == sSelectFolder)
                    TrvTree.SelectedNode = tNode;
            }
            // Called here as well so that the fields follow the selection even when nothing was
            // selected.
            ShowSelectedItem();
            UpdateTitle();
        }

        /// <summary>
        /// Takes the settings of the options that the window shows.
        /// </summary>
        public void ApplyOptions()
        {
            EdtPassword.UseSystemPasswordChar = m_tOptions.m_bHideKeyEntryPassword;
            // ReadOnly only blocks typing: BtnPassword still sets the text, and that change is
            // still written to the tree.
            EdtPassword.ReadOnly = !m_tOptions.m_bDirectEditKeyEntryPassword;
            EdtComment.AcceptsTab = m_tOptions.m_bAcceptTab;
            // The label keeps its place in the layout while it is hidden, so the text box does not
            // grow into its room.
            LblDates.Visible = !m_tOptions.m_bHideCreationDate;
        }
        #endregion

        #region items
        private int GetSelectedRow()
        {
            // Returns -1 when nothing is selected; every edit below checks this first.
            ClassTreeData tNodeData = m_tTree.GetSelectedDataFromTreeNode(null);
            return tNodeData == null ? -1 : tNodeData.RowIndex;
        }

        private string GetNewEntryName(string sDefault)
        {
            // For example, with the option enabled and the value "Untitled", every new item is
            // named "Untitled"; when it is disabled or empty, the localized default such as "New
            // key" is used.
            return m_tOptions.m_bEnableNewEntryValues && m_tOptions.m_sNewEntryValue != "" ? m_tOptions.m_sNewEntryValue : sDefault;
        }

        public void AddFolder(bool bSubFolder)
        {
            m_tTree.AddFolderToTreeView(GetNewEntryName(m_sMNewFolder), bSubFolder);
            ItemAdded();
        }

        public void AddSimpleEntry()
        {
            m_tTree.AddSimpleEntryToTreeView(GetNewEntryName(m_sMNewEntry));
            ItemAdded();
        }

        public void AddKey()
        {
            m_tTree.AddKeyToTreeView(GetNewEntryName(m_sMNewKey));
            ItemAdded();
        }

        public void AddTable()
        {
            // A new table takes its column and row counts and its width from the options.
            m_tTree.AddTableToTreeView(GetNewEntryName(m_sMNewTable), m_tOptions.m_iTableColumns, m_tOptions.m_iTableRows, m_tOptions.m_iTableWidth);
            ItemAdded();
        }

        private void ItemAdded()
        {
            // The new node is selected before its data is complete, so it is shown again.
            ShowSelectedItem();
            UpdateTitle();
            // Puts the cursor in the name field for typing the new name; leaving it renames the
            // item through EdtName_Leave.
            EdtName.Focus();
        }

        public void DeleteSelected()
        {
            int iRow = GetSelectedRow();
            // Nothing selected means nothing is deleted.
            if (iRow < 0)
                return;
            m_tTree.DeleteEntry(iRow);
            // Rebuilds the view with no item selected, because the deleted node is gone.
            RefreshTree(null);
        }

        #region clipboard
        /// <summary>
        /// Inserts copied items at the selection; text that is no copied item changes nothing.
        /// </summary>
        public bool PasteText(string sText)
        {
            // The row count before pasting is used as the row of the first pasted item, so that
            // this item is the one selected after the refresh.
            int iFirstRow = m_tTree.GetRows();
            if (!m_tTree.SetNodeDataFromClipboardText(sText))
                return false;
            RefreshTree(m_tTree.GetCompleteFolder(iFirstRow));
            return true;
        }
        #endregion

        #region find
        /// <summary>
        /// Shows a hit of FrmFind: the text in the name, user or big text field, or the table row
        /// (iIndex is then the row in the stored table, which the list items carry as Tag).
        /// </summary>
        public void SelectInFindControl(FindControlType eType, string sFindText, bool bCaseSensitive, int iIndex)
        {
            if (eType == FindControlType.Table)
            {
                // Every item's selection is set, so an earlier hit is cleared; the Tags must be
                // ints, and only the item whose Tag equals iIndex ends up selected.
                foreach (ListViewItem tItem in LvwTable.Items)
                {
                    tItem.Selected = (int)tItem.Tag == iIndex;
                    if (tItem.Selected)
                        tItem.EnsureVisible();
                }
                return;
            }
            // The text boxes keep HideSelection off, so the hit stays marked while FrmFind has the
            // focus; iIndex is the hit's character position.
            TextBoxBase tControl = eType == FindControlType.Name ? EdtName : eType == FindControlType.User ? (TextBoxBase)EdtUser : EdtComment;
            tControl.Select(iIndex, sFindText.Length);
            tControl.ScrollToCaret();
        }
        #endregion

        #region tables
        /// <summary>
        /// The row of the selected table, or -1.
        /// </summary>
        public int GetSelectedTableRow()
        {
            int iRow = GetSelectedRow();
            // The image index tells the item's type, so it is used here to accept only tables.
            return iRow >= 0 && m_tTree.GetImageIndex(iRow) == ClassTree.TREE_ICONINDEX_TABLE ? iRow : -1;
        }

        /// <summary>
        /// The table as FrmTableOptions edits it: a table of one row with the headings, a table of
        /// the data rows, and the column width.
        /// </summary>
        public void GetTableParts(int iRow, out ClassTable tColumns, out ClassTable tData, out int iWidth)
        {
            ClassTable tTable = m_tTree.GetTable(iRow);
            // Column 0 of the special rows holds the column count, the row count and the width,
            // row SPECIAL_ROWS holds the headings, and the data rows follow it.
            int iColumns = tTable.GetValueAsInt(0, ClassTree.SPECIAL_ROWS_COLUMNS);
            // The row count holds the heading row too.
            int iDataRows = Math.Max(tTable.GetValueAsInt(0, ClassTree.SPECIAL_ROWS_ROWS) - 1, 0);

            iWidth = tTable.GetValueAsInt(0, ClassTree.SPECIAL_ROWS_WIDTH);
            tColumns = new ClassTable(m_tTree.GetCharset());
            tColumns.InitTable(iColumns, 1);
            tData = new ClassTable(m_tTree.GetCharset());
            tData.InitTable(iColumns, iDataRows);
            for (int i = 0; i < iColumns; i++)
            {
                tColumns.SetValue(i, 0, tTable.GetValue(i, ClassTree.SPECIAL_ROWS));
                for (int j = 0; j < iDataRows; j++)
                    tData.SetValue(i, j, tTable.GetValue(i, ClassTree.SPECIAL_ROWS + 1 + j));
            }
        }

        /// <summary>
        /// Writes the headings, the data rows and the width back into the table item.
        /// </summary>
        public void SetTableParts(int iRow, ClassTable tColumns, ClassTable tData, int iWidth)
        {
            // Builds a new table rather than editing the old one; the column count comes from the
            // headings, and tData must have at least that many columns.
            ClassTable tTable = new ClassTable(m_tTree.GetCharset());
            int iColumns = tColumns.GetColumns();

            tTable.InitTable(iColumns, ClassTree.SPECIAL_ROWS + 1 + tData.GetRows());
            tTable.SetValue(0, ClassTree.SPECIAL_ROWS_COLUMNS, iColumns);
            // Stores the data rows plus the heading row, the opposite of GetTableParts; for
            // example, 3 data rows store 4, and the table gets SPECIAL_ROWS + 4 rows.
            tTable.SetValue(0, ClassTree.SPECIAL_ROWS_ROWS, tData.GetRows() + 1);
            tTable.SetValue(0, ClassTree.SPECIAL_ROWS_WIDTH, iWidth);
            for (int i = 0; i < iColumns; i++)
            {
                tTable.SetValue(i, ClassTree.SPECIAL_ROWS, tColumns.GetValue(i, 0));
                for (int j = 0; j < tData.GetRows(); j++)
                    tTable.SetValue(i, ClassTree.SPECIAL_ROWS + 1 + j, tData.GetValue(i, j));
            }
            m_tTree.SetTable(tTable, iRow);
            // Showing the item again reloads the list from the new table and resets the sort
            // column.
            ShowSelectedItem();
            UpdateTitle();
        }

        /// <summary>
        /// Opens FrmTableOptions on the selected table: on its settings, or in data mode on a data
        /// row.
        /// </summary>
        public void EditTable(bool bDataMode, int iDataRow)
        {
            ClassTable tColumns, tData;
            int iWidth;
            int iRow = GetSelectedTableRow();
            if (iRow < 0)
                return;

            // Both parts are passed by reference, so the dialog may replace them. On OK, the parts
            // it leaves and its width are written back; Cancel leaves the table as it was.
            GetTableParts(iRow, out tColumns, out tData, out iWidth);
            FrmTableOptions tDlg = new FrmTableOptions(Font, m_tLanguage, m_tOptions);
            tDlg.SetTable(ref tColumns, ref tData, iWidth, iDataRow);
            if (bDataMode)
                tDlg.SetDataEditMode();
            if (tDlg.ShowDialog() == DialogResult.OK)
                SetTableParts(iRow, tColumns, tData, tDlg.GetTableWidth());
        }

        /// <summary>
        /// Sorts the table by a column, the other way round when it is clicked again, and keeps
        /// the order in the safe.
        /// </summary>
        public void SortTable(int iColumn)
        {
            int iRow = GetSelectedTableRow();
            if (iRow < 0)
                return;
            // For example, a first click on column 2 sorts ascending because -1 differs from 2, a
            // second click on it sorts descending, and a click on column 0 sorts ascending again.
            m_bSortAscending = iColumn != m_iSortColumn || !m_bSortAscending;
            m_iSortColumn = iColumn;
            LvwTable.ListViewItemSorter = new ClassItemCompare(iColumn, m_bSortAscending, false, false);
            LvwTable.Sort();
            // The new order is written into the stored table and the list is then loaded from it
            // again, so the item Tags once more match the stored rows that LvwTable_DoubleClick
            // relies on.
            m_tTree.SetTableFromListView(iRow, LvwTable);
            m_tTree.GetTableToListView(iRow, ref LvwTable);
            UpdateTitle();
        }

        /// <summary>
        /// Writes the headings and the data rows as CSV with the separator, quote mark and line
        /// feed of the options.
        /// </summary>
        public bool ExportTableAsCsv(string sFileName)
        {
            ClassTable tColumns, tData;
            int iWidth;
            int iRow = GetSelectedTableRow();
            if (iRow < 0)
                return false;

            GetTableParts(iRow, out tColumns, out tData, out iWidth);
            StringBuilder sbText = new StringBuilder();
            string sQuote = m_tOptions.m_sCSVQuoteMark;
            // Row -1 writes the headings before the data rows, and every row ends with the line
            // feed, including the last.
            for (int j = -1; j < tData.GetRows(); j++)
            {
                for (int i = 0; i < tColumns.GetColumns(); i++)
                {
                    string sCell = j < 0 ? tColumns.GetValue(i, 0) : tData.GetValue(i, j);
                    if (sQuote != "")
                        sCell = sQuote + sCell.Replace(sQuote, sQuote + sQuote) + sQuote;
                    sbText.Append((i > 0 ? m_tOptions.m_sCSVSeparator : "") + sCell);
                }
                sbText.Append(m_tOptions.StringToLinefeed(m_tOptions.m_sCSVLinefeed));
            }
            return m_tTree.SaveStringToFile(sbText.ToString(), sFileName, false);
        }
        #endregion

        #region attached files
        /// <summary>
        /// Attaches a file under its name; says so when it cannot be read.
        /// </summary>
        public bool AddFile(string sFileName)
        {
            // Begin adds and selects a node named after the file, and End reads the file's content
            // into it.
            ClassTreeData tNodeData = m_tTree.AddFileToTreeViewBegin(Path.GetFileName(sFileName), sFileName, true);
            if (!m_tTree.AddFileToTreeViewEnd(tNodeData.Folder, sFileName, ref tNodeData))
            {
                // Removes the node that Begin left selected, so a file that could not be read is
                // not kept in the tree.
                TrvTree.SelectedNode.Remove();
                new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, true).DoMessageBox(m_sMFileFailed, FrmMessageBox.MessageBoxType.MBT_ERROR);
                ShowSelectedItem();
                return false;
            }
            ItemAdded();
            return true;
        }

        /// <summary>
        /// The row of the selected attached file, or -1.
        /// </summary>
        public int GetSelectedFileRow()
        {
            int iRow = GetSelectedRow();
            return iRow >= 0 && m_tTree.GetImageIndex(iRow) == ClassTree.TREE_ICONINDEX_FILE ? iRow : -1;
        }

        /// <summary>
        /// Saves the selected attached file as it went in.
        /// </summary>
        public bool SaveAttachedFile(string sFileName)
        {
            int iRow = GetSelectedFileRow();
            // Writes nothing and returns false when no attached file is selected.
            return iRow >= 0 && m_tTree.GetDataAsFile(iRow, sFileName);
        }

        /// <summary>
        /// Writes the selected attached file to a temporary file, kept until the safe closes.
        /// </summary>
        /// <returns>the file, or null</returns>
        public string WriteTemporaryFile()
        {
            int iRow = GetSelectedFileRow();
            if (iRow < 0)
                return null;
            // Each call gets its own folder, named with a new GUID as 32 hex digits, so the
            // attached file keeps its own name and opening it twice does not clash.
            string sFolder = Path.Combine(Path.GetTempPath(), "PasswordDB_" + Guid.NewGuid().ToString("N"));
            string sFile = Path.Combine(sFolder, m_tTree.GetFileName(iRow));
            Directory.CreateDirectory(sFolder);
            // Added to the list before writing, so a file that was only partly written is also
            // removed at close.
            m_slTemporaryFiles.Add(sFile);
            if (!m_tTree.GetDataAsFile(iRow, sFile))
                return null;
            return sFile;
        }

        /// <summary>
        /// Opens the selected attached file with the program that the system gives its type.
        /// </summary>
        public void OpenAttachedFile()
        {
            string sFile = WriteTemporaryFile();
            try
            {
                if (sFile != null)
                    Process.Start(Environment.OSVersion.Platform == PlatformID.Unix
                        ? new ProcessStartInfo("xdg-open", "\"" + sFile + "\"") { UseShellExecute = false }
                        : new ProcessStartInfo(sFile) { UseShellExecute = true });
            }
            catch (Exception)
            {
                sFile = null;
            }
            // Reached both when writing the temporary file failed and when starting the program
            // threw.
            if (sFile == null)
                new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, true).DoMessageBox(m_sMFileFailed, FrmMessageBox.MessageBoxType.MBT_ERROR);
        }

        /// <summary>
        /// Deletes the temporary files, overwriting them first when the options say so.
        /// </summary>
        private void FrmChild_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Each file is handled in its own try, so one failure does not keep the others from
            // being removed; the GUID folder is deleted after its file.
            foreach (string sFile in m_slTemporaryFiles)
            {
                try
                {
                    if (m_tOptions.m_bShredTemporaryFiles && File.Exists(sFile))
                        File.WriteAllBytes(sFile, new byte[new FileInfo(sFile).Length]);
                    File.Delete(sFile);
                    Directory.Delete(Path.GetDirectoryName(sFile));
                }
                catch (Exception)
                {
                    // a file still open in its program stays
                }
            }
        }

        /// <summary>
        /// The picture of an attached file, or null when it is none.
        /// </summary>
        private Image GetPicture(int iRow)
        {
            try
            {
                // Image.FromStream needs its stream for the whole life of the image, so the
                // picture is copied into a new Bitmap before the stream is closed; data that is no
                // picture throws and gives null.
                using (MemoryStream tStream = new MemoryStream(m_tTree.GetData(iRow)))
                using (Image tImage = Image.FromStream(tStream))
                    return new Bitmap(tImage);
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Renames the selected item to the text of the name field; refused when the name is
        /// taken.
        /// </summary>
        public bool RenameSelected(string sNewName)
        {
            int iRow = GetSelectedRow();
            // An unchanged name is no rename, so leaving the field without editing it changes
            // nothing.
            if (iRow < 0 || sNewName == "" || sNewName == m_tTree.GetEntryName(iRow))
                return false;
            string sFolder = m_tTree.GetReplacedEntryName(iRow, sNewName);
            if (!m_tTree.SetFolder(sFolder, iRow))
            {
                new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, true).DoMessageBox(m_sMNameTaken, FrmMessageBox.MessageBoxType.MBT_ERROR);
                // Puts the old name back into the field after the refusal.
                ShowSelectedItem();
                return false;
            }
            // Rebuilds the tree and selects the renamed item again by its new path.
            RefreshTree(sFolder);
            return true;
        }

        /// <summary>
        /// Fills the fields from the selected item.
        /// </summary>
        private void ShowSelectedItem()
        {
            int iRow = GetSelectedRow();
            bool bKey = iRow >= 0 && m_tTree.GetImageIndex(iRow) == ClassTree.TREE_ICONINDEX_KEY;

            // Set for the whole method, so that the Text assignments below write nothing back and
            // do not touch the modified date.
            m_bLoading = true;
            PnlData.Enabled = iRow >= 0;
            // Hidden controls miss the anchoring of a resize, so they take their places anew.
            EdtUser.Width = EdtName.Width;
            BtnPassword.Left = EdtName.Right - BtnPassword.Width;
            // For example, with EdtName.Right at 406 and a button width of 30, the button sits at
            // 376 and the password field is 376 - 6 - 90 = 280 wide.
            EdtPassword.Width = BtnPassword.Left - 6 - EdtPassword.Left;
            LblUser.Visible = EdtUser.Visible = bKey;
            LblPassword.Visible = EdtPassword.Visible = BtnPassword.Visible = bKey;
            EdtName.Text = iRow >= 0 ? m_tTree.GetEntryName(iRow) : "";
            if (bKey)
            {
                EdtUser.Text = m_tTree.GetUser(iRow);
                EdtPassword.Text = m_tTree.GetPassword(iRow);
                LblComment.Text = m_sMComment;
                EdtComment.Text = m_tTree.GetComment(iRow);
            }
            else
            {
                // Folders, simple entries, files and tables keep their text in the user column.
                LblComment.Text = m_sMText;
                EdtComment.Text = iRow >= 0 ? m_tTree.GetUser(iRow) : "";
            }
            // Tables show their rows in the list in place of the text box, under the table label.
            bool bTable = GetSelectedTableRow() >= 0;
            LvwTable.Visible = bTable;
            EdtComment.Visible = !bTable;
            if (bTable)
            {
                LblComment.Text = m_sMTable;
                m_tTree.GetTableToListView(iRow, ref LvwTable);
                // A newly shown table starts unsorted, so the first click on a column sorts it
                // ascending.
                m_iSortColumn = -1;
            }
            bool bFile = iRow >= 0 && m_tTree.GetImageIndex(iRow) == ClassTree.TREE_ICONINDEX_FILE;
            LblFileInfo.Visible = bFile;
            // For example, "notes.txt - 1024 bytes"; the label sits where the user row is, which
            // is hidden for files, since only keys show it.
            LblFileInfo.Text = bFile ? m_tTree.GetFileName(iRow) + " - " + m_tTree.GetFileLength(iRow) + " " + m_sMBytes : "";
            if (PicPreview.Image != null)
                PicPreview.Image.Dispose();
            PicPreview.Image = bFile && m_tOptions.m_bEnableImagePreview ? GetPicture(iRow) : null;
            PicPreview.Visible = PicPreview.Image != null;
            // The picture takes the lower part of the text box's room; the table all of it.
            LblDates.Top = PnlData.ClientSize.Height - 28;
            // For example, with a panel height of 400, the dates go to 372, the picture to 372 - 8
            // - 160 = 204, and the text box becomes 204 - 8 - 132 = 64 high with the picture or
            // 232 without it.
            PicPreview.Top = LblDates.Top - 8 - PicPreview.Height;
            PicPreview.Width = EdtComment.Width = EdtName.Right - EdtComment.Left;
            EdtComment.Height = (PicPreview.Visible ? PicPreview.Top : LblDates.Top) - 8 - EdtComment.Top;
            LvwTable.Bounds = EdtComment.Bounds;

            LblDates.Text = iRow >= 0 ? m_sMCreated + " " + m_tTree.GetDateCreated(iRow) + "    " +
                m_sMModified + " " + m_tTree.GetDateModified(iRow) : "";
            m_bLoading = false;
        }

        /// <summary>
        /// Called after each write from a field; the handlers check that a row is selected before
        /// they call it.
        /// </summary>
        private void ItemEdited()
        {
            int iRow = GetSelectedRow();
            LblDates.Text = m_sMCreated + " " + m_tTree.GetDateCreated(iRow) + "    " + m_sMModified + " " + m_tTree.GetDateModified(iRow);
            UpdateTitle();
        }
        #endregion

        #region events
        private void TrvTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ShowSelectedItem();
        }

        private void LvwTable_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            SortTable(e.Column);
        }

        private void LvwTable_DoubleClick(object sender, EventArgs e)
        {
            // The item's Tag is its row in the stored table, behind the special and heading rows.
            if (LvwTable.SelectedItems.Count > 0)
                EditTable(true, (int)LvwTable.SelectedItems[0].Tag - ClassTree.SPECIAL_ROWS - 1);
        }

        private void EdtName_Leave(object sender, EventArgs e)
        {
            // Renames when the field loses focus; this also follows ItemAdded when the user moves
            // on.
            RenameSelected(EdtName.Text);
        }

        private void EdtName_KeyDown(object sender, KeyEventArgs e)
        {
            // Return renames at once, and the key is suppressed so it does not reach the box; a
            // later Leave finds the name unchanged and does nothing.
            if (e.KeyCode == Keys.Return)
            {
                RenameSelected(EdtName.Text);
                e.SuppressKeyPress = true;
            }
        }

        private void EdtUser_TextChanged(object sender, EventArgs e)
        {
            // Skipped while ShowSelectedItem fills the fields or when nothing is selected.
            if (m_bLoading || GetSelectedRow() < 0)
                return;
            m_tTree.SetUser(GetSelectedRow(), EdtUser.Text);
            ItemEdited();
        }

        private void EdtPassword_TextChanged(object sender, EventArgs e)
        {
            // Also raised when BtnPassword_Click sets the text of a read-only field, so that
            // change is saved too.
            if (m_bLoading || GetSelectedRow() < 0)
                return;
            m_tTree.SetPassword(GetSelectedRow(), EdtPassword.Text);
            ItemEdited();
        }

        private void EdtComment_TextChanged(object sender, EventArgs e)
        {
            int iRow = GetSelectedRow();
            if (m_bLoading || iRow < 0)
                return;
            // Keys keep this text in their comment column and the other types in their user
            // column, as ShowSelectedItem reads it.
            if (m_tTree.GetImageIndex(iRow) == ClassTree.TREE_ICONINDEX_KEY)
                m_tTree.SetComment(iRow, EdtComment.Text);
            else
                m_tTree.SetUser(iRow, EdtComment.Text);
            ItemEdited();
        }

        /// <summary>
        /// Changes the key's password through the password dialog.
        /// </summary>
        private void BtnPassword_Click(object sender, EventArgs e)
        {
            FrmPassword tDlg = new FrmPassword(Font, m_tLanguage, m_tOptions);
            tDlg.SetAsChangeDialog(true);
            // Fills both fields with the current password, so OK without changes keeps it.
            tDlg.SetPassword(EdtPassword.Text);
            tDlg.SetPasswordConfirmation(EdtPassword.Text);
            if (tDlg.ShowDialog() == DialogResult.OK)
            {
                // The field's change event writes the password into the tree.
                EdtPassword.Text = tDlg.GetPassword();
            }
        }
        #endregion

        void SetLanguage()
        {
            // Each entry has a key in the language file and an English fallback.
            LblName.Text = m_tLanguage.EntryGetString("FrmChild.LblName", "Name");
            LblUser.Text = m_tLanguage.EntryGetString("FrmChild.LblUser", "User");
            LblPassword.Text = m_tLanguage.EntryGetString("FrmChild.LblPassword", "Password");
            // The filter has two parts: safes with the .apw extension, and all files.
            SvdFile.Filter = m_tLanguage.EntryGetString("FrmChild.SvdFile", "Password DB(*.apw)|*.apw|(*.*)|*.*");

            m_sMComment = m_tLanguage.EntryGetString("FrmChild.m_sMComment", "Comment");
            m_sMText = m_tLanguage.EntryGetString("FrmChild.m_sMText", "Text");
            m_sMTable = m_tLanguage.EntryGetString("FrmChild.m_sMTable", "Table");
            m_sMCreated = m_tLanguage.EntryGetString("FrmChild.m_sMCreated", "Created:");
            m_sMModified = m_tLanguage.EntryGetString("FrmChild.m_sMModified", "Modified:");
            m_sMNewSafe = m_tLanguage.EntryGetString("FrmChild.m_sMNewSafe", "New safe");
            m_sMNameTaken = m_tLanguage.EntryGetString("FrmChild.m_sMNameTaken", "An item of this name already exists.");
            m_sMSaveChanges = m_tLanguage.EntryGetString("FrmChild.m_sMSaveChanges", "Save the changes of this safe?");
            m_sMSaveFailed = m_tLanguage.EntryGetString("FrmChild.m_sMSaveFailed", "The safe could not be saved.");
            m_sMNewFolder = m_tLanguage.EntryGetString("FrmChild.m_sMNewFolder", "New folder");
            m_sMNewEntry = m_tLanguage.EntryGetString("FrmChild.m_sMNewEntry", "New entry");
            m_sMNewKey = m_tLanguage.EntryGetString("FrmChild.m_sMNewKey", "New key");
            m_sMNewTable = m_tLanguage.EntryGetString("FrmChild.m_sMNewTable", "New table");
            m_sMBytes = m_tLanguage.EntryGetString("FrmChild.m_sMBytes", "bytes");
            m_sMFileFailed = m_tLanguage.EntryGetString("FrmChild.m_sMFileFailed", "The file could not be read or written.");
        }

        /// <summary>
        /// These sizes are the starting layout, which ShowSelectedItem works out again when it
        /// places the controls. EdtComment and LvwTable share one rectangle, and LblFileInfo shares
        /// the place of LblUser.
        /// </summary>
        private void InitializeComponent()
        {
            this.SplMain = new SplitContainer();
            this.TrvTree = new TreeView();
            this.ImlTree = new ImageList();
            this.PnlData = new Panel();
            this.LblName = new Label();
            this.EdtName = new TextBox();
            this.LblUser = new Label();
            this.EdtUser = new TextBox();
            this.LblPassword = new Label();
            this.EdtPassword = new TextBox();
            this.BtnPassword = new Button();
            this.LblComment = new Label();
            this.EdtComment = new RichTextBox();
            this.LvwTable = new ListView();
            this.LblFileInfo = new Label();
            this.PicPreview = new PictureBox();
            this.LblDates = new Label();
            this.SvdFile = new SaveFileDialog();
            this.SplMain.Panel1.SuspendLayout();
            this.SplMain.Panel2.SuspendLayout();
            this.SplMain.SuspendLayout();
            this.PnlData.SuspendLayout();
            this.SuspendLayout();

            this.SplMain.Dock = DockStyle.Fill;
            this.SplMain.Name = "SplMain";
            this.SplMain.Panel1.Controls.Add(this.TrvTree);
            this.SplMain.Panel2.Controls.Add(this.PnlData);
            this.SplMain.Size = new Size(640, 400);
            this.SplMain.SplitterDistance = 220;

            this.ImlTree.ColorDepth = ColorDepth.Depth32Bit;
            this.ImlTree.ImageSize = new Size(16, 16);

            this.TrvTree.Dock = DockStyle.Fill;
            this.TrvTree.HideSelection = false;
            this.TrvTree.ImageList = this.ImlTree;
            this.TrvTree.Name = "TrvTree";
            this.TrvTree.AfterSelect += new TreeViewEventHandler(this.TrvTree_AfterSelect);

            this.PnlData.Dock = DockStyle.Fill;
            this.PnlData.Controls.Add(this.LblName);
            this.PnlData.Controls.Add(this.EdtName);
            this.PnlData.Controls.Add(this.LblUser);
            this.PnlData.Controls.Add(this.EdtUser);
            this.PnlData.Controls.Add(this.LblPassword);
            this.PnlData.Controls.Add(this.EdtPassword);
            this.PnlData.Controls.Add(this.BtnPassword);
            this.PnlData.Controls.Add(this.LblComment);
            this.PnlData.Controls.Add(this.EdtComment);
            this.PnlData.Controls.Add(this.LvwTable);
            this.PnlData.Controls.Add(this.LblFileInfo);
            this.PnlData.Controls.Add(this.PicPreview);
            this.PnlData.Controls.Add(this.LblDates);
            this.PnlData.Name = "PnlData";
            this.PnlData.Size = new Size(416, 400);

            this.LblName.AutoSize = true;
            this.LblName.Location = new Point(8, 15);
            this.LblName.Name = "LblName";

            this.EdtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.EdtName.HideSelection = false;
            this.EdtName.Location = new Point(90, 12);
            this.EdtName.Name = "EdtName";
            this.EdtName.Size = new Size(316, 21);
            this.EdtName.TabIndex = 0;
            this.EdtName.Leave += new EventHandler(this.EdtName_Leave);
            this.EdtName.KeyDown += new KeyEventHandler(this.EdtName_KeyDown);

            this.LblUser.AutoSize = true;
            this.LblUser.Location = new Point(8, 47);
            this.LblUser.Name = "LblUser";

            this.EdtUser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.EdtUser.HideSelection = false;
            this.EdtUser.Location = new Point(90, 44);
            this.EdtUser.Name = "EdtUser";
            this.EdtUser.Size = new Size(316, 21);
            this.EdtUser.TabIndex = 1;
            this.EdtUser.TextChanged += new EventHandler(this.EdtUser_TextChanged);

            this.LblPassword.AutoSize = true;
            this.LblPassword.Location = new Point(8, 79);
            this.LblPassword.Name = "LblPassword";

            this.EdtPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.EdtPassword.Location = new Point(90, 76);
            this.EdtPassword.Name = "EdtPassword";
            this.EdtPassword.Size = new Size(280, 21);
            this.EdtPassword.TabIndex = 2;
            this.EdtPassword.TextChanged += new EventHandler(this.EdtPassword_TextChanged);

            this.BtnPassword.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.BtnPassword.Location = new Point(376, 74);
            this.BtnPassword.Name = "BtnPassword";
            this.BtnPassword.Size = new Size(30, 25);
            this.BtnPassword.TabIndex = 3;
            this.BtnPassword.Text = "...";
            this.BtnPassword.UseVisualStyleBackColor = true;
            this.BtnPassword.Click += new EventHandler(this.BtnPassword_Click);

            this.LblComment.AutoSize = true;
            this.LblComment.Location = new Point(8, 111);
            this.LblComment.Name = "LblComment";

            this.EdtComment.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.EdtComment.HideSelection = false;
            this.EdtComment.Location = new Point(8, 132);
            this.EdtComment.Name = "EdtComment";
            this.EdtComment.Size = new Size(398, 232);
            this.EdtComment.TabIndex = 4;
            this.EdtComment.TextChanged += new EventHandler(this.EdtComment_TextChanged);

            this.LvwTable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.LvwTable.FullRowSelect = true;
            this.LvwTable.GridLines = true;
            this.LvwTable.HideSelection = false;
            this.LvwTable.Location = new Point(8, 132);
            this.LvwTable.MultiSelect = false;
            this.LvwTable.Name = "LvwTable";
            this.LvwTable.Size = new Size(398, 232);
            this.LvwTable.TabIndex = 5;
            this.LvwTable.View = View.Details;
            this.LvwTable.ColumnClick += new ColumnClickEventHandler(this.LvwTable_ColumnClick);
            this.LvwTable.DoubleClick += new EventHandler(this.LvwTable_DoubleClick);

            this.LblFileInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.LblFileInfo.Location = new Point(8, 47);
            this.LblFileInfo.Name = "LblFileInfo";
            this.LblFileInfo.Size = new Size(398, 20);

            this.PicPreview.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.PicPreview.Location = new Point(8, 204);
            this.PicPreview.Name = "PicPreview";
            this.PicPreview.Size = new Size(398, 160);
            this.PicPreview.SizeMode = PictureBoxSizeMode.Zoom;

            this.LblDates.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.LblDates.Location = new Point(8, 372);
            this.LblDates.Name = "LblDates";
            this.LblDates.Size = new Size(398, 20);

            this.SvdFile.DefaultExt = FrmPasswordDB.PASSDB_FILEEXTENSION;

            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(640, 400);
            this.Controls.Add(this.SplMain);
            this.Font = new Font("Microsoft Sans Serif", 9F);
            this.Name = "FrmChild";
            this.ShowIcon = false;
            this.FormClosing += new FormClosingEventHandler(this.FrmChild_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.FrmChild_FormClosed);
            this.SplMain.Panel1.ResumeLayout(false);
            this.SplMain.Panel2.ResumeLayout(false);
            this.SplMain.ResumeLayout(false);
            this.PnlData.ResumeLayout(false);
            this.PnlData.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
