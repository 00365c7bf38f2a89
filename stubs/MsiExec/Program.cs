// Stand-in for Windows Installer's MsiExec.exe, for RemoveOldTelsaRios under Mono.
// Takes "/X{product code}" or "/I{product code}" and "/quiet", and does the visible part of an uninstall:
// the product's entry is removed from the registry's Uninstall key.
using System;
using System.Linq;
using Microsoft.Win32;

namespace MsiExec
{
    class Program
    {
        const string UninstallKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";

        static int Main(string[] args)
        {
            var product = args.FirstOrDefault(a => a.StartsWith("/X", StringComparison.OrdinalIgnoreCase) ||
                                                   a.StartsWith("/I", StringComparison.OrdinalIgnoreCase));
            if (product == null)
            {
                Console.WriteLine("MsiExec: no product given");
                return 1639; // ERROR_INVALID_COMMAND_LINE
            }
            var code = product.Substring(2);
            using (var uninstall = Registry.LocalMachine.OpenSubKey(UninstallKey, true))
            {
                var entry = uninstall?.GetSubKeyNames().FirstOrDefault(name =>
                    name.Equals(code, StringComparison.OrdinalIgnoreCase) ||
                    Convert.ToString(uninstall.OpenSubKey(name)?.GetValue("UninstallString")).Contains(code));
                if (entry == null)
                {
                    Console.WriteLine("MsiExec: product " + code + " is not installed");
                    return 1605; // ERROR_UNKNOWN_PRODUCT
                }
                uninstall.DeleteSubKeyTree(entry);
                Console.WriteLine("MsiExec: uninstalled " + code);
            }
            return 0;
        }
    }
}
