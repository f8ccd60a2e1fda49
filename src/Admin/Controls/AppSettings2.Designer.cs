using System.CodeDom.Compiler;
using System.Configuration;

namespace Admin.Controls
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.13.0.0")]
    internal sealed class AppSettings2 : ApplicationSettingsBase
    {
        public static AppSettings2 Default() => defaultInstance;

        private static AppSettings2 defaultInstance = (AppSettings2)Synchronized(new AppSettings2());
    }
}
