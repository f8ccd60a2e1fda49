// Stand-in for the Net2 connection page of the maker's base library of configuration windows
// (Net2MgrBase.Controller), which can't be had.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Net2MgrBase.Controller
{
    /// <summary>
    /// The Net2 connection page: server, operator id and password, and Connect. It is valid while
    /// the last connection succeeded and the check accepted the operator's level.
    /// </summary>
    public class Net2ConnectionCtrl<TDevice> : I_Controller where TDevice : Net2Device
    {
        public event BoolValueChangeHandler OnValidityChanged;

        private readonly TDevice m_device;
        private readonly Func<object, object, bool> m_checkOperator;
        private readonly Panel m_panel;
        private readonly TextBox m_serverTextBox;
        private readonly TextBox m_operatorTextBox;
        private readonly TextBox m_passwordTextBox;
        private readonly Label m_statusLabel;
        private bool m_valid;

        public Net2ConnectionCtrl(Form baseForm, TDevice device, ToolTip tooltip, Func<object, object, bool> checkOperator)
        {
            m_device = device;
            m_checkOperator = checkOperator;
            m_panel = PlainPageCtrl.CreatePage(baseForm, "Net2 Connection");
            m_serverTextBox = AddField("Server", 70, "serverTextBox");
            m_operatorTextBox = AddField("Operator id", 110, "operatorTextBox");
            m_passwordTextBox = AddField("Password", 150, "passwordTextBox");
            m_passwordTextBox.UseSystemPasswordChar = true;
            tooltip.SetToolTip(m_serverTextBox, "The path of the text file that stands for the Net2 server.");
            Button connectButton = new Button { Location = new Point(200, 190), Name = "connectButton", Size = new Size(120, 28), Text = "Connect" };
            connectButton.Click += (sender, e) => Connect();
            m_statusLabel = new Label { Location = new Point(19, 230), Name = "statusLabel", Size = new Size(530, 140) };
            m_panel.Controls.Add(connectButton);
            m_panel.Controls.Add(m_statusLabel);
        }

        public bool MustBeConcealed { get; set; }

        private TextBox AddField(string label, int top, string name)
        {
            m_panel.Controls.Add(new Label { AutoSize = true, Location = new Point(19, top + 3), Text = label });
            TextBox textBox = new TextBox { Location = new Point(200, top), Name = name, Size = new Size(350, 27) };
            m_panel.Controls.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// Connects, hands the operator's level to the check, shows the outcome and raises
        /// OnValidityChanged when the validity flips.
        /// </summary>
        private void Connect()
        {
            bool valid = false;
            try
            {
                object level = m_device.Connect(m_serverTextBox.Text.Trim(), int.Parse(m_operatorTextBox.Text.Trim()), m_passwordTextBox.Text);
                valid = m_checkOperator(this, level);
                m_statusLabel.Text = valid
                    ? "Connected."
                    : string.Format("Connected, but an operator of level {0} may not configure the web server.", level);
            }
            catch (Exception e)
            {
                m_statusLabel.Text = "Connection failed: " + e.Message;
            }
            if (valid != m_valid)
            {
                m_valid = valid;
                OnValidityChanged?.Invoke(this, valid);
            }
        }

        public void Activate()
        {
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public bool IsValid()
        {
            return m_valid;
        }

        public bool IsChanged()
        {
            return false;
        }

        public void WriteSettings()
        {
        }
    }
}
