namespace RalviTra.Controller
{

    using A;
    using Admin.Controls;
    using log4net;
    using Net2MgrBase.Controller;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// Keeps the login settings panel in step with its settings. Unlike the other controllers, it
    /// registers no change handler and raises no validity event.
    /// </summary>
    class LoginSettingsCtrl : I_Controller
    {
        #region Members

        // Controller Settings
        private static readonly ILog
            m_logger = LogManager.GetLogger("LoginSettingsCtrl");

        // Settings object
        private AppSettings m_settings;

        // Main panel
        private LoginSettingsPanel m_panel;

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
        /// Never changed in this class, so IsValid always reports true.
        /// </summary>
        private Boolean m_valid = true;

        #endregion

        /// <summary>
        /// Constructor of the login settings controller
        /// </summary>
        /// <param name="baseForm"></param>
        public LoginSettingsCtrl(Form baseForm,
                                 AppSettings settings,
                                 ToolTip tooltip)
        {
            // Initialization
            m_settings = settings;

            // Create panel
            m_panel = new LoginSettingsPanel(tooltip);

            // register as a dialog
            baseForm.Controls.Add(m_panel);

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

        /// <summary>
        /// Selected IDs are applied from a text value. Set Operators first so that the checks for
        /// those IDs exist.
        /// </summary>
        public void Init()
        {
            // Init the guest operator
            m_panel.SetManualUserEnabled(m_settings.ManualUserEnabled);
            // Init Disabled Operators
            m_panel.SetSelectedIds(m_settings.DisabledOperatorIds);
        }

        /// <summary>
        /// Rebuilds the operator check list from the given entries.
        /// </summary>
        public List<AccessEntry> Operators
        {
            set
            {
                m_panel.BuildOperatorChecks(value);
            }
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

        public bool IsValid()
        {
            return m_valid;
        }

        public bool IsChanged()
        {
            // The selected IDs are compared as text, so a different order or format of the same
            // IDs counts as a change.
            return m_settings.ManualUserEnabled !=
                    m_panel.IsManualUserEnabled()
                ||
                    m_settings.DisabledOperatorIds !=
                    m_panel.GetSelectedIdsText();
        }

        /// <summary>
        /// Writes back the manual user flag and the selected IDs text. Saving is left to the
        /// caller.
        /// </summary>
        public void WriteSettings()
        {
            m_settings.ManualUserEnabled = (
                m_panel.IsManualUserEnabled()
            );
            m_settings.DisabledOperatorIds = (
                m_panel.GetSelectedIdsText()
            );
        }
    }

}
