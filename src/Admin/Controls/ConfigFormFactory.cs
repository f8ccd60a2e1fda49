/*
 * Program entry point: on an STA thread it creates the controller and runs the message loop on its
 * MainForm until that form closes.
 */
using System;
using System.Windows.Forms;
using B;
using RalviTra.Controller;

namespace Admin.Controls
{
    public class ConfigFormFactory : ConfigFormBase
    {
        [STAThread]
        static void Main()
        {
            Application.Run(CreateController().MainForm);
        }

        private static MainLorvaVikWebServerConfigFormCtrl CreateController()
        {
            return new MainLorvaVikWebServerConfigFormCtrl();
        }
    }
}
