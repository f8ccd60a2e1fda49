/*
 * A WinForms control holding a manual-user check box and a scrolling column of checks, one per
 * operator, each tagged with its id. BuildOperatorChecks must run before SetSelectedIds, because
 * ticking is matched against the tags of the checks that already exist. The comma-separated id
 * text is read by SetSelectedIds and produced by GetSelectedIdsText.
 */
using A;
using App.Resources;
using RalviTra.Resources;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Admin.Controls
{
    /// <summary>
    /// Edits the login settings: the manual user switch, and one check per operator whose login is
    /// disabled. The disabled operators are read and written as their ids, comma-separated.
    /// </summary>
    public class LoginSettingsPanel : UserControl
    {
        private Panel mainPanel;
        private Label headerLabel;
        private GroupBox loginGroupBox;
        private Label manualUserLabel;
        private CheckBox manualUserCheckBox;
        private Label disabledOperatorsLabel;
        private FlowLayoutPanel operatorsPanel;

        public LoginSettingsPanel(ToolTip toolTip)
        {
            InitializeComponent();
            ApplyLanguage(toolTip);
        }

        public bool IsManualUserEnabled()
        {
            return manualUserCheckBox.Checked;
        }

        public void SetManualUserEnabled(bool value)
        {
            manualUserCheckBox.Checked = value;
        }

        /// <summary>
        /// Replaces the checks with one unticked check per operator, in list order.
        /// </summary>
        public void BuildOperatorChecks(List<AccessEntry> operators)
        {
            // The controls are copied to a list first, because Dispose removes each one from
            // operatorsPanel.Controls while the loop runs.
            foreach (Control check in operatorsPanel.Controls.Cast<Control>().ToList())
            {
                check.Dispose();
            }
            foreach (AccessEntry entry in operators)
            {
                // Tag holds the int id, which is compared as text when ticking and joined when
                // reading back.
                operatorsPanel.Controls.Add(new CheckBox { AutoSize = true, Text = entry.GetName(), Tag = entry.GetId() });
            }
        }

        /// <summary>
        /// Ticks the checks whose ids the comma-separated text lists and unticks the others.
        /// </summary>
        public void SetSelectedIds(string ids)
        {
            // Example: " 3, 7" gives {"3","7"}, so the checks with ids 3 and 7 are ticked. An
            // empty string gives {""}, which matches no check and unticks all of them. A null
            // argument throws.
            HashSet<string> selected = new HashSet<string>(ids.Split(',').Select((id) => id.Trim()));
            foreach (CheckBox check in operatorsPanel.Controls)
            {
                check.Checked = selected.Contains(check.Tag.ToString());
            }
        }

        /// <summary>
        /// The ids of the ticked checks, comma-separated, in list order.
        /// </summary>
        public string GetSelectedIdsText()
        {
            // Ticks on ids 3 and 7 give "3,7", and no ticks give "".
            return string.Join(",", operatorsPanel.Controls.Cast<CheckBox>().Where((check) => check.Checked).Select((check) => check.Tag));
        }

        private void ApplyLanguage(ToolTip toolTip)
        {
            headerLabel.Text = Lang.loginSettings;
            loginGroupBox.Text = Lang.dbLoginSettings;
            manualUserLabel.Text = Lang.manualUserName;
            disabledOperatorsLabel.Text = Lang.disabledOperators;
            toolTip.SetToolTip(manualUserCheckBox, Lang.ttManualUserName);
            toolTip.SetToolTip(operatorsPanel, Lang.ttDisabledOperators);
        }

        private void InitializeComponent()
        {
            mainPanel = new Panel();
            headerLabel = new Label();
            loginGroupBox = new GroupBox();
            manualUserLabel = new Label();
            manualUserCheckBox = new CheckBox();
            disabledOperatorsLabel = new Label();
            operatorsPanel = new FlowLayoutPanel();
            mainPanel.SuspendLayout();
            loginGroupBox.SuspendLayout();
            SuspendLayout();
            mainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mainPanel.Controls.Add(loginGroupBox);
            mainPanel.Controls.Add(headerLabel);
            mainPanel.Font = new Font(StringTable.CachedString6(), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            mainPanel.Location = new Point(0, 0);
            mainPanel.Size = new Size(574, 388);
            loginGroupBox.Anchor = AnchorStyles.Top;
            loginGroupBox.Controls.Add(manualUserLabel);
            loginGroupBox.Controls.Add(manualUserCheckBox);
            loginGroupBox.Controls.Add(disabledOperatorsLabel);
            loginGroupBox.Controls.Add(operatorsPanel);
            loginGroupBox.Location = new Point(19, 88);
            loginGroupBox.Size = new Size(534, 273);
            manualUserLabel.AutoSize = true;
            manualUserLabel.Location = new Point(6, 36);
            manualUserCheckBox.AutoSize = true;
            manualUserCheckBox.Location = new Point(300, 39);
            manualUserCheckBox.Size = new Size(15, 14);
            disabledOperatorsLabel.AutoSize = true;
            disabledOperatorsLabel.Location = new Point(6, 70);
            operatorsPanel.AutoScroll = true;
            operatorsPanel.FlowDirection = FlowDirection.TopDown;
            operatorsPanel.WrapContents = false;
            operatorsPanel.Location = new Point(10, 100);
            operatorsPanel.Size = new Size(514, 160);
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
            loginGroupBox.ResumeLayout(false);
            loginGroupBox.PerformLayout();
            ResumeLayout(false);
        }
    }
}
