using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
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
            Name,
            User,
            Comment,
            Table
        }

        ClassInit m_tLanguage;
        ClassOptions m_tOptions;
        ClassTree m_tTree;

        string m_sFileName;
        string m_sPassword;

        /// <summary>
        /// Attached files written out to be opened; deleted when the safe closes.
        /// </summary>
        List<string> m_slTemporaryFiles = new List<string>();

        /// <summary>
        /// Set while the fields are filled, so that their change events do not write back.
        /// </summary>
        bool m_bLoading;

        string m_sMNewSafe;
        string m_sMNameTaken;
        string m_sMComment;
        string m_sMText;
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
        private Label LblFileInfo;
        private PictureBox PicPreview;
        private Label LblDates;
        private SaveFileDialog SvdFile;

        public FrmChild(Font tFont, ClassInit tLanguage, ClassOptions tOptions)
        {
            InitializeComponent();

            Font = tFont;
            m_tLanguage = tLanguage;
            m_tOptions = tOptions;

            m_tTree = new ClassTree(TrvTree, m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset));
            m_tTree.SetBinarySaveMode(m_tOptions.m_bBinarySaving);
            m_tTree.SetBase64StringsMode(m_tOptions.m_bBase64Strings);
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
            if (eResult == ClassTree.LoadResult.Done || eResult == ClassTree.LoadResult.DoneWithCorrections)
            {
                m_sFileName = sFileName;
                m_sPassword = sPassword;
                RefreshTree(null);
            }
            return eResult;
        }

        public bool SaveTree(string sFileName, string sPassword)
        {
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
            string sFileName = m_sFileName;
            string sPassword = m_sPassword;

            if (sFileName == "" || bSaveAs)
            {
                if (SvdFile.ShowDialog() != DialogResult.OK)
                    return false;
                sFileName = SvdFile.FileName;
            }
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
                new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, true).DoMessageBox(m_sMSaveFailed, FrmMessageBox.MessageBoxType.MBT_ERROR);
                return false;
            }
            return true;
        }

        private void FrmChild_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!m_tTree.IsModified() || !m_tOptions.m_bConfirmChanges)
                return;
            if (e.CloseReason == CloseReason.WindowsShutDown && m_tOptions.m_bIgnoreChangesOnShutdown)
                return;
            FrmMessageBox tMessageBox = new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, true);
            if (tMessageBox.DoMessageBox(m_sMSaveChanges, FrmMessageBox.MessageBoxType.MBT_CONFIRMATION) == DialogResult.Yes)
                e.Cancel = !SaveSafe(false);
        }

        private void UpdateTitle()
        {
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
            TrvTree.SelectedNode = null;
            foreach (TreeNode tNode in m_tTree.GetAllNodes())
            {
                if (sSelectFolder != null && ((ClassTreeData)tNode.Tag).Folder == sSelectFolder)
                    TrvTree.SelectedNode = tNode;
            }
            ShowSelectedItem();
            UpdateTitle();
        }

        /// <summary>
        /// Takes the settings of the options that the window shows.
        /// </summary>
        public void ApplyOptions()
        {
            EdtPassword.UseSystemPasswordChar = m_tOptions.m_bHideKeyEntryPassword;
            EdtPassword.ReadOnly = !m_tOptions.m_bDirectEditKeyEntryPassword;
            EdtComment.AcceptsTab = m_tOptions.m_bAcceptTab;
            LblDates.Visible = !m_tOptions.m_bHideCreationDate;
        }
        #endregion

        #region items
        private int GetSelectedRow()
        {
            ClassTreeData tNodeData = m_tTree.GetSelectedDataFromTreeNode(null);
            return tNodeData == null ? -1 : tNodeData.RowIndex;
        }

        private string GetNewEntryName(string sDefault)
        {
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
            m_tTree.AddTableToTreeView(GetNewEntryName(m_sMNewTable), m_tOptions.m_iTableColumns, m_tOptions.m_iTableRows, m_tOptions.m_iTableWidth);
            ItemAdded();
        }

        private void ItemAdded()
        {
            // The new node is selected before its data is complete, so it is shown again.
            ShowSelectedItem();
            UpdateTitle();
            EdtName.Focus();
        }

        public void DeleteSelected()
        {
            int iRow = GetSelectedRow();
            if (iRow < 0)
                return;
            m_tTree.DeleteEntry(iRow);
            RefreshTree(null);
        }

        #region attached files
        /// <summary>
        /// Attaches a file under its name; says so when it cannot be read.
        /// </summary>
        public bool AddFile(string sFileName)
        {
            ClassTreeData tNodeData = m_tTree.AddFileToTreeViewBegin(Path.GetFileName(sFileName), sFileName, true);
            if (!m_tTree.AddFileToTreeViewEnd(tNodeData.Folder, sFileName, ref tNodeData))
            {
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
            string sFolder = Path.Combine(Path.GetTempPath(), "PasswordDB_" + Guid.NewGuid().ToString("N"));
            string sFile = Path.Combine(sFolder, m_tTree.GetFileName(iRow));
            Directory.CreateDirectory(sFolder);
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
                    Process.Start(new ProcessStartInfo(sFile) { UseShellExecute = true });
            }
            catch (Exception)
            {
                sFile = null;
            }
            if (sFile == null)
                new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, true).DoMessageBox(m_sMFileFailed, FrmMessageBox.MessageBoxType.MBT_ERROR);
        }

        /// <summary>
        /// Deletes the temporary files, overwriting them first when the options say so.
        /// </summary>
        private void FrmChild_FormClosed(object sender, FormClosedEventArgs e)
        {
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
            if (iRow < 0 || sNewName == "" || sNewName == m_tTree.GetEntryName(iRow))
                return false;
            string sFolder = m_tTree.GetReplacedEntryName(iRow, sNewName);
            if (!m_tTree.SetFolder(sFolder, iRow))
            {
                new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, true).DoMessageBox(m_sMNameTaken, FrmMessageBox.MessageBoxType.MBT_ERROR);
                ShowSelectedItem();
                return false;
            }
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

            m_bLoading = true;
            PnlData.Enabled = iRow >= 0;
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
            bool bFile = iRow >= 0 && m_tTree.GetImageIndex(iRow) == ClassTree.TREE_ICONINDEX_FILE;
            LblFileInfo.Visible = bFile;
            LblFileInfo.Text = bFile ? m_tTree.GetFileName(iRow) + " - " + m_tTree.GetFileLength(iRow) + " " + m_sMBytes : "";
            if (PicPreview.Image != null)
                PicPreview.Image.Dispose();
            PicPreview.Image = bFile && m_tOptions.m_bEnableImagePreview ? GetPicture(iRow) : null;
            PicPreview.Visible = PicPreview.Image != null;
            // The picture takes the lower part of the text box's room.
            PicPreview.Top = LblDates.Top - 8 - PicPreview.Height;
            EdtComment.Height = (PicPreview.Visible ? PicPreview.Top : LblDates.Top) - 8 - EdtComment.Top;

            LblDates.Text = iRow >= 0 ? m_sMCreated + " " + m_tTree.GetDateCreated(iRow) + "    " +
                m_sMModified + " " + m_tTree.GetDateModified(iRow) : "";
            m_bLoading = false;
        }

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

        private void EdtName_Leave(object sender, EventArgs e)
        {
            RenameSelected(EdtName.Text);
        }

        private void EdtName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                RenameSelected(EdtName.Text);
                e.SuppressKeyPress = true;
            }
        }

        private void EdtUser_TextChanged(object sender, EventArgs e)
        {
            if (m_bLoading || GetSelectedRow() < 0)
                return;
            m_tTree.SetUser(GetSelectedRow(), EdtUser.Text);
            ItemEdited();
        }

        private void EdtPassword_TextChanged(object sender, EventArgs e)
        {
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
            LblName.Text = m_tLanguage.EntryGetString("FrmChild.LblName", "Name");
            LblUser.Text = m_tLanguage.EntryGetString("FrmChild.LblUser", "User");
            LblPassword.Text = m_tLanguage.EntryGetString("FrmChild.LblPassword", "Password");
            SvdFile.Filter = m_tLanguage.EntryGetString("FrmChild.SvdFile", "Password DB(*.apw)|*.apw|(*.*)|*.*");

            m_sMComment = m_tLanguage.EntryGetString("FrmChild.m_sMComment", "Comment");
            m_sMText = m_tLanguage.EntryGetString("FrmChild.m_sMText", "Text");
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
            this.PnlData.Controls.Add(this.LblFileInfo);
            this.PnlData.Controls.Add(this.PicPreview);
            this.PnlData.Controls.Add(this.LblDates);
            this.PnlData.Name = "PnlData";
            this.PnlData.Size = new Size(416, 400);

            this.LblName.AutoSize = true;
            this.LblName.Location = new Point(8, 15);
            this.LblName.Name = "LblName";

            this.EdtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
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
            this.EdtComment.Location = new Point(8, 132);
            this.EdtComment.Name = "EdtComment";
            this.EdtComment.Size = new Size(398, 232);
            this.EdtComment.TabIndex = 4;
            this.EdtComment.TextChanged += new EventHandler(this.EdtComment_TextChanged);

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
