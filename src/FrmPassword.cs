/*
 * A password entry dialog: it edits one password and, in change mode, also a confirmation field
 * that must match it when the dialog closes with OK. The caller builds it with font, language and
 * options, may call SetAsChangeDialog, SetPassword, SetPasswordConfirmation and SetTitle before
 * showing it, and reads GetPassword afterwards. The menu loads or saves the password as a key file
 * or plain text, fills it from the generator dialog, or lists security check results. All texts
 * come from the language file in SetLanguage, which the constructor calls last, so the stored
 * message strings are ready before any menu handler or closing check runs.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace PasswordDB
{
    /// <summary>
    /// Password dialog.
    /// </summary>
    public partial class FrmPassword : Form
    {
        /// <summary>
        /// Init file access.
        /// </summary>
        ClassInit m_tLanguage = null;

        /// <summary>
        /// Class with options.
        /// </summary>
        ClassOptions m_tOptions;

        /// <summary>
        /// Translated title.
        /// </summary>
        string m_sMTitle = "";

        /// <summary>
        /// Translated text.
        /// </summary>
        string m_sMNoMatch = "";

        /// <summary>
        /// Translated text.
        /// </summary>
        string m_sMSecurityCheck = "";

        /// <summary>
        /// Translated text.
        /// </summary>
        string m_sMNoUppercase = "";

        /// <summary>
        /// Translated text.
        /// </summary>
        string m_sMNoLowercase = "";

        /// <summary>
        /// Translated text.
        /// </summary>
        string m_sMNoNumbers = "";

        /// <summary>
        /// Translated text.
        /// </summary>
        string m_sMNoSpecial = "";

        /// <summary>
        /// Translated text.
        /// </summary>
        string m_sMTooShort = "";

        /// <summary>
        /// Translated text.
        /// </summary>
        string m_sMSecure = "";

        /// <summary>
        /// Change dialog flag.
        /// </summary>
        bool m_bIsChangeDialog = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tFont">Caller font.</param>
        /// <param name="tLanguage">Language.</param>
        /// <param name="tOptions">Options.</param>
        public FrmPassword(Font tFont, ClassInit tLanguage, ClassOptions tOptions)
        {
            InitializeComponent();

            // The caller's font replaces the designer font after InitializeComponent, so the
            // layout is built first and then rescaled to the caller's font.
            Font = tFont;

            m_tLanguage = tLanguage;
            m_tOptions = tOptions;

            // Use configured colors.
            m_tOptions.m_tFormColors.AssignColorsToForm(this);

            // Edit mode is the default; only SetAsChangeDialog(true) turns on the confirmation
            // field and the match check on close.
            m_bIsChangeDialog = false;

            // Use system menu font for menu.
            MenMain.Font = SystemFonts.MenuFont;

            // UseSystemPasswordChar takes precedence over PasswordChar in WinForms, so both must
            // be cleared to show plain text. The designer masks both fields by default.
            if (m_tOptions.m_bShowDialogPassword)
            {
                EdtPassword.UseSystemPasswordChar = false;
                EdtPassword.PasswordChar = '\0';
                EdtConfirmation.UseSystemPasswordChar = false;
                EdtConfirmation.PasswordChar = '\0';
            }

            // Must run after the fields above are set, because it overwrites the caption, labels,
            // filters and all message strings.
            SetLanguage();
        }

        /// <summary>
        /// Closing dialog event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event params.</param>
        private void FrmPassword_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is only blocked in change mode. In edit mode any result closes at once
            // without comparing the fields.
            if (m_bIsChangeDialog)
            {
                // BtnOK carries DialogResult.OK and is the AcceptButton, so both a click and Enter
                // arrive here with OK. Cancel, Escape and the window close skip the check.
                if (DialogResult == DialogResult.OK)
                {
                    // Setting e.Cancel keeps the dialog open after CheckPassword has shown its
                    // error, so the user can correct the fields.
                    if (false == CheckPassword())
                        e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Load password menu event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event params.</param>
        private void MenOpen_Click(object sender, EventArgs e)
        {
            // The generator gets the encoding name of the configured charset, the same one the
            // plain text branch uses below.
            ClassPasswordGenerator tPwdGenerator = new ClassPasswordGenerator(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset));

            if (OpdFile.ShowDialog() == DialogResult.OK)
            {
                // The lower-cased extension is compared with the generator's key file extension.
                // Any other extension is read as plain text.
                if (Path.GetExtension(OpdFile.FileName).ToLower() == ClassPasswordGenerator.PASSGEN_FILEEXTENSION_KEY)
                {
                    EdtPassword.Text = tPwdGenerator.LoadPasswordFile(OpdFile.FileName);
                }
                else
                {
                    // Try to import text file as password. The content gets the password.
                    try
                    {
                        // The whole file content, including any trailing line break, becomes the
                        // password. A read error is caught, leaving EdtPassword unchanged.
                        EdtPassword.Text = File.ReadAllText(OpdFile.FileName, Encoding.GetEncoding(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset)));
                    }
                    catch (Exception)
                    {
                    }
                }

                // The confirmation is filled with the loaded text, so a change dialog closed with
                // OK passes the match check without typing it again.
                EdtConfirmation.Text = EdtPassword.Text;
            }
        }

        /// <summary>
        /// Save password menu event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event params.</param>
        private void MenSave_Click(object sender, EventArgs e)
        {
            ClassPasswordGenerator tPwdGenerator = new ClassPasswordGenerator(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset));

            // Nothing is saved while the password field is empty, and in that case no save dialog
            // appears.
            if (EdtPassword.Text != "")
            {
                if (SvdFile.ShowDialog() == DialogResult.OK)
                {
                    if (Path.GetExtension(SvdFile.FileName).ToLower() == ClassPasswordGenerator.PASSGEN_FILEEXTENSION_KEY)
                    {
                        tPwdGenerator.SavePasswordFile(SvdFile.FileName, EdtPassword.Text);
                    }
                    else
                    {
                        // Non-key files receive the raw password text in the configured charset
                        // encoding, matching how MenOpen_Click reads such files.
                        File.WriteAllText(SvdFile.FileName, EdtPassword.Text, Encoding.GetEncoding(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset)));
                    }
                }
            }
        }

        /// <summary>
        /// Generate password menu event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event params.</param>
        private void MenGenerate_Click(object sender, EventArgs e)
        {
            // The generator dialog shares this form's font, language and options and is disposed
            // at the end of the handler.
            FrmGenerator tDlg = new FrmGenerator(Font, m_tLanguage, m_tOptions);

            if (tDlg.ShowDialog() == DialogResult.OK)
            {
                tDlg.SetAsChangeDialog(true);

                // Get password from generation.
                EdtPassword.Text = tDlg.GetPassword();
                // As with loading, the confirmation is set equal to the generated password so the
                // close check succeeds.
                EdtConfirmation.Text = EdtPassword.Text;
            }
            tDlg.Dispose();
        }

        /// <summary>
        /// Password check menu event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event params.</param>
        private void MenCheck_Click(object sender, EventArgs e)
        {
            ClassPasswordGenerator tPwdGenerator = new ClassPasswordGenerator(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset));
            // The message box is created with this form as its owner.
            FrmMessageBox tMessageBox = new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, true);
            List<ClassPasswordGenerator.PasswordCheck> lPasswordCheck;

            // Collect the issues.
            string sMessage = m_sMSecurityCheck + ":" + ClassOptions.PASSDB_LINEFEED;
            // The generator returns a list of findings for the current password. Each one adds its
            // translated sentence below the header line.
            lPasswordCheck = tPwdGenerator.CheckPassword(EdtPassword.Text);

            for (int c = 0; c < lPasswordCheck.Count; c++)
            {
                // A finding not covered by a case adds no sentence, but the separator below is
                // still appended.
                switch (lPasswordCheck[c])
                {
                    case ClassPasswordGenerator.PasswordCheck.UppercaseMissing:
                        sMessage += m_sMNoUppercase;
                        break;
                    case ClassPasswordGenerator.PasswordCheck.LowercaseMissing:
                        sMessage += m_sMNoLowercase;
                        break;
                    case ClassPasswordGenerator.PasswordCheck.NumbersMissing:
                        sMessage += m_sMNoNumbers;
                        break;
                    case ClassPasswordGenerator.PasswordCheck.SpecialMissing:
                        sMessage += m_sMNoSpecial;
                        break;
                    case ClassPasswordGenerator.PasswordCheck.TooShort:
                        sMessage += m_sMTooShort;
                        break;
                    case ClassPasswordGenerator.PasswordCheck.Secure:
                        sMessage += m_sMSecure;
                        break;
                }

                if (c <= (lPasswordCheck.Count - 1))
                {
                    // Example: findings UppercaseMissing and TooShort give the header, a colon, a
                    // line feed, then "No uppercase letters contained. Password is too short. ".
                    sMessage += " ";
                }
            }

            // Show all issues.
            tMessageBox.DoMessageBox(sMessage, FrmMessageBox.MessageBoxType.MBT_INFORMATION);
        }

        /// <summary>
        /// Set single button to view character or not.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event params.</param>
        private void BtnPasswordView_Click(object sender, EventArgs e)
        {
            // The state is read from EdtPassword only. The confirmation field is set to the same
            // state, so both fields toggle together.
            if (0 == EdtPassword.PasswordChar)
            {
                EdtPassword.UseSystemPasswordChar = true;
                EdtPassword.PasswordChar = '*';
                EdtConfirmation.UseSystemPasswordChar = true;
                EdtConfirmation.PasswordChar = '*';
            }
            else
            {
                // Both properties are cleared because UseSystemPasswordChar would otherwise keep
                // masking the text despite the null PasswordChar.
                EdtPassword.UseSystemPasswordChar = false;
                EdtPassword.PasswordChar = '\0';
                EdtConfirmation.UseSystemPasswordChar = false;
                EdtConfirmation.PasswordChar = '\0';
            }
        }

        /// <summary>
        /// Set change dialog.
        /// </summary>
        /// <param name="bSetAsChangeDialog">Change dialog when set; edit when not set.</param>
        public void SetAsChangeDialog(bool bSetAsChangeDialog)
        {
            // The confirmation row, Check and Generate are shown only in change mode. In edit mode
            // they stay hidden as the designer sets them.
            LblConfirmation.Visible = bSetAsChangeDialog;
            EdtConfirmation.Visible = bSetAsChangeDialog;
            MenCheck.Visible = bSetAsChangeDialog;
            MenGenerate.Visible = bSetAsChangeDialog;

            // This flag is what FrmPassword_FormClosing tests before comparing password and
            // confirmation.
            m_bIsChangeDialog = bSetAsChangeDialog;
        }

        /// <summary>
        /// Set password.
        /// </summary>
        /// <param name="sPassword">Password.</param>
        public void SetPassword(string sPassword)
        {
            EdtPassword.Text = sPassword;
        }

        /// <summary>
        /// Set password confirmation.
        /// </summary>
        /// <param name="sPassword">Password.</param>
        public void SetPasswordConfirmation(string sPassword)
        {
            EdtConfirmation.Text = sPassword;
        }

        /// <summary>
        /// Return result password.
        /// </summary>
        /// <returns>Result password</returns>
        public string GetPassword()
        {
            return EdtPassword.Text;
        }

        /// <summary>
        /// Check for password and confirmation match.
        /// </summary>
        /// <returns>Match.</returns>
        public bool CheckPassword()
        {
            // The comparison is an exact string comparison, so case or trailing spaces count as
            // differences. The error message box is only shown on a mismatch.
            FrmMessageBox tMessageBox = new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, true);

            if (EdtPassword.Text != EdtConfirmation.Text)
            {
                tMessageBox.DoMessageBox(m_sMNoMatch, FrmMessageBox.MessageBoxType.MBT_ERROR);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Set password file name as title.
        /// </summary>
        /// <param name="sFileName">File name</param>
        public void SetTitle(string sFileName)
        {
            // An empty file name leaves the current caption as it is.
            if (sFileName == "")
                return;

            // m_sMTitle keeps the translated caption from SetLanguage, so repeated calls replace
            // the file name instead of appending more. Example: "Password" and "db.apwk" give
            // "Password - db.apwk".
            Text = m_sMTitle + " - " + Path.GetFileName(sFileName);
        }

        /// <summary>
        /// Set language.
        /// </summary>
        void SetLanguage()
        {
            // Each entry is read by key, with the English text as the value used when the key is
            // absent.
            Text = m_tLanguage.EntryGetString("FrmPassword.Caption", "Password");
            // The plain caption is kept so SetTitle can build on it later.
            m_sMTitle = Text;
            LblPassword.Text = m_tLanguage.EntryGetString("FrmPassword.LblPassword", "Password");
            LblConfirmation.Text = m_tLanguage.EntryGetString("FrmPassword.LblConfirmation", "Confirmation");
            BtnOK.Text = m_tLanguage.EntryGetString("FrmPassword.BtnOK", "OK");
            BtnCancel.Text = m_tLanguage.EntryGetString("FrmPassword.BtnCancel", "Cancel");

            MenOpen.Text = m_tLanguage.EntryGetString("FrmPassword.MenOpen", "Open");
            MenSave.Text = m_tLanguage.EntryGetString("FrmPassword.MenSave", "Save");
            MenGenerate.Text = m_tLanguage.EntryGetString("FrmPassword.MenGenerate", "Generate");
            MenCheck.Text = m_tLanguage.EntryGetString("FrmPassword.MenCheck", "Check");

            // The language entry replaces the whole filter string, so a translation must keep the
            // pipe-separated description and pattern pairs.
            OpdFile.Filter = m_tLanguage.EntryGetString("FrmPassword.OpdFile", "Password DB key(*.apwk)|*.apwk|(*.TXT)|*.txt");
            SvdFile.Filter = m_tLanguage.EntryGetString("FrmPassword.SvdFile", "Password DB key(*.apwk)|*.apwk|(*.TXT)|*.txt");

            m_sMNoMatch = m_tLanguage.EntryGetString("FrmPassword.m_sMNoMatch", "Password and confirmation do not match!");
            m_sMSecurityCheck = m_tLanguage.EntryGetString("FrmPassword.m_sMSecurityCheck", "Password security check");
            m_sMNoUppercase = m_tLanguage.EntryGetString("FrmPassword.m_sMNoUppercase", "No uppercase letters contained.");
            m_sMNoLowercase = m_tLanguage.EntryGetString("FrmPassword.m_sMNoLowercase", "No lowercase letters contained.");
            m_sMNoNumbers = m_tLanguage.EntryGetString("FrmPassword.m_sMNoNumbers", "No numbers contained.");
            m_sMNoSpecial = m_tLanguage.EntryGetString("FrmPassword.m_sMNoSpecial", "No special characters contained.");
            m_sMTooShort = m_tLanguage.EntryGetString("FrmPassword.m_sMTooShort", "Password is too short.");
            m_sMSecure = m_tLanguage.EntryGetString("FrmPassword.m_sMSecure", "Password seems secure.");

            // We need to generate title menu manually.
            MenPassword.Text = Text;
        }
    }
}
