using App.Resources;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Admin.Controls
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal class AppIcons
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal AppIcons()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager(StringTable.CachedString3(), typeof(AppIcons).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get => resourceCulture; set => resourceCulture = value;
        }

        internal static Icon PrimaryIcon()
        {
            return (Icon)ResourceManager.GetObject(StringTable.CachedString0(), resourceCulture);
        }

        internal static Icon SecondaryIcon()
        {
            return (Icon)ResourceManager.GetObject(StringTable.CachedString4(), resourceCulture);
        }
    }
}
