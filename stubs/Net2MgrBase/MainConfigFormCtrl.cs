// Stand-in for the main window of the maker's base library of configuration windows
// (Net2MgrBase.Controller), which can't be had: a small working replacement with only the members
// that the program calls.
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Net2MgrBase.Controller
{
    /// <summary>
    /// The main window: the pages that SetupPanels adds, one shown at a time, with Back, Next, Save
    /// and Close below them. The window leaves room for pages that Mono's fonts scale up.
    /// </summary>
    public abstract class MainConfigFormCtrl<TSettings, TNet2>
        where TSettings : ApplicationSettingsBase, new()
        where TNet2 : Net2Device, new()
    {
        protected Form m_mainForm;
        protected TSettings m_settings;
        protected ToolTip m_tooltip;
        protected List<I_Controller> m_controllers;
        protected TNet2 m_net2;
        private int m_current;

        protected MainConfigFormCtrl()
        {
            m_settings = new TSettings();
            m_net2 = new TNet2();
            m_tooltip = new ToolTip();
            m_controllers = new List<I_Controller>();
            m_mainForm = new Form
            {
                ClientSize = new Size(750, 560),
                FormBorderStyle = FormBorderStyle.FixedSingle,
                MaximizeBox = false,
                StartPosition = FormStartPosition.CenterScreen,
                Text = "Web Server Configuration"
            };
            AddButton("Back", 38, () => MoveTo(m_current - 1, false));
            AddButton("Next", 168, MoveNext);
            AddButton("Save", 492, Save);
            AddButton("Close", 622, m_mainForm.Close);
            m_mainForm.FormClosing += HandleFormClosing;
            SetupPanels();
            m_controllers[0].Activate();
        }

        /// <summary>
        /// The main window, for the program to run.
        /// </summary>
        public Form MainForm
        {
            get { return m_mainForm; }
        }

        protected abstract void SetupPanels();

        protected virtual bool HandleCheckOperator(object sender, object operatorLevel)
        {
            return true;
        }

        protected virtual void CustomControllerValidityChanged(object sender, bool isNowValid)
        {
        }

        protected virtual void OnBeforeActivateCurrentPage(I_Controller controller, bool isNextPage)
        {
        }

        /// <summary>
        /// The handler for the pages' OnValidityChanged.
        /// </summary>
        protected void HandleControllerValidityChanged(object sender, bool isNowValid)
        {
            CustomControllerValidityChanged(sender, isNowValid);
        }

        protected I_Controller GetNet2ConnectionController()
        {
            Net2ConnectionCtrl<Net2Device> net2Ctrl = new Net2ConnectionCtrl<Net2Device>(m_mainForm, m_net2, m_tooltip, HandleCheckOperator);
            net2Ctrl.OnValidityChanged += HandleControllerValidityChanged;
            return net2Ctrl;
        }

        protected I_Controller GetMailController()
        {
            return new PlainPageCtrl(m_mainForm, "Mail");
        }

        protected I_Controller GetServiceController(bool isFreeProduct)
        {
            return new PlainPageCtrl(m_mainForm, "Service");
        }

        protected I_Controller GetLogController()
        {
            return new PlainPageCtrl(m_mainForm, "Log");
        }

        /// <summary>
        /// Shows a message over the main window and returns the answer.
        /// </summary>
        protected virtual DialogResult ShowMessage(string text, MessageBoxButtons buttons)
        {
            return MessageBox.Show(m_mainForm, text, m_mainForm.Text, buttons);
        }

        private void AddButton(string text, int left, System.Action click)
        {
            Button button = new Button { Location = new Point(left, 510), Name = text.ToLower() + "Button", Size = new Size(90, 30), Text = text };
            button.Click += (sender, e) => click();
            m_mainForm.Controls.Add(button);
        }

        private string PageName(I_Controller page)
        {
            string name = page.GetType().Name;
            return string.Format("Page {0} ({1})", m_controllers.IndexOf(page) + 1, name.Split('`')[0]);
        }

        private void MoveNext()
        {
            if (!m_controllers[m_current].IsValid())
            {
                ShowMessage(PageName(m_controllers[m_current]) + " is not valid.", MessageBoxButtons.OK);
                return;
            }
            MoveTo(m_current + 1, true);
        }

        private void MoveTo(int target, bool isNextPage)
        {
            if (target < 0 || target >= m_controllers.Count)
            {
                return;
            }
            OnBeforeActivateCurrentPage(m_controllers[target], isNextPage);
            m_controllers[m_current].DeActivate();
            m_controllers[target].Activate();
            m_current = target;
        }

        /// <summary>
        /// Writes every page into the settings and saves them, but only when every page is valid.
        /// </summary>
        private void Save()
        {
            I_Controller invalid = m_controllers.FirstOrDefault((page) => !page.IsValid());
            if (invalid != null)
            {
                ShowMessage(PageName(invalid) + " is not valid: nothing was saved.", MessageBoxButtons.OK);
                return;
            }
            foreach (I_Controller page in m_controllers)
            {
                page.WriteSettings();
            }
            m_settings.Save();
        }

        private void HandleFormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_controllers.Any((page) => page.IsChanged())
                && ShowMessage("Some changes are not saved. Close all the same?", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                e.Cancel = true;
            }
        }
    }
}
