/*
 * Runs the built InstallationOperations.exe under mono in an empty temporary directory, with every
 * PATH entry mentioning msbuild removed. It then expects the Turkish message on stderr, exit code
 * 0 and no temp folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace InstallationOperations.Tests
{
    public class InstallationOperationsTests
    {
        [Fact]
        public void StopsBeforeScaffoldingWhenPathLacksMSBuild()
        {
            string exe = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..",
                "001_InstallationOperations", "bin", "Debug", "net48", "InstallationOperations.exe"));
            string workDir = Directory.CreateTempSubdirectory().FullName;
            var start = new ProcessStartInfo("mono", "\"" + exe + "\"")
            {
                WorkingDirectory = workDir,
                RedirectStandardInput = true,
                RedirectStandardError = true,
                StandardErrorEncoding = Encoding.UTF8,
            };
            // Matching is case-insensitive, and entries are split and rejoined with ':' as on
            // Unix.
            start.Environment["PATH"] = string.Join(":", Environment.GetEnvironmentVariable("PATH").Split(':')
                .Where(entry => !entry.ToLower().Contains("msbuild")));
            start.Environment["LANG"] = "C.UTF-8";

            using var process = Process.Start(start);
            // Closing stdin makes any read of input see its end instead of waiting.
            process.StandardInput.Close();
            // Reading stderr before WaitForExit keeps a full pipe from stalling the child process.
            string error = process.StandardError.ReadToEnd();
            process.WaitForExit();

            Assert.Equal("İlk Environment.exe dosyasını çalıştırın.", error);
            Assert.Equal(0, process.ExitCode);
            Assert.False(Directory.Exists(Path.Combine(workDir, "temp")));
        }
    }
}
