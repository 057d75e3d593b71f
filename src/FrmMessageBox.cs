/*
 * Shows a modal message with a title and icon matching its kind, and returns the button the user
 * pressed. The constructor keeps the language source and parent and applies the font and colours.
 * DoMessageBox then sets the text, buttons and icon for the chosen kind and opens the dialog over
 * the parent or in the centre of the screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PasswordDB
{
    /// <summary>
    /// Message box in the program's font, language and colours.
    /// </summary>
    public class FrmMessageBox : Form
    {
        /// <summary>
        /// Only MBT_CONFIRMATION gets a second button; MBT_WARNING and MBT_ERROR get their own
        /// title and icon, and any other value is shown as information.
        /// </summary>
        public enum MessageBoxType
        {
            MBT_INFORMATION,
            MBT_WARNING,
            MBT_ERROR,
            MBT_CONFIRMATION
        }

        ClassInit m_tLanguage;
        Form m_tParent;
        /// <summary>
        /// Read in DoMessageBox; centring on the parent also needs the parent to be non-null and
        /// visible.
        /// </summary>
        bool m_bCenterToParent;

        private Panel PnlBackground;
        private PictureBox PicIcon;
        private Label LblMessage;
        private Button BtnOK;
        private Button BtnNo;

        /// <param name="tParent">form the box belongs to</param>
        /// <param name="bCenterToParent">true = the box is shown over the parent</param>
        public FrmMessageBox(Font tFont, ClassInit tLanguage, ClassOptions tOptions, Form tParent, bool bCenterToParent)
        {
            InitializeComponent();

            Font = tFont;
            m_tLanguage = tLanguage;
            m_tParent = tParent;
            m_bCenterToParent = bCenterToParent;
            // The options are used only here, for colours, and are not kept.
            tOptions.m_tFormColors.AssignColorsToForm(this);
        }

        /// <summary>
        /// Shows the text; a confirmation has Yes and No, every other kind OK.
        /// </summary>
        /// <returns>OK, Yes or No</returns>
        public DialogResult DoMessageBox(string sMessage, MessageBoxType eType)
        {
            LblMessage.Text = sMessage;
            // The No button shows only for confirmations; then the first button acts as Yes beside
            // it.
            BtnNo.Visible = (eType == MessageBoxType.MBT_CONFIRMATION);
            if (eType == MessageBoxType.MBT_CONFIRMATION)
            {
                BtnOK.Text = m_tLanguage.EntryGetString("FrmMessageBox.BtnYes", "Yes");
                // Changing DialogResult makes ShowDialog return Yes instead of OK when this button
                // is pressed.
                BtnOK.DialogResult = DialogResult.Yes;
                BtnNo.Text = m_tLanguage.EntryGetString("FrmMessageBox.BtnNo", "No");
                Text = m_tLanguage.EntryGetString("FrmMessageBox.Confirmation", "Confirmation");
                PicIcon.Image = Properties.Resources.img_confirmation_icon;
            }
            else
            {
                BtnOK.Text = m_tLanguage.EntryGetString("FrmMessageBox.BtnOK", "OK");
                BtnOK.DialogResult = DialogResult.OK;
                // With a single button it is centred; at the designed width this gives (440 - 110)
                // / 2 = 165.
                BtnOK.Left = (ClientSize.Width - BtnOK.Width) / 2;
                switch (eType)
                {
                    case MessageBoxType.MBT_WARNING:
                        Text = m_tLanguage.EntryGetString("FrmMessageBox.Warning", "Warning");
                        PicIcon.Image = Properties.Resources.img_warning_icon;
                        break;
                    case MessageBoxType.MBT_ERROR:
                        Text = m_tLanguage.EntryGetString("FrmMessageBox.Error", "Error");
                        PicIcon.Image = Properties.Resources.img_error_icon;
                        break;
                    default:
                        Text = m_tLanguage.EntryGetString("FrmMessageBox.Information", "Information");
                        PicIcon.Image = Properties.Resources.img_information_icon;
                        break;
                }
            }

            // A missing or hidden parent falls back to the screen centre, and the dialog is then
            // shown without an owner.
            if (m_bCenterToParent && m_tParent != null && m_tParent.Visible)
            {
                StartPosition = FormStartPosition.CenterParent;
                return ShowDialog(m_tParent);
            }
            StartPosition = FormStartPosition.CenterScreen;
            return ShowDialog();
        }

        private void InitializeComponent()
        {
            this.PnlBackground = new Panel();
            this.PicIcon = new PictureBox();
            this.LblMessage = new Label();
            this.BtnOK = new Button();
            this.BtnNo = new Button();
            this.PnlBackground.SuspendLayout();
            this.SuspendLayout();

            this.PnlBackground.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.PnlBackground.BackColor = Color.White;
            this.PnlBackground.Controls.Add(this.PicIcon);
            this.PnlBackground.Controls.Add(this.LblMessage);
            this.PnlBackground.Location = new Point(0, 0);
            this.PnlBackground.Name = "PnlBackground";
            this.PnlBackground.Size = new Size(440, 110);

            this.PicIcon.Location = new Point(16, 16);
            this.PicIcon.Name = "PicIcon";
            this.PicIcon.Size = new Size(32, 32);
            this.PicIcon.SizeMode = PictureBoxSizeMode.StretchImage;

            this.LblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.LblMessage.Location = new Point(64, 16);
            this.LblMessage.Name = "LblMessage";
            this.LblMessage.Size = new Size(360, 84);

            this.BtnOK.Anchor = AnchorStyles.Bottom;
            this.BtnOK.DialogResult = DialogResult.OK;
            this.BtnOK.Location = new Point(107, 116);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new Size(110, 26);
            this.BtnOK.TabIndex = 0;
            this.BtnOK.UseVisualStyleBackColor = true;

            this.BtnNo.Anchor = AnchorStyles.Bottom;
            this.BtnNo.DialogResult = DialogResult.No;
            this.BtnNo.Location = new Point(223, 116);
            this.BtnNo.Name = "BtnNo";
            this.BtnNo.Size = new Size(110, 26);
            this.BtnNo.TabIndex = 1;
            this.BtnNo.UseVisualStyleBackColor = true;

            this.AcceptButton = this.BtnOK;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(440, 150);
            this.Controls.Add(this.BtnNo);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.PnlBackground);
            this.Font = new Font("Microsoft Sans Serif", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.PnlBackground.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
