/*
 * Supplies the page controllers for a web server configuration form. Each page controller adds its
 * own panel to the shared form, hidden until Activate. It loads values from the shared AppSettings
 * in Init, reports IsChanged and IsValid, and copies panel values back in WriteSettings. The SSL
 * page answers panel requests by registering a URL ACL or by running a root certificate,
 * application certificate and port binding sequence, asking the user through message boxes. The
 * main controller adds the pages and fills operator and role lists into the login and guest pages
 * when the Net2 connection page turns valid.
 */
using System;
using A;
using System.Windows.Forms;
using log4net;
using Net2MgrBase.Controller;
using System.Collections.Generic;
using RalviTra.Resources;
using Admin.Controls;
using LorvaVik.Certificates;

namespace RalviTra.Controller
{
    /// <summary>
    /// SSL page controller. Its validity depends on both the domain text and the outcome of the
    /// last certificate check run from the panel.
    /// </summary>
    internal class WebSSLSettingsCtrl : I_Controller
    {
        static readonly ILog m_logger = LogManager.GetLogger("WebSSLCtrl");
        private AppSettings m_settings;
        private SslSettingsPanel m_panel;

        public bool MustBeConcealed { get; set; }

        /// <summary>
        /// Starts true. IsValid can latch it to false, and only CheckCertificate with an https
        /// request assigns it again.
        /// </summary>
        private bool m_valid = true;

        /// <summary>
        /// Connects the panel's ACL and certificate requests to the handlers below, then places the
        /// panel hidden at the same location and anchors as the guest panel, so pages overlay one
        /// another.
        /// </summary>
        public WebSSLSettingsCtrl(Form baseForm, AppSettings settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel = new SslSettingsPanel(tooltip);
            m_panel.AddAclRequested(new MessageHandler(SetACL));
            m_panel.AddCertificateRequested(new MessageHandler(CheckCertificate));
            baseForm.Controls.Add(m_panel);
            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            m_panel.Visible = false;
        }

        public void Init()
        {
            string appDomain = m_settings.SSLAccessDomain;
            // With no saved domain, the panel is prefilled with the machine's local IPv4 address
            // instead of an empty field.
            if (string.IsNullOrEmpty(appDomain))
            {
                appDomain = CertificateManager.GetLocalIPv4Address();
            }
            m_panel.Domain = appDomain;
            // Each panel field is loaded from the same setting that WriteSettings later writes it
            // back to, and IsChanged compares these same pairs.
            m_panel.UseSsl = m_settings.SSLAccess;
            m_panel.UseCertificateFile = m_settings.SSLHttpAccess;
            m_panel.Port = m_settings.SSLPort;
            m_panel.CertificatePath = m_settings.ServerPort;
            m_panel.CertificatePassword = m_settings.WebSocketPath;
            m_panel.Protocol = m_settings.SSLVerificationMode;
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
            // Once false, m_valid stays false even after the domain is filled in. For example, an
            // empty domain gives false, and typing a domain still gives false until a certificate
            // check succeeds.
            if (m_valid && String.IsNullOrWhiteSpace(m_panel.Domain)) m_valid = false;
            return m_valid;
        }

        public bool IsChanged()
        {
            // The domain is compared ignoring case, so "Host" against "host" counts as unchanged.
            // The other fields need an exact match.
            return
                !m_settings.SSLAccessDomain.Equals(m_panel.Domain, StringComparison.OrdinalIgnoreCase) ||
                m_settings.SSLAccess != m_panel.UseSsl ||
                m_settings.SSLHttpAccess != m_panel.UseCertificateFile ||
                m_settings.SSLPort != m_panel.Port ||
                !m_settings.ServerPort.Equals(m_panel.CertificatePath) ||
                !m_settings.WebSocketPath.Equals(m_panel.CertificatePassword) ||
                m_settings.SSLVerificationMode != m_panel.Protocol ;
        }

        /// <summary>
        /// Copies values without checking them, so the caller is expected to consult IsValid first.
        /// </summary>
        public void WriteSettings()
        {
            m_settings.SSLAccessDomain = m_panel.Domain;
            m_settings.SSLAccess = m_panel.UseSsl;
            m_settings.SSLHttpAccess = m_panel.UseCertificateFile;
            m_settings.SSLPort = m_panel.Port;
            m_settings.ServerPort = m_panel.CertificatePath;
            m_settings.WebSocketPath = m_panel.CertificatePassword;
            m_settings.SSLVerificationMode = m_panel.Protocol;
        }

        private void SetACL(object sender, string domain, int port, bool isHttps)
        {
            String scheme = (isHttps) ? "https" : "http";
            String url = String.Format("{0}://+:{1}/ ", scheme, port);
            try
            {
                int result = NetshRunner.AddUrlAcl(url);
                String explanation;
                // An exit code of 0 is reported as success. Any other code is formatted into a
                // warning so the user sees the number.
                if (result == 0)
                {
                    explanation = Lang.aclAdded;
                    MessageBox.Show(explanation, Lang.message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    explanation = String.Format(Lang.netshExitCode, result);
                    MessageBox.Show(explanation, Lang.error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                m_logger.DebugFormat("SetACL result: '{0}', text: '{1}'.", result, explanation);
            }
            catch (Exception e)
            {
                // Exceptions are logged and shown but not rethrown, so the panel handler never
                // sees the failure.
                m_logger.ErrorFormat("SetACL failed with message: '{0}'.", e.Message);
                MessageBox.Show(Lang.setACLFailed+e.Message, Lang.error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Only https requests run the certificate sequence. An http request leaves m_valid and the
        /// panel output untouched.
        /// </summary>
        private void CheckCertificate(object sender, string ipOrDomain, int port, bool isHttps)
        {
            if (isHttps)
            {
                m_valid = HandleCertificate(port, ipOrDomain);
                m_logger.DebugFormat("CheckCertificate() results: '{0}'.", m_panel.ResultText);
            }
        }

        /// <summary>
        /// Runs the root, application and binding steps in that order and stops at the first one
        /// that returns false, after appending its message. Any exception from CertificateManager
        /// is caught here and turned into false. An empty or whitespace domain returns before a
        /// manager is created.
        /// </summary>
        private bool HandleCertificate(int sslPort, String appDomain)
        {
            if (String.IsNullOrWhiteSpace(appDomain))
            {
                m_panel.AppendResult(Lang.invalidDomain);
                return false;
            }
            // Progress text is appended to the panel's result area, which CheckCertificate then
            // logs as ResultText.
            m_panel.AppendResult("Start..");

            try
            {
                CertificateManager certificateManager = new CertificateManager(sslPort,appDomain);
                if (!HandleRootCertificate(certificateManager))
                {
                    m_panel.AppendResult(Lang.rootCertificateCreationFailed);
                    return false;
                }

                if (!HandleApplicationCertificate(certificateManager))
                {
                    m_panel.AppendResult(Lang.appCertificateCreationFailed);
                    return false;
                }

                if (!HandleBindCertificateToPort(certificateManager))
                {
                    m_panel.AppendResult(Lang.bindCertificateFailed);
                    return false;
                }

                // The success box appears only after all three steps have returned true.
                ReportSuccessfullCertificateCreation();
            }
            catch (Exception e)
            {
                m_panel.AppendResult(Lang.exceptionError + Environment.NewLine);
                m_panel.AppendResult(e.Message + Environment.NewLine);
                // Adds the application base directory to the exception report on the panel.
                m_panel.AppendResult(String.Format(Lang.currentDir, AppDomain.CurrentDomain.BaseDirectory));
                return false;
            }
            return true;
        }

        /// <summary>
        /// When a certificate exists, Yes removes and recreates it, No keeps it and still succeeds,
        /// and Cancel or closing the box returns false. With no certificate, one is created. Errors
        /// inside the manager calls reach HandleCertificate as exceptions rather than as false.
        /// </summary>
        private bool HandleApplicationCertificate(CertificateManager certificateManager)
        {
            bool success = true;
            if (certificateManager.HasAppCertificate())
            {
                var result = AskPermissionToRemoveCertificate();
                if (result == DialogResult.Yes)
                {
                    m_panel.AppendResult(Lang.removingAppCertficate);
                    certificateManager.RemoveAppCertificates();

                    m_panel.AppendResult(Lang.creatingAppCertificate);
                    m_panel.AppendResult(Lang.storingAppCertificate);
                    certificateManager.CreateAppCertificate();
                }
                else if (result == DialogResult.No)
                {
                    m_panel.AppendResult(Lang.usingExistingCertificate);
                }
                else
                {
                    success = false;
                }
            }
            else // app certificate does NOT exist
            {
                m_panel.AppendResult(Lang.creatingAppCertificate);
                m_panel.AppendResult(Lang.storingAppCertificate);
                certificateManager.CreateAppCertificate();
            }
            return success;
        }

        /// <summary>
        /// A binding that exists and is current is left alone and succeeds. An outdated binding is
        /// replaced only on Yes, while No and Cancel both return false, unlike the two certificate
        /// steps where No keeps the existing item. A port with no binding is bound directly. A
        /// false result from BindAppCertificate also returns false.
        /// </summary>
        private bool HandleBindCertificateToPort(CertificateManager certificateManager)
        {
            bool success = true;
            if (certificateManager.IsSslBound())
            {
                if (certificateManager.IsSslCertificateCurrent())
                {
                    m_panel.AppendResult(Lang.sslPortIsBound);
                }
                else if (AskPermissionToRemoveBoundCertificate() == DialogResult.Yes)
                {
                    m_panel.AppendResult(Lang.replacingBoundCertificate);
                    certificateManager.UnbindSsl();

                    m_panel.AppendResult(Lang.bindingCertificate);
                    if (!certificateManager.BindAppCertificate())
                    {
                        m_panel.AppendResult(Lang.failedToBind);
                        success = false;
                    }
                }
                else
                {
                    success = false;
                }
            }
            else
            {
                m_panel.AppendResult(Lang.bindingCertificate);
                if (!certificateManager.BindAppCertificate())
                {
                    m_panel.AppendResult(Lang.failedToBind);
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Same three-way pattern as the application step. Yes removes, recreates and stores, No
        /// keeps the existing root and succeeds, and Cancel returns false. A missing root is always
        /// created and stored.
        /// </summary>
        private bool HandleRootCertificate(CertificateManager certificateManager)
        {
            bool success = true;
            if (certificateManager.HasRootCertificate())
            {
                var result = AskPermissionToRemoveRootCertificate();
                if (result == DialogResult.Yes)
                {
                    m_panel.AppendResult(Lang.removingRootCertificate);
                    certificateManager.RemoveRootCertificates();

                    m_panel.AppendResult(Lang.creatingRootCertificate);
                    certificateManager.CreateRootCertificate();

                    m_panel.AppendResult(Lang.storingRootCertificate);
                    certificateManager.ImportAppCertificate();
                }
                else if (result == DialogResult.No)
                {
                    m_panel.AppendResult(Lang.usingRootCertificate);
                }
                else
                {
                    success = false;
                }
            }
            else // root certificate dos NOT exist
            {
                m_panel.AppendResult(Lang.creatingRootCertificate);
                certificateManager.CreateRootCertificate();
                m_panel.AppendResult(Lang.storingRootCertificate);
                certificateManager.ImportAppCertificate();
            }
            return success;
        }


        /// <summary>
        /// Each prompt uses YesNoCancel, so callers must handle three outcomes.
        /// </summary>
        private DialogResult AskPermissionToRemoveRootCertificate()
        {
            return MessageBox.Show(Lang.removeRootCertificateFirst, Lang.confirm, MessageBoxButtons.YesNoCancel);
        }

        private DialogResult AskPermissionToRemoveCertificate()
        {
            return MessageBox.Show(Lang.removeAppCertificateFirst, Lang.confirm, MessageBoxButtons.YesNoCancel);
        }

        private DialogResult AskPermissionToRemoveBoundCertificate()
        {
            return MessageBox.Show(Lang.portIsBoundReplace, Lang.confirm, MessageBoxButtons.YesNoCancel);
        }

        /// <summary>
        /// The returned result is not read by HandleCertificate.
        /// </summary>
        private DialogResult ReportSuccessfullCertificateCreation()
        {
            return MessageBox.Show(Lang.certificateCreationSuccessful, Lang.message, MessageBoxButtons.OK);
        }
    }

    /// <summary>
    /// Guest access page controller. Its validity is computed on every panel change and announced
    /// only when it flips.
    /// </summary>
    internal class GuestSettingsCtrl : I_Controller
    {
        static readonly ILog m_logger = LogManager.GetLogger("GuestSettingsCtrl");

        private AppSettings m_settings;
        private GuestSettingsPanel m_panel;

        /// <summary>
        /// Reads the live panel state rather than the saved settings, so the proxy page receives an
        /// unsaved choice.
        /// </summary>
        public bool GuestAllowed
        {
            get { return m_panel.GetAllowed(); }
        }

        public bool MustBeConcealed { get; set; }
        public event BoolValueChangeHandler OnValidityChanged;

        /// <summary>
        /// Starts true and changes only in HandleSelectionChanged, so the page counts as valid
        /// until the panel first reports a change.
        /// </summary>
        private bool m_valid = true;

        public GuestSettingsCtrl(Form baseForm, AppSettings settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel = new GuestSettingsPanel(tooltip);
            baseForm.Controls.Add(m_panel);
            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_panel.Visible = false;
            m_panel.AddSettingsChanged(new EventHandler(HandleSelectionChanged));
        }

        /// <summary>
        /// The main controller calls this after setting Operators and Roles, so the saved ids are
        /// applied to populated lists.
        /// </summary>
        public void Init()
        {
            m_panel.SetAllowed(m_settings.Guest);
            m_panel.SetOperatorId(m_settings.OperatorID);
            m_panel.SetRoleId(m_settings.GuestProfile);
        }

        /// <summary>
        /// Write-only. Items go straight to the panel, and the controller keeps no copy.
        /// </summary>
        public List<AccessEntry> Operators { set { m_panel.SetOperatorItems(value); } }

        public List<AccessEntry> Roles { set { m_panel.SetRoleItems(value); } }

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
            return
                m_settings.Guest != m_panel.GetAllowed() ||
                m_settings.OperatorID != m_panel.GetOperatorId() ||
                m_settings.GuestProfile != m_panel.GetRoleId();
        }

        public void WriteSettings()
        {
            m_settings.Guest = m_panel.GetAllowed();
            m_settings.OperatorID = m_panel.GetOperatorId();
            m_settings.GuestProfile = m_panel.GetRoleId();
        }

        /// <summary>
        /// The page becomes invalid only when guest access is on and both the role id and the
        /// operator id are negative. For example, allowed with role -1 and operator 5 stays valid,
        /// while allowed with both at -1 is invalid.
        /// </summary>
        private void HandleSelectionChanged(object sender, EventArgs e)
        {
            bool isNowValid = true;
            if (m_panel.GetAllowed() && m_panel.GetRoleId()<0 && m_panel.GetOperatorId()<0)
            {
                isNowValid = false;
            }
            // Raising the event only on a transition means repeated edits that keep the same
            // validity do not notify listeners again.
            if (isNowValid != m_valid)
            {
                m_valid = isNowValid;
                OnValidityChanged?.Invoke(this, m_valid);
            }
        }

    }

    internal partial class MainLorvaVikWebServerConfigFormCtrl : MainConfigFormCtrl<AppSettings, EntryListProvider>
    {
        /// <summary>
        /// Kept as fields so that Net2 data and page-change handling can reach these controllers
        /// after setup.
        /// </summary>
        private GuestSettingsCtrl m_guestCtrl;
        private LoginSettingsCtrl m_loginCtrl;
        private ProxySettingsCtrl m_proxyCtrl;
        /// <summary>
        /// Fixed at true and passed to the service controller.
        /// </summary>
        private bool isFreeProduct = true;

        public MainLorvaVikWebServerConfigFormCtrl() : base()
        {
            m_mainForm.Icon = AppIcons.PrimaryIcon();
        }

        /// <summary>
        /// Adds the page controllers in this order. The SSL controller is initialised as soon as it
        /// is created, while login and guest initialisation waits for PerformNet2DependantActions.
        /// </summary>
        protected override void SetupPanels()
        {
            m_controllers.Add(GetNet2ConnectionController());
            m_controllers.Add(GetWebSSLSettingsController());
            m_controllers.Add(GetGuestSettingsController());
            m_controllers.Add(GetLoginSettingsController());
            m_controllers.Add(GetProxySettingsController());
            m_controllers.Add(GetAdvancedSettingsController());
            m_controllers.Add(GetMailController());
            m_controllers.Add(GetServiceController(isFreeProduct));
            m_controllers.Add(GetLogController());
        }

        private I_Controller GetWebSSLSettingsController()
        {
            WebSSLSettingsCtrl sslCtrl = new WebSSLSettingsCtrl(m_mainForm, m_settings, m_tooltip);
            sslCtrl.Init();
            return sslCtrl;
        }

        private I_Controller GetLoginSettingsController()
        {
            // Stored in m_loginCtrl so PerformNet2DependantActions can fill its operator list
            // later.
            m_loginCtrl = new LoginSettingsCtrl(m_mainForm, m_settings, m_tooltip);
            return m_loginCtrl;
        }

        protected override bool HandleCheckOperator(object sender, object operatorLevel)
        {
            // True only when the level is a boxed int equal to 0. A long 0 or the string "0" gives
            // false because the exact type is compared.
            return operatorLevel.GetType() == typeof(int) && ((int)operatorLevel) == 0;
        }

        protected override void CustomControllerValidityChanged(object sender, bool isNowValid)
        {
            // Exact type comparison, so only this generic instantiation triggers the actions, not
            // a subclass. A change to invalid does nothing.
            if (sender.GetType() == typeof(Net2MgrBase.Controller.Net2ConnectionCtrl<Net2Device>))
            {
                if (isNowValid)
                {
                    PerformNet2DependantActions();
                }
            }
        }

        private void PerformNet2DependantActions()
        {
            // The same sorted list object is given to both the login and guest pages.
            List<AccessEntry> list = m_net2.GetSortedEntries();
            m_loginCtrl.Operators = list;
            m_guestCtrl.Operators = list;
            // Lists are set before the Init calls, because Init applies the saved operator and
            // role ids to the panels.
            m_guestCtrl.Roles=m_net2.GetRoleList();
            m_guestCtrl.Init();
            m_loginCtrl.Init();
        }

        protected override void OnBeforeActivateCurrentPage(I_Controller controller, bool isNextPage)
        {
            // The guest flag is copied only when moving forward onto the proxy page. Going back
            // onto it leaves the proxy page's value unchanged.
            if (controller == m_proxyCtrl && isNextPage)
            {
                m_proxyCtrl.GuestAllowed = m_guestCtrl.GuestAllowed;
            }
        }
    }
}
