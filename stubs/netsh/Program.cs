// Stand-in for Windows' netsh, which these machines don't have. It knows one command,
// "http add urlacl url=URL user=USER", and records each reservation as a line of urlacl.txt
// beside itself.
using System;
using System.IO;
using System.Linq;

namespace Netsh
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 5 || args[0] != "http" || args[1] != "add" || args[2] != "urlacl"
                || !args[3].StartsWith("url=") || !args[4].StartsWith("user="))
            {
                Console.WriteLine("The following command was not found: {0}.", string.Join(" ", args));
                return 1;
            }
            string url = args[3].Substring("url=".Length);
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "urlacl.txt");
            if (File.Exists(file) && File.ReadAllLines(file).Any((line) => line.Split(' ')[0] == url))
            {
                Console.WriteLine("Url reservation add failed, Error: 183");
                Console.WriteLine("Cannot create a file when that file already exists.");
                return 183;
            }
            File.AppendAllText(file, url + " " + args[4].Substring("user=".Length) + Environment.NewLine);
            Console.WriteLine("URL reservation successfully added");
            return 0;
        }
    }
}
