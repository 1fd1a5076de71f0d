using System;
using System.IO;
using Microsoft.Win32;

namespace Renvonix.TestSupport
{
    /// <summary>
    /// What an installer gives the program, laid out under a test's temporary root: the English
    /// Lang resources (from the test output's Lang folder) under CommonAppData, a Home folder named
    /// by the registry's HomeDirectory, and the environment that points Mono's registry and the
    /// shell-folder stand-in there. Linked into each test project that starts the program's code.
    /// </summary>
    internal static class TestInstall
    {
        internal const string VERSION = "28.0.0.28089";

        /// <summary>Lays out the install under root from the test output folder bin; returns Home.</summary>
        internal static string Lay(string root, string bin)
        {
            string lang = Path.Combine(root, "ProgramData", "Renvonix Design", VERSION, "Lang");
            Directory.CreateDirectory(lang);
            foreach (string file in Directory.GetFiles(Path.Combine(bin, "Lang"), "*.resources"))
                File.Copy(file, Path.Combine(lang, Path.GetFileName(file)), true);
            string home = Path.Combine(root, "Home");
            Directory.CreateDirectory(home);

            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
            Environment.SetEnvironmentVariable("PROGRAMDATA", Path.Combine(root, "ProgramData"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Renvonix, Inc.\Renvonix Design\" + VERSION))
            {
                key.SetValue("HomeDirectory", home + Path.DirectorySeparatorChar);
                key.Flush();
            }
            return home;
        }
    }
}
