using B;
using RalviTra.Controller;

namespace Admin.Controls
{
    /// <summary>
    /// Each call builds a new controller; nothing here caches or shares it.
    /// </summary>
    public class ConfigFormFactory : ConfigFormBase
    {
        private static MainLorvaVikWebServerConfigFormCtrl CreateController()
        {
            return new MainLorvaVikWebServerConfigFormCtrl();
        }
    }
}
