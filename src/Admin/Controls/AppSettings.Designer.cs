using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace Admin.Controls
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.13.0.0")]
    internal sealed class AppSettings : ApplicationSettingsBase
    {
        public static AppSettings Default() => defaultInstance;

        private static AppSettings defaultInstance = (AppSettings)Synchronized(new AppSettings());

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool WebSocketIgnoreExtensions
        {
            get => (bool)this["WebSocketIgnoreExtensions"];
            set => this["WebSocketIgnoreExtensions"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool ManualUserEnabled
        {
            get => (bool)this["ManualUserEnabled"];
            set => this["ManualUserEnabled"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string DisabledOperatorIds
        {
            get => (string)this["DisabledOperatorIds"];
            set => this["DisabledOperatorIds"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool ProxyEnabled
        {
            get => (bool)this["ProxyEnabled"];
            set => this["ProxyEnabled"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ProxyAddress
        {
            get => (string)this["ProxyAddress"];
            set => this["ProxyAddress"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("443")]
        public int ProxyPort
        {
            get => (int)this["ProxyPort"];
            set => this["ProxyPort"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool ProxySecure
        {
            get => (bool)this["ProxySecure"];
            set => this["ProxySecure"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ProxySecret
        {
            get => (string)this["ProxySecret"];
            set => this["ProxySecret"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool ProxyLoginDisabled
        {
            get => (bool)this["ProxyLoginDisabled"];
            set => this["ProxyLoginDisabled"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool ProxyM2mDisabled
        {
            get => (bool)this["ProxyM2mDisabled"];
            set => this["ProxyM2mDisabled"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool ProxyGuestsAllowed
        {
            get => (bool)this["ProxyGuestsAllowed"];
            set => this["ProxyGuestsAllowed"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string SSLAccessDomain
        {
            get => (string)this["SSLAccessDomain"];
            set => this["SSLAccessDomain"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool SSLAccess
        {
            get => (bool)this["SSLAccess"];
            set => this["SSLAccess"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool SSLHttpAccess
        {
            get => (bool)this["SSLHttpAccess"];
            set => this["SSLHttpAccess"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("6443")]
        public int SSLPort
        {
            get => (int)this["SSLPort"];
            set => this["SSLPort"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ServerPort
        {
            get => (string)this["ServerPort"];
            set => this["ServerPort"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string WebSocketPath
        {
            get => (string)this["WebSocketPath"];
            set => this["WebSocketPath"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Tls, Tls11, Tls12")]
        public System.Security.Authentication.SslProtocols SSLVerificationMode
        {
            get => (System.Security.Authentication.SslProtocols)this["SSLVerificationMode"];
            set => this["SSLVerificationMode"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool Guest
        {
            get => (bool)this["Guest"];
            set => this["Guest"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("-1")]
        public int OperatorID
        {
            get => (int)this["OperatorID"];
            set => this["OperatorID"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("-1")]
        public int GuestProfile
        {
            get => (int)this["GuestProfile"];
            set => this["GuestProfile"] = value;
        }
    }
}
