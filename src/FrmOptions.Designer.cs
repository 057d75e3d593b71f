namespace PasswordDB {
    partial class FrmOptions {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.PnlBackground = new System.Windows.Forms.Panel();
            this.TabMain = new System.Windows.Forms.TabControl();
            this.TabProgramSettings = new System.Windows.Forms.TabPage();
            this.ChkLockClearClipboard = new System.Windows.Forms.CheckBox();
            this.CbbLockProgram = new System.Windows.Forms.ComboBox();
            this.ChkLockProgram = new System.Windows.Forms.CheckBox();
            this.ChkSearchNearbyPasswordFile = new System.Windows.Forms.CheckBox();
            this.ChkShowDialogPassword = new System.Windows.Forms.CheckBox();
            this.ChkAlwaysAskPassword = new System.Windows.Forms.CheckBox();
            this.ChkPasswordDirectEditKeyEntry = new System.Windows.Forms.CheckBox();
            this.ChkHideKeyEntryPasswords = new System.Windows.Forms.CheckBox();
            this.BtnStartupFileName = new System.Windows.Forms.Button();
            this.EdtStartupFileName = new System.Windows.Forms.TextBox();
            this.LblStartupFileName = new System.Windows.Forms.Label();
            this.BtnCharsetReset = new System.Windows.Forms.Button();
            this.CbbCharset = new System.Windows.Forms.ComboBox();
            this.BtnFontReset = new System.Windows.Forms.Button();
            this.BtnFont = new System.Windows.Forms.Button();
            this.LblFont = new System.Windows.Forms.Label();
            this.LblCharset = new System.Windows.Forms.Label();
            this.TabLayoutSettings = new System.Windows.Forms.TabPage();
            this.ChkEnableImagePreview = new System.Windows.Forms.CheckBox();
            this.PnlColorPanel = new System.Windows.Forms.Panel();
            this.PnlColorForm = new System.Windows.Forms.Panel();
            this.PnlColorControlFont = new System.Windows.Forms.Panel();
            this.PnlColorButton = new System.Windows.Forms.Panel();
            this.PnlColorButtonFont = new System.Windows.Forms.Panel();
            this.BtnColorsReset = new System.Windows.Forms.Button();
            this.PnlColorEdit = new System.Windows.Forms.Panel();
            this.PnlColorEditFont = new System.Windows.Forms.Panel();
            this.LblColors = new System.Windows.Forms.Label();
            this.ChkSendToTrayOnStartup = new System.Windows.Forms.CheckBox();
            this.ChkSendToTrayOnClose = new System.Windows.Forms.CheckBox();
            this.ChkLockOnTray = new System.Windows.Forms.CheckBox();
            this.ChkSmallIcons = new System.Windows.Forms.CheckBox();
            this.ChkHideCreationDate = new System.Windows.Forms.CheckBox();
            this.ChkShowStatusBar = new System.Windows.Forms.CheckBox();
            this.ChkShowButtons = new System.Windows.Forms.CheckBox();
            this.TabFileSettings = new System.Windows.Forms.TabPage();
            this.ChkIgnoreChangesOnShutdown = new System.Windows.Forms.CheckBox();
            this.ChkConfirmChanges = new System.Windows.Forms.CheckBox();
            this.ChkBase64Strings = new System.Windows.Forms.CheckBox();
            this.EdtCSVQuoteMark = new System.Windows.Forms.TextBox();
            this.ChkBinarySaving = new System.Windows.Forms.CheckBox();
            this.ChkShredTemporaryFiles = new System.Windows.Forms.CheckBox();
            this.ChkEnablePlainTextCopy = new System.Windows.Forms.CheckBox();
            this.CbbNewEntryValue = new System.Windows.Forms.ComboBox();
            this.ChkEnableNewEntryValues = new System.Windows.Forms.CheckBox();
            this.ChkAcceptTab = new System.Windows.Forms.CheckBox();
            this.BtnCSVSeparatorReset = new System.Windows.Forms.Button();
            this.EdtCSVSeparator = new System.Windows.Forms.TextBox();
            this.LblCSVSeparator = new System.Windows.Forms.Label();
            this.LblTableWidth = new System.Windows.Forms.Label();
            this.CbbTableWidth = new System.Windows.Forms.ComboBox();
            this.LblTableRows = new System.Windows.Forms.Label();
            this.CbbTableRows = new System.Windows.Forms.ComboBox();
            this.LblTableColumns = new System.Windows.Forms.Label();
            this.CbbTableColumns = new System.Windows.Forms.ComboBox();
            this.LblTableSettings = new System.Windows.Forms.Label();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.BtnOK = new System.Windows.Forms.Button();
            this.CldColor = new System.Windows.Forms.ColorDialog();
            this.FodFont = new System.Windows.Forms.FontDialog();
            this.OpdOpen = new System.Windows.Forms.OpenFileDialog();
            this.TolTip = new System.Windows.Forms.ToolTip(this.components);
            this.CbbCSVLinefeed = new System.Windows.Forms.ComboBox();
            this.PnlBackground.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabProgramSettings.SuspendLayout();
            this.TabLayoutSettings.SuspendLayout();
            this.TabFileSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // PnlBackground
            // 
            this.PnlBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.PnlBackground.BackColor = System.Drawing.Color.White;
            this.PnlBackground.Controls.Add(this.TabMain);
            this.PnlBackground.Location = new System.Drawing.Point(0, 0);
            this.PnlBackground.Name = "PnlBackground";
            this.PnlBackground.Size = new System.Drawing.Size(686, 394);
            this.PnlBackground.TabIndex = 0;
            // 
            // TabMain
            // 
            this.TabMain.Controls.Add(this.TabProgramSettings);
            this.TabMain.Controls.Add(this.TabLayoutSettings);
            this.TabMain.Controls.Add(this.TabFileSettings);
            this.TabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabMain.Location = new System.Drawing.Point(0, 0);
            this.TabMain.Name = "TabMain";
            this.TabMain.SelectedIndex = 0;
            this.TabMain.Size = new System.Drawing.Size(686, 394);
            this.TabMain.TabIndex = 0;
            // 
            // TabProgramSettings
            // 
            this.TabProgramSettings.BackColor = System.Drawing.Color.White;
            this.TabProgramSettings.Controls.Add(this.ChkLockClearClipboard);
            this.TabProgramSettings.Controls.Add(this.CbbLockProgram);
            this.TabProgramSettings.Controls.Add(this.ChkLockProgram);
            this.TabProgramSettings.Controls.Add(this.ChkSearchNearbyPasswordFile);
            this.TabProgramSettings.Controls.Add(this.ChkShowDialogPassword);
            this.TabProgramSettings.Controls.Add(this.ChkAlwaysAskPassword);
            this.TabProgramSettings.Controls.Add(this.ChkPasswordDirectEditKeyEntry);
            this.TabProgramSettings.Controls.Add(this.ChkHideKeyEntryPasswords);
            this.TabProgramSettings.Controls.Add(this.BtnStartupFileName);
            this.TabProgramSettings.Controls.Add(this.EdtStartupFileName);
            this.TabProgramSettings.Controls.Add(this.LblStartupFileName);
            this.TabProgramSettings.Controls.Add(this.BtnCharsetReset);
            this.TabProgramSettings.Controls.Add(this.CbbCharset);
            this.TabProgramSettings.Controls.Add(this.BtnFontReset);
            this.TabProgramSettings.Controls.Add(this.BtnFont);
            this.TabProgramSettings.Controls.Add(this.LblFont);
            this.TabProgramSettings.Controls.Add(this.LblCharset);
            this.TabProgramSettings.Location = new System.Drawing.Point(4, 24);
            this.TabProgramSettings.Name = "TabProgramSettings";
            this.TabProgramSettings.Padding = new System.Windows.Forms.Padding(3);
            this.TabProgramSettings.Size = new System.Drawing.Size(678, 366);
            this.TabProgramSettings.TabIndex = 0;
            this.TabProgramSettings.Text = "Program settings";
            // 
            // ChkLockClearClipboard
            // 
            this.ChkLockClearClipboard.AutoSize = true;
            this.ChkLockClearClipboard.Location = new System.Drawing.Point(26, 256);
            this.ChkLockClearClipboard.Name = "ChkLockClearClipboard";
            this.ChkLockClearClipboard.Size = new System.Drawing.Size(201, 19);
            this.ChkLockClearClipboard.TabIndex = 10;
            this.ChkLockClearClipboard.Text = "Clear clipboard on lock program";
            this.ChkLockClearClipboard.UseVisualStyleBackColor = true;
            // 
            // CbbLockProgram
            // 
            this.CbbLockProgram.FormattingEnabled = true;
            this.CbbLockProgram.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "15",
            "20",
            "25",
            "30",
            "45",
            "60"});
            this.CbbLockProgram.Location = new System.Drawing.Point(398, 224);
            this.CbbLockProgram.Name = "CbbLockProgram";
            this.CbbLockProgram.Size = new System.Drawing.Size(59, 23);
            this.CbbLockProgram.TabIndex = 9;
            // 
            // ChkLockProgram
            // 
            this.ChkLockProgram.AutoSize = true;
            this.ChkLockProgram.Location = new System.Drawing.Point(11, 226);
            this.ChkLockProgram.Name = "ChkLockProgram";
            this.ChkLockProgram.Size = new System.Drawing.Size(159, 19);
            this.ChkLockProgram.TabIndex = 8;
            this.ChkLockProgram.Text = "Lock program after [min]";
            this.ChkLockProgram.UseVisualStyleBackColor = true;
            // 
            // ChkSearchNearbyPasswordFile
            // 
            this.ChkSearchNearbyPasswordFile.AutoSize = true;
            this.ChkSearchNearbyPasswordFile.Location = new System.Drawing.Point(11, 196);
            this.ChkSearchNearbyPasswordFile.Name = "ChkSearchNearbyPasswordFile";
            this.ChkSearchNearbyPasswordFile.Size = new System.Drawing.Size(259, 19);
            this.ChkSearchNearbyPasswordFile.TabIndex = 7;
            this.ChkSearchNearbyPasswordFile.Text = "Search for nearby password file (unsecure)";
            this.ChkSearchNearbyPasswordFile.UseVisualStyleBackColor = true;
            // 
            // ChkShowDialogPassword
            // 
            this.ChkShowDialogPassword.AutoSize = true;
            this.ChkShowDialogPassword.Location = new System.Drawing.Point(11, 166);
            this.ChkShowDialogPassword.Name = "ChkShowDialogPassword";
            this.ChkShowDialogPassword.Size = new System.Drawing.Size(219, 19);
            this.ChkShowDialogPassword.TabIndex = 6;
            this.ChkShowDialogPassword.Text = "Show password in password dialog";
            this.ChkShowDialogPassword.UseVisualStyleBackColor = true;
            // 
            // ChkAlwaysAskPassword
            // 
            this.ChkAlwaysAskPassword.AutoSize = true;
            this.ChkAlwaysAskPassword.Location = new System.Drawing.Point(11, 136);
            this.ChkAlwaysAskPassword.Name = "ChkAlwaysAskPassword";
            this.ChkAlwaysAskPassword.Size = new System.Drawing.Size(158, 19);
            this.ChkAlwaysAskPassword.TabIndex = 5;
            this.ChkAlwaysAskPassword.Text = "Always ask for password";
            this.ChkAlwaysAskPassword.UseVisualStyleBackColor = true;
            // 
            // ChkPasswordDirectEditKeyEntry
            // 
            this.ChkPasswordDirectEditKeyEntry.AutoSize = true;
            this.ChkPasswordDirectEditKeyEntry.Location = new System.Drawing.Point(26, 106);
            this.ChkPasswordDirectEditKeyEntry.Name = "ChkPasswordDirectEditKeyEntry";
            this.ChkPasswordDirectEditKeyEntry.Size = new System.Drawing.Size(373, 19);
            this.ChkPasswordDirectEditKeyEntry.TabIndex = 4;
            this.ChkPasswordDirectEditKeyEntry.Text = "Allow direct editing of passwords in key entries (no confirmation)";
            this.ChkPasswordDirectEditKeyEntry.UseVisualStyleBackColor = true;
            // 
            // ChkHideKeyEntryPasswords
            // 
            this.ChkHideKeyEntryPasswords.AutoSize = true;
            this.ChkHideKeyEntryPasswords.Location = new System.Drawing.Point(11, 76);
            this.ChkHideKeyEntryPasswords.Name = "ChkHideKeyEntryPasswords";
            this.ChkHideKeyEntryPasswords.Size = new System.Drawing.Size(182, 19);
            this.ChkHideKeyEntryPasswords.TabIndex = 3;
            this.ChkHideKeyEntryPasswords.Text = "Hide password in key entries";
            this.ChkHideKeyEntryPasswords.UseVisualStyleBackColor = true;
            // 
            // BtnStartupFileName
            // 
            this.BtnStartupFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnStartupFileName.Location = new System.Drawing.Point(560, 39);
            this.BtnStartupFileName.Name = "BtnStartupFileName";
            this.BtnStartupFileName.Size = new System.Drawing.Size(110, 26);
            this.BtnStartupFileName.TabIndex = 2;
            this.BtnStartupFileName.Text = "Select";
            this.BtnStartupFileName.UseVisualStyleBackColor = true;
            this.BtnStartupFileName.Click += new System.EventHandler(this.BtnStartupFileName_Click);
            // 
            // EdtStartupFileName
            // 
            this.EdtStartupFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.EdtStartupFileName.Location = new System.Drawing.Point(11, 39);
            this.EdtStartupFileName.Name = "EdtStartupFileName";
            this.EdtStartupFileName.Size = new System.Drawing.Size(543, 21);
            this.EdtStartupFileName.TabIndex = 1;
            // 
            // LblStartupFileName
            // 
            this.LblStartupFileName.AutoSize = true;
            this.LblStartupFileName.Location = new System.Drawing.Point(8, 10);
            this.LblStartupFileName.Name = "LblStartupFileName";
            this.LblStartupFileName.Size = new System.Drawing.Size(183, 15);
            this.LblStartupFileName.TabIndex = 0;
            this.LblStartupFileName.Text = "Load the following file on startup";
            // 
            // BtnCharsetReset
            // 
            this.BtnCharsetReset.Location = new System.Drawing.Point(430, 291);
            this.BtnCharsetReset.Name = "BtnCharsetReset";
            this.BtnCharsetReset.Size = new System.Drawing.Size(27, 26);
            this.BtnCharsetReset.TabIndex = 13;
            this.BtnCharsetReset.Text = "<";
            this.BtnCharsetReset.UseVisualStyleBackColor = true;
            this.BtnCharsetReset.Click += new System.EventHandler(this.BtnCharsetReset_Click);
            // 
            // CbbCharset
            // 
            this.CbbCharset.FormattingEnabled = true;
            this.CbbCharset.Location = new System.Drawing.Point(211, 293);
            this.CbbCharset.Name = "CbbCharset";
            this.CbbCharset.Size = new System.Drawing.Size(213, 23);
            this.CbbCharset.TabIndex = 12;
            // 
            // BtnFontReset
            // 
            this.BtnFontReset.Location = new System.Drawing.Point(430, 327);
            this.BtnFontReset.Name = "BtnFontReset";
            this.BtnFontReset.Size = new System.Drawing.Size(27, 26);
            this.BtnFontReset.TabIndex = 16;
            this.BtnFontReset.Text = "<";
            this.BtnFontReset.UseVisualStyleBackColor = true;
            this.BtnFontReset.Click += new System.EventHandler(this.BtnFontReset_Click);
            // 
            // BtnFont
            // 
            this.BtnFont.Location = new System.Drawing.Point(211, 327);
            this.BtnFont.Name = "BtnFont";
            this.BtnFont.Size = new System.Drawing.Size(213, 26);
            this.BtnFont.TabIndex = 15;
            this.BtnFont.Text = "Font";
            this.BtnFont.UseVisualStyleBackColor = true;
            this.BtnFont.Click += new System.EventHandler(this.BtnFont_Click);
            // 
            // LblFont
            // 
            this.LblFont.AutoSize = true;
            this.LblFont.Location = new System.Drawing.Point(8, 332);
            this.LblFont.Name = "LblFont";
            this.LblFont.Size = new System.Drawing.Size(31, 15);
            this.LblFont.TabIndex = 14;
            this.LblFont.Text = "Font";
            // 
            // LblCharset
            // 
            this.LblCharset.AutoSize = true;
            this.LblCharset.Location = new System.Drawing.Point(8, 296);
            this.LblCharset.Name = "LblCharset";
            this.LblCharset.Size = new System.Drawing.Size(49, 15);
            this.LblCharset.TabIndex = 11;
            this.LblCharset.Text = "Charset";
            // 
            // TabLayoutSettings
            // 
            this.TabLayoutSettings.BackColor = System.Drawing.Color.White;
            this.TabLayoutSettings.Controls.Add(this.ChkEnableImagePreview);
            this.TabLayoutSettings.Controls.Add(this.PnlColorPanel);
            this.TabLayoutSettings.Controls.Add(this.PnlColorForm);
            this.TabLayoutSettings.Controls.Add(this.PnlColorControlFont);
            this.TabLayoutSettings.Controls.Add(this.PnlColorButton);
            this.TabLayoutSettings.Controls.Add(this.PnlColorButtonFont);
            this.TabLayoutSettings.Controls.Add(this.BtnColorsReset);
            this.TabLayoutSettings.Controls.Add(this.PnlColorEdit);
            this.TabLayoutSettings.Controls.Add(this.PnlColorEditFont);
            this.TabLayoutSettings.Controls.Add(this.LblColors);
            this.TabLayoutSettings.Controls.Add(this.ChkSendToTrayOnStartup);
            this.TabLayoutSettings.Controls.Add(this.ChkSendToTrayOnClose);
            this.TabLayoutSettings.Controls.Add(this.ChkLockOnTray);
            this.TabLayoutSettings.Controls.Add(this.ChkSmallIcons);
            this.TabLayoutSettings.Controls.Add(this.ChkHideCreationDate);
            this.TabLayoutSettings.Controls.Add(this.ChkShowStatusBar);
            this.TabLayoutSettings.Controls.Add(this.ChkShowButtons);
            this.TabLayoutSettings.Location = new System.Drawing.Point(4, 24);
            this.TabLayoutSettings.Name = "TabLayoutSettings";
            this.TabLayoutSettings.Padding = new System.Windows.Forms.Padding(3);
            this.TabLayoutSettings.Size = new System.Drawing.Size(678, 366);
            this.TabLayoutSettings.TabIndex = 1;
            this.TabLayoutSettings.Text = "Layout settings";
            // 
            // ChkEnableImagePreview
            // 
            this.ChkEnableImagePreview.AutoSize = true;
            this.ChkEnableImagePreview.Location = new System.Drawing.Point(10, 255);
            this.ChkEnableImagePreview.Name = "ChkEnableImagePreview";
            this.ChkEnableImagePreview.Size = new System.Drawing.Size(148, 19);
            this.ChkEnableImagePreview.TabIndex = 7;
            this.ChkEnableImagePreview.Text = "Enable image preview";
            this.ChkEnableImagePreview.UseVisualStyleBackColor = true;
            // 
            // PnlColorPanel
            // 
            this.PnlColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlColorPanel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PnlColorPanel.Location = new System.Drawing.Point(484, 289);
            this.PnlColorPanel.Name = "PnlColorPanel";
            this.PnlColorPanel.Size = new System.Drawing.Size(38, 24);
            this.PnlColorPanel.TabIndex = 15;
            this.PnlColorPanel.Click += new System.EventHandler(this.PnlColor_Click);
            // 
            // PnlColorForm
            // 
            this.PnlColorForm.BackColor = System.Drawing.SystemColors.Control;
            this.PnlColorForm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlColorForm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PnlColorForm.Location = new System.Drawing.Point(440, 289);
            this.PnlColorForm.Name = "PnlColorForm";
            this.PnlColorForm.Size = new System.Drawing.Size(38, 24);
            this.PnlColorForm.TabIndex = 14;
            this.PnlColorForm.Click += new System.EventHandler(this.PnlColor_Click);
            // 
            // PnlColorControlFont
            // 
            this.PnlColorControlFont.BackColor = System.Drawing.Color.Black;
            this.PnlColorControlFont.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlColorControlFont.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PnlColorControlFont.Location = new System.Drawing.Point(396, 289);
            this.PnlColorControlFont.Name = "PnlColorControlFont";
            this.PnlColorControlFont.Size = new System.Drawing.Size(38, 24);
            this.PnlColorControlFont.TabIndex = 13;
            this.PnlColorControlFont.Click += new System.EventHandler(this.PnlColor_Click);
            // 
            // PnlColorButton
            // 
            this.PnlColorButton.BackColor = System.Drawing.SystemColors.Control;
            this.PnlColorButton.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlColorButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PnlColorButton.Location = new System.Drawing.Point(351, 289);
            this.PnlColorButton.Name = "PnlColorButton";
            this.PnlColorButton.Size = new System.Drawing.Size(38, 24);
            this.PnlColorButton.TabIndex = 12;
            this.PnlColorButton.Click += new System.EventHandler(this.PnlColor_Click);
            // 
            // PnlColorButtonFont
            // 
            this.PnlColorButtonFont.BackColor = System.Drawing.Color.Black;
            this.PnlColorButtonFont.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlColorButtonFont.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PnlColorButtonFont.Location = new System.Drawing.Point(307, 289);
            this.PnlColorButtonFont.Name = "PnlColorButtonFont";
            this.PnlColorButtonFont.Size = new System.Drawing.Size(38, 24);
            this.PnlColorButtonFont.TabIndex = 11;
            this.PnlColorButtonFont.Click += new System.EventHandler(this.PnlColor_Click);
            // 
            // BtnColorsReset
            // 
            this.BtnColorsReset.Location = new System.Drawing.Point(528, 289);
            this.BtnColorsReset.Name = "BtnColorsReset";
            this.BtnColorsReset.Size = new System.Drawing.Size(28, 26);
            this.BtnColorsReset.TabIndex = 16;
            this.BtnColorsReset.Text = "<";
            this.BtnColorsReset.UseVisualStyleBackColor = true;
            this.BtnColorsReset.Click += new System.EventHandler(this.BtnColorsReset_Click);
            // 
            // PnlColorEdit
            // 
            this.PnlColorEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlColorEdit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PnlColorEdit.Location = new System.Drawing.Point(263, 289);
            this.PnlColorEdit.Name = "PnlColorEdit";
            this.PnlColorEdit.Size = new System.Drawing.Size(38, 24);
            this.PnlColorEdit.TabIndex = 10;
            this.PnlColorEdit.Click += new System.EventHandler(this.PnlColor_Click);
            // 
            // PnlColorEditFont
            // 
            this.PnlColorEditFont.BackColor = System.Drawing.Color.Black;
            this.PnlColorEditFont.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlColorEditFont.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PnlColorEditFont.Location = new System.Drawing.Point(219, 289);
            this.PnlColorEditFont.Name = "PnlColorEditFont";
            this.PnlColorEditFont.Size = new System.Drawing.Size(38, 24);
            this.PnlColorEditFont.TabIndex = 9;
            this.PnlColorEditFont.Click += new System.EventHandler(this.PnlColor_Click);
            // 
            // LblColors
            // 
            this.LblColors.AutoSize = true;
            this.LblColors.Location = new System.Drawing.Point(8, 295);
            this.LblColors.Name = "LblColors";
            this.LblColors.Size = new System.Drawing.Size(42, 15);
            this.LblColors.TabIndex = 8;
            this.LblColors.Text = "Colors";
            // 
            // ChkSendToTrayOnStartup
            // 
            this.ChkSendToTrayOnStartup.AutoSize = true;
            this.ChkSendToTrayOnStartup.Location = new System.Drawing.Point(11, 220);
            this.ChkSendToTrayOnStartup.Name = "ChkSendToTrayOnStartup";
            this.ChkSendToTrayOnStartup.Size = new System.Drawing.Size(147, 19);
            this.ChkSendToTrayOnStartup.TabIndex = 6;
            this.ChkSendToTrayOnStartup.Text = "Send to tray on startup";
            this.ChkSendToTrayOnStartup.UseVisualStyleBackColor = true;
            // 
            // ChkSendToTrayOnClose
            // 
            this.ChkSendToTrayOnClose.AutoSize = true;
            this.ChkSendToTrayOnClose.Location = new System.Drawing.Point(11, 185);
            this.ChkSendToTrayOnClose.Name = "ChkSendToTrayOnClose";
            this.ChkSendToTrayOnClose.Size = new System.Drawing.Size(139, 19);
            this.ChkSendToTrayOnClose.TabIndex = 5;
            this.ChkSendToTrayOnClose.Text = "Send to tray on close";
            this.ChkSendToTrayOnClose.UseVisualStyleBackColor = true;
            // 
            // ChkLockOnTray
            // 
            this.ChkLockOnTray.AutoSize = true;
            this.ChkLockOnTray.Location = new System.Drawing.Point(11, 150);
            this.ChkLockOnTray.Name = "ChkLockOnTray";
            this.ChkLockOnTray.Size = new System.Drawing.Size(151, 19);
            this.ChkLockOnTray.TabIndex = 4;
            this.ChkLockOnTray.Text = "Lock on sending to tray";
            this.ChkLockOnTray.UseVisualStyleBackColor = true;
            // 
            // ChkSmallIcons
            // 
            this.ChkSmallIcons.AutoSize = true;
            this.ChkSmallIcons.Location = new System.Drawing.Point(11, 115);
            this.ChkSmallIcons.Name = "ChkSmallIcons";
            this.ChkSmallIcons.Size = new System.Drawing.Size(90, 19);
            this.ChkSmallIcons.TabIndex = 3;
            this.ChkSmallIcons.Text = "Small icons";
            this.ChkSmallIcons.UseVisualStyleBackColor = true;
            // 
            // ChkHideCreationDate
            // 
            this.ChkHideCreationDate.AutoSize = true;
            this.ChkHideCreationDate.Location = new System.Drawing.Point(11, 80);
            this.ChkHideCreationDate.Name = "ChkHideCreationDate";
            this.ChkHideCreationDate.Size = new System.Drawing.Size(139, 19);
            this.ChkHideCreationDate.TabIndex = 2;
            this.ChkHideCreationDate.Text = "Hide date of creation";
            this.ChkHideCreationDate.UseVisualStyleBackColor = true;
            // 
            // ChkShowStatusBar
            // 
            this.ChkShowStatusBar.AutoSize = true;
            this.ChkShowStatusBar.Location = new System.Drawing.Point(11, 45);
            this.ChkShowStatusBar.Name = "ChkShowStatusBar";
            this.ChkShowStatusBar.Size = new System.Drawing.Size(113, 19);
            this.ChkShowStatusBar.TabIndex = 1;
            this.ChkShowStatusBar.Text = "Show status bar";
            this.ChkShowStatusBar.UseVisualStyleBackColor = true;
            // 
            // ChkShowButtons
            // 
            this.ChkShowButtons.AutoSize = true;
            this.ChkShowButtons.Location = new System.Drawing.Point(11, 10);
            this.ChkShowButtons.Name = "ChkShowButtons";
            this.ChkShowButtons.Size = new System.Drawing.Size(100, 19);
            this.ChkShowButtons.TabIndex = 0;
            this.ChkShowButtons.Text = "Show buttons";
            this.ChkShowButtons.UseVisualStyleBackColor = true;
            // 
            // TabFileSettings
            // 
            this.TabFileSettings.Controls.Add(this.CbbCSVLinefeed);
            this.TabFileSettings.Controls.Add(this.ChkIgnoreChangesOnShutdown);
            this.TabFileSettings.Controls.Add(this.ChkConfirmChanges);
            this.TabFileSettings.Controls.Add(this.ChkBase64Strings);
            this.TabFileSettings.Controls.Add(this.EdtCSVQuoteMark);
            this.TabFileSettings.Controls.Add(this.ChkBinarySaving);
            this.TabFileSettings.Controls.Add(this.ChkShredTemporaryFiles);
            this.TabFileSettings.Controls.Add(this.ChkEnablePlainTextCopy);
            this.TabFileSettings.Controls.Add(this.CbbNewEntryValue);
            this.TabFileSettings.Controls.Add(this.ChkEnableNewEntryValues);
            this.TabFileSettings.Controls.Add(this.ChkAcceptTab);
            this.TabFileSettings.Controls.Add(this.BtnCSVSeparatorReset);
            this.TabFileSettings.Controls.Add(this.EdtCSVSeparator);
            this.TabFileSettings.Controls.Add(this.LblCSVSeparator);
            this.TabFileSettings.Controls.Add(this.LblTableWidth);
            this.TabFileSettings.Controls.Add(this.CbbTableWidth);
            this.TabFileSettings.Controls.Add(this.LblTableRows);
            this.TabFileSettings.Controls.Add(this.CbbTableRows);
            this.TabFileSettings.Controls.Add(this.LblTableColumns);
            this.TabFileSettings.Controls.Add(this.CbbTableColumns);
            this.TabFileSettings.Controls.Add(this.LblTableSettings);
            this.TabFileSettings.Location = new System.Drawing.Point(4, 24);
            this.TabFileSettings.Name = "TabFileSettings";
            this.TabFileSettings.Padding = new System.Windows.Forms.Padding(3);
            this.TabFileSettings.Size = new System.Drawing.Size(678, 366);
            this.TabFileSettings.TabIndex = 2;
            this.TabFileSettings.Text = "File settings";
            this.TabFileSettings.UseVisualStyleBackColor = true;
            // 
            // ChkIgnoreChangesOnShutdown
            // 
            this.ChkIgnoreChangesOnShutdown.AutoSize = true;
            this.ChkIgnoreChangesOnShutdown.Location = new System.Drawing.Point(342, 10);
            this.ChkIgnoreChangesOnShutdown.Name = "ChkIgnoreChangesOnShutdown";
            this.ChkIgnoreChangesOnShutdown.Size = new System.Drawing.Size(184, 19);
            this.ChkIgnoreChangesOnShutdown.TabIndex = 1;
            this.ChkIgnoreChangesOnShutdown.Text = "Ignore changes on shutdown";
            this.ChkIgnoreChangesOnShutdown.UseVisualStyleBackColor = true;
            // 
            // ChkConfirmChanges
            // 
            this.ChkConfirmChanges.AutoSize = true;
            this.ChkConfirmChanges.Location = new System.Drawing.Point(11, 10);
            this.ChkConfirmChanges.Name = "ChkConfirmChanges";
            this.ChkConfirmChanges.Size = new System.Drawing.Size(119, 19);
            this.ChkConfirmChanges.TabIndex = 0;
            this.ChkConfirmChanges.Text = "Confirm changes";
            this.ChkConfirmChanges.UseVisualStyleBackColor = true;
            // 
            // ChkBase64Strings
            // 
            this.ChkBase64Strings.AutoSize = true;
            this.ChkBase64Strings.Location = new System.Drawing.Point(11, 335);
            this.ChkBase64Strings.Name = "ChkBase64Strings";
            this.ChkBase64Strings.Size = new System.Drawing.Size(107, 19);
            this.ChkBase64Strings.TabIndex = 20;
            this.ChkBase64Strings.Text = "Base64 strings";
            this.ChkBase64Strings.UseVisualStyleBackColor = true;
            // 
            // EdtCSVQuoteMark
            // 
            this.EdtCSVQuoteMark.Location = new System.Drawing.Point(539, 217);
            this.EdtCSVQuoteMark.Name = "EdtCSVQuoteMark";
            this.EdtCSVQuoteMark.Size = new System.Drawing.Size(40, 21);
            this.EdtCSVQuoteMark.TabIndex = 15;
            // 
            // ChkBinarySaving
            // 
            this.ChkBinarySaving.AutoSize = true;
            this.ChkBinarySaving.Location = new System.Drawing.Point(11, 300);
            this.ChkBinarySaving.Name = "ChkBinarySaving";
            this.ChkBinarySaving.Size = new System.Drawing.Size(89, 19);
            this.ChkBinarySaving.TabIndex = 19;
            this.ChkBinarySaving.Text = "Save binary";
            this.ChkBinarySaving.UseVisualStyleBackColor = true;
            // 
            // ChkShredTemporaryFiles
            // 
            this.ChkShredTemporaryFiles.AutoSize = true;
            this.ChkShredTemporaryFiles.Location = new System.Drawing.Point(11, 265);
            this.ChkShredTemporaryFiles.Name = "ChkShredTemporaryFiles";
            this.ChkShredTemporaryFiles.Size = new System.Drawing.Size(142, 19);
            this.ChkShredTemporaryFiles.TabIndex = 18;
            this.ChkShredTemporaryFiles.Text = "Shred temporary files";
            this.ChkShredTemporaryFiles.UseVisualStyleBackColor = true;
            // 
            // ChkEnablePlainTextCopy
            // 
            this.ChkEnablePlainTextCopy.AutoSize = true;
            this.ChkEnablePlainTextCopy.Location = new System.Drawing.Point(11, 80);
            this.ChkEnablePlainTextCopy.Name = "ChkEnablePlainTextCopy";
            this.ChkEnablePlainTextCopy.Size = new System.Drawing.Size(180, 19);
            this.ChkEnablePlainTextCopy.TabIndex = 3;
            this.ChkEnablePlainTextCopy.Text = "Enable plain text copy mode";
            this.ChkEnablePlainTextCopy.UseVisualStyleBackColor = true;
            // 
            // CbbNewEntryValue
            // 
            this.CbbNewEntryValue.FormattingEnabled = true;
            this.CbbNewEntryValue.Items.AddRange(new object[] {
            "%YYYY-%MM-%DD",
            "%YYYY-%MM",
            "%MM-%DD",
            "%YYYY-%MM-%DD %HH:%NN:%SS",
            "%YYYY-%MM-%DD %HH",
            "%MM-%DD %HH:%NN",
            "%YYYY%MM%DD",
            "%YYYY%MM",
            "%YYYY%MM%DD%HH%NN%SS",
            "%YYYY%MM%DD%HH",
            "%MM%DD",
            "%HH-%NN-%SS",
            "Entry%%YYYY%MM",
            "%YY%MM_Entry"});
            this.CbbNewEntryValue.Location = new System.Drawing.Point(342, 113);
            this.CbbNewEntryValue.Name = "CbbNewEntryValue";
            this.CbbNewEntryValue.Size = new System.Drawing.Size(328, 23);
            this.CbbNewEntryValue.TabIndex = 5;
            // 
            // ChkEnableNewEntryValues
            // 
            this.ChkEnableNewEntryValues.AutoSize = true;
            this.ChkEnableNewEntryValues.Location = new System.Drawing.Point(11, 115);
            this.ChkEnableNewEntryValues.Name = "ChkEnableNewEntryValues";
            this.ChkEnableNewEntryValues.Size = new System.Drawing.Size(175, 19);
            this.ChkEnableNewEntryValues.TabIndex = 4;
            this.ChkEnableNewEntryValues.Text = "Select value for new entries";
            this.ChkEnableNewEntryValues.UseVisualStyleBackColor = true;
            // 
            // ChkAcceptTab
            // 
            this.ChkAcceptTab.AutoSize = true;
            this.ChkAcceptTab.Location = new System.Drawing.Point(11, 45);
            this.ChkAcceptTab.Name = "ChkAcceptTab";
            this.ChkAcceptTab.Size = new System.Drawing.Size(89, 19);
            this.ChkAcceptTab.TabIndex = 2;
            this.ChkAcceptTab.Text = "Accept  Tab";
            this.ChkAcceptTab.UseVisualStyleBackColor = true;
            // 
            // BtnCSVSeparatorReset
            // 
            this.BtnCSVSeparatorReset.Location = new System.Drawing.Point(643, 217);
            this.BtnCSVSeparatorReset.Name = "BtnCSVSeparatorReset";
            this.BtnCSVSeparatorReset.Size = new System.Drawing.Size(27, 26);
            this.BtnCSVSeparatorReset.TabIndex = 17;
            this.BtnCSVSeparatorReset.Text = "<";
            this.BtnCSVSeparatorReset.UseVisualStyleBackColor = true;
            this.BtnCSVSeparatorReset.Click += new System.EventHandler(this.BtnCSVSeparatorReset_Click);
            // 
            // EdtCSVSeparator
            // 
            this.EdtCSVSeparator.Location = new System.Drawing.Point(493, 217);
            this.EdtCSVSeparator.Name = "EdtCSVSeparator";
            this.EdtCSVSeparator.Size = new System.Drawing.Size(40, 21);
            this.EdtCSVSeparator.TabIndex = 14;
            // 
            // LblCSVSeparator
            // 
            this.LblCSVSeparator.AutoSize = true;
            this.LblCSVSeparator.Location = new System.Drawing.Point(339, 220);
            this.LblCSVSeparator.Name = "LblCSVSeparator";
            this.LblCSVSeparator.Size = new System.Drawing.Size(85, 15);
            this.LblCSVSeparator.TabIndex = 13;
            this.LblCSVSeparator.Text = "CSV separator";
            // 
            // LblTableWidth
            // 
            this.LblTableWidth.AutoSize = true;
            this.LblTableWidth.Location = new System.Drawing.Point(78, 220);
            this.LblTableWidth.Name = "LblTableWidth";
            this.LblTableWidth.Size = new System.Drawing.Size(38, 15);
            this.LblTableWidth.TabIndex = 11;
            this.LblTableWidth.Text = "Width";
            // 
            // CbbTableWidth
            // 
            this.CbbTableWidth.FormattingEnabled = true;
            this.CbbTableWidth.Items.AddRange(new object[] {
            "150",
            "160",
            "170",
            "180",
            "200",
            "220",
            "240"});
            this.CbbTableWidth.Location = new System.Drawing.Point(224, 217);
            this.CbbTableWidth.Name = "CbbTableWidth";
            this.CbbTableWidth.Size = new System.Drawing.Size(59, 23);
            this.CbbTableWidth.TabIndex = 12;
            // 
            // LblTableRows
            // 
            this.LblTableRows.AutoSize = true;
            this.LblTableRows.Location = new System.Drawing.Point(338, 185);
            this.LblTableRows.Name = "LblTableRows";
            this.LblTableRows.Size = new System.Drawing.Size(38, 15);
            this.LblTableRows.TabIndex = 9;
            this.LblTableRows.Text = "Rows";
            // 
            // CbbTableRows
            // 
            this.CbbTableRows.FormattingEnabled = true;
            this.CbbTableRows.Items.AddRange(new object[] {
            "5",
            "10",
            "20",
            "30",
            "40"});
            this.CbbTableRows.Location = new System.Drawing.Point(493, 182);
            this.CbbTableRows.Name = "CbbTableRows";
            this.CbbTableRows.Size = new System.Drawing.Size(59, 23);
            this.CbbTableRows.TabIndex = 10;
            // 
            // LblTableColumns
            // 
            this.LblTableColumns.AutoSize = true;
            this.LblTableColumns.Location = new System.Drawing.Point(78, 185);
            this.LblTableColumns.Name = "LblTableColumns";
            this.LblTableColumns.Size = new System.Drawing.Size(56, 15);
            this.LblTableColumns.TabIndex = 7;
            this.LblTableColumns.Text = "Columns";
            // 
            // CbbTableColumns
            // 
            this.CbbTableColumns.FormattingEnabled = true;
            this.CbbTableColumns.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8"});
            this.CbbTableColumns.Location = new System.Drawing.Point(224, 182);
            this.CbbTableColumns.Name = "CbbTableColumns";
            this.CbbTableColumns.Size = new System.Drawing.Size(49, 23);
            this.CbbTableColumns.TabIndex = 8;
            // 
            // LblTableSettings
            // 
            this.LblTableSettings.AutoSize = true;
            this.LblTableSettings.Location = new System.Drawing.Point(8, 150);
            this.LblTableSettings.Name = "LblTableSettings";
            this.LblTableSettings.Size = new System.Drawing.Size(83, 15);
            this.LblTableSettings.TabIndex = 6;
            this.LblTableSettings.Text = "Table settings";
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(346, 400);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(110, 26);
            this.BtnCancel.TabIndex = 2;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            // 
            // BtnOK
            // 
            this.BtnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnOK.Location = new System.Drawing.Point(230, 400);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(110, 26);
            this.BtnOK.TabIndex = 1;
            this.BtnOK.Text = "OK";
            this.BtnOK.UseVisualStyleBackColor = true;
            // 
            // OpdOpen
            // 
            this.OpdOpen.DefaultExt = "apwd";
            this.OpdOpen.Filter = "Alternate Password DB files(*.apwd)|*.apwd";
            // 
            // CbbCSVLinefeed
            // 
            this.CbbCSVLinefeed.FormattingEnabled = true;
            this.CbbCSVLinefeed.Items.AddRange(new object[] {
            "\\r",
            "\\n",
            "\\r\\n"});
            this.CbbCSVLinefeed.Location = new System.Drawing.Point(585, 217);
            this.CbbCSVLinefeed.Name = "CbbCSVLinefeed";
            this.CbbCSVLinefeed.Size = new System.Drawing.Size(52, 23);
            this.CbbCSVLinefeed.TabIndex = 16;
            // 
            // FrmOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(686, 432);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.PnlBackground);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.PnlBackground.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabProgramSettings.ResumeLayout(false);
            this.TabProgramSettings.PerformLayout();
            this.TabLayoutSettings.ResumeLayout(false);
            this.TabLayoutSettings.PerformLayout();
            this.TabFileSettings.ResumeLayout(false);
            this.TabFileSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel PnlBackground;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.Button BtnOK;
        private System.Windows.Forms.TabControl TabMain;
        private System.Windows.Forms.TabPage TabProgramSettings;
        private System.Windows.Forms.ColorDialog CldColor;
        private System.Windows.Forms.FontDialog FodFont;
        private System.Windows.Forms.Button BtnStartupFileName;
        private System.Windows.Forms.TextBox EdtStartupFileName;
        private System.Windows.Forms.Label LblStartupFileName;
        private System.Windows.Forms.Button BtnCharsetReset;
        private System.Windows.Forms.ComboBox CbbCharset;
        private System.Windows.Forms.Button BtnFontReset;
        private System.Windows.Forms.Button BtnFont;
        private System.Windows.Forms.Label LblFont;
        private System.Windows.Forms.Label LblCharset;
        private System.Windows.Forms.TabPage TabLayoutSettings;
        private System.Windows.Forms.Label LblColors;
        private System.Windows.Forms.CheckBox ChkSendToTrayOnStartup;
        private System.Windows.Forms.CheckBox ChkSendToTrayOnClose;
        private System.Windows.Forms.CheckBox ChkLockOnTray;
        private System.Windows.Forms.CheckBox ChkSmallIcons;
        private System.Windows.Forms.CheckBox ChkHideCreationDate;
        private System.Windows.Forms.CheckBox ChkShowStatusBar;
        private System.Windows.Forms.CheckBox ChkShowButtons;
        private System.Windows.Forms.CheckBox ChkPasswordDirectEditKeyEntry;
        private System.Windows.Forms.CheckBox ChkHideKeyEntryPasswords;
        private System.Windows.Forms.CheckBox ChkShowDialogPassword;
        private System.Windows.Forms.CheckBox ChkAlwaysAskPassword;
        private System.Windows.Forms.OpenFileDialog OpdOpen;
        private System.Windows.Forms.CheckBox ChkSearchNearbyPasswordFile;
        private System.Windows.Forms.ComboBox CbbLockProgram;
        private System.Windows.Forms.CheckBox ChkLockProgram;
        private System.Windows.Forms.ToolTip TolTip;
        private System.Windows.Forms.CheckBox ChkLockClearClipboard;
        private System.Windows.Forms.Panel PnlColorPanel;
        private System.Windows.Forms.Panel PnlColorForm;
        private System.Windows.Forms.Panel PnlColorControlFont;
        private System.Windows.Forms.Panel PnlColorButton;
        private System.Windows.Forms.Panel PnlColorButtonFont;
        private System.Windows.Forms.Button BtnColorsReset;
        private System.Windows.Forms.Panel PnlColorEdit;
        private System.Windows.Forms.Panel PnlColorEditFont;
        private System.Windows.Forms.CheckBox ChkEnableImagePreview;
        private System.Windows.Forms.TabPage TabFileSettings;
        private System.Windows.Forms.CheckBox ChkShredTemporaryFiles;
        private System.Windows.Forms.CheckBox ChkEnablePlainTextCopy;
        private System.Windows.Forms.ComboBox CbbNewEntryValue;
        private System.Windows.Forms.CheckBox ChkEnableNewEntryValues;
        private System.Windows.Forms.CheckBox ChkAcceptTab;
        private System.Windows.Forms.Button BtnCSVSeparatorReset;
        private System.Windows.Forms.TextBox EdtCSVSeparator;
        private System.Windows.Forms.Label LblCSVSeparator;
        private System.Windows.Forms.Label LblTableWidth;
        private System.Windows.Forms.ComboBox CbbTableWidth;
        private System.Windows.Forms.Label LblTableRows;
        private System.Windows.Forms.ComboBox CbbTableRows;
        private System.Windows.Forms.Label LblTableColumns;
        private System.Windows.Forms.ComboBox CbbTableColumns;
        private System.Windows.Forms.Label LblTableSettings;
        private System.Windows.Forms.CheckBox ChkBinarySaving;
        private System.Windows.Forms.TextBox EdtCSVQuoteMark;
        private System.Windows.Forms.CheckBox ChkBase64Strings;
        private System.Windows.Forms.CheckBox ChkConfirmChanges;
        private System.Windows.Forms.CheckBox ChkIgnoreChangesOnShutdown;
        private System.Windows.Forms.ComboBox CbbCSVLinefeed;
    }
}
