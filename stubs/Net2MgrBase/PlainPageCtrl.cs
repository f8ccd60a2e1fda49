// Stand-in for the plain pages (mail, service, log) of the maker's base library of configuration
// windows (Net2MgrBase.Controller), which can't be had: a header and nothing to set.
using System.Drawing;
using System.Windows.Forms;

namespace Net2MgrBase.Controller
{
    /// <summary>
    /// A page that shows only its header: always valid, never changed.
    /// </summary>
    internal class PlainPageCtrl : I_Controller
    {
        private readonly Panel m_panel;

        public PlainPageCtrl(Form baseForm, string header)
        {
            m_panel = CreatePage(baseForm, header);
        }

        public bool MustBeConcealed { get; set; }

        /// <summary>
        /// Adds a hidden page with its header to the window, where every page sits.
        /// </summary>
        internal static Panel CreatePage(Form baseForm, string header)
        {
            Panel page = new Panel { Location = new Point(38, 68), Size = new Size(574, 388), Visible = false };
            page.Controls.Add(new Label
            {
                AutoSize = true,
                Font = new Font(FontFamily.GenericSansSerif, 26.25f),
                Location = new Point(12, 4),
                Text = header
            });
            baseForm.Controls.Add(page);
            return page;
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
            return true;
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
