/*
 * Builds a password from a chosen length and four character-kind switches, and gives it back to
 * the caller. The constructor applies the caller's font, colours and captions, then runs the
 * Generate handler once so a password is ready when the form opens. Each Generate click replaces
 * the text, and the caller reads GetPassword after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PasswordDB
{
    /// <summary>
    /// Password generator dialog: length and kinds of character, Generate, the result.
    /// </summary>
    public class FrmGenerator : Form
    {
        ClassInit m_tLanguage;
        /// <summary>
        /// Supplies the form colours and the charset name handed to the generator.
        /// </summary>
        ClassOptions m_tOptions;

        private Panel PnlBackground;
        private Label LblLength;
        private NumericUpDown NumLength;
        private CheckBox ChkUppercase;
        private CheckBox ChkLowercase;
        private CheckBox ChkNumbers;
        private CheckBox ChkSpecial;
        private Button BtnGenerate;
        private Label LblPassword;
        private TextBox EdtPassword;
        private Button BtnOK;
        private Button BtnCancel;

        public FrmGenerator(Font tFont, ClassInit tLanguage, ClassOptions tOptions)
        {
            InitializeComponent();

            // Set after InitializeComponent, which assigns its own font, so the caller's font is
            // the one that stays.
            Font = tFont;
            m_tLanguage = tLanguage;
            m_tOptions = tOptions;
            m_tOptions.m_tFormColors.AssignColorsToForm(this);

            SetLanguage();
            // Called directly, after the controls exist, so the box already holds a password.
            BtnGenerate_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// A change dialog lets the result be edited by hand.
        /// </summary>
        public void SetAsChangeDialog(bool bSetAsChangeDialog)
        {
            // False makes the box read-only, so only Generate can change the result; true lets the
            // user type up to 2000 characters.
            EdtPassword.ReadOnly = !bSetAsChangeDialog;
        }

        public string GetPassword()
        {
            return EdtPassword.Text;
        }

        private void BtnGenerate_Click(object sender, EventArgs e)
        {
            // A new generator is built on every click from the charset the options hold at that
            // moment.
            ClassPasswordGenerator tPwdGenerator = new ClassPasswordGenerator(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset));
            // The length box allows 1 to 256, 16 by default, so the decimal cast always fits an
            // int.
            EdtPassword.Text = tPwdGenerator.GeneratePassword((int)NumLength.Value, ChkUppercase.Checked,
                ChkLowercase.Checked, ChkNumbers.Checked, ChkSpecial.Checked);
        }

        void SetLanguage()
        {
            Text = m_tLanguage.EntryGetString("FrmGenerator.Caption", "Generate password");
            LblLength.Text = m_tLanguage.EntryGetString("FrmGenerator.LblLength", "Length");
            ChkUppercase.Text = m_tLanguage.EntryGetString("FrmGenerator.ChkUppercase", "Uppercase letters");
            ChkLowercase.Text = m_tLanguage.EntryGetString("FrmGenerator.ChkLowercase", "Lowercase letters");
            ChkNumbers.Text = m_tLanguage.EntryGetString("FrmGenerator.ChkNumbers", "Numbers");
            ChkSpecial.Text = m_tLanguage.EntryGetString("FrmGenerator.ChkSpecial", "Special characters");
            BtnGenerate.Text = m_tLanguage.EntryGetString("FrmGenerator.BtnGenerate", "Generate");
            LblPassword.Text = m_tLanguage.EntryGetString("FrmGenerator.LblPassword", "Password");
            BtnOK.Text = m_tLanguage.EntryGetString("FrmGenerator.BtnOK", "OK");
            BtnCancel.Text = m_tLanguage.EntryGetString("FrmGenerator.BtnCancel", "Cancel");
        }

        private void InitializeComponent()
        {
            this.PnlBackground = new Panel();
            this.LblLength = new Label();
            this.NumLength = new NumericUpDown();
            this.ChkUppercase = new CheckBox();
            this.ChkLowercase = new CheckBox();
            this.ChkNumbers = new CheckBox();
            this.ChkSpecial = new CheckBox();
            this.BtnGenerate = new Button();
            this.LblPassword = new Label();
            this.EdtPassword = new TextBox();
            this.BtnOK = new Button();
            this.BtnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.NumLength)).BeginInit();
            this.PnlBackground.SuspendLayout();
            this.SuspendLayout();

            this.PnlBackground.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.PnlBackground.BackColor = Color.White;
            this.PnlBackground.Controls.Add(this.LblLength);
            this.PnlBackground.Controls.Add(this.NumLength);
            this.PnlBackground.Controls.Add(this.ChkUppercase);
            this.PnlBackground.Controls.Add(this.ChkLowercase);
            this.PnlBackground.Controls.Add(this.ChkNumbers);
            this.PnlBackground.Controls.Add(this.ChkSpecial);
            this.PnlBackground.Controls.Add(this.BtnGenerate);
            this.PnlBackground.Controls.Add(this.LblPassword);
            this.PnlBackground.Controls.Add(this.EdtPassword);
            this.PnlBackground.Location = new Point(0, 0);
            this.PnlBackground.Name = "PnlBackground";
            this.PnlBackground.Size = new Size(440, 175);

            this.LblLength.AutoSize = true;
            this.LblLength.Location = new Point(11, 18);
            this.LblLength.Name = "LblLength";

            this.NumLength.Location = new Point(146, 16);
            this.NumLength.Minimum = 1;
            this.NumLength.Maximum = 256;
            this.NumLength.Value = 16;
            this.NumLength.Name = "NumLength";
            this.NumLength.Size = new Size(70, 21);
            this.NumLength.TabIndex = 0;

            this.ChkUppercase.AutoSize = true;
            this.ChkUppercase.Checked = true;
            this.ChkUppercase.Location = new Point(14, 50);
            this.ChkUppercase.Name = "ChkUppercase";
            this.ChkUppercase.TabIndex = 1;

            this.ChkLowercase.AutoSize = true;
            this.ChkLowercase.Checked = true;
            this.ChkLowercase.Location = new Point(220, 50);
            this.ChkLowercase.Name = "ChkLowercase";
            this.ChkLowercase.TabIndex = 2;

            this.ChkNumbers.AutoSize = true;
            this.ChkNumbers.Checked = true;
            this.ChkNumbers.Location = new Point(14, 78);
            this.ChkNumbers.Name = "ChkNumbers";
            this.ChkNumbers.TabIndex = 3;

            this.ChkSpecial.AutoSize = true;
            this.ChkSpecial.Checked = true;
            this.ChkSpecial.Location = new Point(220, 78);
            this.ChkSpecial.Name = "ChkSpecial";
            this.ChkSpecial.TabIndex = 4;

            this.BtnGenerate.Location = new Point(312, 104);
            this.BtnGenerate.Name = "BtnGenerate";
            this.BtnGenerate.Size = new Size(110, 26);
            this.BtnGenerate.TabIndex = 5;
            this.BtnGenerate.UseVisualStyleBackColor = true;
            this.BtnGenerate.Click += new EventHandler(this.BtnGenerate_Click);

            this.LblPassword.AutoSize = true;
            this.LblPassword.Location = new Point(11, 143);
            this.LblPassword.Name = "LblPassword";

            this.EdtPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.EdtPassword.Location = new Point(146, 140);
            this.EdtPassword.MaxLength = 2000;
            this.EdtPassword.Name = "EdtPassword";
            this.EdtPassword.Size = new Size(276, 21);
            this.EdtPassword.TabIndex = 6;

            this.BtnOK.Anchor = AnchorStyles.Bottom;
            this.BtnOK.DialogResult = DialogResult.OK;
            this.BtnOK.Location = new Point(107, 181);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new Size(110, 26);
            this.BtnOK.TabIndex = 1;
            this.BtnOK.UseVisualStyleBackColor = true;

            this.BtnCancel.Anchor = AnchorStyles.Bottom;
            this.BtnCancel.DialogResult = DialogResult.Cancel;
            this.BtnCancel.Location = new Point(223, 181);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new Size(110, 26);
            this.BtnCancel.TabIndex = 2;
            this.BtnCancel.UseVisualStyleBackColor = true;

            this.AcceptButton = this.BtnOK;
            this.CancelButton = this.BtnCancel;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(440, 215);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.PnlBackground);
            this.Font = new Font("Microsoft Sans Serif", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmGenerator";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.NumLength)).EndInit();
            this.PnlBackground.ResumeLayout(false);
            this.PnlBackground.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
