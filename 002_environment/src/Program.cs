/*
 * Prepares a machine for a Netsis NetOpenX50 setup. It first requires MSBuild to be reachable,
 * either through the machine PATH or the msbuildPath app setting. It then swaps in a local
 * NetOpenX50.dll with a dated backup of the installed one, or asks before continuing without it.
 * Finally it runs RegKontrol.exe, appends msbuildPath to the machine PATH if needed, and reports
 * what happened.
 */
using System;
using System.Configuration;
using System.Linq;

namespace environment
{
    public class Program
    {
        static void Main(string[] args)
        {
            string path = Environment.GetEnvironmentVariable("PATH",EnvironmentVariableTarget.Machine);
            string msbuildPath = ConfigurationManager.AppSettings.Get("msbuildPath");
            // The program exits only when neither source mentions MSBuild, so at least one of them
            // holds it from here on.
            if (!path.ToLower().Contains("msbuild") && string.IsNullOrEmpty(msbuildPath))
            {
                Console.WriteLine("Environment.exe.config dosyasına MSBuild.exe'nin path'ini ekleyip tekrar çalıştırın.");
                Console.WriteLine("MSBuild.exe path'i şuna benzerdir: C:\\Program Files\\Microsoft Visual Studio\\2022\\Professional\\MSBuild\\Current\\Bin");
                Console.ReadKey();
                Environment.Exit(0);
            }
            // The culture's short date format is used with slashes stripped, so the text can sit
            // in a backup file name; other separators are kept.
            string today = DateTime.Today.ToString("d").Replace("/","");
            bool wasDllEx = false;
            System.Diagnostics.Process proc;
            if (System.IO.File.Exists("NetOpenX50.dll"))
            {
                // md's result is not chained, so an existing backup folder from an earlier update
                // doesn't stop the move; move and copy are chained with &&.
                var swap = System.Diagnostics.Process.Start("CMD.exe", "cmd /c md C:\\Netsis\\ENTERPRISE9\\TemelSet\\NetOpenX50Old & cmd /c \"move C:\\Netsis\\ENTERPRISE9\\TemelSet\\NetOpenX50.dll C:\\Netsis\\ENTERPRISE9\\TemelSet\\NetOpenX50Old\\NetOpenX50-"+today+".dll\" && cmd /c \"copy NetOpenX50.dll C:\\Netsis\\ENTERPRISE9\\TemelSet\\\"");
                swap.WaitForExit();
                // The exit code is that of the last command that ran, so a failed move skips the
                // copy and leaves this false.
                wasDllEx = swap.ExitCode == 0;
            }else
            {
                Console.WriteLine("Bu dizinde güncel NetOpenX50.dll bulunamadı. Mevcuttaki NetOpenx50.dll'i kullanılacak.\nYine de devam etmek istiyor musunuz?");
                Console.WriteLine("E - Evet");
                Console.WriteLine("H - Hayır");
                string check = Console.ReadLine().ToLower();
                // "h", "hayır" and "n" exit, "e" and "y" continue, "cat" prints art and exits, and
                // any other answer also exits.
                if (check.Equals("h") || check.Equals("hayır") || check.Equals("n"))
                    Environment.Exit(0);
                else if (check.Equals("cat"))
                {
                    Console.Write("             _,'|             _.-''``-...___..--';)\r\n           /_ \\'.      __..-' ,      ,--...--'''\r\n          <\\    .`--'''       `     /'\r\n           `-';'               ;   ; ;\r\n     __...--''     ___...--_..'  .;.'\r\n    (,__....----'''       (,..--''");
                    Console.ReadKey();
                    Environment.Exit(0);
                }
                else if (!check.Equals("e") && !check.Equals("y"))
                    Environment.Exit(0);
            }

            proc = System.Diagnostics.Process.Start("C:\\Netsis\\ENTERPRISE9\\Servis\\RegKontrol.exe");
            proc.WaitForExit();
            if (!string.IsNullOrEmpty(path) && !path.ToLower().Contains("msbuild"))
            {
                Environment.SetEnvironmentVariable("PATH", path + ";" + msbuildPath, EnvironmentVariableTarget.Machine);
            }
            if (wasDllEx)
                Console.WriteLine("Eski NetOpenX50.dll dosyası C:\\Netsis\\ENTERPRISE9\\TemelSet\\NetOpenX50Old\\ altına taşındı.");
            Console.Write("InstallationOperations.exe dosyasını çalıştırın.");
            Console.ReadKey();
            Environment.Exit(0);
        }
    }
}
