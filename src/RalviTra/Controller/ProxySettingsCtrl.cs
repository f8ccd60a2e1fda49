/*
 * Connects a proxy-settings panel to a shared AppSettings object. The constructor creates the
 * panel, adds it hidden to the form at a fixed anchored position, and routes panel changes to
 * HandleSomeChanged. Init copies eight settings into the panel; IsChanged compares the same eight
 * with the panel, and WriteSettings copies them back. Init must therefore run first, or the
 * comparisons and writes use whatever the panel held initially. IsValid only constrains the fields
 * when the proxy is enabled.
 */
namespace RalviTra.Controller
{
    using Admin.Controls;
    using log4net;
    using Net2MgrBase.Controller;
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    class ProxySettingsCtrl : I_Controller
    {
        #region Events
        /// <summary>
        /// Raised on every panel change with the freshly computed validity, not only when validity
        /// flips.
        /// </summary>
        public event BoolValueChangeHandler
            OnValidityChanged;
        #endregion
        #region Members

        // Controller Settings
        private static readonly ILog
            m_logger = LogManager.GetLogger("ProxySettingsCtrl");

        // Settings object
        private AppSettings m_settings;

        // Main panel
        private ProxySettingsPanel m_panel;

        #endregion
        #region Properties

        /// <summary>
        /// Flag whether the contents of this controller have limited
        /// visibility for management operators.
        /// E.g. the component is hidden or merely  concealed by
        /// extraordinary passwords.
        /// </summary>
        public Boolean MustBeConcealed { get; set; }

        #endregion
        #region Members

        /// <summary>
        /// Holds the last result computed by IsValid; it starts as true.
        /// </summary>
        private Boolean m_valid = true;

        #endregion

        /// <summary>
        /// Constructor of the proxy settings controller
        /// </summary>
        /// <param name="baseForm"></param>
        public ProxySettingsCtrl(Form baseForm,
                                 AppSettings settings,
                                 ToolTip tooltip)
        {
            // Initialization
            m_settings = settings;

            // Create panel
            m_panel = new ProxySettingsPanel(tooltip);

            // register as a dialog
            baseForm.Controls.Add(m_panel);

            // register event handler
            m_panel.AddChanged(
                new EventHandler(
                    HandleSomeChanged));

            // Position
            m_panel.Location = new Point(38, 68);

            // Resizing
            m_panel.Anchor = AnchorStyles.Top |
                                       AnchorStyles.Bottom |
                                       AnchorStyles.Left |
                                       AnchorStyles.Right;

            // Finally hide dialog
            m_panel.Visible = false;
        }

        public void Init()
        {
            // Init the proxy connection settings
            m_panel.SetProxyEnabled(m_settings.ProxyEnabled);
            m_panel.SetProxyAddress(m_settings.ProxyAddress);
            m_panel.SetProxyPort(m_settings.ProxyPort);
            m_panel.SetProxySecure(m_settings.ProxySecure);
            m_panel.SetProxySecret(m_settings.ProxySecret);
            m_panel.SetLoginDisabled(m_settings.ProxyLoginDisabled);
            m_panel.SetM2mDisabled(m_settings.ProxyM2mDisabled);
            m_panel.SetGuestsAllowed(m_settings.ProxyGuestsAllowed);
        }

        public void Activate()
        {
            // First show dialog
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        /// <summary>
        /// Write-only: forwards to SetGuestsEnabled, a different panel call from SetGuestsAllowed
        /// in Init, and is read by neither IsChanged nor WriteSettings.
        /// </summary>
        public Boolean GuestAllowed
        {
            set
            {
                m_panel.SetGuestsEnabled(value);
            }
        }

        public bool IsValid()
        {
            if (m_panel.GetProxyEnabled())
            {
                // If this connection type is used it
                // requires to have substantial field filled!
                m_valid = !string.IsNullOrWhiteSpace(m_panel.GetProxyAddress()) &&
                          !string.IsNullOrWhiteSpace(m_panel.GetProxySecret());
            }
            else
            {
                // Proxy connection disabled, fields are ignored
                m_valid = true;
            }
            return m_valid;
        }

        /// <summary>
        /// True as soon as any of the eight pairs differs; string comparisons use value equality,
        /// so only a real text change counts.
        /// </summary>
        public bool IsChanged()
        {
            return m_settings.ProxyEnabled !=
                    m_panel.GetProxyEnabled()
                ||
                m_settings.ProxyAddress !=
                    m_panel.GetProxyAddress()
                ||
                m_settings.ProxyPort !=
                    m_panel.GetProxyPort()
                ||
                m_settings.ProxySecure !=
                    m_panel.GetProxySecure()
                ||
                m_settings.ProxySecret !=
                    m_panel.GetProxySecret()
                ||
                m_settings.ProxyLoginDisabled !=
                    m_panel.GetLoginDisabled()
                ||
                m_settings.ProxyM2mDisabled !=
                    m_panel.GetM2mDisabled()
                ||
                m_settings.ProxyGuestsAllowed !=
                   m_panel.GetGuestsAllowed();
        }

        /// <summary>
        /// Copies all eight values whether or not IsValid currently holds; callers decide whether
        /// to check validity first.
        /// </summary>
        public void WriteSettings()
        {
            m_settings
                .ProxyEnabled = (
                    m_panel.GetProxyEnabled()
                );
            m_settings
                .ProxyAddress = (
                    m_panel.GetProxyAddress()
                );
            m_settings
                .ProxyPort = (
                    m_panel.GetProxyPort()
                );
            m_settings
                .ProxySecure = (
                    m_panel.GetProxySecure()
                );
            m_settings
                .ProxySecret = (
                    m_panel.GetProxySecret()
                );
            m_settings
                .ProxyLoginDisabled = (
                    m_panel.GetLoginDisabled()
                );
            m_settings
                .ProxyM2mDisabled = (
                    m_panel.GetM2mDisabled()
                );
            m_settings
                .ProxyGuestsAllowed = (
                    m_panel.GetGuestsAllowed()
                );
        }

        #region Event Handler

        private void HandleSomeChanged(
                Object sender,
                EventArgs e)
        {
            // Calling IsValid here also refreshes m_valid before subscribers see the value.
            OnValidityChanged?.Invoke(this, IsValid());
        }
        #endregion
    }

}
