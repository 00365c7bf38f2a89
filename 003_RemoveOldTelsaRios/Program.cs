/*
 * Finds installed products from a fixed publisher whose display name contains a fixed product name
 * by reading each machine-wide uninstall registry entry, then quietly runs each one's MsiExec
 * uninstall command in turn. Main collects all matches into a dictionary and closes the registry
 * key before any uninstaller starts. Exceptions from any single entry or uninstall are swallowed,
 * so the rest still run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Win32;
using System.Linq;

namespace RemoveOldTelsaRios
{
    class Program
    {
        static void Main(string[] args)
        {
            // Keyed by display name, so entries sharing a name keep only the last uninstall string
            // read.
            var applicationsToRemove = new Dictionary<string, string>();
            // Finds all the TelsaRio versions installed on the customer computer so that they may be uninstalled before the current version is installed
            using (RegistryKey localKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall"))
            {
                foreach (String subName in localKey.GetSubKeyNames())
                {
                    try
                    {
                        using (RegistryKey subKey = localKey.OpenSubKey(subName))
                        if (subKey != null)
                        {
                            foreach (var valueName in subKey.GetValueNames())
                            {
                                // A missing Publisher converts to an empty string and never
                                // matches.
                                if (Convert.ToString(subKey.GetValue("Publisher")).Equals("Bellavex Software, Inc.", StringComparison.OrdinalIgnoreCase))
                                {
                                    var appDisplayName = Convert.ToString(subKey.GetValue("DisplayName"));

                                    if (!appDisplayName.Contains("TelsaRio"))
                                    {
                                        // Leaving the value loop for this key is enough, because
                                        // every pass tests the same Publisher and DisplayName.
                                        break;
                                    }
                                    applicationsToRemove[appDisplayName] = Convert.ToString(subKey.GetValue("UninstallString"));
                                }
                            }

                        }
                    
                    }
                    catch (System.Exception)
                    {

                    }
                }
            }

            // Run the uninstall for older versions of TelsaRio
            foreach (var versionToRemove in applicationsToRemove)
            {
                try
                {
                    System.Console.WriteLine(versionToRemove.Key);
                    System.Console.WriteLine(versionToRemove.Value);
                    RemoveApp(versionToRemove.Value);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Strings without a case-sensitive "MsiExec.exe" are ignored and nothing is run.
        /// </summary>
        static void RemoveApp(string removeString)
        {
            var processArgs = "";
            if (removeString.Contains("MsiExec.exe"))
            {
                string exe = "MsiExec.exe";
                // For "C:\...\MsiExec.exe" /X{ID}, the text after the exe name is '" /X{ID}', and
                // trimming the quote leaves " /X{ID}".
                processArgs = removeString.Substring(removeString.IndexOf("MsiExec.exe") + "MsiExec.exe".Length).TrimStart('"');
                processArgs = processArgs + " /quiet";
                using (Process process = Process.Start(new ProcessStartInfo(exe, processArgs)))
                {
                    // Waiting makes the uninstalls run one after another.
                    process.WaitForExit();
                }
            }
        }
    }
}
