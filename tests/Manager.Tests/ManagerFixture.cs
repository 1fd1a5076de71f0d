/*
 * Builds a temporary install of the PDM server manager, runs the manager's UI on a dedicated STA
 * thread and lets tests act as the user on it. The constructor copies the server build and the
 * service scripts into the folder above the manager's, picks a free port, starts the UI thread and
 * opens the server management page there. Ui runs work on that thread with a timeout. Drive starts
 * an action, then answers message boxes and hands new windows to the test until a condition holds;
 * Run, EnsureRunning, EnsureStopped and CreateSafe are built on Drive. Field, Call and Click reach
 * private members through reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using BriroNo.com.renvonix.pdm;
using Xunit;

namespace Manager.Tests
{
    /// <summary>
    /// Lays out the installed form the manager expects (server in the folder above the manager's,
    /// with WelviZa.exe and the service scripts), gives it its own settings, data and service
    /// folders, and opens the tray context with the server management page on a UI thread.
    /// The server is the WelviZa build that this test project builds first (its output folder is
    /// recorded in the assembly's WelviZaDir metadata).
    /// </summary>
    public sealed class ManagerFixture : IDisposable
    {
        /// <summary>
        /// A hidden control created on the UI thread; only its handle is used, to send calls onto
        /// that thread.
        /// </summary>
        private Control ui;
        public string Root { get; }
        public string InstallDir { get; }
        public int Port { get; }
        public PDMServerManagerAppContext AppContext { get; private set; }
        public ServerManagementPage Page { get; private set; }
        public List<string> Messages { get; } = new List<string>();

        public ManagerFixture()
        {
            // A new folder for each fixture, so runs never share settings, data or service state.
            Root = Path.Combine(Path.GetTempPath(), "pdm-manager-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            Environment.SetEnvironmentVariable("SERVICECONTROL_HOME", Path.Combine(Root, "services"));
            string managerDir = Path.GetDirectoryName(typeof(ServerUtility).Assembly.Location);
            // Puts the manager's cmd folder first on the search path, joined with ':' as on Unix
            // systems.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(managerDir, "cmd") + ":" + Environment.GetEnvironmentVariable("PATH"));

            // The server goes into the parent of the manager's folder, which here is the parent of
            // the test output folder.
            InstallDir = Path.GetDirectoryName(managerDir);
            string server = typeof(ManagerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(x => x.Key == "WelviZaDir").Value;
            if (!File.Exists(Path.Combine(server, "WelviZa.dll")))
                throw new FileNotFoundException("the PDM server (WelviZa) is not built in " + server);
            // Every file and folder of the server build is copied, overwriting what an earlier run
            // left.
            foreach (string file in Directory.GetFiles(server))
                File.Copy(file, Path.Combine(InstallDir, Path.GetFileName(file)), true);
            foreach (string dir in Directory.GetDirectories(server))
                CopyTree(dir, Path.Combine(InstallDir, Path.GetFileName(dir)));
            // A copy of the server assembly under the name WelviZa.exe, next to the rest of the
            // build.
            File.Copy(Path.Combine(server, "WelviZa.dll"), Path.Combine(InstallDir, "WelviZa.exe"), true);
            // The manager's service scripts are placed next to the server.
            foreach (string bat in Directory.GetFiles(managerDir, "Pdm_*_WindowsService.bat"))
                File.Copy(bat, Path.Combine(InstallDir, Path.GetFileName(bat)), true);

            // Binding to port 0 and stopping at once yields a port that was free at that moment,
            // for the page to use.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                // Created on this thread so that this thread owns it; reading Handle makes sure
                // the window handle exists, which InvokeRequired and BeginInvoke rely on.
                ui = new Control();
                ui.CreateControl();
                IntPtr handle = ui.Handle;
                ready.Set();
                // Runs the message loop until Dispose calls Application.ExitThread on this thread.
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            if (!ready.WaitOne(TimeSpan.FromMinutes(2)))
                throw new TimeoutException("the manager's UI thread did not create its first window within 2 minutes");

            // The context and page are built on the UI thread, which must own every window the
            // manager opens.
            Ui(() =>
            {
                AppContext = new PDMServerManagerAppContext();
                Page = new ServerManagementPage(AppContext);
                AppContext.MainForm = Page;
                Page.Show();
                Page.PortNumber = Port;
            });
        }

        public void Dispose()
        {
            // Each cleanup step has its own catch, so a failure in one still lets the later ones
            // run.
            try
            {
                // A running service would outlive the test, so it is stopped and waited for up to
                // 20 seconds.
                ServiceController service = ServerUtility.GetPDMService("WelviZa");
                if (service != null && service.Status != ServiceControllerStatus.Stopped)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(20));
                }
            }
            catch (Exception) { }
            // Stops the scheduler and ends the message loop from within the UI thread.
            try { Ui(() => { Scheduler.Singleton.stop(true); Application.ExitThread(); }); } catch (Exception) { }
            try { Directory.Delete(Root, true); } catch (Exception) { }
        }

        private static void CopyTree(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            foreach (string dir in Directory.GetDirectories(source))
                CopyTree(dir, Path.Combine(target, Path.GetFileName(dir)));
        }

        public void Ui(Action action)
        {
            // Wraps the action as a function returning null, so both overloads share the timed
            // path.
            Ui<object>(() => { action(); return null; });
        }

        /// <summary>Runs on the UI thread; a UI thread that stays blocked fails the test.</summary>
        public T Ui<T>(Func<T> func)
        {
            // Already on the UI thread, so the function runs directly: posting it and waiting
            // would block the very thread that must run it.
            if (!ui.InvokeRequired)
                return func();
            IAsyncResult result = ui.BeginInvoke(func);
            // The wait is capped at 150 seconds, and the messages answered so far go into the
            // error to show where it stopped.
            if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(150)))
                throw new TimeoutException("the manager's UI thread is blocked; messages: " + string.Join(" | ", Messages));
            return (T)ui.EndInvoke(result);
        }

        /// <summary>
        /// Starts the action on the UI thread and then acts as the user: each message box is
        /// answered Yes/OK (its text goes to Messages), each other new window is handed to onForm,
        /// until done (checked on the UI thread) holds.
        /// </summary>
        public void Drive(Action start, Func<bool> done, Action<Form> onForm = null, int seconds = 90)
        {
            // Posted without waiting, so start may open a modal dialog and block while this loop
            // keeps answering; a modal dialog's message loop still runs the calls that Ui posts.
            ui.BeginInvoke(start);
            HashSet<Form> seen = new HashSet<Form>();
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until)
            {
                // Checks every 200 ms, on the UI thread, until done holds or the time given in
                // seconds runs out.
                Thread.Sleep(200);
                bool finished = Ui(() =>
                {
                    // The form list is copied first because answering a message box closes it and
                    // changes the list.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (form.GetType().Name == "MessageBoxForm")
                        {
                            // The message box's private fields give its text and buttons; setting
                            // DialogResult closes the modal box with that answer, Yes where the
                            // box offers it and OK otherwise.
                            Messages.Add(Field<string>(form, "msgbox_text"));
                            MessageBoxButtons buttons = Field<MessageBoxButtons>(form, "msgbox_buttons");
                            form.DialogResult = buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
                        }
                        else if (form != Page && form.Visible && seen.Add(form) && onForm != null)
                        {
                            // later, so that a message box it opens is answered by the next round
                            ui.BeginInvoke(new Action(() => onForm(form)));
                        }
                    }
                    // done is evaluated on the UI thread, so it may read the page's controls.
                    return done();
                });
                if (finished)
                    return;
            }
            throw new TimeoutException("the manager did not finish; messages: " + string.Join(" | ", Messages));
        }

        /// <summary>Runs a command of the page as its button or menu does.</summary>
        public void Run(Func<ServerManagementPage, Command> make, Func<bool> done, Action<Form> onForm = null, PdmSafeInfo safe = null)
        {
            Drive(() =>
            {
                // The command is made from the page on the UI thread; setting a safe on it
                // requires the command to be a SafeCommand.
                Command command = make(Page);
                if (safe != null)
                    ((CommandFactory.SafeCommand)command).SafeInfo = safe;
                // A command that is not required or not available is skipped, and then done must
                // become true some other way or Drive times out.
                if (command.Required && command.isAvailable())
                    command.execute();
            }, done, onForm);
        }

        public ServiceControllerStatus Status
        {
            // The service is looked up anew on each read, so the value follows it as it changes.
            get { return ServerUtility.GetPDMService("WelviZa").Status; }
        }

        public string StatusText
        {
            // The label is read on the UI thread.
            get { return Ui(() => Field<Label>(Page, "statusValueLabel").Text); }
        }

        public void EnsureRunning()
        {
            // Running alone is not enough: the safes manifest file that FindSafe reads must also
            // exist.
            if (Status != ServiceControllerStatus.Running)
                Drive(() => Click(Page, "startServerBtn"), () => Status == ServiceControllerStatus.Running && File.Exists(ServerUtility.GetSafeManifestPath()));
        }

        public void EnsureStopped()
        {
            // Clicks Stop only when the service is not already stopped, then waits until it is.
            if (Status != ServiceControllerStatus.Stopped)
                Drive(() => Click(Page, "stopServerBtn"), () => Status == ServiceControllerStatus.Stopped);
        }

        /// <summary>The safe of that name, created through Create Safe when it is missing.</summary>
        public PdmSafeInfo EnsureSafe(string name)
        {
            // Looks in the manifest first; only a missing safe starts the server and runs Create
            // Safe, and the safe is then looked up again, so the result is null if creation
            // failed.
            PdmSafeInfo safe = FindSafe(name);
            if (safe != null)
                return safe;
            EnsureRunning();
            CreateSafe(name);
            return FindSafe(name);
        }

        public void CreateSafe(string name)
        {
            // The run counts as done once a new message box has been answered, whether it reports
            // success or refusal.
            int before = Messages.Count;
            Run(page => CommandFactory.Singleton.newCreateNewSafeCommand(page),
                () => Messages.Count > before,
                form =>
                {
                    // Other windows are ignored; the create page gets the name, and its OK handler
                    // is called as a mouse click would call it.
                    if (!(form is CreateSafePage))
                        return;
                    Field<TextBox>(form, "safeNameTextBox").Text = name;
                    Call(form, "okBtn_MouseClick", form, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                });
            // a refused name leaves the page open
            Ui(() => { foreach (CreateSafePage page in Application.OpenForms.OfType<CreateSafePage>().Where(x => x.Visible).ToArray()) page.Close(); });
        }

        /// <summary>Whether a window of that page is open (a closed dialog is hidden, not gone).</summary>
        public static bool IsOpen<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Any(x => x.Visible);
        }

        public static PdmSafeInfo FindSafe(string name)
        {
            // A missing manifest gives null; otherwise the result is the first safe whose name
            // matches exactly.
            PdmServerManifest manifest = ServerUtility.GetSafesManifest();
            return manifest == null ? null : manifest.Safes.FirstOrDefault(x => x.Name == name);
        }

        public List<string> SafeListNames()
        {
            return Ui(() =>
            {
                // Refreshed first, so the list reflects the current state before its item texts
                // are read.
                Page.refreshSafeListView();
                return Field<ListView>(Page, "safeListView").Items.Cast<ListViewItem>().Select(x => x.Text).ToList();
            });
        }

        /// <summary>Clicks the page's button (its MouseClick handler, as a mouse click does).</summary>
        public static void Click(Form form, string button)
        {
            // The button control is passed as the sender, and the event is a single left click at
            // 0,0.
            Call(form, button + "_MouseClick", Field<Control>(form, button), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        public static T Field<T>(object target, string name)
        {
            // Walks up through the base types, because GetField on a derived type does not return
            // private fields declared in a base class.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(target);
            }
            // Reached only when no class in the chain declares the field.
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            // Looks the method up by name alone, so it must not be overloaded, and args must match
            // its parameters.
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }
    }

    /// <summary>
    /// Tests in the Manager collection share one ManagerFixture, created before the first of them
    /// and disposed after the last, and they do not run in parallel with each other.
    /// </summary>
    [CollectionDefinition("Manager")]
    public class ManagerCollection : ICollectionFixture<ManagerFixture>
    {
    }
}
