using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Core.Tests
{
    /// <summary>
    /// What an install gives the core, made once per test process under a temporary root: the
    /// Lang resources under CommonAppData (Localizer), the registry's HomeDirectory, the user
    /// folders, and the file of the credential-store stand-in. Call Ensure() before using the core.
    /// </summary>
    internal static class CoreTestEnvironment
    {
        internal const string VERSION = "28.0.0.28089";
        internal static readonly string Root = Path.Combine(Path.GetTempPath(), "core-tests-" + Process.GetCurrentProcess().Id);

        static CoreTestEnvironment()
        {
            string bin = Path.GetDirectoryName(new Uri(typeof(CoreTestEnvironment).Assembly.CodeBase).LocalPath);
            string lang = Path.Combine(Root, "ProgramData", "Renvonix Design", VERSION, "Lang");
            Directory.CreateDirectory(lang);
            foreach (string file in Directory.GetFiles(Path.Combine(bin, "Lang"), "*.resources"))
                File.Copy(file, Path.Combine(lang, Path.GetFileName(file)), true);
            Directory.CreateDirectory(Path.Combine(Root, "Home"));

            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("PROGRAMDATA", Path.Combine(Root, "ProgramData"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "share"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("RENVONIX_CREDENTIAL_STORE", Path.Combine(Root, "credentials"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Renvonix, Inc.\Renvonix Design\" + VERSION))
            {
                key.SetValue("HomeDirectory", Path.Combine(Root, "Home") + Path.DirectorySeparatorChar);
                key.Flush();
            }
        }

        internal static void Ensure()
        {
        }

        /// <summary>
        /// Runs action with the console's output captured (and input taken from input).
        /// </summary>
        internal static string Capture(Action action, string input = "")
        {
            TextWriter oldOut = Console.Out;
            TextReader oldIn = Console.In;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Console.SetIn(new StringReader(input));
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(oldOut);
                Console.SetIn(oldIn);
            }
            return output.ToString();
        }
    }
}
