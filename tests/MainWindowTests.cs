/*
 * Builds the program's main window over a temporary file laid out as the Net2 server's entries,
 * shows it, and drives it through its buttons by control name. A nested subclass records every
 * message instead of showing it and answers No. Each test counts those messages to tell a refused
 * Next or Save from one that went through. Connecting as an accepted operator fills the guest and
 * login pages from the file, and Save writes through to the settings, which one test resets
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Admin.Controls;
using RalviTra.Controller;
using RalviTra.Resources;
using Xunit;

namespace LorvaVikWebServerConfig.Tests
{
    /// <summary>
    /// The main window as the program builds it; only its message boxes are answered here.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own empty temp file; the constructor fills it and Dispose
        /// deletes it.
        /// </summary>
        private readonly string server = Path.GetTempFileName();
        private readonly MainWindow window;

        private class MainWindow : MainLorvaVikWebServerConfigFormCtrl
        {
            /// <summary>
            /// Every text passed to ShowMessage, in order; a refused Next or Save adds one.
            /// </summary>
            public readonly List<string> Messages = new List<string>();

            /// <summary>
            /// Exposes the protected settings that Save writes to, so the tests can read them.
            /// </summary>
            public AppSettings Settings
            {
                get { return m_settings; }
            }

            /// <summary>
            /// No declines every YesNo question, such as the one on closing with unsaved pages, so
            /// such a close is cancelled.
            /// </summary>
            protected override DialogResult ShowMessage(string text, MessageBoxButtons buttons)
            {
                Messages.Add(text);
                return DialogResult.No;
            }
        }

        public MainWindowTests()
        {
            // Operators 1 and 7 have level 0 and operator 2 has level 3; operator -5 has a
            // negative id. The lines follow operator;id;name;password;level and role;id;name.
            File.WriteAllLines(server, new[]
            {
                "operator;1;System engineer;net2;0",
                "operator;2;Reception;desk;3",
                "operator;-5;Service account;hidden;0",
                "operator;7;Alarm desk;alarm;0",
                "role;10;Visitors",
                "role;11;Contractors"
            });
            window = new MainWindow();
            // A control reports Visible as true only while its form is shown, and the tests use
            // that to tell which page is active.
            window.MainForm.Show();
        }

        public void Dispose()
        {
            window.MainForm.Dispose();
            File.Delete(server);
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches the whole control tree; Single throws unless exactly one control has the
            // name, so a duplicate name fails the test.
            return (T)window.MainForm.Controls.Find(name, true).Single();
        }

        private T Page<T>() where T : Control
        {
            // Searches only the form's direct children, where the page panels sit; Single demands
            // exactly one panel of the type.
            return window.MainForm.Controls.OfType<T>().Single();
        }

        private void Connect(string operatorId, string password)
        {
            // The server field takes a file path, which Net2Device reads line by line.
            Find<TextBox>("serverTextBox").Text = server;
            Find<TextBox>("operatorTextBox").Text = operatorId;
            Find<TextBox>("passwordTextBox").Text = password;
            Find<Button>("connectButton").PerformClick();
        }

        private void Click(string button)
        {
            Find<Button>(button).PerformClick();
        }

        [Fact]
        public void NextWaitsForALevelZeroOperatorWhoseConnectionFillsTheGuestAndLoginPages()
        {
            // Before any connection the first page is invalid, so Next shows one message and stays
            // on the connection page.
            Click("nextButton");
            Assert.Single(window.Messages);
            Assert.True(Find<TextBox>("serverTextBox").Visible);

            // Operator 1 has level 0, which the main window's check accepts; after this, Next adds
            // no message and opens the HTTPS page.
            Connect("1", "net2");
            Click("nextButton");

            Assert.Single(window.Messages);
            Assert.True(Page<SslSettingsPanel>().Visible);
            List<ComboBox> lists = ControlTree.Descendants<ComboBox>(Page<GuestSettingsPanel>()).ToList();
            // Operators follow the unset entry sorted by name, not by id, and -5 is left out;
            // roles keep the file's order, Visitors before Contractors.
            Assert.Equal(new[] { Lang.unset, "Alarm desk", "Reception", "System engineer" }, lists[0].Items.Cast<object>().Select((item) => item.ToString()));
            Assert.Equal(new[] { Lang.unset, "Visitors", "Contractors" }, lists[1].Items.Cast<object>().Select((item) => item.ToString()));
            // The first check box is skipped; the rest give one per operator, in the same name
            // order and again without -5.
            Assert.Equal(new[] { "Alarm desk", "Reception", "System engineer" },
                ControlTree.Descendants<CheckBox>(Page<LoginSettingsPanel>()).Skip(1).Select((check) => check.Text));
        }

        [Fact]
        public void ARefusedOperatorOrAWrongPasswordFillsNothing()
        {
            // Net2Device.Connect succeeds for operator 2, but level 3 is refused and the status
            // names it, so the empty lists below show that the pages fill only after an accepted
            // check.
            Connect("2", "desk");
            string refused = Find<Label>("statusLabel").Text;
            // The wrong password makes Net2Device throw, and its message lands in the status
            // label.
            Connect("1", "wrong");
            string failed = Find<Label>("statusLabel").Text;
            Click("nextButton");

            Assert.Contains("3", refused);
            Assert.Contains("password", failed);
            Assert.Single(window.Messages);
            Assert.Empty(ControlTree.Descendants<ComboBox>(Page<GuestSettingsPanel>()).First().Items);
            Assert.Empty(ControlTree.Descendants<CheckBox>(Page<LoginSettingsPanel>()).Skip(1));
        }

        [Fact]
        public void SaveWritesWhatThePagesHoldAndTheGuestFlagReachesTheProxyPage()
        {
            Connect("1", "net2");
            GuestSettingsPanel guest = Page<GuestSettingsPanel>();
            // Allowing guests with neither an operator nor a role makes the guest page invalid, so
            // this Save is refused with one message and writes nothing.
            guest.SetAllowed(true);
            Page<AdvancedSettingsPanel>().SetIgnoreExtensions(true);
            Click("saveButton");
            Assert.Single(window.Messages);

            guest.SetOperatorId(7);
            guest.SetAllowed(false);
            // This is set to true here, but moving through the pages hands the proxy page the
            // guest page's false, as the asserts after the loop show.
            Page<ProxySettingsPanel>().SetGuestsAllowed(true);
            // Four Nexts from the first page reach the fifth, the proxy page; the message count
            // stays at one, so every page passed on the way was valid.
            for (int page = 0; page < 4; page++)
            {
                Click("nextButton");
            }
            Assert.True(Page<ProxySettingsPanel>().Visible);
            Assert.False(Page<ProxySettingsPanel>().GetGuestsAllowed());
            try
            {
                Click("saveButton");
                Assert.Single(window.Messages);
                // OperatorID keeps 7 even though guests are no longer allowed.
                Assert.Equal(new object[] { false, 7, true, false },
                    new object[] { window.Settings.Guest, window.Settings.OperatorID, window.Settings.WebSocketIgnoreExtensions, window.Settings.ProxyGuestsAllowed });
            }
            finally
            {
                // Save wrote to the settings store, and Reset returns it to the defaults so later
                // runs start from them.
                window.Settings.Reset();
            }
        }
    }
}
