/*
 * Runs the launcher's start code against an installed layout that the static constructor builds
 * once per test process under the temp folder. Most tests call the non-public run method on the
 * shared Executive.Singleton through reflection. The -X test instead starts the copied exe in a
 * child mono process, which reads the same Home/Program folder and inherits XDG_DATA_HOME.
 * JobProbe is the class that job loads, and the file it writes is the result that test checks. All
 * tests share the layout and the singleton.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using com.renvonix.executive;
using Renvonix.TestSupport;
using Xunit;

namespace Executive.Tests
{
    /// <summary>
    /// The launcher's jobs, run through Executive's own start code (Executive.Singleton and its
    /// run method, or the built exe in a child mono process) on an installed layout made once
    /// per test process: Home/Program with the exe, the licence stand-in and the native
    /// stand-ins, the Lang resources under CommonAppData, and the registry values.
    /// </summary>
    public class ExecutiveTests
    {
        /// <summary>
        /// A fixed folder name, so each test process deletes the layout of the one before and lays
        /// it again.
        /// </summary>
        private static readonly string root = Path.Combine(Path.GetTempPath(), "executive-tests");
        private static readonly string program = Path.Combine(root, "Home", "Program");

        static ExecutiveTests()
        {
            // The test run may shadow-copy assemblies: the build output is where they came from.
            // The layout of an earlier run is replaced.
            if (Directory.Exists(root))
                Directory.Delete(root, true);
            // CodeBase is a file: URL; going through Uri turns it into a local path.
            string bin = Path.GetDirectoryName(new Uri(typeof(ExecutiveStrings).Assembly.CodeBase).LocalPath);
            Directory.CreateDirectory(program);
            foreach (string file in Directory.GetFiles(bin))
            {
                string name = Path.GetFileName(file);
                // The prefix match takes the exe and every file named after it, such as its
                // .config; each .so in the output is copied as well.
                if (name.StartsWith("RenvonixDesign.exe") || name == "LicenseDll.dll" || name.EndsWith(".so"))
                    File.Copy(file, Path.Combine(program, name), true);
            }
            // The -X job loads its class from Program/<dll>.dll: this assembly's JobProbe.
            File.Copy(new Uri(typeof(JobProbe).Assembly.CodeBase).LocalPath, Path.Combine(program, "ExecutiveJobs.dll"), true);
            Directory.CreateDirectory(Path.Combine(root, "share", "Renvonix Design"));
            // Set in this process; the child mono process gets it too, because ProcessStartInfo
            // starts from the current environment.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "share"));
            TestInstall.Lay(root, bin);
        }

        private static void run(params string[] arguments)
        {
            com.renvonix.executive.Executive executive = com.renvonix.executive.Executive.Singleton;
            // run takes one string[] parameter, so the arguments are wrapped in a new object[] to
            // keep Invoke from spreading them over parameters.
            MethodInfo run = typeof(com.renvonix.executive.Executive).GetMethod("run", BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                run.Invoke(executive, new object[] { arguments });
            }
            catch (TargetInvocationException x)
            {
                // Rethrows the exception run itself raised, so tests can check its message; its
                // original stack trace is lost.
                throw x.InnerException;
            }
        }

        [Fact]
        public void NoArgumentsShowsTheUnlicensedDialogAndExitEndsTheStart()
        {
            string shownPanel = null;
            // A WinForms Timer ticks on the thread whose message loop is running, so the handler
            // runs while run() waits in the dialog's modal loop.
            Timer timer = new Timer();
            timer.Interval = 300;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is StartupFlowDialog && form.Visible)
                    {
                        // Relies on the dialog's control tree: the panel being shown is the first
                        // child of its first control.
                        Control panel = form.Controls[0].Controls[0];
                        shownPanel = panel.GetType().Name;
                        foreach (Control control in panel.Controls)
                        {
                            Button button = control as Button;
                            // Removing & strips the mnemonic marker, so "E&xit" also matches.
                            if (button != null && button.Text.Replace("&", "") == "Exit")
                            {
                                // Stopped before the click, so a later tick cannot click again
                                // while the dialog closes.
                                timer.Stop();
                                button.PerformClick();
                                return;
                            }
                        }
                    }
                }
            };
            timer.Start();
            try
            {
                // Returning normally is the path on which Main exits with code 0.
                run();
            }
            finally
            {
                // Disposed even when run throws, so no tick reaches a later test.
                timer.Dispose();
            }
            // If the dialog never showed, shownPanel stays null and this fails.
            Assert.Equal("LicenseEntryPanel", shownPanel);
        }

        [Fact]
        public void DashXRunsTheNamedClassFromTheProgramFolder()
        {
            string output = Path.Combine(root, "probe.txt");
            // -X takes the class name and the dll name without .dll; the two arguments after them
            // go to JobProbe.Main, so the file should hold the output path, "|", then "second".
            ProcessStartInfo start = new ProcessStartInfo("mono",
                "\"" + Path.Combine(program, "RenvonixDesign.exe") + "\" -X Executive.Tests.JobProbe ExecutiveJobs \"" + output + "\" second");
            start.UseShellExecute = false;
            // Asks mono to map file paths case-insensitively.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                // Bounded to 60 s, so a launcher stuck on a dialog fails the test instead of
                // hanging it.
                Assert.True(process.WaitForExit(60000), "the launcher did not end");
                Assert.Equal(0, process.ExitCode);
            }
            Assert.Equal(output + "|second", File.ReadAllText(output));
        }

        [Fact]
        public void DashXWithoutClassAndDllIsMissingAnArgument()
        {
            Exception x = Assert.ThrowsAny<Exception>(() => run("-X", "OnlyAClass"));
            Assert.Equal("Missing argument", x.Message);
        }

        [Fact]
        public void UnknownSwitchIsAnInvalidCommandSwitch()
        {
            Exception x = Assert.ThrowsAny<Exception>(() => run("-Q"));
            Assert.Equal("Invalid command switch", x.Message);
        }

        [Fact]
        public void OneDashArgumentIsSplitOnWhitespaceWithQuotesGrouping()
        {
            MethodInfo preprocess = typeof(com.renvonix.executive.Executive).GetMethod("preprocessArguments", BindingFlags.Instance | BindingFlags.NonPublic);
            // The second slot is the out parameter, which Invoke writes back into call[1]; the
            // double space and the tab split like one space, and the quotes group "My Class" and
            // are dropped.
            object[] call = new object[] { new string[] { "-X  \"My Class\" dll\tx" }, null };
            string[] arguments = (string[])preprocess.Invoke(com.renvonix.executive.Executive.Singleton, call);
            Assert.Equal(new string[] { "-X", "My Class", "dll", "x" }, arguments);
            Assert.Equal(true, call[1]);
        }

        [Fact]
        public void LExceptionWithOnlyAnInnerExceptionTakesItsMessage()
        {
            Assert.Equal("inner text", new com.renvonix.executive.locale.LException(new Exception("inner text")).Message);
        }

        // A lone apostrophe and a doubled one ('') each come out as one apostrophe.
        [Fact]
        public void FormattedMessageShowsOneApostrophe()
        {
            Assert.Equal("it's 3, it's 4", com.renvonix.executive.locale.Localizer.formatMessage("it's {0}, it''s {1}", new object[] { 3, 4 }));
        }

        [Fact]
        public void CachedImageListGivesAnIconForAnImageAlreadyTakenAsBitmap()
        {
            // The constructor is non-public and takes one argument, passed as null.
            com.renvonix.executive.locale.CachedImageList images = (com.renvonix.executive.locale.CachedImageList)Activator.CreateInstance(
                typeof(com.renvonix.executive.locale.CachedImageList), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { null }, null);
            images.setImages(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16) });
            System.Drawing.Bitmap bitmap = images.getBitmap(0);
            Assert.Equal(16, images.getIcon(0).Width);
            // Keeps the bitmap from getBitmap reachable until after getIcon, so a collection
            // cannot free it during that call.
            GC.KeepAlive(bitmap);
        }
    }

    /// <summary>The class the -X job runs: writes its arguments to the file named first.</summary>
    public static class JobProbe
    {
        public static void Main(string[] args)
        {
            // args[0] is the output path, so the written text begins with it.
            File.WriteAllText(args[0], string.Join("|", args));
        }
    }
}
