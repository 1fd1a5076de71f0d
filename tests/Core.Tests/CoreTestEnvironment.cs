using System;
using System.Diagnostics;
using System.IO;
using Renvonix.TestSupport;

namespace Core.Tests
{
    /// <summary>
    /// What an install gives the core, made once per test process under a temporary root: the
    /// Lang resources under CommonAppData (Localizer), the registry's HomeDirectory, the user
    /// folders, and the file of the credential-store stand-in. Call Ensure() before using the core.
    /// </summary>
    internal static class CoreTestEnvironment
    {
        internal static readonly string Root = Path.Combine(Path.GetTempPath(), "core-tests-" + Process.GetCurrentProcess().Id);

        static CoreTestEnvironment()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "share"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("RENVONIX_CREDENTIAL_STORE", Path.Combine(Root, "credentials"));
            TestInstall.Lay(Root, Path.GetDirectoryName(new Uri(typeof(CoreTestEnvironment).Assembly.CodeBase).LocalPath));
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
