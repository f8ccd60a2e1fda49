/*
 * A WinForms control for guest access: a check box for whether guests are allowed, and drop-down
 * lists of operators and roles. The owner fills each list first with SetOperatorItems or
 * SetRoleItems, then selects a saved id with SetOperatorId or SetRoleId, because selection only
 * searches the items already present. Reads return the selected entry's id. Any change to the
 * check box or to either list's index reaches every handler added through AddSettingsChanged. That
 * includes changes made by code, such as refilling or reselecting a list.
 */
using A;
using App.Resources;
using RalviTra.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Admin.Controls
{
    /// <summary>
    /// Edits guest access: whether guests are allowed, and the operator and role that a guest
    /// takes. Each list is led by an unset entry of id -1.
    /// </summary>
    public class GuestSettingsPanel : UserControl
    {
        /// <summary>
        /// The combined delegate of all added handlers; it stays null until AddSettingsChanged
        /// first runs.
        /// </summary>
        private EventHandler settingsChanged;
        private Panel mainPanel;
        private Label headerLabel;
        private GroupBox guestGroupBox;
        private Label allowedLabel;
        private CheckBox allowedCheckBox;
        private Label operatorLabel;
        private ComboBox operatorComboBox;
        private Label roleLabel;
        private ComboBox roleComboBox;

        /// <summary>
        /// InitializeComponent must run first, since ApplyLanguage writes to labels and registers
        /// tool tips on controls that exist only afterwards.
        /// </summary>
        public GuestSettingsPanel(ToolTip toolTip)
        {
            InitializeComponent();
            ApplyLanguage(toolTip);
        }

        /// <summary>
        /// Raised when the allowed box or either selection changes.
        /// </summary>
        public void AddSettingsChanged(EventHandler handler)
        {
            // Adds the handler without a lock. It combines onto a snapshot and publishes only if
            // the field still holds that snapshot; otherwise CompareExchange returns the newer
            // value and the loop retries with it.
            EventHandler current = settingsChanged;
            EventHandler expected;
            do
            {
                expected = current;
                EventHandler updated = (EventHandler)Delegate.Combine(expected, handler);
                current = Interlocked.CompareExchange(ref settingsChanged, updated, expected);
            }
            while (current != expected);
        }

        public bool GetAllowed()
        {
            return allowedCheckBox.Checked;
        }

        public void SetAllowed(bool value)
        {
            allowedCheckBox.Checked = value;
        }

        /// <summary>
        /// Refilling resets the list to index 0, which can raise the settings-changed event, so
        /// restore a saved id afterwards with SetOperatorId.
        /// </summary>
        public void SetOperatorItems(List<AccessEntry> items)
        {
            SetItems(operatorComboBox, items);
        }

        public void SetRoleItems(List<AccessEntry> items)
        {
            SetItems(roleComboBox, items);
        }

        /// <summary>
        /// An id with no entry, such as -1 or an operator absent from the items, selects index 0.
        /// </summary>
        public void SetOperatorId(int id)
        {
            SelectId(operatorComboBox, id);
        }

        public void SetRoleId(int id)
        {
            SelectId(roleComboBox, id);
        }

        /// <summary>
        /// The selected operator's id; -1 when unset or nothing is selected.
        /// </summary>
        public int GetOperatorId()
        {
            return GetSelectedId(operatorComboBox);
        }

        public int GetRoleId()
        {
            return GetSelectedId(roleComboBox);
        }

        /// <summary>
        /// items must not be null. Example: items (3,"A") and (7,"B") give the list (-1,unset),
        /// (3,A), (7,B), with index 0 selected.
        /// </summary>
        private void SetItems(ComboBox comboBox, List<AccessEntry> items)
        {
            comboBox.Items.Clear();
            comboBox.Items.Add(new AccessEntry(-1, Lang.unset));
            comboBox.Items.AddRange(items.ToArray());
            comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Selects the entry of that id, else the unset entry. An empty list stays without a
        /// selection.
        /// </summary>
        private static void SelectId(ComboBox comboBox, int id)
        {
            // Setting SelectedIndex to 0 on an empty list would throw, so the list is left without
            // a selection.
            if (comboBox.Items.Count == 0)
            {
                return;
            }
            // The first match wins. With the list above, id 7 selects index 2 and id 5 stays at 0.
            int index = 0;
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                if (((AccessEntry)comboBox.Items[i]).GetId() == id)
                {
                    index = i;
                    break;
                }
            }
            comboBox.SelectedIndex = index;
        }

        private static int GetSelectedId(ComboBox comboBox)
        {
            // With no selection the cast yields null, so the result is -1, the same as the unset
            // entry.
            AccessEntry entry = comboBox.SelectedItem as AccessEntry;
            return entry == null ? -1 : entry.GetId();
        }

        private void ApplyLanguage(ToolTip toolTip)
        {
            headerLabel.Text = Lang.guestSettingsHdr;
            guestGroupBox.Text = Lang.guestRoleSettings;
            allowedLabel.Text = Lang.guestAllowed;
            operatorLabel.Text = Lang.guestOperator;
            roleLabel.Text = Lang.guestRole;
            toolTip.SetToolTip(allowedCheckBox, Lang.ttGuestAllowed);
            toolTip.SetToolTip(operatorComboBox, Lang.ttGuestOperator);
            toolTip.SetToolTip(roleComboBox, Lang.ttGuestRole);
        }

        /// <summary>
        /// Handlers see this panel as the sender rather than the inner control that changed.
        /// </summary>
        private void RaiseSettingsChanged(object sender, EventArgs e)
        {
            if (settingsChanged != null)
            {
                settingsChanged(this, e);
            }
        }

        private void InitializeComponent()
        {
            mainPanel = new Panel();
            headerLabel = new Label();
            guestGroupBox = new GroupBox();
            allowedLabel = new Label();
            allowedCheckBox = new CheckBox();
            operatorLabel = new Label();
            operatorComboBox = new ComboBox();
            roleLabel = new Label();
            roleComboBox = new ComboBox();
            mainPanel.SuspendLayout();
            guestGroupBox.SuspendLayout();
            SuspendLayout();
            mainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mainPanel.Controls.Add(guestGroupBox);
            mainPanel.Controls.Add(headerLabel);
            mainPanel.Font = new Font(StringTable.CachedString6(), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            mainPanel.Location = new Point(0, 0);
            mainPanel.Size = new Size(574, 388);
            guestGroupBox.Anchor = AnchorStyles.Top;
            guestGroupBox.Controls.Add(allowedLabel);
            guestGroupBox.Controls.Add(allowedCheckBox);
            guestGroupBox.Controls.Add(operatorLabel);
            guestGroupBox.Controls.Add(operatorComboBox);
            guestGroupBox.Controls.Add(roleLabel);
            guestGroupBox.Controls.Add(roleComboBox);
            guestGroupBox.Location = new Point(19, 88);
            guestGroupBox.Size = new Size(534, 140);
            allowedLabel.AutoSize = true;
            allowedLabel.Location = new Point(6, 36);
            allowedCheckBox.AutoSize = true;
            allowedCheckBox.Location = new Point(200, 39);
            allowedCheckBox.Size = new Size(15, 14);
            allowedCheckBox.CheckedChanged += RaiseSettingsChanged;
            operatorLabel.AutoSize = true;
            operatorLabel.Location = new Point(6, 70);
            operatorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            operatorComboBox.Location = new Point(200, 67);
            operatorComboBox.Size = new Size(316, 27);
            operatorComboBox.SelectedIndexChanged += RaiseSettingsChanged;
            roleLabel.AutoSize = true;
            roleLabel.Location = new Point(6, 104);
            roleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            roleComboBox.Location = new Point(200, 101);
            roleComboBox.Size = new Size(316, 27);
            roleComboBox.SelectedIndexChanged += RaiseSettingsChanged;
            headerLabel.AutoSize = true;
            headerLabel.Font = new Font(StringTable.CachedString6(), 26.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            headerLabel.Location = new Point(12, 4);
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(mainPanel);
            Font = new Font(StringTable.CachedString19(), 8.25f);
            Size = new Size(574, 388);
            mainPanel.ResumeLayout(false);
            mainPanel.PerformLayout();
            guestGroupBox.ResumeLayout(false);
            guestGroupBox.PerformLayout();
            ResumeLayout(false);
        }
    }
}
