/*
 * A settings page for a proxy connection: an enable switch, address, port, secure flag, secret,
 * and three access flags. Callers load values through the setters and read them back through the
 * getters, and the text getters trim whitespace. The enable switch enables or disables the whole
 * group box and clears the guest flag when switched off. Only the enable switch and the address
 * and secret boxes notify handlers added with AddChanged. Edits to the port or to the other
 * checkboxes raise nothing.
 */
using App.Resources;
using RalviTra.Resources;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Admin.Controls
{
    public class ProxySettingsPanel : UserControl
    {
        private EventHandler changed;
        private System.ComponentModel.IContainer components;
        private Panel mainPanel;
        private GroupBox proxyGroupBox;
        private Label headerLabel;
        private Label portLabel;
        private Label addressLabel;
        private CheckBox proxyEnabledCheckBox;
        private NumericUpDown portNumericUpDown;
        private TextBox secretTextBox;
        private TextBox addressTextBox;
        private Label secretLabel;
        private Label secureLabel;
        private CheckBox secureCheckBox;
        private CheckBox m2mDisabledCheckBox;
        private Label m2mDisabledLabel;
        private CheckBox loginDisabledCheckBox;
        private Label loginDisabledLabel;
        private Label guestsAllowedLabel;
        private CheckBox guestsAllowedCheckBox;

        /// <summary>
        /// Compare-and-swap loop: the combined list is published only if the field still holds the
        /// snapshot, otherwise it retries, so concurrent subscriptions are not lost.
        /// </summary>
        public void AddChanged(EventHandler handler)
        {
            EventHandler current = changed;
            EventHandler expected;
            do
            {
                expected = current;
                EventHandler updated = (EventHandler)Delegate.Combine(expected, handler);
                current = Interlocked.CompareExchange(ref changed, updated, expected);
            }
            while (current != expected);
        }

        /// <summary>
        /// Same loop as AddChanged. Removing an absent handler changes nothing, and removing the
        /// last one leaves null.
        /// </summary>
        public void RemoveChanged(EventHandler handler)
        {
            EventHandler current = changed;
            EventHandler expected;
            do
            {
                expected = current;
                EventHandler updated = (EventHandler)Delegate.Remove(expected, handler);
                current = Interlocked.CompareExchange(ref changed, updated, expected);
            }
            while (current != expected);
        }

        public bool GetProxyEnabled()
        {
            return proxyEnabledCheckBox.Checked;
        }

        /// <summary>
        /// The explicit call matters when the value does not change, because then no CheckedChanged
        /// fires. In a new panel the box is unchecked but the group box starts enabled, so
        /// SetProxyEnabled(false) disables the group only through this call. When the value does
        /// change, the event also runs UpdateProxyState, and handlers are notified twice.
        /// </summary>
        public void SetProxyEnabled(bool value)
        {
            proxyEnabledCheckBox.Checked = value;
            UpdateProxyState();
        }

        /// <summary>
        /// For example, "  host  " comes back as "host". The setter stores text untrimmed.
        /// </summary>
        public string GetProxyAddress()
        {
            return addressTextBox.Text.Trim();
        }

        public void SetProxyAddress(string value)
        {
            addressTextBox.Text = value;
        }

        /// <summary>
        /// Value is a decimal held within 1..65535, so the cast is exact.
        /// </summary>
        public int GetProxyPort()
        {
            return (int)portNumericUpDown.Value;
        }

        /// <summary>
        /// NumericUpDown rejects values outside Minimum..Maximum with ArgumentOutOfRangeException,
        /// so 0 or 70000 throws. No change notification follows.
        /// </summary>
        public void SetProxyPort(int value)
        {
            portNumericUpDown.Value = value;
        }

        public bool GetProxySecure()
        {
            return secureCheckBox.Checked;
        }

        public void SetProxySecure(bool value)
        {
            secureCheckBox.Checked = value;
        }

        public string GetProxySecret()
        {
            return secretTextBox.Text.Trim();
        }

        public void SetProxySecret(string value)
        {
            secretTextBox.Text = value;
        }

        public bool GetLoginDisabled()
        {
            return loginDisabledCheckBox.Checked;
        }

        public void SetLoginDisabled(bool value)
        {
            loginDisabledCheckBox.Checked = value;
        }

        public bool GetM2mDisabled()
        {
            return m2mDisabledCheckBox.Checked;
        }

        public void SetM2mDisabled(bool value)
        {
            m2mDisabledCheckBox.Checked = value;
        }

        public bool GetGuestsAllowed()
        {
            return guestsAllowedCheckBox.Checked;
        }

        public void SetGuestsAllowed(bool value)
        {
            guestsAllowedCheckBox.Checked = value;
        }

        /// <summary>
        /// Disabling also unchecks the box, so GetGuestsAllowed returns false. Enabling leaves the
        /// current checked state as it is.
        /// </summary>
        public void SetGuestsEnabled(bool value)
        {
            guestsAllowedCheckBox.Enabled = value;
            if (!value)
            {
                guestsAllowedCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// InitializeComponent must precede ApplyLanguage, which writes into the controls it
        /// creates.
        /// </summary>
        public ProxySettingsPanel(ToolTip toolTip)
        {
            InitializeComponent();
            this.ApplyLanguage(toolTip);
        }

        private void ApplyLanguage(ToolTip toolTip)
        {
            headerLabel.Text = Lang.proxySettingsHdr;
            proxyEnabledCheckBox.Text = Lang.enableProxyConnection;
            addressLabel.Text = Lang.proxyAddress;
            portLabel.Text = Lang.proxyPort;
            secureLabel.Text = Lang.proxySecure;
            secretLabel.Text = Lang.proxySecret;
            loginDisabledLabel.Text = Lang.proxyLoginDisabled;
            m2mDisabledLabel.Text = Lang.proxyM2mDisabled;
            guestsAllowedLabel.Text = Lang.lblRemoteGuestsAllowed;
            toolTip.SetToolTip(proxyEnabledCheckBox, Lang.ttProxyEnabled);
            toolTip.SetToolTip(addressTextBox, Lang.ttProxyAddress);
            toolTip.SetToolTip(portNumericUpDown, Lang.ttProxyPort);
            toolTip.SetToolTip(secureCheckBox, Lang.ttProxySecure);
            toolTip.SetToolTip(secretTextBox, Lang.ttProxySecret);
            toolTip.SetToolTip(loginDisabledCheckBox, Lang.ttProxyLoginDisabled);
            toolTip.SetToolTip(m2mDisabledCheckBox, Lang.ttProxyM2mDisabled);
            toolTip.SetToolTip(guestsAllowedCheckBox, Lang.ttRemoteGuestAllowed);
        }

        /// <summary>
        /// Turning the proxy off clears only the guest flag. Address, port, secret and the other
        /// flags keep their values and are still returned by the getters. Handlers are notified in
        /// every case.
        /// </summary>
        private void UpdateProxyState()
        {
            proxyGroupBox.Enabled = proxyEnabledCheckBox.Checked;
            if (!proxyEnabledCheckBox.Checked)
            {
                guestsAllowedCheckBox.Checked = false;
            }
            RaiseChanged();
        }

        /// <summary>
        /// Handlers receive the panel as sender and a null EventArgs.
        /// </summary>
        private void RaiseChanged()
        {
            if (changed != null)
            {
                changed(this, null);
            }
        }

        private void proxyEnabledCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateProxyState();
        }

        private void addressTextBox_TextChanged(object sender, EventArgs e)
        {
            RaiseChanged();
        }

        private void secretTextBox_TextChanged(object sender, EventArgs e)
        {
            RaiseChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The enable checkbox is placed on the main panel rather than inside the group box, so it
        /// stays usable while the group is disabled. The port box allows 1..65535 and starts at 1,
        /// wrapped in BeginInit/EndInit. The secret box masks input with '*'.
        /// </summary>
        private void InitializeComponent()
        {
            mainPanel = new Panel();
            proxyEnabledCheckBox = new CheckBox();
            proxyGroupBox = new GroupBox();
            guestsAllowedLabel = new Label();
            guestsAllowedCheckBox = new CheckBox();
            m2mDisabledCheckBox = new CheckBox();
            m2mDisabledLabel = new Label();
            loginDisabledCheckBox = new CheckBox();
            loginDisabledLabel = new Label();
            portNumericUpDown = new NumericUpDown();
            secretTextBox = new TextBox();
            addressTextBox = new TextBox();
            secretLabel = new Label();
            secureLabel = new Label();
            secureCheckBox = new CheckBox();
            portLabel = new Label();
            addressLabel = new Label();
            headerLabel = new Label();
            mainPanel.SuspendLayout();
            proxyGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)portNumericUpDown).BeginInit();
            SuspendLayout();
            mainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mainPanel.Controls.Add(proxyEnabledCheckBox);
            mainPanel.Controls.Add(proxyGroupBox);
            mainPanel.Controls.Add(headerLabel);
            mainPanel.Font = new Font(StringTable.CachedString6(), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            mainPanel.Location = new Point(0, 0);
            mainPanel.Name = StringTable.CachedString9();
            mainPanel.Size = new Size(574, 388);
            mainPanel.TabIndex = 3;
            proxyEnabledCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            proxyEnabledCheckBox.AutoSize = true;
            proxyEnabledCheckBox.Location = new Point(354, 44);
            proxyEnabledCheckBox.Name = StringTable.CachedString21();
            proxyEnabledCheckBox.RightToLeft = RightToLeft.Yes;
            proxyEnabledCheckBox.Size = new Size(186, 23);
            proxyEnabledCheckBox.TabIndex = 65;
            proxyEnabledCheckBox.Text = StringTable.CachedString22();
            proxyEnabledCheckBox.UseVisualStyleBackColor = true;
            proxyEnabledCheckBox.CheckedChanged += proxyEnabledCheckBox_CheckedChanged;
            proxyGroupBox.Anchor = AnchorStyles.Top;
            proxyGroupBox.Controls.Add(guestsAllowedLabel);
            proxyGroupBox.Controls.Add(guestsAllowedCheckBox);
            proxyGroupBox.Controls.Add(m2mDisabledCheckBox);
            proxyGroupBox.Controls.Add(m2mDisabledLabel);
            proxyGroupBox.Controls.Add(loginDisabledCheckBox);
            proxyGroupBox.Controls.Add(loginDisabledLabel);
            proxyGroupBox.Controls.Add(portNumericUpDown);
            proxyGroupBox.Controls.Add(secretTextBox);
            proxyGroupBox.Controls.Add(addressTextBox);
            proxyGroupBox.Controls.Add(secretLabel);
            proxyGroupBox.Controls.Add(secureLabel);
            proxyGroupBox.Controls.Add(secureCheckBox);
            proxyGroupBox.Controls.Add(portLabel);
            proxyGroupBox.Controls.Add(addressLabel);
            proxyGroupBox.Location = new Point(19, 88);
            proxyGroupBox.Name = StringTable.CachedString23();
            proxyGroupBox.Size = new Size(534, 273);
            proxyGroupBox.TabIndex = 64;
            proxyGroupBox.TabStop = false;
            guestsAllowedLabel.AutoSize = true;
            guestsAllowedLabel.Location = new Point(6, 243);
            guestsAllowedLabel.Name = StringTable.CachedString24();
            guestsAllowedLabel.Size = new Size(187, 19);
            guestsAllowedLabel.TabIndex = 14;
            guestsAllowedLabel.Text = StringTable.CachedString25();
            guestsAllowedCheckBox.AutoSize = true;
            guestsAllowedCheckBox.Location = new Point(200, 246);
            guestsAllowedCheckBox.Name = StringTable.CachedString26();
            guestsAllowedCheckBox.RightToLeft = RightToLeft.Yes;
            guestsAllowedCheckBox.Size = new Size(15, 14);
            guestsAllowedCheckBox.TabIndex = 13;
            guestsAllowedCheckBox.UseVisualStyleBackColor = true;
            m2mDisabledCheckBox.AutoSize = true;
            m2mDisabledCheckBox.Location = new Point(200, 212);
            m2mDisabledCheckBox.Name = StringTable.CachedString27();
            m2mDisabledCheckBox.RightToLeft = RightToLeft.Yes;
            m2mDisabledCheckBox.Size = new Size(15, 14);
            m2mDisabledCheckBox.TabIndex = 12;
            m2mDisabledCheckBox.UseVisualStyleBackColor = true;
            m2mDisabledLabel.AutoSize = true;
            m2mDisabledLabel.Location = new Point(6, 209);
            m2mDisabledLabel.Name = StringTable.CachedString28();
            m2mDisabledLabel.Size = new Size(145, 19);
            m2mDisabledLabel.TabIndex = 11;
            m2mDisabledLabel.Text = StringTable.CachedString29();
            loginDisabledCheckBox.AutoSize = true;
            loginDisabledCheckBox.Location = new Point(200, 178);
            loginDisabledCheckBox.Name = StringTable.CachedString30();
            loginDisabledCheckBox.RightToLeft = RightToLeft.Yes;
            loginDisabledCheckBox.Size = new Size(15, 14);
            loginDisabledCheckBox.TabIndex = 10;
            loginDisabledCheckBox.UseVisualStyleBackColor = true;
            loginDisabledLabel.AutoSize = true;
            loginDisabledLabel.Location = new Point(6, 175);
            loginDisabledLabel.Name = StringTable.CachedString31();
            loginDisabledLabel.Size = new Size(143, 19);
            loginDisabledLabel.TabIndex = 9;
            loginDisabledLabel.Text = StringTable.CachedString32();
            portNumericUpDown.Location = new Point(200, 68);
            portNumericUpDown.Maximum = new decimal(new int[]
            {
            65535,
            0,
            0,
            0
            });
            portNumericUpDown.Minimum = new decimal(new int[]
            {
            1,
            0,
            0,
            0
            });
            portNumericUpDown.Name = StringTable.CachedString33();
            portNumericUpDown.Size = new Size(99, 27);
            portNumericUpDown.TabIndex = 8;
            portNumericUpDown.Value = new decimal(new int[]
            {
            1,
            0,
            0,
            0
            });
            secretTextBox.Location = new Point(200, 137);
            secretTextBox.Name = StringTable.CachedString34();
            secretTextBox.PasswordChar = '*';
            secretTextBox.Size = new Size(316, 27);
            secretTextBox.TabIndex = 7;
            secretTextBox.TextChanged += secretTextBox_TextChanged;
            addressTextBox.Location = new Point(200, 33);
            addressTextBox.Name = StringTable.CachedString35();
            addressTextBox.Size = new Size(316, 27);
            addressTextBox.TabIndex = 6;
            addressTextBox.TextChanged += addressTextBox_TextChanged;
            secretLabel.AutoSize = true;
            secretLabel.Location = new Point(6, 137);
            secretLabel.Name = StringTable.CachedString36();
            secretLabel.Size = new Size(92, 19);
            secretLabel.TabIndex = 5;
            secretLabel.Text = StringTable.CachedString37();
            secureLabel.AutoSize = true;
            secureLabel.Location = new Point(6, 104);
            secureLabel.Name = StringTable.CachedString38();
            secureLabel.Size = new Size(63, 19);
            secureLabel.TabIndex = 4;
            secureLabel.Text = StringTable.CachedString39();
            secureCheckBox.AutoSize = true;
            secureCheckBox.Location = new Point(200, 109);
            secureCheckBox.Name = StringTable.CachedString40();
            secureCheckBox.RightToLeft = RightToLeft.Yes;
            secureCheckBox.Size = new Size(15, 14);
            secureCheckBox.TabIndex = 3;
            secureCheckBox.UseVisualStyleBackColor = true;
            portLabel.AutoSize = true;
            portLabel.Location = new Point(6, 70);
            portLabel.Name = StringTable.CachedString41();
            portLabel.Size = new Size(122, 19);
            portLabel.TabIndex = 2;
            portLabel.Text = StringTable.CachedString42();
            addressLabel.AutoSize = true;
            addressLabel.Location = new Point(6, 36);
            addressLabel.Name = StringTable.CachedString43();
            addressLabel.Size = new Size(164, 19);
            addressLabel.TabIndex = 1;
            addressLabel.Text = StringTable.CachedString44();
            headerLabel.AutoSize = true;
            headerLabel.Font = new Font(StringTable.CachedString6(), 26.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            headerLabel.Location = new Point(12, 4);
            headerLabel.Name = StringTable.CachedString45();
            headerLabel.Size = new Size(214, 42);
            headerLabel.TabIndex = 62;
            headerLabel.Text = StringTable.CachedString46();
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(mainPanel);
            Font = new Font(StringTable.CachedString19(), 8.25f);
            Name = StringTable.CachedString47();
            Size = new Size(574, 388);
            mainPanel.ResumeLayout(false);
            mainPanel.PerformLayout();
            proxyGroupBox.ResumeLayout(false);
            proxyGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)portNumericUpDown).EndInit();
            ResumeLayout(false);
        }
    }
}
