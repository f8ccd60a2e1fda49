/*
 * A fixed-size dialog with one masked text box, filled and read through SetPassword and
 * GetPassword. Pressing Enter sets a confirmation flag and closes the dialog. When the form
 * closes, that flag becomes the DialogResult: OK if confirmed, Cancel otherwise.
 */
using App.Resources;
using RalviTra.Resources;
using System.Drawing;
using System.Windows.Forms;

namespace Admin.Controls
{
    public class PasswordDialog : Form
    {
        /// <summary>
        /// Only the Enter key sets this, and nothing sets it back to false, so it stays true for
        /// the life of the instance.
        /// </summary>
        private bool confirmed;
        private System.ComponentModel.IContainer components;
        private TextBox passwordTextBox;

        public string GetPassword()
        {
            return passwordTextBox.Text;
        }

        public void SetPassword(string password)
        {
            passwordTextBox.Text = password;
        }

        /// <summary>
        /// Localized texts replace the ones set in InitializeComponent, so InitializeComponent has
        /// to run first.
        /// </summary>
        public PasswordDialog(ToolTip toolTip)
        {
            InitializeComponent();
            this.ApplyLanguage(toolTip);
        }

        private void ApplyLanguage(ToolTip toolTip)
        {
            toolTip.SetToolTip(passwordTextBox, Lang.ttCertPassword);
            Text = Lang.certPassword;
        }

        /// <summary>
        /// Any close without Enter gives Cancel, whether it comes from Escape, the title bar button
        /// or code calling Close.
        /// </summary>
        private void PasswordDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (confirmed)
            {
                base.DialogResult = DialogResult.OK;
                return;
            }
            base.DialogResult = DialogResult.Cancel;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The key code is read from the message's WParam, not from keyData. Enter confirms
            // and closes, Escape closes unconfirmed, and every key still goes on to the base
            // handler.
            int keyCode = msg.WParam.ToInt32();
            if (keyCode != (int)Keys.Enter)
            {
                if (keyCode == (int)Keys.Escape)
                {
                    Close();
                }
            }
            else
            {
                confirmed = true;
                Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            passwordTextBox = new TextBox();
            SuspendLayout();
            passwordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            passwordTextBox.Location = new Point(12, 12);
            passwordTextBox.Name = StringTable.CachedString5();
            passwordTextBox.Size = new Size(388, 27);
            passwordTextBox.TabIndex = 0;
            passwordTextBox.UseSystemPasswordChar = true;
            base.AutoScaleDimensions = new SizeF(8f, 19f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(416, 56);
            Controls.Add(passwordTextBox);
            Font = new Font(StringTable.CachedString6(), 12f);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Margin = new Padding(4, 4, 4, 4);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            Name = StringTable.CachedString7();
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            Text = StringTable.CachedString8();
            base.FormClosing += new FormClosingEventHandler(PasswordDialog_FormClosing);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
