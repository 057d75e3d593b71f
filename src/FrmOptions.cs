/*
 * Options dialog that loads every setting from a shared ClassOptions object into its controls,
 * lets the user edit them, and writes them back through the public StoreOptions. The constructor
 * must run InitializeComponent first, then apply the font and a temporary color set, then
 * SetLanguage and InitOptions, so that localised texts and stored values overwrite the designer
 * defaults. Color edits go to m_tTempFormColors for a live preview on this form; the chosen colors
 * live in the seven swatch panels' BackColor, which StoreOptions copies into the real options. The
 * dialog result of OK or Cancel alone changes nothing in m_tOptions except the color dialog's
 * custom colors; StoreOptions is not called from any handler here.
 */
using System;

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PasswordDB {
    public partial class FrmOptions : Form {
        // options info
        public bool m_bUseFontSettings;

        // misc
        ClassInit m_tLanguage;

        // options info
        private ClassOptions m_tOptions;

        // all temporary form colors
        ClassFormColors m_tTempFormColors;
        /// <summary>
        /// Chooses which palette the next click on the colors reset button applies: true gives the
        /// default colors and flips to false, false gives the dark colors and flips back, so clicks
        /// alternate default, dark, default.
        /// </summary>
        private bool m_bDefaultColorReset;

        #region Construction and destruction

        /// <summary>
        /// tOptions is passed by ref, but only the reference is kept, so every later write through
        /// m_tOptions changes the caller's object itself; tFont replaces the designer's Microsoft
        /// Sans Serif 9 before anything reads this.Font.
        /// </summary>
        public FrmOptions(Font tFont, ClassInit tLanguage, ref ClassOptions tOptions) {
            InitializeComponent();

            // use original font - default is Microsoft Sans Serif + 9
            this.Font = tFont;
            PnlBackground.Font = tFont;

            // load language
            m_tLanguage = tLanguage;

            // get options object
            m_tOptions = tOptions;
            // Working copy of the font flag: BtnFont_Click sets it, BtnFontReset_Click clears it,
            // and only StoreOptions writes it back, so cancelling leaves the stored flag
            // untouched.
            m_bUseFontSettings = m_tOptions.m_bUseFontSettings;
            m_bDefaultColorReset = true;

            // color management
            m_tTempFormColors = new ClassFormColors();
            // Colors are previewed on a copy so that changing a swatch recolors this dialog
            // without touching m_tOptions.m_tFormColors before StoreOptions runs.
            m_tOptions.m_tFormColors.CopyTo(ref m_tTempFormColors);
            // The swatches' BackColor is the data PnlColor_Click and StoreOptions read as the
            // chosen colors, so all seven are registered as excluded before the form is themed by
            // AssignColorsToForm.
            m_tTempFormColors.AddExcludedControl(PnlColorEditFont);
            m_tTempFormColors.AddExcludedControl(PnlColorEdit);
            m_tTempFormColors.AddExcludedControl(PnlColorButtonFont);
            m_tTempFormColors.AddExcludedControl(PnlColorButton);
            m_tTempFormColors.AddExcludedControl(PnlColorControlFont);
            m_tTempFormColors.AddExcludedControl(PnlColorForm);
            m_tTempFormColors.AddExcludedControl(PnlColorPanel);
            // Theming happens before InitOptions, which afterwards sets the swatch colors from
            // m_tOptions.
            m_tTempFormColors.AssignColorsToForm(this);

            // set language
            SetLanguage();

            // get options
            InitOptions();

            // Without a tray icon the three tray checkboxes are greyed out, yet InitOptions still
            // loads their state and StoreOptions still writes it back, so their stored values pass
            // through unchanged.
            if(m_tOptions.m_bShowTrayIcon == false) {
                ChkSendToTrayOnClose.Enabled = false;
                ChkSendToTrayOnStartup.Enabled = false;
                ChkLockOnTray.Enabled = false;
            }
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Only a confirmed file selection replaces the path; cancelling keeps whatever is typed in
        /// the box, and StoreOptions stores that text as entered.
        /// </summary>
        private void BtnStartupFileName_Click(object sender, EventArgs e) {
            if(OpdOpen.ShowDialog() == DialogResult.OK) {
                EdtStartupFileName.Text = OpdOpen.FileName;
            }
        }

        // set charset to system default
        private void BtnCharsetReset_Click(object sender, EventArgs e) {
            // Clearing the selection before setting Text is the pattern used for every combo box
            // here, so no earlier list selection stays active when the new text is not one of the
            // items.
            CbbCharset.SelectedIndex = -1;
            CbbCharset.Text = ClassOptions.PASSDB_CHARSET_SYSTEMDEF;
        }

        // select font
        private void BtnFont_Click(object sender, EventArgs e) {
            // The font dialog opens on FodFont.Font, which InitOptions and the reset handler keep
            // equal to the form font, so the user starts from the current choice.
            if(FodFont.ShowDialog() == DialogResult.OK) {
                // set font
                this.Font = FodFont.Font;
                PnlBackground.Font = this.Font;

                // reset text
                BtnFont.Text = this.Font.Name;

                // remember that we should use new font settings
                m_bUseFontSettings = true;
            }
        }

        // select default font
        private void BtnFontReset_Click(object sender, EventArgs e) {
            // get font
            this.Font = SystemFonts.IconTitleFont;
            // Keeping FodFont in step means the next font dialog opens on the system font;
            // m_bUseFontSettings becomes false, but StoreOptions still writes this font's name and
            // size.
            FodFont.Font = this.Font;
            PnlBackground.Font = this.Font;

            // reset text
            BtnFont.Text = this.Font.Name;

            // remember that we should use new font settings
            m_bUseFontSettings = false;
        }

        // select color (sender:Panel)
        private void PnlColor_Click(object sender, EventArgs e) {
            // get sender
            Panel tPanel = (Panel)sender;
            // The dialog opens on the clicked swatch's color; the same handler serves all seven
            // swatch panels, and sender is always one of them.
            CldColor.Color = tPanel.BackColor;

            // assign an complete array of colors
            m_tOptions.m_tFormColors.SetColorDialogCustomColors(CldColor, ClassFormColors.CUSTOM_COLOR_COUNT);

            // Custom colors are loaded from and, on OK only, read back into
            // m_tOptions.m_tFormColors rather than the temporary copy, so that part of a color
            // edit reaches the options even if the dialog is later cancelled.
            if(CldColor.ShowDialog() == DialogResult.OK) {
                // retrieve values
                tPanel.BackColor = CldColor.Color;

                // update temporary panel colors
                m_tTempFormColors.SetColor(ClassFormColors.ColorType.EditFont, PnlColorEditFont.BackColor);
                // All seven colors are copied from the swatches, not only the clicked one, which
                // avoids mapping the sender panel to its ColorType.
                m_tTempFormColors.SetColor(ClassFormColors.ColorType.Edit, PnlColorEdit.BackColor);
                m_tTempFormColors.SetColor(ClassFormColors.ColorType.ButtonFont, PnlColorButtonFont.BackColor);
                m_tTempFormColors.SetColor(ClassFormColors.ColorType.Button, PnlColorButton.BackColor);
                m_tTempFormColors.SetColor(ClassFormColors.ColorType.ControlFont, PnlColorControlFont.BackColor);
                m_tTempFormColors.SetColor(ClassFormColors.ColorType.Form, PnlColorForm.BackColor);
                m_tTempFormColors.SetColor(ClassFormColors.ColorType.Panel, PnlColorPanel.BackColor);

                // update the form's colors
                m_tTempFormColors.AssignColorsToForm(this);

                // retrieve an complete array of colors
                m_tOptions.m_tFormColors.GetColorDialogCustomColors(CldColor, ClassFormColors.CUSTOM_COLOR_COUNT);
            };
        }

        /// <summary>
        /// Each branch switches the temporary set to a base palette and then applies it; the
        /// swatches are refreshed from that set afterwards so StoreOptions sees the reset values.
        /// </summary>
        private void BtnColorsReset_Click(object sender, EventArgs e) {
            if(m_bDefaultColorReset == true) {
                m_bDefaultColorReset = false;
                m_tTempFormColors.ResetDefaultColors();
                m_tTempFormColors.ResetColors();
            } else {
                m_bDefaultColorReset = true;
                m_tTempFormColors.ResetDefaultColorsDark();
                m_tTempFormColors.ResetColors();
            }

            // reset all colors, also the excluded ones
            m_tTempFormColors.ResetColors();

            // update temporary panel colors
            PnlColorEditFont.BackColor = m_tTempFormColors.GetColor(ClassFormColors.ColorType.EditFont);
            // Swatches are excluded from theming, so they must be given the reset colors
            // explicitly here or they would keep showing the old ones.
            PnlColorEdit.BackColor = m_tTempFormColors.GetColor(ClassFormColors.ColorType.Edit);
            PnlColorButtonFont.BackColor = m_tTempFormColors.GetColor(ClassFormColors.ColorType.ButtonFont);
            PnlColorButton.BackColor = m_tTempFormColors.GetColor(ClassFormColors.ColorType.Button);
            PnlColorControlFont.BackColor = m_tTempFormColors.GetColor(ClassFormColors.ColorType.ControlFont);
            PnlColorForm.BackColor = m_tTempFormColors.GetColor(ClassFormColors.ColorType.Form);
            PnlColorPanel.BackColor = m_tTempFormColors.GetColor(ClassFormColors.ColorType.Panel);

            // update the form's colors
            m_tTempFormColors.AssignColorsToForm(this);
        }

        /// <summary>
        /// Restores the CSV separator, quote mark and line break defaults; the line break default
        /// passes through LinefeedToString because the combo shows escape text such as \r\n, and
        /// StoreOptions stores that text as it stands.
        /// </summary>
        private void BtnCSVSeparatorReset_Click(object sender, EventArgs e) {
            EdtCSVSeparator.Text = ClassTable.TAB_CSVSEPARATOR;
            EdtCSVQuoteMark.Text = ClassTable.TAB_CSVQUOTEMARK;
            CbbCSVLinefeed.SelectedIndex = -1;
            CbbCSVLinefeed.Text = m_tOptions.LinefeedToString(ClassTable.TAB_CSVLINEFEED);
        }

        #endregion

        #region Options

        // initialise dialog box
        public void InitOptions() {
            // Fills every control from m_tOptions; it is public and can be run again to discard
            // the user's unsaved edits, though the font and temporary colors of the form are not
            // reset by it.
            EdtStartupFileName.Text = m_tOptions.m_sStartupFile;
            ChkHideKeyEntryPasswords.Checked = m_tOptions.m_bHideKeyEntryPassword;
            ChkPasswordDirectEditKeyEntry.Checked = m_tOptions.m_bDirectEditKeyEntryPassword;
            ChkAlwaysAskPassword.Checked = m_tOptions.m_bAlwaysAskForPassword;
            ChkShowDialogPassword.Checked = m_tOptions.m_bShowDialogPassword;
            ChkSearchNearbyPasswordFile.Checked = m_tOptions.m_bSearchNearbyPasswordFile;
            ChkLockProgram.Checked = m_tOptions.m_bLockProgram;
            CbbLockProgram.SelectedIndex = -1;
            // The interval is held in milliseconds and shown in minutes with integer division:
            // 300000 gives 5, and 90000 gives 1 because the fraction is dropped.
            CbbLockProgram.Text = (m_tOptions.m_iLockInterval / (1000 * 60)).ToString();
            ChkLockClearClipboard.Checked = m_tOptions.m_bLockProgramClearClipboard;

            // set charset
            m_tOptions.SetAllCharsetsToComboBox(ref CbbCharset);

            // set font
            BtnFont.Text = this.Font.Name;
            // this.Font here is still the font passed to the constructor, so the font button shows
            // its name and the dialog starts from it.
            FodFont.Font = this.Font;

            CbbCharset.SelectedIndex = -1;
            // The combo shows a display name, which StoreOptions turns back into a charset value
            // through CheckCharset, so the stored value and the shown text can differ.
            CbbCharset.Text = m_tOptions.GetCharsetDisplayName(m_tOptions.m_sCharset);

            ChkShowButtons.Checked = m_tOptions.m_bShowButtons;
            ChkShowStatusBar.Checked = m_tOptions.m_bShowStatusBar;
            ChkHideCreationDate.Checked = m_tOptions.m_bHideCreationDate;
            ChkSmallIcons.Checked = m_tOptions.m_bSmallIcons;
            ChkLockOnTray.Checked = m_tOptions.m_bLockOnTray;
            ChkSendToTrayOnStartup.Checked = m_tOptions.m_bSendToTrayOnStartup;
            ChkSendToTrayOnClose.Checked = m_tOptions.m_bSendToTrayOnClose;
            ChkEnableImagePreview.Checked = m_tOptions.m_bEnableImagePreview;
            // Swatches take the stored colors, the same ones the temporary set received through
            // CopyTo.
            PnlColorEditFont.BackColor = m_tOptions.m_tFormColors.GetColor(ClassFormColors.ColorType.EditFont);
            PnlColorEdit.BackColor = m_tOptions.m_tFormColors.GetColor(ClassFormColors.ColorType.Edit);
            PnlColorButtonFont.BackColor = m_tOptions.m_tFormColors.GetColor(ClassFormColors.ColorType.ButtonFont);
            PnlColorButton.BackColor = m_tOptions.m_tFormColors.GetColor(ClassFormColors.ColorType.Button);
            PnlColorControlFont.BackColor = m_tOptions.m_tFormColors.GetColor(ClassFormColors.ColorType.ControlFont);
            PnlColorForm.BackColor = m_tOptions.m_tFormColors.GetColor(ClassFormColors.ColorType.Form);
            PnlColorPanel.BackColor = m_tOptions.m_tFormColors.GetColor(ClassFormColors.ColorType.Panel);

            ChkConfirmChanges.Checked = m_tOptions.m_bConfirmChanges;
            ChkIgnoreChangesOnShutdown.Checked = m_tOptions.m_bIgnoreChangesOnShutdown;
            ChkAcceptTab.Checked = m_tOptions.m_bAcceptTab;
            ChkEnablePlainTextCopy.Checked = m_tOptions.m_bEnablePlainTextCopy;
            ChkEnableNewEntryValues.Checked = m_tOptions.m_bEnableNewEntryValues;

            CbbNewEntryValue.SelectedIndex = -1;
            // Text may be a format string that is not in the list; it is kept and stored back as
            // typed.
            CbbNewEntryValue.Text = m_tOptions.m_sNewEntryValue;

            CbbTableColumns.SelectedIndex = -1;
            CbbTableColumns.Text = m_tOptions.m_iTableColumns.ToString();
            CbbTableRows.SelectedIndex = -1;
            CbbTableRows.Text = m_tOptions.m_iTableRows.ToString();
            CbbTableWidth.SelectedIndex = -1;
            CbbTableWidth.Text = m_tOptions.m_iTableWidth.ToString();

            EdtCSVSeparator.Text = m_tOptions.m_sCSVSeparator;
            EdtCSVQuoteMark.Text = m_tOptions.m_sCSVQuoteMark;
            CbbCSVLinefeed.SelectedIndex = -1;
            // The line break is stored in its displayed escape form, the same text the combo items
            // use.
            CbbCSVLinefeed.Text = m_tOptions.m_sCSVLinefeed;

            ChkShredTemporaryFiles.Checked = m_tOptions.m_bShredTemporaryFiles;
            ChkBinarySaving.Checked = m_tOptions.m_bBinarySaving;
            ChkBase64Strings.Checked = m_tOptions.m_bBase64Strings;
        }

        // store options
        public void StoreOptions() {
            // Reads every control back into m_tOptions; Int32.TryParse leaves 0 in iTempValue when
            // parsing fails, so the guards below also catch empty and non-numeric text.
            int iTempValue;

            // programm settings
            m_tOptions.m_sStartupFile = EdtStartupFileName.Text;
            m_tOptions.m_bHideKeyEntryPassword = ChkHideKeyEntryPasswords.Checked;
            m_tOptions.m_bDirectEditKeyEntryPassword = ChkPasswordDirectEditKeyEntry.Checked;
            m_tOptions.m_bAlwaysAskForPassword = ChkAlwaysAskPassword.Checked;
            m_tOptions.m_bShowDialogPassword = ChkShowDialogPassword.Checked;
            m_tOptions.m_bSearchNearbyPasswordFile = ChkSearchNearbyPasswordFile.Checked;
            m_tOptions.m_bLockProgram = ChkLockProgram.Checked;
            // lock interval is entered in [min], transform to [ms]
            Int32.TryParse(CbbLockProgram.Text, out iTempValue);
            // A value of 0 or less, including text such as "abc", becomes 5 minutes; "10" becomes
            // 10 * 60 * 1000 = 600000 ms.
            if(iTempValue <= 0)
                iTempValue = 5;
            m_tOptions.m_iLockInterval = iTempValue * 60 * 1000;
            m_tOptions.m_bLockProgramClearClipboard = ChkLockClearClipboard.Checked;

            // read charset
            m_tOptions.m_sCharset = m_tOptions.CheckCharset(CbbCharset.Text);

            // store font
            m_tOptions.m_bUseFontSettings = m_bUseFontSettings;
            // Name and size are stored even when m_bUseFontSettings is false, so they always match
            // the font last shown in the dialog.
            m_tOptions.m_sFontName = this.Font.Name;
            m_tOptions.m_fFontSize = this.Font.Size;

            // store 'other' values
            m_tOptions.m_bShowButtons = ChkShowButtons.Checked;
            m_tOptions.m_bShowStatusBar = ChkShowStatusBar.Checked;
            m_tOptions.m_bHideCreationDate = ChkHideCreationDate.Checked;
            m_tOptions.m_bSmallIcons = ChkSmallIcons.Checked;
            m_tOptions.m_bLockOnTray = ChkLockOnTray.Checked;
            m_tOptions.m_bSendToTrayOnStartup = ChkSendToTrayOnStartup.Checked;
            m_tOptions.m_bSendToTrayOnClose = ChkSendToTrayOnClose.Checked;
            m_tOptions.m_bEnableImagePreview = ChkEnableImagePreview.Checked;

            // store form colors
            m_tOptions.m_tFormColors.SetColor(ClassFormColors.ColorType.EditFont, PnlColorEditFont.BackColor);
            m_tOptions.m_tFormColors.SetColor(ClassFormColors.ColorType.Edit, PnlColorEdit.BackColor);
            m_tOptions.m_tFormColors.SetColor(ClassFormColors.ColorType.ButtonFont, PnlColorButtonFont.BackColor);
            m_tOptions.m_tFormColors.SetColor(ClassFormColors.ColorType.Button, PnlColorButton.BackColor);
            m_tOptions.m_tFormColors.SetColor(ClassFormColors.ColorType.ControlFont, PnlColorControlFont.BackColor);
            m_tOptions.m_tFormColors.SetColor(ClassFormColors.ColorType.Form, PnlColorForm.BackColor);
            m_tOptions.m_tFormColors.SetColor(ClassFormColors.ColorType.Panel, PnlColorPanel.BackColor);

            // file settings
            m_tOptions.m_bConfirmChanges = ChkConfirmChanges.Checked;
            m_tOptions.m_bIgnoreChangesOnShutdown = ChkIgnoreChangesOnShutdown.Checked;
            m_tOptions.m_bAcceptTab = ChkAcceptTab.Checked;
            m_tOptions.m_bEnablePlainTextCopy = ChkEnablePlainTextCopy.Checked;
            m_tOptions.m_bEnableNewEntryValues = ChkEnableNewEntryValues.Checked;
            m_tOptions.m_sNewEntryValue = CbbNewEntryValue.Text;

            Int32.TryParse(CbbTableColumns.Text, out iTempValue);
            // Columns fall back to 4 when the text is 0, negative or not a number; there is no
            // upper bound, so "12" is kept although the list stops at 8.
            if(iTempValue <= 0)
                iTempValue = 4;
            m_tOptions.m_iTableColumns = iTempValue;

            Int32.TryParse(CbbTableRows.Text, out iTempValue);
            // Rows fall back to 5 for 0, negative or unparsable text.
            if(iTempValue <= 0)
                iTempValue = 5;
            m_tOptions.m_iTableRows = iTempValue;

            Int32.TryParse(CbbTableWidth.Text, out iTempValue);
            // Width needs to exceed 50: "40" or "abc" becomes 150, while "60" is kept even though
            // the list starts at 150.
            if(iTempValue <= 50)
                iTempValue = 150;
            m_tOptions.m_iTableWidth = iTempValue;


            m_tOptions.m_sCSVSeparator = EdtCSVSeparator.Text;
            // An empty separator is replaced by the table default, while the quote mark and line
            // break are stored as typed, empty included.
            if(m_tOptions.m_sCSVSeparator == "") {
                m_tOptions.m_sCSVSeparator = ClassTable.TAB_CSVSEPARATOR;
            }
            m_tOptions.m_sCSVQuoteMark = EdtCSVQuoteMark.Text;
            m_tOptions.m_sCSVLinefeed = CbbCSVLinefeed.Text;

            m_tOptions.m_bShredTemporaryFiles = ChkShredTemporaryFiles.Checked;
            m_tOptions.m_bBinarySaving = ChkBinarySaving.Checked;
            m_tOptions.m_bBase64Strings = ChkBase64Strings.Checked;
        }
        #endregion

        #region Localisation

        // set language
        private void SetLanguage() {
            // form
            this.Text = m_tLanguage.EntryGetString("FrmOptions.Caption", "Options");

            // --tabcontrol
            // program settings
            TabProgramSettings.Text = m_tLanguage.EntryGetString("FrmOptions.TabProgramSettings", "Program settings");
            // EntryGetString takes a key and fallback text, so every caption set here replaces the
            // designer text; where a fallback differs, as for the confirm-changes box, the
            // fallback is what shows without a translation.
            LblStartupFileName.Text = m_tLanguage.EntryGetString("FrmOptions.LblStartupFileName", "Load the following file on startup");
            BtnStartupFileName.Text = m_tLanguage.EntryGetString("FrmOptions.BtnStartupFileName", "Select");
            ChkHideKeyEntryPasswords.Text = m_tLanguage.EntryGetString("FrmOptions.ChkHideKeyEntryPasswords", "Hide password in key entries");
            ChkPasswordDirectEditKeyEntry.Text = m_tLanguage.EntryGetString("FrmOptions.ChkPasswordDirectEditKeyEntry", "Allow direct editing of passwords in key entries (no confirmation)");
            ChkAlwaysAskPassword.Text = m_tLanguage.EntryGetString("FrmOptions.ChkAlwaysAskPassword", "Always ask for password");
            ChkShowDialogPassword.Text = m_tLanguage.EntryGetString("FrmOptions.ChkShowDialogPassword", "Show password in password dialog");
            ChkSearchNearbyPasswordFile.Text = m_tLanguage.EntryGetString("FrmOptions.ChkSearchNearbyPasswordFile", "Search for nearby password file (unsecure)");
            ChkLockProgram.Text = m_tLanguage.EntryGetString("FrmOptions.ChkLockProgram", "Lock program after [min]");
            ChkLockClearClipboard.Text = m_tLanguage.EntryGetString("FrmOptions.ChkLockClearClipboard", "Clear clipboard on lock program");
            LblCharset.Text = m_tLanguage.EntryGetString("FrmOptions.LblCharset", "Charset");
            LblFont.Text = m_tLanguage.EntryGetString("FrmOptions.LblFont", "Font");

            // layout settings
            TabLayoutSettings.Text = m_tLanguage.EntryGetString("FrmOptions.TabLayoutSettings", "Layout settings");
            ChkShowButtons.Text = m_tLanguage.EntryGetString("FrmOptions.ChkShowButtons", "Show buttons");
            ChkShowStatusBar.Text = m_tLanguage.EntryGetString("FrmOptions.ChkShowStatusBar", "Show status bar");
            ChkHideCreationDate.Text = m_tLanguage.EntryGetString("FrmOptions.ChkHideCreationDate", "Hide date of creation");
            ChkSmallIcons.Text = m_tLanguage.EntryGetString("FrmOptions.ChkSmallIcons", "Small icons");
            ChkLockOnTray.Text = m_tLanguage.EntryGetString("FrmOptions.ChkLockOnTray", "Lock on sending to tray");
            ChkSendToTrayOnClose.Text = m_tLanguage.EntryGetString("FrmOptions.ChkSendToTrayOnClose", "Send to tray on close");
            ChkSendToTrayOnStartup.Text = m_tLanguage.EntryGetString("FrmOptions.ChkSendToTrayOnStartup", "Send to tray on startup");
            ChkEnableImagePreview.Text = m_tLanguage.EntryGetString("FrmOptions.ChkEnableImagePreview", "Enable image preview");
            LblColors.Text = m_tLanguage.EntryGetString("FrmOptions.LblColors", "Colors");

            // file settings
            TabFileSettings.Text = m_tLanguage.EntryGetString("FrmOptions.TabFileSettings", "File settings");
            ChkConfirmChanges.Text = m_tLanguage.EntryGetString("FrmOptions.ChkConfirmChanges", "Ask to save changes");
            ChkIgnoreChangesOnShutdown.Text = m_tLanguage.EntryGetString("FrmOptions.ChkIgnoreChangesOnShutdown", "Ignore changes on shutdown");
            ChkAcceptTab.Text = m_tLanguage.EntryGetString("FrmOptions.ChkAcceptTab", "Accept tab");
            ChkEnablePlainTextCopy.Text = m_tLanguage.EntryGetString("FrmOptions.ChkEnablePlainTextCopy", "Enable plain text copy mode");
            ChkEnableNewEntryValues.Text = m_tLanguage.EntryGetString("FrmOptions.ChkEnableNewEntryValues", "Select value for new entries");
            LblTableSettings.Text = m_tLanguage.EntryGetString("FrmOptions.LblTableSettings", "Table settings");
            LblTableColumns.Text = m_tLanguage.EntryGetString("FrmOptions.LblTableColumns", "Columns");
            LblTableRows.Text = m_tLanguage.EntryGetString("FrmOptions.LblTableRows", "Rows");
            LblTableWidth.Text = m_tLanguage.EntryGetString("FrmOptions.LblTableWidth", "Width");
            LblCSVSeparator.Text = m_tLanguage.EntryGetString("FrmOptions.LblCSVSeparator", "CSV separator");
            ChkShredTemporaryFiles.Text = m_tLanguage.EntryGetString("FrmOptions.ChkShredTemporaryFiles", "Shred temporary files");
            ChkBinarySaving.Text = m_tLanguage.EntryGetString("FrmOptions.ChkBinarySaving", "Binary saving");
            ChkBase64Strings.Text = m_tLanguage.EntryGetString("FrmOptions.ChkBase64Strings", "Base64 strings");

            // buttons
            BtnOK.Text = m_tLanguage.EntryGetString("FrmOptions.BtnOK", "OK");
            // OK and Cancel keep their DialogResult settings from the designer; only their
            // captions change here.
            BtnCancel.Text = m_tLanguage.EntryGetString("FrmOptions.BtnCancel", "Cancel");

            // tooltips
            TolTip.SetToolTip(BtnFontReset, m_tLanguage.EntryGetString("FrmOptions.BtnFontReset", "Reset"));
            // The charset and CSV reset tooltips reuse the font reset key, so one translation
            // covers all three reset buttons.
            TolTip.SetToolTip(BtnCharsetReset, m_tLanguage.EntryGetString("FrmOptions.BtnFontReset", "Reset"));

            TolTip.SetToolTip(PnlColorEditFont, m_tLanguage.EntryGetString("FrmOptions.PnlColorEditFont", "Input box font"));
            TolTip.SetToolTip(PnlColorEdit, m_tLanguage.EntryGetString("FrmOptions.PnlColorEdit", "Input box background"));
            TolTip.SetToolTip(PnlColorButtonFont, m_tLanguage.EntryGetString("FrmOptions.PnlColorButtonFont", "Button Font"));
            TolTip.SetToolTip(PnlColorButton, m_tLanguage.EntryGetString("FrmOptions.PnlColorButton", "Button background"));
            TolTip.SetToolTip(PnlColorControlFont, m_tLanguage.EntryGetString("FrmOptions.PnlColorControlFont", "Control font"));
            TolTip.SetToolTip(PnlColorForm, m_tLanguage.EntryGetString("FrmOptions.PnlColorForm", "Form background"));
            TolTip.SetToolTip(PnlColorPanel, m_tLanguage.EntryGetString("FrmOptions.PnlColorPanel", "Panel background"));
            // The tooltip names both outcomes because the button alternates between the default
            // and dark palettes through m_bDefaultColorReset.
            TolTip.SetToolTip(BtnColorsReset, m_tLanguage.EntryGetString("FrmOptions.BtnColorsReset", "Reset/dark mode"));

            TolTip.SetToolTip(BtnCSVSeparatorReset, m_tLanguage.EntryGetString("FrmOptions.BtnFontReset", "Reset"));
        }

        #endregion
    }
}
