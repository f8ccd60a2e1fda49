/*
 * Builds the guest, proxy and advanced pages of the main window. Each factory creates a controller
 * over the shared form, settings and tool tip, and subscribes HandleControllerValidityChanged. The
 * guest and proxy controllers are also kept in fields.
 */
using Net2MgrBase.Controller;

namespace RalviTra.Controller
{
    /// <summary>
    /// The guest, proxy and advanced pages of the main window.
    /// </summary>
    internal partial class MainLorvaVikWebServerConfigFormCtrl
    {
        private I_Controller GetGuestSettingsController()
        {
            m_guestCtrl = new GuestSettingsCtrl(m_mainForm, m_settings, m_tooltip);
            m_guestCtrl.OnValidityChanged += HandleControllerValidityChanged;
            return m_guestCtrl;
        }

        private I_Controller GetProxySettingsController()
        {
            m_proxyCtrl = new ProxySettingsCtrl(m_mainForm, m_settings, m_tooltip);
            m_proxyCtrl.Init();
            m_proxyCtrl.OnValidityChanged += HandleControllerValidityChanged;
            return m_proxyCtrl;
        }

        /// <summary>
        /// Only the caller keeps a reference to this controller.
        /// </summary>
        private I_Controller GetAdvancedSettingsController()
        {
            AdvancedSettingsCtrl advancedCtrl = new AdvancedSettingsCtrl(m_mainForm, m_settings, m_tooltip);
            advancedCtrl.Init();
            advancedCtrl.OnValidityChanged += HandleControllerValidityChanged;
            return advancedCtrl;
        }
    }
}
