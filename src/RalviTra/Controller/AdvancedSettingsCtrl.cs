namespace RalviTra.Controller
{
    using Admin.Controls;
    using log4net;
    using Net2MgrBase.Controller;
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// Keeps the advanced settings panel in step with one value from AppSettings. The panel is
    /// added to the base form hidden until Activate is called.
    /// </summary>
    class AdvancedSettingsCtrl : I_Controller
    {
        #region Events
        public event BoolValueChangeHandler
            OnValidityChanged;
        #endregion
        #region Members

        // Controller Settings
        private static readonly ILog
            m_logger = LogManager.GetLogger("AdvancedSettingsCtrl");

        // Settings object
        private AppSettings m_settings;

        // Main panel
        private AdvancedSettingsPanel m_panel;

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

        /// <summary>
        /// Constructor of the advanced settings controller
        /// </summary>
        /// <param name="baseForm"></param>
        public AdvancedSettingsCtrl(Form baseForm,
                                    AppSettings settings,
                                    ToolTip tooltip)
        {
            // Initialization
            m_settings = settings;

            // Create panel
            m_panel = new AdvancedSettingsPanel(tooltip);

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

        /// <summary>
        /// Loads the saved value into the panel. Call it after construction and before comparing
        /// with IsChanged.
        /// </summary>
        public void Init()
        {
            m_panel.SetIgnoreExtensions(m_settings.WebSocketIgnoreExtensions);
        }

        #region Interface Implementation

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
        /// There is nothing to validate in this panel, so it is always valid.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Compares the saved value with the panel value using the != operator, so the result
        /// depends on that type's equality.
        /// </summary>
        public bool IsChanged()
        {
            return m_settings.WebSocketIgnoreExtensions !=
                   m_panel.GetIgnoreExtensions();
        }

        /// <summary>
        /// Writes the panel value back into the settings. Persisting the settings is left to the
        /// caller.
        /// </summary>
        public void WriteSettings()
        {
            m_settings.WebSocketIgnoreExtensions = (
                m_panel.GetIgnoreExtensions()
            );
        }
        #endregion

        private void HandleSomeChanged(
                Object sender,
                EventArgs e)
        {
            // Any edit re-raises validity, which here is always true.
            OnValidityChanged?.Invoke(this, IsValid());
        }
    }
}
