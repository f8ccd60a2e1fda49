/*
 * Tests each page's controller on its own: it is built on a bare form over an AppSettings object,
 * loaded with Init, edited through its panel's setters, and checked through IsValid, IsChanged,
 * OnValidityChanged and WriteSettings. The guest and login tests set their operators and roles as
 * AccessEntry lists before Init. A subclass of the password dialog feeds keys straight to
 * ProcessCmdKey to see which key gives OK. The assembly attribute makes every test class of the
 * assembly run one at a time rather than in parallel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using System.Windows.Forms;
using A;
using Admin.Controls;
using LorvaVik.Certificates;
using RalviTra.Controller;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorvaVikWebServerConfig.Tests
{
    /// <summary>
    /// Each page's controller as the main window builds it: on a form, over the settings.
    /// </summary>
    public class PageTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own form, settings and
        /// validity list.
        /// </summary>
        private readonly Form form = new Form();
        private readonly AppSettings settings = new AppSettings();
        /// <summary>
        /// Each value that OnValidityChanged passes, in order, for the tests that subscribe.
        /// </summary>
        private readonly List<bool> validity = new List<bool>();

        public void Dispose()
        {
            form.Dispose();
        }

        private T Panel<T>() where T : Control
        {
            // The controller adds its panel straight to the form, so only the form's direct
            // children are searched.
            return form.Controls.OfType<T>().Single();
        }

        [Fact]
        public void ProxyPageLoadsComparesAndWritesEveryField()
        {
            settings.ProxyEnabled = true;
            settings.ProxyAddress = "proxy.example";
            settings.ProxyPort = 8081;
            settings.ProxySecure = false;
            settings.ProxySecret = "secret";
            settings.ProxyLoginDisabled = false;
            settings.ProxyM2mDisabled = false;
            settings.ProxyGuestsAllowed = false;
            ProxySettingsCtrl ctrl = new ProxySettingsCtrl(form, settings, new ToolTip());
            // Init loads the eight settings into the panel, and right after it nothing counts as
            // changed.
            ctrl.Init();
            ProxySettingsPanel panel = Panel<ProxySettingsPanel>();
            Assert.False(ctrl.IsChanged());

            panel.SetProxyAddress("other.example");
            panel.SetProxyPort(9000);
            panel.SetProxySecure(true);
            panel.SetProxySecret("new secret");
            panel.SetLoginDisabled(true);
            panel.SetM2mDisabled(true);
            panel.SetGuestsAllowed(true);
            Assert.True(ctrl.IsChanged());
            ctrl.WriteSettings();

            // ProxyEnabled stays true because the panel never touched it; the other seven fields
            // take the panel's values.
            Assert.Equal(new object[] { true, "other.example", 9000, true, "new secret", true, true, true },
                new object[] { settings.ProxyEnabled, settings.ProxyAddress, settings.ProxyPort, settings.ProxySecure,
                    settings.ProxySecret, settings.ProxyLoginDisabled, settings.ProxyM2mDisabled, settings.ProxyGuestsAllowed });
            // After WriteSettings the panel and the settings agree again, so IsChanged is false.
            Assert.False(ctrl.IsChanged());
        }

        [Fact]
        public void ProxyPageNeedsAddressAndSecretOnlyWhileEnabled()
        {
            settings.ProxyEnabled = false;
            settings.ProxyAddress = "";
            settings.ProxySecret = "";
            ProxySettingsCtrl ctrl = new ProxySettingsCtrl(form, settings, new ToolTip());
            ctrl.OnValidityChanged += (sender, valid) => validity.Add(valid);
            ctrl.Init();
            ProxySettingsPanel panel = Panel<ProxySettingsPanel>();
            // While the proxy is disabled, an empty address and an empty secret are accepted.
            Assert.True(ctrl.IsValid());

            panel.SetProxyEnabled(true);
            // Enabling the proxy flips the page to invalid and raises false.
            Assert.False(validity.Last());
            panel.SetProxyAddress("proxy.example");
            // An address without a secret is still invalid.
            Assert.False(ctrl.IsValid());
            panel.SetProxySecret("   ");
            // A secret made only of spaces counts as empty.
            Assert.False(validity.Last());
            panel.SetProxySecret("secret");
            Assert.True(validity.Last());
            panel.SetProxyAddress(" ");
            // A blank address makes the page invalid again.
            Assert.False(validity.Last());
            panel.SetProxyEnabled(false);
            // Disabling makes the page valid whatever the address and secret hold.
            Assert.True(validity.Last());
        }

        [Fact]
        public void GuestPageNeedsAnOperatorOrARoleWhenAllowedAndRoundTripsTheIds()
        {
            settings.Guest = false;
            settings.OperatorID = -1;
            settings.GuestProfile = -1;
            GuestSettingsCtrl ctrl = new GuestSettingsCtrl(form, settings, new ToolTip());
            ctrl.OnValidityChanged += (sender, valid) => validity.Add(valid);
            ctrl.Operators = new List<AccessEntry> { new AccessEntry(4, "Ann"), new AccessEntry(9, "Bob") };
            ctrl.Roles = new List<AccessEntry> { new AccessEntry(3, "Visitors") };
            ctrl.Init();
            GuestSettingsPanel panel = Panel<GuestSettingsPanel>();

            panel.SetAllowed(true);
            // One event per flip: allowing guests with no operator (-1) and no role (-1) turns the
            // page invalid.
            Assert.Equal(new[] { false }, validity);
            Assert.False(ctrl.IsValid());
            panel.SetRoleId(3);
            Assert.Equal(new[] { false, true }, validity);
            panel.SetRoleId(-1);
            panel.SetOperatorId(9);
            // Clearing the role before choosing operator 9 passes through an invalid state, so
            // both false and true are raised.
            Assert.Equal(new[] { false, true, false, true }, validity);

            ctrl.WriteSettings();
            // Guest, operator id and role id are written as the panel holds them, and -1 stays as
            // the empty role.
            Assert.Equal(new object[] { true, 9, -1 }, new object[] { settings.Guest, settings.OperatorID, settings.GuestProfile });
            settings.OperatorID = 12;
            settings.GuestProfile = 3;
            ctrl.Init();
            // Operator 12 is not among the operators (4 and 9), so the panel shows -1, while role
            // 3 is found.
            Assert.Equal(-1, panel.GetOperatorId());
            Assert.Equal(3, panel.GetRoleId());
            // The panel's -1 now differs from the stored 12, so the page counts as changed right
            // after Init.
            Assert.True(ctrl.IsChanged());
        }

        [Fact]
        public void LoginPageChecksFollowTheOperatorsAndRoundTripTheDisabledIds()
        {
            settings.ManualUserEnabled = false;
            settings.DisabledOperatorIds = "4,15";
            LoginSettingsCtrl ctrl = new LoginSettingsCtrl(form, settings, new ToolTip());
            ctrl.Operators = new List<AccessEntry> { new AccessEntry(4, "Ann"), new AccessEntry(8, "Bob"), new AccessEntry(15, "Cid") };
            ctrl.Init();
            LoginSettingsPanel panel = Panel<LoginSettingsPanel>();
            // Skip(1) passes over the panel's first check box; the rest give one per operator, in
            // list order.
            List<CheckBox> checks = ControlTree.Descendants<CheckBox>(panel).Skip(1).ToList();
            Assert.Equal(new[] { "Ann", "Bob", "Cid" }, checks.Select((check) => check.Text));
            // Ann (4) and Cid (15) are checked because their ids are in DisabledOperatorIds; Bob
            // (8) is not.
            Assert.Equal(new[] { true, false, true }, checks.Select((check) => check.Checked));
            Assert.Equal("4,15", panel.GetSelectedIdsText());
            Assert.False(ctrl.IsChanged());

            checks[1].Checked = true;
            Assert.True(ctrl.IsChanged());
            ctrl.WriteSettings();
            // After Bob is checked, the ids are written in operator order, comma separated without
            // spaces.
            Assert.Equal("4,8,15", settings.DisabledOperatorIds);

            panel.SetSelectedIds("15, 99");
            // 99 names no operator and is dropped, and the space after the comma is accepted.
            Assert.Equal("15", panel.GetSelectedIdsText());
            ctrl.Operators = new List<AccessEntry> { new AccessEntry(8, "Bob") };
            // Replacing Operators rebuilds the checks at once, with no call to Init.
            Assert.Equal(new[] { "Bob" }, ControlTree.Descendants<CheckBox>(panel).Skip(1).Select((check) => check.Text));
            // 15 now belongs to no operator and Bob was never selected, so nothing is left.
            Assert.Equal("", panel.GetSelectedIdsText());
        }

        [Fact]
        public void AdvancedPageRaisesValidityOnAnEditAndWritesIt()
        {
            settings.WebSocketIgnoreExtensions = false;
            AdvancedSettingsCtrl ctrl = new AdvancedSettingsCtrl(form, settings, new ToolTip());
            ctrl.OnValidityChanged += (sender, valid) => validity.Add(valid);
            ctrl.Init();
            Assert.False(ctrl.IsChanged());

            Panel<AdvancedSettingsPanel>().SetIgnoreExtensions(true);
            // The page raises true on an edit even though its validity was never false.
            Assert.Equal(new[] { true }, validity);
            Assert.True(ctrl.IsChanged());
            ctrl.WriteSettings();
            Assert.True(settings.WebSocketIgnoreExtensions);
        }

        [Fact]
        public void HttpsPageStartsOnTheLocalAddressAndWritesEveryValue()
        {
            settings.SSLAccessDomain = "";
            settings.SSLAccess = true;
            settings.SSLHttpAccess = false;
            settings.SSLPort = 6443;
            settings.ServerPort = "";
            settings.WebSocketPath = "";
            settings.SSLVerificationMode = SslProtocols.Tls11 | SslProtocols.Tls12;
            WebSSLSettingsCtrl ctrl = new WebSSLSettingsCtrl(form, settings, new ToolTip());
            ctrl.Init();
            SslSettingsPanel panel = Panel<SslSettingsPanel>();
            // An empty SSLAccessDomain makes the panel start on the machine's local IPv4 address.
            Assert.Equal(CertificateManager.GetLocalIPv4Address(), panel.Domain);
            Assert.Equal(SslProtocols.Tls11 | SslProtocols.Tls12, panel.Protocol);

            panel.Domain = "Web.Example";
            panel.UseSsl = false;
            panel.Port = 7000;
            panel.Protocol = SslProtocols.Tls12;
            panel.UseCertificateFile = true;
            panel.CertificatePath = "server.pfx";
            panel.CertificatePassword = "pass";
            ctrl.WriteSettings();

            // The pairs follow the settings as the controller writes them: UseCertificateFile goes
            // to SSLHttpAccess, CertificatePath to ServerPort and CertificatePassword to
            // WebSocketPath.
            Assert.Equal(new object[] { "Web.Example", false, 7000, SslProtocols.Tls12, true, "server.pfx", "pass" },
                new object[] { settings.SSLAccessDomain, settings.SSLAccess, settings.SSLPort, settings.SSLVerificationMode,
                    settings.SSLHttpAccess, settings.ServerPort, settings.WebSocketPath });
            panel.Domain = "web.example";
            // The domain differs from what was written only in case, and that does not count as a
            // change.
            Assert.False(ctrl.IsChanged());
        }

        [Fact]
        public void HttpsPageSwitchesPortsWithTheModeAndFallsBackToTheFirstProtocol()
        {
            settings.SSLAccessDomain = "web.example";
            settings.SSLVerificationMode = SslProtocols.Tls | SslProtocols.Tls12;
            WebSSLSettingsCtrl ctrl = new WebSSLSettingsCtrl(form, settings, new ToolTip());
            ctrl.Init();
            SslSettingsPanel panel = Panel<SslSettingsPanel>();
            // Tls|Tls12 is not kept: the panel shows Tls|Tls11|Tls12, while Tls11|Tls12 in the
            // test above came back as stored.
            Assert.Equal(SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, panel.Protocol);

            panel.UseSsl = false;
            // Turning SSL off moves the port to 6080, and turning it on again moves it back to
            // 6443.
            Assert.Equal(6080, panel.Port);
            panel.UseSsl = true;
            Assert.Equal(6443, panel.Port);

            Assert.True(ctrl.IsValid());
            panel.Domain = " ";
            // A blank domain makes the page invalid.
            Assert.False(ctrl.IsValid());
        }

        private class KeyedPasswordDialog : PasswordDialog
        {
            public KeyedPasswordDialog() : base(new ToolTip())
            {
            }

            /// <summary>
            /// Builds a message for the key on the dialog's window and hands it straight to
            /// ProcessCmdKey, without going through the message loop.
            /// </summary>
            public void Press(int keyCode)
            {
                Message message = Message.Create(Handle, 0x100, (IntPtr)keyCode, IntPtr.Zero);
                ProcessCmdKey(ref message, (Keys)keyCode);
            }
        }

        [Fact]
        public void PasswordDialogGivesOkOnlyForTheConfirmingKey()
        {
            KeyedPasswordDialog confirmed = new KeyedPasswordDialog();
            // Show gives the dialog its window before any key is pressed.
            confirmed.Show();
            confirmed.Press((int)Keys.Enter);
            KeyedPasswordDialog escaped = new KeyedPasswordDialog();
            escaped.Show();
            escaped.Press((int)Keys.Escape);

            // Enter sets DialogResult to OK and Escape sets it to Cancel.
            Assert.Equal(DialogResult.OK, confirmed.DialogResult);
            Assert.Equal(DialogResult.Cancel, escaped.DialogResult);
        }
    }
}
