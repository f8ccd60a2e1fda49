/*
 * Creates, finds, imports and removes certificates in the LocalMachine personal (My) store, and
 * binds one of them to a port by running external command-line tools. The constructor fixes the
 * port, builds a single Process with redirected output that every tool call reuses, resolves two
 * tool paths and formats the subject text used to recognise application certificates. Store
 * methods open the store, scan its certificates by subject and close it in a finally block. Tool
 * methods set FileName and Arguments on the shared Process, run it through RunProcess and parse
 * its text output, so calls on one instance must not overlap.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Security.Permissions;
using System.Security.AccessControl;
using App.Resources;
using log4net;

namespace LorvaVik.Certificates
{
    public class CertificateManager
    {

        /// <summary>
        /// The logger name comes from a string-table entry, not from the type.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(StringTable.CachedString151());

        // Used Executables
        private const string MakeCertExe = "makecert.exe";
        private const string HttpCfgExe = "httpcfg.exe";

        // File Names
        private const string RootCertFile = "LorvaVik_Root_CA.cer";

        // Store
        private const string CaStoreName = "LORVAVIK_CA";

        /// <summary>
        /// {0} is the common name; the other attributes are fixed text.
        /// </summary>
        private const string SubjectFormat = "CN={0}, O=Organization, OU=Org Unit, L=Netherlands, S=CA, C=NL";
        private string m_appSubject;

        // MAKECERT Commands
        private const string RootCertArgs = "-n \"{0}\" -pe -ss my -sr LocalMachine -sky exchange -m 96 -a sha1 -len 2048 -r {1}";
        /// <summary>
        /// makecert arguments for a certificate with subject {0}, issued by the certificate named
        /// {1} in the LocalMachine My store. The certificate has an exportable key, 96-month
        /// validity, and the server- and client-authentication extended key usages.
        /// </summary>
        private const string AppCertArgs = "-n \"{0}\" -pe -ss my -sr LocalMachine -sky exchange -m 96 -in \"{1}\" -is my -ir LocalMachine -a sha1 -eku 1.3.6.1.5.5.7.3.1,1.3.6.1.5.5.7.3.2 Net2Lormenia.cer";

        // HTTPCFG Commands
        private const string QuerySslArgs = "query ssl -i 0.0.0.0:{0}";
        private const string DeleteSslArgs = "delete ssl -i {0}";
        private const string SetSslArgs = "set ssl -i 0.0.0.0:{0} -c \"MY\" -h {1}";
        /// <summary>
        /// The spaces between label and colon are part of the constant, so any text compared with
        /// it must have the same column layout.
        /// </summary>
        private const string HashPrefix = "Hash                    : ";
        private const string IpPrefix = "IP                      : ";

        // IP and port endpoint key
        private const string IpEndpointKey = "IP                      : 0.0.0.0:{0}";
        private const string IndentedIpEndpointKey = "    IP                      : 0.0.0.0:{0}";

        // Process and WorkingDir
        private string m_makeCertPath;
        private string m_httpCfgPath;
        /// <summary>
        /// One Process serves every tool call; each call overwrites FileName and Arguments before
        /// running it.
        /// </summary>
        private Process m_process;
        private string m_workingDir;

        // Port
        private int m_port;

        #region construction

        /// <summary>
        /// Order matters: m_process and m_workingDir must be set before the FindToolPath calls,
        /// which read m_workingDir and may start a process. Either lookup throws if its tool is not
        /// found, so construction fails without the tools.
        /// </summary>
        public CertificateManager(int port, string name)
        {
            m_port = port;
            m_process = new Process();
            // UseShellExecute must be false for RedirectStandardOutput to work; every caller
            // parses that redirected text.
            m_process.StartInfo.UseShellExecute = false;
            m_process.StartInfo.RedirectStandardOutput = true;
            m_process.StartInfo.CreateNoWindow = true;
            m_workingDir = AppDomain.CurrentDomain.BaseDirectory;
            m_makeCertPath = FindToolPath(StringTable.CachedString110());
            m_httpCfgPath = FindToolPath(StringTable.CachedString111());
            // Application certificates are matched by substring, so any certificate whose subject
            // contains this text counts as one.
            m_appSubject = string.Format(StringTable.CachedString112(), name);
        }

        /// <summary>
        /// Returns a proper IP4 address of the local host.
        /// </summary>
        /// <returns>the IP as a string</returns>
        /// <exception cref="System.Exception">if no appropriate one is bound</exception>
        public static string GetLocalIPv4Address()
        {
            // Returns the first IPv4 address in DNS order for the host name and skips IPv6
            // entries; with several IPv4 addresses, that order decides.
            foreach (IPAddress address in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    return address.ToString();
                }
            }
            throw new Exception(StringTable.CachedString113());
        }

        /// <summary>
        /// Check whether any network connection is available
        /// </summary>
        /// <returns></returns>
        public static bool IsNetworkAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        #endregion

        /// <summary>
        /// Verify whether the root certificate is stored
        /// </summary>
        /// <returns></returns>
        public bool HasRootCertificate()
        {
            // The subject is rebuilt from two string-table entries and compared with Equals, which
            // needs the whole subject to match exactly. This differs from the substring test used
            // for application certificates.
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            bool found = false;
            try
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2Collection certificates = store.Certificates;
                // An empty store skips the scan, and the method returns false; the finally block
                // closes the store even if Open throws.
                if (certificates.Count > 0)
                {
                    string subject = string.Format(StringTable.CachedString114(), StringTable.CachedString115());
                    foreach (X509Certificate2 certificate in certificates)
                    {
                        if (certificate.Subject.Equals(subject))
                        {
                            found = true;
                            break;
                        }
                    }
                }
                return found;
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Verify whether the client certificate is stored
        /// </summary>
        /// <returns></returns>
        public bool HasAppCertificate()
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            bool found = false;
            try
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2Collection certificates = store.Certificates;
                if (certificates.Count > 0)
                {
                    foreach (X509Certificate2 certificate in certificates)
                    {
                        // Debug.WriteLine output only appears in builds with DEBUG defined.
                        Debug.WriteLine(certificate.Subject);
                        if (certificate.Subject.Contains(m_appSubject))
                        {
                            found = true;
                            break;
                        }
                    }
                }
                return found;
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Remove all client certificates from the store.
        /// </summary>
        public void RemoveAppCertificates()
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            try
            {
                store.Open(OpenFlags.ReadWrite);
                X509Certificate2Collection certificates = store.Certificates;
                if (certificates.Count > 0)
                {
                    foreach (X509Certificate2 certificate in certificates)
                    {
                        // Every certificate whose subject contains m_appSubject is removed, not
                        // only the first.
                        if (certificate.Subject.Contains(m_appSubject))
                        {
                            Logger.DebugFormat(StringTable.CachedString116(), certificate.FriendlyName);
                            store.Remove(certificate);
                        }
                    }
                }
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Delete all Root certificates from the store
        /// </summary>
        public void RemoveRootCertificates()
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            try
            {
                store.Open(OpenFlags.ReadWrite);
                X509Certificate2Collection certificates = store.Certificates;
                if (certificates.Count > 0)
                {
                    string subject = string.Format(StringTable.CachedString114(), StringTable.CachedString115());
                    // Matches are collected first and then removed with one RemoveRange call,
                    // whose count is logged.
                    X509Certificate2Collection rootCertificates = new X509Certificate2Collection();
                    foreach (X509Certificate2 certificate in certificates)
                    {
                        if (certificate.Subject.Equals(subject))
                        {
                            rootCertificates.Add(certificate);
                        }
                    }
                    if (rootCertificates.Count > 0)
                    {
                        Logger.DebugFormat(StringTable.CachedString117(), rootCertificates.Count);
                        store.RemoveRange(rootCertificates);
                    }
                }
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Find absolute path to one of the tools.
        /// </summary>
        /// <param name="baseName">basename</param>
        /// <returns>absolute path</returns>
        private string FindToolPath(string baseName)
        {
            string localPath = m_workingDir + StringTable.CachedString118() + baseName;
            if (!File.Exists(localPath))
            {
                string foundPath = LocateTool(baseName);
                // A null or empty lookup result counts as not found; the message names the local
                // path that was tried.
                if (string.IsNullOrEmpty(foundPath))
                {
                    throw new Exception(
                        string.Format(StringTable.CachedString119(), localPath)
                    );
                }
                Logger.DebugFormat(StringTable.CachedString120(), foundPath);
                return foundPath;
            }
            Logger.DebugFormat(StringTable.CachedString121(), localPath);
            return localPath;
        }

        private string LocateTool(string baseName)
        {
            // Runs the program named by the string-table entry with baseName as its only argument,
            // and takes its whole standard output as the path.
            m_process.StartInfo.FileName = StringTable.CachedString122();
            m_process.StartInfo.Arguments = baseName;
            string output = RunProcess();
            // When the exit code is 0 and the output ends with the string-table suffix, the last
            // two characters are dropped, so a 20-character output becomes 18. Otherwise the
            // output is returned unchanged, including after a non-zero exit.
            if (m_process.ExitCode == 0 && output != null && output.EndsWith(StringTable.CachedString123()))
            {
                output = output.Substring(0, output.Length - 2);
            }
            Logger.DebugFormat(StringTable.CachedString124(), baseName, output);
            return output;
        }

        /// <summary>
        /// Create the Root CA certificate. Throws if the tool does not
        /// report success.
        /// </summary>
        public void CreateRootCertificate()
        {
            // The second argument is the string-table entry that ImportAppCertificate later passes
            // to FindToolPath as a file name.
            string arguments = string.Format(StringTable.CachedString125(), string.Format(StringTable.CachedString114(), StringTable.CachedString115()), StringTable.CachedString126());
            // FileName is taken straight from the string table, not from m_makeCertPath.
            m_process.StartInfo.FileName = StringTable.CachedString110();
            m_process.StartInfo.Arguments = arguments;
            string output = RunProcess();
            Logger.DebugFormat(StringTable.CachedString127(), arguments, output);
            // Only the lowercased output is checked for a string-table marker; the exit code is
            // not examined, and any other output becomes the exception message.
            if (!output.ToLower().Contains(StringTable.CachedString128()))
            {
                throw new Exception(
                    string.Format(StringTable.CachedString129(), output)
                );
            }
        }

        private string RunProcess()
        {
            // Start throws if FileName cannot be started. Output is read to the end before
            // WaitForExit, so a child that fills the pipe cannot block while this side waits for
            // it.
            m_process.Start();
            string output = m_process.StandardOutput.ReadToEnd();
            m_process.WaitForExit();
            return output;
        }

        /// <summary>
        /// Move the root certificate from file to the local machine store
        /// </summary>
        public void ImportAppCertificate()
        {
            // This is the same string-table entry that CreateRootCertificate passes as its second
            // argument; FindToolPath tries the working directory first and throws if the file is
            // absent.
            string filePath = FindToolPath(StringTable.CachedString126());
            X509Certificate2 certificate = new X509Certificate2(filePath);

            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            Logger.DebugFormat(StringTable.CachedString130(), filePath);
            try
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(certificate);
            }
            finally
            {
                store.Close();
            }
            Logger.DebugFormat(StringTable.CachedString131(), filePath);
            // The file is deleted only after Add succeeded and the store was closed; if Open or
            // Add throws, the file stays.
            File.Delete(filePath);
        }

        /// <summary>
        /// Returns the hash of the client certificate
        /// </summary>
        /// <returns>the hash</returns>
        private string GetAppCertificateHash()
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            // This starting value is returned when the store is empty or no subject matches.
            string hash = StringTable.CachedString132();
            try
            {
                store.Open(OpenFlags.ReadWrite);
                X509Certificate2Collection certificates = store.Certificates;
                if (certificates.Count > 0)
                {
                    // The loop does not break, so if several certificates match, the last one
                    // enumerated supplies the hash.
                    foreach (X509Certificate2 certificate in certificates)
                    {
                        if (certificate.Subject.Contains(m_appSubject))
                        {
                            // GetCertHashString returns the SHA-1 thumbprint as hexadecimal text.
                            hash = certificate.GetCertHashString();
                            Logger.DebugFormat(StringTable.CachedString133(), hash);
                        }
                    }
                }
                return hash;
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Attach the certificate to IP-endpoint
        /// </summary>
        /// <returns>false if hash not found</returns>
        public bool BindAppCertificate()
        {
            string hash = GetAppCertificateHash();
            // False is returned, without running the tool, only when the hash equals string-table
            // entry 134.
            if (hash.Equals(StringTable.CachedString134()))
            {
                return false;
            }
            m_process.StartInfo.FileName = m_httpCfgPath;
            m_process.StartInfo.Arguments = 
                string.Format(StringTable.CachedString135(), m_port, hash);
            string output = RunProcess();
            Logger.DebugFormat(StringTable.CachedString136(), hash, output);
            // The tool output is only logged, so true means the command ran, not that the binding
            // took effect.
            return true;
        }

        /// <summary>
        /// Find out whether any binding exists yet.
        /// </summary>
        /// <returns>true if already bound</returns>
        public bool IsSslBound()
        {
            m_process.StartInfo.FileName = m_httpCfgPath;
            m_process.StartInfo.Arguments = string.Format(StringTable.CachedString137(), m_port);
            string output = RunProcess();
            Logger.DebugFormat(StringTable.CachedString138(), output);
            // The port counts as bound only if the output begins with the formatted text; any text
            // before it gives false.
            return output.StartsWith(string.Format(StringTable.CachedString139(), m_port));
        }

        /// <summary>
        /// Returns hash of existing certificate
        /// </summary>
        /// <param name="output"></param>
        /// <returns></returns>
        private string ParseBoundHash(string output)
        {
            string result = StringTable.CachedString134();
            int index = output.IndexOf(StringTable.CachedString140());
            // index > 0 means a label at the very start of the output counts as not found, and
            // string-table entry 134 is returned.
            if (index > 0)
            {
                // If the label is at index 10 and is 26 characters long, rest starts at index 36
                // of output. A line break 40 characters into rest makes those 40 characters the
                // value.
                string rest = output.Substring(index + StringTable.CachedString140().Length);
                int lineEnd = rest.IndexOf(Environment.NewLine);
                // lineEnd > 0 also rejects an empty value directly followed by the line break, and
                // a value with no line break after it.
                if (lineEnd > 0)
                {
                    // Takes the rest of the line up to the line break, then applies the
                    // replacement to it.
                    result = rest.Substring(0, lineEnd).Replace(StringTable.CachedString141(), StringTable.CachedString142());
                }
            }
            return result;
        }

        /// <summary>
        /// Returns IP endpoint
        /// </summary>
        /// <param name="output"></param>
        /// <returns></returns>
        private string ParseBoundEndpoint(string output)
        {
            string result = StringTable.CachedString134();
            // Uses the same label-then-line-break parsing as ParseBoundHash, with its own label
            // and no replacement; the index > 0 and lineEnd > 0 rules apply too.
            int index = output.IndexOf(StringTable.CachedString143());
            if (index > 0)
            {
                string rest = output.Substring(index + StringTable.CachedString143().Length);
                int lineEnd = rest.IndexOf(Environment.NewLine);
                if (lineEnd > 0)
                {
                    result = rest.Substring(0, lineEnd);
                }
            }
            return result;
        }

        /// <summary>
        /// Verify whether the certificate bound to the port is the same as the management client
        /// </summary>
        /// <returns>true if all is fine</returns>
        public bool IsSslCertificateCurrent()
        {
            m_process.StartInfo.FileName = m_httpCfgPath;
            m_process.StartInfo.Arguments = string.Format(StringTable.CachedString137(), m_port);
            string output = RunProcess();
            // Both hashes are lowercased, so differences in hexadecimal letter case do not count.
            string boundHash = ParseBoundHash(output).ToLower();
            string appHash = GetAppCertificateHash().ToLower();
            Logger.DebugFormat(StringTable.CachedString144(), boundHash, appHash);
            return appHash.Equals(boundHash);
        }

        /// <summary>
        /// Tear-off the existing binding of the IP endpoint and port
        /// </summary>
        public void UnbindSsl()
        {
            // FileName set here stays on the shared Process for the delete call below.
            m_process.StartInfo.FileName = m_httpCfgPath;
            m_process.StartInfo.Arguments = string.Format(StringTable.CachedString137(), m_port);
            string output = RunProcess();
            string endpoint = ParseBoundEndpoint(output);
            if (endpoint.Equals(StringTable.CachedString134()))
            {
                // Thrown when no endpoint could be parsed from the query output.
                throw new Exception(StringTable.CachedString145());
            }
            // The endpoint is inserted exactly as the query reported it.
            m_process.StartInfo.Arguments = string.Format(StringTable.CachedString146(), endpoint);
            output = RunProcess();
            Logger.DebugFormat(StringTable.CachedString147(), output);
        }

        /// <summary>
        /// Create the client certificate
        /// </summary>
        /// <exception cref="Exception"></exception>
        public void CreateAppCertificate()
        {
            m_process.StartInfo.FileName = m_makeCertPath;
            // Uses the constructor's resolved path; string-table entry 115 is the same one that
            // forms the root certificate's subject.
            string arguments = string.Format(StringTable.CachedString148(), m_appSubject, StringTable.CachedString115());
            m_process.StartInfo.Arguments = arguments;
            string output = RunProcess();
            Logger.DebugFormat(StringTable.CachedString149(), output);
            if (!output.ToLower().Contains(StringTable.CachedString128()))
            {
                throw new Exception(
                    string.Format(StringTable.CachedString129(), output)
                );
            }
        }

        public string ComputeCertificateHash(X509Certificate2 certificate)
        {
            byte[] hashBytes = null;
            using (SHA256Managed sha256 = new SHA256Managed())
            {
                // The hash covers the certificate's DER-encoded RawData with SHA-256, unlike the
                // SHA-1 thumbprint used for binding.
                hashBytes = sha256.ComputeHash(certificate.RawData);
            }
            // For the 32-byte hash, BitConverter.ToString gives 95 characters of uppercase hex
            // pairs joined by hyphens; the string-table entry is then replaced with nothing and
            // the result lowercased.
            string hash = BitConverter.ToString(hashBytes).Replace(StringTable.CachedString150(), string.Empty).ToLower();

            return hash;
        }
    }
}
