using System;
using System.Diagnostics;

namespace LorvaVik.Certificates
{
    /// <summary>
    /// Reserves URLs for the web server through netsh.
    /// </summary>
    public static class NetshRunner
    {
        /// <summary>
        /// Runs netsh http add urlacl for the current user without a window, waits for it and
        /// returns its exit code.
        /// </summary>
        public static int AddUrlAcl(string url)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("netsh.exe",
                string.Format("http add urlacl url={0} user=\"{1}\\{2}\"", url, Environment.UserDomainName, Environment.UserName));
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
