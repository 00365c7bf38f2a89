/*
 * Seeds uninstall entries in the registry, runs the removal tool as a separate process, and checks
 * its printed output and the entries left behind. The four entries cover different cases: the
 * expected publisher and product name with an MsiExec uninstaller, the same with a plain
 * uninstaller, another publisher, and another product name. The test expects the first two to be
 * listed and only the MsiExec one removed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace TelsaRio.Tests
{
    public class RemoveOldTelsaRiosTests
    {
        /// <summary>
        /// Registry path of uninstall entries, used here under LocalMachine.
        /// </summary>
        const string Uninstall = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>
        /// Creates or opens the entry key and sets the three values each entry gets.
        /// </summary>
        static void Seed(RegistryKey root, string key, string publisher, string name, string uninstall)
        {
            using (var entry = root.CreateSubKey(key))
            {
                entry.SetValue("Publisher", publisher);
                entry.SetValue("DisplayName", name);
                entry.SetValue("UninstallString", uninstall);
            }
        }

        [Fact]
        public void ListsOldVersionsAndUninstallsTheMsiOnes()
        {
            // tests/run points MONO_REGISTRY_PATH at a fresh folder: the tool and the MsiExec stand-in share it with this process
            Assert.NotNull(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
            using (var root = Registry.LocalMachine.CreateSubKey(Uninstall))
            {
                Seed(root, "{11111111-AAAA}", "Bellavex Software, Inc.", "TelsaRio 3.1", "MsiExec.exe /X{11111111-AAAA}");
                Seed(root, "TelsaRio2", "Bellavex Software, Inc.", "TelsaRio 2.0", @"C:\TelsaRio2\uninstall.exe");
                Seed(root, "{22222222-BBBB}", "Other Corp", "TelsaRio Clone", "MsiExec.exe /X{22222222-BBBB}");
                Seed(root, "{33333333-CCCC}", "Bellavex Software, Inc.", "Other Product", "MsiExec.exe /X{33333333-CCCC}");
            }

            // The tool's Debug build for net48, found from the repository root.
            var folder = Path.Combine(Repository.Root, "003_RemoveOldTelsaRios", "bin", "Debug", "net48");
            var info = new ProcessStartInfo(Path.Combine(folder, "RemoveOldTelsaRios.exe"))
            {
                WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true
            };
            string output;
            using (var process = Process.Start(info))
            {
                // Reading all output before waiting keeps the child from blocking on a full pipe.
                // The wait is capped at 60 seconds.
                output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
            }

            Assert.Contains("TelsaRio 3.1", output);
            Assert.Contains("TelsaRio 2.0", output);
            Assert.DoesNotContain("Clone", output);
            Assert.DoesNotContain("Other Product", output);
            Assert.Contains("MsiExec: uninstalled {11111111-AAAA}", output);
            using (var root = Registry.LocalMachine.OpenSubKey(Uninstall))
            {
                // Key names are lowercased because registry names ignore case, and sorted
                // ordinally. The MsiExec entry's key is the only one gone.
                Assert.Equal(new[] { "telsario2", "{22222222-bbbb}", "{33333333-cccc}" }, root.GetSubKeyNames().Select(n => n.ToLowerInvariant()).OrderBy(n => n, StringComparer.Ordinal));
            }
        }
    }
}
