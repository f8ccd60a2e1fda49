/*
 * A settings panel for a web endpoint, choosing HTTP or HTTPS, domain, port, TLS protocol set and
 * an optional certificate file with password, which passes the actual certificate and ACL work to
 * subscribed handlers. Public properties read and write the controls directly, and every change to
 * the radios, checkbox or domain text goes through UpdateControlStates so the buttons and path
 * fields stay consistent. The two buttons invoke the certificate or ACL handlers with the current
 * domain, port and SSL flag. Those handlers report back through AppendResult, and the text
 * collected so far can be read from ResultText.
 */
using A;
using App.Resources;
using RalviTra.Resources;
using System;
using System.Security.Authentication;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Admin.Controls
{
    public class SslSettingsPanel : UserControl
    {
        #region コントロール変数
        /// <summary>
        /// Kept from the constructor so the password dialog opened from the checkbox handler can
        /// reuse the same tooltip.
        /// </summary>
        private ToolTip toolTip;
        /// <summary>
        /// Multicast handler list for the certificate button; it is null while nobody is
        /// subscribed, which the click handler checks before invoking.
        /// </summary>
        private MessageHandler certificateRequested;
        private MessageHandler aclRequested;
        /// <summary>
        /// Held only in this field and not in any control; it is filled from the password dialog or
        /// from the CertificatePassword setter.
        /// </summary>
        private string certificatePassword;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.Button setAclButton;
        private System.Windows.Forms.GroupBox webSettingsGroup;
        private System.Windows.Forms.Label domainLabel;
        private System.Windows.Forms.Label portLabel;
        private System.Windows.Forms.NumericUpDown portUpDown;
        private System.Windows.Forms.TextBox domainTextBox;
        private System.Windows.Forms.RadioButton httpsRadio;
        private System.Windows.Forms.RadioButton httpRadio;
        private System.Windows.Forms.Button setCertificateButton;
        private System.Windows.Forms.GroupBox resultGroup;
        private System.Windows.Forms.TextBox resultTextBox;
        private System.Windows.Forms.Label headerLabel;
        private System.Windows.Forms.Label certPathLabel;
        private System.Windows.Forms.CheckBox useCertificateFileCheckBox;
        private System.Windows.Forms.TextBox certPathTextBox;
        private System.Windows.Forms.Label sslProtocolLabel;
        private System.Windows.Forms.ComboBox sslProtocolComboBox;
        #endregion

        #region コンストラクタ/setter/getter
        /// <summary>
        /// Lock-free subscribe: it builds the combined list from the value it read and swaps it in
        /// with CompareExchange only if the field still holds that value, otherwise it retries with
        /// the newer value, so concurrent subscribers are never lost.
        /// </summary>
        public void AddCertificateRequested(MessageHandler handler)
        {
            MessageHandler current = this.certificateRequested;
            MessageHandler expected;
            do
            {
                expected = current;
                MessageHandler updated = (MessageHandler)Delegate.Combine(expected, handler);
                current = Interlocked.CompareExchange<MessageHandler>(ref this.certificateRequested, updated, expected);
            } while ((object)current != (object)expected);
        }
        /// <summary>
        /// Same retry loop as AddCertificateRequested but with Delegate.Remove; removing the last
        /// handler leaves the field null, and removing a handler that is not subscribed leaves the
        /// list as it was.
        /// </summary>
        public void RemoveCertificateRequested(MessageHandler handler)
        {
            MessageHandler current = this.certificateRequested;
            MessageHandler expected;
            do
            {
                expected = current;
                MessageHandler updated = (MessageHandler)Delegate.Remove(expected, handler);
                current = Interlocked.CompareExchange<MessageHandler>(ref this.certificateRequested, updated, expected);
            } while ((object)current != (object)expected);
        }
        /// <summary>
        /// Same compare-and-swap subscribe loop as AddCertificateRequested, applied to the ACL
        /// handler list.
        /// </summary>
        public void AddAclRequested(MessageHandler handler)
        {
            MessageHandler current = this.aclRequested;
            MessageHandler expected;
            do
            {
                expected = current;
                MessageHandler updated = (MessageHandler)Delegate.Combine(expected, handler);
                current = Interlocked.CompareExchange<MessageHandler>(ref this.aclRequested, updated, expected);
            } while ((object)current != (object)expected);
        }
        public void RemoveAclRequested(MessageHandler handler)
        {
            MessageHandler current = this.aclRequested;
            MessageHandler expected;
            do
            {
                expected = current;
                MessageHandler updated = (MessageHandler)Delegate.Remove(expected, handler);
                current = Interlocked.CompareExchange<MessageHandler>(ref this.aclRequested, updated, expected);
            } while ((object)current != (object)expected);
        }
        /// <summary>
        /// Backed by the read-only path text box, so the only way the user changes it is through
        /// the file dialog opened when the checkbox is ticked.
        /// </summary>
        public string CertificatePath
        {
            get
            {
                return this.certPathTextBox.Text;
            }
            set
            {
                this.certPathTextBox.Text = value;
            }
        }
        public string CertificatePassword
        {
            get
            {
                return this.certificatePassword;
            }
            set
            {
                this.certificatePassword = value;
            }
        }
        /// <summary>
        /// Setting this raises the checkbox's CheckedChanged, so setting it to true while the panel
        /// is visible opens the file and password dialogs.
        /// </summary>
        public bool UseCertificateFile
        {
            get
            {
                return this.useCertificateFileCheckBox.Checked;
            }
            set
            {
                this.useCertificateFileCheckBox.Checked = value;
            }
        }
        /// <summary>
        /// The NumericUpDown only accepts 23 to 65000, so the setter throws for values outside that
        /// range.
        /// </summary>
        public int Port
        {
            get
            {
                return (int)this.portUpDown.Value;
            }
            set
            {
                this.portUpDown.Value = new decimal(value);
            }
        }
        public string Domain
        {
            get
            {
                return this.domainTextBox.Text;
            }
            set
            {
                this.domainTextBox.Text = value;
            }
        }
        /// <summary>
        /// Checking a radio that was not already checked raises ProtocolRadio_CheckedChanged, which
        /// resets the port to 6443 or 6080, so callers must set UseSsl before Port or the port they
        /// set is overwritten.
        /// </summary>
        public bool UseSsl
        {
            get
            {
                return this.httpsRadio.Checked;
            }
            set
            {
                if (value)
                {
                    this.httpsRadio.Checked = true;
                }
                else
                {
                    this.httpRadio.Checked = true;
                }
                UpdateControlStates();
            }
        }
        /// <summary>
        /// Items store SslProtocols flag combinations as int ids, so the getter casts the selected
        /// id back to the enum.
        /// </summary>
        public SslProtocols Protocol
        {
            get
            {
                return (SslProtocols)((AccessEntry)this.sslProtocolComboBox.SelectedItem).GetId();
            }
            // An exact id match is required; a value not in the list, such as Tls12 combined with
            // Tls13, selects index 0, the Tls|Tls11|Tls12 item.
            set
            {
                var index = 0;
                for (var i = 0; i < this.sslProtocolComboBox.Items.Count; i++)
                {
                    if ((this.sslProtocolComboBox.Items[i] as AccessEntry).GetId() == (int)value)
                    {
                        index = i;
                        break;
                    }
                }
                this.sslProtocolComboBox.SelectedIndex = index;
            }
        }
        /// <summary>
        /// InitializeComponent must run first because ApplyTexts and the item list use the controls
        /// it creates; the protocol list is rebuilt here and the widest combination is selected by
        /// default.
        /// </summary>
        public SslSettingsPanel(ToolTip toolTip)
        {
            InitializeComponent();
            this.ApplyTexts(toolTip);

            this.sslProtocolComboBox.Items.Clear();
            this.AddProtocolItem((int)(SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12), StringTable.CachedString74());
            this.AddProtocolItem((int)(SslProtocols.Tls11 | SslProtocols.Tls12), StringTable.CachedString75());
            this.AddProtocolItem((int)SslProtocols.Tls12, StringTable.CachedString76());
            this.AddProtocolItem((int)SslProtocols.Tls11, StringTable.CachedString77());
            this.AddProtocolItem((int)SslProtocols.Tls, StringTable.CachedString78());
            this.sslProtocolComboBox.SelectedIndex = 0;
        }
        private void AddProtocolItem(int value, string text)
        {
            var entry = new AccessEntry();
            entry.SetId(value);
            entry.SetName(text);
            this.sslProtocolComboBox.Items.Add(entry);
        }
        #endregion


        #region 表示文字列の設定
        /// <summary>
        /// Replaces the designer texts with localized ones and registers tooltips; the tooltip is
        /// stored for later dialogs.
        /// </summary>
        private void ApplyTexts(ToolTip toolTip)
        {
            this.toolTip = toolTip;
            this.headerLabel.Text = Lang.webSettingHdr;
            this.webSettingsGroup.Text = Lang.webSettings;
            this.domainLabel.Text = Lang.domain;
            this.portLabel.Text = Lang.port;
            this.resultGroup.Text = Lang.certResult;
            this.setAclButton.Text = Lang.setACL;
            this.setCertificateButton.Text = Lang.setCertificate;
            this.useCertificateFileCheckBox.Text = Lang.useCertificateFile;
            this.certPathLabel.Text = Lang.certPath;
            this.sslProtocolLabel.Text = Lang.sslProtocol;
            // ツールチップの表記を変更
            toolTip.SetToolTip(this.setAclButton, Lang.ttSetACL);
            toolTip.SetToolTip(this.setCertificateButton, Lang.ttCheckCertificate);
            toolTip.SetToolTip(this.domainLabel, Lang.ttDomain);
            toolTip.SetToolTip(this.domainTextBox, Lang.ttDomain);
            toolTip.SetToolTip(this.resultTextBox, Lang.ttResult);
            toolTip.SetToolTip(this.sslProtocolComboBox, Lang.ttSupportedSSLProtocols);
        }
        #endregion

        #region イベント
        /// <summary>
        /// The result box is cleared and repainted before the handlers run, so their AppendResult
        /// output starts on an empty box and the clearing is visible even if the handler blocks the
        /// UI thread.
        /// </summary>
        private void SetCertificateButton_Click(object sender, EventArgs e)
        {
            if (this.certificateRequested != null)
            {
                this.resultTextBox.Clear();
                this.resultTextBox.Refresh();
                this.certificateRequested(this, this.Domain, this.Port, this.UseSsl);
            }
        }
        /// <summary>
        /// Wired to both radios, so a switch raises it twice; it reads httpsRadio.Checked rather
        /// than the sender, so the last call leaves the port and protocol combo matching the HTTPS
        /// radio. Any port the user typed is replaced by the default.
        /// </summary>
        private void ProtocolRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (this.httpsRadio.Checked)
            {
                this.portUpDown.Value = new decimal(6443);
                this.sslProtocolComboBox.Enabled = true;
            }
            else
            {
                this.portUpDown.Value = new decimal(6080);
                this.sslProtocolComboBox.Enabled = false;
            }
            UpdateControlStates();
        }
        /// <summary>
        /// The ACL button is not governed by UpdateControlStates, so it stays enabled for both HTTP
        /// and HTTPS.
        /// </summary>
        private void SetAclButton_Click(object sender, EventArgs e)
        {
            if (this.aclRequested != null)
            {
                this.aclRequested(this, this.Domain, this.Port, this.UseSsl);
            }
        }
        /// <summary>
        /// Each call adds one line, and Refresh repaints immediately so progress shows while a long
        /// synchronous handler is still running.
        /// </summary>
        public void AppendResult(string text)
        {
            this.resultTextBox.Text = this.resultTextBox.Text + text + Environment.NewLine;
            this.resultTextBox.Refresh();
        }
        public string ResultText
        {
            get
            {
                return this.resultTextBox.Text;
            }
        }
        /// <summary>
        /// The certificate button needs HTTPS, no certificate file and a non-empty domain. The path
        /// fields show only when the checkbox is both enabled and checked, so switching to HTTP
        /// hides them without clearing the check, and switching back shows them again.
        /// </summary>
        private void UpdateControlStates()
        {
            this.setCertificateButton.Enabled = this.httpsRadio.Checked && !this.useCertificateFileCheckBox.Checked && !string.IsNullOrEmpty(this.domainTextBox.Text);
            this.useCertificateFileCheckBox.Enabled = this.httpsRadio.Checked;
            this.certPathLabel.Visible = this.useCertificateFileCheckBox.Enabled && this.useCertificateFileCheckBox.Checked;
            this.certPathTextBox.Visible = this.useCertificateFileCheckBox.Enabled && this.useCertificateFileCheckBox.Checked;
        }
        /// <summary>
        /// States are updated first, and the dialogs are skipped while the panel is hidden, so
        /// setting UseCertificateFile while loading settings opens nothing. Unchecking only updates
        /// the states and keeps the stored path and password.
        /// </summary>
        private void UseCertificateFileCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
            if (!base.Visible)
            {
                return;
            }
            if (this.useCertificateFileCheckBox.Checked)
            {
                using (var openFileDialog = new OpenFileDialog
                {
                    FileName = CertificatePath,
                    Filter = StringTable.CachedString79()
                })
                {
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        CertificatePath = openFileDialog.FileName;
                        using (PasswordDialog passwordDialog = new PasswordDialog(this.toolTip))
                        {
                            passwordDialog.SetPassword(CertificatePassword);
                            // Cancelling the password dialog leaves the box checked, keeps the
                            // chosen path and keeps the previous CertificatePassword.
                            if (passwordDialog.ShowDialog() == DialogResult.OK)
                            {
                                this.CertificatePassword = passwordDialog.GetPassword();
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Unchecking raises this handler again with Checked false, which only
                        // updates the states, so no dialog reopens.
                        this.useCertificateFileCheckBox.Checked = false;
                        UpdateControlStates();
                    }
                }
            }
        }
        /// <summary>
        /// Trimming on leave makes whitespace-only input count as empty, so for example two spaces
        /// become an empty domain and disable the certificate button; the Domain setter does not
        /// trim.
        /// </summary>
        private void DomainTextBox_Leave(object sender, EventArgs e)
        {
            this.domainTextBox.Text = this.domainTextBox.Text.Trim();
            UpdateControlStates();
        }
        #endregion

        #region デザイナ
        /// <summary>
        /// Releases designer components only on an explicit dispose, then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout and wires the event handlers. The port defaults to 6080 within the 23
        /// to 65000 range, and the certificate path box is read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainPanel = new System.Windows.Forms.Panel();
            this.sslProtocolComboBox = new System.Windows.Forms.ComboBox();
            this.sslProtocolLabel = new System.Windows.Forms.Label();
            this.certPathTextBox = new System.Windows.Forms.TextBox();
            this.useCertificateFileCheckBox = new System.Windows.Forms.CheckBox();
            this.certPathLabel = new System.Windows.Forms.Label();
            this.setAclButton = new System.Windows.Forms.Button();
            this.webSettingsGroup = new System.Windows.Forms.GroupBox();
            this.portUpDown = new System.Windows.Forms.NumericUpDown();
            this.domainTextBox = new System.Windows.Forms.TextBox();
            this.httpsRadio = new System.Windows.Forms.RadioButton();
            this.httpRadio = new System.Windows.Forms.RadioButton();
            this.setCertificateButton = new System.Windows.Forms.Button();
            this.resultGroup = new System.Windows.Forms.GroupBox();
            this.resultTextBox = new System.Windows.Forms.TextBox();
            this.domainLabel = new System.Windows.Forms.Label();
            this.portLabel = new System.Windows.Forms.Label();
            this.headerLabel = new System.Windows.Forms.Label();
            this.mainPanel.SuspendLayout();
            this.webSettingsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.portUpDown)).BeginInit();
            this.resultGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.mainPanel.Controls.Add(this.certPathTextBox);
            this.mainPanel.Controls.Add(this.useCertificateFileCheckBox);
            this.mainPanel.Controls.Add(this.certPathLabel);
            this.mainPanel.Controls.Add(this.setAclButton);
            this.mainPanel.Controls.Add(this.webSettingsGroup);
            this.mainPanel.Controls.Add(this.setCertificateButton);
            this.mainPanel.Controls.Add(this.resultGroup);
            this.mainPanel.Controls.Add(this.headerLabel);
            this.mainPanel.Font = new System.Drawing.Font(StringTable.CachedString6(), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = StringTable.CachedString9();
            this.mainPanel.Size = new System.Drawing.Size(574, 388);
            this.mainPanel.TabIndex = 2;
            // 
            // certPathTextBox
            // 
            this.certPathTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.certPathTextBox.Location = new System.Drawing.Point(19, 211);
            this.certPathTextBox.Name = StringTable.CachedString80();
            this.certPathTextBox.ReadOnly = true;
            this.certPathTextBox.Size = new System.Drawing.Size(537, 27);
            this.certPathTextBox.TabIndex = 70;
            // 
            // sslProtocolLabel
            //
            this.sslProtocolLabel.AutoSize = true;
            this.sslProtocolLabel.Location = new System.Drawing.Point(135, 58);
            this.sslProtocolLabel.Name = StringTable.CachedString89();
            this.sslProtocolLabel.Size = new System.Drawing.Size(91, 19);
            this.sslProtocolLabel.TabIndex = 7;
            this.sslProtocolLabel.Text = StringTable.CachedString90();
            //
            // sslProtocolComboBox
            // 
            this.sslProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.sslProtocolComboBox.FormattingEnabled = true;
            this.sslProtocolComboBox.Location = new Point(277, 55);
            this.sslProtocolComboBox.Name = StringTable.CachedString91();
            this.sslProtocolComboBox.Size = new System.Drawing.Size(251, 27);
            this.sslProtocolComboBox.TabIndex = 6;
            // 
            // useCertificateFileCheckBox
            // 
            this.useCertificateFileCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.useCertificateFileCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.useCertificateFileCheckBox.Location = new System.Drawing.Point(335, 156);
            this.useCertificateFileCheckBox.Name = StringTable.CachedString81();
            this.useCertificateFileCheckBox.Size = new System.Drawing.Size(212, 24);
            this.useCertificateFileCheckBox.TabIndex = 69;
            this.useCertificateFileCheckBox.Text = StringTable.CachedString82();
            this.useCertificateFileCheckBox.UseVisualStyleBackColor = true;
            this.useCertificateFileCheckBox.CheckedChanged += new System.EventHandler(this.UseCertificateFileCheckBox_CheckedChanged);
            // 
            // certPathLabel
            // 
            this.certPathLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.certPathLabel.AutoSize = true;
            this.certPathLabel.Location = new System.Drawing.Point(21, 189);
            this.certPathLabel.Name = StringTable.CachedString83();
            this.certPathLabel.Size = new System.Drawing.Size(152, 19);
            this.certPathLabel.TabIndex = 67;
            this.certPathLabel.Text = StringTable.CachedString84();
            // 
            // setAclButton
            // 
            this.setAclButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.setAclButton.Location = new System.Drawing.Point(19, 152);
            this.setAclButton.Name = StringTable.CachedString85();
            this.setAclButton.Size = new System.Drawing.Size(87, 28);
            this.setAclButton.TabIndex = 65;
            this.setAclButton.Text = StringTable.CachedString86();
            this.setAclButton.UseVisualStyleBackColor = true;
            this.setAclButton.Click += new System.EventHandler(this.SetAclButton_Click);
            // 
            // webSettingsGroup
            // 
            this.webSettingsGroup.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.webSettingsGroup.Controls.Add(this.sslProtocolLabel);
            this.webSettingsGroup.Controls.Add(this.sslProtocolComboBox);
            this.webSettingsGroup.Controls.Add(this.domainLabel);
            this.webSettingsGroup.Controls.Add(this.portLabel);
            this.webSettingsGroup.Controls.Add(this.portUpDown);
            this.webSettingsGroup.Controls.Add(this.domainTextBox);
            this.webSettingsGroup.Controls.Add(this.httpsRadio);
            this.webSettingsGroup.Controls.Add(this.httpRadio);
            this.webSettingsGroup.Location = new System.Drawing.Point(19, 50);
            this.webSettingsGroup.Name = StringTable.CachedString87();
            this.webSettingsGroup.Size = new System.Drawing.Size(537, 92);
            this.webSettingsGroup.TabIndex = 64;
            this.webSettingsGroup.TabStop = false;
            this.webSettingsGroup.Text = StringTable.CachedString88();
            // 
            // portLabel
            // 
            this.portLabel.AutoSize = true;
            this.portLabel.Location = new System.Drawing.Point(400, 24);
            this.portLabel.Name = StringTable.CachedString94();
            this.portLabel.Size = new System.Drawing.Size(39, 19);
            this.portLabel.TabIndex = 4;
            this.portLabel.Text = StringTable.CachedString95();
            // 
            // domainLabel
            // 
            this.domainLabel.AutoSize = true;
            this.domainLabel.Location = new System.Drawing.Point(135, 24);
            this.domainLabel.Name = StringTable.CachedString92();
            this.domainLabel.Size = new System.Drawing.Size(136, 19);
            this.domainLabel.TabIndex = 5;
            this.domainLabel.Text = StringTable.CachedString93();
            // 
            // portUpDown
            // 
            this.portUpDown.Location = new System.Drawing.Point(449, 21);
            this.portUpDown.Maximum = new decimal(new int[] {
            65000,
            0,
            0,
            0});
            this.portUpDown.Minimum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.portUpDown.Name = StringTable.CachedString96();
            this.portUpDown.Size = new System.Drawing.Size(79, 27);
            this.portUpDown.TabIndex = 3;
            this.portUpDown.Value = new decimal(new int[] {
            6080,
            0,
            0,
            0});
            // 
            // domainTextBox
            // 
            this.domainTextBox.Location = new System.Drawing.Point(277, 21);
            this.domainTextBox.Name = StringTable.CachedString97();
            this.domainTextBox.Size = new System.Drawing.Size(117, 27);
            this.domainTextBox.TabIndex = 2;
            this.domainTextBox.Leave += new System.EventHandler(this.DomainTextBox_Leave);
            // 
            // httpsRadio
            // 
            this.httpsRadio.AutoSize = true;
            this.httpsRadio.Checked = true;
            this.httpsRadio.Location = new System.Drawing.Point(67, 22);
            this.httpsRadio.Name = StringTable.CachedString98();
            this.httpsRadio.Size = new System.Drawing.Size(62, 23);
            this.httpsRadio.TabIndex = 1;
            this.httpsRadio.TabStop = true;
            this.httpsRadio.Text = StringTable.CachedString99();
            this.httpsRadio.UseVisualStyleBackColor = true;
            this.httpsRadio.CheckedChanged += new System.EventHandler(this.ProtocolRadio_CheckedChanged);
            // 
            // httpRadio
            //
            this.httpRadio.AutoSize = true;
            this.httpRadio.Location = new System.Drawing.Point(6, 22);
            this.httpRadio.Name = StringTable.CachedString100();
            this.httpRadio.Size = new System.Drawing.Size(55, 23);
            this.httpRadio.TabIndex = 0;
            this.httpRadio.Text = StringTable.CachedString101();
            this.httpRadio.UseVisualStyleBackColor = true;
            this.httpRadio.CheckedChanged += new System.EventHandler(this.ProtocolRadio_CheckedChanged);
            // 
            // setCertificateButton
            // 
            this.setCertificateButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.setCertificateButton.Location = new System.Drawing.Point(112, 152);
            this.setCertificateButton.Name = StringTable.CachedString102();
            this.setCertificateButton.Size = new System.Drawing.Size(208, 28);
            this.setCertificateButton.TabIndex = 0;
            this.setCertificateButton.Text = StringTable.CachedString103();
            this.setCertificateButton.UseVisualStyleBackColor = true;
            this.setCertificateButton.Click += new System.EventHandler(this.SetCertificateButton_Click);
            // 
            // resultGroup
            // 
            this.resultGroup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.resultGroup.Controls.Add(this.resultTextBox);
            this.resultGroup.Location = new System.Drawing.Point(19, 244);
            this.resultGroup.Name = StringTable.CachedString104();
            this.resultGroup.Size = new System.Drawing.Size(537, 127);
            this.resultGroup.TabIndex = 63;
            this.resultGroup.TabStop = false;
            this.resultGroup.Text = StringTable.CachedString105();
            // 
            // resultTextBox
            // 
            this.resultTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.resultTextBox.Location = new System.Drawing.Point(6, 26);
            this.resultTextBox.Multiline = true;
            this.resultTextBox.Name = StringTable.CachedString106();
            this.resultTextBox.Size = new System.Drawing.Size(525, 95);
            this.resultTextBox.TabIndex = 0;
            // 
            // headerLabel
            // 
            this.headerLabel.AutoSize = true;
            this.headerLabel.Font = new System.Drawing.Font(StringTable.CachedString6(), 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.headerLabel.Location = new System.Drawing.Point(12, 4);
            this.headerLabel.Name = StringTable.CachedString107();
            this.headerLabel.Size = new System.Drawing.Size(338, 42);
            this.headerLabel.TabIndex = 62;
            this.headerLabel.Text = StringTable.CachedString108();
            // 
            // SslSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainPanel);
            this.Name = StringTable.CachedString109();
            this.Size = new System.Drawing.Size(574, 388);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.webSettingsGroup.ResumeLayout(false);
            this.webSettingsGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.portUpDown)).EndInit();
            this.resultGroup.ResumeLayout(false);
            this.resultGroup.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
