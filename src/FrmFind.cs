/*
 * Provides a find dialog that searches the tree's nodes, in the order ClassTree.GetAllNodes
 * returns them, for the typed text in each node's name, user text, comment text and, for table
 * entries, table rows. The nested ClassFindData holds the search position: NodeIndex says where to
 * resume, and the Recheck flags with their LastIndex values let Find next come back to the same
 * node for a later occurrence. Find clears that state and starts at the first node, while Find
 * next and Enter continue from it. Hits are selected in the tree and passed out through
 * SelectInFindControl. The recent-search list is loaded from a caller's string array and written
 * back into it on closing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PasswordDB
{
    public class FrmFind : Form
    {
        /// <summary>
        /// Raised at the end of FormClosing, after the recent-search list has been written back
        /// into the buffer.
        /// </summary>
        public delegate void FormIsClosed();
        /// <summary>
        /// The last argument is a character position for the name, user and comment controls and a
        /// row number for the table control.
        /// </summary>
        public delegate void SelectInFindControlDelegate( FrmChild.FindControlType tType, string sFindText, bool bCaseSensitive, int iFoundRow );

        ClassInit m_tLanguage;
        ClassOptions m_tOptions;
        ClassTree m_tTreeData;

        /// <summary>
        /// Node of the latest hit and its Tag data; both are null after a failed search, which
        /// makes UpdateControlSelections do nothing.
        /// </summary>
        TreeNode m_tFoundNode;
        ClassTreeData m_tFoundNodeData;
        ClassFindData m_tFindData;
        string m_sMNotFound;

        /// <summary>
        /// Holds the caller's array itself, not a copy, so FrmFind_FormClosing writes its elements
        /// back where the caller can read them.
        /// </summary>
        string[] m_saFindBuffer;
        /// <summary>
        /// True until a search succeeds, and set again by any text edit or a failed search, so
        /// Enter then starts a fresh Find instead of a Find next.
        /// </summary>
        bool m_bFirstSearch;

        public FormIsClosed CloseFormDelegate;
        public SelectInFindControlDelegate SelectInFindControl;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.Panel PnlBackground;
        private System.Windows.Forms.Button BtnFindNext;
        private System.Windows.Forms.Button BtnFind;
        private System.Windows.Forms.CheckBox ChkFindCaseSensitive;
        private System.Windows.Forms.Label LblFind;
        private System.Windows.Forms.ComboBox CbbFind;

        /// <summary>
        /// The tTreeView argument is not stored. SetLanguage must run after InitializeComponent
        /// because it writes to the created controls.
        /// </summary>
        public FrmFind( System.Drawing.Font tFont, ClassInit tLanguage, ClassOptions tOptions, TreeView tTreeView, ClassTree tTreeData )
        {
            //
            // For Windows Forms designer support
            //
            InitializeComponent();

            m_tLanguage = tLanguage;

            m_tOptions = tOptions;
            m_tOptions.m_tFormColors.AssignColorsToForm( this );

            m_tTreeData = tTreeData;

            this.Font = tFont;

            m_bFirstSearch = true;
            m_saFindBuffer = null;

            CloseFormDelegate = null;
            m_tFindData = new ClassFindData();

            SetLanguage();
        }

        /// <summary>
        /// The edit box gets the first entry even though null and empty entries are not added to
        /// the drop-down list.
        /// </summary>
        public void SetBuffers( ref string[] saFindBuffer )
        {
            m_saFindBuffer = saFindBuffer;
            if ( m_saFindBuffer == null || m_saFindBuffer.Length == 0 ) return;

            CbbFind.Text = m_saFindBuffer[0];
            for ( int iBufferIndex = 0; iBufferIndex < m_saFindBuffer.Length; iBufferIndex ++ )
            {
                if ( m_saFindBuffer[ iBufferIndex ] == null ) continue;
                if ( m_saFindBuffer[ iBufferIndex ] == "" ) continue;
                CbbFind.Items.Add( m_saFindBuffer[ iBufferIndex ] );
            }
        }

        public void SetFindText( string sFindText )
        {
            CbbFind.Text = sFindText;
        }

        /// <summary>
        /// Integer division centres the dialog: for a parent at Left 100 with Width 800 and a
        /// dialog 529 wide, Left becomes 100 + 271 / 2 = 235. StartPosition is switched to Manual
        /// even when tForm is null.
        /// </summary>
        public void CenterToForm( Form tForm )
        {
            this.StartPosition = FormStartPosition.Manual;
            if ( tForm == null ) return;
            this.Left = tForm.Left + ( tForm.Width - this.Width ) / 2;
            this.Top = tForm.Top + ( tForm.Height - this.Height ) / 2;
        }

        private void FrmFind_FormClosing( object sender, FormClosingEventArgs e )
        {
            int iBufferIndex;

            // Copies the items in list order into the fixed-size buffer. Slots past the item count
            // get "", and items past the buffer length are dropped.
            if ( m_saFindBuffer != null && m_saFindBuffer.Length != 0 )
            {
                for ( iBufferIndex = 0; iBufferIndex < m_saFindBuffer.Length; iBufferIndex ++ )
                {
                    if ( iBufferIndex >= CbbFind.Items.Count ) m_saFindBuffer[ iBufferIndex ] = "";
                    else m_saFindBuffer[ iBufferIndex ] = CbbFind.Items[ iBufferIndex ].ToString();
                }
            }

            if ( CloseFormDelegate != null ) CloseFormDelegate();
        }

        private void BtnFind_Click( object sender, EventArgs e )
        {
            // Clear sets NodeIndex to -1, so the call below scans the list from the first node.
            m_tFindData.Clear();
            m_bFirstSearch = true;

            m_tFoundNode = null;
            m_tFoundNodeData = null;

            UpdateFindCombobox();
            FindNextTreeEntry( m_tFindData.NodeIndex );
        }

        private void BtnFindNext_Click( object sender, EventArgs e )
        {
            FindNextTreeEntry( m_tFindData.NodeIndex );
        }

        private void CbbFind_TextChanged( object sender, EventArgs e )
        {
            m_bFirstSearch = true;
        }

        /// <summary>
        /// KeyData equals Keys.Return only when no modifier is held. Suppressing the key press
        /// keeps the Enter from reaching the combo box.
        /// </summary>
        private void CbbFind_KeyDown( object sender, KeyEventArgs e )
        {
            if ( e.KeyData == Keys.Return )
            {
                if ( m_bFirstSearch ) BtnFind_Click( sender, e );
                else BtnFindNext_Click( sender, e );

                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void BtnCancel_Click( object sender, EventArgs e )
        {
            this.Close();
        }

        /// <summary>
        /// Keeps the list in most-recent-first order. An exact, case-sensitive duplicate is removed
        /// before the text is inserted at the top, so each text appears once.
        /// </summary>
        private void UpdateFindCombobox()
        {
            String sFindText;
            int iItemIndex;

            sFindText = CbbFind.Text;

            if ( sFindText == "" ) return;

            for ( iItemIndex = 0; iItemIndex < CbbFind.Items.Count; iItemIndex ++ )
            {
                if ( CbbFind.Items[ iItemIndex ].ToString() == sFindText )
                {
                    CbbFind.Items.RemoveAt( iItemIndex );
                    break;
                }
            }

            // Text is set again after the list edits so that the edit box still shows the searched
            // text.
            CbbFind.Items.Insert( 0, sFindText );
            CbbFind.Text = sFindText;
        }

        /// <summary>
        /// Returns true and selects the node for the first node that has any hit. On a hit,
        /// NodeIndex is stored one below the node when a recheck is pending, so the next call comes
        /// back to the same node. Example with ten nodes: NodeIndex 3 with no recheck scans nodes 4
        /// to 9. If a hit at node 3 leaves a recheck, NodeIndex becomes 2 and the scan restarts at
        /// node 3.
        /// </summary>
        public bool FindNextTreeEntry( int iStartNodeIndex )
        {
            ClassTable tTable;
            List<TreeNode> aNodeList;
            ClassTreeData tNodeData;
            String sText;
            StringComparison eStringComparison;
            int iNodeIndex;

            // The list is fetched fresh on every call, so NodeIndex only refers to a node if the
            // tree has not changed since the last search.
            aNodeList = m_tTreeData.GetAllNodes();
            sText = "";

            m_tFindData.ResetFound();
            m_tFoundNode = null;
            m_tFoundNodeData = null;

            eStringComparison = StringComparison.InvariantCultureIgnoreCase;
            if ( ChkFindCaseSensitive.Checked ) eStringComparison = StringComparison.InvariantCulture;

            if ( CbbFind.Text == "" ) return false;

            // A fresh search, or a stored index past the end of the list, ignores the argument and
            // scans from node 0.
            if ( m_bFirstSearch || m_tFindData.NodeIndex >= aNodeList.Count ) iStartNodeIndex = -1;

            for ( iNodeIndex = 0; iNodeIndex < aNodeList.Count; iNodeIndex ++ )
            {
                if ( ! ( iStartNodeIndex == - 1 || iNodeIndex > iStartNodeIndex ) ) continue;

                tNodeData = (ClassTreeData) aNodeList[ iNodeIndex ].Tag;

                // prüfen im namen
                sText = tNodeData.Name;

                // On a revisit for a recheck, the name is tested again from position 0, so
                // FoundInName can be set together with the later hit.
                m_tFindData.NameIndex = sText.IndexOf( CbbFind.Text, 0, eStringComparison );
                if ( m_tFindData.NameIndex != -1 )
                {
                    m_tFindData.FoundInName = true;
                }

                // prüfen im benutzer
                sText = m_tOptions.GetRichEditEmulateLineFeed( GetUserFromNode( aNodeList[ iNodeIndex ] ) );

                // A pending recheck searches from one past the previous hit. If there is no
                // further match, all Found and Recheck flags are cleared and the node is left with
                // `continue`, which skips its comment and table checks.
                if ( m_tFindData.RecheckUser )
                {
                    if ( m_tFindData.UserLastIndex + 1 >= sText.Length )
                    {
                        m_tFindData.ResetFound();
                        m_tFindData.ResetRecheck();
                        m_tFindData.UserLastIndex = -1;
                        continue;
                    }

                    if ( sText.IndexOf( CbbFind.Text, m_tFindData.UserLastIndex + 1, eStringComparison ) == -1 )
                    {
                        m_tFindData.ResetFound();
                        m_tFindData.ResetRecheck();
                        m_tFindData.UserLastIndex = -1;
                        continue;
                    }

                    m_tFindData.UserIndex = sText.IndexOf( CbbFind.Text, m_tFindData.UserLastIndex + 1, eStringComparison );
                }
                else
                {
                    m_tFindData.UserIndex = sText.IndexOf( CbbFind.Text, 0, eStringComparison );
                }

                if ( m_tFindData.UserIndex != -1 )
                {
                    m_tFindData.FoundInUser = true;

                    if ( tNodeData.IsNormalEntry() || tNodeData.IsFileEntry() )
                    {
                        m_tFindData.RecheckUser = false;

                        // A recheck is scheduled for normal and file entries only when room is
                        // left after the hit. Example: search text length 2 found at 5 in a
                        // 20-character user text gives 5 + 4 + 1 = 10 < 20, so the next call
                        // searches again from 6.
                        if ( m_tFindData.UserIndex + CbbFind.Text.Length * 2 + 1 < sText.Length )
                        {
                            m_tFindData.UserLastIndex = m_tFindData.UserIndex;
                            m_tFindData.RecheckUser = true;
                        }
                    }
                }

                // prüfen im kommentar
                sText = m_tOptions.GetRichEditEmulateLineFeed( GetCommentFromNode( aNodeList[ iNodeIndex ] ) );

                // Works like the user check above, using the comment positions.
                if ( m_tFindData.RecheckComment )
                {
                    if ( m_tFindData.CommentLastIndex + 1 >= sText.Length )
                    {
                        m_tFindData.ResetFound();
                        m_tFindData.ResetRecheck();
                        m_tFindData.CommentLastIndex = -1;
                        continue;
                    }

                    if ( sText.IndexOf( CbbFind.Text, m_tFindData.CommentLastIndex + 1, eStringComparison ) == -1 )
                    {
                        m_tFindData.ResetFound();
                        m_tFindData.ResetRecheck();
                        m_tFindData.CommentLastIndex = -1;
                        continue;
                    }

                    m_tFindData.CommentIndex = sText.IndexOf( CbbFind.Text, m_tFindData.CommentLastIndex + 1, eStringComparison );
                }
                else
                {
                    m_tFindData.CommentIndex = sText.IndexOf( CbbFind.Text, 0, eStringComparison );
                }

                if ( m_tFindData.CommentIndex != -1 )
                {
                    m_tFindData.FoundInComment = true;
                    m_tFindData.RecheckComment = false;

                    // Comment rechecks are scheduled only for key entries, with the same
                    // remaining-length test as the user text.
                    if ( tNodeData.IsKeyEntry() && m_tFindData.CommentIndex + CbbFind.Text.Length * 2 + 1 < sText.Length )
                    {
                        m_tFindData.CommentLastIndex = m_tFindData.CommentIndex;
                        m_tFindData.RecheckComment = true;
                    }
                }

                // prüfen in der tabelle
                if ( tNodeData.IsTableEntry() )
                {
                    tTable = GetTableFromNode( aNodeList[ iNodeIndex ] );

                    // Table rechecks resume at the row after the last hit. Running past the row
                    // count, or finding no further match, clears the flags and moves on to the
                    // next node.
                    if ( m_tFindData.RecheckTable )
                    {
                        if ( m_tFindData.TableLastRow >= tTable.GetRows() )
                        {
                            m_tFindData.ResetFound();
                            m_tFindData.ResetRecheck();
                            m_tFindData.TableLastRow = -1;
                            continue;
                        }

                        if ( tTable.FindValue( m_tFindData.TableLastRow + 1, CbbFind.Text, true, ChkFindCaseSensitive.Checked ) == -1 )
                        {
                            m_tFindData.ResetFound();
                            m_tFindData.ResetRecheck();
                            m_tFindData.TableLastRow = -1;
                            continue;
                        }

                        m_tFindData.TableRow = tTable.FindValue( m_tFindData.TableLastRow + 1, CbbFind.Text, true, ChkFindCaseSensitive.Checked );
                    }
                    else
                    {
                        // A first pass starts at ClassTree.SPECIAL_ROWS, not at row 0.
                        m_tFindData.TableRow = tTable.FindValue( ClassTree.SPECIAL_ROWS, CbbFind.Text, true, ChkFindCaseSensitive.Checked );
                    }

                    if ( m_tFindData.TableRow != -1 )
                    {
                        m_tFindData.FoundInTable = true;
                        // This clears any user or comment recheck set earlier for this node, so a
                        // table hit decides alone whether the node is revisited.
                        m_tFindData.ResetRecheck();

                        // The bound is tested against the row stored from the previous hit (-1 on
                        // the first hit). The new row is stored only after the test.
                        if ( tNodeData.IsTableEntry() && m_tFindData.TableLastRow + 1 < tTable.GetRows() )
                        {
                            m_tFindData.TableLastRow = m_tFindData.TableRow;
                            m_tFindData.RecheckTable = true;
                        }
                    }
                }

                if ( m_tFindData.IsSomethingFound() )
                {
                    m_tFoundNode = aNodeList[ iNodeIndex ];
                    m_tFoundNodeData = (ClassTreeData) aNodeList[ iNodeIndex ].Tag;

                    m_tFindData.NodeIndex = iNodeIndex;

                    if ( m_tFindData.IsRecheckRequired() ) m_tFindData.NodeIndex = iNodeIndex - 1;

                    break;
                }
            }

            if ( m_tFoundNode != null )
            {
                m_tTreeData.SelectNodeInTreeView( m_tFoundNode );
                UpdateControlSelections();

                m_bFirstSearch = false;
                return true;
            }

            // After a miss, NodeIndex -1 and m_bFirstSearch make the next Find next start over
            // from the first node.
            MessageBox.Show( m_sMNotFound );
            m_tFindData.NodeIndex = -1;
            m_bFirstSearch = true;

            return false;
        }

        public String GetNameFromNode( TreeNode tNode )
        {
            ClassTreeData tNodeData;

            if ( tNode == null ) return "";

            tNodeData = (ClassTreeData) tNode.Tag;

            return tNodeData.Name;
        }

        public String GetUserFromNode( TreeNode tNode )
        {
            ClassTreeData tNodeData;

            if ( tNode == null ) return "";

            tNodeData = (ClassTreeData) tNode.Tag;
            // RowIndex from the node's Tag is the key into the tree data for its user text. The
            // comment and table getters below use it the same way.
            return m_tTreeData.GetUser( tNodeData.RowIndex );
        }

        public String GetCommentFromNode( TreeNode tNode )
        {
            ClassTreeData tNodeData;

            if ( tNode == null ) return "";
       
            tNodeData = (ClassTreeData) tNode.Tag;
            return m_tTreeData.GetComment( tNodeData.RowIndex );
        }

        public ClassTable GetTableFromNode( TreeNode tNode )
        {
            ClassTreeData tNodeData;

            if ( tNode == null ) return null;

            tNodeData = (ClassTreeData) tNode.Tag;

            // Non-table entries give null. FindNextTreeEntry calls this only after checking
            // IsTableEntry.
            if ( ! tNodeData.IsTableEntry() ) return null;

            return m_tTreeData.GetTable( tNodeData.RowIndex );
        }

        /// <summary>
        /// Reports each section with a hit in turn: name, user, comment, then table. User-text hits
        /// go to the User control only for key entries. For other entries they are reported as
        /// Comment.
        /// </summary>
        public void UpdateControlSelections()
        {
            if ( m_tFoundNodeData == null ) return;

            if ( SelectInFindControl != null )
            {
                if ( m_tFindData.FoundInName ) SelectInFindControl( FrmChild.FindControlType.Name, CbbFind.Text, ChkFindCaseSensitive.Checked, m_tFindData.NameIndex );
                if ( m_tFindData.FoundInUser )
                {
                    if ( m_tFoundNodeData.IsKeyEntry() ) SelectInFindControl( FrmChild.FindControlType.User, CbbFind.Text, ChkFindCaseSensitive.Checked, m_tFindData.UserIndex );
                    else SelectInFindControl( FrmChild.FindControlType.Comment, CbbFind.Text, ChkFindCaseSensitive.Checked, m_tFindData.UserIndex );
                }
                if ( m_tFindData.FoundInComment ) SelectInFindControl( FrmChild.FindControlType.Comment, CbbFind.Text, ChkFindCaseSensitive.Checked, m_tFindData.CommentIndex );
                if ( m_tFindData.FoundInTable ) SelectInFindControl( FrmChild.FindControlType.Table, CbbFind.Text, ChkFindCaseSensitive.Checked, m_tFindData.TableRow );
            }
        }

        public int GetCurrentNodeIndex()
        {
            return m_tFindData.NodeIndex;
        }

        /// <summary>
        /// Each caption is looked up by a "FrmFind." key with an English text as the second
        /// argument. The not-found message is kept in a field for FindNextTreeEntry.
        /// </summary>
        public void SetLanguage()
        {
            this.Text = m_tLanguage.EntryGetString( "FrmFind.Caption", "Find" );
            LblFind.Text = m_tLanguage.EntryGetString( "FrmFind.LblFind", "Search for" );
            ChkFindCaseSensitive.Text = m_tLanguage.EntryGetString( "FrmFind.ChkFindCaseSensitive", "Case senstive" );
            BtnFind.Text = m_tLanguage.EntryGetString( "FrmFind.BtnFind", "Find" );
            BtnFindNext.Text = m_tLanguage.EntryGetString( "FrmFind.BtnFindNext", "Find next" );
            BtnCancel.Text = m_tLanguage.EntryGetString( "FrmFind.BtnCancel", "Cancel" );
            m_sMNotFound = m_tLanguage.EntryGetString( "FrmFind.m_sMNotFound", "Search entry no found." );
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// BtnCancel is both the CancelButton and a Cancel DialogResult button, so Escape also
        /// closes the form. Closing runs FrmFind_FormClosing, which writes back the buffer.
        /// </summary>
        private void InitializeComponent()
        {
            this.BtnCancel = new System.Windows.Forms.Button();
            this.PnlBackground = new System.Windows.Forms.Panel();
            this.BtnFindNext = new System.Windows.Forms.Button();
            this.BtnFind = new System.Windows.Forms.Button();
            this.ChkFindCaseSensitive = new System.Windows.Forms.CheckBox();
            this.LblFind = new System.Windows.Forms.Label();
            this.CbbFind = new System.Windows.Forms.ComboBox();
            this.PnlBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point( 209, 95 );
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size( 110, 26 );
            this.BtnCancel.TabIndex = 1;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler( this.BtnCancel_Click );
            // 
            // PnlBackground
            // 
            this.PnlBackground.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                | System.Windows.Forms.AnchorStyles.Left )
                | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.PnlBackground.BackColor = System.Drawing.Color.White;
            this.PnlBackground.Controls.Add( this.BtnFindNext );
            this.PnlBackground.Controls.Add( this.BtnFind );
            this.PnlBackground.Controls.Add( this.ChkFindCaseSensitive );
            this.PnlBackground.Controls.Add( this.LblFind );
            this.PnlBackground.Controls.Add( this.CbbFind );
            this.PnlBackground.Location = new System.Drawing.Point( 0, 0 );
            this.PnlBackground.Name = "PnlBackground";
            this.PnlBackground.Size = new System.Drawing.Size( 529, 88 );
            this.PnlBackground.TabIndex = 0;
            // 
            // BtnFindNext
            // 
            this.BtnFindNext.Location = new System.Drawing.Point( 368, 48 );
            this.BtnFindNext.Name = "BtnFindNext";
            this.BtnFindNext.Size = new System.Drawing.Size( 149, 26 );
            this.BtnFindNext.TabIndex = 4;
            this.BtnFindNext.Text = "Find next";
            this.BtnFindNext.UseVisualStyleBackColor = true;
            this.BtnFindNext.Click += new System.EventHandler( this.BtnFindNext_Click );
            // 
            // BtnFind
            // 
            this.BtnFind.Location = new System.Drawing.Point( 368, 10 );
            this.BtnFind.Name = "BtnFind";
            this.BtnFind.Size = new System.Drawing.Size( 149, 26 );
            this.BtnFind.TabIndex = 2;
            this.BtnFind.Text = "Find";
            this.BtnFind.UseVisualStyleBackColor = true;
            this.BtnFind.Click += new System.EventHandler( this.BtnFind_Click );
            // 
            // ChkFindCaseSensitive
            // 
            this.ChkFindCaseSensitive.AutoSize = true;
            this.ChkFindCaseSensitive.Location = new System.Drawing.Point( 15, 49 );
            this.ChkFindCaseSensitive.Name = "ChkFindCaseSensitive";
            this.ChkFindCaseSensitive.Size = new System.Drawing.Size( 104, 19 );
            this.ChkFindCaseSensitive.TabIndex = 3;
            this.ChkFindCaseSensitive.Text = "Case sensitive";
            this.ChkFindCaseSensitive.UseVisualStyleBackColor = true;
            // 
            // LblFind
            // 
            this.LblFind.AutoSize = true;
            this.LblFind.Location = new System.Drawing.Point( 12, 14 );
            this.LblFind.Name = "LblFind";
            this.LblFind.Size = new System.Drawing.Size( 63, 15 );
            this.LblFind.TabIndex = 0;
            this.LblFind.Text = "Search for";
            // 
            // CbbFind
            // 
            this.CbbFind.FormattingEnabled = true;
            this.CbbFind.Location = new System.Drawing.Point( 136, 11 );
            this.CbbFind.Name = "CbbFind";
            this.CbbFind.Size = new System.Drawing.Size( 215, 23 );
            this.CbbFind.TabIndex = 1;
            this.CbbFind.KeyDown += new System.Windows.Forms.KeyEventHandler( this.CbbFind_KeyDown );
            this.CbbFind.TextChanged += new System.EventHandler( this.CbbFind_TextChanged );
            // 
            // FrmFind
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size( 529, 129 );
            this.Controls.Add( this.PnlBackground );
            this.Controls.Add( this.BtnCancel );
            this.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFind";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Find entry";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.FrmFind_FormClosing );
            this.PnlBackground.ResumeLayout( false );
            this.PnlBackground.PerformLayout();
            this.ResumeLayout( false );
        }

        /// <summary>
        /// Search position and hit state carried between FindNextTreeEntry calls. Positions use -1
        /// for "none". The Last values are the starting points for the next recheck of the same
        /// node.
        /// </summary>
        public class ClassFindData
        {
            public bool FoundInName { get; set; }
            public int NameIndex { get; set; }

            public bool FoundInUser { get; set; }
            public bool RecheckUser { get; set; }
            public int UserIndex { get; set; }
            public int UserLastIndex { get; set; }

            public bool FoundInComment { get; set; }
            public bool RecheckComment { get; set; }
            public int CommentIndex { get; set; }
            public int CommentLastIndex { get; set; }

            public bool FoundInTable { get; set; }
            public bool RecheckTable { get; set; }
            public int TableRow { get; set; }
            public int TableLastRow { get; set; }

            public int NodeIndex { get; set; }
            public int NodeLastIndex { get; set; }

            public ClassFindData()
            {
                Clear();
            }

            /// <summary>
            /// Returns every hit flag, recheck flag and position to the state of a fresh search,
            /// which BtnFind_Click relies on.
            /// </summary>
            public void Clear()
            {
                ResetFound();
                ResetRecheck();

                NameIndex = -1;

                UserIndex = -1;
                UserLastIndex = -1;

                CommentIndex = -1;
                CommentLastIndex = -1;

                TableRow = -1;
                TableLastRow = -1;

                NodeIndex = -1;
                NodeLastIndex = -1;
            }

            /// <summary>
            /// If any recheck is true after a hit, FindNextTreeEntry stores a NodeIndex that makes
            /// the next call revisit the same node.
            /// </summary>
            public bool IsRecheckRequired()
            {
                return ( RecheckUser || RecheckComment || RecheckTable );
            }

            public bool IsSomethingFound()
            {
                return ( FoundInName || FoundInUser || FoundInComment || FoundInTable );
            }

            /// <summary>
            /// Called at the start of every FindNextTreeEntry call and whenever a recheck runs out,
            /// so flags from an earlier node never carry into a later result.
            /// </summary>
            public void ResetFound()
            {
                FoundInName = false;
                FoundInUser = false;
                FoundInComment = false;
                FoundInTable = false;
            }

            public void ResetRecheck()
            {
                RecheckUser = false;
                RecheckComment = false;
                RecheckTable = false;
            }
        }
    }
}
