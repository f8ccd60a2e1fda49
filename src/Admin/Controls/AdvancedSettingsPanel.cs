/*
 * A settings page with one checkbox, read and written through GetIgnoreExtensions and
 * SetIgnoreExtensions. The constructor builds the controls and then replaces their built-in texts
 * with localized ones and attaches a tooltip. Each change of the checkbox's state, whether by the
 * user or by the setter, reaches every handler added with AddChanged.
 */
using App.Resources;
using RalviTra.Resources;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Admin.Controls
{
    public class AdvancedSettingsPanel : UserControl
    {
        private EventHandler changed;
        private System.ComponentModel.IContainer components;
        private Panel mainPanel;
        private GroupBox webSocketGroupBox;
        private Label headerLabel;
        private Label ignoreExtensionsLabel;
        private CheckBox ignoreExtensionsCheckBox;
        private Label iosFixLabel;

        /// <summary>
        /// This is a lock-free compare-and-swap loop. It combines the handler into a snapshot of
        /// the list and stores the result only if the field still holds that snapshot. Otherwise it
        /// retries with the newer list, so a concurrent add is not lost.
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
        /// This mirrors AddChanged. Removing a handler that was never added leaves the list
        /// unchanged, and removing the last one leaves the field null.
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

        public bool GetIgnoreExtensions()
        {
            return ignoreExtensionsCheckBox.Checked;
        }

        public void SetIgnoreExtensions(bool value)
        {
            ignoreExtensionsCheckBox.Checked = value;
        }

        /// <summary>
        /// InitializeComponent must run first, because ApplyLanguage writes into the controls that
        /// it creates.
        /// </summary>
        public AdvancedSettingsPanel(ToolTip toolTip)
        {
            InitializeComponent();
            this.ApplyLanguage(toolTip);
        }

        private void ApplyLanguage(ToolTip toolTip)
        {
            headerLabel.Text = Lang.advancedSettingsHdr;
            webSocketGroupBox.Text = Lang.webSocketSettings;
            ignoreExtensionsLabel.Text = Lang.lblWebSocketIgnoreExtensions;
            iosFixLabel.Text = Lang.ios15IssueFix;
            toolTip.SetToolTip(ignoreExtensionsCheckBox, Lang.ttWebSocketIgnoreExtensions);
        }

        /// <summary>
        /// Handlers receive the panel as sender and a null EventArgs, so they must not read e.
        /// </summary>
        private void RaiseChanged()
        {
            if (changed != null)
            {
                changed(this, null);
            }
        }

        private void ignoreExtensionsCheckBox_CheckedChanged(object sender, EventArgs e)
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
        /// Builds the header and the group box inside an anchored 574x388 panel, with the checkbox
        /// and two labels inside the group box. Layout stays suspended until every property is set.
        /// The CheckedChanged wiring here is the only path by which this panel raises a change.
        /// </summary>
        private void InitializeComponent()
        {
            mainPanel = new Panel();
            webSocketGroupBox = new GroupBox();
            ignoreExtensionsLabel = new Label();
            ignoreExtensionsCheckBox = new CheckBox();
            headerLabel = new Label();
            iosFixLabel = new Label();
            mainPanel.SuspendLayout();
            webSocketGroupBox.SuspendLayout();
            SuspendLayout();
            mainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mainPanel.Controls.Add(webSocketGroupBox);
            mainPanel.Controls.Add(headerLabel);
            mainPanel.Font = new Font(StringTable.CachedString6(), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            mainPanel.Location = new Point(0, 0);
            mainPanel.Name = StringTable.CachedString9();
            mainPanel.Size = new Size(574, 388);
            mainPanel.TabIndex = 3;
            webSocketGroupBox.Anchor = AnchorStyles.Top;
            webSocketGroupBox.Controls.Add(iosFixLabel);
            webSocketGroupBox.Controls.Add(ignoreExtensionsLabel);
            webSocketGroupBox.Controls.Add(ignoreExtensionsCheckBox);
            webSocketGroupBox.Location = new Point(19, 128);
            webSocketGroupBox.Name = StringTable.CachedString10();
            webSocketGroupBox.Size = new Size(534, 78);
            webSocketGroupBox.TabIndex = 64;
            webSocketGroupBox.TabStop = false;
            webSocketGroupBox.Text = StringTable.CachedString11();
            ignoreExtensionsLabel.AutoSize = true;
            ignoreExtensionsLabel.Location = new Point(6, 32);
            ignoreExtensionsLabel.Name = StringTable.CachedString12();
            ignoreExtensionsLabel.Size = new Size(128, 19);
            ignoreExtensionsLabel.TabIndex = 4;
            ignoreExtensionsLabel.Text = StringTable.CachedString13();
            ignoreExtensionsCheckBox.AutoSize = true;
            ignoreExtensionsCheckBox.Location = new Point(200, 37);
            ignoreExtensionsCheckBox.Name = StringTable.CachedString14();
            ignoreExtensionsCheckBox.RightToLeft = RightToLeft.Yes;
            ignoreExtensionsCheckBox.Size = new Size(15, 14);
            ignoreExtensionsCheckBox.TabIndex = 3;
            ignoreExtensionsCheckBox.UseVisualStyleBackColor = true;
            ignoreExtensionsCheckBox.CheckedChanged += ignoreExtensionsCheckBox_CheckedChanged;
            headerLabel.AutoSize = true;
            headerLabel.Font = new Font(StringTable.CachedString6(), 26.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            headerLabel.Location = new Point(12, 4);
            headerLabel.Name = StringTable.CachedString15();
            headerLabel.Size = new Size(275, 42);
            headerLabel.TabIndex = 62;
            headerLabel.Text = StringTable.CachedString16();
            iosFixLabel.AutoSize = true;
            iosFixLabel.Location = new Point(251, 32);
            iosFixLabel.Name = StringTable.CachedString17();
            iosFixLabel.Size = new Size(114, 19);
            iosFixLabel.TabIndex = 5;
            iosFixLabel.Text = StringTable.CachedString18();
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(mainPanel);
            Font = new Font(StringTable.CachedString19(), 8.25f);
            Name = StringTable.CachedString20();
            Size = new Size(574, 388);
            mainPanel.ResumeLayout(false);
            mainPanel.PerformLayout();
            webSocketGroupBox.ResumeLayout(false);
            webSocketGroupBox.PerformLayout();
            ResumeLayout(false);
        }
    }
}
